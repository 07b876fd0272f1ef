/*
 * Serves the school site's attachment and rating screens: it fills drop-down lists of students and
 * record titles, stores, deletes and streams uploaded attachment files, and builds SQL WHERE
 * clauses for rating and record queries. An uploaded file is saved in an upload folder under the
 * client's name with a 17-digit millisecond timestamp in front. download_file cuts that prefix off
 * again for the save-as name. dell_fujian_file can also remove the name from the colon-separated
 * Recfile list of an N25_Student_Rec row. Each file path is checked with IsInsideFolder before it
 * is written, deleted or sent, and each filter builder returns text that starts with " Where" or
 * is empty.
 */
using NetServ.Net.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using System.Runtime.InteropServices;
using System.Data.OleDb;
using System.IO;
using System.Web.UI.WebControls;
using System.Text;
using DB_Model;
using DB_DLL;

namespace SqlDBOperate
{
    /// <summary>
    /// 动态操作服务类
    /// </summary>
    public partial class N25_School
    {
        /// <summary>
        /// 绑定班级学生下拉框
        /// </summary>
        /// <param name="d1">控件id</param>
        /// <param name="claid">班级id</param>
        public void dlist_stu(DropDownList d1, String claid)
        {
            d1.Items.Clear();
            // The term id comes from GetTerId rather than from the caller.
            String terid = GetTerId();
            // The query picks students whose N25_Student_Change row places them in class claid for
            // that term. Both ids pass through EscapeSqlText before being spliced into the text.
            DataTable dt = db.DataTable("select StuId,StuName from N25_Student_Change inner join N25_Student_Basic on StuId=ChaStuId where ChaClaId='" + EscapeSqlText(claid) + "' and ChaTerId='" + EscapeSqlText(terid) + "'   ");
            // When rows exist, an empty-valued placeholder goes first, so an untouched list posts
            // "". Each row then adds StuName as the text and StuId as the value (ItemArray[1] and
            // [0], matching the select order). With no rows the list stays empty, without even the
            // placeholder.
            if (dt.Rows.Count > 0)
            {
                d1.Items.Add(new ListItem("请选择学生...", ""));
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    d1.Items.Add(new ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }
            }
            else
            {
                d1.Items.Clear();
            }
        }

        /// <summary>
        /// Fills d1 with the students linked to parent parid who have a change record for term
        /// terid. Unlike dlist_stu, the term comes from the caller rather than from GetTerId. The
        /// list layout is the same: an empty-valued placeholder first, StuName as text, StuId as
        /// value, and an empty list when nothing matches.
        /// </summary>
        public void dlist_stu_part(DropDownList d1, String parid, String terid)
        {
            d1.Items.Clear();
            // Both joins are left joins, but the ChaTerId test in the WHERE drops any linked
            // student with no change row for that term, so only students placed in that term
            // remain.
            DataTable dt = db.DataTable("select StuId,StuName from N25_Student_Parents  left join N25_Student_Basic on StuId=ParStuId left join N25_Student_Change on ChaStuId=ParStuId   where ParId='" + EscapeSqlText(parid) + "' and ChaTerId='" + EscapeSqlText(terid) + "'");
            if (dt.Rows.Count > 0)
            {
                d1.Items.Add(new ListItem("请选择学生...", ""));
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    d1.Items.Add(new ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }
            }
            else
            {
                d1.Items.Clear();
            }
        }

        /// <summary>
        /// Fills d1 with the record titles of the term from GetTerId, using RecId as each item's
        /// value and an empty-valued placeholder first. The list is left empty when the term has no
        /// records.
        /// </summary>
        public void dlist_title(DropDownList d1)
        {
            d1.Items.Clear();
            String terid = GetTerId();
            // distinct applies to the RecId and RecTitle pair, so a title used by several records
            // appears once per RecId.
            DataTable dt = db.DataTable("select distinct RecId,RecTitle from N25_Student_Rec where RecTerId='" + EscapeSqlText(terid) + "'");
            if (dt.Rows.Count > 0)
            {
                d1.Items.Add(new ListItem("请选择标题...", ""));
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    d1.Items.Add(new ListItem(dt.Rows[i].ItemArray[1].ToString(), dt.Rows[i].ItemArray[0].ToString()));
                }
            }
            else
            {
                d1.Items.Clear();
            }

        }

        /// <summary>
        /// Saves the file posted under the form field "Filedata" and replies with the stored file
        /// name. The reply is "0" when nothing was posted or the target path is refused.
        /// </summary>
        public void uload_fujian_file(HttpContext context)
        {

            HttpPostedFile postedFile = context.Request.Files["Filedata"];

            // The pattern yyyyMMddHHmmssfff gives 4+2+2+2+2+2+3 = 17 digits. download_file relies
            // on exactly this length when it strips the prefix.
            string number = System.DateTime.Now.ToString("yyyyMMddHHmmssfff");

            string path = "../upload";
            // MapPath resolves the relative "../upload" against the current request's location.
            // The trailing backslash lets the file name be appended directly.
            string savepath = HttpContext.Current.Server.MapPath(path) + "\\";



            if (postedFile != null)
            {
                // The folder is created when it does not yet exist, so SaveAs has somewhere to
                // write.
                if (!Directory.Exists(savepath))
                {
                    Directory.CreateDirectory(savepath);
                }

                // Spaces become underscores here and in the reply below, so the name returned to
                // the client matches the file on disk. For example, "my notes.doc" is stored as
                // the 17-digit stamp followed by "my_notes.doc".
                string target = savepath + number + postedFile.FileName.Replace(" ", "_");
                // A client name containing path parts such as "..\" could resolve outside the
                // folder, and IsInsideFolder rejects that. The target is also refused when
                // FastPaging.IsServerScript returns true for it. In either case nothing is saved
                // and the reply is "0".
                if (!IsInsideFolder(savepath, target) || FastPaging.IsServerScript(target))
                {
                    context.Response.Write("0");
                    return;
                }

                postedFile.SaveAs(target);

                // The reply is the stored name only, not the full path. The delete and download
                // methods take names relative to the upload folder.
                context.Response.Write(number + postedFile.FileName.Replace(" ", "_"));

            }
            else
            {
                context.Response.Write("0");
            }
        }
        /// <summary>
        /// Removes the attachment named by the "filename" parameter. Type "0" deletes only the
        /// file. Type "1" with tbname "N25_Student_Rec" first takes the name out of that record's
        /// Recfile column and then deletes the file. The reply is the file name on success. Other
        /// type or tbname values, or a type "0" file that is missing or outside the folder, give an
        /// empty body.
        /// </summary>
        public void dell_fujian_file(HttpContext context)
        {
            // This local SqlServer, built from the named connection-string key, hides the db used
            // by the other methods for the rest of this method.
            SqlServer db = new SqlServer("connStr[N25175_School]");
            // Buffered output, an expiry one day in the past and no-cache headers keep browsers
            // and proxies from reusing an earlier reply for the same URL.
            context.Response.Buffer = true;
            context.Response.ExpiresAbsolute = DateTime.Now.AddDays(-1);
            context.Response.AddHeader("pragma", "no-cache");
            context.Response.AddHeader("cache-control", "");
            context.Response.CacheControl = "no-cache";

            context.Response.ContentType = "text/plain";
            context.Response.Charset = "utf-8";

            String path = "../upload";
            String savepath = HttpContext.Current.Server.MapPath(path) + "\\";//绝对路径
            string filename = "";
            // filename is URL-decoded before use, so "a%20b.doc" is looked up as "a b.doc". All
            // four request parameters must be present, because ToString is called on each of them.
            filename = HttpUtility.UrlDecode(context.Request["filename"].ToString());

            // id matters only in the type "1" path, where int.Parse turns it into a number.
            String id = context.Request["id"].ToString();
            String tbname = context.Request["tbname"].ToString();
            String type = context.Request["type"].ToString();//0表示直接删除文件 1表示删除数据库中记录的附件名

            string sql = "";

            // Type "0" is a plain file delete with no database change.
            if (type == "0")
            {
                if (IsInsideFolder(savepath, savepath + filename) && File.Exists(savepath + filename))
                {
                    File.Delete(savepath + filename);
                    context.Response.Write(filename);
                }
            }
            else if (type == "1")
            {
                // Only N25_Student_Rec is handled. Any other tbname with type "1" leaves both the
                // database and the file alone and sends an empty reply.
                if (tbname == "N25_Student_Rec")
                {
                    // Parsing id as an int before it enters the select means a non-numeric id
                    // throws FormatException here and never reaches the database.
                    sql = "select Recfile from N25_Student_Rec where RecId=" + int.Parse(id) + "";
                    DataTable dt = db.DataTable(sql);
                    List<SqlServerPara2> lits = new List<SqlServerPara2>();
                    List<SqlParameter2> pload = new List<SqlParameter2>();

                    StringBuilder str = new StringBuilder();
                    str.Append("update N25_Student_Rec set ");
                    str.Append("Recfile=@Recfile");

                    str.Append(" where RecId=@RecId ");

                    // Recfile holds file names, each followed by a colon, and every occurrence of
                    // filename + ":" is removed. For example, "a.doc:b.pdf:" with filename "a.doc"
                    // becomes "b.pdf:". The row for RecId is expected to exist, because Rows[0] is
                    // read without a count check.
                    pload.Add(new SqlParameter2("@Recfile", dt.Rows[0]["Recfile"].ToString().Replace(filename + ":", ""), SqlDbType.NVarChar, "0"));
                    pload.Add(new SqlParameter2("@RecId", id, SqlDbType.Int, "0"));
                    lits.Add(new SqlServerPara2(str.ToString(), pload));

                    // The file is touched only after the update succeeds, so a failed update
                    // leaves both the list and the file as they were. A file already missing from
                    // disk still counts as success, and its name is echoed.
                    if (db.ExecuteSql(lits) == true)
                    {
                        if (IsInsideFolder(savepath, savepath + filename) && File.Exists(savepath + filename))
                        {
                            File.Delete(savepath + filename);
                            context.Response.Write(filename);
                        }
                        else
                        {
                            context.Response.Write(filename);
                        }
                    }
                }
            }
            // Response.End finishes the request here, so the plain-text reply carries only what
            // was written above.
            context.Response.End();
        }

        /// <summary>
        /// Streams a file from the application's ~/upload folder as a download, named by the "file"
        /// request parameter. A not-found message with the HTML-encoded name is written instead
        /// when the context is null, the parameter is empty, or the file is missing or outside the
        /// folder.
        /// </summary>
        public void download_file(HttpContext context)
        {
            if (context != null)
            {
                HttpRequest request = context.Request;

                HttpResponse response = context.Response;
                if (!string.IsNullOrEmpty(context.Request["file"].ToString()))
                {
                    // The decoded name has forward slashes turned into backslashes and is
                    // lowercased before it is joined to the folder. For example, "Sub/Report.PDF"
                    // is looked up as "sub\report.pdf", and the lowercase form is also the name
                    // offered to the browser.
                    string fileName = context.Server.MapPath("~/upload/") + HttpUtility.UrlDecode(context.Request["file"].ToString()).Replace("/", "\\").ToLower();
                    if (IsInsideFolder(context.Server.MapPath("~/upload/"), fileName) && File.Exists(fileName))
                    {
                        // The content type is chosen from the extension alone, through
                        // GetMimeType.
                        string mime = Path.GetExtension(fileName);
                        response.ContentType = GetMimeType(mime);
                        string filename = Path.GetFileName(fileName);
                        // For user agents containing "msie", ToHexString percent-encodes the name
                        // as UTF-8, so non-ASCII names travel as %xx escapes. Digits are never
                        // encoded, so the 17-digit prefix keeps its length and the cut below still
                        // lands after it.
                        if (request.UserAgent.ToLower().IndexOf("msie") > -1)
                        {
                            filename = ToHexString(filename);
                        }
                        // Firefox gets the name wrapped in quotes; other browsers get it bare.
                        if (request.UserAgent.ToLower().IndexOf("firefox") > -1)
                        {

                            // Substring(17) drops the timestamp that uload_fujian_file put in
                            // front of the name. A stored name made of 17 digits followed by
                            // "plan.doc" is offered as "plan.doc". The name must therefore be at
                            // least 17 characters long.
                            response.AddHeader("Content-Disposition", "attachment;filename=\"" + filename.Substring(17, filename.Length - 17) + "\"");
                        }
                        else
                            response.AddHeader("Content-Disposition", "attachment;filename=" + filename.Substring(17, filename.Length - 17));

                        // WriteFile sends the file body and End finishes the response. The
                        // not-found message below is reached only on the failure paths.
                        response.WriteFile(fileName);
                        response.End();
                        return;
                    }
                }
            }
            // Clear discards anything already buffered, so the message is the whole reply.
            context.Response.Clear();
            context.Response.Write("抱歉，您下载的文件" + HttpUtility.HtmlEncode(HttpUtility.UrlDecode(context.Request["file"].ToString())) + "不存在！！");
            context.Response.End();

        }

        /// <summary>
        /// Percent-encodes a string. Characters that NeedToEncode lets through are copied as they
        /// are; each other character becomes its UTF-8 bytes as lowercase %xx. For example, "中.doc"
        /// becomes "%e4%b8%ad.doc", because 中 is E4 B8 AD in UTF-8 and '.' is in the reserved list.
        /// </summary>
        public static string ToHexString(string s)
        {
            char[] chars = s.ToCharArray();
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < chars.Length; i++)
            {
                bool needToEncode = NeedToEncode(chars[i]);
                if (needToEncode)
                {
                    string encodedString = ToHexString(chars[i]);
                    builder.Append(encodedString);
                }
                else
                {
                    builder.Append(chars[i]);
                }
            }
            return builder.ToString();
        }
        /// <summary>
        /// 判断字符是否需要编码
        /// </summary>
        private static bool NeedToEncode(char chr)
        {
            // The test for values above 127 must come first, because char.IsLetterOrDigit is also
            // true for non-ASCII letters. Without this order, a Chinese name would pass through
            // unencoded. A space or a character such as '#' falls through to the final return and
            // is encoded; a space becomes %20.
            string reservedChars = "$-_.+!*'(),@=&";
            if (chr > 127)
                return true;
            if (char.IsLetterOrDigit(chr) || reservedChars.IndexOf(chr) >= 0)
                return false;
            return true;
        }
        /// <summary>
        /// A single char can give one to three UTF-8 bytes, and each byte is written as % followed
        /// by the lowercase hex digits from Convert.ToString.
        /// </summary>
        private static string ToHexString(char chr)
        {
            UTF8Encoding utf8 = new UTF8Encoding();
            byte[] encodedBytes = utf8.GetBytes(chr.ToString());
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < encodedBytes.Length; i++)
            {
                builder.AppendFormat("%{0}", Convert.ToString(encodedBytes[i], 16));
            }
            return builder.ToString();
        }

        /// <summary>
        /// MIME TYPE
        /// </summary>
        private static string GetMimeType(string extension)
        {
            // The extension is passed with its dot and lowercased first, so the match ignores
            // case. Any extension not listed, including an empty one, gets
            // application/octet-stream.
            string mime = string.Empty;
            extension = extension.ToLower();
            switch (extension)
            {
                case ".csv":
                    mime = "text/comma-separated-values";
                    break;
                case ".htm":
                case ".html":
                case ".shtml":
                    mime = "text/html";
                    break;
                case ".js":
                    mime = "text/javascript";
                    break;
                case ".class":
                case ".bin":
                case ".dll":
                case ".exe":
                case ".msi":
                    mime = "application/octet-stream";
                    break;
                case ".css":
                    mime = "text/css";
                    break;
                case ".doc":
                case ".dot":
                case ".docx":
                    mime = "application/msword";
                    break;
                case ".xla":
                case ".xlsx":
                case ".xls":
                    mime = "application/msexcel";
                    break;
                case ".ppt":
                case ".pptx":
                    mime = "application/mspowerpoint";
                    break;
                case ".gz":
                    mime = "application/gzip";
                    break;
                case ".bmp":
                    mime = "image/bmp";
                    break;
                case ".gif":
                    mime = "image/gif";
                    break;
                case ".jpg":
                case ".jpe":
                case ".jpeg":
                case ".png":
                    mime = "image/jpeg";
                    break;
                case ".avi":
                    mime = "video/x-msvideo";
                    break;
                case ".mp3":
                case ".wma":
                    mime = "audio/mpeg";
                    break;
                case ".wmv":
                case ".mpeg":
                case ".mpg":
                case ".mpe":
                    mime = "video/mpeg";
                    break;
                case ".pdf":
                    mime = "application/pdf";
                    break;
                case ".rar":
                    mime = "application/octet-stream";
                    break;
                case ".txt":
                    mime = "text/plain";
                    break;
                case ".z":
                case ".7z":
                    mime = "application/x-compress";
                    break;
                case ".zip":
                    mime = "application/x-zip-compressed";
                    break;
                default:
                    mime = "application/octet-stream";
                    break;
            }

            return mime;
        }

        private static bool IsInsideFolder(string folder, string path)
        {
            try
            {
                string root = Path.GetFullPath(folder);
                if (!root.EndsWith("\\"))
                {
                    root += "\\";
                }
                // GetFullPath collapses ".." and "." segments, so the prefix test sees the path
                // that would really be used.
                return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Builds the clause for visible ratings (PinShow=1) of record t2. t1, after ns.CleanSQL,
        /// picks the subset: "00" keeps all; "0" keeps PinContext among the five fixed rating
        /// words; "1" keeps any other PinContext; "2" keeps PinScore 4 or 5; "3" keeps 2 or 3; "4"
        /// keeps 1. Any other code returns an empty string.
        /// </summary>
        public static String GetSqlString_N25_Student_Pin(String t1, String t2)
        {
            String findhql = "";
            String findhql2 = "";
            FastPaging ns = new FastPaging();

            findhql2 = ns.CleanSQL(t1);
            if (findhql2 == "00")
            {
                // PinRecId is escaped and quoted, so it is compared as text.
                findhql = " Where PinRecId='" + EscapeSqlText(t2.ToString()) + "' and PinShow=1  ";
            }
            else if (findhql2 == "0")
            {
                findhql = " Where PinRecId='" + EscapeSqlText(t2.ToString()) + "' and PinShow=1 and PinContext in('优秀','良好','一般','较差','极差' )";
            }
            else if (findhql2 == "1")
            {
                findhql = " Where PinRecId='" + EscapeSqlText(t2.ToString()) + "' and PinShow=1 and PinContext not in('优秀','良好','一般','较差','极差' )";
            }
            else if (findhql2 == "2")
            {
                findhql = " Where PinRecId='" + EscapeSqlText(t2.ToString()) + "' and PinShow=1 and PinScore in(5,4 )";
            }
            else if (findhql2 == "3")
            {
                findhql = " Where PinRecId='" + EscapeSqlText(t2.ToString()) + "' and PinShow=1 and PinScore in(3,2 )";
            }
            else if (findhql2 == "4")
            {
                findhql = " Where PinRecId='" + EscapeSqlText(t2.ToString()) + "' and PinShow=1 and PinScore=1";
            }

            return findhql.ToString();
        }

        /// <summary>
        /// Uses the same codes and rating subsets as GetSqlString_N25_Student_Pin, with PinDate
        /// also held between t3 and t4 inclusive. Both bounds are spliced in as escaped text, so an
        /// empty t3 or t4 still appears as ''.
        /// </summary>
        public static String GetSqln_25_pingfen_manage_Detail(String t1, String t2, String t3, String t4)
        {
            String findhql = "";
            String findhql2 = "";
            FastPaging ns = new FastPaging();

            findhql2 = ns.CleanSQL(t1);
            if (findhql2 == "00")
            {
                findhql = " Where PinRecId='" + EscapeSqlText(t2.ToString()) + "' and PinShow=1  and PinDate>='" + EscapeSqlText(t3) + "' and PinDate<='" + EscapeSqlText(t4) + "' ";
            }
            else if (findhql2 == "0")
            {
                findhql = " Where PinRecId='" + EscapeSqlText(t2.ToString()) + "' and PinShow=1 and PinContext in('优秀','良好','一般','较差','极差' ) and PinDate>='" + EscapeSqlText(t3) + "' and PinDate<='" + EscapeSqlText(t4) + "'";
            }
            else if (findhql2 == "1")
            {
                findhql = " Where PinRecId='" + EscapeSqlText(t2.ToString()) + "' and PinShow=1 and PinContext not in('优秀','良好','一般','较差','极差' ) and PinDate>='" + EscapeSqlText(t3) + "' and PinDate<='" + EscapeSqlText(t4) + "'";
            }
            else if (findhql2 == "2")
            {
                findhql = " Where PinRecId='" + EscapeSqlText(t2.ToString()) + "' and PinShow=1 and PinScore in(5,4 ) and PinDate>='" + EscapeSqlText(t3) + "' and PinDate<='" + EscapeSqlText(t4) + "'";
            }
            else if (findhql2 == "3")
            {
                findhql = " Where PinRecId='" + EscapeSqlText(t2.ToString()) + "' and PinShow=1 and PinScore in(3,2 ) and PinDate>='" + EscapeSqlText(t3) + "' and PinDate<='" + EscapeSqlText(t4) + "'";
            }
            else if (findhql2 == "4")
            {
                findhql = " Where PinRecId='" + EscapeSqlText(t2.ToString()) + "' and PinShow=1 and PinScore=1 and PinDate>='" + EscapeSqlText(t3) + "' and PinDate<='" + EscapeSqlText(t4) + "'";
            }

            return findhql.ToString();
        }

        /// <summary>
        /// Builds the record filter for student t7. Each active filter is appended as " And ...",
        /// and the first " And" is cut off at the end. t1 and t3 use "00" to mean no filter, while
        /// t2 and t4 use an empty value. RecStuId is always added, so the result always begins with
        /// " Where".
        /// </summary>
        public static String GetSqlString_N25_Student_Rec_Stu(String t1, String t2, String t3, String t4, String t5, String t6, String t7)
        {
            DateTime z;
            String findhql = "";
            String findhql2 = "";
            String Time = "";
            FastPaging ns = new FastPaging();

            //学期
            findhql2 = ns.CleanSQL(t1);
            if (findhql2 != "00")
            {
                findhql = findhql + " And  RecTerId='" + findhql2.ToString() + "'";
            }
            //类别
            findhql2 = ns.CleanSQL(t2);
            // The cleaned value, not the raw argument, is spliced in; an empty value skips the
            // type filter.
            if (findhql2 != "")
            {
                findhql = findhql + " And  Rectype='" + findhql2.ToString() + "'";
            }
            //审核
            findhql2 = ns.CleanSQL(t3);
            if (findhql2 != "00")
            {
                findhql = findhql + " And  RecCheck='" + findhql2.ToString() + "'";
            }
            //标题类别
            findhql2 = ns.CleanSQL(t4);
            if (findhql2 != "")
            {
                findhql = findhql + " And  RecTitle='" + findhql2.ToString() + "'";
            }

            //记录日期
            findhql2 = ns.CleanSQL(t5);
            Time = ns.CleanSQL(t6);
            // With only a start date (t5) or only an end date (t6), RecDate must equal that value.
            // With both, RecDate must fall in the inclusive range. A value that DateTime.TryParse
            // rejects drops the whole date condition instead of failing.
            if (findhql2 != "" && Time == "")
            {
                if (DateTime.TryParse(findhql2, out z))
                {
                    findhql = findhql + " And RecDate= '" + findhql2.ToString() + "' ";
                }
            }
            else if (findhql2 == "" && Time != "")
            {
                if (DateTime.TryParse(Time, out z))
                {
                    findhql = findhql + " And RecDate= '" + Time.ToString() + "' ";
                }
            }
            else if (findhql2 != "" && Time != "")
            {
                if (DateTime.TryParse(findhql2, out z) && DateTime.TryParse(Time, out z))
                {
                    findhql = findhql + " And RecDate>= '" + findhql2.ToString() + "' and RecDate<='" + Time.ToString() + "'";
                }
            }

            if (findhql != "")
            {
                // Substring(4) removes the four characters " And" at the start of the first
                // fragment. For example, " And  RecTerId='7'" becomes " Where  RecTerId='7' and
                // RecStuId=...". Every fragment must start with " And" for this cut to land
                // correctly.
                findhql = " Where" + findhql.Substring(4) + " and RecStuId='" + EscapeSqlText(t7) + "'";
            }
            else
            {
                findhql = " Where RecStuId='" + EscapeSqlText(t7) + "'";
            }

            return findhql.ToString();
        }

        /// <summary>
        /// Builds a rating filter from term t1 ("00" means any), PinManId t2, title t3 and the date
        /// pair t4/t5. When no filter applies it returns an empty string rather than a bare "
        /// Where".
        /// </summary>
        public static String GetSqlString_N25_Student_Pinjia(String t1, String t2, String t3, String t4, String t5)
        {
            DateTime z;
            String findhql = "";
            String findhql2 = "";
            String Time = "";
            FastPaging ns = new FastPaging();

            //学期
            findhql2 = ns.CleanSQL(t1);
            if (findhql2 != "00")
            {
                findhql = findhql + " And  RecTerId='" + findhql2.ToString() + "'";
            }
            //班主任类别
            findhql2 = ns.CleanSQL(t2);
            if (findhql2 != "")
            {
                findhql = findhql + " And  PinManId='" + findhql2.ToString() + "'";
            }
            //标题类别
            findhql2 = ns.CleanSQL(t3);
            if (findhql2 != "")
            {
                findhql = findhql + " And  RecTitle='" + findhql2.ToString() + "'";
            }

            //记录日期
            findhql2 = ns.CleanSQL(t4);
            Time = ns.CleanSQL(t5);

            // The single-day cases compare convert(varchar(10),PinDate,120), which is the
            // yyyy-mm-dd part, so any time within that day matches. Differing start and end values
            // are instead compared with PinDate itself.
            if (findhql2 != "" && Time == "")
            {
                if (DateTime.TryParse(findhql2, out z))
                {
                    findhql = findhql + " And convert(varchar(10),PinDate,120)= '" + findhql2.ToString() + "' ";
                }
            }
            else if (findhql2 == "" && Time != "")
            {
                if (DateTime.TryParse(Time, out z))
                {
                    findhql = findhql + " And convert(varchar(10),PinDate,120)= '" + Time.ToString() + "' ";
                }
            }
            else if (findhql2 != "" && Time != "")
            {
                // When start and end are the same text, the day-equality form is used, and here it
                // is added without the TryParse check the other branches make.
                if (findhql2 != Time)
                {
                    if (DateTime.TryParse(findhql2, out z) && DateTime.TryParse(Time, out z))
                    {
                        findhql = findhql + " And PinDate>= '" + findhql2.ToString() + "' and PinDate<='" + Time.ToString() + "'";
                    }
                }
                else
                {
                    findhql = findhql + " And convert(varchar(10),PinDate,120)='" + findhql2.ToString() + "'";
                }
            }


            if (findhql != "")
            {
                findhql = " Where" + findhql.Substring(4);
            }

            return findhql.ToString();
        }



        /// <summary>
        /// Builds a rating filter from term t1 and grade t2 ("00" means any), class t3, the date
        /// pair t4/t5 and PinRecId t6 (empty means any). It returns an empty string when nothing
        /// applies. Dates follow GetSqlString_N25_Student_Pinjia, except that equal start and end
        /// values are also checked with TryParse.
        /// </summary>
        public static String GetSqlString_n25_pingfen_managg(String t1, String t2, String t3, String t4, String t5, String t6)
        {
            DateTime z;
            String findhql = "";
            String findhql2 = "";
            String Time = "";

            FastPaging ns = new FastPaging();

            //学期
            findhql2 = ns.CleanSQL(t1);
            // "00" means all terms; any other cleaned text becomes a TerId match.
            if (findhql2 != "00")
            {
                findhql = findhql + " And  TerId='" + findhql2.ToString() + "'";
            }
            //年级
            findhql2 = ns.CleanSQL(t2);
            if (findhql2 != "00")
            {
                findhql = findhql + " And  GraId='" + findhql2.ToString() + "'";
            }
            //班级类别
            findhql2 = ns.CleanSQL(t3);
            if (findhql2 != "")
            {
                findhql = findhql + " And  ClaId='" + findhql2.ToString() + "'";
            }

            //记录日期
            findhql2 = ns.CleanSQL(t4);
            Time = ns.CleanSQL(t5);

            if (findhql2 != "" && Time == "")
            {
                if (DateTime.TryParse(findhql2, out z))
                {
                    findhql = findhql + " And convert(varchar(10),PinDate,120)= '" + findhql2.ToString() + "' ";
                }
            }
            else if (findhql2 == "" && Time != "")
            {
                if (DateTime.TryParse(Time, out z))
                {
                    findhql = findhql + " And convert(varchar(10),PinDate,120)= '" + Time.ToString() + "' ";
                }
            }
            else if (findhql2 != "" && Time != "")
            {
                if (findhql2 != Time)
                {
                    if (DateTime.TryParse(findhql2, out z) && DateTime.TryParse(Time, out z))
                    {
                        findhql = findhql + " And PinDate>= '" + findhql2.ToString() + "' and PinDate<='" + Time.ToString() + "'";
                    }
                }
                else
                {
                    if (DateTime.TryParse(findhql2, out z) && DateTime.TryParse(Time, out z))
                    {
                        findhql = findhql + " And convert(varchar(10),PinDate,120)= '" + findhql2.ToString() + "' ";
                    }
                }
            }

            //评语
            findhql2 = ns.CleanSQL(t6);
            if (findhql2 != "")
            {
                findhql = findhql + " And  PinRecId='" + findhql2.ToString() + "'";
            }
            // With two filters, " And  TerId='3' And  GraId='2'" becomes " Where  TerId='3' And
            // GraId='2'".
            if (findhql != "")
            {
                findhql = " Where" + findhql.Substring(4);
            }

            return findhql.ToString();
        }


        /// <summary>
        /// Applies the same filters as GetSqlString_n25_pingfen_managg, then always restricts the
        /// result to the classes that N25_Teachar_Renke links to renketea through RenKeTeaId, so
        /// the result is never empty.
        /// </summary>
        public static String GetSqlString_n25_pingfen_managg_renketea(String t1, String t2, String t3, String t4, String t5, String t6, String renketea)
        {

            DateTime z;
            String findhql = "";
            String findhql2 = "";
            String Time = "";

            FastPaging ns = new FastPaging();

            //学期
            findhql2 = ns.CleanSQL(t1);
            if (findhql2 != "00")
            {
                findhql = findhql + " And  TerId='" + findhql2.ToString() + "'";
            }
            //年级
            findhql2 = ns.CleanSQL(t2);
            if (findhql2 != "00")
            {
                findhql = findhql + " And  GraId='" + findhql2.ToString() + "'";
            }
            //班级类别
            findhql2 = ns.CleanSQL(t3);
            if (findhql2 != "")
            {
                findhql = findhql + " And  ClaId='" + findhql2.ToString() + "'";
            }

            //记录日期
            findhql2 = ns.CleanSQL(t4);
            Time = ns.CleanSQL(t5);

            if (findhql2 != "" && Time == "")
            {
                if (DateTime.TryParse(findhql2, out z))
                {
                    findhql = findhql + " And convert(varchar(10),PinDate,120)= '" + findhql2.ToString() + "' ";
                }
            }
            else if (findhql2 == "" && Time != "")
            {
                if (DateTime.TryParse(Time, out z))
                {
                    findhql = findhql + " And convert(varchar(10),PinDate,120)= '" + Time.ToString() + "' ";
                }
            }
            else if (findhql2 != "" && Time != "")
            {
                if (findhql2 != Time)
                {
                    if (DateTime.TryParse(findhql2, out z) && DateTime.TryParse(Time, out z))
                    {
                        findhql = findhql + " And PinDate>= '" + findhql2.ToString() + "' and PinDate<='" + Time.ToString() + "'";
                    }
                }
                else
                {
                    if (DateTime.TryParse(findhql2, out z) && DateTime.TryParse(Time, out z))
                    {
                        findhql = findhql + " And convert(varchar(10),PinDate,120)= '" + findhql2.ToString() + "' ";
                    }
                }
            }

            //评语
            findhql2 = ns.CleanSQL(t6);
            if (findhql2 != "")
            {
                findhql = findhql + " And  PinRecId='" + findhql2.ToString() + "'";
            }
            // When no other filter applies, the class restriction alone forms the clause, so the
            // renketea limit is present in every case.
            if (findhql != "")
            {
                // The subquery gets a RenKeTerId condition only when the cleaned t1 is not "00".
                // That condition uses the EscapeSqlText form of the raw t1, while the outer TerId
                // uses the CleanSQL form. For example, t1 "00" with renketea "T1" leaves only
                // RenKeTeaId='T1' in the subquery.
                findhql = " Where" + findhql.Substring(4) + " and ClaId in (select  distinct RenKeClaId from N25_Teachar_Renke left join  N25_Basic_Class on ClaId=RenKeClaId left join N25_Basic_Grade on GraId=ClaGraId  where RenKeTeaId='" + EscapeSqlText(renketea) + "'" + (ns.CleanSQL(t1) == "00" ? "" : " and RenKeTerId='" + EscapeSqlText(t1) + "'") + ")  ";
            }
            else
            {
                findhql = " Where  ClaId in (select  distinct RenKeClaId from N25_Teachar_Renke left join  N25_Basic_Class on ClaId=RenKeClaId left join N25_Basic_Grade on GraId=ClaGraId  where RenKeTeaId='" + EscapeSqlText(renketea) + "'" + (ns.CleanSQL(t1) == "00" ? "" : " and RenKeTerId='" + EscapeSqlText(t1) + "'") + ")";
            }

            return findhql.ToString();
        }


        /// <summary>
        /// Works like the renketea variant, but classes are matched by RenKeMainTeaId against
        /// maintea.
        /// </summary>
        public static String GetSqlString_n25_pingfen_managg_Maintea(String t1, String t2, String t3, String t4, String t5, String t6, String maintea)
        {

            DateTime z;
            String findhql = "";
            String findhql2 = "";
            String Time = "";

            FastPaging ns = new FastPaging();

            //学期
            findhql2 = ns.CleanSQL(t1);
            if (findhql2 != "00")
            {
                findhql = findhql + " And  TerId='" + findhql2.ToString() + "'";
            }
            //年级
            findhql2 = ns.CleanSQL(t2);
            if (findhql2 != "00")
            {
                findhql = findhql + " And  GraId='" + findhql2.ToString() + "'";
            }
            //班级类别
            findhql2 = ns.CleanSQL(t3);
            if (findhql2 != "")
            {
                findhql = findhql + " And  ClaId='" + findhql2.ToString() + "'";
            }

            //记录日期
            findhql2 = ns.CleanSQL(t4);
            Time = ns.CleanSQL(t5);

            if (findhql2 != "" && Time == "")
            {
                if (DateTime.TryParse(findhql2, out z))
                {
                    findhql = findhql + " And convert(varchar(10),PinDate,120)= '" + findhql2.ToString() + "' ";
                }
            }
            else if (findhql2 == "" && Time != "")
            {
                if (DateTime.TryParse(Time, out z))
                {
                    findhql = findhql + " And convert(varchar(10),PinDate,120)= '" + Time.ToString() + "' ";
                }
            }
            else if (findhql2 != "" && Time != "")
            {
                if (findhql2 != Time)
                {
                    if (DateTime.TryParse(findhql2, out z) && DateTime.TryParse(Time, out z))
                    {
                        findhql = findhql + " And PinDate>= '" + findhql2.ToString() + "' and PinDate<='" + Time.ToString() + "'";
                    }
                }
                else
                {
                    if (DateTime.TryParse(findhql2, out z) && DateTime.TryParse(Time, out z))
                    {
                        findhql = findhql + " And convert(varchar(10),PinDate,120)= '" + findhql2.ToString() + "' ";
                    }
                }
            }

            //评语
            findhql2 = ns.CleanSQL(t6);
            if (findhql2 != "")
            {
                findhql = findhql + " And  PinRecId='" + findhql2.ToString() + "'";
            }
            // As in the other teacher-limited builders, the remaining filters come first and the
            // class subquery is appended after them.
            if (findhql != "")
            {
                findhql = " Where" + findhql.Substring(4) + " and ClaId in (select  distinct RenKeClaId  from N25_Teachar_Renke left join  N25_Basic_Class on ClaId=RenKeClaId left join N25_Basic_Grade on GraId=ClaGraId  where RenKeMainTeaId='" + EscapeSqlText(maintea) + "'" + (ns.CleanSQL(t1) == "00" ? "" : " and RenKeTerId='" + EscapeSqlText(t1) + "'") + ")";
            }
            else
            {
                findhql = " Where   ClaId in (select  distinct RenKeClaId  from N25_Teachar_Renke left join  N25_Basic_Class on ClaId=RenKeClaId left join N25_Basic_Grade on GraId=ClaGraId  where RenKeMainTeaId='" + EscapeSqlText(maintea) + "'" + (ns.CleanSQL(t1) == "00" ? "" : " and RenKeTerId='" + EscapeSqlText(t1) + "'") + ")";
            }

            return findhql.ToString();
        }

        /// <summary>
        /// Applies the same term, grade and class filters as GetSqlString_n25_pingfen_managg, but
        /// to record fields. Dates compare RecDate by equality or inclusive range, as in
        /// GetSqlString_N25_Student_Rec_Stu, and t6 filters RecId rather than PinRecId. It returns
        /// an empty string when nothing applies.
        /// </summary>
        public static String GetSqlString_N25_PinFen_2(String t1, String t2, String t3, String t4, String t5, String t6)
        {
            DateTime z;
            String findhql = "";
            String findhql2 = "";
            String Time = "";

            FastPaging ns = new FastPaging();

            //学期
            findhql2 = ns.CleanSQL(t1);
            if (findhql2 != "00")
            {
                findhql = findhql + " And  TerId='" + findhql2.ToString() + "'";
            }
            //年级
            findhql2 = ns.CleanSQL(t2);
            if (findhql2 != "00")
            {
                findhql = findhql + " And  GraId='" + findhql2.ToString() + "'";
            }
            //班级类别
            findhql2 = ns.CleanSQL(t3);
            if (findhql2 != "")
            {
                findhql = findhql + " And  ClaId='" + findhql2.ToString() + "'";
            }

            //记录日期
            findhql2 = ns.CleanSQL(t4);
            Time = ns.CleanSQL(t5);

            // Here a lone start or end date must equal RecDate exactly, unlike the day-level
            // convert() comparison used for PinDate in the rating builders.
            if (findhql2 != "" && Time == "")
            {
                if (DateTime.TryParse(findhql2, out z))
                {
                    findhql = findhql + " And RecDate= '" + findhql2.ToString() + "' ";
                }
            }
            else if (findhql2 == "" && Time != "")
            {
                if (DateTime.TryParse(Time, out z))
                {
                    findhql = findhql + " And RecDate= '" + Time.ToString() + "' ";
                }
            }
            else if (findhql2 != "" && Time != "")
            {
                if (DateTime.TryParse(findhql2, out z) && DateTime.TryParse(Time, out z))
                {
                    findhql = findhql + " And RecDate>= '" + findhql2.ToString() + "' and RecDate<='" + Time.ToString() + "'";
                }
            }

            //评语
            findhql2 = ns.CleanSQL(t6);
            if (findhql2 != "")
            {
                findhql = findhql + " And  RecId='" + findhql2.ToString() + "'";
            }
            if (findhql != "")
            {
                findhql = " Where" + findhql.Substring(4);
            }

            return findhql.ToString();
        }

        /// <summary>
        /// Produces GetSqlString_N25_PinFen_2 plus the RenKeMainTeaId class restriction, which is
        /// always added, so the result always begins with " Where".
        /// </summary>
        public static String GetSqlString_N25_PinFen_2_maintea(String t1, String t2, String t3, String t4, String t5, String t6, String maintea)
        {
            DateTime z;
            String findhql = "";
            String findhql2 = "";
            String Time = "";

            FastPaging ns = new FastPaging();

            //学期
            findhql2 = ns.CleanSQL(t1);
            if (findhql2 != "00")
            {
                findhql = findhql + " And  TerId='" + findhql2.ToString() + "'";
            }
            //年级
            findhql2 = ns.CleanSQL(t2);
            if (findhql2 != "00")
            {
                findhql = findhql + " And  GraId='" + findhql2.ToString() + "'";
            }
            //班级类别
            findhql2 = ns.CleanSQL(t3);
            if (findhql2 != "")
            {
                findhql = findhql + " And  ClaId='" + findhql2.ToString() + "'";
            }

            //记录日期
            findhql2 = ns.CleanSQL(t4);
            Time = ns.CleanSQL(t5);

            if (findhql2 != "" && Time == "")
            {
                if (DateTime.TryParse(findhql2, out z))
                {
                    findhql = findhql + " And RecDate= '" + findhql2.ToString() + "' ";
                }
            }
            else if (findhql2 == "" && Time != "")
            {
                if (DateTime.TryParse(Time, out z))
                {
                    findhql = findhql + " And RecDate= '" + Time.ToString() + "' ";
                }
            }
            else if (findhql2 != "" && Time != "")
            {
                if (DateTime.TryParse(findhql2, out z) && DateTime.TryParse(Time, out z))
                {
                    findhql = findhql + " And RecDate>= '" + findhql2.ToString() + "' and RecDate<='" + Time.ToString() + "'";
                }
            }

            //评语
            findhql2 = ns.CleanSQL(t6);
            if (findhql2 != "")
            {
                findhql = findhql + " And  RecId='" + findhql2.ToString() + "'";
            }
            // The term condition inside the subquery follows the same "00" rule as the outer TerId
            // filter.
            if (findhql != "")
            {
                findhql = " Where" + findhql.Substring(4) + " and ClaId in (select  distinct RenKeClaId  from N25_Teachar_Renke left join  N25_Basic_Class on ClaId=RenKeClaId left join N25_Basic_Grade on GraId=ClaGraId  where RenKeMainTeaId='" + EscapeSqlText(maintea) + "'" + (ns.CleanSQL(t1) == "00" ? "" : " and RenKeTerId='" + EscapeSqlText(t1) + "'") + ")";
            }
            else
            {
                findhql = " Where   ClaId in (select  distinct RenKeClaId  from N25_Teachar_Renke left join  N25_Basic_Class on ClaId=RenKeClaId left join N25_Basic_Grade on GraId=ClaGraId  where RenKeMainTeaId='" + EscapeSqlText(maintea) + "'" + (ns.CleanSQL(t1) == "00" ? "" : " and RenKeTerId='" + EscapeSqlText(t1) + "'") + ")";
            }

            return findhql.ToString();
        }

    }
}
