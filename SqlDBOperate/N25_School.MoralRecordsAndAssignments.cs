/*
 * Builds SQL text for a school database: WHERE clauses that filter teaching-assignment and
 * student-record queries; an HTML grid of classes by courses for choosing teachers; the save that
 * rebuilds those assignments from the posted grid; and batch inserts into N25_SpoHea_Symptoms.
 * Each filter builder cleans every input with FastPaging.CleanSQL, skips a filter when its value
 * is "00" or empty, and joins the rest with leading " And " fragments. The first " And" is cut off
 * before " Where" is added. The grid renderer and the save method each number their inputs with a
 * running counter (t_n / v_n), and the save reads the posted v_n fields back in that same order.
 * The batch methods send one parameterized insert per qualifying student in a single ExecuteSql
 * call.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Web;
using NetServ.Net.Json;


namespace SqlDBOperate
{
    public partial class N25_School
    {
        #region 教师任课模块
        /// <summary>
        /// 查询我的任课
        /// </summary>
        /// <param name="t1">学期</param>
        /// <param name="t2">年级</param>
        /// <param name="t3">班级</param>
        /// <param name="t4">开始时间</param>
        /// <param name="t5">结束时间</param>
        /// <param name="t6">记录编号</param>
        public static string GetSqlString_N25_PinFen_2_renketea(string t1, string t2, string t3, string t4, string t5, string t6, string renketea)
        {

            StringBuilder Strtmp = new StringBuilder();
            DateTime d;
            string whe = "", SS = "";
            string s = null, s1 = null;
            int i = 0;
            DateTime dd;

            // Every input is cleaned before use. For term (t1) and grade (t2) the value "00" means
            // no filter; for class and record id an empty string means no filter.
            FastPaging fp = new FastPaging();
            SS = fp.CleanSQL(t1);
            if (SS != "00")
            { whe = whe + " And  TerId='" + SS.ToString() + "'"; }
            SS = fp.CleanSQL(t2);
            if (SS != "00")
            { whe = whe + " And  GraId='" + SS.ToString() + "'"; }
            SS = fp.CleanSQL(t3);
            if (SS != "")
            { whe = whe + " And  ClaId='" + SS.ToString() + "'"; }
            // SS holds the cleaned start date and s1 the cleaned end date. A single date gives an
            // equality test on RecDate, and two dates give an inclusive range. A value that
            // DateTime.TryParse rejects drops the date filter without an error. The cleaned text,
            // not the parsed DateTime, goes into the SQL.
            SS = fp.CleanSQL(t4);
            s1 = fp.CleanSQL(t5);
            if (SS != "" && s1 == "")
            {
                if (DateTime.TryParse(SS, out d))
                {
                    whe = whe + " And RecDate= '" + SS.ToString() + "' ";
                }
            }
            else if (SS == "" && s1 != "")
            {
                if (DateTime.TryParse(s1, out d))
                {
                    whe = whe + " And RecDate= '" + s1.ToString() + "' ";
                }
            }
            else if (SS != "" && s1 != "")
            {
                // Both ends must parse for the range to be added. For example, t4 = "2014-09-01"
                // and t5 = "2014-09-30" give RecDate>= '2014-09-01' and RecDate<='2014-09-30'. If
                // either end fails to parse, no date filter is added.
                if (DateTime.TryParse(SS, out d) && DateTime.TryParse(s1, out d))
                {
                    whe = whe + " And RecDate>= '" + SS.ToString() + "' and RecDate<='" + s1.ToString() + "'"; ;
                }
            }
            SS = fp.CleanSQL(t6);
            if (SS != "")
            { whe = whe + " And  RecId='" + SS.ToString() + "'"; }

            // Substring(4) removes the leading " And" of the first clause. For example, " And
            // TerId='3'" becomes "  TerId='3'", so the result reads " Where  TerId='3' ...".
            if (whe != "")
            {

                // Results are limited to classes that the teacher renketea is assigned to in
                // N25_Teachar_Renke. The subquery filters on RenKeTerId only when the cleaned t1
                // is not "00". It uses the raw t1 with quotes doubled, not the cleaned value.
                whe = " Where" + whe.Substring(4) + " and ClaId in (select  distinct RenKeClaId from N25_Teachar_Renke left join  N25_Basic_Class on ClaId=RenKeClaId left join N25_Basic_Grade on GraId=ClaGraId  where RenKeTeaId='" + EscapeSqlValue(renketea) + "'" + (fp.CleanSQL(t1) == "00" ? "" : " and RenKeTerId='" + EscapeSqlValue(t1) + "'") + ")  ";
            }
            else
            {
                // With no filters set, only the class limit for the teacher remains, so the method
                // never returns an empty string.
                whe = " Where  ClaId in (select  distinct RenKeClaId from N25_Teachar_Renke left join  N25_Basic_Class on ClaId=RenKeClaId left join N25_Basic_Grade on GraId=ClaGraId  where RenKeTeaId='" + EscapeSqlValue(renketea) + "'" + (fp.CleanSQL(t1) == "00" ? "" : " and RenKeTerId='" + EscapeSqlValue(t1) + "'") + ")";
            }
            return whe.ToString();

        }
        #endregion

        #region 学生德育管理  2014-11-11


        /// <summary>
        /// 查询学生德育管理数据
        /// </summary>
        /// <param name="t1">学期</param>
        /// <param name="t2">年级</param>
        /// <param name="t3">班级</param>
        /// <param name="t4">学生编号</param>
        /// <param name="t5">类型</param>
        /// <param name="t6">审核状态</param>
        /// <param name="t7">标题</param>
        /// <param name="t8">开始时间</param>
        /// <param name="t9">结束时间</param>
        public static string GetSqlString_N25_Student_Rec_Admin(string t1, string t2, string t3, string t4, string t5, string t6, string t7, string t8, string t9)
        {

            StringBuilder Strtmp = new StringBuilder();
            DateTime d;
            string whe = "", SS = "";
            string s = null, s1 = null;
            int i = 0;
            DateTime dd;

            // Uses the same skip rules as the assignment filter, but the term column is RecTerId
            // and the check status t6 also uses "00" as its skip value. No teacher or class limit
            // is added, so every record matching the filters qualifies.
            FastPaging fp = new FastPaging();
            SS = fp.CleanSQL(t1);
            if (SS != "00")
            { whe = whe + " And  RecTerId='" + SS.ToString() + "'"; }
            SS = fp.CleanSQL(t2);
            if (SS != "00")
            { whe = whe + " And  GraId='" + SS.ToString() + "'"; }
            SS = fp.CleanSQL(t3);
            if (SS != "")
            { whe = whe + " And  ClaId='" + SS.ToString() + "'"; }
            // t4 is trimmed before cleaning, so a student id made only of spaces means no filter.
            // A null t4 throws at Trim, so callers must pass a string.
            SS = fp.CleanSQL(t4.Trim());
            if (SS != "")
            { whe = whe + " And  RecStuId='" + SS.ToString() + "'"; }
            SS = fp.CleanSQL(t5);
            if (SS != "")
            { whe = whe + " And  Rectype='" + SS.ToString() + "'"; }
            SS = fp.CleanSQL(t6);
            if (SS != "00")
            { whe = whe + " And  RecCheck='" + SS.ToString() + "'"; }
            SS = fp.CleanSQL(t7);
            if (SS != "")
            { whe = whe + " And  RecTitle='" + SS.ToString() + "'"; }
            SS = fp.CleanSQL(t8);
            s1 = fp.CleanSQL(t9);
            if (SS != "" && s1 == "")
            {
                if (DateTime.TryParse(SS, out d))
                {
                    whe = whe + " And RecDate= '" + SS.ToString() + "' ";
                }
            }
            else if (SS == "" && s1 != "")
            {
                if (DateTime.TryParse(s1, out d))
                {
                    whe = whe + " And RecDate= '" + s1.ToString() + "' ";
                }
            }
            else if (SS != "" && s1 != "")
            {
                if (DateTime.TryParse(SS, out d) && DateTime.TryParse(s1, out d))
                {
                    whe = whe + " And RecDate>= '" + SS.ToString() + "' and RecDate<='" + s1.ToString() + "'"; ;
                }
            }

            // When no filter is set, whe stays empty and the method returns "", so the caller's
            // query gets no WHERE clause at all.
            if (whe != "")
            {
                whe = " Where" + whe.Substring(4);
            }
            return whe.ToString();

        }
        /// <summary>
        /// 查询我的班级学生上课记录
        /// </summary>
        /// <param name="t1">学期</param>
        /// <param name="t3">班级</param>
        /// <param name="t4">学生编号</param>
        /// <param name="t5">类型</param>
        /// <param name="t6">审核状态</param>
        /// <param name="t7">标题</param>
        /// <param name="t8">开始时间</param>
        /// <param name="t9">结束时间</param>
        public static string GetSqlString_N25_Student_Rec_MainTea(string t1, string t3, string t4, string t5, string t6, string t7, string t8, string t9, string maintea)
        {
            // The term used to limit classes comes from GetTerId, not from t1. The t1 filter on
            // RecTerId and this class limit can therefore refer to different terms.
            N25_School d = new N25_School();
            string terid = d.GetTerId();
            StringBuilder Strtmp = new StringBuilder();
            DateTime d1;
            string whe = "", SS = "";
            string s = null, s1 = null;
            int i = 0;
            DateTime dd;

            FastPaging fp = new FastPaging();
            // Filters are the same as in GetSqlString_N25_Student_Rec_Admin except that there is
            // no grade filter.
            SS = fp.CleanSQL(t1);
            if (SS != "00")
            { whe = whe + " And  RecTerId='" + SS.ToString() + "'"; }
            SS = fp.CleanSQL(t3);
            if (SS != "")
            { whe = whe + " And  ClaId='" + SS.ToString() + "'"; }
            SS = fp.CleanSQL(t4.Trim());
            if (SS != "")
            { whe = whe + " And  RecStuId='" + SS.ToString() + "'"; }
            SS = fp.CleanSQL(t5);
            if (SS != "")
            { whe = whe + " And  Rectype='" + SS.ToString() + "'"; }
            SS = fp.CleanSQL(t6);
            if (SS != "00")
            { whe = whe + " And  RecCheck='" + SS.ToString() + "'"; }
            SS = fp.CleanSQL(t7);
            if (SS != "")
            { whe = whe + " And  RecTitle='" + SS.ToString() + "'"; }
            SS = fp.CleanSQL(t8);
            s1 = fp.CleanSQL(t9);
            if (SS != "" && s1 == "")
            {
                if (DateTime.TryParse(SS, out d1))
                {
                    whe = whe + " And RecDate= '" + SS.ToString() + "' ";
                }
            }
            else if (SS == "" && s1 != "")
            {
                if (DateTime.TryParse(s1, out d1))
                {
                    whe = whe + " And RecDate= '" + s1.ToString() + "' ";
                }
            }
            else if (SS != "" && s1 != "")
            {
                if (DateTime.TryParse(SS, out d1) && DateTime.TryParse(s1, out d1))
                {
                    whe = whe + " And RecDate>= '" + SS.ToString() + "' and RecDate<='" + s1.ToString() + "'"; ;
                }
            }

            if (whe != "")
            {

                // Records are limited to classes whose RenKeMainTeaId is maintea in the term from
                // GetTerId, which is the head-teacher column of the assignment table.
                whe = " Where" + whe.Substring(4) + " and ClaId in (select  distinct RenKeClaId  from N25_Teachar_Renke left join  N25_Basic_Class on ClaId=RenKeClaId left join N25_Basic_Grade on GraId=ClaGraId  where RenKeMainTeaId='" + EscapeSqlValue(maintea) + "' and RenKeTerId='" + terid + "')";
            }
            else
            {
                // With no filters set, only the head-teacher class limit is returned.
                whe = " Where  ClaId in (select  distinct RenKeClaId from N25_Teachar_Renke left join  N25_Basic_Class on ClaId=RenKeClaId left join N25_Basic_Grade on GraId=ClaGraId  where RenKeMainTeaId='" + EscapeSqlValue(maintea) + "' and RenKeTerId='" + terid + "')";
            }
            return whe.ToString();

        }
        /// <summary>
        /// 查询我的班级学生上课记录
        /// </summary>
        /// <param name="t1">学期</param>
        /// <param name="t3">班级</param>
        /// <param name="t4">学生编号</param>
        /// <param name="t5">类型</param>
        /// <param name="t6">审核状态</param>
        /// <param name="t7">标题</param>
        /// <param name="t8">开始时间</param>
        /// <param name="t9">结束时间</param>
        public static string GetSqlString_N25_Student_Rec_renkeTea(string t1, string t3, string t4, string t5, string t6, string t7, string t8, string t9,string renketea)
        {
            // Same as the head-teacher variant, except the class limit uses RenKeTeaId (the
            // subject teacher) instead of RenKeMainTeaId.
            N25_School d = new N25_School();
            string terid = d.GetTerId();
            StringBuilder Strtmp = new StringBuilder();
            DateTime d1;
            string whe = "", SS = "";
            string s = null, s1 = null;
            int i = 0;
            DateTime dd;

            FastPaging fp = new FastPaging();
            SS = fp.CleanSQL(t1);
            if (SS != "00")
            { whe = whe + " And  RecTerId='" + SS.ToString() + "'"; }
            SS = fp.CleanSQL(t3);
            if (SS != "")
            { whe = whe + " And  ClaId='" + SS.ToString() + "'"; }
            SS = fp.CleanSQL(t4.Trim());
            if (SS != "")
            { whe = whe + " And  RecStuId='" + SS.ToString() + "'"; }
            SS = fp.CleanSQL(t5);
            if (SS != "")
            { whe = whe + " And  Rectype='" + SS.ToString() + "'"; }
            SS = fp.CleanSQL(t6);
            if (SS != "00")
            { whe = whe + " And  RecCheck='" + SS.ToString() + "'"; }
            SS = fp.CleanSQL(t7);
            if (SS != "")
            { whe = whe + " And  RecTitle='" + SS.ToString() + "'"; }
            SS = fp.CleanSQL(t8);
            s1 = fp.CleanSQL(t9);
            if (SS != "" && s1 == "")
            {
                if (DateTime.TryParse(SS, out d1))
                {
                    whe = whe + " And RecDate= '" + SS.ToString() + "' ";
                }
            }
            else if (SS == "" && s1 != "")
            {
                if (DateTime.TryParse(s1, out d1))
                {
                    whe = whe + " And RecDate= '" + s1.ToString() + "' ";
                }
            }
            else if (SS != "" && s1 != "")
            {
                if (DateTime.TryParse(SS, out d1) && DateTime.TryParse(s1, out d1))
                {
                    whe = whe + " And RecDate>= '" + SS.ToString() + "' and RecDate<='" + s1.ToString() + "'"; ;
                }
            }

            if (whe != "")
            {
                // Records are limited to classes where renketea has any course assignment in the
                // term from GetTerId.
                whe = " Where" + whe.Substring(4) + " and ClaId in (select  distinct RenKeClaId from N25_Teachar_Renke left join  N25_Basic_Class on ClaId=RenKeClaId left join N25_Basic_Grade on GraId=ClaGraId  where RenKeTeaId='" + EscapeSqlValue(renketea) + "' and RenKeTerId='" + terid + "')";
            }
            else
            {
                whe = " Where  ClaId in (select  distinct RenKeClaId from N25_Teachar_Renke left join  N25_Basic_Class on ClaId=RenKeClaId left join N25_Basic_Grade on GraId=ClaGraId  where RenKeTeaId='" + EscapeSqlValue(renketea) + "' and RenKeTerId='" + terid + "')";
            }
            return whe.ToString();

        }

        /// <summary>
        /// 查询我的班级学生上课记录
        /// </summary>
        /// <param name="t1">学期</param>
        /// <param name="t4">学生编号</param>
        /// <param name="t5">类型</param>
        /// <param name="t6">审核状态</param>
        /// <param name="t7">标题</param>
        /// <param name="t8">开始时间</param>
        /// <param name="t9">结束时间</param>
        public static string GetSqlString_N25_Student_Rec_Part(string t1, string t4, string t5, string t6, string t7, string t8, string t9,string partid)
        {
            // GetTerId is called here, but this method's limit is by parent, so terid is not used
            // in the clause it returns.
            N25_School d = new N25_School();
            string terid = d.GetTerId();
            StringBuilder Strtmp = new StringBuilder();
            DateTime d1;
            string whe = "", SS = "";
            string s = null, s1 = null;
            int i = 0;
            DateTime dd;

            // There are no grade or class filters. Students are selected through the parent link
            // instead.
            FastPaging fp = new FastPaging();
            SS = fp.CleanSQL(t1);
            if (SS != "00")
            { whe = whe + " And  RecTerId='" + SS.ToString() + "'"; }
            SS = fp.CleanSQL(t4.Trim());
            if (SS != "")
            { whe = whe + " And  RecStuId='" + SS.ToString() + "'"; }
            SS = fp.CleanSQL(t5);
            if (SS != "")
            { whe = whe + " And  Rectype='" + SS.ToString() + "'"; }
            SS = fp.CleanSQL(t6);
            if (SS != "00")
            { whe = whe + " And  RecCheck='" + SS.ToString() + "'"; }
            SS = fp.CleanSQL(t7);
            if (SS != "")
            { whe = whe + " And  RecTitle='" + SS.ToString() + "'"; }
            SS = fp.CleanSQL(t8);
            s1 = fp.CleanSQL(t9);
            if (SS != "" && s1 == "")
            {
                if (DateTime.TryParse(SS, out d1))
                {
                    whe = whe + " And RecDate= '" + SS.ToString() + "' ";
                }
            }
            else if (SS == "" && s1 != "")
            {
                if (DateTime.TryParse(s1, out d1))
                {
                    whe = whe + " And RecDate= '" + s1.ToString() + "' ";
                }
            }
            else if (SS != "" && s1 != "")
            {
                if (DateTime.TryParse(SS, out d1) && DateTime.TryParse(s1, out d1))
                {
                    whe = whe + " And RecDate>= '" + SS.ToString() + "' and RecDate<='" + s1.ToString() + "'"; ;
                }
            }

            if (whe != "")
            {

                // RecStuId must belong to a student linked in N25_Student_Parents to the parent id
                // partid. The left join to N25_Student_Basic supplies the StuId column the
                // subquery selects.
                whe = " Where" + whe.Substring(4) + " and RecStuId in (select StuId from N25_Student_Parents  left join N25_Student_Basic on StuId=ParStuId where ParId='" + EscapeSqlValue(partid) + "')";
            }
            else
            {
                whe = " Where  RecStuId in (select StuId from N25_Student_Parents  left join N25_Student_Basic on StuId=ParStuId where ParId='" + EscapeSqlValue(partid) + "')";
            }
            return whe.ToString();

        }

        #endregion


        #region 一课表 tbclass
        /// <summary>
        /// 获得课程授课教师列表 2013-10-25
        /// </summary>
        /// <param name="xueqi">学期</param>
        /// <param name="banji">班级</param>
        /// <returns>字符</returns>
        public string Get_N25_Teacher_renke_Str(string xueqi, string banji)
        {
            // The banji argument is compared with grade columns (ChiGraId, ClaGraId), so it
            // carries a grade id. The grid has one row per class in that grade and one column per
            // course set for that grade and term.
            SqlServer db = new SqlServer("connStr[N25175_School]");
            StringBuilder er = new StringBuilder();

            string str = "";
            string str1 = "";
            str1 = "this.className='style2'";
            str = "this.className='style1'";
            string sql;
            DataTable dt;
            DataTable dt1;
            // dt holds the courses set for the grade and term. Its row order gives the column
            // order here and the v_n numbering that Get_N25_Teacher_renke_Save reads.
            sql = "select * from N25_Basic_CourseChi left join N25_Basic_Course on N25_Basic_Course.CouId=ChiCouId where ChiGraId='" + EscapeSqlValue(banji) + "' and ChiTerId='" + EscapeSqlValue(xueqi) + "' ";
            dt = db.DataTable(sql);
            // dt1 holds one row per class in the grade. The subqueries add kk (head-teacher id),
            // k2 (head-teacher name) and k3 (that teacher's department) for the term.
            sql = "select *,(select  distinct RenKeMainTeaId from  N25_Teachar_Renke where RenKeTerId='" + EscapeSqlValue(xueqi) + "' and RenKeClaId=ClaId ) as kk,(select  distinct teaname from  N25_Teachar_Renke left join N25_Teachar_Basic on N25_Teachar_Basic.TeaId=RenKeMainTeaId  where RenKeTerId='" + EscapeSqlValue(xueqi) + "' and RenKeClaId=ClaId ) as k2,(select  distinct DepName from  N25_Teachar_Renke left join N25_Teachar_Basic on N25_Teachar_Basic.TeaId=RenKeMainTeaId left join N25_Basic_Department on N25_Basic_Department.DepId=TeaDepId  where RenKeTerId='" + EscapeSqlValue(xueqi) + "' and RenKeClaId=ClaId ) as k3 from N25_Basic_Class    where ClaGraId='" + EscapeSqlValue(banji) + "'";
            dt1 = db.DataTable(sql);
            
            er.Append("<table width='88%'  cellpadding='0' cellspacing='0'   border='0'  class='table_border'    >");
            er.Append("<tr ><td style='height:40px;background-color: AliceBlue'>班级</td><td style='height:40px;background-color: AliceBlue'>班主任</td>");
            // Header row: class name, head teacher, one cell per course name, then the class name
            // again.
            for (int i = 0; i <= dt.Rows.Count - 1; i++)
            {
                er.Append("<td align='center'  style='height:40px;background-color: AliceBlue' >" + HttpUtility.HtmlEncode(dt.Rows[i]["CouName"].ToString()) + "</td>");
            }
            
            er.Append("<td style='height:40px;background-color: AliceBlue'>班级</td></tr>");
            // rowy numbers every editable cell across the whole grid. Each class uses 1 + courses
            // numbers. With 3 courses, class 1 uses 1–4 and class 2 uses 5–8, and the first number
            // in each row is the head-teacher cell.
            int rowy = 0;
            for (int y = 1; y <= dt1.Rows.Count; y++)
            {

                rowy++;

                // The visible t_n input shows the head teacher's name, with name and department in
                // its tooltip. The hidden v_n input holds the teacher id that gets posted. ffx and
                // xmlsend2 are page scripts called with the cell number.
                er.Append("<tr onmouseover=" + str1 + "   onMouseOut=" + str + "  ><td >" + HttpUtility.HtmlEncode(dt1.Rows[y - 1]["ClaName"].ToString()) + "</td><td align='center'><input  style='width:45px;border:0px; overflow:hidden' type='text'name='t_" + rowy.ToString() + "' id='t_" + rowy.ToString() + "' onclick=ffx('" + rowy.ToString() + "') onkeyup=xmlsend2('" + rowy.ToString() + "')  title='\n 教师姓名：" + HttpUtility.HtmlEncode(dt1.Rows[y - 1]["k2"].ToString()) + "\n 所在部门：" + HttpUtility.HtmlEncode(dt1.Rows[y - 1]["k3"].ToString()) + "  \n' value='" + HttpUtility.HtmlEncode(dt1.Rows[y - 1]["k2"].ToString()) + "'  >      <input id='v_" + rowy.ToString() + "' name='v_" + rowy.ToString() + "' type='hidden' value='" + HttpUtility.HtmlEncode(dt1.Rows[y - 1]["kk"].ToString()) + "' /> </td>");

                // If the grade has no courses for the term, the method returns "" as soon as it
                // reaches the first class row. With no classes at all, it returns a table that has
                // only the header row.
                if (dt.Rows.Count > 0)
                {
                    for (int k = 1; k <= dt.Rows.Count; k++)
                    {
                        // One query runs per class and course pair. Only the first assignment row
                        // found is shown in the cell.
                        DataTable dt2 = db.DataTable("select RenKeTeaId,(select teaname from N25_Teachar_Basic where teaid=RenKeTeaId)as teaname,(select DepName from N25_Teachar_Basic left join N25_Basic_Department on N25_Basic_Department.DepId=TeaDepId where  teaid=RenKeTeaId  ) as depname from N25_Teachar_Renke  where RenKeTerId='" + EscapeSqlValue(xueqi) + "' and RenKeClaId='" + EscapeSqlValue(dt1.Rows[y - 1]["ClaId"].ToString()) + "' and RenKeCouId='" + EscapeSqlValue(dt.Rows[k - 1]["ChiCouId"].ToString()) + "'");
                        // The counter goes up once per course cell whether or not a teacher is
                        // assigned, so the numbering stays in step with the save method.
                        rowy++;
                        if (dt2.Rows.Count > 0)
                        {
                            er.Append("<td align='center'  style='height:30px'  ><input  style='width:45px;border:0px; overflow:hidden' type='text'name='t_" + rowy.ToString() + "' id='t_" + rowy.ToString() + "' onclick=ffx('" + rowy.ToString() + "') onkeyup=xmlsend2('" + rowy.ToString() + "')  title='\n 教师姓名：" + HttpUtility.HtmlEncode(dt2.Rows[0]["teaname"].ToString()) + "\n 所在部门：" + HttpUtility.HtmlEncode(dt2.Rows[0]["depname"].ToString()) + " \n ' value='" + HttpUtility.HtmlEncode(dt2.Rows[0]["teaname"].ToString()) + "' >      <input id='v_" + rowy.ToString() + "' name='v_" + rowy.ToString() + "' type='hidden' value='" + HttpUtility.HtmlEncode(dt2.Rows[0]["RenKeTeaId"].ToString()) + "' /> </td>");
                        }
                        else
                        {
                            // An unassigned course still gets a blank t_n/v_n pair. The save turns
                            // that blank value into teacher id "0".
                            er.Append("<td align='center'  style='height:30px'  ><input  style='width:45px;border:0px; overflow:hidden' type='text'name='t_" + rowy.ToString() + "' id='t_" + rowy.ToString() + "' onclick=ffx('" + rowy.ToString() + "')  onkeyup=xmlsend2('" + rowy.ToString() + "')     title='\n 教师姓名：\n 所在部门： \n ' value='' >      <input id='v_" + rowy.ToString() + "' name='v_" + rowy.ToString() + "' type='hidden' value='' /> </td>");
                        }
                    }
                }
                else
                {
                    return "";
                }
                er.Append("<td>" + HttpUtility.HtmlEncode(dt1.Rows[y - 1]["ClaName"].ToString()) + "</td></tr>");
            }
            er.Append("</table>");
            return er.ToString();
        }
        /// <summary>
        /// 获得课程授课教师，保存着班级科目老师
        /// </summary>
        /// <param name="xueqi">学期</param>
        /// <param name="banji">班级</param>
        public void Get_N25_Teacher_renke_Save(DropDownList xueqi, DropDownList banji, System.Web.UI.Page page)
        {
            SqlServer db1 = new SqlServer("connStr[N25175_School]");
            StringBuilder er = new StringBuilder();
            string x = "0";
            // The batch starts with SET XACT_ABORT ON and BEGIN TRAN. It deletes every assignment
            // for the term in the grade's classes before re-inserting them, so the delete and
            // inserts run as one transaction that rolls back on a runtime error.
            er.Append("SET XACT_ABORT ON;BEGIN TRAN;delete from N25_Teachar_Renke  where  RenKeTerId='" + EscapeSqlValue(xueqi.SelectedValue) + "'  and RenKeClaId in(select ClaId from N25_Basic_Class left join N25_Basic_Grade on GraId=ClaGraId where  GraId='" + EscapeSqlValue(banji.SelectedValue) + "' );");
            // These two queries match the grid renderer's course and class queries. The posted v_n
            // numbers line up only if both return rows in the same order as when the grid was
            // drawn.
            string sql = "select * from N25_Basic_CourseChi left join N25_Basic_Course on N25_Basic_Course.CouId=ChiCouId where ChiGraId='" + EscapeSqlValue(banji.SelectedValue) + "' and ChiTerId='" + EscapeSqlValue(xueqi.SelectedValue) + "' ";
            DataTable dt2 = db1.DataTable(sql);
            sql = "select * from N25_Basic_Class where ClaGraId='" + EscapeSqlValue(banji.SelectedValue) + "'";
            DataTable dt3 = db1.DataTable(sql);
            int k;
            int d = 0;
            for (int j = 1; j <= dt3.Rows.Count; j++)
            {
                // d repeats the renderer's rowy count: one step for the head-teacher field, then
                // one step per course, class after class.
                d = d + 1;
                // A missing or empty head-teacher field is stored as "0". The value x is then
                // written as RenKeMainTeaId on every course row of this class.
                if ((page.Request.Form["v_" + d.ToString()] ?? "") != "")
                {
                    x = page.Request.Form["v_" + d.ToString()].ToString();
                }
                else
                {
                    x = "0";
                }
                // If the grade has no courses, no rows are inserted, and the batch only deletes
                // the existing assignments.
                if (dt2.Rows.Count != 0)
                {
                    for (k = 1; k <= dt2.Rows.Count; k++)
                    {
                        d = d + 1;
                        // Unlike the head-teacher field, this read has no null fallback, so the
                        // post must contain every v_n field that the grid rendered.
                        if (page.Request.Form["v_" + d.ToString() + ""].ToString() != "")
                        {
                            // One row is inserted per class and course. Class and course ids come
                            // from the database tables; the term and teacher ids come from the
                            // form and have their quotes doubled.
                            er.Append("insert into N25_Teachar_Renke(RenKeTerId,RenKeClaId,RenKeCouId,RenKeTeaId,RenKeMainTeaId)values('" + EscapeSqlValue(xueqi.SelectedValue) + "','" + dt3.Rows[j - 1]["ClaId"].ToString() + "','" + dt2.Rows[k - 1]["CouId"].ToString() + "','" + EscapeSqlValue(page.Request.Form["v_" + d.ToString() + ""].ToString()) + "','" + EscapeSqlValue(x) + "');");
                        }
                        else
                        {
                            // A blank course cell still inserts a row, with RenKeTeaId '0'. Every
                            // class therefore ends up with exactly one row per course.
                            er.Append("insert into N25_Teachar_Renke(RenKeTerId,RenKeClaId,RenKeCouId,RenKeTeaId,RenKeMainTeaId)values('" + EscapeSqlValue(xueqi.SelectedValue) + "','" + dt3.Rows[j - 1]["ClaId"].ToString() + "','" + dt2.Rows[k - 1]["CouId"].ToString() + "','0','" + EscapeSqlValue(x) + "');");
                        }


                    }
                }
            }
            // COMMIT TRAN closes the batch, and the whole script goes to the database in a single
            // ExecuteSql call.
            er.Append("COMMIT TRAN;");
            bool fal = db1.ExecuteSql(er.ToString());
            if (fal != true)
            {
                page.ClientScript.RegisterStartupScript(typeof(string), "alert", "<script language='javascript' type='text/javascript'>alert('数据已保存!!!');Get_Data();</script>");    
            }
            else
            {
                page.ClientScript.RegisterStartupScript(typeof(string), "alert", "<script language='javascript' type='text/javascript'>alert('保存失败!!!')</script>");    
            }
        }
        #endregion


        #region 批量
        /// <summary>
        /// 批量缺勤
        /// </summary>
        public void nianji_save(string terid, string nianji, string xm, string time, System.Web.UI.Page page)
        {
            string x = "0";
            string sql;
            List<SqlServerPara> li = new List<SqlServerPara>();
            string strid = "";
            int e = 0;
            int j = 0;
            int g = 0;
            // Selects each student enrolment row in N25_Student_Change for the term whose class is
            // in grade nianji. Students who already have a N25_SpoHea_Symptoms row for the same
            // term, type xm and date are skipped, so running this again for the same inputs adds
            // only the missing rows.
            sql = "select * from N25_Student_Change a where ChaClaId in(select ClaId from  N25_Basic_Class where ClaGraId='" + EscapeSqlValue(nianji) + "' ) and ChaTerId='" + EscapeSqlValue(terid) + "' and ChaStuId not in(select MorChkStuId from N25_SpoHea_Symptoms where MorChkTerId=a.ChaTerId and MorChkStuId=a.ChaStuId and MorChkSymTypId='" + EscapeSqlValue(xm) + "' and MorChkDate='" + EscapeSqlValue(time) + "'   )  ";
            DataTable dt1 = db.DataTable(sql);
            if (dt1.Rows.Count > 0)
            {
                // Each qualifying row gets its own parameterized insert. Class and student come
                // from the enrolment row; term, type and date come from the arguments.
                for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    var sb2 = new StringBuilder();
                    sb2.Append("insert into N25_SpoHea_Symptoms (MorChkTerId,MorChkClaId,MorChkStuId,MorChkSymTypId,MorChkDate) values( ");
                    sb2.Append("@MorChkTerId,@MorChkClaId,@MorChkStuId,@MorChkSymTypId,@MorChkDate)");
                    SqlServerPara p = new SqlServerPara();
                    System.Data.SqlClient.SqlParameter[] parameters2 = {
						        new SqlParameter("@MorChkTerId", terid),
						    	new SqlParameter("@MorChkClaId", dt1.Rows[i]["ChaClaId"].ToString()),
						    	new SqlParameter("@MorChkStuId", dt1.Rows[i]["ChaStuId"].ToString()),
						    	new SqlParameter("@MorChkSymTypId", xm),
						    	new SqlParameter("@MorChkDate", time)};
                    p.sql = sb2.ToString();
                    p.para = parameters2;
                    li.Add(p);
                    // g counts the queued inserts and is reported in the success message.
                    g = g + 1;
                }
            }
            // All queued inserts are passed to ExecuteSql as one list. Only a true result shows
            // the count alert and redirects. On any other result the page gets no script.
            bool f = db.ExecuteSql(li);
            if (f == true)
            {
                page.ClientScript.RegisterStartupScript(typeof(string), "at", "<script>alert('共计" + g + "条记录添加成功!!');window.location.replace(\"N25_SpoHea_Symptoms.aspx\");</script>");
            }
            
        }
        /// <summary>
        /// 班主任批量缺勤
        /// </summary>
        public void nianji_maintea_save(string terid, string nianji, string xm, string time, System.Web.UI.Page page)
        {
            string x = "0";
            string sql;
            List<SqlServerPara> li = new List<SqlServerPara>();
            string strid = "";
            int e = 0;
            int j = 0;
            int g = 0;
            // Selects the same rows as nianji_save: students in grade nianji for the term who have
            // no row yet for type xm on that date.
            sql = "select * from N25_Student_Change a where ChaClaId in(select ClaId from  N25_Basic_Class where ClaGraId='" + EscapeSqlValue(nianji) + "' ) and ChaTerId='" + EscapeSqlValue(terid) + "' and ChaStuId not in(select MorChkStuId from N25_SpoHea_Symptoms where MorChkTerId=a.ChaTerId and MorChkStuId=a.ChaStuId and MorChkSymTypId='" + EscapeSqlValue(xm) + "' and MorChkDate='" + EscapeSqlValue(time) + "'   )  ";
            DataTable dt1 = db.DataTable(sql);
            if (dt1.Rows.Count > 0)
            {
                for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    var sb2 = new StringBuilder();
                    sb2.Append("insert into N25_SpoHea_Symptoms (MorChkTerId,MorChkClaId,MorChkStuId,MorChkSymTypId,MorChkDate) values( ");
                    sb2.Append("@MorChkTerId,@MorChkClaId,@MorChkStuId,@MorChkSymTypId,@MorChkDate)");
                    SqlServerPara p = new SqlServerPara();
                    System.Data.SqlClient.SqlParameter[] parameters2 = {
						        new SqlParameter("@MorChkTerId", terid),
						    	new SqlParameter("@MorChkClaId", dt1.Rows[i]["ChaClaId"].ToString()),
						    	new SqlParameter("@MorChkStuId", dt1.Rows[i]["ChaStuId"].ToString()),
						    	new SqlParameter("@MorChkSymTypId", xm),
						    	new SqlParameter("@MorChkDate", time)};
                    p.sql = sb2.ToString();
                    p.para = parameters2;
                    li.Add(p);
                    g = g + 1;
                }
            }
            bool f = db.ExecuteSql(li);
            if (f == true)
            {
                // The only difference from nianji_save is the page loaded after success.
                page.ClientScript.RegisterStartupScript(typeof(string), "at", "<script>alert('共计" + g + "条记录添加成功!!');window.location.replace(\"Tea_N25_SpoHea_Symptoms.aspx\");</script>");
            }
            
        }
        #endregion
        public void nianji_save_all(string terid, string xm, string time, System.Web.UI.Page page)
        {
            string x = "0";
            string sql;
            List<SqlServerPara> li = new List<SqlServerPara>();
            string strid = "";
            int e = 0;
            int j = 0;
            int g = 0;
            // The grade filter is gone: the class subquery lists every class, so every enrolment
            // row for the term that lacks a row for xm on that date gets one.
            sql = "select * from N25_Student_Change a where ChaClaId in(select ClaId from  N25_Basic_Class  ) and ChaTerId='" + EscapeSqlValue(terid) + "' and ChaStuId not in(select MorChkStuId from N25_SpoHea_Symptoms where MorChkTerId=a.ChaTerId and MorChkStuId=a.ChaStuId and MorChkSymTypId='" + EscapeSqlValue(xm) + "' and MorChkDate='" + EscapeSqlValue(time) + "'   )  ";
            DataTable dt1 = db.DataTable(sql);
            if (dt1.Rows.Count > 0)
            {
                for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    var sb2 = new StringBuilder();
                    sb2.Append("insert into N25_SpoHea_Symptoms (MorChkTerId,MorChkClaId,MorChkStuId,MorChkSymTypId,MorChkDate) values( ");
                    sb2.Append("@MorChkTerId,@MorChkClaId,@MorChkStuId,@MorChkSymTypId,@MorChkDate)");
                    SqlServerPara p = new SqlServerPara();
                    System.Data.SqlClient.SqlParameter[] parameters2 = {
						        new SqlParameter("@MorChkTerId", terid),
						    	new SqlParameter("@MorChkClaId", dt1.Rows[i]["ChaClaId"].ToString()),
						    	new SqlParameter("@MorChkStuId", dt1.Rows[i]["ChaStuId"].ToString()),
						    	new SqlParameter("@MorChkSymTypId", xm),
						    	new SqlParameter("@MorChkDate", time)};
                    p.sql = sb2.ToString();
                    p.para = parameters2;
                    li.Add(p);
                    g = g + 1;
                }
            }
            bool f = db.ExecuteSql(li);
            if (f == true)
            {
                // Reports the number of queued inserts and loads the same page as nianji_save.
                page.ClientScript.RegisterStartupScript(typeof(string), "at", "<script>alert('共计" + g + "条记录添加成功!!');window.location.replace(\"N25_SpoHea_Symptoms.aspx\");</script>");
            }
            
        }

        /// <summary>
        /// 转义SQL字符串值中的单引号
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            // Doubles each single quote so the value stays inside a '...' literal. For example,
            // a'b becomes a''b. A null input returns null.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
