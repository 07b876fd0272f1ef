/*
 * Generates a static HTML questionnaire page for a mental-test scale from its topic and choice
 * rows. It saves a student's submitted answers as one summary row plus one point row per matched
 * choice. It also builds WHERE-clause fragments for the admin and teacher search pages, and lists
 * the students of a class from a short numeric key. The instance methods share the model, BLL and
 * db fields, and CreatHtml replaces the model field on every call. The static builders clean each
 * filter with FastPaging.CleanSQL, join the filters with " And " and turn the first one into "
 * Where". The save methods collect every insert into one list and pass it to db.ExecuteSql in a
 * single call.
 */
using System;
using System.Data;
using System.Web;
using DB_Model;
using DB_DLL;
using System.IO;
using System.Text;
using System.Collections.Generic;
namespace SqlDBOperate
{
    /// <summary>
    /// Instance methods need an HttpContext for the page generator and a reachable database for
    /// everything else, because all three fields are created along with the object.
    /// </summary>
    public class School_test
    {
        /// <summary>
        /// Holds the scale row loaded by CreatHtml; each call overwrites it, so one instance should
        /// not be shared across concurrent generations.
        /// </summary>
        DB_Model.N25_Mental_Table model = new DB_Model.N25_Mental_Table();
        DB_DLL.N25_Mental_Table BLL = new DB_DLL.N25_Mental_Table();
        /// <summary>
        /// Only the instance methods use this connection object; the static query builders only
        /// return SQL text and never touch the database.
        /// </summary>
        SqlServer db = new SqlServer("connStr[N25175_School]");

        //生成量表试题
        public string CreatHtml(string t1)
        {
            // int.Parse throws on non-integer input before the try block below is entered, so a
            // bad id surfaces as an unhandled exception rather than a message.
            model = BLL.GetModel(int.Parse(t1));
            string msg = "";
            // The timestamped name is only used when num is nonzero; with num fixed at 0 the
            // scale-id file name is used instead.
            string wname = System.DateTime.Now.ToString("yyMMdd") + "" + System.DateTime.Now.ToString("yyyyMMddhhmmss");
            // Splitting "111|" on '|' yields two elements, "111" and an empty string, so the
            // generation loop below runs twice and writes the same page twice.
            string id = "111|"; //"111|1|2|3" 覆盖生成
            string[] id2 = id.Split('|');
            // num is not changed anywhere in this method, so every pass takes the lb_{id}.shtml
            // branch when choosing the output path.
            int num = 0;
            // MapPath resolves relative to the current request, so the output folder depends on
            // which page calls this; the folder is created if it is missing.
            string tpath = HttpContext.Current.Server.MapPath("../syslb/html");
            if (Directory.Exists(tpath) != true)
            {
                Directory.CreateDirectory(tpath);

            }
            // A Tabstatic of "1" marks a finished scale; any other value, including null, returns
            // the "not finished" message and writes nothing.
            if (model.Tabstatic == "1")
            {
                // t1 has already parsed as an integer at the top, so the text concatenated here is
                // the same id used to load the model.
                string sql = "select * from N25_Mental_Topic where TopTabId=" + t1 + "";
                DataTable dt = db.DataTable(sql);
                int count = dt.Rows.Count;
                if (count != 0)
                {
                    // Validation pass: tflag becomes 1 at the first topic that has no choices, and
                    // the loop stops there, so one empty topic blocks the whole page.
                    int tflag = 0;
                    for (int t = 0; t < count; t++)
                    {
                        sql = "select *  from N25_Mental_Choose where ChoTopId=" + dt.Rows[t]["TopId"].ToString() + "";
                        DataTable dt2 = db.DataTable(sql);
                        if (dt2.Rows.Count == 0)
                        {
                            tflag = 1;
                            break;
                        }
                    }
                    if (tflag == 0)
                    {
                        try
                        {
                            for (int i = 0; i < id2.Length; i++)
                            {
                                StringBuilder htmlstr = new StringBuilder();
                                string zdy = "";
                                // An empty guide text is replaced by a bracketed placeholder so
                                // the guide div is never blank; a null value skips this branch.
                                if (model.Tabzhidaoyu == "")
                                {
                                    zdy = "[无指导语]";
                                }
                                else
                                {
                                    zdy = model.Tabzhidaoyu;
                                }
                                string path = "";
                                htmlstr.Append("<html>");
                                htmlstr.Append("<head>");
                                htmlstr.Append("<meta content='text/html; charset=utf-8' http-equiv='Content-Type'>");
                                htmlstr.Append("<title>" + model.TabName + "</title>");
                                htmlstr.Append("<link href='../../css/style_admin.css' rel='stylesheet' type='text/css'>");
                                htmlstr.Append("<link href='../../css/studenttest.css' rel='stylesheet' type='text/css'>");

                                htmlstr.Append("<script language='JavaScript' src='../../js/studenttest.js' type='text/JavaScript'></script>");
                                // Defines page-level script variables before any question markup:
                                // maxid is the topic count, lbid the scale id and maxtime the
                                // scale's Tabcktime.
                                htmlstr.Append("<script language='JavaScript' type='text/JavaScript'>maxid=" + dt.Rows.Count + "; lbid=" + model.TabId + "; maxtime=" + model.Tabcktime + ";</script>");
                                htmlstr.Append("<base   target= '_self'> ");

                                htmlstr.Append("</head>");
                                htmlstr.Append("<body>");
                                // The form posts back with Act=StudentTest and the scale id in LB,
                                // and submission is gated by CheckAnswer returning true.
                                htmlstr.Append("<form action='../../admin/N25_Mental_testsave.aspx?Act=StudentTest&LB=" + t1 + "' method='post' name='form1'onsubmit='javascript:return CheckAnswer(this)'>");
                                htmlstr.Append("<div id='lb_title'>" + model.TabName + "</div>");
                                htmlstr.Append("<hr size='1'>");
                                htmlstr.Append("<div id='lb_zhidaoyu'>" + zdy + "</div>");
                                htmlstr.Append("<table id='bar_load' align='center' bgcolor='#339933' border='0' cellpadding='3'cellspacing='1' width='90%'>");
                                htmlstr.Append("<tr bgcolor='#def7ce'>");
                                htmlstr.Append("<td id='loadingmsg' width='28%'>正在装载测试题目，请稍候…</td>");
                                htmlstr.Append("<td id='loaded' align='center' style='color: #FF0000; font-weight: bold' width='8%'>1%</td>");
                                htmlstr.Append("<td width='64%'><img id='loading' height='10' src='../../images/bar2.gif'></td>");
                                htmlstr.Append("</tr></table>");
                                htmlstr.Append("<table id='bar_test' align='center' bgcolor='#339933' border='0' cellpadding='3'cellspacing='1' style='display: none' width='90%'>");
                                htmlstr.Append("<tr bgcolor='#def7ce'>");
                                htmlstr.Append("<td align='right' width='80'>测验进度：</td>");
                                htmlstr.Append("<td><img id='gowhere' height='10' src='../../images/bar1.gif'></td>");
                                htmlstr.Append("<td id='clock' align='center' style='color: #FF0000; font-weight: bold' width='100'> 0:0:0</td>");
                                htmlstr.Append("</tr></table>");
                                htmlstr.Append("<br>");
                                // Start and End both begin disabled; the script appended after the
                                // last question enables Start once the whole question list is in
                                // the page.
                                htmlstr.Append("<input id='Start' class='btn' disabled='disabled' name='Start' onclick='javascript:Start_onclick()' type='button' value='开 始'>");
                                htmlstr.Append("<input id='End' class='btn' disabled='disabled' name='End' type='submit' value='做完了'>");
                                htmlstr.Append("<input id='CloseWin' class='btn' name='CloseWin' onclick='javascript:CloseWin_onclick()' type='button' value='关闭窗口'>");
                                // The hidden answer and time fields are left empty in the markup;
                                // nothing written by this method fills them.
                                htmlstr.Append("<input id='answer' name='answer' type='hidden'>");
                                htmlstr.Append("<input id='time' name='time' type='hidden'>");
                                // Every radio button uses this handler, so choosing an option
                                // calls next_onclick after a 100 ms delay.
                                string tjsc = "javascript:setTimeout('next_onclick()',100)";
                                // Always true here, because an empty topic table was already
                                // rejected above; the question loop therefore runs once per topic
                                // row.
                                if (dt.Rows.Count > 0)
                                {
                                    // j is 1-based so that it matches the q_ div ids, the rb_
                                    // group names and the "j/total" counter; rows are read at j-1.
                                    for (int j = 1; j <= dt.Rows.Count; j++)
                                    {
                                        htmlstr.Append("<div id='q_" + j + "' class='q' style='display: none'>");
                                        htmlstr.Append("<div class='q_num'> " + j + "/" + dt.Rows.Count + "</div>");
                                        htmlstr.Append("<div class='q_title'> " + j + "、 " + dt.Rows[j - 1]["TopName"].ToString() + "</div>");
                                        htmlstr.Append("<div class='q_answer'>");
                                        htmlstr.Append("<ul>");

                                        // Choices are fetched again per topic, using the same
                                        // query as the validation pass, and are written in the
                                        // order the database returns them.
                                        sql = "select * from N25_Mental_Choose where ChoTopId=" + dt.Rows[j - 1]["TopId"].ToString() + "";
                                        DataTable dt2 = db.DataTable(sql);
                                        if (dt2.Rows.Count > 0)
                                        {
                                            for (int k = 1; k <= dt2.Rows.Count; k++)
                                            {
                                                htmlstr.Append("<li>");
                                                // The radio value is the 1-based position k in that
                                                // result, not ChoId; for example, the third choice
                                                // of question 2 gets id rb_2_3, group rb_2, value 3
                                                // and access key 3.
                                                htmlstr.Append("<input id='rb_" + j + "_" + k + "' name='rb_" + j + "' onclick=" + tjsc + "  type='radio' value='" + k + "'>  <label accesskey='" + k + "' for='rb_" + j + "_" + k + "'>" + dt2.Rows[k - 1]["ChoName"].ToString() + "(<u>" + k + "</u>)</label>");
                                                htmlstr.Append("</li>");
                                            }
                                        }
                                        htmlstr.Append("</ul>");
                                        htmlstr.Append("</div>");
                                        htmlstr.Append("</div>");

                                        htmlstr.Append("</ul>");
                                        // Each question also gets a hidden t_ field, and an inline
                                        // call to loadbar_width with its number placed right after
                                        // its markup.
                                        htmlstr.Append("<input name='t_" + j + "' type='hidden'><script language='JavaScript' type='text/JavaScript'>loadbar_width(" + j + ")</script>");

                                    }
                                }
                                htmlstr.Append("<div id='q_act' style='display: none'>");
                                htmlstr.Append("<input id='bt_prev' class='btn' disabled='disabled' name='bt_prev' onclick='javascript:prev_onclick()' type='button' value='上一题'>");
                                htmlstr.Append(" <input id='bt_next' class='btn' name='bt_next' onclick='javascript:next_onclick()' type='button' value='下一题'>");
                                htmlstr.Append("<select id='select' name='select' onchange='javascript:select_change(this)'>");
                                // The jump list offers one option per topic, numbered 1 to count,
                                // matching the q_ div numbering.
                                for (int x = 1; x <= count; x++)
                                {
                                    htmlstr.Append("<option value='" + x + "'>第 " + x + " 题</option>");
                                }
                                htmlstr.Append("</select>");
                                htmlstr.Append("</div>");
                                // document.all is the old Internet Explorer element collection;
                                // this runs after every question and enables Start and changes the
                                // loading message.
                                htmlstr.Append("<script language='JavaScript' type='text/JavaScript'>document.all.Start.disabled=false;loadingmsg.innerText='装载完毕！';</script>");

                                htmlstr.Append("</form>");
                                htmlstr.Append("</body>");
                                htmlstr.Append("</html>");

                                string temphelp = "";

                                if (num == 0)
                                {
                                    // With t1 "12" the page is saved as lb_12.shtml in the html
                                    // folder, so regenerating a scale always targets the same
                                    // file.
                                    path = HttpContext.Current.Server.MapPath("../syslb/html") + "//lb_" + t1 + ".shtml";

                                }
                                else
                                {
                                    if (i == 0)
                                        path = HttpContext.Current.Server.MapPath("~/syslb/html") + "//" + wname + ".shtml";
                                    else
                                        path = HttpContext.Current.Server.MapPath("~/syslb/html") + "//" + wname + "_" + i + ".shtml";

                                }


                                FileInfo fso = new FileInfo(path);
                                // FileMode.Create truncates an existing file, so a regenerated
                                // page fully replaces the old one instead of appending to it.
                                using (FileStream fsa = fso.Open(FileMode.Create, FileAccess.Write))
                                {
                                    // Encoding.UTF8 matches the charset declared in the page's
                                    // meta tag; closing the writer also closes the underlying
                                    // stream before the using block ends.
                                    StreamWriter sw = new StreamWriter(fsa, Encoding.UTF8);

                                    sw.Write(htmlstr);
                                    sw.Flush();
                                    sw.Close();
                                }

                            }
                        }
                        catch (Exception e)
                        {
                            // The exception text goes straight into the HTTP response while msg
                            // stays empty, so the return value looks the same as a success.
                            HttpContext.Current.Response.Write(e.ToString());
                        }

                    }
                    else
                    {
                        // Reached when at least one topic has no choices.
                        msg = "抱歉,量表" + model.TabName + "内容不完整,生成失败!!";
                    }
                }

                else
                {
                    // Reached when the scale has no topics at all.
                    msg = "抱歉,量表" + model.TabName + "内容不完整,生成失败!!";
                }
            }
            else
            {
                msg = "量表" + model.TabName + "未完成编制,请先完成编制后在生成!!";
            }
            // An empty string means the page was written, or that an exception was already written
            // to the response.
            return msg;
        }
        /// <summary>
        /// 学生测试保存
        /// </summary>
        public string testsave(string ss, string t2, string stuid, string tabid)
        {
            // ss holds pipe-separated option numbers, one per topic in query order, and t2 holds
            // pipe-separated per-topic times. The method returns "" when the batch succeeds and a
            // failure message otherwise.
            string msg = "";
            List<SqlServerPara2> sqlpara = new List<SqlServerPara2>();
            List<string> sqlset = new List<string>();
            // The time is truncated to milliseconds through a string round trip, and this one
            // value stamps the summary row and every point row alike.
            DateTime date = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.FFF"));
            string termid = "";
            //取得当前学期
            DataTable datatable = db.DataTable("select TerId from N25_Basic_Term where TerNow=1");
            termid = datatable.Rows[0]["TerId"].ToString();



            int uset = 0;
            // The bound is segment count minus one, so the last segment is skipped; "12|8|5|"
            // splits into four parts and sums 12+8+5=25, never parsing the trailing empty part. A
            // non-numeric middle part makes int.Parse throw.
            for (int j = 0; j < int.Parse((t2.Split('|')).Length.ToString()) - 1; j++)
            {
                uset = uset + int.Parse(t2.Split('|')[j].ToString());
            }

            List<SqlParameter2> sqlpara1 = new List<SqlParameter2>();

            StringBuilder sqlstr1 = new StringBuilder();
            // The summary insert goes first in the batch, and its parameters use the bare names
            // @t1 to @t5.
            sqlstr1.Append("insert into N25_Mental_Serch(SerTerId,SerStuId,SerTabId,SerAddDate,Serusetime) values(");
            sqlstr1.Append("@t1,@t2,@t3,@t4,@t5) ; ");



            sqlpara1.Add(new SqlParameter2("@t1", termid.ToString(), System.Data.SqlDbType.Int, "0"));
            sqlpara1.Add(new SqlParameter2("@t2", stuid, System.Data.SqlDbType.Int, "0"));
            sqlpara1.Add(new SqlParameter2("@t3", tabid, System.Data.SqlDbType.Int, "0"));
            sqlpara1.Add(new SqlParameter2("@t4", date.ToString("yyyy-MM-dd HH:mm:ss.FFF"), System.Data.SqlDbType.DateTime, "0"));
            // The summed total time is stored as NVarChar text, not as a number.
            sqlpara1.Add(new SqlParameter2("@t5", uset.ToString(), System.Data.SqlDbType.NVarChar, "0"));



            sqlpara.Add(new SqlServerPara2(sqlstr1.ToString(), sqlpara1));
            int tabno;
            // If tabid is not an integer, TryParse leaves tabno at 0 and the topic query looks for
            // TopTabId=0.
            int.TryParse(tabid, out tabno);
            string sql = "select * from N25_Mental_Topic where TopTabId=" + tabno + "";
            DataTable topic = db.DataTable(sql);
            string tsql = "";
            if (topic.Rows.Count > 0)
            {
                for (int i = 1; i <= topic.Rows.Count; i++)
                {
                    int sort;
                    // The segment at the topic's position is read; an unparsable segment gives 0,
                    // and an ss with fewer segments than topics throws IndexOutOfRangeException. A
                    // number only finds a choice when it equals that choice's ChoSort.
                    int.TryParse(ss.Split('|')[i - 1], out sort);
                    sql = "select * from N25_Mental_Choose where ChoSort=" + sort + " and ChoTopId=" + topic.Rows[i - 1]["TopId"].ToString() + "";
                    DataTable dt = db.DataTable(sql);


                    // A topic with no matching choice gets no point row, but the summary row is
                    // still saved.
                    if (dt.Rows.Count > 0)
                    {
                        // One point row is produced per matching choice, so two choices sharing a
                        // ChoSort under one topic produce two rows.
                        for (int j = 1; j <= dt.Rows.Count; j++)
                        {
                            List<SqlParameter2> sqlpara2 = new List<SqlParameter2>();

                            StringBuilder sqlstr2 = new StringBuilder();
                            sqlstr2.Append("insert into N25_Mental_Point(PoiTerId,PoiStuId,PoiTabId,PoiTopId,PoiChoId,PoiAddDate,Poiusetime) values(");
                            // Parameter names carry the topic number as a suffix; for topic 3 they
                            // are @t13 through @t73, and each statement keeps its own parameter
                            // list.
                            sqlstr2.Append("@t1" + i + ",@t2" + i + ",@t3" + i + ",@t4" + i + ", @t5" + i + ",@t6" + i + ",@t7" + i + ") ; ");



                            sqlpara2.Add(new SqlParameter2("@t1" + i + "", termid.ToString(), System.Data.SqlDbType.Int, "0"));
                            sqlpara2.Add(new SqlParameter2("@t2" + i + "", stuid, System.Data.SqlDbType.Int, "0"));
                            // The scale id is taken from the topic row rather than from the tabid
                            // argument.
                            sqlpara2.Add(new SqlParameter2("@t3" + i + "", topic.Rows[i - 1]["TopTabId"].ToString(), System.Data.SqlDbType.Int, "0"));
                            sqlpara2.Add(new SqlParameter2("@t4" + i + "", topic.Rows[i - 1]["TopId"].ToString(), System.Data.SqlDbType.Int, "0"));

                            sqlpara2.Add(new SqlParameter2("@t5" + i + "", dt.Rows[j - 1]["ChoId"].ToString(), System.Data.SqlDbType.Int, "0"));
                            sqlpara2.Add(new SqlParameter2("@t6" + i + "", date.ToString("yyyy-MM-dd HH:mm:ss.FFF"), System.Data.SqlDbType.DateTime, "0"));
                            // Uses the topic's own time segment from t2; t2 must have at least as
                            // many segments as there are topics.
                            sqlpara2.Add(new SqlParameter2("@t7" + i + "", t2.Split('|')[i - 1].ToString(), System.Data.SqlDbType.NVarChar, "0"));

                            sqlpara.Add(new SqlServerPara2(sqlstr2.ToString(), sqlpara2));
                        }
                    }
                }

            }



            bool result = false;
            try
            {
                // The whole batch goes through a single ExecuteSql call. If it throws, result
                // stays false, so the failure message below replaces the system-error message.
                result = db.ExecuteSql(sqlpara);
            }
            catch (Exception)
            {
                msg = "系统错误!!";
            }
            // On success msg stays empty; callers read an empty string as success.
            if (result)
            {
            }
            else
            {
                msg = "测试记录添加失败!!";
            }

            return msg;
        }
        /// <summary>
        /// 生成管理员查询语句
        /// </summary>
        /// <returns></returns>
        public static string N25_Mental_Serch(string t1, string t2, string t3, string t4, string t5, string t6, string t7)
        {
            StringBuilder strbs = new StringBuilder();

            string sqlstr = "";
            string t = "";
            string tt = "";
            int flag = 0;
            FastPaging fstPaging = new FastPaging();
            // For the term, class, sex and scale filters, "00" means no filter; for the
            // item-number filter the empty string means no filter.
            t = fstPaging.CleanSQL(t1);//学期ID查询
            if (t != "00")
            {
                sqlstr = sqlstr + " And SerTerId='" + t.ToString() + "'";
            }

            t = fstPaging.CleanSQL(t2);//班级ID查询
            if (t != "00")
            {
                // The class filter uses a subquery on N25_Student_Change for the same term as the
                // record, so a student who changed class is matched by the class held in that
                // term.
                sqlstr = sqlstr + " And SerStuId in( select ChaStuId from N25_Student_Change where ChaClaId='" + t.ToString() + "' and ChaTerId=SerTerId)";
            }

            t = fstPaging.CleanSQL(t3);//性别查询
            if (t != "00")
            {
                // StuSex, TabId and StuItemNo are not N25_Mental_Serch columns used elsewhere
                // here, so this fragment must follow a query that exposes them.
                sqlstr = sqlstr + " And StuSex ='" + t.ToString() + "'";
            }

            t = fstPaging.CleanSQL(t4);//量表ID查询
            if (t != "00")
            {
                sqlstr = sqlstr + " And TabId='" + t.ToString() + "'";
            }

            t = fstPaging.CleanSQL(t5);
            if (t != "")
            {
                sqlstr = sqlstr + " And StuItemNo ='" + t.ToString() + "'";
            }

            t = fstPaging.CleanSQL(t6);
            tt = fstPaging.CleanSQL(t7);
            DateTime tdate;

            // A single date on either side covers that whole day: SerAddDate is at or after the
            // date in yyyyMMdd form and before the next day's yyyyMMdd.
            if (t != "" && tt == "")
            {
                if (DateTime.TryParse(t, out tdate))
                {
                    sqlstr = sqlstr + " And SerAddDate>= '" + tdate.ToString("yyyyMMdd") + "' and SerAddDate<'" + tdate.AddDays(1).ToString("yyyyMMdd") + "' ";
                }

            }
            else if (t == "" && tt != "")
            {
                if (DateTime.TryParse(tt, out tdate))
                {
                    sqlstr = sqlstr + " And SerAddDate>= '" + tdate.ToString("yyyyMMdd") + "' and SerAddDate<'" + tdate.AddDays(1).ToString("yyyyMMdd") + "' ";
                }

            }
            else if (t != "" && tt != "")
            {
                // Both values must parse as dates, and tdate is only used as a throwaway; the
                // cleaned strings themselves are compared with >= and <=. If either fails to
                // parse, no date filter is added.
                if (DateTime.TryParse(t, out tdate) && DateTime.TryParse(tt, out tdate))
                {
                    sqlstr = sqlstr + " And SerAddDate>= '" + t.ToString() + "' and SerAddDate<='" + tt.ToString() + "'";
                }

            }
            // Substring(4) drops the first four characters, " And", so " And SerTerId='3'" becomes
            // " Where SerTerId='3'"; with no filters at all an empty string is returned.
            if (sqlstr != "")
                sqlstr = " Where" + sqlstr.Substring(4);

            return sqlstr;

        }
        /// <summary>
        /// 管理员普通预约查询
        /// </summary>
        /// <returns></returns>
        public static string N25_Mental_Reserve_admin(string t1, string t2, string t3, string t4, string t5, string t6)
        {
            StringBuilder strbs = new StringBuilder();

            string sqlstr = "";
            string t = "";
            string tt = "";

            int flag = 0;
            FastPaging fstPaging = new FastPaging();
            // In this builder an empty string means no filter, unlike the "00" sentinel used for
            // the search builder above.
            t = fstPaging.CleanSQL(t1);//学期ID查询
            if (t != "")
            {
                sqlstr = sqlstr + " And ResTerId='" + t.ToString() + "'";
            }

            t = fstPaging.CleanSQL(t2);//班级ID查询
            if (t != "")
            {
                sqlstr = sqlstr + " And ResClaId='" + t.ToString() + "'";
            }
            t = fstPaging.CleanSQL(t3);//学生ID查询
            if (t != "")
            {
                sqlstr = sqlstr + " And ResStuId ='" + t.ToString() + "'";
            }
            t = fstPaging.CleanSQL(t4);//教师ID查询
            if (t != "")
            {
                sqlstr = sqlstr + " And ResTeaId='" + t.ToString() + "'";
            }
            t = fstPaging.CleanSQL(t5);//时间查询
            tt = fstPaging.CleanSQL(t6);
            DateTime tdate;

            // A single date becomes an equality test on ResData using the raw cleaned text; both
            // dates together give an inclusive range.
            if (t != "" && tt == "")
            {
                if (DateTime.TryParse(t, out tdate))
                {
                    sqlstr = sqlstr + " And ResData= '" + t.ToString() + "' ";
                }

            }
            else if (t == "" && tt != "")
            {
                if (DateTime.TryParse(tt, out tdate))
                {
                    sqlstr = sqlstr + " And ResData= '" + tt.ToString() + "' ";
                }

            }
            else if (t != "" && tt != "")
            {
                if (DateTime.TryParse(t, out tdate) && DateTime.TryParse(tt, out tdate))
                {
                    sqlstr = sqlstr + " And ResData>= '" + t.ToString() + "' and ResData<='" + tt.ToString() + "'";
                }

            }
            // Same prefix swap as in the search builder: the leading " And" becomes " Where", and
            // an empty string is returned when there are no filters.
            if (sqlstr != "")
                sqlstr = " Where" + sqlstr.Substring(4);

            return sqlstr;

        }
        /// <summary>
        /// 教师预约查询
        /// </summary>
        /// <param name="t1">学期</param>
        /// <param name="t2">班级</param>
        /// <param name="t3">学生</param>
        /// <param name="t4">时间段</param>
        /// <param name="t5">时间段</param>
        /// <returns></returns>
        public static string N25_Mental_Reserve_tea(string t1, string t2, string t3, string t4, string t5, string t6)
        {
            StringBuilder strbs = new StringBuilder();

            string sqlstr = "";
            string t = "";
            string tt = "";

            int flag = 0;
            FastPaging fstPaging = new FastPaging();
            // Same filters as the admin builder minus the teacher filter, which comes from t6 and
            // is always applied at the end.
            t = fstPaging.CleanSQL(t1);//学期ID查询
            if (t != "")
            {
                sqlstr = sqlstr + " And ResTerId='" + t.ToString() + "'";
            }

            t = fstPaging.CleanSQL(t2);//班级ID查询
            if (t != "")
            {
                sqlstr = sqlstr + " And ResClaId='" + t.ToString() + "'";
            }
            t = fstPaging.CleanSQL(t3);//学生ID查询
            if (t != "")
            {
                sqlstr = sqlstr + " And ResStuId ='" + t.ToString() + "'";
            }

            t = fstPaging.CleanSQL(t4);//时间查询
            tt = fstPaging.CleanSQL(t5);
            DateTime tdate;

            if (t != "" && tt == "")
            {
                if (DateTime.TryParse(t, out tdate))
                {
                    sqlstr = sqlstr + " And ResData= '" + t.ToString() + "' ";
                }

            }
            else if (t == "" && tt != "")
            {
                if (DateTime.TryParse(tt, out tdate))
                {
                    sqlstr = sqlstr + " And ResData= '" + tt.ToString() + "' ";
                }

            }
            else if (t != "" && tt != "")
            {
                if (DateTime.TryParse(t, out tdate) && DateTime.TryParse(tt, out tdate))
                {
                    sqlstr = sqlstr + " And ResData>= '" + t.ToString() + "' and ResData<='" + tt.ToString() + "'";
                }

            }
            int teaid;
            // A t6 that is not an integer leaves teaid at 0, which still yields a ResTeaId=0
            // condition.
            int.TryParse(t6, out teaid);
            //老师筛选
            if (sqlstr != "")
                sqlstr = " Where" + sqlstr.Substring(4) + " and ResTeaId=" + teaid + "";
            else
                sqlstr = " Where ResTeaId=" + teaid + "";

            return sqlstr;

        }
        /// <summary>
        /// 学生测试保存
        /// </summary>
        public string testsave_tea(string ss, string stuid, string tabid)
        {
            // Same flow as testsave, but without per-question times: ss gives the option numbers,
            // and both Serusetime and every Poiusetime are stored as "0".
            string msg = "";
            List<SqlServerPara2> sqlpara = new List<SqlServerPara2>();
            List<string> sqlset = new List<string>();
            DateTime date = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.FFF"));
            string termid = "";
            //取得当前学期
            DataTable datatable = db.DataTable("select TerId from N25_Basic_Term where TerNow=1");
            termid = datatable.Rows[0]["TerId"].ToString();

            List<SqlParameter2> sqlpara1 = new List<SqlParameter2>();

            StringBuilder sqlstr1 = new StringBuilder();
            sqlstr1.Append("insert into N25_Mental_Serch(SerTerId,SerStuId,SerTabId,SerAddDate,Serusetime) values(");
            sqlstr1.Append("@t1,@t2,@t3,@t4,@t5) ; ");



            sqlpara1.Add(new SqlParameter2("@t1", termid.ToString(), System.Data.SqlDbType.Int, "0"));
            sqlpara1.Add(new SqlParameter2("@t2", stuid, System.Data.SqlDbType.Int, "0"));
            sqlpara1.Add(new SqlParameter2("@t3", tabid, System.Data.SqlDbType.Int, "0"));
            sqlpara1.Add(new SqlParameter2("@t4", date.ToString("yyyy-MM-dd HH:mm:ss.FFF"), System.Data.SqlDbType.DateTime, "0"));
            sqlpara1.Add(new SqlParameter2("@t5", "0", System.Data.SqlDbType.NVarChar, "0"));



            sqlpara.Add(new SqlServerPara2(sqlstr1.ToString(), sqlpara1));
            int tabno;
            int.TryParse(tabid, out tabno);
            string sql = "select * from N25_Mental_Topic where TopTabId=" + tabno + "";
            DataTable topic = db.DataTable(sql);
            string tsql = "";
            if (topic.Rows.Count > 0)
            {
                for (int i = 1; i <= topic.Rows.Count; i++)
                {
                    int sort;
                    // As in testsave, the option number must equal ChoSort to match, and ss must
                    // have a segment for every topic.
                    int.TryParse(ss.Split('|')[i - 1], out sort);
                    sql = "select * from N25_Mental_Choose where ChoSort=" + sort + " and ChoTopId=" + topic.Rows[i - 1]["TopId"].ToString() + "";
                    DataTable dt = db.DataTable(sql);


                    if (dt.Rows.Count > 0)
                    {
                        for (int j = 1; j <= dt.Rows.Count; j++)
                        {
                            List<SqlParameter2> sqlpara2 = new List<SqlParameter2>();

                            StringBuilder sqlstr2 = new StringBuilder();
                            sqlstr2.Append("insert into N25_Mental_Point(PoiTerId,PoiStuId,PoiTabId,PoiTopId,PoiChoId,PoiAddDate,Poiusetime) values(");
                            sqlstr2.Append("@t1" + i + ",@t2" + i + ",@t3" + i + ",@t4" + i + ", @t5" + i + ",@t6" + i + ",@t7" + i + ") ; ");



                            sqlpara2.Add(new SqlParameter2("@t1" + i + "", termid.ToString(), System.Data.SqlDbType.Int, "0"));
                            sqlpara2.Add(new SqlParameter2("@t2" + i + "", stuid, System.Data.SqlDbType.Int, "0"));
                            sqlpara2.Add(new SqlParameter2("@t3" + i + "", topic.Rows[i - 1]["TopTabId"].ToString(), System.Data.SqlDbType.Int, "0"));
                            sqlpara2.Add(new SqlParameter2("@t4" + i + "", topic.Rows[i - 1]["TopId"].ToString(), System.Data.SqlDbType.Int, "0"));

                            sqlpara2.Add(new SqlParameter2("@t5" + i + "", dt.Rows[j - 1]["ChoId"].ToString(), System.Data.SqlDbType.Int, "0"));
                            sqlpara2.Add(new SqlParameter2("@t6" + i + "", date.ToString("yyyy-MM-dd HH:mm:ss.FFF"), System.Data.SqlDbType.DateTime, "0"));
                            sqlpara2.Add(new SqlParameter2("@t7" + i + "", "0", System.Data.SqlDbType.NVarChar, "0"));

                            sqlpara.Add(new SqlServerPara2(sqlstr2.ToString(), sqlpara2));
                        }
                    }
                }

            }



            bool result = false;
            try
            {
                // An exception leaves result false, so the returned message is the insert-failure
                // one, not the system-error one.
                result = db.ExecuteSql(sqlpara);
            }
            catch (Exception)
            {
                msg = "系统错误!!";
            }
            if (result)
            {
            }
            else
            {
                msg = "测试记录添加失败!!";
            }

            return msg;
        }
        //自动生成学号
        public DataTable autocomputer(string keystr)
        {
            // Returns null unless keystr has two or three characters.
            DataTable dt = null;
            string sql = "";
            string grade = "";
            string cla = "";
            string termid = "";
            //班级
            if (keystr.Length == 3)
            {
                //年级
                if (keystr.Substring(0, 1) == "1")
                {
                    DataTable gradetable = db.DataTable("select GraId from  N25_Basic_Grade where GraName='初一' ");
                    if (gradetable.Rows.Count > 0)
                    {
                        grade = gradetable.Rows[0]["GraId"].ToString();
                    }
                    else
                    {
                        grade = "";
                    }
                }
                else if (keystr.Substring(0, 1) == "2")
                {
                    DataTable gradetable = db.DataTable("select GraId from  N25_Basic_Grade where GraName='初二' ");
                    if (gradetable.Rows.Count > 0)
                    {
                        grade = gradetable.Rows[0]["GraId"].ToString();
                    }
                    else
                    {
                        grade = "";
                    }
                }
                else if (keystr.Substring(0, 1) == "3")
                {
                    DataTable gradetable = db.DataTable("select GraId from  N25_Basic_Grade where GraName='初三' ");
                    if (gradetable.Rows.Count > 0)
                    {
                        grade = gradetable.Rows[0]["GraId"].ToString();
                    }
                    else
                    {
                        grade = "";
                    }

                }
                // int.Parse throws if the last two characters are not digits; below 10 the leading
                // zero is dropped, so "05" becomes "5" to match class names without padding.
                if (int.Parse(keystr.Substring(1, 2)) < 10)
                {
                    cla = "(" + keystr.Substring(1, 2).Substring(1, 1) + ")班";

                }
                else
                {
                    cla = "(" + keystr.Substring(1, 2) + ")班";

                }
                //学期
                DataTable termtable = db.DataTable("select TerId from  N25_Basic_Term where TerNow=1");
                if (termtable.Rows.Count > 0)
                {
                    termid = termtable.Rows[0]["TerId"].ToString();
                }
                // Joins term-specific class assignments to students and classes, and returns ID,
                // name and item number for everyone placed in that class and grade in the current
                // term.
                sql = "select  StuId,StuName,StuItemNo from N25_Student_Change left join N25_Student_Basic on N25_Student_Basic.StuId=ChaStuId left join N25_Basic_Class on  N25_Basic_Class.ClaId=ChaClaId  where  ClaName ='" + cla.Trim().Replace("'", "''") + "'  and ClaGraId=" + grade + " and ChaTerId=" + termid.ToString() + " ";
                dt = db.DataTable(sql);
            }
            else if (keystr.Length == 2)
            {
                DataTable termtable = db.DataTable("select TerId from  N25_Basic_Term where TerNow=1");
                if (termtable.Rows.Count > 0)
                {
                    termid = termtable.Rows[0]["TerId"].ToString();
                }
                //年级
                if (keystr.Substring(0, 1) == "1")
                {
                    DataTable gradetable = db.DataTable("select GraId from  N25_Basic_Grade where GraName='初一' ");
                    if (gradetable.Rows.Count > 0)
                    {
                        grade = gradetable.Rows[0]["GraId"].ToString();
                    }
                    else
                    {
                        grade = "";
                    }
                }
                else if (keystr.Substring(0, 1) == "2")
                {
                    DataTable gradetable = db.DataTable("select GraId from  N25_Basic_Grade where GraName='初二' ");
                    if (gradetable.Rows.Count > 0)
                    {
                        grade = gradetable.Rows[0]["GraId"].ToString();
                    }
                    else
                    {
                        grade = "";
                    }
                }
                else if (keystr.Substring(0, 1) == "3")
                {
                    DataTable gradetable = db.DataTable("select GraId from  N25_Basic_Grade where GraName='初三' ");
                    if (gradetable.Rows.Count > 0)
                    {
                        grade = gradetable.Rows[0]["GraId"].ToString();
                    }
                    else
                    {
                        grade = "";
                    }

                }
                // A two-character key such as "23" means grade 2, class "(3)班"; the single class
                // digit is used unchanged.
                cla = "(" + keystr.Substring(1, 1) + ")班";

                sql = "select  StuId,StuName,StuItemNo from N25_Student_Change left join N25_Student_Basic on N25_Student_Basic.StuId=ChaStuId left join N25_Basic_Class on  N25_Basic_Class.ClaId=ChaClaId  where  ClaName ='" + cla.Trim().Replace("'", "''") + "'  and ClaGraId=" + grade + " and ChaTerId=" + termid.ToString() + " ";
                dt = db.DataTable(sql);
            }
            else if (keystr.Length == 1)
            {

            }

            // The returned table is null for keys of any other length, so callers must check for
            // null before reading rows.
            return dt;
        }
    }

}
