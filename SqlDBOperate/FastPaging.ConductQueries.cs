/*
 * Builds SQL WHERE-clause strings for paged queries over the N25_Traditional tables, from optional
 * filter arguments such as teacher, class, grade, module, mode and a date or date range. Each
 * public static method runs every argument through CleanSQL on a fresh FastPaging instance,
 * appends one fragment per non-empty filter, strips the leading four-character " And" or " and"
 * and prefixes " Where". Some methods also read N25_Traditional_Field (and N25_Traditional_Table)
 * through SqlServer to turn the field rows into conditions on prop columns. Several methods always
 * add a trailing class-list, student or date condition, so their result is never empty. QuoteList
 * turns a comma-separated id list into a quoted SQL IN list. The methods share no state, so they
 * can be called in any order.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

namespace SqlDBOperate
{
    /// <summary>
    ///FastPaging 的摘要说明
    /// </summary>
    public partial class FastPaging
    {
        /// <summary>
        /// 全面播报查询语句_班主任
        /// </summary>
        public static string N25_Traditional_query_MainTea(string t1, string t2, string t3, string t4, string t5, string t6,string t7)
        {
            StringBuilder strSql = new StringBuilder();
            string strWhere = "";
            string str = "";
            string strTime = "";
            int a = 0;
            DateTime aa;
            // The instance exists only to reach the instance method CleanSQL. Every argument
            // except t7 passes through it before it is tested or embedded.
            FastPaging FP = new FastPaging();

            str = FP.CleanSQL(t1);
            if (str != "")
            {
                strWhere = strWhere + " And ProTerId ='" + str.ToString() + "'";
            }

            str = FP.CleanSQL(t2);
            if (str != "")
            {
                strWhere = strWhere + " And ProClaId= '" + str.ToString() + "' ";
            }

            // t6 picks the prop-column rule for module t5. With "0", at least one prop column must
            // be non-zero and at least one must be non-null. With any other non-empty value, at
            // least one must be non-null. With an empty t6, no prop condition is added and t5 is
            // ignored.
            str = FP.CleanSQL(t6);
            if (str != "")
            {
                if (str == "0")//圈出
                {

                    a = 0;
                    str = FP.CleanSQL(t5);//模块ID
                    if (str != "")
                    {
                        SqlServer SS = new SqlServer("connStr[N25175_School]");
                        // Each field row of module t5 gives a column name: "prop" followed by the
                        // row's first column (ItemArray[0]). The column order of
                        // N25_Traditional_Field therefore decides which value is used.
                        DataTable DT = SS.DataTable("select * from N25_Traditional_Field where FieTabId='" + str.Replace("'", "''") + "' ");
                        int aaa = DT.Rows.Count;
                        string bbb = "";
                        string ccc = "";
                        // This guard matters because Substring(3) on the still-empty bbb and ccc
                        // would throw ArgumentOutOfRangeException when the module has no field
                        // rows.
                        if (aaa != 0)
                        {
                            for (int i = 0; i < aaa; i++)
                            {
                                // Example: field rows 3 and 8 build bbb " or  prop3!=0  or
                                // prop8!=0 ". Substring(3) drops the leading " or", which gives "(
                                // prop3!=0  or  prop8!=0  )". a is 0 here, so each column is
                                // compared with zero.
                                bbb = bbb + " or  prop" + DT.Rows[i].ItemArray[0].ToString() + "!=" + a + " ";
                                ccc = ccc + " or  prop" + DT.Rows[i].ItemArray[0].ToString() + " is not null ";//判断是否已匹配项目
                            }
                            strWhere = strWhere + " And ( " + bbb.Substring(3) + " )";
                            strWhere = strWhere + " and (" + ccc.Substring(3) + " )";
                        }
                    }
                }
                else//圈入
                {
                    // This branch adds only the "is not null" group, so rows whose prop values are
                    // all zero still match.
                    str = FP.CleanSQL(t5);//模块ID
                    if (str != "")
                    {
                        SqlServer SS = new SqlServer("connStr[N25175_School]");
                        DataTable DT = SS.DataTable("select * from N25_Traditional_Field where FieTabId='" + str.Replace("'", "''") + "' ");
                        int aaa = DT.Rows.Count;
                        string ccc = "";
                        if (aaa != 0)
                        {
                            for (int i = 0; i < aaa; i++)
                            {
                                ccc = ccc + " or  prop" + DT.Rows[i].ItemArray[0].ToString() + " is not null ";//判断是否已匹配项目
                            }
                            strWhere = strWhere + " and (" + ccc.Substring(3) + " )";
                        }
                    }
                }
                
            }

            // t3 is the start date and t4 the end date. Either one alone gives an exact-day match,
            // both give an inclusive range, and neither gives no date condition.
            str = FP.CleanSQL(t3);
            strTime = FP.CleanSQL(t4);
            if (str != "" && strTime == "")
            {
                // TryParse only validates. The cleaned text is embedded, not the parsed value, and
                // aa is discarded. Text that does not parse drops the date condition without any
                // error.
                if (DateTime.TryParse(str, out aa))
                {
                    strWhere = strWhere + " And ProDate= '" + str.ToString() + "' ";
                }
            }
            else if (str == "" && strTime != "")
            {
                if (DateTime.TryParse(strTime, out aa))
                {
                    strWhere = strWhere + " And ProDate= '" + strTime.ToString() + "' ";
                }
            }
            else if (str != "" && strTime != "")
            {
                // Both ends must parse, or no date condition is added at all. The code does not
                // check that the start comes before the end.
                if (DateTime.TryParse(str, out aa) && DateTime.TryParse(strTime, out aa))
                {
                    strWhere = strWhere + " And ProDate>= '" + str.ToString() + "' and ProDate<='" + strTime.ToString() + "'";
                }
            }


            if (strWhere != "")
            {
                // Substring(4) removes the leading " And", so " And ProTerId ='5'" becomes " Where
                // ProTerId ='5' and  ProClaId in (...)". The class list from t7 is always
                // appended, even with no other filter, so the result is never empty. t7 goes
                // through QuoteList rather than CleanSQL.
                strWhere = " Where" + strWhere.Substring(4) + " and  ProClaId in (" + QuoteList(t7) + ")";
            }
            else
            {
                strWhere = " Where" + "  ProClaId in (" + QuoteList(t7) + ")";
            }
            return strWhere;
        }

        /// <summary>
        /// 全面播报查询语句
        /// 功能更完整版
        /// </summary>
        public static string N25_Traditional_query_MainTea_1(string t1, string t2, string t3, string t4, string t5, string t6, string t7)
        {
            // Same inputs as N25_Traditional_query_MainTea, but it filters ChaTerId and ChaClaId.
            // It can collect class ids across every table in N25_Traditional_Table, and it writes
            // the date condition once per field row against table-qualified ProDate columns.
            StringBuilder strSql = new StringBuilder();
            // This one SqlServer object serves every lookup in the method before the date section.
            SqlServer SS = new SqlServer("connStr[N25175_School]");
            string strWhere = "";
            string str = "";
            string strTime = "";
            int a = 0;
            DateTime aa;
            FastPaging FP = new FastPaging();

            str = FP.CleanSQL(t1);
            if (str != "")
            {
                strWhere = strWhere + " And ChaTerId ='" + str.ToString() + "'";
            }

            str = FP.CleanSQL(t2);
            if (str != "")
            {
                strWhere = strWhere + " And ChaClaId= '" + str.ToString() + "' ";
            }
            else
            {
                if (t6 != "")
                {
                    if (t6 == "0")//圈出
                    {
                        StringBuilder aaa = new StringBuilder();
                        // Each row of N25_Traditional_Table is one module. Its TabId selects both
                        // its field rows and its own data table, N25_Traditional_Pro followed by
                        // the TabId.
                        DataTable DT1 = SS.DataTable("select * from  N25_Traditional_Table");
                        if (DT1.Rows.Count > 0)
                        {
                            string bbb = "";
                            string ccc = "";
                            for (int b = 0; b < DT1.Rows.Count; b++)
                            {
                                bbb = ""; ccc = "";
                                DataTable DT = SS.DataTable("select * from N25_Traditional_Field where  FieTabId='" + DT1.Rows[b]["TabId"].ToString() + "' ");
                                int aaaa = DT.Rows.Count;
                                for (int i = 0; i < aaaa; i++)
                                {
                                    bbb = bbb + " and  prop" + DT.Rows[i].ItemArray[0].ToString() + "=0";
                                    // ccc is rebuilt from the growing bbb on every pass, so after
                                    // the loop it covers all of this module's fields. Example:
                                    // fields 3 and 8 give " And not (   prop3=0 and  prop8=0 )". A
                                    // module with no field rows leaves ccc empty, so no prop
                                    // condition is added for it.
                                    ccc = " And not ( " + bbb.Substring(4) + " )";//查询到符合条件的班级
                                }
                                // Reads the distinct class ids in this module's data table that
                                // match day t3 exactly, with quotes in t3 doubled, and that pass
                                // the prop condition. A null t3 is treated as empty.
                                DataTable DT2 = SS.DataTable("select distinct ProClaId from N25_Traditional_Pro" + DT1.Rows[b]["TabId"].ToString() + " where ProDate='" + (t3 ?? "").Replace("'", "''") + "' " + ccc + "  ");
                                if (DT2.Rows.Count > 0)
                                {
                                    int bb = 0;
                                    string cc = "1";
                                    for (int j = 0; j < DT2.Rows.Count; j++)
                                    {
                                        cc = "1";
                                        // aaa holds ids, each followed by a comma. Example: "7,9,"
                                        // splits into "7", "9" and "", so the length minus one
                                        // gives the 2 ids collected. A new 9 then matches at n =
                                        // 1, cc becomes "0" and 9 is not appended again.
                                        bb = aaa.ToString().Split(',').Length - 1;
                                        for (int n = 0; n < bb; n++)
                                        {
                                            if (DT2.Rows[j]["ProClaId"].ToString() == aaa.ToString().Split(',')[n].ToString())
                                            {
                                                cc = "0";
                                                break;
                                            }
                                        }
                                        if (cc == "1")
                                        {
                                            aaa.Append(DT2.Rows[j]["ProClaId"].ToString() + ",");
                                        }
                                    }
                                }
                            }
                        }
                        // A split length above 1 means at least one id was collected. Substring
                        // cuts the trailing comma, so "7,9," becomes "ChaClaId in(7,9)", with the
                        // ids unquoted. If no module yields an id, no condition is added here and
                        // only the t7 class list at the end limits classes.
                        if (aaa.ToString().Split(',').Length > 1)
                        {
                            strWhere = strWhere + " and ChaClaId in(" + aaa.ToString().Substring(0, aaa.Length - 1) + ")";
                        }
                        else
                        {
                            strWhere += "";
                        }
                    }
                    else
                    {
                        strWhere += "";
                    }
                }
            }

            str = FP.CleanSQL(t6);
            if (str != "")
            {
                if (str == "0")//圈出
                {
                    a = 0;
                    str = FP.CleanSQL(t5);//模块ID
                    if (str != "")
                    {
                        // Unlike N25_Traditional_query_MainTea, this reads the field rows of every
                        // module. t5 only has to be non-empty for the branch to run.
                        DataTable DT = SS.DataTable("select * from N25_Traditional_Field ");
                        int aaa = DT.Rows.Count;
                        string bbb = "";
                        string ccc = "";
                        if (aaa != 0)
                        {
                            for (int i = 0; i < aaa; i++)
                            {
                                bbb = bbb + " and  prop" + DT.Rows[i].ItemArray[0].ToString() + "=" + a + " ";
                                ccc = ccc + " or  prop" + DT.Rows[i].ItemArray[0].ToString() + " is not null ";//判断是否已匹配项目
                            }
                            // Example: fields 3 and 8 give " And not (   prop3=0  and  prop8=0
                            // )". This excludes rows where every listed prop column equals zero.
                            strWhere = strWhere + " And not ( " + bbb.Substring(4) + " )";
                        }
                    }
                }
                else//圈入
                {
                    str = FP.CleanSQL(t5);//模块ID
                    if (str != "")
                    {
                        DataTable DT = SS.DataTable("select * from N25_Traditional_Field  ");
                        int aaa = DT.Rows.Count;
                        string ccc = "";
                        if (aaa != 0)
                        {
                            for (int i = 0; i < aaa; i++)
                            {
                                ccc = ccc + " or  prop" + DT.Rows[i].ItemArray[0].ToString() + " is not null ";//判断是否已匹配项目
                            }
                        }
                    }
                }
            }

            str = FP.CleanSQL(t3);
            strTime = FP.CleanSQL(t4);
            //判断日期范围
            SqlServer SS1 = new SqlServer("connStr[N25175_School]");
            // The date condition is repeated once per field row. Each copy is qualified with
            // N25_Traditional_Pro plus that row's FieTabId. Example: FieTabId values 1, 1, 2 give
            // three conditions, two of them identical on N25_Traditional_Pro1. The statement using
            // this clause needs each named table in its FROM. With no field rows, no date
            // condition is added.
            DataTable DTField = SS1.DataTable("select * from N25_Traditional_Field  ");
            int fieldCount = DTField.Rows.Count;
            if (fieldCount != 0)
            {
                for (int i = 0; i < fieldCount; i++)
                {
                    if (str != "" && strTime == "")
                    {
                        if (DateTime.TryParse(str, out aa))
                        {
                            // Only the start date is given: it must match that day exactly in
                            // every qualified table.
                            strWhere = strWhere + " And N25_Traditional_Pro" + DTField.Rows[i]["FieTabId"].ToString() + ".ProDate= '" + str.ToString() + "' ";
                        }
                    }
                    else if (str == "" && strTime != "")
                    {
                        if (DateTime.TryParse(strTime, out aa))
                        {
                            strWhere = strWhere + " And N25_Traditional_Pro" + DTField.Rows[i]["FieTabId"].ToString() + ".ProDate= '" + strTime.ToString() + "' ";
                        }
                    }
                    else if (str != "" && strTime != "")
                    {
                        if (DateTime.TryParse(str, out aa) && DateTime.TryParse(strTime, out aa))
                        {
                            // Both ends are given: each qualified ProDate must fall in the
                            // inclusive range. Both values must parse, or that row adds nothing.
                            strWhere = strWhere + " And N25_Traditional_Pro" + DTField.Rows[i]["FieTabId"].ToString() + ".ProDate>= '" + str.ToString() + "' and N25_Traditional_Pro" + DTField.Rows[i]["FieTabId"].ToString() + ".ProDate<='" + strTime.ToString() + "'";
                        }
                    }
                }
            }
            //判断日期范围
            if (strWhere != "")
            {
                strWhere = " Where" + strWhere.Substring(4) + " and  ChaClaId in (" + QuoteList(t7) + ")";
            }
            else
            {
                strWhere = " Where" + "  ChaClaId in (" + QuoteList(t7) + ")";
            }
            return strWhere;
        }



        /// <summary>
        /// 全面播报查询语句
        /// 管理员版
        /// </summary>
        public static string N25_Traditional_query_admin_1(string t1, string t2, string t3, string t4, string t5, string t6, string nianji)
        {
            // Follows N25_Traditional_query_MainTea_1, adds a grade filter from nianji and has no
            // trailing class list. With no filters it returns an empty string, which gives an
            // unrestricted query.
            StringBuilder strSql = new StringBuilder();
            SqlServer SS = new SqlServer("connStr[N25175_School]");
            string strWhere = "";
            string str = "";
            string strTime = "";
            int a = 0;
            DateTime aa;
            FastPaging FP = new FastPaging();

            str = FP.CleanSQL(t1);
            if (str != "")
            {
                strWhere = strWhere + " And ChaTerId ='" + str.ToString() + "'";
            }

            str = FP.CleanSQL(t2);
            if (str != "")
            {
                strWhere = strWhere + " And ChaClaId= '" + str.ToString() + "' ";
            }
            else
            {
                if (t6 != "")
                {
                    // Class-id collection runs only when t2 is empty and the raw t6 is exactly
                    // "0", the same as in N25_Traditional_query_MainTea_1.
                    if (t6 == "0")//圈出
                    {
                        StringBuilder aaa = new StringBuilder();
                        DataTable DT1 = SS.DataTable("select * from  N25_Traditional_Table");
                        if (DT1.Rows.Count > 0)
                        {
                            string bbb = "";
                            string ccc = "";
                            for (int b = 0; b < DT1.Rows.Count; b++)
                            {
                                bbb = ""; ccc = "";
                                DataTable DT = SS.DataTable("select * from N25_Traditional_Field where  FieTabId='" + DT1.Rows[b]["TabId"].ToString() + "' ");
                                int aaaa = DT.Rows.Count;
                                for (int i = 0; i < aaaa; i++)
                                {
                                    bbb = bbb + " and  prop" + DT.Rows[i].ItemArray[0].ToString() + "=0";
                                    // ccc is rebuilt from the growing bbb each pass, so it ends as
                                    // " And not ( ... )" over all of this module's fields, or
                                    // stays empty when the module has none.
                                    ccc = " And not ( " + bbb.Substring(4) + " )";//查询到符合条件的班级
                                }
                                DataTable DT2 = SS.DataTable("select distinct ProClaId from N25_Traditional_Pro" + DT1.Rows[b]["TabId"].ToString() + " where ProDate='" + (t3 ?? "").Replace("'", "''") + "' " + ccc + "  ");
                                if (DT2.Rows.Count > 0)
                                {
                                    int bb = 0;
                                    string cc = "1";
                                    for (int j = 0; j < DT2.Rows.Count; j++)
                                    {
                                        cc = "1";
                                        // The count of ids already collected is the comma-split
                                        // length minus one, because of the trailing comma. Any id
                                        // already present is skipped.
                                        bb = aaa.ToString().Split(',').Length - 1;
                                        for (int n = 0; n < bb; n++)
                                        {
                                            if (DT2.Rows[j]["ProClaId"].ToString() == aaa.ToString().Split(',')[n].ToString())
                                            {
                                                cc = "0";
                                                break;
                                            }
                                        }
                                        if (cc == "1")
                                        {
                                            aaa.Append(DT2.Rows[j]["ProClaId"].ToString() + ",");
                                        }
                                    }
                                }
                            }
                        }
                        // At least one collected id gives an unquoted IN list with the trailing
                        // comma removed. Otherwise no class condition is added.
                        if (aaa.ToString().Split(',').Length > 1)
                        {
                            strWhere = strWhere + " and ChaClaId in(" + aaa.ToString().Substring(0, aaa.Length - 1) + ")";
                        }
                        else
                        {
                            strWhere += "";
                        }
                    }
                    else
                    {
                        strWhere += "";
                    }
                }
            }

            str = FP.CleanSQL(t6);
            if (str != "")
            {
                if (str == "0")//圈出
                {
                    a = 0;
                    str = FP.CleanSQL(t5);//模块ID
                    if (str != "")
                    {
                        DataTable DT = SS.DataTable("select * from N25_Traditional_Field ");
                        int aaa = DT.Rows.Count;
                        string bbb = "";
                        string ccc = "";
                        if (aaa != 0)
                        {
                            for (int i = 0; i < aaa; i++)
                            {
                                bbb = bbb + " and  prop" + DT.Rows[i].ItemArray[0].ToString() + "=" + a + " ";
                                ccc = ccc + " or  prop" + DT.Rows[i].ItemArray[0].ToString() + " is not null ";//判断是否已匹配项目
                            }
                            // This excludes rows where every prop column of every module equals
                            // zero.
                            strWhere = strWhere + " And not ( " + bbb.Substring(4) + " )";
                        }
                    }
                }
                else//圈入
                {
                    str = FP.CleanSQL(t5);//模块ID
                    if (str != "")
                    {
                        DataTable DT = SS.DataTable("select * from N25_Traditional_Field  ");
                        int aaa = DT.Rows.Count;
                        string ccc = "";
                        if (aaa != 0)
                        {
                            for (int i = 0; i < aaa; i++)
                            {
                                ccc = ccc + " or  prop" + DT.Rows[i].ItemArray[0].ToString() + " is not null ";//判断是否已匹配项目
                            }
                        }
                    }
                }
            }

            //查询年级条件
            str = FP.CleanSQL(nianji);
            // The grade filter compares GraId with the cleaned nianji. It goes before the date
            // conditions, so it does not change the table-qualified date fragments.
            if (str != "")
            {
                strWhere = strWhere + " And GraId='" + str.ToString() + "' ";
            }

            str = FP.CleanSQL(t3);
            strTime = FP.CleanSQL(t4);
            //判断日期范围
            SqlServer SS1 = new SqlServer("connStr[N25175_School]");
            // The date conditions repeat per field row and are qualified by N25_Traditional_Pro
            // plus FieTabId, as in N25_Traditional_query_MainTea_1.
            DataTable DTField = SS1.DataTable("select * from N25_Traditional_Field  ");
            int fieldCount = DTField.Rows.Count;
            if (fieldCount != 0)
            {
                for (int i = 0; i < fieldCount; i++)
                {
                    if (str != "" && strTime == "")
                    {
                        if (DateTime.TryParse(str, out aa))
                        {
                            strWhere = strWhere + " And N25_Traditional_Pro" + DTField.Rows[i]["FieTabId"].ToString() + ".ProDate= '" + str.ToString() + "' ";
                        }
                    }
                    else if (str == "" && strTime != "")
                    {
                        if (DateTime.TryParse(strTime, out aa))
                        {
                            strWhere = strWhere + " And N25_Traditional_Pro" + DTField.Rows[i]["FieTabId"].ToString() + ".ProDate= '" + strTime.ToString() + "' ";
                        }
                    }
                    else if (str != "" && strTime != "")
                    {
                        if (DateTime.TryParse(str, out aa) && DateTime.TryParse(strTime, out aa))
                        {
                            strWhere = strWhere + " And N25_Traditional_Pro" + DTField.Rows[i]["FieTabId"].ToString() + ".ProDate>= '" + str.ToString() + "' and N25_Traditional_Pro" + DTField.Rows[i]["FieTabId"].ToString() + ".ProDate<='" + strTime.ToString() + "'";
                        }
                    }
                }
            }
            //判断日期范围
            if (strWhere != "")
            {
                // There is no class-list tail, so an empty strWhere stays empty and no " Where" is
                // written.
                strWhere = " Where" + strWhere.Substring(4);
            }
            return strWhere;
        }


        /// <summary>
        /// 全面播报查询语句
        /// </summary>
        public static string N25_Traditional_query_admin(string t1, string t2, string t3, string t4, string t5, string t6,string nianji)
        {
            // Same as N25_Traditional_query_MainTea, on ProTerId, ProClaId and untable-qualified
            // ProDate, plus a GraId filter from nianji. There is no class list, so it can return
            // an empty string.
            StringBuilder strSql = new StringBuilder();
            string strWhere = "";
            string str = "";
            string strTime = "";
            int a = 0;
            DateTime aa;
            FastPaging FP = new FastPaging();

            str = FP.CleanSQL(t1);
            if (str != "")
            {
                strWhere = strWhere + " And ProTerId ='" + str.ToString() + "'";
            }

            str = FP.CleanSQL(t2);
            if (str != "")
            {
                strWhere = strWhere + " And ProClaId= '" + str.ToString() + "' ";
            }

            str = FP.CleanSQL(t6);
            if (str != "")
            {
                if (str == "0")//圈出
                {
                    a = 0;
                    str = FP.CleanSQL(t5);//模块ID
                    if (str != "")
                    {
                        SqlServer SS = new SqlServer("connStr[N25175_School]");
                        // Only module t5's field rows are read, with quotes in t5 doubled, so only
                        // that module's prop columns are tested.
                        DataTable DT = SS.DataTable("select * from N25_Traditional_Field where FieTabId='" + str.Replace("'", "''") + "' ");
                        int aaa = DT.Rows.Count;
                        string bbb = "";
                        string ccc = "";
                        if (aaa != 0)
                        {
                            for (int i = 0; i < aaa; i++)
                            {
                                bbb = bbb + " or  prop" + DT.Rows[i].ItemArray[0].ToString() + "!=" + a + " ";
                                ccc = ccc + " or  prop" + DT.Rows[i].ItemArray[0].ToString() + " is not null ";//判断是否已匹配项目
                            }
                            strWhere = strWhere + " And ( " + bbb.Substring(3) + " )";
                            strWhere = strWhere + " and (" + ccc.Substring(3) + " )";
                        }
                    }
                }
                else//圈入
                {
                    str = FP.CleanSQL(t5);//模块ID
                    if (str != "")
                    {
                        SqlServer SS = new SqlServer("connStr[N25175_School]");
                        DataTable DT = SS.DataTable("select * from N25_Traditional_Field where FieTabId='" + str.Replace("'", "''") + "' ");
                        int aaa = DT.Rows.Count;
                        string ccc = "";
                        if (aaa != 0)
                        {
                            for (int i = 0; i < aaa; i++)
                            {
                                ccc = ccc + " or  prop" + DT.Rows[i].ItemArray[0].ToString() + " is not null ";//判断是否已匹配项目
                            }
                            strWhere = strWhere + " and (" + ccc.Substring(3) + " )";
                        }
                    }
                }

            }

            //查询年级条件
            str = FP.CleanSQL(nianji);
            // The grade filter is appended after the prop conditions. It is skipped when the
            // cleaned nianji is empty.
            if (str != "")
            {
                strWhere = strWhere + " And GraId='" + str.ToString() + "' ";
            }

            // Same date rules as N25_Traditional_query_MainTea: a single date matches exactly,
            // both dates give an inclusive range, and text that does not parse is dropped.
            str = FP.CleanSQL(t3);
            strTime = FP.CleanSQL(t4);
            if (str != "" && strTime == "")
            {
                if (DateTime.TryParse(str, out aa))
                {
                    strWhere = strWhere + " And ProDate= '" + str.ToString() + "' ";
                }
            }
            else if (str == "" && strTime != "")
            {
                if (DateTime.TryParse(strTime, out aa))
                {
                    strWhere = strWhere + " And ProDate= '" + strTime.ToString() + "' ";
                }
            }
            else if (str != "" && strTime != "")
            {
                if (DateTime.TryParse(str, out aa) && DateTime.TryParse(strTime, out aa))
                {
                    strWhere = strWhere + " And ProDate>= '" + str.ToString() + "' and ProDate<='" + strTime.ToString() + "'";
                }
            }


            if (strWhere != "")
            {
                // Without any filter the method returns an empty string rather than " Where".
                strWhere = " Where" + strWhere.Substring(4);
            }
            return strWhere;
        }



        /// <summary>
        /// 学生（班干部）播报管理_班主任中的学生播报管理
        /// </summary>
        public static string N25_Traditional_TeaManage(string t1, string t2, string t3, string t4, string t5, string t6)
        {
            // Filter for the broadcast records kept in Tb-prefixed columns. t1 to t4 are exact
            // matches on TbTerId, TbTeaId, Tb_ClaID and Tb_TabId. t5 and t6 give the TbDate day or
            // range.
            StringBuilder strSql = new StringBuilder();
            string strWhere = "";
            string str = "";
            string strTime = "";
            int a = 0;
            DateTime aa;
            FastPaging FP = new FastPaging();

            str = FP.CleanSQL(t1);
            if (str != "")
            {
                strWhere = strWhere + " And TbTerId ='" + str.ToString() + "'";
            }

            str = FP.CleanSQL(t2);
            if (str != "")
            {
                strWhere = strWhere + " And TbTeaId= '" + str.ToString() + "'";
            }

            str = FP.CleanSQL(t3);
            if (str != "")
            {
                strWhere = strWhere + " And Tb_ClaID= '" + str.ToString() + "'";
            }

            str = FP.CleanSQL(t4);
            if (str != "")
            {
                strWhere = strWhere + " And Tb_TabId= '" + str.ToString() + "'";
            }

            // t5 is the start and t6 the end. A single date matches exactly, and both dates give
            // an inclusive range that is added only when both parse.
            str = FP.CleanSQL(t5);
            strTime = FP.CleanSQL(t6);
            if (str != "" && strTime == "")
            {
                if (DateTime.TryParse(str, out aa))
                {
                    strWhere = strWhere + " And TbDate= '" + str.ToString() + "' ";
                }
            }
            else if (str == "" && strTime != "")
            {
                if (DateTime.TryParse(strTime, out aa))
                {
                    strWhere = strWhere + " And TbDate= '" + strTime.ToString() + "' ";
                }
            }
            else if (str != "" && strTime != "")
            {
                if (DateTime.TryParse(str, out aa) && DateTime.TryParse(strTime, out aa))
                {
                    strWhere = strWhere + " And TbDate>= '" + str.ToString() + "' and TbDate<='" + strTime.ToString() + "'";
                }
            }
            // Only the next statement belongs to this if. With no filters the result is an empty
            // string.
            if (strWhere != "")
                strWhere = " Where" + strWhere.Substring(4);

            return strWhere;
        }

        /// <summary>
        /// 班级表现管理_班级表现排序
        /// </summary>
        public static string N25_Traditional_class_sort(string t1, string t2, string t3, string t4)
        {
            // Filter for the ranking rows in the Sta-prefixed columns: StaTerId from t1, GraId
            // from t2, and a StaDate period from t3 and t4.
            StringBuilder strSql = new StringBuilder();
            string strWhere = "";
            string str = "";
            string strTime = "";
            int a = 0;
            DateTime aa;
            FastPaging FP = new FastPaging();

            str = FP.CleanSQL(t1);
            if (str != "")
            {
                strWhere = strWhere + " And StaTerId ='" + str.ToString() + "'";
            }

            str = FP.CleanSQL(t2);
            if (str != "")
            {
                strWhere = strWhere + " And GraId= '" + str.ToString() + "' ";
            }
            else
            {
                strWhere = strWhere + " And GraId=0 ";
            }

            str = FP.CleanSQL(t3);
            strTime = FP.CleanSQL(t4);
            // Both ends must be non-empty, and only the start is checked with TryParse. StaDate is
            // matched as one string: the start, a "~", then the end, exactly as passed in after
            // CleanSQL.
            if (str != "" && strTime != "")
            {
                if (DateTime.TryParse(str, out aa))
                {
                    strWhere = strWhere + " And StaDate= '" + str.ToString() + "~"+strTime.ToString()+"' ";
                }
            }
            if (strWhere != "")
                strWhere = " Where" + strWhere.Substring(4);

            return strWhere;
        }

        /// <summary>
        /// 班级表现管理_班级表现排序_主页班级表现
        /// </summary>
        public static string N25_Traditional_class_sort_1(string t1, string t2)
        {
            // Like N25_Traditional_class_sort, but without a period argument. It always limits
            // rows to the latest StaDate found for grade t2.
            StringBuilder strSql = new StringBuilder();
            string strWhere = "";
            string str = "";
            string strTime = "";
            int a = 0;
            DateTime aa;
            FastPaging FP = new FastPaging();

            str = FP.CleanSQL(t1);
            if (str != "")
            {
                strWhere = strWhere + " And StaTerId ='" + str.ToString() + "'";
            }

            str = FP.CleanSQL(t2);
            if (str != "")
            {
                strWhere = strWhere + " And GraId= '" + str.ToString() + "' ";
            }


            if (strWhere != "")
            {
                // The subquery finds the largest StaDate by joining the stats rows to their class
                // and the class to its grade. It uses t2 directly with quotes doubled, not the
                // CleanSQL result. Because StaDate is compared with max, the text order of the
                // stored values decides which period counts as latest.
                strWhere = " Where" + strWhere.Substring(4) + " And stadate=(select  max(StaDate) from N25_Traditional_Stats left join N25_Basic_Class on N25_Basic_Class.ClaId=StaClaId left join N25_Basic_Grade on N25_Basic_Grade.GraId=N25_Basic_Class.ClaGraId   where GraId='" + t2.ToString().Replace("'", "''") + "' )";
            }
            else
            {
                // With no teacher or grade filter, only the latest-date condition remains. The
                // subquery still filters on GraId from t2.
                strWhere = " Where stadate=(select  max(StaDate) from N25_Traditional_Stats left join N25_Basic_Class on N25_Basic_Class.ClaId=StaClaId left join N25_Basic_Grade on N25_Basic_Grade.GraId=N25_Basic_Class.ClaGraId   where GraId='" + t2.ToString().Replace("'", "''") + "' ) ";
            }
            return strWhere;
        }


        /// <summary>
        /// 班级表现管理_班级表现排序_主页班级表现
        /// </summary>
        public static string N25_Traditional_class_sort_2(string t1, string t2, string datetime)
        {
            // Like N25_Traditional_class_sort_1, but the period is passed in: stadate must equal
            // datetime exactly.
            StringBuilder strSql = new StringBuilder();
            string strWhere = "";
            string str = "";
            string strTime = "";
            int a = 0;
            DateTime aa;
            FastPaging FP = new FastPaging();

            str = FP.CleanSQL(t1);
            if (str != "")
            {
                strWhere = strWhere + " And StaTerId ='" + str.ToString() + "'";
            }

            str = FP.CleanSQL(t2);
            if (str != "")
            {
                strWhere = strWhere + " And GraId= '" + str.ToString() + "' ";
            }


            if (strWhere != "")
            {
                // A null datetime is treated as empty through ??, and its quotes are doubled,
                // before it is compared with stadate.
                strWhere = " Where" + strWhere.Substring(4) + " And stadate='" + (datetime ?? "").Replace("'", "''") + "'";
            }
            else
            {
                strWhere = " Where stadate='" + (datetime ?? "").Replace("'", "''") + "' ";
            }
            return strWhere;
        }


        /// <summary>
        /// 班级表现管理_班级表现排序_双周版
        /// </summary>
        public static string N25_Traditional_class_sort_3(string t1, string t2, string datetime)
        {
            // Like N25_Traditional_class_sort_2, but it matches part of StaDate and adds a fixed
            // weekstatic value.
            StringBuilder strSql = new StringBuilder();
            string strWhere = "";
            string str = "";
            string strTime = "";
            int a = 0;
            DateTime aa;
            FastPaging FP = new FastPaging();

            str = FP.CleanSQL(t1);
            if (str != "")
            {
                strWhere = strWhere + " And StaTerId ='" + str.ToString() + "'";
            }

            str = FP.CleanSQL(t2);
            if (str != "")
            {
                strWhere = strWhere + " And GraId= '" + str.ToString() + "' ";
            }


            if (strWhere != "")
            {
                // SQL SUBSTRING counts from 1, so this compares characters 12 to 21 of StaDate.
                // For a value written as in N25_Traditional_class_sort with a ten-character start,
                // the "~" is character 11, so this is the end part of the period.
                strWhere = " Where" + strWhere.Substring(4) + " And substring(StaDate,12,10)='" + (datetime ?? "").Replace("'", "''") + "' and weekstatic='双周'";
            }
            else
            {
                strWhere = " Where substring(StaDate,12,10)='" + (datetime ?? "").Replace("'", "''") + "' and weekstatic='双周' ";
            }
            return strWhere;
        }




        /// <summary>
        /// 全面播报查询语句
        /// </summary>
        public static string N25_Traditional_query_stunent(string t3, string t4, string t5, string t6,string t7)
        {
            // Filter for one student's records. It uses the same module and date rules as
            // N25_Traditional_query_MainTea, without teacher or class, and always adds ProStuId
            // from t7.
            StringBuilder strSql = new StringBuilder();
            string strWhere = "";
            string str = "";
            string strTime = "";
            int a = 0;
            DateTime aa;
            FastPaging FP = new FastPaging();

            str = FP.CleanSQL(t6);
            if (str != "")
            {
                if (str == "0")//圈出
                {
                    a = 0;
                    str = FP.CleanSQL(t5);//模块ID
                    if (str != "")
                    {
                        SqlServer SS = new SqlServer("connStr[N25175_School]");
                        // Field rows of module t5 supply the prop columns to test. With none, the
                        // guard below adds no prop condition and prevents Substring(3) from
                        // throwing.
                        DataTable DT = SS.DataTable("select * from N25_Traditional_Field where FieTabId='" + str.Replace("'", "''") + "' ");
                        int aaa = DT.Rows.Count;
                        string bbb = "";
                        string ccc = "";
                        if (aaa != 0)
                        {
                            for (int i = 0; i < aaa; i++)
                            {
                                bbb = bbb + " or  prop" + DT.Rows[i].ItemArray[0].ToString() + "!=" + a + " ";
                                ccc = ccc + " or  prop" + DT.Rows[i].ItemArray[0].ToString() + " is not null ";//判断是否已匹配项目
                            }
                            strWhere = strWhere + " And ( " + bbb.Substring(3) + " )";
                            strWhere = strWhere + " and (" + ccc.Substring(3) + " )";
                        }
                    }
                }
                else//圈入
                {
                    str = FP.CleanSQL(t5);//模块ID
                    if (str != "")
                    {
                        SqlServer SS = new SqlServer("connStr[N25175_School]");
                        DataTable DT = SS.DataTable("select * from N25_Traditional_Field where FieTabId='" + str.Replace("'", "''") + "' ");
                        int aaa = DT.Rows.Count;
                        string ccc = "";
                        if (aaa != 0)
                        {
                            for (int i = 0; i < aaa; i++)
                            {
                                ccc = ccc + " or  prop" + DT.Rows[i].ItemArray[0].ToString() + " is not null ";//判断是否已匹配项目
                            }
                            strWhere = strWhere + " and (" + ccc.Substring(3) + " )";
                        }
                    }
                }
            }

            // Date rules: t3 or t4 alone gives an exact ProDate match, both give an inclusive
            // range, and text that does not parse adds nothing.
            str = FP.CleanSQL(t3);
            strTime = FP.CleanSQL(t4);
            if (str != "" && strTime == "")
            {
                if (DateTime.TryParse(str, out aa))
                {
                    strWhere = strWhere + " And ProDate= '" + str.ToString() + "' ";
                }
            }
            else if (str == "" && strTime != "")
            {
                if (DateTime.TryParse(strTime, out aa))
                {
                    strWhere = strWhere + " And ProDate= '" + strTime.ToString() + "' ";
                }
            }
            else if (str != "" && strTime != "")
            {
                if (DateTime.TryParse(str, out aa) && DateTime.TryParse(strTime, out aa))
                {
                    strWhere = strWhere + " And ProDate>= '" + str.ToString() + "' and ProDate<='" + strTime.ToString() + "'";
                }
            }


            if (strWhere != "")
            {
                // The student condition is always added, so the result is never empty. t7 has its
                // quotes doubled and a null t7 becomes empty. It does not pass through CleanSQL.
                strWhere = " Where" + strWhere.Substring(4) + " and ProStuId='" + (t7 ?? "").Replace("'", "''") + "'";
            }
            else
            {
                strWhere = " Where ProStuId='" + (t7 ?? "").Replace("'", "''") + "'";
            }
            return strWhere;
        }

        /// <summary>
        /// Turns a comma-separated id list into the body of an SQL IN list.
        /// N25_Traditional_query_MainTea and N25_Traditional_query_MainTea_1 use it for t7.
        /// </summary>
        private static string QuoteList(string list)
        {
            // A null list is treated as empty. Split then returns one empty item, so the output is
            // a single quoted empty value rather than nothing.
            string[] items = (list ?? "").Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                // Each item is trimmed, its quotes are doubled, and it is wrapped in quotes.
                // Example: " 3, 4" becomes "'3','4'". Empty items between commas are kept as
                // quoted empty values.
                items[i] = "'" + items[i].Trim().Replace("'", "''") + "'";
            }
            return string.Join(",", items);
        }

    }

    
}
