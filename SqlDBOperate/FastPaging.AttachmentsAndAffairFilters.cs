/*
 * Handles attachment uploads and deletions for the school pages and internal mail, and builds
 * WHERE-clause strings for the paged list and statistics queries. The upload handlers save a
 * posted file under a timestamp-prefixed name in either the UploadFile or the upload folder and
 * write that stored name back to the client. The delete handlers take such a name, remove it from
 * a record's colon-separated file column when asked, and delete the file from the matching folder.
 * The static GetSqlString_* builders share one pattern: each non-empty filter value is passed
 * through CleanSQL and added as an " And" condition. The result is either an empty string or text
 * beginning with " Where".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Schema;
using System.Text;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;
using System.Security.Cryptography;
using System.Data;
using System.Xml.XPath;


using N25Safe_Class;
namespace SqlDBOperate
{
    public partial class FastPaging {



        #region 批量删除附件-局部刷新


        /// <summary>
        /// Deletes one attachment and writes its name back as plain text. The request carries
        /// filename, id, tbname and type. With type "0" only the file on disk is removed. With type
        /// "1" the name is also cut out of the file column of the record named by tbname and id.
        /// Any other type value, or an unknown tbname, writes nothing and just ends the response.
        /// </summary>
        public void dell_fujian(HttpContext context)
        {
            // Creates a SqlServer helper for the named connection string. Only the type "1" branch
            // uses it.
            var excete = new SqlServer("connStr[N25175_School]");
            // These settings give the response a past expiry date and no-cache headers, so the
            // browser does not reuse an earlier answer to a repeated delete request.
            context.Response.Buffer = true;
            context.Response.ExpiresAbsolute = DateTime.Now.AddDays(-1);
            context.Response.AddHeader("pragma", "no-cache");
            context.Response.AddHeader("cache-control", "");
            context.Response.CacheControl = "no-cache";
            context.Response.ContentType = "text/plain";
            context.Response.Charset = "utf-8";

            #region 上次模板变量
            string filepath = "UploadFile";
            // The folder is mapped under the application root with a trailing backslash, so the
            // file name can be appended directly. It must be the same folder that uload_fujian
            // saves into.
            string savePath = HttpContext.Current.Server.MapPath(filepath) + "\\";
            string filename = "";

            // The value is URL-decoded first, then Path.GetFileName keeps only the last path
            // segment. For example, "a%20b.doc" becomes "a b.doc", and "sub\x.doc" becomes
            // "x.doc". If a request key is missing, the indexer returns null and ToString throws.
            filename = Path.GetFileName(HttpUtility.UrlDecode(context.Request["filename"].ToString()));
            string ID = context.Request["id"].ToString();
            // tbname selects which table and column the type "1" branch edits. It is compared
            // against fixed table names and never placed into SQL text.
            string zd = context.Request["tbname"].ToString();
            //type   0--本地删除，1--数据库文件表字段删除并且本地删除
            string type = context.Request["type"].ToString();
            string exc = "";

            #endregion
            // In the local-only mode, the name is written back only when a file was actually found
            // and deleted. A missing file gives an empty response.
            if (type == "0")
            {
                if (File.Exists(savePath + filename))
                {
                    File.Delete(savePath + filename);
                    context.Response.Write(filename);
                }
            }
            else if (type == "1")
            {
                #region 1--数据库文件表字段删除并且本地删除

                // Only N25_Teachar_Copy and N25_Teachar_Listen are handled here. Any other tbname
                // skips both the database and disk steps.
                if (zd == "N25_Teachar_Copy")
                {
                    // Convert.ToInt32 turns the id into an integer before it is joined into the
                    // query. A non-numeric id throws FormatException, so nothing is changed.
                    exc = "select CopFile from N25_Teachar_Copy where CopId=" + Convert.ToInt32(ID) + "";
                    // The code reads Rows[0] from this result, so the id must match an existing
                    // record.
                    DataTable dt = excete.DataTable(exc);

                    List<SqlServerPara2> pars = new List<SqlServerPara2>();
                    List<SqlParameter2> Lispar = new List<SqlParameter2>();

                    StringBuilder strSql = new StringBuilder();
                    strSql.Append("update N25_Teachar_Copy set ");
                    strSql.Append("CopFile=@CopFile");
                    strSql.Append(" where CopId=@CopId ");
                    // The column holds names each followed by a colon. Removing "name:" drops that
                    // one entry. For example, "a.doc:b.pdf:" with filename "a.doc" becomes
                    // "b.pdf:". String.Replace removes every occurrence of the text.
                    Lispar.Add(new SqlParameter2("@CopFile", dt.Rows[0]["CopFile"].ToString().Replace(filename + ":", ""), SqlDbType.NVarChar, "0"));
                    Lispar.Add(new SqlParameter2("@CopId", ID, SqlDbType.Int, "0"));
                    pars.Add(new SqlServerPara2(strSql.ToString(), Lispar));
                    // The record is updated before the file is touched. If ExecuteSql returns
                    // false, the file stays on disk and no name is written back.
                    if (excete.ExecuteSql(pars))
                    {
                        if (File.Exists(savePath + filename))
                        {
                            File.Delete(savePath + filename);
                            context.Response.Write(filename);
                        }
                        else
                        {
                            // Once the column is updated, the name is still echoed even when the
                            // file is already gone. The client then treats the attachment as
                            // removed either way.
                            context.Response.Write(filename);
                        }
                    }
                }
                else if (zd == "N25_Teachar_Listen")
                {
                    // Same steps as the N25_Teachar_Copy branch, using the LisFile column keyed by
                    // LisId.
                    exc = "select LisFile from N25_Teachar_Listen where LisId=" + Convert.ToInt32(ID) + "";
                    DataTable dt = excete.DataTable(exc);

                    List<SqlServerPara2> pars = new List<SqlServerPara2>();
                    List<SqlParameter2> Lispar = new List<SqlParameter2>();


                    StringBuilder strSql = new StringBuilder();
                    strSql.Append("update N25_Teachar_Listen set ");
                    strSql.Append("LisFile=@LisFile");
                    strSql.Append(" where LisId=@LisId ");
                    // Cuts the "name:" entry out of LisFile, the same way CopFile is handled
                    // above.
                    Lispar.Add(new SqlParameter2("@LisFile", dt.Rows[0]["LisFile"].ToString().Replace(filename + ":", ""), SqlDbType.NVarChar, "0"));
                    Lispar.Add(new SqlParameter2("@LisId", ID, SqlDbType.Int, "0"));
                    pars.Add(new SqlServerPara2(strSql.ToString(), Lispar));
                    if (excete.ExecuteSql(pars))
                    {
                        if (File.Exists(savePath + filename))
                        {
                            File.Delete(savePath + filename);
                            context.Response.Write(filename);
                        }
                        else
                        {
                            context.Response.Write(filename);
                        }
                    }
                }
                #endregion

            }
            // Response.End stops the request here, so any text added after this point never
            // reaches the client.
            context.Response.End();
        }

        /// <summary>
        /// 批量删除内部邮件附件
        /// </summary>
        /// <param name="context"></param>
        public void dell_fujian_email(HttpContext context)
        {
            // Same flow as dell_fujian, but for mail attachments. Files live in the upload folder,
            // and the only table accepted is N25_Office2_Email.
            var excete = new SqlServer("connStr[N25175_School]");
            context.Response.Buffer = true;
            context.Response.ExpiresAbsolute = DateTime.Now.AddDays(-1);
            context.Response.AddHeader("pragma", "no-cache");
            context.Response.AddHeader("cache-control", "");
            context.Response.CacheControl = "no-cache";
            context.Response.ContentType = "text/plain";
            context.Response.Charset = "utf-8";

            #region 上次模板变量
            // This must match the folder used by uload_fujian_email, otherwise File.Exists never
            // finds the uploaded file.
            string filepath = "upload";
            string savePath = HttpContext.Current.Server.MapPath(filepath) + "\\";
            string filename = "";

            filename = Path.GetFileName(HttpUtility.UrlDecode(context.Request["filename"].ToString()));
            string ID = context.Request["id"].ToString();
            string zd = context.Request["tbname"].ToString();
            //type   0--本地删除，1--数据库文件表字段删除并且本地删除
            string type = context.Request["type"].ToString();
            string exc = "";

            #endregion
            if (type == "0")
            {
                if (File.Exists(savePath + filename))
                {
                    File.Delete(savePath + filename);
                    context.Response.Write(filename);
                }
            }
            else if (type == "1")
            {
                #region 1--数据库文件表字段删除并且本地删除

                // Any tbname other than N25_Office2_Email makes type "1" a no-op that writes
                // nothing.
                if (zd == "N25_Office2_Email")
                {
                    exc = "select EmaFiles from N25_Office2_Email where EmaId=" + Convert.ToInt32(ID) + "";
                    DataTable dt = excete.DataTable(exc);

                    List<SqlServerPara2> pars = new List<SqlServerPara2>();
                    List<SqlParameter2> Lispar = new List<SqlParameter2>();

                    StringBuilder strSql = new StringBuilder();
                    strSql.Append("update N25_Office2_Email set ");
                    strSql.Append("EmaFiles=@EmaFiles");
                    strSql.Append(" where EmaId=@EmaId ");
                    // EmaFiles uses the same colon-terminated list format, so removing "name:"
                    // drops one attachment and leaves the rest in order.
                    Lispar.Add(new SqlParameter2("@EmaFiles", dt.Rows[0]["EmaFiles"].ToString().Replace(filename + ":", ""), SqlDbType.NVarChar, "0"));
                    Lispar.Add(new SqlParameter2("@EmaId", ID, SqlDbType.Int, "0"));
                    pars.Add(new SqlServerPara2(strSql.ToString(), Lispar));
                    // As in dell_fujian, the file is deleted only after the update succeeds, and
                    // the name is echoed whether or not the file still existed.
                    if (excete.ExecuteSql(pars))
                    {
                        if (File.Exists(savePath + filename))
                        {
                            File.Delete(savePath + filename);
                            context.Response.Write(filename);
                        }
                        else
                        {
                            context.Response.Write(filename);
                        }
                    }
                }
                #endregion

            }
            // Ends the response so only the echoed name, if any, is sent.
            context.Response.End();
        }

        #endregion


        #region 上传附件

        //服务器会执行的文件类型, 不收作附件
        public static bool IsServerScript(string fileName)
        {
            // Extensions that the web server would run as code instead of serving as files. The
            // upload handlers refuse any file whose name ends in one of these.
            string[] scripts = { ".aspx", ".ashx", ".asmx", ".asax", ".ascx", ".master", ".svc", ".axd", ".rem", ".soap", ".cshtml", ".vbhtml", ".asp", ".config" };
            // Trailing dots and spaces are trimmed before the extension is taken, and the
            // comparison ignores case. For example, "Page.ASPX . " becomes "Page.ASPX", then
            // ".ASPX", then ".aspx", which is found, so the result is true. A name with no
            // extension gives "" and returns false. fileName must not be null.
            return Array.IndexOf(scripts, Path.GetExtension(fileName.TrimEnd('.', ' ')).ToLowerInvariant()) >= 0;
        }

        /// <summary>
        ///  上传附件
        /// </summary>
        /// <param name="context"></param>
        public void uload_fujian(HttpContext context)
        {
            //局部刷新
            HttpPostedFile uploadify = context.Request.Files["Filedata"];//获得文件信息

            // A 17-digit timestamp down to milliseconds. It is put in front of the stored name so
            // two uploads of the same file name in different milliseconds do not overwrite each
            // other.
            string dates = DateTime.Now.ToString("yyyyMMddHHmmssfff");
            //放到临时文件夹
            string filepath = "UploadFile";
            string savePath = HttpContext.Current.Server.MapPath(filepath) + "\\";
            // A missing Filedata part or a server-script extension leads to the "0" reply. The
            // check uses the raw client file name.
            if (uploadify != null && !IsServerScript(uploadify.FileName))
            {
                // The folder is created on first upload, so SaveAs does not fail on a fresh
                // deployment.
                if (!Directory.Exists(savePath))
                {
                    Directory.CreateDirectory(savePath);
                }
                // Only the last segment of the client path is kept, and spaces become underscores.
                // For example, "my plan.doc" is saved as the timestamp followed by "my_plan.doc".
                uploadify.SaveAs(savePath + dates + Path.GetFileName(uploadify.FileName).Replace(" ", "_"));
                // Writes back the exact stored name. dell_fujian looks for this same name in the
                // same folder, and the colon-separated file columns hold entries like it.
                context.Response.Write(dates + Path.GetFileName(uploadify.FileName).Replace(" ", "_"));
            }
            else
            {
                // "0" signals that nothing was saved, because no file was posted or its extension
                // is blocked.
                context.Response.Write("0");
            }
        }


        /// <summary>
        ///  上传内部邮件附件
        /// </summary>
        /// <param name="context"></param>
        public void uload_fujian_email(HttpContext context)
        {
            //局部刷新
            HttpPostedFile uploadify = context.Request.Files["Filedata"];//获得文件信息

            // Same as uload_fujian but saves into the upload folder that dell_fujian_email deletes
            // from.
            string dates = DateTime.Now.ToString("yyyyMMddHHmmssfff");
            //放到临时文件夹
            string filepath = "upload";
            // The folder differs from uload_fujian, so names from one handler cannot be deleted by
            // the other's delete method.
            string savePath = HttpContext.Current.Server.MapPath(filepath) + "\\";
            // Applies the same server-script extension check as the general upload.
            if (uploadify != null && !IsServerScript(uploadify.FileName))
            {
                if (!Directory.Exists(savePath))
                {
                    Directory.CreateDirectory(savePath);
                }
                // The stored name is the timestamp plus the base file name with spaces replaced by
                // underscores.
                uploadify.SaveAs(savePath + dates + Path.GetFileName(uploadify.FileName).Replace(" ", "_"));
                context.Response.Write(dates + Path.GetFileName(uploadify.FileName).Replace(" ", "_"));
            }
            else
            {
                // "0" means no file was stored.
                context.Response.Write("0");
            }
        }


        #endregion


        #region  单位规章制度查询
        /// <summary>
        /// Builds the WHERE clause for the rules list. The parameters are positional: t1 drafter,
        /// t2 approver, t3 department, t4 title text, t5/t6 date range, t7 term, t8 check state.
        /// Empty values add no condition. The method returns "" when nothing applies, so callers
        /// can append the result unconditionally.
        /// </summary>
        public static string GetSqlString_Rule(string t1, string t2, string t3, string t4, string t5, string t6, string t7, string t8)
        {
            string s = "";
            string st = "";
            DateTime ertea;

            // CleanSQL is called on an instance, so each static builder creates its own FastPaging
            // just to reach it.
            FastPaging page = new FastPaging();

            //起草人
            st = page.CleanSQL(t1);
            if (st != "")
            {
                // Each condition starts with " And". The first one is stripped at the end, which
                // lets conditions be added in any combination.
                s = s + " And RulTeaId_xieren= '" + st.ToString() + "'";
            }
            //审批人
            st = page.CleanSQL(t2);
            if (st != "")
            {
                s = s + " And RulTeaId_danren='" + st.ToString() + "'";
            }


            //部门
            st = page.CleanSQL(t3);
            if (st != "")
            {
                s = s + " And RulDepartment ='" + st.ToString() + "'";
            }
            //标题
            st = page.CleanSQL(t4);
            if (st != "")
            {
                // The title is matched as a substring with LIKE '%text%', unlike the other
                // filters, which need an exact match.
                s = s + " And RulChangeProject Like'%" + st.ToString() + "%'";
            }
            //修改时间
            st = page.CleanSQL(t5);
            // Date handling: start only or end only gives an equality match on that day. Both give
            // an inclusive range. The text is inserted as given; the parsed value is discarded.
            string et = page.CleanSQL(t6);
            if (st != "" && et == "")
            {
                // A value that DateTime.TryParse (current culture) cannot read is silently
                // dropped, not reported.
                if (DateTime.TryParse(st, out ertea))
                {
                    s = s + " And RulChangeDate= '" + st.ToString() + "' ";
                }
            }
            else if (st == "" && et != "")
            {
                if (DateTime.TryParse(et, out ertea))
                {
                    s = s + " And RulChangeDate= '" + et.ToString() + "' ";
                }
            }
            else if (st != "" && et != "")
            {
                // When both dates are present, both must parse. If either fails, no date condition
                // is added at all.
                if (DateTime.TryParse(st, out ertea) && DateTime.TryParse(et, out ertea))
                {
                    s = s + " And RulChangeDate>= '" + st.ToString() + "' and RulChangeDate<='" + et.ToString() + "'";
                }
            }


            //学期
            st = page.CleanSQL(t7);
            if (st != "")
            {
                s = s + " And RulTerId ='" + st.ToString() + "'";
            }

            //审核
            st = page.CleanSQL(t8);
            // "00" is the value meaning "any check state". An empty string is not "00", so an
            // empty t8 still adds Rulcheck =''.
            if (st != "00")
            {
                s = s + " And Rulcheck ='" + st.ToString() + "'";
            }

            // Substring(4) removes the leading " And". For example, " And RulTerId ='3'" becomes "
            // Where RulTerId ='3'".
            if (s != "") s = " Where" + s.Substring(4);
            return s;
        }
        #endregion


        #region 校长工作记事
        /// <summary>
        /// WHERE builder for the principal's work notes. The parameters are positional: t1
        /// DirTeaId, t2 DirTeaId_xieren, t3 department, t4 DirChageClass, t5/t6 date range on
        /// DirChageDate, t7 term, t8 check state ("00" means any).
        /// </summary>
        public static string GetSqlString_Director(string t1, string t2, string t3, string t4, string t5, string t6, string t7, string t8)
        {
            string s = "";
            string st = "";
            DateTime ertea;

            FastPaging page = new FastPaging();

            //教师
            st = page.CleanSQL(t1);
            if (st != "")
            {
                // Every value is compared as a quoted string, including ids. Matching relies on
                // the database converting these to the column type.
                s = s + " And DirTeaId= '" + st.ToString() + "'";
            }
            //姓名
            st = page.CleanSQL(t2);
            if (st != "")
            {
                s = s + " And DirTeaId_xieren='" + st.ToString() + "'";
            }
            //部门
            st = page.CleanSQL(t3);
            if (st != "")
            {
                s = s + " And DirDepartment ='" + st.ToString() + "'";
            }
            //课程
            st = page.CleanSQL(t4);
            if (st != "")
            {
                s = s + " And DirChageClass ='" + st.ToString() + "'";
            }
            //开始日期
            st = page.CleanSQL(t5);
            string et = page.CleanSQL(t6);
            // Same date rules as the rules list: one date gives an exact day, two dates give an
            // inclusive range, and unparseable dates are dropped.
            if (st != "" && et == "")
            {
                if (DateTime.TryParse(st, out ertea))
                {
                    s = s + " And DirChageDate= '" + st.ToString() + "' ";
                }
            }
            else if (st == "" && et != "")
            {
                if (DateTime.TryParse(et, out ertea))
                {
                    s = s + " And DirChageDate= '" + et.ToString() + "' ";
                }
            }
            else if (st != "" && et != "")
            {
                if (DateTime.TryParse(st, out ertea) && DateTime.TryParse(et, out ertea))
                {
                    s = s + " And DirChageDate>= '" + st.ToString() + "' and DirChageDate<='" + et.ToString() + "'";
                }
            }


            //学期
            st = page.CleanSQL(t7);
            if (st != "")
            {
                s = s + " And DirTerId ='" + st.ToString() + "'";
            }


            //审核
            st = page.CleanSQL(t8);
            // Only "00" disables the check filter. Any other value, including "", is matched
            // exactly.
            if (st != "00")
            {
                s = s + " And Dircheck ='" + st.ToString() + "'";
            }

            // Strips the first " And" and adds " Where". The result is "" when no filter applied.
            if (s != "") s = " Where" + s.Substring(4);
            return s;
        }
        #endregion


        #region 教学-教研-集备
        /// <summary>
        /// WHERE builder for teaching and research records. Unlike the two above, the term comes
        /// first: t1 term, t2 teacher, t3 course, t4 department, t5/t6 dates on TeaChaDate, t7
        /// check state.
        /// </summary>
        public static string GetSqlString_TeaCha(string t1, string t2, string t3, string t4, string t5, string t6, string t7)
        {
            string s = "";
            string st = "";
            DateTime ertea;

            FastPaging page = new FastPaging();

            //学期
            st = page.CleanSQL(t1);
            if (st != "")
            {
                s = s + " And TeaTerId ='" + st.ToString() + "'";
            }
            //老师
            st = page.CleanSQL(t2);
            if (st != "")
            {
                s = s + " And TeaChaTeaId= '" + st.ToString() + "'";
            }
            //课程
            st = page.CleanSQL(t3);
            if (st != "")
            {
                // Course and teacher are both exact matches on their id columns.
                s = s + " And TeaChaCouId ='" + st.ToString() + "'";
            }
            //部门
            st = page.CleanSQL(t4);
            if (st != "")
            {
                s = s + " And TeaDepartment ='" + st.ToString() + "'";
            }
            //开始日期
            st = page.CleanSQL(t5);
            string et = page.CleanSQL(t6);
            if (st != "" && et == "")
            {
                if (DateTime.TryParse(st, out ertea))
                {
                    s = s + " And TeaChaDate= '" + st.ToString() + "' ";
                }
            }
            else if (st == "" && et != "")
            {
                if (DateTime.TryParse(et, out ertea))
                {
                    s = s + " And TeaChaDate= '" + et.ToString() + "' ";
                }
            }
            else if (st != "" && et != "")
            {
                if (DateTime.TryParse(st, out ertea) && DateTime.TryParse(et, out ertea))
                {
                    s = s + " And TeaChaDate>= '" + st.ToString() + "' and TeaChaDate<='" + et.ToString() + "'";
                }
            }

            //审核
            st = page.CleanSQL(t7);
            // "00" means any check state. Any other value filters Teacheck exactly.
            if (st != "00")
            {
                s = s + " And Teacheck ='" + st.ToString() + "'";
            }


            // Example: only t1="2" and t7="1" give " Where TeaTerId ='2' And Teacheck ='1'".
            if (s != "") s = " Where" + s.Substring(4);
            return s;
        }
        #endregion


        #region 教师心理健康管理
        /// <summary>
        /// WHERE builder for teacher mental-health records. The parameters are t1 term, t2 teacher,
        /// t3 department, t4/t5 date range on MenDate, and t6 check state.
        /// </summary>
        public static string GetSqlString_Mentality(string t1, string t2, string t3, string t4, string t5, string t6)
        {
            string s = "";
            string st = "";
            DateTime ertea;

            FastPaging page = new FastPaging();

            //学期
            st = page.CleanSQL(t1);
            if (st != "")
            {
                s = s + " And MenTerId ='" + st.ToString() + "'";
            }
            //老师
            st = page.CleanSQL(t2);
            if (st != "")
            {
                s = s + " And MenTeaId= '" + st.ToString() + "'";
            }
            //部门
            st = page.CleanSQL(t3);
            if (st != "")
            {
                s = s + " And MenDepartment ='" + st.ToString() + "'";
            }
            //开始日期
            st = page.CleanSQL(t4);
            // With only an end date, that day is matched exactly rather than used as an upper
            // bound.
            string et = page.CleanSQL(t5);
            if (st != "" && et == "")
            {
                if (DateTime.TryParse(st, out ertea))
                {
                    s = s + " And MenDate= '" + st.ToString() + "' ";
                }
            }
            else if (st == "" && et != "")
            {
                if (DateTime.TryParse(et, out ertea))
                {
                    s = s + " And MenDate= '" + et.ToString() + "' ";
                }
            }
            else if (st != "" && et != "")
            {
                if (DateTime.TryParse(st, out ertea) && DateTime.TryParse(et, out ertea))
                {
                    s = s + " And MenDate>= '" + st.ToString() + "' and MenDate<='" + et.ToString() + "'";
                }
            }

            //审核
            st = page.CleanSQL(t6);
            // "00" turns the Mencheck filter off. Any other value, including "", adds a condition.
            if (st != "00")
            {
                s = s + " And Mencheck ='" + st.ToString() + "'";
            }

            if (s != "") s = " Where" + s.Substring(4);
            return s;
        }
        #endregion


        #region 教师请假管理
        /// <summary>
        /// WHERE builder for teacher leave records, with the same six-parameter layout as
        /// GetSqlString_Mentality but on the Age* columns.
        /// </summary>
        public static string GetSqlString_Agent(string t1, string t2, string t3, string t4, string t5, string t6)
        {
            string s = "";
            string st = "";
            DateTime ertea;

            FastPaging page = new FastPaging();

            //学期
            st = page.CleanSQL(t1);
            if (st != "")
            {
                s = s + " And AgeTerId ='" + st.ToString() + "'";
            }
            //老师
            st = page.CleanSQL(t2);
            if (st != "")
            {
                s = s + " And AgeTeaId= '" + st.ToString() + "'";
            }
            //部门
            st = page.CleanSQL(t3);
            if (st != "")
            {
                s = s + " And AgeDepartment ='" + st.ToString() + "'";
            }
            //开始日期
            st = page.CleanSQL(t4);
            string et = page.CleanSQL(t5);
            // Both dates must parse for the inclusive AgeDate range. A single date is matched by
            // equality.
            if (st != "" && et == "")
            {
                if (DateTime.TryParse(st, out ertea))
                {
                    s = s + " And AgeDate= '" + st.ToString() + "' ";
                }
            }
            else if (st == "" && et != "")
            {
                if (DateTime.TryParse(et, out ertea))
                {
                    s = s + " And AgeDate= '" + et.ToString() + "' ";
                }
            }
            else if (st != "" && et != "")
            {
                if (DateTime.TryParse(st, out ertea) && DateTime.TryParse(et, out ertea))
                {
                    s = s + " And AgeDate>= '" + st.ToString() + "' and AgeDate<='" + et.ToString() + "'";
                }
            }

            //审核
            st = page.CleanSQL(t6);
            if (st != "00")
            {
                s = s + " And Agecheck ='" + st.ToString() + "'";
            }

            if (s != "") s = " Where" + s.Substring(4);
            return s;
        }
        #endregion


        #region 加班管理
        /// <summary>
        /// WHERE builder for overtime records, with the same layout as GetSqlString_Agent but on
        /// the Ove* columns.
        /// </summary>
        public static string GetSqlString_OverTimet(string t1, string t2, string t3, string t4, string t5, string t6)
        {
            string s = "";
            string st = "";
            DateTime ertea;

            FastPaging page = new FastPaging();

            //学期
            st = page.CleanSQL(t1);
            if (st != "")
            {
                s = s + " And OveTerId ='" + st.ToString() + "'";
            }
            //老师
            st = page.CleanSQL(t2);
            if (st != "")
            {
                s = s + " And OveTeaId= '" + st.ToString() + "'";
            }
            //部门
            st = page.CleanSQL(t3);
            if (st != "")
            {
                s = s + " And OveDepartment ='" + st.ToString() + "'";
            }
            //开始日期
            st = page.CleanSQL(t4);
            string et = page.CleanSQL(t5);
            if (st != "" && et == "")
            {
                if (DateTime.TryParse(st, out ertea))
                {
                    s = s + " And OveDate= '" + st.ToString() + "' ";
                }
            }
            else if (st == "" && et != "")
            {
                if (DateTime.TryParse(et, out ertea))
                {
                    s = s + " And OveDate= '" + et.ToString() + "' ";
                }
            }
            else if (st != "" && et != "")
            {
                if (DateTime.TryParse(st, out ertea) && DateTime.TryParse(et, out ertea))
                {
                    s = s + " And OveDate>= '" + st.ToString() + "' and OveDate<='" + et.ToString() + "'";
                }
            }

            //审核
            st = page.CleanSQL(t6);
            if (st != "00")
            {
                s = s + " And Ovecheck ='" + st.ToString() + "'";
            }


            if (s != "") s = " Where" + s.Substring(4);
            return s;
        }
        #endregion


        #region 请假查询
        /// <summary>
        /// WHERE builder for the leave query on the Sub* columns: term, teacher (SubLeaTeaId),
        /// department, a date range on SubLeaDate, and check state.
        /// </summary>
        public static string GetSqlString_SubLea(string t1, string t2, string t3, string t4, string t5, string t6)
        {
            string s = "";
            string st = "";
            DateTime ertea;

            FastPaging page = new FastPaging();

            //学期
            st = page.CleanSQL(t1);
            if (st != "")
            {
                s = s + " And SubTerId ='" + st.ToString() + "'";
            }
            //老师
            st = page.CleanSQL(t2);
            if (st != "")
            {
                s = s + " And SubLeaTeaId= '" + st.ToString() + "'";
            }
            //部门
            st = page.CleanSQL(t3);
            if (st != "")
            {
                s = s + " And SubDepartment ='" + st.ToString() + "'";
            }
            //开始日期
            st = page.CleanSQL(t4);
            string et = page.CleanSQL(t5);
            if (st != "" && et == "")
            {
                if (DateTime.TryParse(st, out ertea))
                {
                    s = s + " And SubLeaDate= '" + st.ToString() + "' ";
                }
            }
            else if (st == "" && et != "")
            {
                if (DateTime.TryParse(et, out ertea))
                {
                    s = s + " And SubLeaDate= '" + et.ToString() + "' ";
                }
            }
            else if (st != "" && et != "")
            {
                if (DateTime.TryParse(st, out ertea) && DateTime.TryParse(et, out ertea))
                {
                    s = s + " And SubLeaDate>= '" + st.ToString() + "' and SubLeaDate<='" + et.ToString() + "'";
                }
            }

            //审核
            st = page.CleanSQL(t6);
            if (st != "00")
            {
                s = s + " And Subcheck ='" + st.ToString() + "'";
            }

            if (s != "") s = " Where" + s.Substring(4);
            return s;
        }
        #endregion



        #region 代课申请查询
        /// <summary>
        /// WHERE builder for substitute-teaching requests. It uses SubsTerId and SubsTeaId for term
        /// and teacher, and SubDepartment, SubDate and Subcheck for the rest.
        /// </summary>
        public static string GetSqlString_Substitute(string t1, string t2, string t3, string t4, string t5, string t6)
        {
            string s = "";
            string st = "";
            DateTime ertea;

            FastPaging page = new FastPaging();

            //学期
            st = page.CleanSQL(t1);
            if (st != "")
            {
                s = s + " And SubsTerId ='" + st.ToString() + "'";
            }
            //老师
            st = page.CleanSQL(t2);
            if (st != "")
            {
                s = s + " And SubsTeaId= '" + st.ToString() + "'";
            }
            //部门
            st = page.CleanSQL(t3);
            if (st != "")
            {
                s = s + " And SubDepartment ='" + st.ToString() + "'";
            }
            //开始日期
            st = page.CleanSQL(t4);
            string et = page.CleanSQL(t5);
            if (st != "" && et == "")
            {
                if (DateTime.TryParse(st, out ertea))
                {
                    s = s + " And SubDate= '" + st.ToString() + "' ";
                }
            }
            else if (st == "" && et != "")
            {
                if (DateTime.TryParse(et, out ertea))
                {
                    s = s + " And SubDate= '" + et.ToString() + "' ";
                }
            }
            else if (st != "" && et != "")
            {
                if (DateTime.TryParse(st, out ertea) && DateTime.TryParse(et, out ertea))
                {
                    s = s + " And SubDate>= '" + st.ToString() + "' and SubDate<='" + et.ToString() + "'";
                }
            }

            //审核
            st = page.CleanSQL(t6);
            if (st != "00")
            {
                s = s + " And Subcheck= '" + st.ToString() + "'";
            }


            if (s != "") s = " Where" + s.Substring(4);
            return s;
        }

        #endregion

        #region 请假统计

        /// <summary>
        /// Leave statistics for one teacher. The parameters are t1 term, t2/t3 date range, t4
        /// teacher id, t5 check state. The teacher id is always added, so the result is never
        /// empty.
        /// </summary>
        public static string GetSqlString_Agent_tea(string t1, string t2, string t3, int t4, string t5)
        {
            string s = "";
            string st = "";
            DateTime ertea;

            FastPaging page = new FastPaging();

            //学期
            st = page.CleanSQL(t1);
            if (st != "")
            {
                s = s + " And AgeTerId ='" + st.ToString() + "'";
            }

            //开始日期
            st = page.CleanSQL(t2);
            string et = page.CleanSQL(t3);
            if (st != "" && et == "")
            {
                if (DateTime.TryParse(st, out ertea))
                {
                    s = s + " And AgeDate= '" + st.ToString() + "' ";
                }
            }
            else if (st == "" && et != "")
            {
                if (DateTime.TryParse(et, out ertea))
                {
                    s = s + " And AgeDate= '" + et.ToString() + "' ";
                }
            }
            else if (st != "" && et != "")
            {
                if (DateTime.TryParse(st, out ertea) && DateTime.TryParse(et, out ertea))
                {
                    s = s + " And AgeDate>= '" + st.ToString() + "' and AgeDate<='" + et.ToString() + "'";
                }
            }

            //审核
            st = page.CleanSQL(t5);
            if (st != "00")
            {
                s = s + " And Agecheck='" + st.ToString() + "'";
            }

            // t4 is an int, so it is joined without quotes. Example: t4=12 and t5="1" give " Where
            // Agecheck='1' and AgeTeaId=12".
            if (s != "")
            {
                s = " Where " + s.Substring(4) + " and AgeTeaId=" + t4 + "";
            }
            else
            {
                // With no other filters, the clause restricts only to the teacher.
                s = " Where AgeTeaId=" + t4 + "";
            }

            return s;
        }


        #endregion


        #region 工作记事统计

        /// <summary>
        /// Work-note statistics for one teacher. The parameter order differs from the other _tea
        /// builders: t1/t2 are the date range, t3 the term, t4 the DirTeaId value, and t5 the check
        /// state.
        /// </summary>
        public static string GetSqlString_Director_tea(string t1, string t2, string t3, int t4, string t5)
        {
            string s = "";
            string st = "";
            DateTime ertea;

            FastPaging page = new FastPaging();


            //开始日期
            st = page.CleanSQL(t1);
            string et = page.CleanSQL(t2);
            if (st != "" && et == "")
            {
                if (DateTime.TryParse(st, out ertea))
                {
                    s = s + " And DirChageDate= '" + st.ToString() + "' ";
                }
            }
            else if (st == "" && et != "")
            {
                if (DateTime.TryParse(et, out ertea))
                {
                    s = s + " And DirChageDate= '" + et.ToString() + "' ";
                }
            }
            else if (st != "" && et != "")
            {
                if (DateTime.TryParse(st, out ertea) && DateTime.TryParse(et, out ertea))
                {
                    s = s + " And DirChageDate>= '" + st.ToString() + "' and DirChageDate<='" + et.ToString() + "'";
                }
            }

            //学期
            st = page.CleanSQL(t3);
            if (st != "")
            {
                s = s + " And DirTerId ='" + st.ToString() + "'";
            }

            //审核
            st = page.CleanSQL(t5);
            if (st != "00")
            {
                s = s + " And Dircheck='" + st.ToString() + "'";
            }

            if (s != "")
            {
                s = " Where " + s.Substring(4) + " and DirTeaId=" + t4 + "";
            }
            else
            {
                s = " Where DirTeaId=" + t4 + "";
            }

            return s;
        }


        #endregion


        #region 心理健康管理统计
        /// <summary>
        /// Mental-health statistics for one teacher, always restricted to MenTeaId = t4. t1 is the
        /// term, t2/t3 the dates, and t5 the check state ("00" means any).
        /// </summary>
        public static string GetSqlString_Mentality_tea(string t1, string t2, string t3, int t4, string t5)
        {
            string s = "";
            string st = "";
            DateTime ertea;

            FastPaging page = new FastPaging();

            //学期
            st = page.CleanSQL(t1);
            if (st != "")
            {
                s = s + " And MenTerId ='" + st.ToString() + "'";
            }
            //开始日期
            st = page.CleanSQL(t2);
            string et = page.CleanSQL(t3);
            if (st != "" && et == "")
            {
                if (DateTime.TryParse(st, out ertea))
                {
                    s = s + " And MenDate= '" + st.ToString() + "' ";
                }
            }
            else if (st == "" && et != "")
            {
                if (DateTime.TryParse(et, out ertea))
                {
                    s = s + " And MenDate= '" + et.ToString() + "' ";
                }
            }
            else if (st != "" && et != "")
            {
                if (DateTime.TryParse(st, out ertea) && DateTime.TryParse(et, out ertea))
                {
                    s = s + " And MenDate>= '" + st.ToString() + "' and MenDate<='" + et.ToString() + "'";
                }
            }
            //审核
            st = page.CleanSQL(t5);
            if (st != "00")
            {
                s = s + " And Mencheck='" + st.ToString() + "'";
            }

            if (s != "")
            {
                s = " Where " + s.Substring(4) + " and MenTeaId=" + t4 + "";
            }
            else
            {
                s = " Where MenTeaId=" + t4 + "";
            }
            return s;
        }
        #endregion


        #region 加班统计

        /// <summary>
        /// Overtime statistics for one teacher, always restricted to OveTeaId = t4. It follows the
        /// same term/date/check rules as the other statistics builders.
        /// </summary>
        public static string GetSqlString_OverTimet_tea(string t1, string t2, string t3, int t4, string t5)
        {
            string s = "";
            string st = "";
            DateTime ertea;

            FastPaging page = new FastPaging();

            //学期
            st = page.CleanSQL(t1);
            if (st != "")
            {
                s = s + " And OveTerId ='" + st.ToString() + "'";
            }
            //开始日期
            st = page.CleanSQL(t2);
            string et = page.CleanSQL(t3);
            if (st != "" && et == "")
            {
                if (DateTime.TryParse(st, out ertea))
                {
                    s = s + " And OveDate= '" + st.ToString() + "' ";
                }
            }
            else if (st == "" && et != "")
            {
                if (DateTime.TryParse(et, out ertea))
                {
                    s = s + " And OveDate= '" + et.ToString() + "' ";
                }
            }
            else if (st != "" && et != "")
            {
                if (DateTime.TryParse(st, out ertea) && DateTime.TryParse(et, out ertea))
                {
                    s = s + " And OveDate>= '" + st.ToString() + "' and OveDate<='" + et.ToString() + "'";
                }
            }
            //审核
            st = page.CleanSQL(t5);
            if (st != "00")
            {
                s = s + " And Ovecheck='" + st.ToString() + "'";
            }

            if (s != "")
            {
                s = " Where " + s.Substring(4) + " and OveTeaId=" + t4 + "";
            }
            else
            {
                s = " Where OveTeaId=" + t4 + "";
            }

            return s;
        }


        #endregion


        #region 单位规章查询统计
        /// <summary>
        /// Rules statistics keyed by approver. t4 is matched against RulTeaId_danren, not the
        /// drafter column. t1 is the term, t2/t3 the dates, and t5 the check state.
        /// </summary>
        public static string GetSqlString_Rule_tea(string t1, string t2, string t3, int t4, string t5)
        {
            string s = "";
            string st = "";
            DateTime ertea;

            FastPaging page = new FastPaging();


            //学期
            st = page.CleanSQL(t1);
            if (st != "")
            {
                s = s + " And RulTerId ='" + st.ToString() + "'";
            }
            //开始日期
            st = page.CleanSQL(t2);
            string et = page.CleanSQL(t3);
            if (st != "" && et == "")
            {
                if (DateTime.TryParse(st, out ertea))
                {
                    s = s + " And RulChangeDate= '" + st.ToString() + "' ";
                }
            }
            else if (st == "" && et != "")
            {
                if (DateTime.TryParse(et, out ertea))
                {
                    s = s + " And RulChangeDate= '" + et.ToString() + "' ";
                }
            }
            else if (st != "" && et != "")
            {
                if (DateTime.TryParse(st, out ertea) && DateTime.TryParse(et, out ertea))
                {
                    s = s + " And RulChangeDate>= '" + st.ToString() + "' and RulChangeDate<='" + et.ToString() + "'";
                }
            }

            //审核
            st = page.CleanSQL(t5);
            if (st != "00")
            {
                s = s + " And Rulcheck='" + st.ToString() + "'";
            }

            if (s != "")
            {
                // Example: t1="3" and t4=7 with no dates and t5="00" give " Where  RulTerId ='3'
                // and RulTeaId_danren=7".
                s = " Where " + s.Substring(4) + " and RulTeaId_danren=" + t4 + "";
            }
            else
            {
                s = " Where RulTeaId_danren=" + t4 + "";
            }

            return s;
        }


        #endregion

    }
}
