/*
 * Builds the home-page fragments for the current term from rows read through db.DataTable. The two
 * flash methods walk recent student records that have an attachment or an editor image, and join
 * image paths, detail links and captions into pipe-separated lists returned as query-string-style
 * text. The other methods render HTML tables or lists of rated records, announcements and ranked
 * students. Term-scoped queries filter on the value from GetTerId, and the ranking queries insert
 * a where clause built by GetSqlString_n25_pingfen_managg or GetSqlString_N25_PinFen_2 before
 * grouping per student. Each method runs its own query, and the only shared member used is db.
 */
using System;
using System.Data;
using System.Text;
using NetServ.Net.Json;
using System.Web;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace SqlDBOperate
{
    public partial class N25_School
    {
        //展示图片
        public string flash(int listcount, int pic_count)
        {
            // Stays empty and is returned as is when the query finds no rows, so callers get ""
            // rather than a string with empty keys.
            string my_flash = "";
            // Takes the newest listcount records of the term, highest RecId first, that have a
            // Recfile value or an editor image. The term value has its single quotes doubled so it
            // stays inside its literal. The inner joins drop any record that lacks a matching
            // change, term, year, class, grade or student row.
            DataTable dt1 = db.DataTable("select  top " + listcount + " *,GraName+ClaName as banji from N25_Student_Rec  inner join N25_Student_Change on ChaStuId=RecStuId inner join N25_Basic_Term on TerId=RecTerId inner join N25_Basic_Year on YeaId=TerYeaId inner join N25_Basic_Class on ClaId=ChaClaId inner join N25_Basic_Grade on  GraId=ClaGraId inner join N25_Student_Basic on StuId=RecStuId where RecTerId='" + GetTerId().Replace("'", "''") + "' and (Recfile!=''or RecFCKImage!='')   order by RecId DESC  ");
            if (dt1.Rows.Count > 0)
            {
                // The three PID_ lists grow in step. Each accepted image adds one path, one link
                // and one caption, each ended by "|", so position n in every list describes the
                // same picture.
                string configPID1234 = "";
                string PID_Image1234 = "";
                string PID_Link1234 = "";
                string PID_Text1234 = "";
                configPID1234 = "3|0xffffff|0x0099ff|50|0xffffff|0x0099ff|0x000000";//对照片进行配置
                // Counts every image found, including ones past the limit. Entries are appended
                // only while the count is below pic_count, so pic_count 3 keeps the first three
                // images in row order.
                int imgCount = 0;//图片个数
                for (int z = 0; z < dt1.Rows.Count; z++)
                {
                    #region 附件
                    if (dt1.Rows[z]["Recfile"].ToString() != "")
                    {
                        string filename1 = "";
                        string ExtText = string.Empty;
                        string FileExt = string.Empty;
                        // Len is the number of colons in Recfile, capped at 1, so only the first
                        // colon-terminated name is examined. For example, "a.jpg:b.png:" gives 2
                        // and then 1, while "a.jpg" with no colon gives 0 and is skipped.
                        int Len = dt1.Rows[z]["Recfile"].ToString().Split(':').Length - 1;
                        if (Len > 1)
                        {
                            Len = 1;
                        }

                        for (int i = 0; i < Len; i++)                         //多附件判断
                        {
                            // The name is URL-encoded before its extension is taken. An empty name
                            // leaves FileExt empty, so the switch falls to default.
                            filename1 = HttpUtility.UrlEncode(dt1.Rows[z]["Recfile"].ToString().Split(':')[i].ToString());
                            if (filename1 != "")
                            {
                                // Takes the text after the last dot and lower-cases it, so
                                // "Photo.JPG" yields "jpg". A name without a dot yields the whole
                                // name.
                                FileExt = filename1.Substring(filename1.LastIndexOf('.') + 1).ToLower();

                            }
                            else
                            {
                                FileExt = "";
                            }

                            ExtText = "JPEG,TIFF,RAW,BMP,GIF,PNG,jpg,gif,bmp,jpeg";
                            if (ExtText.IndexOf("isExt") >= -1)
                            {
                                switch (FileExt) //文件类型判断
                                {
                                    case "JPEG":
                                    case "TIFF":
                                    case "RAW":
                                    case "BMP":
                                    case "GIF":
                                    case "PNG":
                                    case "jpg":
                                    case "gif":
                                    case "bmp":
                                    case "jpeg":
                                    case "png":
                                    case "tiff":
                                    case "raw":
                                        // Images past pic_count are still counted but not added,
                                        // so later rows cannot push the lists beyond the limit.
                                        if (imgCount < pic_count)
                                        {
                                            // Attachment paths are prefixed with "upload/" and
                                            // URL-encoded. The link points at the record detail
                                            // page by RecId. The caption is the class name with
                                            // "年级" removed, the student name and the record title,
                                            // separated by spaces.
                                            PID_Image1234 = PID_Image1234 + "upload/" + HttpUtility.UrlEncode(dt1.Rows[z]["Recfile"].ToString().Split(':')[i].ToString()) + "|";
                                            PID_Link1234 = PID_Link1234 + "Tea_N25_Student_Rec_Detail.aspx?id=" + dt1.Rows[z]["RecId"].ToString() + "|";
                                            PID_Text1234 = PID_Text1234 + dt1.Rows[z]["banji"].ToString().Replace("年级", "") + " " + dt1.Rows[z]["StuName"].ToString() + " " + dt1.Rows[z]["RecTitle"].ToString() + "|";
                                        }
                                        imgCount++;
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                    #endregion

                    #region firetext获取附件
                    // Editor images are read from the same colon-terminated layout and also capped
                    // at the first entry, but their extension is not checked.
                    if (dt1.Rows[z]["RecFCKImage"].ToString() != "")
                    {
                        int Len = dt1.Rows[z]["RecFCKImage"].ToString().Split(':').Length - 1;
                        if (Len > 1)
                        {
                            Len = 1;
                        }

                        for (int i = 0; i < Len; i++)                         //多附件判断
                        {
                            if (imgCount < pic_count)
                            {
                                // Unlike attachments, the editor image value is used as stored,
                                // without the "upload/" prefix or URL encoding.
                                PID_Image1234 = PID_Image1234 + "" + dt1.Rows[z]["RecFCKImage"].ToString().Split(':')[i].ToString() + "|";
                                PID_Link1234 = PID_Link1234 + "Tea_N25_Student_Rec_Detail.aspx?id=" + dt1.Rows[z]["RecId"].ToString() + "|";
                                PID_Text1234 = PID_Text1234 + dt1.Rows[z]["banji"].ToString().Replace("年级", "") + " " + dt1.Rows[z]["StuName"].ToString() + " " + dt1.Rows[z]["RecTitle"].ToString() + "|";
                            }
                            // Shares the counter with the attachment branch, so a record's
                            // attachment and its editor image both count toward pic_count.
                            imgCount++;
                        }
                    }
                    #endregion
                }
                my_flash += "config=" + configPID1234.Substring(0, configPID1234.Length - 1);
                // Each list drops its trailing "|", and Math.Max keeps Substring from getting a
                // negative length when nothing was added. For example, "a.jpg|b.jpg|" becomes
                // "a.jpg|b.jpg" and "" stays "".
                my_flash += "&bcastr_flie=" + PID_Image1234.Substring(0, Math.Max(0, PID_Image1234.Length - 1));
                my_flash += "&bcastr_link=" + PID_Link1234.Substring(0, Math.Max(0, PID_Link1234.Length - 1));
                // The result has the shape
                // config=...&bcastr_flie=...&bcastr_link=...&bcastr_title=..., with the three
                // lists aligned entry for entry.
                my_flash += "&bcastr_title=" + PID_Text1234.Substring(0, Math.Max(0, PID_Text1234.Length - 1)) + "";
            }
            return my_flash;
        }
        //展示图片   /非json   
        public string flash1(int listcount, int pic_count)
        {
            // Uses the same selection and limit as flash, but emits different output keys and no
            // config part. Changes to image selection have to be made in both methods to keep
            // their output matching.
            string my_flash = "";
            DataTable dt1 = db.DataTable("select  top " + listcount + " *,GraName+ClaName as banji from N25_Student_Rec  inner join N25_Student_Change on ChaStuId=RecStuId inner join N25_Basic_Term on TerId=RecTerId inner join N25_Basic_Year on YeaId=TerYeaId inner join N25_Basic_Class on ClaId=ChaClaId inner join N25_Basic_Grade on  GraId=ClaGraId inner join N25_Student_Basic on StuId=RecStuId where RecTerId='" + GetTerId().Replace("'", "''") + "' and (Recfile!=''or RecFCKImage!='')   order by RecId DESC  ");
            if (dt1.Rows.Count > 0)
            {
                string PID_Image1234 = "";
                string PID_Link1234 = "";
                string PID_Text1234 = "";
                int imgCount = 0;//图片个数
                for (int z = 0; z < dt1.Rows.Count; z++)
                {
                    #region 附件
                    if (dt1.Rows[z]["Recfile"].ToString() != "")
                    {
                        string filename1 = "";
                        string ExtText = string.Empty;
                        string FileExt = string.Empty;
                        // As in flash, only the first colon-terminated attachment name of each
                        // record is considered.
                        int Len = dt1.Rows[z]["Recfile"].ToString().Split(':').Length - 1;
                        if (Len > 1)
                        {
                            Len = 1;
                        }

                        for (int i = 0; i < Len; i++)                         //多附件判断
                        {
                            filename1 = HttpUtility.UrlEncode(dt1.Rows[z]["Recfile"].ToString().Split(':')[i].ToString());
                            if (filename1 != "")
                            {
                                FileExt = filename1.Substring(filename1.LastIndexOf('.') + 1).ToLower();

                            }
                            else
                            {
                                FileExt = "";
                            }

                            ExtText = "JPEG,TIFF,RAW,BMP,GIF,PNG,jpg,gif,bmp,jpeg";
                            if (ExtText.IndexOf("isExt") >= -1)
                            {
                                switch (FileExt) //文件类型判断
                                {
                                    case "JPEG":
                                    case "TIFF":
                                    case "RAW":
                                    case "BMP":
                                    case "GIF":
                                    case "PNG":
                                    case "jpg":
                                    case "gif":
                                    case "bmp":
                                    case "jpeg":
                                    case "png":
                                    case "tiff":
                                    case "raw":
                                        // pic_count caps entries across attachments and editor
                                        // images combined, exactly as in flash.
                                        if (imgCount < pic_count)
                                        {
                                            PID_Image1234 = PID_Image1234 + "upload/" + HttpUtility.UrlEncode(dt1.Rows[z]["Recfile"].ToString().Split(':')[i].ToString()) + "|";
                                            PID_Link1234 = PID_Link1234 + "Tea_N25_Student_Rec_Detail.aspx?id=" + dt1.Rows[z]["RecId"].ToString() + "|";
                                            PID_Text1234 = PID_Text1234 + dt1.Rows[z]["banji"].ToString().Replace("年级", "") + " " + dt1.Rows[z]["StuName"].ToString() + " " + dt1.Rows[z]["RecTitle"].ToString() + "|";
                                        }
                                        imgCount++;
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                    #endregion

                    #region firetext获取附件
                    if (dt1.Rows[z]["RecFCKImage"].ToString() != "")
                    {
                        int Len = dt1.Rows[z]["RecFCKImage"].ToString().Split(':').Length - 1;
                        if (Len > 1)
                        {
                            Len = 1;
                        }

                        for (int i = 0; i < Len; i++)                         //多附件判断
                        {
                            if (imgCount < pic_count)
                            {
                                // Editor image values go out without a prefix or encoding, while
                                // attachments get "upload/" and URL encoding.
                                PID_Image1234 = PID_Image1234 + "" + dt1.Rows[z]["RecFCKImage"].ToString().Split(':')[i].ToString() + "|";
                                PID_Link1234 = PID_Link1234 + "Tea_N25_Student_Rec_Detail.aspx?id=" + dt1.Rows[z]["RecId"].ToString() + "|";
                                PID_Text1234 = PID_Text1234 + dt1.Rows[z]["banji"].ToString().Replace("年级", "") + " " + dt1.Rows[z]["StuName"].ToString() + " " + dt1.Rows[z]["RecTitle"].ToString() + "|";
                            }
                            imgCount++;
                        }
                    }
                    #endregion
                }
                // The output is pics=...&links=...&texts=..., with each list stripped of its final
                // "|". A list is empty when no image qualified.
                my_flash += "pics=" + PID_Image1234.Substring(0, Math.Max(0, PID_Image1234.Length - 1));
                my_flash += "&links=" + PID_Link1234.Substring(0, Math.Max(0, PID_Link1234.Length - 1));
                my_flash += "&texts=" + PID_Text1234.Substring(0, Math.Max(0, PID_Text1234.Length - 1)) + "";
            }
            return my_flash;
        }
        //班级动态   /非json   school/index
        public string news_list(int listcount)
        {
            StringBuilder filelist = new StringBuilder();
            // Starts from N25_Student_Pin rows, newest PinDate first, joined back to their
            // records. A record with several ratings can therefore appear once per rating within
            // the listcount limit.
            DataTable ds = db.DataTable("select  top " + listcount + " *,GraName+ClaName as banji from N25_Student_Pin  inner join N25_Student_Rec on RecId=PinRecId inner join N25_Student_Change on ChaStuId=RecStuId inner join N25_Basic_Term on TerId=RecTerId inner join N25_Basic_Year on YeaId=TerYeaId inner join N25_Basic_Class on ClaId=ChaClaId inner join N25_Basic_Grade on  GraId=ClaGraId inner join N25_Student_Basic on StuId=RecStuId where RecTerId='" + GetTerId().Replace("'", "''") + "' order by PinDate DESC  ");
            if (ds.Rows.Count > 0)
            {
                Int64 i2 = 0;
                for (int p = 0; p < ds.Rows.Count; p++)
                {
                    // i2 is the 1-based position printed before each entry.
                    i2 = p + 1;
                    filelist.Append("<table border='0' cellpadding='0' cellspacing='0'  ><tr><td  align='center'  width='20px' >" + i2 + ".</td>");
                    // The class name and student name are HTML-encoded. The asp:Label markup is
                    // written as literal text into the returned string.
                    filelist.Append(" <td align='center' width='50px' ><asp:Label ID='Label2' runat='server'  Text='' class='a09'>" + HttpUtility.HtmlEncode(ds.Rows[p]["banji"].ToString().Replace("年级", "")) + "</asp:Label></td><td align='center' width='50px' >&nbsp;" + HttpUtility.HtmlEncode(ds.Rows[p]["StuName"].ToString()) + "</td>");
                    // The record id goes into both the detail link and the Click_UpDate call in
                    // the onclick handler.
                    filelist.Append("<td align='center'  >&nbsp;<a href='Tea_N25_Student_Rec_Detail.aspx?id=" + ds.Rows[p]["RecId"].ToString() + "' onclick='Click_UpDate(" + ds.Rows[p]["RecId"].ToString() + ")' Target='_blank' class='a09'>" + HttpUtility.HtmlEncode(ds.Rows[p]["RecTitle"].ToString()) + "</a></td></tr></table>");
                }
            }
            // When no rows matched, the builder is still empty and a single-cell 无数据 table is
            // returned instead.
            if (filelist.ToString() == "")
            {
                return "<table border='0' cellpadding='0' cellspacing='0'  ><tr><td>无数据</td></tr></table>";
            }
            else
            {
                return filelist.ToString();
            }

        }
        //公告列表
        public string Get_Announcement(int listcount)
        {
            StringBuilder filelist = new StringBuilder();
            // This query is not term-filtered. It takes the newest listcount announcements by
            // G_Date, with G_sort descending breaking ties.
            DataTable ds = db.DataTable("select  top " + listcount + " * from N25_Basic_Announcement     order by G_Date DESC,G_sort DESC  ");
            if (ds.Rows.Count > 0)
            {
                filelist.Append("<ul>");
                int i2 = 0;
                for (int i = 0; i < ds.Rows.Count; i++)
                {
                    i2++;
                    // Each item links to the detail page by Gid and shows a 1-based number and the
                    // HTML-encoded G_title.
                    filelist.Append("<li><a class='a06' href='Announcement_detail.aspx?id=" + ds.Rows[i]["Gid"].ToString() + "' target='_blank'> " + i2 + ". " + HttpUtility.HtmlEncode(ds.Rows[i]["G_title"].ToString()) + "</a></li>");
                }
                filelist.Append("</ul>");
                // After the list closes, the hidden input hide carries the number of items
                // written, for example 5 for five announcements.
                filelist.Append("<input type='hidden' id='hide' value='" + i2 + "'/>");
            }
            // With no rows nothing is appended, so an empty string is returned rather than a 无数据
            // table.
            return filelist.ToString();
        }
        //滚动公告
        public string  Get_Announcement1(int listcount,System.Web.HttpContext context)
        {
            StringBuilder DTString = new StringBuilder();
            // Uses the same selection and ordering as Get_Announcement.
            DataTable dt = db.DataTable("select  top " + listcount + " * from N25_Basic_Announcement     order by G_Date DESC,G_sort DESC  ");
            if (dt.Rows.Count > 0)
            {
                // All announcements go inside one marquee element that scrolls upward, stopping on
                // mouseover and starting again on mouseout.
                DTString.Append("<marquee id='scrollarea' direction='up' height='200px' onmouseout='this.start();' onmouseover='this.stop();'scrollamount='2' scrolldelay='100' width='290px'>");
                int i2 = 0;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    i2++;
                    DTString.Append("<table border='0' cellpadding='0' cellspacing='0' height='100%' width='290px'><tr><td valign='top'>");
                    // The link text is G_text passed through context.Server.HtmlDecode, where
                    // Get_Announcement uses the title instead.
                    DTString.Append("<a class='a10' href='Announcement_detail.aspx?id=" + dt.Rows[i]["Gid"].ToString() + "' target='_blank'>" + context.Server.HtmlDecode(dt.Rows[i]["G_text"].ToString()) + "</a>");

                    DTString.Append("</td></tr></table>");
                }
                DTString.Append("</marquee>");
            }
            // Returns an empty string when no announcements exist.
            return DTString.ToString();
        }
        //班级动态   /非json   school/index
        public string news_list_doc(int listcount)
        {
            StringBuilder filelist = new StringBuilder();
            // Lists the term's newest records by RecId, reading N25_Student_Rec directly instead
            // of going through the rating table as news_list does.
            DataTable ds = db.DataTable("select  top " + listcount + " *,GraName+ClaName as banji from N25_Student_Rec  inner join N25_Student_Change on ChaStuId=RecStuId inner join N25_Basic_Term on TerId=RecTerId inner join N25_Basic_Year on YeaId=TerYeaId inner join N25_Basic_Class on ClaId=ChaClaId inner join N25_Basic_Grade on  GraId=ClaGraId inner join N25_Student_Basic on StuId=RecStuId where RecTerId='" + GetTerId().Replace("'", "''") + "' order by RecId DESC  ");
            if (ds.Rows.Count > 0)
            {
                Int64 i2 = 0;
                for (int p = 0; p < ds.Rows.Count; p++)
                {
                    i2 = p + 1;
                    // The whole line (number, class, name and title) sits inside one link to the
                    // record detail page, which also calls Click_UpDate with the record id.
                    filelist.Append("<table border='0' cellpadding='0' cellspacing='0'  ><tr><td  align='left'  width='396px' ><a href='Tea_N25_Student_Rec_Detail.aspx?id=" + ds.Rows[p]["RecId"].ToString() + "' onclick='Click_UpDate(" + ds.Rows[p]["RecId"].ToString() + ")' Target='_blank' class='a09' >" + i2 + ". ");
                    filelist.Append("&nbsp;&nbsp;" + HttpUtility.HtmlEncode(ds.Rows[p]["banji"].ToString().Replace("年级", "")) + "&nbsp;&nbsp;" + HttpUtility.HtmlEncode(ds.Rows[p]["StuName"].ToString()) + "");
                    // The title is passed through N25_School_pro1.CutString1 with 20 and then
                    // HTML-encoded. A new N25_School_pro1 is created for each row.
                    filelist.Append("&nbsp;&nbsp;" + HttpUtility.HtmlEncode(new N25_School_pro1().CutString1(ds.Rows[p]["RecTitle"].ToString(), 20)) + "</a></td></tr></table>");
                }
            }
            if (filelist.ToString() == "")
            {
                return "<table border='0' cellpadding='0' cellspacing='0'  ><tr><td>无数据</td></tr></table>";
            }
            else
            {
                return filelist.ToString();
            }

        }
        //本学期评价之星   /非json   school/index
        public string list_hot(int listcount)
        {
            StringBuilder filelist = new StringBuilder();
            // The fixed date bounds and "00" are passed with the term id to
            // GetSqlString_n25_pingfen_managg, and its returned text becomes the where clause.
            string daystrt = "1900-01-01";
            string dayend = "2099-12-30";
            string where = "";
            where = GetSqlString_n25_pingfen_managg(GetTerId(), "00", "", daystrt, dayend, "");
            // The where text is placed between the last join and group by, so it must be empty or
            // a complete clause. Rating rows are grouped per student with term and class names: kk
            // sums PinScore, ct counts ratings and Stu_avg is the rounded average as text. For
            // example, ratings of 5, 4 and 3 give kk 12 and ct 3. The top listcount rows by kk are
            // kept.
            string sql = "select  top " + listcount + " " +
                       " sum(PinScore) as kk,count(*) as ct,cast( Round(avg(PinScore),3) as varchar(50) ) as  Stu_avg,(select StuName from  N25_Student_Basic where StuId=RecStuId)as StuName,YeaName+TerName as xueqi,GraName+ClaName as banji,RecStuId from N25_Student_Pin a " +
                       "inner join N25_Student_Rec on RecId=PinRecId inner join N25_Student_Change on ChaStuId=RecStuId inner join N25_Basic_Term on TerId=RecTerId inner join N25_Basic_Year on YeaId=TerYeaId inner join N25_Basic_Class on ClaId=ChaClaId inner join N25_Basic_Grade on  GraId=ClaGraId " + where +
                       "   group by RecStuId,TerName,YeaName,ClaName,GraName " +
                       "  order by kk desc";
            DataTable ds = db.DataTable(sql);
            if (ds.Rows.Count > 0)
            {
                int i2 = 0;
                for (int p = 0; p < ds.Rows.Count; p++)
                {
                    i2 = p + 1;
                    filelist.Append("<table border='0' cellpadding='0' cellspacing='0'  ><tr><td  align='center' width='20px' >" + i2 + ".</td>");
                    filelist.Append(" <td align='center' width='50px' ><asp:Label ID='Label2' runat='server'  Text=''>" + HttpUtility.HtmlEncode(ds.Rows[p]["banji"].ToString().Replace("年级", "")) + "</asp:Label></td><td align='center' width='50px' >&nbsp;<asp:HyperLink ID='HyperLink1' runat='server' >" + HttpUtility.HtmlEncode(ds.Rows[p]["StuName"].ToString()) + "</asp:HyperLink></td>");
                    // Shows each student's total score kk.
                    filelist.Append("<td align='center' >&nbsp;<asp:Literal ID='Literal1' runat='server' >评价总分 （" + ds.Rows[p]["kk"].ToString() + "分）</asp:Literal></td></tr></table>");
                }
            }

            if (filelist.ToString() == "")
            {
                return "<table border='0' cellpadding='0' cellspacing='0'  ><tr><td>无数据</td></tr></table>";
            }
            else
            {
                return filelist.ToString();
            }
        }
        //本学期评价之星   /非json   school/index
        public string list_pin_hot(int listcount)
        {
            StringBuilder filelist = new StringBuilder();
            string daystrt = "1900-01-01";
            string dayend = "2099-12-30";
            string where = "";
            where = GetSqlString_n25_pingfen_managg(GetTerId(), "00", "", daystrt, dayend, "");
            // Runs the same query as list_hot but orders by ct, so students are ranked by how many
            // ratings they received rather than by their total.
            string sql = "select top " + listcount + " " +
                       " sum(PinScore) as kk,count(*) as ct,cast( Round(avg(PinScore),3) as varchar(50) ) as  Stu_avg,(select StuName from  N25_Student_Basic where StuId=RecStuId)as StuName,YeaName+TerName as xueqi,GraName+ClaName as banji,RecStuId from N25_Student_Pin a " +
                       "inner join N25_Student_Rec on RecId=PinRecId inner join N25_Student_Change on ChaStuId=RecStuId inner join N25_Basic_Term on TerId=RecTerId inner join N25_Basic_Year on YeaId=TerYeaId inner join N25_Basic_Class on ClaId=ChaClaId inner join N25_Basic_Grade on  GraId=ClaGraId " + where +
                       "   group by RecStuId,TerName,YeaName,ClaName,GraName " +
                       "  order by ct desc";
            DataTable ds = db.DataTable(sql);
            if (ds.Rows.Count > 0)
            {
                int i2 = 0;
                for (int p = 0; p < ds.Rows.Count; p++)
                {
                    i2 = p + 1;
                    filelist.Append("<table border='0' cellpadding='0' cellspacing='0'  ><tr><td  align='center' width='20px' >" + i2 + ".</td>");
                    filelist.Append(" <td align='center' width='50px' ><asp:Label ID='Label2' runat='server'  Text=''>" + HttpUtility.HtmlEncode(ds.Rows[p]["banji"].ToString().Replace("年级", "")) + "</asp:Label></td><td align='center' width='50px' >&nbsp;<asp:HyperLink ID='HyperLink1' runat='server' >" + HttpUtility.HtmlEncode(ds.Rows[p]["StuName"].ToString()) + "</asp:HyperLink></td>");
                    // Shows ct, the number of ratings, as the number of raters.
                    filelist.Append("<td align='center' >&nbsp;<asp:Literal ID='Literal1' runat='server' >评价人数共（" + ds.Rows[p]["ct"].ToString() + "人）</asp:Literal></td></tr></table>");
                }
            }

            if (filelist.ToString() == "")
            {
                return "<table border='0' cellpadding='0' cellspacing='0'  ><tr><td>无数据</td></tr></table>";
            }
            else
            {
                return filelist.ToString();
            }
        }
        //最受欢迎孩子   /非json   Gress/board_manage
        public string list_best_pin(int listcount, int pinpeople)
        {
            StringBuilder filelist = new StringBuilder();
            string daystrt = "1900-01-01";
            string dayend = "2099-12-30";
            string where = "";
            where = GetSqlString_n25_pingfen_managg(GetTerId(), "00", "", daystrt, dayend, "");
            // Uses the same grouping, but having count(*) >= pinpeople drops students with fewer
            // ratings. For example, pinpeople 3 excludes a student rated twice. The remaining
            // students are ordered by the Stu_avg column.
            string sql = "select  top " + listcount + " sum(PinScore) as kk,count(*) as ct,cast( Round(avg(PinScore),3) as varchar(50) ) as  Stu_avg,(select StuName from  N25_Student_Basic where StuId=RecStuId)as StuName,YeaName+TerName as xueqi,GraName+ClaName as banji,RecStuId from N25_Student_Pin a " +
                       "inner join N25_Student_Rec on RecId=PinRecId inner join N25_Student_Change on ChaStuId=RecStuId inner join N25_Basic_Term on TerId=RecTerId inner join N25_Basic_Year on YeaId=TerYeaId inner join N25_Basic_Class on ClaId=ChaClaId inner join N25_Basic_Grade on  GraId=ClaGraId " + where +
                       "   group by RecStuId,TerName,YeaName,ClaName,GraName  having count(*)>=" + pinpeople + "  " +
                       " order by Stu_avg desc";

            DataTable ds = db.DataTable(sql);
            if (ds.Rows.Count > 0)
            {
                int i2 = 0;
                for (int p = 0; p < ds.Rows.Count; p++)
                {
                    i2 = p + 1;
                    // Runs one extra query per listed student to pick that student's single
                    // highest-scoring rating, joined to its record. It supplies the comment text
                    // and the link target.
                    DataTable ds2 = db.DataTable("select top 1 * from N25_Student_Pin left join  N25_Student_Rec on  PinRecId=RecId  where RecStuId='" + ds.Rows[p]["RecStuId"].ToString().Replace("'", "''") + "'   order by PinScore desc");
                    string PinContext = "";
                    string title = "";
                    string recid = "";
                    if (ds2.Rows.Count > 0)
                    {
                        // If no rating is found, PinContext, title and recid all stay empty, so
                        // the link carries an empty id.
                        PinContext = new N25_School_pro1().CutString1(ds2.Rows[0]["PinContext"].ToString(), 20);
                        title = ds2.Rows[0]["RecTitle"].ToString();
                        recid = ds2.Rows[0]["RecId"].ToString();
                    }
                    // recid goes into both the detail link and the Click_UpDate call.
                    filelist.Append("<table border='0' cellpadding='0' cellspacing='0'  ><tr><td  align='left' width='280px' > <a href='Tea_N25_Student_Rec_Detail.aspx?id=" + recid + "' onclick='Click_UpDate(" + recid + ")' Target='_blank' class='a09'>" + i2 + ".");
                    filelist.Append("&nbsp;&nbsp;" + HttpUtility.HtmlEncode(ds.Rows[p]["banji"].ToString().Replace("年级", "")) + "&nbsp;&nbsp;" + HttpUtility.HtmlEncode(ds.Rows[p]["StuName"].ToString()) + "");
                    // Shows the rating comment, shortened through CutString1 with 20,
                    // HTML-encoded.
                    filelist.Append("&nbsp;&nbsp;" + HttpUtility.HtmlEncode(PinContext) + "</a></td></tr></table>");
                }
            }

            if (filelist.ToString() == "")
            {
                return "<table border='0' cellpadding='0' cellspacing='0'  ><tr><td>无数据</td></tr></table>";
            }
            else
            {
                return filelist.ToString();
            }
        }
        //最佳学习之星   /非json   Gress/board_manage
        public string list_best_sart(int listcount)
        {
            StringBuilder filelist = new StringBuilder();
            string daystrt = "1900-01-01";
            string dayend = "2099-12-30";
            string where = "";
            where = GetSqlString_N25_PinFen_2(GetTerId(), "00", "", daystrt, dayend, "");
            // Scores each student by pp, which is total RecClick plus the number of records. For
            // example, three records clicked 4, 5 and 1 times give 10 + 3 = 13. The left joins
            // keep records whose joined rows are missing, and the photo is read per student by a
            // subquery.
            string sql = "select top " + listcount + " sum(RecClick)+count(*) as pp,sum(RecClick) as click, count(*) as ct,RecStuId,(select StuName from  N25_Student_Basic where StuId=RecStuId)as StuName,YeaName+TerName as xueqi,GraName+ClaName as banji,(select StuPhoto from  N25_Student_Basic where StuId=RecStuId) as photo from N25_Student_Rec " +
                       "left join N25_Student_Change on ChaStuId=RecStuId left join N25_Basic_Term on TerId=RecTerId left join N25_Basic_Year on YeaId=TerYeaId left join N25_Basic_Class on ClaId=ChaClaId left join N25_Basic_Grade on  GraId=ClaGraId " + where +
                       "  group by RecStuId,TerName,YeaName,ClaName,GraName order by pp DESC";
            DataTable ds = db.DataTable(sql);
            if (ds.Rows.Count > 0)
            {
                int i2 = 0;
                filelist.Append("<table border='0' cellpadding='0' cellspacing='0'>");
                for (int p = 0; p < ds.Rows.Count; p++)
                {
                    i2 = p + 1;
                    // Places two students per table row: even positions 0 to 10 open a row and odd
                    // positions 1 to 9 close it, so p 0 and p 1 share the first row.
                    switch (p)
                    {
                        case 0:
                        case 2:
                        case 4:
                        case 6:
                        case 8:
                        case 10:
                            filelist.Append("<tr>");
                            break;
                        default:
                            break;
                    }
                    filelist.Append("<td width='140px' height='60px' style='padding-top:16px; padding-bottom:16px;'>");
                    string photo = "";
                    if (ds.Rows[p]["photo"].ToString() != "")
                    {
                        // Drops the first two characters of the stored photo value, so "ab/p.jpg"
                        // becomes "/p.jpg". An empty photo leaves the image source empty.
                        photo = ds.Rows[p]["photo"].ToString().Substring(2);
                    }
                    else
                    {
                        photo = "";
                    }
                    // The photo path is attribute-encoded into the img src and drawn at a fixed
                    // 120 by 60 size.
                    filelist.Append("<table border='0' cellpadding='0' cellspacing='0'  ><tr><td  align='center' width='140px' > <img src=\"" + HttpUtility.HtmlAttributeEncode(photo) + "\" border=\"0px\"  alt='照片' width='120px' height='60px' /></td></tr>");            //学生照片
                    // The student name links to index_detail.aspx by RecStuId, not to a single
                    // record.
                    filelist.Append("<tr><td align='center' width='140px'>" + HttpUtility.HtmlEncode(ds.Rows[p]["banji"].ToString().Replace("年级", "")) + "<a href='index_detail.aspx?stuid=" + ds.Rows[p]["RecStuId"].ToString() + "'  Target='_blank' class='a09'>" + HttpUtility.HtmlEncode(ds.Rows[p]["StuName"].ToString()) + "</a> </td></tr></table>");

                    filelist.Append("</td>");

                    switch (p)
                    {
                        case 1:
                        case 3:
                        case 5:
                        case 7:
                        case 9:
                            filelist.Append("</tr>");
                            break;
                        default:
                            break;
                    }

                }
                filelist.Append("</table>");
            }

            // When no student qualified, the single-cell 无数据 table is returned as in the other
            // list builders.
            if (filelist.ToString() == "")
            {
                return "<table border='0' cellpadding='0' cellspacing='0'  ><tr><td>无数据</td></tr></table>";
            }
            else
            {
                return filelist.ToString();
            }
        }
    }
}
