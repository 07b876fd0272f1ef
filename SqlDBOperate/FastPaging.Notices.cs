/*
 * Builds short notice strings for the logged-in teacher and clears the flags behind some of them.
 * Each method reads the teacher id from the login object and opens its own SqlServer from the same
 * connection key. Most methods then look up the current term and set no-cache, plain-text headers
 * on the given context. Each one branches on the exact table name: a show method looks up the
 * teacher's name, counts matching rows and returns an HTML fragment, or an empty string when
 * nothing matches. A close method sets the message column to 0 on the rows its show counterpart
 * counts, so later show calls for that table return empty until a flag is set to 1 again.
 */
using System; 
using System.Data; 
using System.Web;
using System.Web.SessionState;
using DB_DLL;
using N25Safe_Class;
/// <summary> 
/// FastPaging 的摘要说明 
/// </summary> 
namespace SqlDBOperate
{
    public partial class FastPaging
    {
        /// <summary>
        /// 教师工作系统 教师工作系统 提示
        /// </summary>
        /// <param name="context"></param>
        /// <param name="tablename">N25_Teachar_Agent  N25_Teachar_Director  N25_Teachar_Mentality   N25_Teachar_OverTime
        /// N25_Teachar_Rule  N25_Teachar_SubLea N25_Teachar_Substitute   N25_Teachar_TeaCha  N25_Project_Over 
        /// </param>
        /// <returns></returns>
        public string showmessage(HttpContext context, string tablename)
        {
            
            // int.Parse throws if the login Id text is not a whole number, so the method fails
            // before any query runs or any header is set. The parsed value is joined straight into
            // every query below.
            int tid = int.Parse(N25Safe.GetLoginSafe().Id);   //当前登录教师的id

            //连接数据库
            SqlDBOperate.SqlServer MySqlServer;
            // Each method builds its own SqlServer from this key, and none of them keeps state
            // between calls, so the show and close methods can be called in any order.
            MySqlServer = new SqlDBOperate.SqlServer("connStr[N25175_School]");

            //查当前学期id
            DataTable MyTable2 = MySqlServer.DataTable("select TerId from N25_Basic_Term where TerNow=1");
            // Rows[0] throws when no term row has TerNow=1. If several rows match, only the first
            // returned is used. The id stays a string and is joined unquoted into the term filters
            // below.
            string Currentterid = MyTable2.Rows[0][0].ToString();  //当前学期

            //添加以下两个语句可防止由于在缓存中获取用户的信息而出现页面升级后假升级的问题  
            context.Response.Buffer = true;
            // An absolute expiry one day in the past marks the response as already stale, so the
            // browser asks again instead of reusing an earlier notice.
            context.Response.ExpiresAbsolute = System.DateTime.Now.AddDays(-1);
            //添加头信息，为”不缓存” 
            context.Response.AddHeader("pragma", "no-cache");
            context.Response.AddHeader("cache-control", "");
            context.Response.CacheControl = "no-cache";
            //返回信息类型 
            context.Response.ContentType = "text/plain";
            // These headers only prepare the response. The method returns its string and does not
            // write it, so the caller decides how the fragment is sent.
            context.Response.Charset = "utf-8";

            string teaname = "";
            // Both strings start empty. A table name that matches no branch returns "" with no
            // name or count query run.
            string message = "";
            DataTable MyTable;
            DataTable myDt;
            // Table names are compared with the ordinal, case-sensitive ==, so the caller must
            // pass the exact spelling used in each branch.
            if (tablename=="N25_Teachar_Agent")
            {

             
            
                // This join only returns a row when the teacher has at least one record in the
                // table, whatever its state. So for a teacher with no records at all the name is
                // left empty, and no notice is shown.
                MyTable = MySqlServer.DataTable("select TeaName  from  N25_Teachar_Basic inner join  N25_Teachar_Agent on AgeTeaId=TeaId  where  TeaId="+tid+" ");
                // The join returns one row per matching record, each carrying the same name, so
                // only the first row is read.
                teaname = MyTable.Rows.Count > 0 ? MyTable.Rows[0]["TeaName"].ToString() : ""; //老师姓名
              
                // The filter is the teacher's rows in the current term with both the check and
                // message columns equal to 1. Every column is loaded, but only the row count is
                // used.
                myDt = MySqlServer.DataTable("select * from " + tablename + " where AgeTeaId=" + tid + " and Agecheck=1  and Agemessage=1 and AgeTerId=" + Currentterid + "");

                // For example, 3 matching rows give "<br>" + name + "您好！ 目前有<font
                // color=red>3</font>个项目已通过审核！" followed by a link that calls the client-side
                // openWin with the teacher id and term id.
                if (myDt.Rows.Count > 0)
                {
                    message = "<br>" + teaname + "您好！ 目前有<font color=red>" + myDt.Rows.Count.ToString(   ) + "</font>个项目已通过审核！<a href='javascript:openWin(" + tid + "," + Currentterid + ")'>查看详情</a>";
                }
                else
                {
                    // An empty string tells the caller there is no notice for this table.
                    message = "";
                }


            }
            else if (tablename == "N25_Teachar_Director")
            {

               // Same pattern as the first branch, with Dir-prefixed columns linking the record to
               // the teacher.
               MyTable = MySqlServer.DataTable("select TeaName  from  N25_Teachar_Basic inner join  N25_Teachar_Director on DirTeaId=TeaId  where  TeaId=" + tid + " ");
                teaname = MyTable.Rows.Count > 0 ? MyTable.Rows[0]["TeaName"].ToString() : ""; //老师姓名

           
                // The rows counted are the teacher's current-term rows with Dircheck=1 and
                // Dirmessage=1.
                myDt = MySqlServer.DataTable("select * from " + tablename + " where DirTeaId=" + tid + " and Dircheck=1  and Dirmessage=1 and DirTerId=" + Currentterid + " ");

                if (myDt.Rows.Count > 0)
                {
                    message = "<br>" + teaname + "您好！ 目前有<font color=red>" + myDt.Rows.Count.ToString() + "</font>个项目已通过审核！<a href='javascript:openWin(" + tid + "," + Currentterid + ")'>查看详情</a>";
                }
                else
                {
                    message = "";
                }


            }
            else if (tablename == "N25_Teachar_Mentality")
            {
                // The name comes from a join on MenTeaId. No row means an empty name, but the
                // count query below still runs.
                MyTable = MySqlServer.DataTable("select TeaName  from  N25_Teachar_Basic inner join  N25_Teachar_Mentality on MenTeaId=TeaId  where  TeaId=" + tid + " ");
                teaname = MyTable.Rows.Count > 0 ? MyTable.Rows[0]["TeaName"].ToString() : ""; //老师姓名

                // Same three filters as the other branches, applied to the Men-prefixed columns.
                myDt = MySqlServer.DataTable("select * from " + tablename + " where MenTeaId=" + tid + " and Mencheck=1  and Menmessage=1 and MenTerId=" + Currentterid + "");

                if (myDt.Rows.Count > 0)
                {
                    message = "<br>" + teaname + "您好！ 目前有<font color=red>" + myDt.Rows.Count.ToString() + "</font>个项目已通过审核！<a href='javascript:openWin(" + tid + "," + Currentterid + ")'>查看详情</a>";
                }
                else
                {
                    message = "";
                }


            }
            else if (tablename == "N25_Teachar_OverTime")
            {

                // The OverTime table links to the teacher through OveTeaId.
                MyTable = MySqlServer.DataTable("select TeaName  from  N25_Teachar_Basic inner join  N25_Teachar_OverTime on OveTeaId=TeaId  where  TeaId=" + tid + " ");
                teaname = MyTable.Rows.Count > 0 ? MyTable.Rows[0]["TeaName"].ToString() : ""; //老师姓名

                // A row counts only while both Ovecheck and Ovemessage are 1 and OveTerId is the
                // current term.
                myDt = MySqlServer.DataTable("select * from " + tablename + " where OveTeaId=" + tid + " and Ovecheck=1  and Ovemessage=1 and OveTerId=" + Currentterid + "");

                if (myDt.Rows.Count > 0)
                {
                    message = "<br>" + teaname + "您好！ 目前有<font color=red>" + myDt.Rows.Count.ToString() + "</font>个项目已通过审核！<a href='javascript:openWin(" + tid + "," + Currentterid + ")'>查看详情</a>";
                }
                else
                {
                    message = "";
                }


            }
            else if (tablename == "N25_Teachar_Rule")
            {
                 // The Rule table links to the teacher through RulTeaId.
                 MyTable = MySqlServer.DataTable("select TeaName  from  N25_Teachar_Basic inner join  N25_Teachar_Rule on RulTeaId=TeaId  where  TeaId=" + tid + " ");
                teaname = MyTable.Rows.Count > 0 ? MyTable.Rows[0]["TeaName"].ToString() : ""; //老师姓名
 
                // This counts the current-term rule rows with both flags set to 1.
                myDt = MySqlServer.DataTable("select * from " + tablename + " where RulTeaId=" + tid + " and Rulcheck=1  and Rulmessage=1 and RulTerId=" + Currentterid + " ");

                if (myDt.Rows.Count > 0)
                {
                    message = "<br>" + teaname + "您好！ 目前有<font color=red>" + myDt.Rows.Count.ToString() + "</font>个项目已通过审核！<a href='javascript:openWin(" + tid + "," + Currentterid + ")'>查看详情</a>";
                }
                else
                {
                    message = "";
                }
            }
            else if (tablename == "N25_Teachar_SubLea")
            {
                // SubLea records link to the teacher through SubLeaTeaId.
                MyTable = MySqlServer.DataTable("select TeaName  from  N25_Teachar_Basic inner join  N25_Teachar_SubLea on SubLeaTeaId=TeaId  where  TeaId=" + tid + " ");
                teaname = MyTable.Rows.Count > 0 ? MyTable.Rows[0]["TeaName"].ToString() : ""; //老师姓名

                // The teacher column is SubLeaTeaId, but the check, message and term columns use
                // the shorter Sub prefix. A change to this table's columns must keep both prefixes
                // in step.
                myDt = MySqlServer.DataTable("select * from " + tablename + " where SubLeaTeaId=" + tid + " and Subcheck=1  and Submessage=1 and SubTerId=" + Currentterid + " ");

                if (myDt.Rows.Count > 0)
                {
                    message = "<br>" + teaname + "您好！ 目前有<font color=red>" + myDt.Rows.Count.ToString() + "</font>个项目已通过审核！<a href='javascript:openWin(" + tid + "," + Currentterid + ")'>查看详情</a>";
                }
                else
                {
                    message = "";
                }
            }
            else if (tablename == "N25_Teachar_Substitute")
            {

                // Substitute records link to the teacher through SubsTeaId.
                MyTable = MySqlServer.DataTable("select TeaName  from  N25_Teachar_Basic inner join  N25_Teachar_Substitute on SubsTeaId=TeaId  where  TeaId=" + tid + " ");
                teaname = MyTable.Rows.Count > 0 ? MyTable.Rows[0]["TeaName"].ToString() : ""; //老师姓名

                // This branch uses SubsTeaId and SubsTerId, but the check and message columns are
                // Subcheck and Submessage, the same names used in the SubLea branch.
                myDt = MySqlServer.DataTable("select * from " + tablename + " where SubsTeaId=" + tid + " and Subcheck=1  and Submessage=1 and SubsTerId=" + Currentterid + " ");

                if (myDt.Rows.Count > 0)
                {
                    message = "<br>" + teaname + "您好！ 目前有<font color=red>" + myDt.Rows.Count.ToString() + "</font>个项目已通过审核！<a href='javascript:openWin(" + tid + "," + Currentterid + ")'>查看详情</a>";
                }
                else
                {
                    message = "";
                }
            }
            else if (tablename == "N25_Teachar_TeaCha")
            {
                // TeaCha records link to the teacher through TeaChaTeaId.
                MyTable = MySqlServer.DataTable("select TeaName  from  N25_Teachar_Basic inner join  N25_Teachar_TeaCha on TeaChaTeaId=TeaId  where  TeaId=" + tid + " ");
                teaname = MyTable.Rows.Count > 0 ? MyTable.Rows[0]["TeaName"].ToString() : ""; //老师姓名

                // The check, message and term columns here use the Tea prefix, not TeaCha.
                myDt = MySqlServer.DataTable("select * from " + tablename + " where TeaChaTeaId=" + tid + " and Teacheck=1  and Teamessage=1 and TeaTerId=" + Currentterid + " ");

                if (myDt.Rows.Count > 0)
                {
                    message = "<br>" + teaname + "您好！ 目前有<font color=red>" + myDt.Rows.Count.ToString() + "</font>个项目已通过审核！<a href='javascript:openWin(" + tid + "," + Currentterid + ")'>查看详情</a>";
                }
                else
                {
                    message = "";
                }
            }
           
      
            // Any table name not matched above returns the empty string set at the start.
            return message;
        }



        /// <summary>
        /// 工作系统 会议通知 提示 
        /// </summary>
        /// <param name="context"></param>
        /// <param name="tablename">N25_Office2_MeetingRead  N25_Office2_Email
        /// </param>
        /// <returns></returns>
        public string showmessage_huiyi(HttpContext context, string tablename)
        {

            // Unlike the other show methods, this one never looks up the current term, so meetings
            // and emails are counted across all terms.
            int tid = int.Parse(N25Safe.GetLoginSafe().Id);   //当前登录教师的id

            //连接数据库
            SqlDBOperate.SqlServer MySqlServer;
            MySqlServer = new SqlDBOperate.SqlServer("connStr[N25175_School]");

 
            //添加以下两个语句可防止由于在缓存中获取用户的信息而出现页面升级后假升级的问题  
            context.Response.Buffer = true;
            context.Response.ExpiresAbsolute = System.DateTime.Now.AddDays(-1);
            //添加头信息，为”不缓存” 
            context.Response.AddHeader("pragma", "no-cache");
            context.Response.AddHeader("cache-control", "");
            context.Response.CacheControl = "no-cache";
            //返回信息类型 
            context.Response.ContentType = "text/plain";
            context.Response.Charset = "utf-8";

            string teaname = "";
            string message = "";
            DataTable MyTable;
            DataTable myDt;
            // s collects the HTML table of linked items and is added to the message only when at
            // least one row matches.
            string s = "";

            if (tablename == "N25_Office2_MeetingRead")  //会议通知
            {

                MyTable = MySqlServer.DataTable("select TeaName  from  N25_Teachar_Basic inner join  N25_Office2_MeetingRead on MeeRTeaId=TeaId  where  TeaId=" + tid + " ");
                teaname = MyTable.Rows.Count > 0 ? MyTable.Rows[0]["TeaName"].ToString() : ""; //老师姓名

                // The left join brings in the meeting's MeeName for the link text. Rows are kept
                // when the teacher matches and Meemessage is 1.
                myDt = MySqlServer.DataTable("select * from " + tablename + " left join N25_Office2_Meeting on N25_Office2_Meeting.Meeid=MeeRMeeid where MeeRTeaId=" + tid + " and Meemessage=1");

                if (myDt.Rows.Count > 0)
                {
                    s = "<table>";
                    // i runs from 1 so the list is numbered from 1, while rows are read at i - 1.
                    // With two rows, the table gets lines "1 ..." and "2 ...".
                    for (int i = 1; i <= myDt.Rows.Count; i++)
                    {
                        // The id is URL-encoded for the query string, and the meeting name is
                        // HTML-encoded, so characters such as < or & show as text.
                        s = s + "<tr><td>" + i + " <A href='N25_Office2_Meeting_Detail.aspx?t1=" + HttpUtility.UrlEncode(myDt.Rows[i - 1]["MeeRMeeid"].ToString()) + "' hidefocus=false id='ommand" + i + "'><FONT color=#black>" + HttpUtility.HtmlEncode(myDt.Rows[i - 1]["MeeName"].ToString()) + "</FONT></A></td></tr>";
                    }
                    s = s + "</table>";
                    // The count text is followed by a line break and the numbered table of meeting
                    // links.
                    message = "<br>" + teaname + "您好！ 目前有<font color=red>" + myDt.Rows.Count.ToString() + " </font>个新会议！<br>" + s;
                }
                else
                {
                    message = "";
                }
            }
            else if (tablename == "N25_Office2_Email")
            {
                MyTable = MySqlServer.DataTable("select TeaName  from  N25_Teachar_Basic inner join  N25_Office2_Email on EmaRecTeaId=TeaId  where  TeaId=" + tid + " ");
                teaname = MyTable.Rows.Count > 0 ? MyTable.Rows[0]["TeaName"].ToString() : ""; //老师姓名

                // Only emails received by this teacher with Emamessage=1 and EmaStatus=0 are
                // listed.
                myDt = MySqlServer.DataTable("select * from " + tablename + "  where EmaRecTeaId=" + tid + " and Emamessage=1 and EmaStatus=0");

                if (myDt.Rows.Count > 0)
                {

                    s = "<table>";
                    for (int i = 1; i <= myDt.Rows.Count; i++)
                    {
                        // Each line links to the email detail page by the URL-encoded EmaId and
                        // shows the HTML-encoded EmaTitle.
                        s = s + "<tr><td>" + i + " <A href='N25_Office2_Email_detail.aspx?t1=" + HttpUtility.UrlEncode(myDt.Rows[i - 1]["EmaId"].ToString()) + "' hidefocus=false id='ommand" + i + "'><FONT color=#black>" + HttpUtility.HtmlEncode(myDt.Rows[i - 1]["EmaTitle"].ToString()) + "</FONT></A></td></tr>";
                    }
                    s = s + "</table>";
                    // The count and the table come from the same DataTable, so the number shown
                    // always equals the number of lines listed.
                    message = "<br>" + teaname + "您好！ 目前有<font color=red>" + myDt.Rows.Count.ToString() + " </font>个新邮件！<br>" + s;
                }
                else
                {
                    message = "";
                }
            }

            return message;
        }

        /// <summary>
        /// 备课与听课 提示 
        /// </summary>
        /// <param name="context"></param>
        /// <param name="tablename">N25_Teachar_Copy   N25_Teachar_Listen
        /// </param>
        /// <returns></returns>
        public string showmessage_tingke(HttpContext context, string tablename)
        {

            // The teacher id here is matched against CopFromTeaId and LisFromTeaId, not against a
            // plain teacher column.
            int tid = int.Parse(N25Safe.GetLoginSafe().Id);   //当前登录教师的id

            //连接数据库
            SqlDBOperate.SqlServer MySqlServer;
            MySqlServer = new SqlDBOperate.SqlServer("connStr[N25175_School]");

            //查当前学期id
            DataTable MyTable2 = MySqlServer.DataTable("select TerId from N25_Basic_Term where TerNow=1");
            string Currentterid = MyTable2.Rows[0][0].ToString();  //当前学期

            //添加以下两个语句可防止由于在缓存中获取用户的信息而出现页面升级后假升级的问题  
            context.Response.Buffer = true;
            context.Response.ExpiresAbsolute = System.DateTime.Now.AddDays(-1);
            //添加头信息，为”不缓存” 
            context.Response.AddHeader("pragma", "no-cache");
            context.Response.AddHeader("cache-control", "");
            context.Response.CacheControl = "no-cache";
            //返回信息类型 
            context.Response.ContentType = "text/plain";
            context.Response.Charset = "utf-8";

            string teaname = "";
            string message = "";
            DataTable MyTable;
            DataTable myDt;
            // Table markup accumulates here, the same way as in the meeting and email method.
            string s = "";

            if (tablename == "N25_Teachar_Copy")  //备课
            {

                MyTable = MySqlServer.DataTable("select TeaName  from  N25_Teachar_Basic inner join  N25_Teachar_Copy on CopFromTeaId=TeaId  where  TeaId=" + tid + " ");
                teaname = MyTable.Rows.Count > 0 ? MyTable.Rows[0]["TeaName"].ToString() : ""; //老师姓名

                // Lesson-prep rows count when Copmessage=1, CopChkStutas=1 and the row belongs to
                // the current term.
                myDt = MySqlServer.DataTable("select * from " + tablename + "  where CopFromTeaId=" + tid + " and Copmessage=1  and CopChkStutas=1 and CopTerId="+Currentterid+"");

                if (myDt.Rows.Count > 0)
                {
                    s = "<table>";
                    for (int i = 1; i <= myDt.Rows.Count; i++)
                    {
                        // Links go to the lesson-prep detail page by URL-encoded CopId. The
                        // visible text is the HTML-encoded CopItemNo, not a title.
                        s = s + "<tr><td>" + i + " <A href='N25_Teachar_Copy_Detail_tea.aspx?t1=" + HttpUtility.UrlEncode(myDt.Rows[i - 1]["CopId"].ToString()) + "' hidefocus=false id='ommand" + i + "'><FONT color=#black>" + HttpUtility.HtmlEncode(myDt.Rows[i - 1]["CopItemNo"].ToString()) + "</FONT></A></td></tr>";
                    }
                    s = s + "</table>";
                    // For example, 2 rows give "目前有<font color=red>2 </font>个备课信息已审核！<br>"
                    // followed by a two-line table.
                    message = "<br>" + teaname + "您好！ 目前有<font color=red>" + myDt.Rows.Count.ToString() + " </font>个备课信息已审核！<br>" + s;
                }
                else
                {
                    message = "";
                }
            }
            else if (tablename == "N25_Teachar_Listen")
            {
                MyTable = MySqlServer.DataTable("select TeaName  from  N25_Teachar_Basic inner join  N25_Teachar_Listen on LisFromTeaId=TeaId  where  TeaId=" + tid + " ");
                teaname = MyTable.Rows.Count > 0 ? MyTable.Rows[0]["TeaName"].ToString() : ""; //老师姓名

                // Lesson-observation rows use the same three filters on the Lis-prefixed columns.
                myDt = MySqlServer.DataTable("select * from " + tablename + "  where LisFromTeaId=" + tid + " and Lismessage=1 and LisChkStutas=1 and LisTerId=" + Currentterid + "");

                if (myDt.Rows.Count > 0)
                {

                    s = "<table>";
                    for (int i = 1; i <= myDt.Rows.Count; i++)
                    {
                        // Each line links to the observation detail page by URL-encoded LisID and
                        // shows the HTML-encoded LisTitle.
                        s = s + "<tr><td>" + i + " <A href='N25_Teachar_Listen_Detail_tea.aspx?t1=" + HttpUtility.UrlEncode(myDt.Rows[i - 1]["LisID"].ToString()) + "' hidefocus=false id='ommand" + i + "'><FONT color=#black>" + HttpUtility.HtmlEncode(myDt.Rows[i - 1]["LisTitle"].ToString()) + "</FONT></A></td></tr>";
                    }
                    s = s + "</table>";
                    // The message pairs the count with the numbered table, the same way as in the
                    // lesson-prep branch.
                    message = "<br>" + teaname + "您好！ 目前有<font color=red>" + myDt.Rows.Count.ToString() + " </font>个听课信息已审核！<br>" + s;
                }
                else
                {
                    message = "";
                }
            }

            return message;
        }


        /// <summary>
        /// 修改模板页上的推selectMsg1.closemessage_Recommend优提示为无效
        /// </summary>
        /// <param name="tablename">N25_Politice_Recommend
        /// N25_Politics_Cadres
        /// N25_Politics_Member
        /// </param>
        /// <returns></returns>
        public void closemessage_Recommend(HttpContext context, string tablename)
        {

            // The id read here must match the one showmessage_Recommend reads, or the flags
            // cleared would not be the ones that notice counted.
            int tid = int.Parse(N25Safe.GetLoginSafe().Id);   //当前登录教师的id

            //连接数据库
            SqlDBOperate.SqlServer MySqlServer;
            MySqlServer = new SqlDBOperate.SqlServer("connStr[N25175_School]");

            //查当前学期id
            DataTable MyTable2 = MySqlServer.DataTable("select TerId from N25_Basic_Term where TerNow=1");
            // The term id limits each update to the current term's rows, so earlier terms keep
            // their flags.
            string Currentterid = MyTable2.Rows[0][0].ToString();  //当前学期

            //添加以下两个语句可防止由于在缓存中获取用户的信息而出现页面升级后假升级的问题  
            context.Response.Buffer = true;
            context.Response.ExpiresAbsolute = System.DateTime.Now.AddDays(-1);
            //添加头信息，为”不缓存” 
            context.Response.AddHeader("pragma", "no-cache");
            context.Response.AddHeader("cache-control", "");
            context.Response.CacheControl = "no-cache";
            //返回信息类型 
            context.Response.ContentType = "text/plain";
            // The headers are set even though this method returns nothing and writes no body.
            context.Response.Charset = "utf-8";

            // An unmatched table name updates nothing and does not report an error.
            if (tablename == "N25_Politice_Recommend")
            {
                // The WHERE clause matches the count query in showmessage_Recommend except for the
                // message test, so every row that notice counts gets Recmessage=0. A row with
                // either check equal to 3 is left untouched.
                MySqlServer.ExecuteSql("update  N25_Politice_Recommend set Recmessage=0 where RecClaTeaId="+tid+" And (RecClaChk!=3 and RecPioChk!=3) and RecTerId="+Currentterid+"  ");
            }
            else if (tablename == "N25_Politics_Cadres")
            {
                // Cadres rows are cleared only when none of the three check columns equals 3,
                // which mirrors the Cadres count query.
                MySqlServer.ExecuteSql("update  N25_Politics_Cadres set Cadmessage=0 where CadClaTeaId="+tid+" And (CadClaChk!=3 and CadGraChk!=3 and CadMemChk!=3)  and CadTerId="+Currentterid+"  ");
            }
            else if (tablename == "N25_Politics_Member")
            {
                // Member rows are cleared under the two-column check, which mirrors both Member
                // count queries.
                MySqlServer.ExecuteSql("update  N25_Politics_Member set Memmessage=0 where MemClaTeaId="+tid+" And (MemClaChk!=3 and MemMemChk!=3 )  and MemTerId="+Currentterid+"   ");
            }

        
        }
        /// <param name="tablename"> N25_Politice_Recommend 入团申请
        /// N25_Politics_Cadres 优秀团干部申请
        /// N25_Politics_Member 优秀团员申请
        /// </param>
        /// <returns></returns>
        public string showmessage_Recommend(HttpContext context, string tablename)
        {

            // Calling closemessage_Recommend after this method with the same table name makes
            // later calls here return empty for that table.
            int tid = int.Parse(N25Safe.GetLoginSafe().Id);   //当前登录教师的id

              //连接数据库
            SqlDBOperate.SqlServer MySqlServer;
            MySqlServer = new SqlDBOperate.SqlServer("connStr[N25175_School]");

            //查当前学期id
            DataTable MyTable2 = MySqlServer.DataTable("select TerId from N25_Basic_Term where TerNow=1");
            string Currentterid = MyTable2.Rows[0][0].ToString();  //当前学期

            //添加以下两个语句可防止由于在缓存中获取用户的信息而出现页面升级后假升级的问题  
            context.Response.Buffer = true;
            context.Response.ExpiresAbsolute = System.DateTime.Now.AddDays(-1);
            //添加头信息，为”不缓存” 
            context.Response.AddHeader("pragma", "no-cache");
            context.Response.AddHeader("cache-control", "");
            context.Response.CacheControl = "no-cache";
            //返回信息类型 
            context.Response.ContentType = "text/plain";
            context.Response.Charset = "utf-8";

            string teaname = "";
            string message = "";
            DataTable MyTable;
            DataTable myDt;

            if (tablename == "N25_Politice_Recommend")
            {
                MyTable = MySqlServer.DataTable("select TeaName  from  N25_Teachar_Basic inner join  N25_Politice_Recommend on RecClaTeaId=TeaId  where  TeaId=" + tid + " ");
                teaname = MyTable.Rows.Count > 0 ? MyTable.Rows[0]["TeaName"].ToString() : ""; //老师姓名

                // Under SQL Server's default null handling, a NULL check column makes != 3
                // unknown, so the row is not counted. For example, checks 1 and 2 count, 3 and 1
                // do not, and NULL and 1 do not.
                myDt = MySqlServer.DataTable("select * from " + tablename + "  where RecClaTeaId=" + tid + " And (RecClaChk!=3 and RecPioChk!=3)  and Recmessage=1 and RecTerId="+Currentterid+"");

                if (myDt.Rows.Count > 0)
                {
                    
                    // These messages carry only the count, with no list or link, and unlike the
                    // other methods the text omits 个 before the noun.
                    message = "<br>" + teaname + "您好！ 目前有<font color=red>" + myDt.Rows.Count.ToString() + " </font>入团申请已审核！<br>" ;
                }
                else
                {
                    message = "";
                }
            }
            else if (tablename == "N25_Politics_Cadres")
            {
                MyTable = MySqlServer.DataTable("select TeaName  from  N25_Teachar_Basic inner join  N25_Politics_Cadres on CadClaTeaId=TeaId  where  TeaId=" + tid + " ");
                teaname = MyTable.Rows.Count > 0 ? MyTable.Rows[0]["TeaName"].ToString() : ""; //老师姓名

                // A Cadres row counts only when all three check columns differ from 3 and
                // Cadmessage is still 1.
                myDt = MySqlServer.DataTable("select * from " + tablename + "  where CadClaTeaId=" + tid + " And (CadClaChk!=3 and CadGraChk!=3 and CadMemChk!=3)  and Cadmessage=1 and CadTerId=" + Currentterid + "");

                if (myDt.Rows.Count > 0)
                {

                    
                    // The count comes from the filtered rows above, not from the name query.
                    message = "<br>" + teaname + "您好！ 目前有<font color=red>" + myDt.Rows.Count.ToString() + " </font>优秀团干部申请已审核！<br>" ;
                }
                else
                {
                    message = "";
                }
            }
            else if (tablename == "N25_Politics_Member")
            {
                MyTable = MySqlServer.DataTable("select TeaName  from  N25_Teachar_Basic inner join  N25_Politics_Member on MemClaTeaId=TeaId  where  TeaId=" + tid + " ");
                teaname = MyTable.Rows.Count > 0 ? MyTable.Rows[0]["TeaName"].ToString() : ""; //老师姓名

                // This is the same filter that closemessage_Recommend uses to clear Memmessage.
                myDt = MySqlServer.DataTable("select * from " + tablename + "  where MemClaTeaId=" + tid + " And (MemClaChk!=3 and MemMemChk!=3 )  and Memmessage=1 and MemTerId=" + Currentterid + "");

                if (myDt.Rows.Count > 0)
                {

                   
                    // The wording matches the Member branch in showmessage_SpoHea, which runs the
                    // same query.
                    message = "<br>" + teaname + "您好！ 目前有<font color=red>" + myDt.Rows.Count.ToString() + " </font>优秀团员申请已审核！<br>" ;
                }
                else
                {
                    message = "";
                }
            }

            return message;
        }


        /// <summary>
        /// 修改模板页上的推selectMsg1.closemessage_SpoHea优提示为无效
        /// </summary>
        /// <param name="tablename">N25_Teachar_Personal
        /// N25_Teachar_Research
        /// </param>
        /// <returns></returns>
        public void closemessage_SpoHea(HttpContext context, string tablename)
        {

            // The id must match the one showmessage_SpoHea reads for the cleared flags to line up
            // with its counts.
            int tid = int.Parse(N25Safe.GetLoginSafe().Id);   //当前登录教师的id

            //连接数据库
            SqlDBOperate.SqlServer MySqlServer;
            MySqlServer = new SqlDBOperate.SqlServer("connStr[N25175_School]");


            //查当前学期id
            DataTable MyTable2 = MySqlServer.DataTable("select TerId from N25_Basic_Term where TerNow=1");
            string Currentterid = MyTable2.Rows[0][0].ToString();  //当前学期

            //添加以下两个语句可防止由于在缓存中获取用户的信息而出现页面升级后假升级的问题  
            context.Response.Buffer = true;
            context.Response.ExpiresAbsolute = System.DateTime.Now.AddDays(-1);
            //添加头信息，为”不缓存” 
            context.Response.AddHeader("pragma", "no-cache");
            context.Response.AddHeader("cache-control", "");
            context.Response.CacheControl = "no-cache";
            //返回信息类型 
            context.Response.ContentType = "text/plain";
            context.Response.Charset = "utf-8";

            if (tablename == "N25_Teachar_Personal")
            {
              // Rows are matched only when PerAudit equals the exact text '审核'. Any other audit
              // value keeps its message flag.
              MySqlServer.ExecuteSql("update  N25_Teachar_Personal set Permessage=0 where PerTeaId="+tid+" and PerAudit='审核'and PerTerId="+Currentterid+"");
            
            }
            else if (tablename == "N25_Teachar_Research")
            {
               // This mirrors the Research count in showmessage_SpoHea without the Resmessage
               // test, so already-cleared rows are simply set to 0 again.
               MySqlServer.ExecuteSql("update  N25_Teachar_Research set Resmessage=0 where ResTeaId="+tid+" And ResAudit='审核' and ResTerId="+Currentterid+"");
            }
          
         

        
        }

        /// <summary>
        /// //荣誉与研究成果提示
        /// </summary>
        /// <param name="tablename"> N25_Teachar_Personal  获奖
        /// N25_Teachar_Research  科研成果
        /// N25_Politics_Member
        /// </param>
        /// <returns></returns>
        public string showmessage_SpoHea(HttpContext context, string tablename)
        {
            //连接数据库
            SqlDBOperate.SqlServer MySqlServer;
            // Here the connection and term lookup come before reading the login id, so a missing
            // term row fails before the id is parsed.
            MySqlServer = new SqlDBOperate.SqlServer("connStr[N25175_School]");

            //查当前学期id
            DataTable MyTable2 = MySqlServer.DataTable("select TerId from N25_Basic_Term where TerNow=1");
            string Currentterid = MyTable2.Rows[0][0].ToString();  //当前学期

            // The id is read after the term lookup, unlike the other methods, but it is used the
            // same way.
            int tid = int.Parse(N25Safe.GetLoginSafe().Id);   //当前登录教师的id
            //添加以下两个语句可防止由于在缓存中获取用户的信息而出现页面升级后假升级的问题  
            context.Response.Buffer = true;
            context.Response.ExpiresAbsolute = System.DateTime.Now.AddDays(-1);
            //添加头信息，为”不缓存” 
            context.Response.AddHeader("pragma", "no-cache");
            context.Response.AddHeader("cache-control", "");
            context.Response.CacheControl = "no-cache";
            //返回信息类型 
            context.Response.ContentType = "text/plain";
            context.Response.Charset = "utf-8";

            string teaname = "";
            string message = "";
            DataTable MyTable;
            DataTable myDt;

            if (tablename == "N25_Teachar_Personal")
            {
                MyTable = MySqlServer.DataTable("select TeaName  from  N25_Teachar_Basic inner join  N25_Teachar_Personal on PerTeaId=TeaId  where  TeaId=" + tid + " ");
                teaname = MyTable.Rows.Count > 0 ? MyTable.Rows[0]["TeaName"].ToString() : ""; //老师姓名

                // Award rows count when Permessage=1, PerAudit is exactly '审核' and the row belongs
                // to the current term.
                myDt = MySqlServer.DataTable("select * from " + tablename + "  where PerTeaId=" + tid + " and  Permessage=1 and PerAudit='审核' and PerTerId="+ Currentterid + "      ");

                if (myDt.Rows.Count > 0)
                {

                    message = "<br>" + teaname + "您好！ 目前有<font color=red>" + myDt.Rows.Count.ToString() + " </font>个获奖项目已审核！<br>";
                }
                else
                {
                    message = "";
                }
            }
            else if (tablename == "N25_Teachar_Research")
            {
                MyTable = MySqlServer.DataTable("select TeaName  from  N25_Teachar_Basic inner join  N25_Teachar_Research on ResTeaId=TeaId  where  TeaId=" + tid + " ");
                teaname = MyTable.Rows.Count > 0 ? MyTable.Rows[0]["TeaName"].ToString() : ""; //老师姓名

                // Research rows use the same three filters on the Res-prefixed columns.
                // closemessage_SpoHea clears exactly these rows.
                myDt = MySqlServer.DataTable("select * from " + tablename + "  where ResTeaId=" + tid + " And ResAudit='审核'  and Resmessage=1 and ResTerId=" + Currentterid + " ");

                if (myDt.Rows.Count > 0)
                {
                    // The count is wrapped in red font, matching the other branches.
                    message = "<br>" + teaname + "您好！ 目前有<font color=red>" + myDt.Rows.Count.ToString() + " </font>个科研成果已审核！<br>";
                }
                else
                {
                    message = "";
                }
            }
            else if (tablename == "N25_Politics_Member")
            {
                // The name lookup is the same as the Member branch in showmessage_Recommend.
                MyTable = MySqlServer.DataTable("select TeaName  from  N25_Teachar_Basic inner join  N25_Politics_Member on MemClaTeaId=TeaId  where  TeaId=" + tid + " ");
                teaname = MyTable.Rows.Count > 0 ? MyTable.Rows[0]["TeaName"].ToString() : ""; //老师姓名

                // Like the N25_Politics_Member branch in showmessage_Recommend, this query counts
                // only the current term's rows, which are the rows closemessage_Recommend clears.
                myDt = MySqlServer.DataTable("select * from " + tablename + "  where MemClaTeaId=" + tid + " And (MemClaChk!=3 and MemMemChk!=3 )  and Memmessage=1 and MemTerId=" + Currentterid + "");

                if (myDt.Rows.Count > 0)
                {

                    message = "<br>" + teaname + "您好！ 目前有<font color=red>" + myDt.Rows.Count.ToString() + " </font>优秀团员申请已审核！<br>";
                }
                else
                {
                    message = "";
                }
            }

       
     

            // An unmatched table name, or a branch with no matching rows, returns the empty
            // string.
            return message;
        }
    }



}
