/*
 * Builds SQL WHERE clause strings for the list pages of several teacher-request and
 * political-affairs record tables, with one static method per table. Each method passes every text
 * input through CleanSQL and appends " And column=value" fragments for a term id, optional extra
 * ids, a date or date range, and a check-status code. The first " And" is then cut with
 * Substring(4) and " Where" is put in front. Methods taking an int t4 always end with an id
 * equality, so they never return empty; the others return an empty string when no filter applies.
 */
using System;
using System.Web;
using System.Text;
namespace SqlDBOperate
{
    public partial class FastPaging
    {
        /// <summary>
        /// Filters one teacher's own rows. t1 is the SubTerId term, t2 and t3 are the start and end
        /// of the SubLeaDate filter, t5 is the Subcheck code with "00" meaning any, and t4 is the
        /// teacher id that is always required. Example: t1 "5", both dates empty, t5 "00", t4 12
        /// gives " Where  SubTerId ='5' and SubLeaTeaId=12".
        /// </summary>
        public static string GetSqlString_SubLea_tea(string t1, string t2, string t3, int t4, string t5) //按班代收查询条件
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string s_where = "";
            string t = "";            //临时字符变量
            string t_1 = "";          //第二个临时字符变量
            int t_2 = 0;              //第二个临时int变量
            DateTime t_date;          //测试日期格式的临时变量
            // CleanSQL is an instance method, so an instance is created here only to call it on
            // each input; no state is kept between calls.
            FastPaging c = new FastPaging();
            //班级查询条件
            t = c.CleanSQL(t1);
            // An empty term id after cleaning adds no condition, so rows from every term are kept.
            if (t != "")
            {
                // Each fragment starts with " And" so the fragments can be chained in any
                // combination; only the first " And" is stripped at the end.
                s_where = s_where + " And SubTerId ='" + t.ToString() + "'";
            }
            //登记日期查询条件
            t = c.CleanSQL(t2);
            t_1 = c.CleanSQL(t3);
            // The two date inputs choose one of three shapes. Only a start gives an exact match on
            // the start, only an end gives an exact match on the end, and both give an inclusive
            // range. Both empty adds nothing.
            if (t != "" && t_1 == "")
            {
                // TryParse only checks the text. t_date is thrown away, and the cleaned text
                // itself, not a reformatted date, goes into the SQL. Text that does not parse
                // drops the date filter without any error.
                if (DateTime.TryParse(t, out t_date))
                {
                    s_where = s_where + " And SubLeaDate= '" + t.ToString() + "' ";
                }
            }
            else if (t == "" && t_1 != "")
            {
                if (DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And SubLeaDate= '" + t_1.ToString() + "' ";

                }
            }
            else if (t != "" && t_1 != "")
            {
                // Both ends must parse; if either fails, no date condition at all is added rather
                // than a half-open range. The order of the two ends is not checked, so a start
                // later than the end matches no rows.
                if (DateTime.TryParse(t, out t_date) && DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And SubLeaDate>= '" + t.ToString() + "' and SubLeaDate<='" + t_1.ToString() + "'";

                }
            }
            //部门核实查询条件
            t = c.CleanSQL(t5);
            // Only the exact code "00" skips the status filter. Any other cleaned value, an empty
            // one included, is compared as a quoted string.
            if (t != "00")
            {
                s_where = s_where + " And Subcheck='" + t.ToString() + "'";
            }

            if (s_where != "")
            {
                // Substring(4) removes the four characters " And" and keeps the space after them,
                // so the clause reads " Where  SubTerId ...". The teacher id is an int and is
                // appended unquoted, so it is not passed through CleanSQL.
                s_where = " Where " + s_where.Substring(4) + " and SubLeaTeaId=" + t4;
            }
            else
            {
                // With no other filters the clause still limits rows to the teacher id, so this
                // method never returns an empty string.
                s_where = " Where SubLeaTeaId=" + t4;
            }
            return s_where;
        }
        /// <summary>
        /// Same steps as GetSqlString_SubLea_tea, but against SubsTerId, SubDate, Subcheck and
        /// SubsTeaId. The status column name Subcheck is the same one the SubLea methods use.
        /// </summary>
        public static string GetSqlString_Substitute_tea(string t1, string t2, string t3, int t4, string t5) //按班代课查询条件
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string s_where = "";
            string t = "";            //临时字符变量
            string t_1 = "";          //第二个临时字符变量
            int t_2 = 0;              //第二个临时int变量
            DateTime t_date;          //测试日期格式的临时变量
            FastPaging c = new FastPaging();
            //班级查询条件
            t = c.CleanSQL(t1);
            if (t != "")
            {
                s_where = s_where + " And SubsTerId ='" + t.ToString() + "'";
            }
            //登记日期查询条件
            t = c.CleanSQL(t2);
            t_1 = c.CleanSQL(t3);
            // A single bound is an equality test on SubDate, not an open range; only a start plus
            // an end gives a between-style filter.
            if (t != "" && t_1 == "")
            {
                if (DateTime.TryParse(t, out t_date))
                {
                    s_where = s_where + " And SubDate= '" + t.ToString() + "' ";
                }
            }
            else if (t == "" && t_1 != "")
            {
                if (DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And SubDate= '" + t_1.ToString() + "' ";

                }
            }
            else if (t != "" && t_1 != "")
            {
                // Neither bound is added unless both parse, so one bad date removes the whole date
                // filter.
                if (DateTime.TryParse(t, out t_date) && DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And SubDate>= '" + t.ToString() + "' and SubDate<='" + t_1.ToString() + "'";

                }
            }
            //部门核实查询条件
            t = c.CleanSQL(t5);
            // "00" stands for any status and adds no condition; every other value, empty included,
            // becomes Subcheck='value'.
            if (t != "00")
            {
                s_where = s_where + " And Subcheck='" + t.ToString() + "'";
            }

            if (s_where != "")
            {
                // The required SubsTeaId condition is joined with a lower-case "and" after the
                // stripped filters, e.g. " Where  SubsTerId ='5' and SubsTeaId=12".
                s_where = " Where " + s_where.Substring(4) + " and SubsTeaId=" + t4;
            }
            else
            {
                s_where = " Where SubsTeaId=" + t4;
            }
            return s_where;
        }
        /// <summary>
        /// Teacher-record variant: t1 filters TeaTerId, t2 and t3 bound TeaChaDate, t5 is the
        /// Teacheck code with "00" for any, and t4 is always required on TeaChaTeaId.
        /// </summary>
        public static string GetSqlString_TeaCha_tea(string t1, string t2, string t3, int t4, string t5)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string s_where = "";
            string t = "";            //临时字符变量
            string t_1 = "";          //第二个临时字符变量
            int t_2 = 0;              //第二个临时int变量
            DateTime t_date;          //测试日期格式的临时变量
            FastPaging c = new FastPaging();
            //教师管理字典查询条件
            t = c.CleanSQL(t1);
            if (t != "")
            {
                s_where = s_where + " And TeaTerId ='" + t.ToString() + "'";
            }
            //登记日期查询条件
            t = c.CleanSQL(t2);
            t_1 = c.CleanSQL(t3);
            // Same three-way date choice as the other methods: start only, end only, or both as an
            // inclusive range.
            if (t != "" && t_1 == "")
            {
                if (DateTime.TryParse(t, out t_date))
                {
                    s_where = s_where + " And TeaChaDate= '" + t.ToString() + "' ";
                }
            }
            else if (t == "" && t_1 != "")
            {
                if (DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And TeaChaDate= '" + t_1.ToString() + "' ";

                }
            }
            else if (t != "" && t_1 != "")
            {
                if (DateTime.TryParse(t, out t_date) && DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And TeaChaDate>= '" + t.ToString() + "' and TeaChaDate<='" + t_1.ToString() + "'";

                }
            }
            //教师管理审核状态
            t = c.CleanSQL(t5);
            // The "00" sentinel must match exactly after cleaning; "0" or an empty string still
            // adds a Teacheck condition.
            if (t != "00")
            {
                s_where = s_where + " And Teacheck ='" + t.ToString() + "'";
            }
            if (s_where != "")
            {
                // Because t4 is always appended, the result is never empty, unlike the politics
                // methods further down.
                s_where = " Where " + s_where.Substring(4) + " and TeaChaTeaId=" + t4;
            }
            else
            {
                s_where = " Where TeaChaTeaId=" + t4;
            }
            return s_where;
        }
        //部门人员核实汇总 代课申请、调代课申请、调课申请、请休假申请、教师交流申请、纪律处分申请、加班申请
        public static string GetSqlString_Agent_tea_depcheck(string t1, string t2, string t3, int t4, string t5)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string s_where = "";
            string t = "";            //临时字符变量
            string t_1 = "";          //第二个临时字符变量
            int t_2 = 0;              //第二个临时int变量
            DateTime t_date;          //测试日期格式的临时变量
            FastPaging c = new FastPaging();
            t = c.CleanSQL(t1);
            if (t != "")
            {
                s_where = s_where + " And AgeTerId ='" + t.ToString() + "'";
            }
            //登记日期查询条件
            t = c.CleanSQL(t2);
            t_1 = c.CleanSQL(t3);
            // Empty start and empty end leave the date unfiltered; an unparseable value in either
            // position also leaves it out.
            if (t != "" && t_1 == "")
            {
                if (DateTime.TryParse(t, out t_date))
                {
                    s_where = s_where + " And AgeDate= '" + t.ToString() + "' ";
                }
            }
            else if (t == "" && t_1 != "")
            {
                if (DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And AgeDate= '" + t_1.ToString() + "' ";
                }
            }
            else if (t != "" && t_1 != "")
            {
                if (DateTime.TryParse(t, out t_date) && DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And AgeDate>= '" + t.ToString() + "' and AgeDate<='" + t_1.ToString() + "'";
                }
            }
            //部门核实查询条件
            t = c.CleanSQL(t5);
            // Agecheck is compared as a string even though the code is numeric-looking, so the
            // quoted value must match the stored text.
            if (t != "00")
            {
                s_where = s_where + " And Agecheck='" + t.ToString() + "'";
            }
            if (s_where != "")
            {
                // Example: t1 empty, t2 and t3 valid, t5 "1", t4 7 gives " Where  AgeDate>= '<t2>'
                // and AgeDate<='<t3>' And Agecheck='1' and AgeDepartmentmanager=7".
                s_where = " Where " + s_where.Substring(4) + " and AgeDepartmentmanager=" + t4;
            }
            else
            {
                s_where = " Where AgeDepartmentmanager=" + t4;
            }
            return s_where;
        }

        /// <summary>
        /// Argument order differs from its neighbours: t1 and t2 are the DirChageDate bounds and t3
        /// is the DirTerId term; t4 and t5 keep their usual roles. Arguments copied from another
        /// method in this class would filter the date by a term id here.
        /// </summary>
        public static string GetSqlString_Director_tea_depcheck(string t1, string t2, string t3, int t4, string t5)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string s_where = "";
            string t = "";            //临时字符变量
            string t_1 = "";          //第二个临时字符变量
            DateTime t_date;          //测试日期格式的临时变量
            FastPaging c = new FastPaging();
            //登记日期查询条件
            t = c.CleanSQL(t1);
            t_1 = c.CleanSQL(t2);
            // The date bounds come from t1 and t2 in this method, with the same start-only,
            // end-only and range rules.
            if (t != "" && t_1 == "")
            {
                if (DateTime.TryParse(t, out t_date))
                {
                    s_where = s_where + " And DirChageDate= '" + t.ToString() + "' ";
                }
            }
            else if (t == "" && t_1 != "")
            {
                if (DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And DirChageDate= '" + t_1.ToString() + "' ";
                }
            }
            else if (t != "" && t_1 != "")
            {
                if (DateTime.TryParse(t, out t_date) && DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And DirChageDate>= '" + t.ToString() + "' and DirChageDate<='" + t_1.ToString() + "'";
                }
            }
            // The term filter is appended after the date filter here, which changes only the text
            // order of the clause, not which rows match.
            t = c.CleanSQL(t3);
            if (t != "")
            {
                s_where = s_where + " And DirTerId ='" + t.ToString() + "'";
            }
            //部门核实查询条件
            t = c.CleanSQL(t5);
            // "00" skips the Dircheck filter; any other value is matched as quoted text.
            if (t != "00")
            {
                s_where = s_where + " And Dircheck='" + t.ToString() + "'";
            }
            if (s_where != "")
            {
                // The department-manager id is always the last condition, so the first stripped
                // fragment may be either the date or the term condition.
                s_where = " Where " + s_where.Substring(4) + " and DirDepartmentmanager=" + t4;
            }
            else
            {
                s_where = " Where DirDepartmentmanager=" + t4;
            }
            return s_where;
        }

        /// <summary>
        /// Department-check variant for the Men columns: MenTerId from t1, MenDate bounds from t2
        /// and t3, Mencheck from t5, and a required MenDepartmentmanager equal to t4.
        /// </summary>
        public static string GetSqlString_Mentality_tea_depcheck(string t1, string t2, string t3, int t4, string t5)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string s_where = "";
            string t = "";            //临时字符变量
            string t_1 = "";          //第二个临时字符变量
            int t_2 = 0;              //第二个临时int变量
            DateTime t_date;          //测试日期格式的临时变量
            FastPaging c = new FastPaging();
            t = c.CleanSQL(t1);
            if (t != "")
            {
                s_where = s_where + " And MenTerId ='" + t.ToString() + "'";
            }
            //登记日期查询条件
            t = c.CleanSQL(t2);
            t_1 = c.CleanSQL(t3);
            // Only one of the three date branches runs; when both bounds are present the
            // single-bound equality branches are skipped.
            if (t != "" && t_1 == "")
            {
                if (DateTime.TryParse(t, out t_date))
                {
                    s_where = s_where + " And MenDate= '" + t.ToString() + "' ";
                }
            }
            else if (t == "" && t_1 != "")
            {
                if (DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And MenDate= '" + t_1.ToString() + "' ";
                }
            }
            else if (t != "" && t_1 != "")
            {
                if (DateTime.TryParse(t, out t_date) && DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And MenDate>= '" + t.ToString() + "' and MenDate<='" + t_1.ToString() + "'";
                }
            }
            //部门核实查询条件
            t = c.CleanSQL(t5);
            // Leaving t5 empty does not mean "any": it adds Mencheck='' and so keeps only rows
            // with that stored value.
            if (t != "00")
            {
                s_where = s_where + " And Mencheck='" + t.ToString() + "'";
            }
            if (s_where != "")
            {
                // The required manager id is an int, so it cannot carry text into the SQL and is
                // appended without quotes.
                s_where = " Where " + s_where.Substring(4) + " and MenDepartmentmanager=" + t4;
            }
            else
            {
                s_where = " Where MenDepartmentmanager=" + t4;
            }
            return s_where;
        }
        /// <summary>
        /// Department-check variant for the Ove columns, with the same parameter roles: t1 term, t2
        /// and t3 date bounds, t4 manager id, t5 status code.
        /// </summary>
        public static string GetSqlString_OverTimet_tea_depcheck(string t1, string t2, string t3, int t4, string t5)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string s_where = "";
            string t = "";            //临时字符变量
            string t_1 = "";          //第二个临时字符变量
            int t_2 = 0;              //第二个临时int变量
            DateTime t_date;          //测试日期格式的临时变量
            FastPaging c = new FastPaging();
            //班级查询条件
            t = c.CleanSQL(t1);
            if (t != "")
            {
                s_where = s_where + " And OveTerId ='" + t.ToString() + "'";
            }
            //登记日期查询条件
            t = c.CleanSQL(t2);
            t_1 = c.CleanSQL(t3);
            // A start given alone becomes OveDate equal to that value; the start is not widened to
            // a range.
            if (t != "" && t_1 == "")
            {
                if (DateTime.TryParse(t, out t_date))
                {
                    s_where = s_where + " And OveDate= '" + t.ToString() + "' ";
                }
            }
            else if (t == "" && t_1 != "")
            {
                if (DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And OveDate= '" + t_1.ToString() + "' ";

                }
            }
            else if (t != "" && t_1 != "")
            {
                // Both texts are checked with TryParse, which follows the current culture's date
                // rules, before either is added.
                if (DateTime.TryParse(t, out t_date) && DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And OveDate>= '" + t.ToString() + "' and OveDate<='" + t_1.ToString() + "'";

                }
            }
            //部门核实查询条件
            t = c.CleanSQL(t5);
            // "00" keeps every Ovecheck value; other codes narrow to that value.
            if (t != "00")
            {
                s_where = s_where + " And Ovecheck='" + t.ToString() + "'";
            }
            if (s_where != "")
            {
                // Even with every filter empty, OveDepartmentmanager=t4 keeps the clause
                // non-empty.
                s_where = " Where " + s_where.Substring(4) + " and OveDepartmentmanager=" + t4;
            }
            else
            {
                s_where = " Where OveDepartmentmanager=" + t4;
            }
            return s_where;
        }

        /// <summary>
        /// Department-check variant for the Rul columns; the date column here is RulChangeDate,
        /// with the usual t1 term, t2 and t3 date, t4 manager and t5 status roles.
        /// </summary>
        public static string GetSqlString_Rule_tea_depcheck(string t1, string t2, string t3, int t4, string t5)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string s_where = "";
            string t = "";            //临时字符变量
            string t_1 = "";          //第二个临时字符变量
            int t_2 = 0;              //第二个临时int变量
            DateTime t_date;          //测试日期格式的临时变量
            FastPaging c = new FastPaging();
            //班级查询条件
            t = c.CleanSQL(t1);
            if (t != "")
            {
                s_where = s_where + " And RulTerId ='" + t.ToString() + "'";
            }
            //登记日期查询条件
            t = c.CleanSQL(t2);
            t_1 = c.CleanSQL(t3);
            // The end value alone also gives an equality on RulChangeDate, the same as a start
            // given alone.
            if (t != "" && t_1 == "")
            {
                if (DateTime.TryParse(t, out t_date))
                {
                    s_where = s_where + " And RulChangeDate= '" + t.ToString() + "' ";
                }
            }
            else if (t == "" && t_1 != "")
            {
                if (DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And RulChangeDate= '" + t_1.ToString() + "' ";

                }
            }
            else if (t != "" && t_1 != "")
            {
                if (DateTime.TryParse(t, out t_date) && DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And RulChangeDate>= '" + t.ToString() + "' and RulChangeDate<='" + t_1.ToString() + "'";

                }
            }
            //部门核实查询条件
            t = c.CleanSQL(t5);
            // Status filter on Rulcheck, skipped only for "00".
            if (t != "00")
            {
                s_where = s_where + " And Rulcheck='" + t.ToString() + "'";
            }
            if (s_where != "")
            {
                // Substring(4) relies on every fragment starting with the four characters " And";
                // a new fragment added without that prefix would lose its first characters here.
                s_where = " Where " + s_where.Substring(4) + " and RulDepartmentmanager=" + t4;
            }
            else
            {
                s_where = " Where RulDepartmentmanager=" + t4;
            }
            return s_where;
        }
        /// <summary>
        /// Department-check variant of GetSqlString_SubLea_tea: the same SubTerId, SubLeaDate and
        /// Subcheck filters, but t4 is matched against SubDepartmentmanager instead of the teacher
        /// id.
        /// </summary>
        public static string GetSqlString_SubLea_tea_depcheck(string t1, string t2, string t3, int t4, string t5) //按班代收查询条件
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string s_where = "";
            string t = "";            //临时字符变量
            string t_1 = "";          //第二个临时字符变量
            int t_2 = 0;              //第二个临时int变量
            DateTime t_date;          //测试日期格式的临时变量
            FastPaging c = new FastPaging();
            //班级查询条件
            t = c.CleanSQL(t1);
            if (t != "")
            {
                s_where = s_where + " And SubTerId ='" + t.ToString() + "'";
            }
            //登记日期查询条件
            t = c.CleanSQL(t2);
            t_1 = c.CleanSQL(t3);
            // Same date rules as the teacher-side SubLea method, so the two pages filter dates the
            // same way.
            if (t != "" && t_1 == "")
            {
                if (DateTime.TryParse(t, out t_date))
                {
                    s_where = s_where + " And SubLeaDate= '" + t.ToString() + "' ";
                }
            }
            else if (t == "" && t_1 != "")
            {
                if (DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And SubLeaDate= '" + t_1.ToString() + "' ";

                }
            }
            else if (t != "" && t_1 != "")
            {
                if (DateTime.TryParse(t, out t_date) && DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And SubLeaDate>= '" + t.ToString() + "' and SubLeaDate<='" + t_1.ToString() + "'";

                }
            }
            //部门核实查询条件
            t = c.CleanSQL(t5);
            // Subcheck is filtered only when t5 is not "00".
            if (t != "00")
            {
                s_where = s_where + " And Subcheck='" + t.ToString() + "'";
            }

            if (s_where != "")
            {
                // Example: t1 "3", no dates, t5 "2", t4 9 gives " Where  SubTerId ='3' And
                // Subcheck='2' and SubDepartmentmanager=9".
                s_where = " Where " + s_where.Substring(4) + " and SubDepartmentmanager=" + t4;
            }
            else
            {
                s_where = " Where SubDepartmentmanager=" + t4;
            }
            return s_where;
        }
        /// <summary>
        /// Department-check variant of GetSqlString_Substitute_tea. It filters SubsTerId and
        /// SubDate, but the required manager column is SubDepartmentmanager, the same name the
        /// SubLea department method uses.
        /// </summary>
        public static string GetSqlString_Substitute_tea_depcheck(string t1, string t2, string t3, int t4, string t5) //按班代课查询条件
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string s_where = "";
            string t = "";            //临时字符变量
            string t_1 = "";          //第二个临时字符变量
            int t_2 = 0;              //第二个临时int变量
            DateTime t_date;          //测试日期格式的临时变量
            FastPaging c = new FastPaging();
            //班级查询条件
            t = c.CleanSQL(t1);
            if (t != "")
            {
                s_where = s_where + " And SubsTerId ='" + t.ToString() + "'";
            }
            //登记日期查询条件
            t = c.CleanSQL(t2);
            t_1 = c.CleanSQL(t3);
            // Start only or end only gives an exact SubDate match; both gives an inclusive range.
            if (t != "" && t_1 == "")
            {
                if (DateTime.TryParse(t, out t_date))
                {
                    s_where = s_where + " And SubDate= '" + t.ToString() + "' ";
                }
            }
            else if (t == "" && t_1 != "")
            {
                if (DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And SubDate= '" + t_1.ToString() + "' ";

                }
            }
            else if (t != "" && t_1 != "")
            {
                if (DateTime.TryParse(t, out t_date) && DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And SubDate>= '" + t.ToString() + "' and SubDate<='" + t_1.ToString() + "'";

                }
            }
            //部门核实查询条件
            t = c.CleanSQL(t5);
            // Status code "00" leaves Subcheck unfiltered.
            if (t != "00")
            {
                s_where = s_where + " And Subcheck='" + t.ToString() + "'";
            }

            if (s_where != "")
            {
                // The manager id is required on SubDepartmentmanager; there is no branch that
                // leaves it out.
                s_where = " Where " + s_where.Substring(4) + " and SubDepartmentmanager=" + t4;
            }
            else
            {
                s_where = " Where SubDepartmentmanager=" + t4;
            }
            return s_where;
        }
        /// <summary>
        /// Department-check variant of the teacher-record filter: TeaTerId, TeaChaDate and Teacheck
        /// as on the teacher side, with t4 required on TeaDepartmentmanager.
        /// </summary>
        public static string GetSqlString_TeaCha_tea_depcheck(string t1, string t2, string t3, int t4, string t5)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string s_where = "";
            string t = "";            //临时字符变量
            string t_1 = "";          //第二个临时字符变量
            int t_2 = 0;              //第二个临时int变量
            DateTime t_date;          //测试日期格式的临时变量
            FastPaging c = new FastPaging();
            //教师管理字典查询条件
            t = c.CleanSQL(t1);
            if (t != "")
            {
                s_where = s_where + " And TeaTerId ='" + t.ToString() + "'";
            }
            //登记日期查询条件
            t = c.CleanSQL(t2);
            t_1 = c.CleanSQL(t3);
            // Date handling matches GetSqlString_TeaCha_tea, so both views accept the same date
            // inputs.
            if (t != "" && t_1 == "")
            {
                if (DateTime.TryParse(t, out t_date))
                {
                    s_where = s_where + " And TeaChaDate= '" + t.ToString() + "' ";
                }
            }
            else if (t == "" && t_1 != "")
            {
                if (DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And TeaChaDate= '" + t_1.ToString() + "' ";

                }
            }
            else if (t != "" && t_1 != "")
            {
                if (DateTime.TryParse(t, out t_date) && DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And TeaChaDate>= '" + t.ToString() + "' and TeaChaDate<='" + t_1.ToString() + "'";

                }
            }
            //教师管理审核状态
            t = c.CleanSQL(t5);
            // "00" means any Teacheck value; note the space before "=" in this fragment, which SQL
            // ignores.
            if (t != "00")
            {
                s_where = s_where + " And Teacheck ='" + t.ToString() + "'";
            }
            if (s_where != "")
            {
                // The clause always ends with the TeaDepartmentmanager condition.
                s_where = " Where " + s_where.Substring(4) + " and TeaDepartmentmanager=" + t4;
            }
            else
            {
                s_where = " Where TeaDepartmentmanager=" + t4;
            }
            return s_where;
        }

        /// <summary>
        /// Unlike the teacher methods, every argument is a string and none is required: t1 term, t2
        /// teacher id, t3 GraGraId, t4 and t5 the GraDatetime bounds. With nothing set it returns
        /// an empty string, so the caller's query must work without a WHERE clause.
        /// </summary>
        public static string GetSqlString_Politice_GraGroup(string t1, string t2, string t3, string t4, string t5) //毕业去向
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string s_where = "";
            string t = "";            //临时字符变量
            string t_1 = "";          //第二个临时字符变量
            int t_2 = 0;              //第二个临时int变量
            DateTime t_date;          //测试日期格式的临时变量
            FastPaging c = new FastPaging();
            //班级查询条件
            t = c.CleanSQL(t1);
            if (t != "")
            {
                s_where = s_where + " And GraTerId ='" + t.ToString() + "'";
            }
            t = c.CleanSQL(t2);
            if (t != "")
            {
                // The teacher id arrives as text here, so it is cleaned and quoted like the other
                // values.
                s_where = s_where + " And GraTeaId= '" + t.ToString() + "'";
            }
            t = c.CleanSQL(t3);
            if (t != "")
            {
                s_where = s_where + " And GraGraId ='" + t.ToString() + "'";
            }
            t = c.CleanSQL(t4);
            t_1 = c.CleanSQL(t5);
            // Date bounds come from t4 and t5 in this method, using the same three-way choice as
            // the others.
            if (t != "" && t_1 == "")
            {
                if (DateTime.TryParse(t, out t_date))
                {
                    s_where = s_where + " And GraDatetime= '" + t.ToString() + "' ";
                }
            }
            else if (t == "" && t_1 != "")
            {
                if (DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And GraDatetime= '" + t_1.ToString() + "' ";
                }
            }
            else if (t != "" && t_1 != "")
            {
                if (DateTime.TryParse(t, out t_date) && DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And GraDatetime>= '" + t.ToString() + "' and GraDatetime<='" + t_1.ToString() + "'";
                }
            }

            // Here " Where" has no trailing space; the space kept by Substring(4) separates it
            // from the first column, e.g. " Where GraTerId ='5'".
            if (s_where != "") s_where = " Where" + s_where.Substring(4);
            return s_where;
        }
        /// <summary>
        /// /预备党员申请查询条件
        /// </summary>
        public static string GetSqlString_Politice_MemType(string t1, string t2, string t3, string t4, string t5) //预备党员申请
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string s_where = "";
            string t = "";            //临时字符变量
            string t_1 = "";          //第二个临时字符变量
            int t_2 = 0;              //第二个临时int变量
            DateTime t_date;          //测试日期格式的临时变量
            FastPaging c = new FastPaging();
            //班级查询条件
            t = c.CleanSQL(t1);
            if (t != "")
            {
                s_where = s_where + " And MemTypTerId ='" + t.ToString() + "'";
            }
            t = c.CleanSQL(t2);
            if (t != "")
            {
                s_where = s_where + " And MemTypTeaId= '" + t.ToString() + "'";
            }
            t = c.CleanSQL(t3);
            if (t != "")
            {
                // The name is wrapped in % on both sides, so t3 "li" matches any name containing
                // "li". An empty t3 adds nothing rather than a match-all pattern.
                s_where = s_where + " And MemTypName Like'%" + t.ToString() + "%'";
            }
            t = c.CleanSQL(t4);
            t_1 = c.CleanSQL(t5);
            // Same date rules: one bound gives equality, two valid bounds give an inclusive range.
            if (t != "" && t_1 == "")
            {
                if (DateTime.TryParse(t, out t_date))
                {
                    s_where = s_where + " And MemDate= '" + t.ToString() + "' ";
                }
            }
            else if (t == "" && t_1 != "")
            {
                if (DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And MemDate= '" + t_1.ToString() + "' ";
                }
            }
            else if (t != "" && t_1 != "")
            {
                if (DateTime.TryParse(t, out t_date) && DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And MemDate>= '" + t.ToString() + "' and MemDate<='" + t_1.ToString() + "'";
                }
            }

            // When no filter applied, s_where stays empty and is returned as is.
            if (s_where != "") s_where = " Where" + s_where.Substring(4);
            return s_where;
        }
        //入党申请人培养教育图文信息
        public static string GetSqlString_Politics_Pioneers(string t1, string t2, string t3, string t4)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string s_where = "";
            string t = "";            //临时字符变量
            string t_1 = "";          //第二个临时字符变量
            int t_2 = 0;              //第二个临时int变量
            DateTime t_date;          //测试日期格式的临时变量
            FastPaging c = new FastPaging();
            //班级查询条件
            t = c.CleanSQL(t1);
            if (t != "")
            {
                s_where = s_where + " And PioTerId ='" + t.ToString() + "'";
            }
            t = c.CleanSQL(t2);
            if (t != "")
            {
                s_where = s_where + " And PioTeaId= '" + t.ToString() + "'";
            }
            t = c.CleanSQL(t3);
            t_1 = c.CleanSQL(t4);
            // The date bounds here are t3 and t4, one position earlier than in the five-argument
            // politics methods.
            if (t != "" && t_1 == "")
            {
                if (DateTime.TryParse(t, out t_date))
                {
                    s_where = s_where + " And PioDate= '" + t.ToString() + "' ";
                }
            }
            else if (t == "" && t_1 != "")
            {
                if (DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And PioDate= '" + t_1.ToString() + "' ";
                }
            }
            else if (t != "" && t_1 != "")
            {
                if (DateTime.TryParse(t, out t_date) && DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And PioDate>= '" + t.ToString() + "' and PioDate<='" + t_1.ToString() + "'";
                }
            }
            // Returns " Where ..." when any filter applied and an empty string otherwise.
            if (s_where != "") s_where = " Where" + s_where.Substring(4);
            return s_where;
        }

        //思想汇报

        public static string GetSqlString_Politics_Personal(string t1, string t2, string t3, string t4, string t5)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string s_where = "";
            string t = "";            //临时字符变量
            string t_1 = "";          //第二个临时字符变量
            int t_2 = 0;              //第二个临时int变量
            DateTime t_date;          //测试日期格式的临时变量
            FastPaging c = new FastPaging();
            //班级查询条件
            t = c.CleanSQL(t1);
            if (t != "")
            {
                s_where = s_where + " And PerTerId ='" + t.ToString() + "'";
            }
            t = c.CleanSQL(t2);
            if (t != "")
            {
                s_where = s_where + " And PerClaId= '" + t.ToString() + "'";
            }
            t = c.CleanSQL(t3);
            t_1 = c.CleanSQL(t4);
            if (t != "" && t_1 == "")
            {
                if (DateTime.TryParse(t, out t_date))
                {
                    s_where = s_where + " And PerClaDate= '" + t.ToString() + "' ";
                }
            }
            else if (t == "" && t_1 != "")
            {
                if (DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And PerClaDate= '" + t_1.ToString() + "' ";
                }
            }
            else if (t != "" && t_1 != "")
            {
                if (DateTime.TryParse(t, out t_date) && DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And PerClaDate>= '" + t.ToString() + "' and PerClaDate<='" + t_1.ToString() + "'";
                }
            }
            t = c.CleanSQL(t5); 
            // The status argument works as a two-way switch: "0" keeps rows whose PerClaChk is 3,
            // "1" keeps rows whose PerClaChk is anything else, and any other value, "00" or empty
            // included, adds no status filter. The 3 is compared as a number, unquoted.
            if (t=="0")
            {
                if (t != "00")
                {
                    s_where += " And PerClaChk=3";
                }
            }
            else if (t=="1")
            {
                if (t != "00")
                {
                    s_where += " And PerClaChk!=3";
                }
            }
            
            
                    // Example: only t5 "0" set gives " Where PerClaChk=3".
                    if (s_where != "") s_where = " Where" + s_where.Substring(4);
                    return s_where;
        }

        //班级学习生活安排 
        public static string GetSqlString_Politics_Collective(string t1, string t2, string t3, string t4, string t5)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string s_where = "";
            string t = "";            //临时字符变量
            string t_1 = "";          //第二个临时字符变量
            int t_2 = 0;              //第二个临时int变量
            DateTime t_date;          //测试日期格式的临时变量
            FastPaging c = new FastPaging();
            //班级查询条件
            t = c.CleanSQL(t1);
            if (t != "")
            {
                s_where = s_where + " And ColTerId ='" + t.ToString() + "'";
            }
            t = c.CleanSQL(t2);
            if (t != "")
            {
                s_where = s_where + " And ColClaId= '" + t.ToString() + "'";
            }
            t = c.CleanSQL(t3);
            t_1 = c.CleanSQL(t4);
            // Dates come from t3 and t4; an unparseable value drops the date filter without error.
            if (t != "" && t_1 == "")
            {
                if (DateTime.TryParse(t, out t_date))
                {
                    s_where = s_where + " And ColClaDate= '" + t.ToString() + "' ";
                }
            }
            else if (t == "" && t_1 != "")
            {
                if (DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And ColClaDate= '" + t_1.ToString() + "' ";
                }
            }
            else if (t != "" && t_1 != "")
            {
                if (DateTime.TryParse(t, out t_date) && DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And ColClaDate>= '" + t.ToString() + "' and ColClaDate<='" + t_1.ToString() + "'";
                }
            }
             t = c.CleanSQL(t5);
            // "0" keeps ColClaChk equal to 3 and "1" keeps every other value; other codes leave
            // the status unfiltered.
            if (t=="0")
             {
                 if (t != "00")
                 {
                     s_where += " And ColClaChk=3";
                 }
             }
             else if (t=="1")
             {
                 if (t != "00")
                 {
                     s_where += " And ColClaChk!=3";
                 }
             }
            // The result is empty when no filter applied, so callers append it to a query that is
            // valid without WHERE.
            if (s_where != "") s_where = " Where" + s_where.Substring(4);
            return s_where;
        }
        //入党申请人申报列表人员
        public static string GetSqlString_Politics_Member(string t1, string t2, string t3, string t4, string t5)  
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            string s_where = "";
            string t = "";            //临时字符变量
            string t_1 = "";          //第二个临时字符变量
            int t_2 = 0;              //第二个临时int变量
            DateTime t_date;          //测试日期格式的临时变量
            FastPaging c = new FastPaging();

            //班级查询条件
            t = c.CleanSQL(t1);
            if (t != "")
            {
                s_where = s_where + " And MemTerId ='" + t.ToString() + "'";
            }
            t = c.CleanSQL(t2);
            if (t != "")
            {
                s_where = s_where + " And MemClaId= '" + t.ToString() + "'";
            }
            t = c.CleanSQL(t3);
            // Date bounds come from t3 and t4 on MemClaDate.
            t_1 = c.CleanSQL(t4);
            if (t != "" && t_1 == "")
            {
                if (DateTime.TryParse(t, out t_date))
                {
                    s_where = s_where + " And MemClaDate= '" + t.ToString() + "' ";
                }
            }
            else if (t == "" && t_1 != "")
            {
                if (DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And MemClaDate= '" + t_1.ToString() + "' ";
                }
            }
            else if (t != "" && t_1 != "")
            {
                if (DateTime.TryParse(t, out t_date) && DateTime.TryParse(t_1, out t_date))
                {
                    s_where = s_where + " And MemClaDate>= '" + t.ToString() + "' and MemClaDate<='" + t_1.ToString() + "'";
                }
            }
            t = c.CleanSQL(t5);
            // For "0" a row passes if either check column equals 3; for "1" both must differ from
            // 3, so for non-null values the two options are exact opposites.
            if (t=="0")
            {
                if (t != "00")
                {
                    // The parentheses keep the "or" from binding to the earlier conditions;
                    // without them, any row with MemMemChk=3 would pass whatever its term, class
                    // or date.
                    s_where += " And (MemClaChk=3 or MemMemChk=3) ";
                }
            }
            else if (t=="1")
            {
                if (t != "00")
                {
                    s_where += " And (MemClaChk!=3 and MemMemChk!=3)";
                }
            }
            // As in the other politics methods, " Where" is added only when at least one filter
            // exists.
            if (s_where != "") s_where = " Where" + s_where.Substring(4);
            return s_where;
        }
    }
}
