/*
 * Builds SQL text for page-by-page reads, renders a student's registration in one of five contest
 * categories as an HTML table, offers two string checks for SQL text, and streams stored files
 * back to the browser. The shorter Paging overloads all pass defaults into the eight-argument
 * Paging, which uses GetPageCount, GetMidPageIndex and GetSortType to pick one of four query
 * shapes from where the requested page lies; Paging_1 repeats that logic with DISTINCT added. The
 * two request-driven download methods resolve a requested name under a fixed folder, confirm it
 * with IsUnderFolder, take a Content-Type from GetMimeType, and build a Content-Disposition name
 * that is percent-encoded through the ToHexString/NeedToEncode pair for IE before the file is
 * written and the response ended. student_baoming_look and download_gonggao query the database
 * through SqlServer objects they create themselves, while the constructor fills ConnString from
 * application settings.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Web;
using System.Web.Configuration;
using NetServ.Net.Json;

namespace SqlDBOperate
{
    /// <summary>
    /// 高效分页共有函数
    /// </summary>
    public partial class FastPaging
    {
         /// <summary>
        ///查看报名信息
        /// </summary>
        public void student_baoming_look(string type, string terid, string StuItemNo, string claid, System.Web.UI.WebControls.Literal Literal1, System.Web.UI.WebControls.Label lblAddNew)
        {
            // Each id is reduced to plain integer text before it is pasted into the queries below,
            // so "012" becomes "12", and anything non-numeric, empty or null becomes "-1".
            terid = ToSqlNumber(terid);
            StuItemNo = ToSqlNumber(StuItemNo);
            claid = ToSqlNumber(claid);
            // The connection is named by its setting key; this method does not read the ConnString
            // field.
            SqlServer my = new SqlServer("connStr[N25175_School]");
            // The term label comes from the row with the greatest TimNow. With no rows termlast
            // stays empty, and the heading then has nothing between 第 and the contest name.
            DataTable dt_term = my.DataTable("select top 1 TimName from dbo.N25_SpoHea_Time order by TimNow desc  ");
            string termlast = "";
            if (dt_term.Rows.Count > 0)
            {
                termlast = dt_term.Rows[0]["TimName"].ToString();
            }
            DataTable dt;
            //美术报名 1
            if (type == "1")
            {
                // type selects the registration table and its column prefix (1 Art, 2 Cal, 3
                // FamTal, 4 Ins, 5 Pho). Each branch filters by term, class and StuItemNo and
                // joins student, class and grade, so k holds the grade name followed by the class
                // name. A type outside 1 to 5 matches no branch and leaves Literal1 and lblAddNew
                // as they were.
                dt = my.DataTable("select *,GraName+ClaName as k from N25_SpoHea_Reg_Art left join N25_Student_Basic on N25_Student_Basic.StuId=ArtStuId left join N25_Basic_Class on N25_Basic_Class.ClaId=ArtClaId left join N25_Basic_Grade on N25_Basic_Grade.GraId=ClaGraId   where ArtTerId=" + terid + " and ArtClaId=" + claid + " and StuItemNo=" + StuItemNo + " ");
                // Only the first matching row is shown; further rows are ignored. The heading is
                // appended with +=, so two calls on the same label repeat it.
                if (dt.Rows.Count > 0)
                {
                    // Literal1 is reset with = before rows are added, so earlier content is
                    // replaced. Every database value is HTML-encoded before it is inserted.
                    Literal1.Text = "<table  border='1' style='border-collapse: collapse' cellpadding='0' cellspacing='0'  width='100%'>";
                    lblAddNew.Text += "-----第" + termlast + "文艺花会美术法比赛报名";
                    Literal1.Text += "<tr style='height:25px'><td>班级：" + HttpUtility.HtmlEncode(dt.Rows[0]["k"].ToString()) + "</td><td>姓名：" + HttpUtility.HtmlEncode(dt.Rows[0]["StuName"].ToString()) + "</td></tr>";
                    Literal1.Text += "<tr style='height:29px'><td>参赛项目：" + HttpUtility.HtmlEncode(dt.Rows[0]["ArtProject"].ToString()) + "</td><td>项目主题：" + HttpUtility.HtmlEncode(dt.Rows[0]["ArtTitle"].ToString()) + "</td></tr>";
                    Literal1.Text += "</table>";

                }
                else
                {
                    // No registration found: a one-cell table with the not-registered message
                    // replaces Literal1, and lblAddNew is left unchanged.
                    Literal1.Text = "<table  border='1' style='border-collapse: collapse' cellpadding='0' cellspacing='0'  width='100%'>";
                    Literal1.Text += "<tr style='height:25px'><td>你还没有报名</td><tr></table>";
                }
            }
            //书法 2
            if (type == "2")
            { dt = my.DataTable("select *,GraName+ClaName as k from N25_SpoHea_Reg_Calligraphy left join N25_Student_Basic on N25_Student_Basic.StuId=CalStuId left join N25_Basic_Class on N25_Basic_Class.ClaId=CalClaId left join N25_Basic_Grade on N25_Basic_Grade.GraId=ClaGraId   where CalTerId=" + terid + " and CalClaId=" + claid + " and StuItemNo=" + StuItemNo + " ");
            // Calligraphy follows the same found/not-found pattern as type 1 and reads the
            // Cal-prefixed project and title columns.
            if (dt.Rows.Count > 0)
            {
                Literal1.Text = "<table  border='1' style='border-collapse: collapse' cellpadding='0' cellspacing='0'  width='100%'>";
                lblAddNew.Text += "-----第" + termlast + "文艺花会书法比赛报名";
                Literal1.Text += "<tr style='height:25px'><td>班级：" + HttpUtility.HtmlEncode(dt.Rows[0]["k"].ToString()) + "</td><td>姓名：" + HttpUtility.HtmlEncode(dt.Rows[0]["StuName"].ToString()) + "</td></tr>";
                Literal1.Text += "<tr style='height:29px'><td>参赛项目：" + HttpUtility.HtmlEncode(dt.Rows[0]["CalProject"].ToString()) + "</td><td>项目主题：" + HttpUtility.HtmlEncode(dt.Rows[0]["CalTitle"].ToString()) + "</td></tr>";
                Literal1.Text += "</table>";
            }
            else
            {
                Literal1.Text = "<table  border='1' style='border-collapse: collapse' cellpadding='0' cellspacing='0'  width='100%'>";
                Literal1.Text += "<tr style='height:25px'><td>你还没有报名</td><tr></table>";
            }
                }
            //家庭才艺 3
            if (type == "3")
            { dt = my.DataTable("select *,GraName+ClaName as k from N25_SpoHea_Reg_FamTal left join N25_Student_Basic on N25_Student_Basic.StuId=FamTalStuId left join N25_Basic_Class on N25_Basic_Class.ClaId=FamTalClaId left join N25_Basic_Grade on N25_Basic_Grade.GraId=ClaGraId   where FamTalTerId=" + terid + " and FamTalClaId=" + claid + " and StuItemNo=" + StuItemNo + " ");
            // Family-talent rows carry a title, a form and the participating parents, so this
            // branch adds a third table row.
            if (dt.Rows.Count > 0)
            {
                Literal1.Text = "<table  border='1' style='border-collapse: collapse' cellpadding='0' cellspacing='0'  width='100%'>";
                lblAddNew.Text += "-----第" + termlast + "文艺花会家庭才艺报名";
                Literal1.Text += "<tr style='height:25px'><td>班级：" + HttpUtility.HtmlEncode(dt.Rows[0]["k"].ToString()) + "</td><td>姓名：" + HttpUtility.HtmlEncode(dt.Rows[0]["StuName"].ToString()) + "</td></tr>";
                Literal1.Text += "<tr style='height:29px'><td>节目名称：" + HttpUtility.HtmlEncode(dt.Rows[0]["FamTalTitle"].ToString()) + "</td><td>节目形式：" + HttpUtility.HtmlEncode(dt.Rows[0]["FamTalForms"].ToString()) + "</td></tr>";
                // The parents row spans both columns because it holds a single field.
                Literal1.Text += "<tr style='height:29px'><td colspan='2'>参加演出家长：" + HttpUtility.HtmlEncode(dt.Rows[0]["FamTalParents"].ToString()) + "</td></tr>";
                Literal1.Text += "</table>";
            }
            else
            {
                Literal1.Text = "<table  border='1' style='border-collapse: collapse' cellpadding='0' cellspacing='0'  width='100%'>";
                Literal1.Text += "<tr style='height:25px'><td>你还没有报名</td><tr></table>";
            }
                }
            //乐器
            if (type == "4")
            { dt = my.DataTable("select *,GraName+ClaName as k from N25_SpoHea_Reg_Instrumental left join N25_Student_Basic on N25_Student_Basic.StuId=InsStuId left join N25_Basic_Class on N25_Basic_Class.ClaId=InsClaId left join N25_Basic_Grade on N25_Basic_Grade.GraId=ClaGraId   where InsTerId=" + terid + " and InsClaId=" + claid + " and StuItemNo=" + StuItemNo + " ");
            // Instrument rows add a second detail row for instrument type and performance form,
            // which gives three rows in all.
            if (dt.Rows.Count > 0)
            {
                Literal1.Text = "<table  border='1' style='border-collapse: collapse' cellpadding='0' cellspacing='0'  width='100%'>";
                lblAddNew.Text += "-----第" + termlast + "文艺花会乐器比赛报名";
                Literal1.Text += "<tr style='height:25px'><td>班级：" + HttpUtility.HtmlEncode(dt.Rows[0]["k"].ToString()) + "</td><td>姓名：" + HttpUtility.HtmlEncode(dt.Rows[0]["StuName"].ToString()) + "</td></tr>";
                Literal1.Text += "<tr style='height:29px'><td>报名项目：" + HttpUtility.HtmlEncode(dt.Rows[0]["InsProject"].ToString()) + "</td><td>演奏曲目：" + HttpUtility.HtmlEncode(dt.Rows[0]["InsTitle"].ToString()) + "</td></tr>";
                Literal1.Text += "<tr style='height:29px'><td>乐器种类：" + HttpUtility.HtmlEncode(dt.Rows[0]["InsType"].ToString()) + "</td><td>演奏形式：" + HttpUtility.HtmlEncode(dt.Rows[0]["InsForms"].ToString()) + "</td></tr>";
                Literal1.Text += "</table>";
            }
            else
            {
                Literal1.Text = "<table  border='1' style='border-collapse: collapse' cellpadding='0' cellspacing='0'  width='100%'>";
                Literal1.Text += "<tr style='height:25px'><td>你还没有报名</td><tr></table>";
            }
                }
            //摄影
            if (type == "5")
            { dt = my.DataTable("select *,GraName+ClaName as k from N25_SpoHea_Reg_Photography left join N25_Student_Basic on N25_Student_Basic.StuId=PhoStuId left join N25_Basic_Class on N25_Basic_Class.ClaId=PhoClaId left join N25_Basic_Grade on N25_Basic_Grade.GraId=ClaGraId   where PhoTerId=" + terid + " and PhoClaId=" + claid + " and StuItemNo=" + StuItemNo + " ");
            // Photography shows only the work title, spread across both columns.
            if (dt.Rows.Count > 0)
            {
                Literal1.Text = "<table  border='1' style='border-collapse: collapse' cellpadding='0' cellspacing='0'  width='100%'>";
                lblAddNew.Text += "-----第" + termlast + "文艺花会摄影比赛报名";
                Literal1.Text += "<tr style='height:25px'><td>班级：" + HttpUtility.HtmlEncode(dt.Rows[0]["k"].ToString()) + "</td><td>姓名：" + HttpUtility.HtmlEncode(dt.Rows[0]["StuName"].ToString()) + "</td></tr>";
                Literal1.Text += "<tr style='height:29px'><td  colspan='2'>作品主题：" + HttpUtility.HtmlEncode(dt.Rows[0]["PhoTitle"].ToString()) + "</td></tr>";
                Literal1.Text += "</table>";
            }
            else
            {
                Literal1.Text = "<table  border='1' style='border-collapse: collapse' cellpadding='0' cellspacing='0'  width='100%'>";
                Literal1.Text += "<tr style='height:25px'><td>你还没有报名</td><tr></table>";
            }
                }
        }

        /// <summary>
        /// Returns the canonical decimal text of a 64-bit integer, or "-1" when parsing fails.
        /// long.TryParse accepts surrounding whitespace and a leading sign, so " +7" gives "7".
        /// Values outside the long range give "-1".
        /// </summary>
        private static string ToSqlNumber(string value)
        {
            long number;
            return long.TryParse(value, out number) ? number.ToString() : "-1";
        }

        /// <summary>
        /// 用于连接数据库的参数串
        /// </summary>
        public string ConnString = "";

        /// <summary>
        /// 无参数构造函数 初始化条件串
        /// </summary>
        public FastPaging()
        {
            // Construction throws when the setting is missing, so an instance built here always
            // ends with a non-empty ConnString.
            Initialize();
        }

        /// <summary>
        /// 初始化条件串
        /// </summary>
        public void Initialize()
        {
            // The key is looked up in appSettings, and both null and the empty string lead to the
            // exception.
            if (WebConfigurationManager.AppSettings["connStr[N25175_School]"] == null || WebConfigurationManager.AppSettings["connStr[N25175_School]"] == "")
            {
                throw (new Exception("Web.Config 的 <connectionStrings> 区域中，要有一个名称为 AppSysConnectionString 数据库连接字符串。"));
            }

            ConnString = WebConfigurationManager.AppSettings["connStr[N25175_School]"];
        }
        /// <summary>
        /// 获取每页记录数，当前页页码，总记录数,要查找的数据表名，查询列名，以逗号分隔的字符串，排序列名, 排序方式，查询条件
        /// </summary>
        /// <param name="pageSize">页大小</param>
        /// <param name="pageIndex">当前页页码</param>
        /// <param name="recordCount">总记录数</param>
        /// <param name="tableName">要查找的表名</param>
        /// <param name="queryFields">要查询的字段,以逗号分隔</param>
        /// <param name="primaryKey">主键,排序字段必须是唯一的，否则会报错</param>
        /// <param name="ascending">排序方式,true为升序，false为降序</param>
        /// <param name="condition">SQL条件语句，注：条件语句不包含Where关键字</param>
        /// <returns></returns>
        public static string Paging(int pageSize, int pageIndex, int recordCount, string tableName, string queryFields, string primaryKey, bool ascending, string condition)
        {
            // Assumes primaryKey is unique and sortable, and that recordCount is the row count
            // under the same condition. The back-half and last-page branches size their TOP
            // clauses from recordCount, so a count taken without the condition changes which rows
            // come back. tableName, queryFields, primaryKey and condition are inserted as given.
            System.Text.StringBuilder sqlBuilder = new System.Text.StringBuilder();
            // Example: recordCount 95 and pageSize 10 give pageCount ceil(9.5)=10, midpageIndex
            // ceil(5)-1=4 and lastPageIndex 9, with pageIndex counted from zero. With recordCount
            // 0 the values are 0, -1 and -1: pageIndex 0 or less takes the first-page branch, and
            // any larger index takes the last-page branch with TOP 0-pageSize*(-1)=pageSize.
            int pageCount = GetPageCount(recordCount, pageSize);
            int midpageIndex = GetMidPageIndex(pageCount);
            int firstPageIndex = 0;
            int lastPageIndex = pageCount - 1;

            // First page, or any negative index: a plain TOP pageSize in the requested order, with
            // the condition as an ordinary WHERE.
            if (pageIndex <= firstPageIndex)//首页
            {

                sqlBuilder.Append("SELECT TOP ").Append(pageSize).Append(" ").Append(queryFields).Append(" FROM ").Append(tableName);
                if (condition != string.Empty)
                    sqlBuilder.Append(" WHERE ").Append(condition);
                sqlBuilder.Append(" ORDER BY ").Append(primaryKey).Append(" ").Append(GetSortType(ascending));
            }
            else if (pageIndex > firstPageIndex && pageIndex <= midpageIndex)//中间页
            {
                // Front half: skips pageSize*pageIndex keys by finding the largest (ascending) or
                // smallest (descending) key among the first that many, then takes the next
                // pageSize rows beyond it. For page 3 of the example, the inner query takes 30
                // keys and the outer TOP 10 returns rows 31 to 40, counted from 1.
                sqlBuilder.Append("SELECT TOP ").Append(pageSize).Append(" ").Append(queryFields).Append(" FROM ").Append(tableName);
                sqlBuilder.Append(" WHERE ").Append(primaryKey);
                if (ascending)//升序
                    sqlBuilder.Append(" > (").Append(" SELECT MAX(");
                else//降序
                    sqlBuilder.Append(" < (").Append(" SELECT MIN(");
                sqlBuilder.Append(primaryKey).Append(") FROM ");
                sqlBuilder.Append("( SELECT TOP ").Append(pageSize * pageIndex).Append(" ").Append(primaryKey).Append(" FROM ").Append(tableName);
                if (condition != string.Empty)
                    sqlBuilder.Append(" WHERE ").Append(condition);
                sqlBuilder.Append(" ORDER BY ").Append(primaryKey).Append(" ").Append(GetSortType(ascending));
                sqlBuilder.Append(" ) TableA )");
                // The condition is repeated outside the subquery because the key bound alone would
                // also admit rows that the filter excludes.
                if (condition != string.Empty)//用户条件筛选
                    sqlBuilder.Append(" AND ").Append(condition);
                sqlBuilder.Append(" ORDER BY ").Append(primaryKey).Append(" ").Append(GetSortType(ascending));

            }
            else if (pageIndex > midpageIndex && pageIndex < lastPageIndex)//后半页
            {
                // Back half: counts from the end, which keeps the inner scan short for late pages.
                // For page 6 of the example, the inner query takes the last 95-10*7=25 keys in
                // reverse order, and its boundary key is row 71. The outer query then takes the 10
                // keys just before that boundary in reverse order (rows 70 down to 61), and the
                // outermost SELECT puts them back in the requested order.
                sqlBuilder.Append("SELECT * FROM (");
                sqlBuilder.Append(" SELECT TOP ").Append(pageSize).Append(" ").Append(queryFields).Append(" FROM ").Append(tableName);
                sqlBuilder.Append(" WHERE ").Append(primaryKey);
                if (ascending)
                    sqlBuilder.Append(" < (").Append(" SELECT MIN(");
                else
                    sqlBuilder.Append(" > (").Append(" SELECT MAX(");
                sqlBuilder.Append(primaryKey).Append(") FROM ");
                // Here pageIndex < lastPageIndex, so recordCount-pageSize*(pageIndex+1) is at
                // least the size of the last page and stays positive whenever recordCount > 0.
                sqlBuilder.Append("( SELECT TOP ").Append(recordCount - pageSize * (pageIndex + 1)).Append(" ").Append(primaryKey).Append(" FROM ").Append(tableName);
                if (condition != string.Empty)
                    sqlBuilder.Append(" WHERE ").Append(condition);
                sqlBuilder.Append(" ORDER BY ").Append(primaryKey).Append(" ").Append(GetSortType(!ascending));
                sqlBuilder.Append(" ) TableA )");
                if (condition != string.Empty)
                    sqlBuilder.Append(" AND ").Append(condition);
                // The inner and middle sorts are reversed with !ascending so that TOP takes rows
                // from the tail, and the final ORDER BY restores the caller's direction.
                sqlBuilder.Append(" ORDER BY ").Append(primaryKey).Append(" ").Append(GetSortType(!ascending));
                sqlBuilder.Append(" ) TableB ");
                sqlBuilder.Append("ORDER BY ").Append(primaryKey).Append(" ").Append(GetSortType(ascending));
            }
            else if (pageIndex >= lastPageIndex)//尾页
            {
                // Last page, or any index past it: takes the final
                // recordCount-pageSize*lastPageIndex rows by reading in reverse, then sorts them
                // back. That is 95-90=5 rows in the example, and a full 10 when the count divides
                // evenly, for example 100 by 10.
                sqlBuilder.Append("SELECT * FROM (");
                sqlBuilder.Append(" SELECT TOP ").Append(recordCount - pageSize * lastPageIndex).Append(" ").Append(queryFields).Append(" FROM ").Append(tableName);
                if (condition != string.Empty)
                    sqlBuilder.Append(" WHERE ").Append(condition);
                sqlBuilder.Append(" ORDER BY ").Append(primaryKey).Append(" ").Append(GetSortType(!ascending));
                sqlBuilder.Append(" ) TableA ");
                sqlBuilder.Append("ORDER BY ").Append(primaryKey).Append(" ").Append(GetSortType(ascending));
            }
            return sqlBuilder.ToString();
        }


        /// <summary>
        /// 获取每页记录数，当前页页码，总记录数,要查找的数据表名，查询列名，以逗号分隔的字符串，排序列名, 排序方式，查询条件
        /// </summary>
        /// <param name="pageSize">页大小</param>
        /// <param name="pageIndex">当前页页码</param>
        /// <param name="recordCount">总记录数</param>
        /// <param name="tableName">要查找的表名</param>
        /// <param name="queryFields">要查询的字段,以逗号分隔</param>
        /// <param name="primaryKey">主键,排序字段必须是唯一的，否则会报错</param>
        /// <param name="ascending">排序方式,true为升序，false为降序</param>
        /// <param name="condition">SQL条件语句，注：条件语句不包含Where关键字</param>
        /// <returns></returns>
        public static string Paging_1(int pageSize, int pageIndex, int recordCount, string tableName, string queryFields, string primaryKey, bool ascending, string condition)
        {
            // Same page arithmetic and four branches as Paging. The only change is DISTINCT on
            // each SELECT that returns queryFields; the key-only subqueries have no DISTINCT, so
            // the skipped counts still assume one row per key.
            System.Text.StringBuilder sqlBuilder = new System.Text.StringBuilder();
            int pageCount = GetPageCount(recordCount, pageSize);
            int midpageIndex = GetMidPageIndex(pageCount);
            int firstPageIndex = 0;
            int lastPageIndex = pageCount - 1;

            if (pageIndex <= firstPageIndex)//首页
            {

                sqlBuilder.Append("SELECT distinct TOP ").Append(pageSize).Append(" ").Append(queryFields).Append(" FROM ").Append(tableName);
                if (condition != string.Empty)
                    sqlBuilder.Append(" WHERE ").Append(condition);
                sqlBuilder.Append(" ORDER BY ").Append(primaryKey).Append(" ").Append(GetSortType(ascending));
            }
            else if (pageIndex > firstPageIndex && pageIndex <= midpageIndex)//中间页
            {
                sqlBuilder.Append("SELECT distinct TOP ").Append(pageSize).Append(" ").Append(queryFields).Append(" FROM ").Append(tableName);
                sqlBuilder.Append(" WHERE ").Append(primaryKey);
                if (ascending)//升序
                    sqlBuilder.Append(" > (").Append(" SELECT MAX(");
                else//降序
                    sqlBuilder.Append(" < (").Append(" SELECT MIN(");
                sqlBuilder.Append(primaryKey).Append(") FROM ");
                sqlBuilder.Append("( SELECT TOP ").Append(pageSize * pageIndex).Append(" ").Append(primaryKey).Append(" FROM ").Append(tableName);
                if (condition != string.Empty)
                    sqlBuilder.Append(" WHERE ").Append(condition);
                sqlBuilder.Append(" ORDER BY ").Append(primaryKey).Append(" ").Append(GetSortType(ascending));
                sqlBuilder.Append(" ) TableA )");
                if (condition != string.Empty)//用户条件筛选
                    sqlBuilder.Append(" AND ").Append(condition);
                sqlBuilder.Append(" ORDER BY ").Append(primaryKey).Append(" ").Append(GetSortType(ascending));

            }
            else if (pageIndex > midpageIndex && pageIndex < lastPageIndex)//后半页
            {
                sqlBuilder.Append("SELECT * FROM (");
                sqlBuilder.Append(" SELECT distinct TOP ").Append(pageSize).Append(" ").Append(queryFields).Append(" FROM ").Append(tableName);
                sqlBuilder.Append(" WHERE ").Append(primaryKey);
                if (ascending)
                    sqlBuilder.Append(" < (").Append(" SELECT MIN(");
                else
                    sqlBuilder.Append(" > (").Append(" SELECT MAX(");
                sqlBuilder.Append(primaryKey).Append(") FROM ");
                sqlBuilder.Append("( SELECT TOP ").Append(recordCount - pageSize * (pageIndex + 1)).Append(" ").Append(primaryKey).Append(" FROM ").Append(tableName);
                if (condition != string.Empty)
                    sqlBuilder.Append(" WHERE ").Append(condition);
                sqlBuilder.Append(" ORDER BY ").Append(primaryKey).Append(" ").Append(GetSortType(!ascending));
                sqlBuilder.Append(" ) TableA )");
                if (condition != string.Empty)
                    sqlBuilder.Append(" AND ").Append(condition);
                sqlBuilder.Append(" ORDER BY ").Append(primaryKey).Append(" ").Append(GetSortType(!ascending));
                sqlBuilder.Append(" ) TableB ");
                sqlBuilder.Append("ORDER BY ").Append(primaryKey).Append(" ").Append(GetSortType(ascending));
            }
            else if (pageIndex >= lastPageIndex)//尾页
            {
                sqlBuilder.Append("SELECT * FROM (");
                sqlBuilder.Append(" SELECT distinct TOP ").Append(recordCount - pageSize * lastPageIndex).Append(" ").Append(queryFields).Append(" FROM ").Append(tableName);
                if (condition != string.Empty)
                    sqlBuilder.Append(" WHERE ").Append(condition);
                sqlBuilder.Append(" ORDER BY ").Append(primaryKey).Append(" ").Append(GetSortType(!ascending));
                sqlBuilder.Append(" ) TableA ");
                sqlBuilder.Append("ORDER BY ").Append(primaryKey).Append(" ").Append(GetSortType(ascending));
            }
            return sqlBuilder.ToString();
        }


        /// <summary>
        /// 获取每页记录数，当前页页码，总记录数,要查找的数据表名，查询列名，以逗号分隔的字符串，排序列名(排序列名必须是唯一的)
        /// </summary>
        /// <param name="pageSize">页大小</param>
        /// <param name="pageIndex">当前页页码</param>
        /// <param name="recordCount">总记录数</param>
        /// <param name="tableName">要查找的表名</param>
        /// <param name="queryFields">要查询的字段,以逗号分隔</param>
        /// <param name="primaryKey">主键,排序字段必须是唯一的，否则会报错</param>
        /// <returns></returns>
        public static string Paging(int pageSize, int pageIndex, int recordCount, string tableName, string queryFields, string primaryKey)
        {
            // Shorthand for ascending order with no condition; the empty string makes every
            // WHERE/AND condition step in the full overload skip.
            return Paging(pageSize, pageIndex, recordCount, tableName, queryFields, primaryKey, true, string.Empty);
        }

        /// <summary>
        /// 获取每页记录数，当前页页码，总记录数,要查找的数据表名，查询列名，以逗号分隔的字符串，排序列名，排序方式(true为升序，false为降序)
        /// </summary>
        /// <param name="pageSize">页大小</param>
        /// <param name="pageIndex">当前页页码</param>
        /// <param name="recordCount">总记录数</param>
        /// <param name="tableName">要查找的表名</param>
        /// <param name="queryFields">要查询的字段,以逗号分隔</param>
        /// <param name="primaryKey">用于排序的字段,排序字段必须是唯一的，否则会报错</param>
        /// <param name="ascending">排序方式,true为升序，false为降序</param>
        /// <returns></returns>
        public static string Paging(int pageSize, int pageIndex, int recordCount, string tableName, string queryFields, string primaryKey, bool ascending)
        {
            // No condition, with the caller's sort direction.
            return Paging(pageSize, pageIndex, recordCount, tableName, queryFields, primaryKey, ascending, string.Empty);
        }

        /// <summary>
        /// 获取每页记录数，当前页页码，总记录数,要查找的数据表名，查询列名，以逗号分隔的字符串，排序列名, 查询条件
        /// </summary>
        /// <param name="pageSize">页大小</param>
        /// <param name="pageIndex">当前页页码</param>
        /// <param name="recordCount">总记录数</param>
        /// <param name="tableName">要查找的表名</param>
        /// <param name="queryFields">要查询的字段,以逗号分隔</param>
        /// <param name="primaryKey">用于排序的字段(用于排序字段必须是唯一的，否则会报错)</param>
        /// <param name="condition">SQL条件语句，注：条件语句不包含“Where”关键字</param>
        /// <returns></returns>
        public static string Paging(int pageSize, int pageIndex, int recordCount, string tableName, string queryFields, string primaryKey, string condition)
        {
            // Ascending order with a caller-supplied condition, which must not include the WHERE
            // keyword.
            return Paging(pageSize, pageIndex, recordCount, tableName, queryFields, primaryKey, true, condition);
        }


        /// <summary>
        /// 获取记录总页数
        /// </summary>
        /// <param name="recordCount"></param>
        /// <param name="pageSize">每页记录数</param>
        /// <returns></returns>
        public static int GetPageCount(int recordCount, int pageSize)
        {
            // Rounds up so that a partial last page counts: 95/10 gives 10, 100/10 gives 10, and 0
            // records give 0 pages.
            return (int)Math.Ceiling((double)recordCount / (double)pageSize);
        }

        /// <summary>
        /// 获取中间页页索引值
        /// </summary>
        /// <param name="pageCount">页总数</param>
        /// <returns></returns>
        public static int GetMidPageIndex(int pageCount)
        {
            // Zero-based index of the last page that the front-half strategy serves: 10 pages give
            // 4, 9 pages give ceil(4.5)-1=4, and 1 page gives 0.
            return (int)Math.Ceiling(pageCount / 2.0) - 1;
        }

        /// <summary>
        /// 获取排序类型
        /// </summary>
        /// <param name="ascending">布尔类型的排序类型</param>
        /// <returns></returns>
        public static string GetSortType(bool ascending)
        {
            // Maps the flag to the keyword used in every ORDER BY built by Paging and Paging_1,
            // including the reversed ones that pass !ascending.
            return ascending ? "ASC" : "DESC";
        }

        /// <summary>
        /// 判断指定的排序类型是否是升序
        /// </summary>
        /// <param name="orderType">排序类型(Desc/Asc)</param>
        /// <returns></returns>
        public static bool IsAscending(string orderType)
        {
            // Only "DESC" in any letter case returns false. "asc", the empty string and any other
            // text count as ascending, and a null orderType throws at ToUpper.
            return orderType.ToUpper() == "DESC" ? false : true;
        }



        #region SQL注入清理验证

        /// <summary>
        /// SQL注入清理
        /// </summary>
        /// <param name="mString"></param>
        /// <returns></returns>
        public string CleanSQL(string mString)
        {
            // Null becomes the empty string. Otherwise single quotes are doubled first, then
            // spaces, semicolons, double hyphens, pipes, tabs and line feeds are removed in that
            // order. Example: "O'Neil; x" becomes "O''Neilx". Because spaces go before the "--"
            // pass, "- -" first collapses to "--" and is then removed.
            if (mString == null)
                mString = "";
            else
            {
                mString = mString.Replace("'", "''");
                mString = mString.Replace(" ", "");
                mString = mString.Replace(";", "");
                mString = mString.Replace("--", "");
                mString = mString.Replace("|", "");
                mString = mString.Replace("\t", "");
                mString = mString.Replace("\n", "");
            }
            return mString;
        }

        /// <summary>
        /// 检查是否含有SQL注入的字符串
        /// </summary>
        /// <param name="mString"></param>
        /// <returns></returns>
        public bool CheckSQL(string mString)
        {
            // Returns true for null, or when the text contains a single quote, space, semicolon,
            // "--", pipe, tab or line feed, which are the same sequences CleanSQL acts on. An
            // empty string returns false.
            bool newval = false;
            if (mString == null)
                newval = true;
            else
            {
                if (mString.Contains("'") || mString.Contains(" ") || mString.Contains(";") ||mString.Contains("--") || mString.Contains("|") || mString.Contains("\t") || mString.Contains("\n"))
                    newval = true;
            }
            return newval;
        }

        #endregion
        /// <summary>
        /// Serves a file from ~/UploadFile/ named by the request's "file" value, or writes a
        /// not-found message and ends the response.
        /// </summary>
        public void download(HttpContext context)
        {
            if (context != null)
            {

                HttpRequest Request = context.Request;
                HttpResponse Response = context.Response;
                // The request must carry a "file" value; ToString on a missing one throws before
                // either branch runs.
                if (!string.IsNullOrEmpty(context.Request["file"].ToString()))
                {
                    // The decoded name is lower-cased, forward slashes become backslashes, and the
                    // result is appended to the mapped folder, so "Docs/A.PDF" resolves to the
                    // folder path followed by docs\a.pdf.
                    string fileName = context.Server.MapPath("~/UploadFile/") + HttpUtility.UrlDecode(context.Request["file"].ToString()).Replace("/", "\\").ToLower();
                    // IsUnderFolder resolves ".." segments before comparing, so a name that climbs
                    // out of the folder fails here and falls through to the not-found message,
                    // just like a missing file.
                    if (IsUnderFolder(context.Server.MapPath("~/UploadFile/"), fileName) && File.Exists(fileName))
                    {
                        string extension = Path.GetExtension(fileName);
                        Response.ContentType = GetMimeType(extension);
                        string filename = Path.GetFileName(fileName);
                        // For user agents containing "msie", the name is percent-encoded as UTF-8.
                        // The 17-character cut below then applies to the encoded text, where each
                        // non-ASCII character takes several %xx groups.
                        if (Request.UserAgent.ToLower().IndexOf("msie") > -1)//IE浏览器
                        {
                            filename = ToHexString(filename);
                        }



                        // Firefox gets the name in double quotes and other browsers get it
                        // unquoted. Both drop the first 17 characters of filename, so the name
                        // must be at least that long for Substring to succeed.
                        if (Request.UserAgent.ToLower().IndexOf("firefox") > -1)//火狐浏览器
                        {
                            Response.AddHeader("Content-Disposition", "attachment;filename=\"" + (filename.Substring(17, filename.Length - 17)) + "\"");
                        }
                        else//其它浏览器
                            Response.AddHeader("Content-Disposition", "attachment;filename=" + (filename.Substring(17, filename.Length - 17)));

                        // WriteFile sends the file at the full mapped path, and Response.End then
                        // stops the request, so the code below runs only when one of the checks
                        // fails.
                        Response.WriteFile(fileName);

                        Response.End();
                        return;
                    }

                }

            }
            // Reached when the name is empty, lies outside the folder, or does not exist on disk.
            // The requested name is decoded and HTML-encoded before it is echoed.
            context.Response.Clear();
            context.Response.Write("抱歉，您下载的文件" + HttpUtility.HtmlEncode(HttpUtility.UrlDecode(context.Request["file"].ToString())) + "不存在！！");
            context.Response.End();
        }

        /// <summary>
        /// Same flow as download, but rooted at ~/upload/ instead of ~/UploadFile/.
        /// </summary>
        public void download_email(HttpContext context)
        {
            if (context != null)
            {

                HttpRequest Request = context.Request;
                HttpResponse Response = context.Response;
                if (!string.IsNullOrEmpty(context.Request["file"].ToString()))
                {
                    // Path building, folder check, browser-specific header rules and the
                    // 17-character cut all match download; only the base folder differs.
                    string fileName = context.Server.MapPath("~/upload/") + HttpUtility.UrlDecode(context.Request["file"].ToString()).Replace("/", "\\").ToLower();
                    if (IsUnderFolder(context.Server.MapPath("~/upload/"), fileName) && File.Exists(fileName))
                    {
                        string extension = Path.GetExtension(fileName);
                        Response.ContentType = GetMimeType(extension);
                        string filename = Path.GetFileName(fileName);
                        if (Request.UserAgent.ToLower().IndexOf("msie") > -1)//IE浏览器
                        {
                            filename = ToHexString(filename);
                        }



                        if (Request.UserAgent.ToLower().IndexOf("firefox") > -1)//火狐浏览器
                        {
                            Response.AddHeader("Content-Disposition", "attachment;filename=\"" + (filename.Substring(17, filename.Length - 17)) + "\"");
                        }
                        else//其它浏览器
                            Response.AddHeader("Content-Disposition", "attachment;filename=" + (filename.Substring(17, filename.Length - 17)));

                        Response.WriteFile(fileName);

                        Response.End();
                        return;
                    }

                }

            }
            context.Response.Clear();
            context.Response.Write("抱歉，您下载的文件" + HttpUtility.HtmlEncode(HttpUtility.UrlDecode(context.Request["file"].ToString())) + "不存在！！");
            context.Response.End();
        }


        /// <summary>
        /// Sends the attachment of one notice row fixed by the NotId constant and reads no request
        /// parameters.
        /// </summary>
        public void download_gonggao(HttpContext context)
        {
            SqlServer my = new SqlServer("connStr[N25175_School]");
            int NotId = 89;

            // The notice row must exist, because Rows[0] is read directly.
            DataTable Dzj_dt_news_son = my.DataTable("select NotFilesPath,NotFiles from N25_Office2_Notice where NotId=" + NotId + "");
            string NotFilesPath = Dzj_dt_news_son.Rows[0][0].ToString();//附件的路径
            string file_name = Dzj_dt_news_son.Rows[0][1].ToString();
            string file_houzhui = NotFilesPath;
            string[] file_endname_arr = file_houzhui.Split('.');
            // The download name is NotFiles plus the text after the last dot of the stored path:
            // path "/files/a.b.pdf" with name "notice" gives "notice.pdf". A path with no dot
            // supplies the whole path as the extension.
            string file_all = file_name + "." + file_endname_arr[file_endname_arr.Length - 1].ToString();
            // Empty path: the not-found message is written, but the response is not ended here.
            if (NotFilesPath != "")
            {
                // Existence is checked on MapPath("~") with the stored path appended, while
                // FileInfo maps "~" joined with the stored path.
                if (!File.Exists(context.Server.MapPath("~") + NotFilesPath))
                {
                    context.Response.Write("抱歉,该文件已经不存在！！");
                }
                else
                {
                    FileInfo fileinfo = new FileInfo(context.Server.MapPath("~" + NotFilesPath));
                    context.Response.ContentEncoding = Encoding.GetEncoding("utf-8");
                    // The name is URL-encoded for the header, and Content-length comes from the
                    // file size before WriteFile streams the file.
                    context.Response.AddHeader("Content-Disposition", "attachment; filename=" + context.Server.UrlEncode(file_all));
                    context.Response.AddHeader("Content-length", fileinfo.Length.ToString());
                    context.Response.ContentType = "appliction/octet-stream";
                    context.Response.WriteFile(fileinfo.FullName);
                    context.Response.End();
                }
            }
            else
                context.Response.Write("抱歉,该文件已经不存在！！");
        }
        /// <summary>
        /// Percent-encodes a file name for the IE header. Characters that NeedToEncode rejects pass
        /// through unchanged, and the rest become the hex of their UTF-8 bytes; for example, "a
        /// b.txt" becomes "a%20b.txt".
        /// </summary>
        public static string ToHexString(string s)
        {
            char[] charArray = s.ToCharArray();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < charArray.Length; i++)
            {
                bool needToEncode = NeedToEncode(charArray[i]);
                if (needToEncode)
                {
                    string encodedString = ToHexString(charArray[i]);
                    sb.Append(encodedString);
                }
                else
                {
                    sb.Append(charArray[i]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// True only when the fully resolved path starts with the resolved base plus a trailing
        /// separator, compared without regard to case. The added separator stops a sibling such as
        /// UploadFile2 from matching an UploadFile root. Any exception from GetFullPath, such as
        /// one raised by illegal characters, yields false.
        /// </summary>
        private static bool IsUnderFolder(string baseFolder, string path)
        {
            try
            {
                string root = Path.GetFullPath(baseFolder);
                if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    root += Path.DirectorySeparatorChar;
                return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// chr &gt; 127 is tested first, so char.IsLetterOrDigit only decides for ASCII characters.
        /// ASCII letters, digits and the listed punctuation pass through, while space, '/', '%',
        /// '#' and control characters are encoded.
        /// </summary>
        private static bool NeedToEncode(char chr)
        {
            string reservedChars = "$-_.+!*'(),@=&";
            if (chr > 127)
                return true;
            if (char.IsLetterOrDigit(chr) || reservedChars.IndexOf(chr) >= 0)
                return false;

            return true;
        }

        /// <summary>
        /// Each UTF-8 byte becomes '%' followed by Convert.ToString(b, 16), in lowercase and
        /// without zero padding. '中' gives %e4%b8%ad, and a byte below 0x10 gives a single digit,
        /// such as %9 for a tab.
        /// </summary>
        private static string ToHexString(char chr)
        {
            UTF8Encoding utf8 = new UTF8Encoding();
            byte[] encodedBytes = utf8.GetBytes(chr.ToString());
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < encodedBytes.Length; i++)
            {
                sb.AppendFormat("%{0}", Convert.ToString(encodedBytes[i], 16));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Lower-cases the extension, including the leading dot that Path.GetExtension returns, and
        /// maps it to a Content-Type. Unknown extensions, and the empty string returned for names
        /// without an extension, fall to application/octet-stream.
        /// </summary>
        private static string GetMimeType(string extension)
        {
            //以下是根据http协议RFC1590 RFC1521 RFC1700提供的
            string mimeType = string.Empty;
            extension = extension.ToLower();
            switch (extension)
            {
                case ".avi":
                    mimeType = "video/x-msvideo";
                    break;
                case ".bin":
                case ".exe":
                case ".msi":
                case ".dll":
                case ".class":
                    mimeType = "application/octet-stream";
                    break;
                case ".csv":
                    mimeType = "text/comma-separated-values";
                    break;
                case ".html":
                case ".htm":
                case ".shtml":
                    mimeType = "text/html";
                    break;
                case ".css":
                    mimeType = "text/css";
                    break;
                case ".js":
                    mimeType = "text/javascript";
                    break;
                case ".doc":
                case ".dot":
                case ".docx":
                    mimeType = "application/msword";
                    break;
                case ".xla":
                case ".xls":
                case ".xlsx":
                    mimeType = "application/msexcel";
                    break;
                case ".ppt":
                case ".pptx":
                    mimeType = "application/mspowerpoint";
                    break;
                case ".gz":
                    mimeType = "application/gzip";
                    break;
                case ".gif":
                    mimeType = "image/gif";
                    break;
                case ".bmp":
                    mimeType = "image/bmp";
                    break;
                case ".jpeg":
                case ".jpg":
                case ".jpe":
                case ".png":
                    mimeType = "image/jpeg";
                    break;
                case ".mpeg":
                case ".mpg":
                case ".mpe":
                case ".wmv":
                    mimeType = "video/mpeg";
                    break;
                case ".mp3":
                case ".wma":
                    mimeType = "audio/mpeg";
                    break;
                case ".pdf":
                    mimeType = "application/pdf";
                    break;
                case ".rar":
                    mimeType = "application/octet-stream";
                    break;
                case ".txt":
                    mimeType = "text/plain";
                    break;
                case ".7z":
                case ".z":
                    mimeType = "application/x-compress";
                    break;
                case ".zip":
                    mimeType = "application/x-zip-compressed";
                    break;
                default:
                    mimeType = "application/octet-stream";
                    break;
            }

            return mimeType;
        }
    }
}
