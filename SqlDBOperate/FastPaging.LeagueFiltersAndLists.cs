/*
 * Builds SQL WHERE clauses from filter strings for four record groups, fills DropDownLists with
 * grade options, and turns month and week numbers into Chinese numeral text. Each Where builder
 * runs every argument through CleanSQL on a fresh FastPaging instance. It appends an " And ..."
 * fragment for each non-empty value, wrapping the value with SqlLiteral, and finally swaps the
 * first " And" for " Where". Date filters become an equality on one bound or an inclusive range on
 * two, and only when the text parses as a DateTime. A check flag of "0" or "1" picks rows where
 * some check column equals 3 or where none does.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using System.Web.UI.WebControls;

namespace SqlDBOperate
{
    /// <summary>
    /// 分页类
    /// </summary>
    public partial class FastPaging
    {
        #region 获取 政治工作 Where 查询条件


        /// <summary>
        /// Member filter. t1 matches MemTerId, t2 matches MemClaId, t3/t4 are date bounds on
        /// MemClaDate, t5 matches MemMemTypeId and t6 is the check flag. Returns "" when nothing
        /// applies, otherwise text starting with " Where" that is meant to be appended after a FROM
        /// clause.
        /// </summary>
        public static string GetSqlString_Politics_Member_tuan(string t1, string t2, string t3, string t4, string t5, string t6)
        {
            System.Text.StringBuilder Str = new System.Text.StringBuilder();
            string sWhere = "";
            string tStr = "";
            string tStr1 = "";
            int tInt = 0;
            DateTime tDate;

            // CleanSQL is an instance method, so this static method needs an instance to call it.
            FastPaging dDAL = new FastPaging();



            // Each field adds a condition only when its cleaned value is non-empty, so blank
            // inputs leave the query unfiltered on that column.
            tStr = dDAL.CleanSQL(t1);
            if (tStr != "")
            {
                sWhere = sWhere + " And MemTerId ='" + SqlLiteral(tStr) + "'";
            }
            tStr = dDAL.CleanSQL(t2);
            if (tStr != "")
            {
                sWhere = sWhere + " And MemClaId= '" + SqlLiteral(tStr) + "'";
            }
            tStr = dDAL.CleanSQL(t3);
            tStr1 = dDAL.CleanSQL(t4);

            // Date handling has three cases. With only t3 set, MemClaDate must equal t3. With only
            // t4 set, it must equal t4. With both set, t3 is the lower and t4 the upper inclusive
            // bound. When both are empty, no date condition is added.
            if (tStr != "" && tStr1 == "")
            {
                // The parsed tDate is never used. Parsing only decides whether the raw text goes
                // into the SQL, and text that does not parse drops the date filter without any
                // error.
                if (DateTime.TryParse(tStr, out tDate) == true)
                {
                    sWhere = sWhere + " And MemClaDate= '" + SqlLiteral(tStr) + "' ";
                }
            }
            else if (tStr == "" && tStr1 != "")
            {
                if (DateTime.TryParse(tStr1, out tDate) == true)
                {
                    sWhere = sWhere + " And MemClaDate= '" + SqlLiteral(tStr1) + "' ";
                }
            }
            else if (tStr != "" && tStr1 != "")
            {
                // Both bounds must parse. If either one fails, no date condition is added at all,
                // not even for the bound that did parse.
                if (DateTime.TryParse(tStr, out tDate) == true && DateTime.TryParse(tStr1, out tDate) == true)
                {
                    // The bounds are used in the given order and never swapped, so a t3 later than
                    // t4 yields a range that matches no rows.
                    sWhere = sWhere + " And MemClaDate>= '" + SqlLiteral(tStr) + "' and MemClaDate<='" + SqlLiteral(tStr1) + "'";
                }

            }


            tStr = dDAL.CleanSQL(t5);
            if (tStr != "")
            {
                sWhere = sWhere + " And MemMemTypeId= '" + SqlLiteral(tStr) + "'";
            }



            tStr = dDAL.CleanSQL(t6);

            // "0" matches the dropdown value labelled 百花 and keeps rows where either check column
            // equals 3. "1" keeps rows where neither column equals 3. Any other value, including
            // the "00" unrated option, adds no check condition.
            if (tStr == "0")
            {
                //百花
                if (tStr != "00")
                {
                    sWhere += " And (MemClaChk=3 or MemMemChk=3) ";
                }
            }
            else if (tStr == "1")
            {
                if (tStr != "00")
                {
                    sWhere += " And (MemClaChk!=3 and MemMemChk!=3)";
                }

            }

            // Substring(4) removes the four characters " And" at the front of the first fragment.
            // For example " And MemTerId ='x' And MemClaId= 'y'" becomes " Where MemTerId ='x' And
            // MemClaId= 'y'". This works only because every fragment starts with " And".
            if (sWhere != "") sWhere = " Where" + sWhere.Substring(4);

            return sWhere;
        }


        /// <summary>
        /// Cadre filter with the same flow as the member filter, using Cad-prefixed columns. It has
        /// no type filter, and t5 is the check flag, tested against three check columns instead of
        /// two.
        /// </summary>
        public static string GetSqlString_Politics_Cadres(string t1, string t2, string t3, string t4, string t5)
        {
            System.Text.StringBuilder Str = new System.Text.StringBuilder();
            string sWhere = "";
            string tStr = "";
            string tStr1 = "";
            int tInt = 0;
            DateTime tDate;

            FastPaging dDAL = new FastPaging();


            // t1 is the CadTerId value and t2 is the CadClaId value; each is skipped when its
            // cleaned value is empty.
            tStr = dDAL.CleanSQL(t1);
            if (tStr != "")
            {
                sWhere = sWhere + " And CadTerId ='" + SqlLiteral(tStr) + "'";
            }
            tStr = dDAL.CleanSQL(t2);
            if (tStr != "")
            {
                sWhere = sWhere + " And CadClaId= '" + SqlLiteral(tStr) + "'";
            }
            tStr = dDAL.CleanSQL(t3);
            tStr1 = dDAL.CleanSQL(t4);

            // Same three date cases on CadClaDate: one bound gives an equality, two bounds give an
            // inclusive range, and a bound that fails to parse drops the whole date condition.
            if (tStr != "" && tStr1 == "")
            {
                if (DateTime.TryParse(tStr, out tDate) == true)
                {
                    sWhere = sWhere + " And CadClaDate= '" + SqlLiteral(tStr) + "' ";
                }
            }
            else if (tStr == "" && tStr1 != "")
            {
                if (DateTime.TryParse(tStr1, out tDate) == true)
                {
                    sWhere = sWhere + " And CadClaDate= '" + SqlLiteral(tStr1) + "' ";
                }
            }
            else if (tStr != "" && tStr1 != "")
            {
                if (DateTime.TryParse(tStr, out tDate) == true && DateTime.TryParse(tStr1, out tDate) == true)
                {
                    sWhere = sWhere + " And CadClaDate>= '" + SqlLiteral(tStr) + "' and CadClaDate<='" + SqlLiteral(tStr1) + "'";
                }

            }

           

            tStr = dDAL.CleanSQL(t5);

            // With three columns, "0" keeps rows where any of CadClaChk, CadMemChk or CadGraChk
            // equals 3, and "1" keeps rows where all three differ from 3.
            if (tStr == "0")
            {
                //百花
                if (tStr != "")
                {
                    sWhere += " And (CadClaChk=3 or CadMemChk=3 or CadGraChk=3) ";
                }
            }
            else if (tStr == "1")
            {
                if (tStr != "")
                {
                    sWhere += " And (CadClaChk!=3 and CadMemChk!=3 and CadGraChk!=3)";
                }

            }

            // Turns the first " And" into " Where", as in the member filter; returns "" when no
            // condition was added.
            if (sWhere != "") sWhere = " Where" + sWhere.Substring(4);

            return sWhere;
        }


        /// <summary>
        /// The same cadre filter with one extra input: t5 now filters CadMemTypeId, and the check
        /// flag moves to t6. Callers moving between the two cadre methods must shift their
        /// arguments to match.
        /// </summary>
        public static string GetSqlString_Politics_Cadres_tuan(string t1, string t2, string t3, string t4, string t5,string t6)
        {
            System.Text.StringBuilder Str = new System.Text.StringBuilder();
            string sWhere = "";
            string tStr = "";
            string tStr1 = "";
            int tInt = 0;
            DateTime tDate;

            FastPaging dDAL = new FastPaging();


            tStr = dDAL.CleanSQL(t1);
            if (tStr != "")
            {
                sWhere = sWhere + " And CadTerId ='" + SqlLiteral(tStr) + "'";
            }
            tStr = dDAL.CleanSQL(t2);
            if (tStr != "")
            {
                sWhere = sWhere + " And CadClaId= '" + SqlLiteral(tStr) + "'";
            }
            tStr = dDAL.CleanSQL(t3);
            tStr1 = dDAL.CleanSQL(t4);

            // Date cases on CadClaDate are the same as in GetSqlString_Politics_Cadres.
            if (tStr != "" && tStr1 == "")
            {
                if (DateTime.TryParse(tStr, out tDate) == true)
                {
                    sWhere = sWhere + " And CadClaDate= '" + SqlLiteral(tStr) + "' ";
                }
            }
            else if (tStr == "" && tStr1 != "")
            {
                if (DateTime.TryParse(tStr1, out tDate) == true)
                {
                    sWhere = sWhere + " And CadClaDate= '" + SqlLiteral(tStr1) + "' ";
                }
            }
            else if (tStr != "" && tStr1 != "")
            {
                if (DateTime.TryParse(tStr, out tDate) == true && DateTime.TryParse(tStr1, out tDate) == true)
                {
                    sWhere = sWhere + " And CadClaDate>= '" + SqlLiteral(tStr) + "' and CadClaDate<='" + SqlLiteral(tStr1) + "'";
                }

            }


            // The type filter is added before the check condition, so the final clause lists the
            // conditions in the order the parameters appear.
            tStr = dDAL.CleanSQL(t5);
            if (tStr != "")
            {
                sWhere = sWhere + " And CadMemTypeId= '" + SqlLiteral(tStr) + "'";
            }

            tStr = dDAL.CleanSQL(t6);

            // Same three-column check rule as GetSqlString_Politics_Cadres, driven by t6.
            if (tStr == "0")
            {
                //百花
                if (tStr != "")
                {
                    sWhere += " And (CadClaChk=3 or CadMemChk=3 or CadGraChk=3) ";
                }
            }
            else if (tStr == "1")
            {
                if (tStr != "")
                {
                    sWhere += " And (CadClaChk!=3 and CadMemChk!=3 and CadGraChk!=3)";
                }

            }
            // Turns the first " And" into " Where"; returns "" when no condition was added.
            if (sWhere != "") sWhere = " Where" + sWhere.Substring(4);

            return sWhere;
        }

       

        /// <summary>
        /// Recommendation filter using Rec-prefixed columns. t1 matches RecTerId, t2 matches
        /// RecClaId, t3/t4 are date bounds on RecClaDate and t5 is the check flag, tested against
        /// RecClaChk and RecPioChk.
        /// </summary>
        public static string GetSqlString_Politice_Recommend(string t1, string t2, string t3, string t4, string t5)
        {
            System.Text.StringBuilder Str = new System.Text.StringBuilder();
            string sWhere = "";
            string tStr = "";
            string tStr1 = "";
            int tInt = 0;
            DateTime tDate;

            FastPaging dDAL = new FastPaging();


            tStr = dDAL.CleanSQL(t1);
            if (tStr != "")
            {
                sWhere = sWhere + " And RecTerId ='" + SqlLiteral(tStr) + "'";
            }
            tStr = dDAL.CleanSQL(t2);
            if (tStr != "")
            {
                sWhere = sWhere + " And RecClaId= '" + SqlLiteral(tStr) + "'";
            }
            tStr = dDAL.CleanSQL(t3);
            tStr1 = dDAL.CleanSQL(t4);

            // Same three date cases as the other builders: one bound gives an equality, two bounds
            // give an inclusive range.
            if (tStr != "" && tStr1 == "")
            {
                if (DateTime.TryParse(tStr, out tDate) == true)
                {
                    sWhere = sWhere + " And RecClaDate= '" + SqlLiteral(tStr) + "' ";
                }
            }
            else if (tStr == "" && tStr1 != "")
            {
                if (DateTime.TryParse(tStr1, out tDate) == true)
                {
                    sWhere = sWhere + " And RecClaDate= '" + SqlLiteral(tStr1) + "' ";
                }
            }
            else if (tStr != "" && tStr1 != "")
            {
                if (DateTime.TryParse(tStr, out tDate) == true && DateTime.TryParse(tStr1, out tDate) == true)
                {
                    sWhere = sWhere + " And RecClaDate>= '" + SqlLiteral(tStr) + "' and RecClaDate<='" + SqlLiteral(tStr1) + "'";
                }

            }

            

            tStr = dDAL.CleanSQL(t5);

            // "0" keeps rows where RecClaChk or RecPioChk equals 3, "1" keeps rows where neither
            // does, and any other value adds nothing.
            if (tStr == "0")
            {
                //百花
                if (tStr != "")
                {
                    sWhere += " And (RecClaChk=3 or RecPioChk=3) ";
                }
            }
            else if (tStr == "1")
            {
                if (tStr != "")
                {
                    sWhere += " And (RecClaChk!=3 and RecPioChk!=3)";
                }

            }

            // Turns the first " And" into " Where"; returns "" when no condition was added.
            if (sWhere != "") sWhere = " Where" + sWhere.Substring(4);

            return sWhere;
        }

        #endregion

        #region 获取 及格等级


        /// <summary>
        /// Fills a dropdown with grade options whose values are codes: "00" for not yet graded, "0"
        /// for 百花, then "1" to "4" from best to worst. The numbered variants below each drop the
        /// highest remaining grade, limiting how high a grade can be picked. The "0" value is the
        /// one the Where builders treat as a check column equal to 3.
        /// </summary>
        public void get_list(DropDownList d1)
        {
            // Clearing first means repeated calls, such as on each postback, replace the items
            // instead of adding duplicates.
            d1.Items.Clear();
            d1.Items.Add(new ListItem("还未评分...", "00"));
            d1.Items.Add(new ListItem("百花", "0"));
            d1.Items.Add(new ListItem("优秀", "1"));
            d1.Items.Add(new ListItem("良好", "2"));
            d1.Items.Add(new ListItem("合格", "3"));
            d1.Items.Add(new ListItem("不合格", "4"));
        }
        /// <summary>
        /// Same as get_list but without 百花, so "1" is the highest grade offered.
        /// </summary>
        public void get_list1(DropDownList d1)
        {
            d1.Items.Clear();
            d1.Items.Add(new ListItem("还未评分...", "00"));
            d1.Items.Add(new ListItem("优秀", "1"));
            d1.Items.Add(new ListItem("良好", "2"));
            d1.Items.Add(new ListItem("合格", "3"));
            d1.Items.Add(new ListItem("不合格", "4"));
        }
        /// <summary>
        /// Highest grade offered is "2".
        /// </summary>
        public void get_list2(DropDownList d1)
        {
            d1.Items.Clear();
            d1.Items.Add(new ListItem("还未评分...", "00"));
            d1.Items.Add(new ListItem("良好", "2"));
            d1.Items.Add(new ListItem("合格", "3"));
            d1.Items.Add(new ListItem("不合格", "4"));
        }
        /// <summary>
        /// Only "3" and "4" are offered besides the unrated entry.
        /// </summary>
        public void get_list3(DropDownList d1)
        {
            d1.Items.Clear();
            d1.Items.Add(new ListItem("还未评分...", "00"));
            d1.Items.Add(new ListItem("合格", "3"));
            d1.Items.Add(new ListItem("不合格", "4"));
        }
        /// <summary>
        /// Only "4" is offered besides the unrated entry.
        /// </summary>
        public void get_list4(DropDownList d1)
        {
            d1.Items.Clear();
            d1.Items.Add(new ListItem("还未评分...", "00"));
            d1.Items.Add(new ListItem("不合格", "4"));
        }

        /// <summary>
        /// A second family of grade lists that never offers 百花. Its content matches get_list1, and
        /// each following tea_ variant drops one more top grade.
        /// </summary>
        public void tea_get_list(DropDownList d1)
        {
            d1.Items.Clear();
            d1.Items.Add(new ListItem("还未评分...", "00"));
            d1.Items.Add(new ListItem("优秀", "1"));
            d1.Items.Add(new ListItem("良好", "2"));
            d1.Items.Add(new ListItem("合格", "3"));
            d1.Items.Add(new ListItem("不合格", "4"));
        }
        /// <summary>
        /// Highest grade offered is "2".
        /// </summary>
        public void tea_get_list1(DropDownList d1)
        {
            d1.Items.Clear();
            d1.Items.Add(new ListItem("还未评分...", "00"));
            d1.Items.Add(new ListItem("良好", "2"));
            d1.Items.Add(new ListItem("合格", "3"));
            d1.Items.Add(new ListItem("不合格", "4"));
        }
        /// <summary>
        /// Only "3" and "4" are offered besides the unrated entry.
        /// </summary>
        public void tea_get_list2(DropDownList d1)
        {
            d1.Items.Clear();
            d1.Items.Add(new ListItem("还未评分...", "00"));
            d1.Items.Add(new ListItem("合格", "3"));
            d1.Items.Add(new ListItem("不合格", "4"));
        }
        /// <summary>
        /// Only "4" is offered besides the unrated entry.
        /// </summary>
        public void tea_get_list3(DropDownList d1)
        {
            d1.Items.Clear();
            d1.Items.Add(new ListItem("还未评分...", "00"));
            d1.Items.Add(new ListItem("不合格", "4"));
        }
        /// <summary>
        /// Gives the same items as tea_get_list3.
        /// </summary>
        public void tea_get_list4(DropDownList d1)
        {
            d1.Items.Clear();
            d1.Items.Add(new ListItem("还未评分...", "00"));
            d1.Items.Add(new ListItem("不合格", "4"));
        }
        #endregion

        #region 获取 月份

        /// <summary>
        /// Returns the current month, read from the local clock of the machine running the code, as
        /// Chinese numeral text. For example, month 11 gives "十一". DateTime.Month is always 1 to
        /// 12, so one branch always matches and "" is never returned.
        /// </summary>
        public string yue_str()
        {
            string sYue = "";
            string yue = "";

            // The month is compared as text without a leading zero, so the branches test "1" to
            // "12" rather than "01".
            sYue = DateTime.Now.Month.ToString();

            if (sYue == "1")
            {
                yue = "一";
            }
            else if (sYue == "2")
            {
                yue = "二";
            }
            else if (sYue == "3")
            {
                yue = "三";
            }
            else if (sYue == "4")
            {
                yue = "四";
            }
            else if (sYue == "5")
            {
                yue = "五";
            }
            else if (sYue == "6")
            {
                yue = "六";
            }
            else if (sYue == "7")
            {
                yue = "七";
            }
            else if (sYue == "8")
            {
                yue = "八";
            }
            else if (sYue == "9")
            {
                yue = "九";
            }
            else if (sYue == "10")
            {
                yue = "十";
            }
            else if (sYue == "11")
            {
                yue = "十一";
            }
            else if (sYue == "12")
            {
                yue = "十二";
            }
            return yue;
        }

        #endregion

        #region 月份周次转换


        /// <summary>
        /// 月份周次转换
        /// </summary>
        /// <param name="y"></param>
        /// <returns></returns>
        public string week_change(string y)
        {
            // Maps week numbers "1" to "25" to 第N周 text; for example "12" gives "第十二周". Any other
            // input, including "0", "26", "01", text with spaces or null, falls through every
            // branch and returns "".
            string tYname = "";

            if (y == "1")
            {
                tYname = "第一周";
            }
            else if (y == "2")
            {
                tYname = "第二周";
            }
            else if (y == "3")
            {
                tYname = "第三周";
            }
            else if (y == "4")
            {
                tYname = "第四周";
            }
            else if (y == "5")
            {
                tYname = "第五周";
            }
            else if (y == "6")
            {
                tYname = "第六周";
            }
            else if (y == "7")
            {
                tYname = "第七周";
            }
            else if (y == "8")
            {
                tYname = "第八周";
            }
            else if (y == "9")
            {
                tYname = "第九周";
            }
            else if (y == "10")
            {
                tYname = "第十周";
            }
            else if (y == "11")
            {
                tYname = "第十一周";
            }
            else if (y == "12")
            {
                tYname = "第十二周";
            }
            else if (y == "13")
            {
                tYname = "第十三周";
            }
            else if (y == "14")
            {
                tYname = "第十四周";
            }
            else if (y == "15")
            {
                tYname = "第十五周";
            }
            else if (y == "16")
            {
                tYname = "第十六周";
            }
            else if (y == "17")
            {
                tYname = "第十七周";
            }
            else if (y == "18")
            {
                tYname = "第十八周";
            }
            else if (y == "19")
            {
                tYname = "第十九周";
            }
            else if (y == "20")
            {
                tYname = "第二十周";
            }
            else if (y == "21")
            {
                tYname = "第二十一周";
            }
            else if (y == "22")
            {
                tYname = "第二十二周";
            }
            else if (y == "23")
            {
                tYname = "第二十三周";
            }
            else if (y == "24")
            {
                tYname = "第二十四周";
            }
            else if (y == "25")
            {
                tYname = "第二十五周";
            }
            // Callers that show the result should expect "" for any week number outside 1 to 25.
            return tYname;
        }

        #endregion
    }//class_end
}
