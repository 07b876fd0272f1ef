/*
 * Builds the HTML for a school portal's student views as strings and, for two methods, fills an
 * AjaxControlToolkit Accordion on the current page. Every method runs its SQL through db.DataTable
 * and reads the result rows by column name. Several methods use GetTerId() as the current term
 * filter. The string builders return a fixed "无数据" table when they produce no markup. The
 * Accordion methods put ffxx(...) handlers on each class entry and the roster methods put
 * ff_open/ff_close handlers on each student, so the page that loads the Accordion can then request
 * a roster for the class that was clicked.
 */
using System;
using System.Text;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AjaxControlToolkit;


namespace SqlDBOperate
{
    /// <summary>
    /// N25_School 的摘要说明
    /// 学校通用方法类
    /// </summary>
    public partial class N25_School
    {
        /// <summary>
        /// Returns a scrolling strip of the top listcount students, ranked by clicks plus record
        /// count, with two photo cards in each 289-pixel cell.
        /// </summary>
        public string list_best_sart1(int listcount)
        {
            StringBuilder strb = new StringBuilder();

            // These bounds span every plausible date, so in practice the filter depends only on
            // the term passed alongside them.
            string stime = "1900-01-01";
            string etime = "2099-12-30";


            string termwhere = "";
            // The returned text is spliced between the joins and the group by, so it must be
            // either empty or a complete where clause.
            termwhere = GetSqlString_N25_PinFen_2(GetTerId(), "00", "", stime, etime, "");

            // pp adds each student's total clicks to the number of their records. For example,
            // three records clicked 10, 5 and 0 give click 15, ct 3 and pp 18. Grouping also uses
            // term, year, class and grade names, so one student can appear once for each distinct
            // combination of these.
            string sql_part = "select top " + listcount + " sum(RecClick)+count(*) as pp,sum(RecClick) as click, count(*) as ct,RecStuId,(select StuName from  N25_Student_Basic where StuId=RecStuId)as StuName,YeaName+TerName as xueqi,GraName+ClaName as banji,(select StuPhoto from  N25_Student_Basic where StuId=RecStuId) as photo from N25_Student_Rec left join N25_Student_Change on ChaStuId=RecStuId left join N25_Basic_Term on TerId=RecTerId left join N25_Basic_Year on YeaId=TerYeaId left join N25_Basic_Class on ClaId=ChaClaId left join N25_Basic_Grade on  GraId=ClaGraId " + termwhere + "  group by RecStuId,TerName,YeaName,ClaName,GraName order by pp DESC";
            DataTable dt = db.DataTable(sql_part);
           
            // With no rows nothing is appended, and the empty-builder check below returns the
            // placeholder table.
            if (dt.Rows.Count > 0)
            {
                int i = 0;
                // Each card is allowed 135 pixels, so six rows give an inner table 810 pixels
                // wide.
                int count = dt.Rows.Count * 135;
                // The outer markup gives the ids demo, demo1 and demo2 to the wrapper div and its
                // two cells, and the page references js/scrollpic.js next to them.
                strb.Append("<TABLE style=\"BORDER: #ccc 1px solid;\" cellSpacing=0 cellPadding=0 width=289 align=center border=0> \r\n");
                strb.Append("<TBODY> \r\n");
                strb.Append("<TR> \r\n");
                strb.Append("<TD> \r\n");
                strb.Append("<DIV id=demo style=\"OVERFLOW: hidden; WIDTH: 100%; COLOR: #ffffff\"> \r\n");
                strb.Append("<TABLE cellSpacing=0 cellPadding=0 align=left border=0 cellspace=\"0\"> \r\n");
                strb.Append("<TBODY> \r\n");
                strb.Append("<TR> \r\n");
                // Only demo1 receives the cards. demo2 is written empty further down.
                strb.Append("<TD id=demo1 vAlign=top><table width=\"" + count.ToString() + "\" height=\"230\"  border=\"0\" cellpadding=\"0\" cellspacing=\"0\"> \r\n");
                strb.Append("<tr> \r\n");

                // k walks every row, but only the even indexes listed in the switch write a cell,
                // and each such cell also renders row k+1.
                for (int k = 0; k < dt.Rows.Count; k++)
                {
                    i = k + 1;
                        string s_photo = "";//照片
                        string u_username = "";//姓名


                        string s_photo1 = "";//照片
                        string u_username1 = "";//姓名


                        string stu_address = "";//学生地址

                        string stu_address1 = "";//学生地址
                        // Only k values from 0 to 10 are handled, so at most six cells and twelve
                        // students are drawn. Rows from index 12 on are read but produce no
                        // markup. Odd indexes fall through without output because their row was
                        // already drawn as the partner of k-1.
                        switch (k)
                        {
                            case 0:
                            case 2:
                            case 4:
                            case 6:
                            case 8:
                            case 10:
                                {
                                    strb.Append("<td width=\"289\"> \r\n");
                                    // A database NULL comes back as DBNull rather than null, and
                                    // its ToString() is empty, so a missing photo takes the else
                                    // branch and gets the default image.
                                    if (dt.Rows[k]["photo"] != null)
                                    {
                                        if (dt.Rows[k]["photo"].ToString() != "")
                                        {
                                            // The first two characters of the stored photo path
                                            // are dropped before it is used as the src. A value
                                            // shorter than two characters makes Substring throw.
                                            s_photo = dt.Rows[k]["photo"].ToString().Substring(2);
                                            u_username = "<a href='index_detail.aspx?stuid=" + dt.Rows[k]["RecStuId"].ToString() + "'  Target='_blank' class='a09'>" + dt.Rows[k]["banji"].ToString().Replace("年级", "") + "<br/>" + HttpUtility.HtmlEncode(dt.Rows[k]["StuName"].ToString()) + "</a>";

                                            stu_address = "<a href='index_detail.aspx?stuid=" + dt.Rows[k]["RecStuId"].ToString() + "'  Target='_blank' class='a09'>";

                                           

                                        }
                                        else
                                        {
                                            // Students with no stored photo show photo/null.jpg.
                                            // Their name link is built the same way as in the
                                            // photo branch.
                                            s_photo = "photo/null.jpg";
                                            u_username = "<a href='index_detail.aspx?stuid=" + dt.Rows[k]["RecStuId"].ToString() + "'  Target='_blank' class='a09'>" + dt.Rows[k]["banji"].ToString().Replace("年级", "") + "<br/>" + HttpUtility.HtmlEncode(dt.Rows[k]["StuName"].ToString()) + "</a>";

                                            stu_address = "<a href='index_detail.aspx?stuid=" + dt.Rows[k]["RecStuId"].ToString() + "'  Target='_blank' class='a09'>";

                                            

                                        }



                                    }
                                    // The partner card exists only when k is not the last row.
                                    // With 5 rows, k=4 draws row 4 alone, so stu_address1 stays
                                    // empty.
                                    if (k != dt.Rows.Count - 1)
                                    {
                                        if (dt.Rows[k + 1]["photo"] != null)
                                        {
                                            if (dt.Rows[k + 1]["photo"].ToString() != "")
                                            {
                                                s_photo1 = dt.Rows[k + 1]["photo"].ToString().Substring(2);
                                                u_username1 = "<a href='index_detail.aspx?stuid=" + dt.Rows[k + 1]["RecStuId"].ToString() + "'  Target='_blank' class='a09'>" + dt.Rows[k + 1]["banji"].ToString().Replace("年级", "") + "<br/>" + HttpUtility.HtmlEncode(dt.Rows[k + 1]["StuName"].ToString()) + "</a>";
                                                stu_address1 = "<a href='index_detail.aspx?stuid=" + dt.Rows[k + 1]["RecStuId"].ToString() + "'  Target='_blank' class='a09'>";

                                               
                                            }
                                            else
                                            {
                                                u_username1 = "<a href='index_detail.aspx?stuid=" + dt.Rows[k + 1]["RecStuId"].ToString() + "'  Target='_blank' class='a09'>" + dt.Rows[k + 1]["banji"].ToString().Replace("年级", "") + "<br/>" + HttpUtility.HtmlEncode(dt.Rows[k + 1]["StuName"].ToString()) + "</a>";
                                                stu_address1 = "<a href='index_detail.aspx?stuid=" + dt.Rows[k + 1]["RecStuId"].ToString() + "'  Target='_blank' class='a09'>";

                                               
                                                s_photo1 = "photo/null.jpg";
                                            }
                                        }

                                    }
                                    // Each even k produces a nested one-row table: the left
                                    // 144-pixel cell holds row k, and the right cell holds row k+1
                                    // when there is one.
                                    strb.Append("<TABLE cellSpacing=0   cellPadding=0 align=left border=0 height=\"230\" cellspace=\"0\" width=100%> \r\n");
                                    strb.Append("<tr> \r\n");
                                    strb.Append("<td width=\"144\"  valign=\"top\"  > \r\n");
                                    strb.Append("<div align=\"center\" style=\"padding-top :10px;\" > \r\n");
                                    strb.Append("" + stu_address + "\r\n");
                                    strb.Append("<img src=\"" + s_photo + "\" border=\"0\" width=\"128\" height=\"182\" /></a> \r\n");
                                    strb.Append("</div> \r\n");
                                    strb.Append("<div align=\"center\" style=\"padding-top :5px;padding-bottom :10px;\"> \r\n");
                                    strb.Append("" + u_username + "\r\n");
                                    strb.Append("</div> \r\n");
                                    strb.Append("</td> \r\n");
                                    // The second card is written only when a next row was found,
                                    // so an odd row count leaves the final cell with a single
                                    // student.
                                    if (stu_address1 !="")
                                    {
                                        strb.Append("<td width=\"144\"  valign=\"top\" > \r\n");
                                        strb.Append("<div align=\"center\"   style=\"padding-top :10px;\"> \r\n");
                                        strb.Append("" + stu_address1 + "<img src=\"" + s_photo1 + "\"  border=\"0\" width=\"128\" height=\"182\" /></a> \r\n");
                                        strb.Append("</div> \r\n");
                                        strb.Append("<div align=\"center\" style=\"padding-top :5px;padding-bottom :10px;\" > \r\n");
                                        strb.Append("" + u_username1 + "\r\n");
                                        strb.Append("</div>\r\n");
                                        strb.Append("</td>\r\n");
                                    }
                                    strb.Append("</tr>\r\n");
                                    strb.Append("</table>\r\n");
                                    strb.Append("</td>\r\n");


                                    break;
                                }
                        }
                }

                // This closes the strip row and the demo1 table opened before the loop.
                strb.Append("</tr>\r\n");
                strb.Append("</table></TD>\r\n");
                strb.Append("<TD id=demo2 vAlign=top></TD></TR></TBODY></TABLE></DIV>\r\n");
                strb.Append("<script type=\"text/javascript\" src=\"js/scrollpic.js\"></script>");
                strb.Append("</TD></TR></TBODY></TABLE></TD></TR></TABLE> \r\n");
            }

            // The builder is empty only when the query returned no rows.
            if (strb.ToString() == "")
            {
                return "<table border='0' cellpadding='0' cellspacing='0'  ><tr><td>无数据</td></tr></table>";
            }
            else
            {
                return strb.ToString();
            }
            
        }

        /// <summary>
        /// Lists the listcount most-clicked records of the current term as numbered links, one
        /// small table per record.
        /// </summary>
        public string list_best_doc(int listcount)
        {
            //最热文章
            StringBuilder strb = new StringBuilder();

            // Inner joins drop any record whose student, class, grade, term or year row is
            // missing, so fewer than listcount rows can come back.
            DataTable dt = db.DataTable("select  top " + listcount + " *,GraName+ClaName as banji from N25_Student_Rec  inner join N25_Student_Change on ChaStuId=RecStuId inner join N25_Basic_Term on TerId=RecTerId inner join N25_Basic_Year on YeaId=TerYeaId inner join N25_Basic_Class on ClaId=ChaClaId inner join N25_Basic_Grade on  GraId=ClaGraId inner join N25_Student_Basic on StuId=RecStuId where RecTerId='" + GetTerId() + "' order by RecClick DESC  ");
            if (dt.Rows.Count > 0)
            {
                int i = 0;
                for (int k = 0; k < dt.Rows.Count; k++)
                {
                    i = k + 1;

                    // The title is passed through CutString1 with 16 before HTML encoding. The
                    // link's onclick calls Click_UpDate with the record id before the detail page
                    // opens in a new window.
                    strb.Append("<table border='0' cellpadding='0' cellspacing='0'  ><tr><td  align='left'  width='280px' >" +
                        "<a href='Tea_N25_Student_Rec_Detail.aspx?id=" + dt.Rows[k]["RecId"].ToString() + "' onclick='Click_UpDate(" + dt.Rows[k]["RecId"].ToString() + ")' Target='_blank' class='a09'>" +
                        i + "." +
                        "&nbsp;&nbsp;" + dt.Rows[k]["banji"].ToString().Replace("年级", "") + "&nbsp;&nbsp;" + HttpUtility.HtmlEncode(dt.Rows[k]["StuName"].ToString()) + "" +
                        "&nbsp;&nbsp;" + HttpUtility.HtmlEncode(new N25_School_pro1().CutString1(dt.Rows[k]["RecTitle"].ToString(), 16)) + "&nbsp;&nbsp;点击" + dt.Rows[k]["RecClick"].ToString() + "</a></td></tr></table>");
                }
            }

            // This is the same empty check as the scrolling list: no rows gives the "无数据"
            // placeholder.
            if (strb.ToString() == "")
            {
                return "<table border='0' cellpadding='0' cellspacing='0'  ><tr><td>无数据</td></tr></table>";
            }
            else
            {
                return strb.ToString();
            }
            
        }


        /// <summary>
        /// 获取某个班级名单
        /// </summary>
        /// <param name="cla_id"></param>
        /// <returns></returns>
        public string Get_Stu_List(string cla_id)
        {
            // Builds the class roster for the current term: seven students per table row, each
            // with a collapsible list of their latest ten records.
            StringBuilder strb = new StringBuilder();
            // The raw term id is also placed in each student link as tid, without the quote
            // doubling applied for the SQL.
            string xueqi_id = GetTerId();

            string str = "";

            // Single quotes are doubled so the value stays inside the quoted SQL literal. A null
            // argument becomes an empty string.
            string safe_cla_id = (cla_id ?? "").Replace("'", "''");
            string safe_xueqi_id = (xueqi_id ?? "").Replace("'", "''");
            // Class membership comes from N25_Student_Change for the given class and term, joined
            // to the student's basic row for the name.
            str = "select  * from N25_Student_Change inner join N25_Student_Basic on StuId=ChaStuId where ChaClaId='" + safe_cla_id + "' and chaterid='" + safe_xueqi_id + "'";
            DataTable dt = db.DataTable(str);
            if (dt.Rows.Count > 0)
            {
                int i = 0;

                // With no matching students nothing is appended, and the fixed 300-pixel "无数据"
                // table is returned.
                strb.Append("<table border='0' cellpadding='5' cellspacing='1' height='300px'   width='100%'>");
                for (int k = 0; k < dt.Rows.Count; k++)
                {
                    i = k + 1;
                    // A row is opened before students 1, 8, 15 and so on up to 50, so student 9
                    // lands in the second row as its second cell. Past student 56 no further row
                    // tags are written.
                    switch (i)
                    {
                        case 1:
                        case 8:
                        case 15:
                        case 22:
                        case 29:
                        case 36:
                        case 43:
                        case 50:
                            {
                                strb.Append("<tr>");
                                break;
                            }
                    }
                    strb.Append("<td style='width:150px' align='left' valign='top' >");
                    strb.Append("<table border='0' cellpadding='0' cellspacing='0'   ><tr><td style='width:20px'  align='center' ><asp:Label ID='Label1' runat='server' Text=''>" + i.ToString() + ".&nbsp;</asp:Label></td>");
                    // biye=0 marks this link as coming from the current roster, as opposed to the
                    // graduate roster below.
                    strb.Append("<td align='left' ><a target='_blank' href='index_detail.aspx?stuid=" + dt.Rows[k]["ChaStuId"].ToString() + "&biye=0&tid=" + xueqi_id + "'>" + HttpUtility.HtmlEncode(dt.Rows[k]["StuName"].ToString()) + "</a>");

                    // ChaStuId must be integer text. Anything else makes int.Parse throw, and the
                    // parsed value goes straight into the next query.
                    int stu_id = int.Parse(dt.Rows[k]["ChaStuId"].ToString());

                    {

                        // The two button images share the ChaId in their ids. The second starts
                        // hidden, so ff_open and ff_close can swap them and toggle the matching
                        // pp_ div.
                        strb.Append("</td><td><img id='btn_" + dt.Rows[k]["ChaId"].ToString() + "_1' onclick='ff_open(" + dt.Rows[k]["ChaId"].ToString() + ")' src='images/up_list.gif' style='cursor: pointer;' alt='展开' />" +
                            "<img id='btn_" + dt.Rows[k]["ChaId"].ToString() + "_2' onclick='ff_close(" + dt.Rows[k]["ChaId"].ToString() + ")' src='images/down_list.gif' style='cursor: pointer;display: none;' alt='收拢' />  </td></tr>");

                        strb.Append("<tr><td style='width:20px' align='center'>&nbsp;</td><td colspan='3'>");
                        // This runs one extra query per student, fetching their ten newest records
                        // by RecDate.
                        string str2 = "select  TOP 10 * from  N25_Student_Rec  where  RecStuId=" + stu_id + " order by RecDate  DESC ";
                        DataTable d2 = db.DataTable(str2);
                        // The hidden pp_ wrapper is written only when the student has records, so
                        // students without records get no toggle target.
                        if (d2.Rows.Count > 0)
                            strb.Append("<div id='pp_" + dt.Rows[k]["ChaId"].ToString() + "' style='display:none'>");

                        strb.Append("<table border='0'  cellpadding='0' cellspacing='0' width='100%'>");
                        for (int dd = 0; dd < d2.Rows.Count; dd++)
                        {
                            strb.Append("<tr><td align='left' ><a target='_blank' onclick='clickupdate(" + d2.Rows[dd]["RecId"].ToString() + ")' href='Tea_N25_Student_Rec_Detail.aspx?id=" + d2.Rows[dd]["RecId"].ToString() + "&terid=" + d2.Rows[dd]["RecTerId"].ToString() + "'>" + HttpUtility.HtmlEncode(d2.Rows[dd]["RecTitle"].ToString()) + "</a></td></tr>");
                        }

                        // The record table is closed after the loop, whether or not the loop ran.
                        strb.Append("</table><div>");
                        strb.Append("</td><tr></table>");
                    }
                    strb.Append("</td>");

                    // A row is closed after students 7, 14 and so on up to 56. With 10 students,
                    // the row opened at 8 is not closed here before the table ends.
                    switch (i)
                    {
                        case 7:
                        case 14:
                        case 21:
                        case 28:
                        case 35:
                        case 42:
                        case 49:
                        case 56:
                            {
                                strb.Append("</tr>");
                                break;
                            }
                    }

                }

                strb.Append("</table>");
            }
            // Returns the placeholder only when no student row was found.
            if (strb.ToString() == "")
            {
                return "<table border='0' cellpadding='0' height='300px' cellspacing='0'  ><tr><td>无数据</td></tr></table>";
            }
            else
            {
                return strb.ToString();
            }
           
        }

        /// <summary>
        /// Works the same as Get_Stu_List but reads the graduate table for a caller-given class and
        /// term, keying the toggles by Bid.
        /// </summary>
        public string Get_Stu_List_biye(string cla_id,string terid)
        {
            StringBuilder strb = new StringBuilder();


            string str = "";

            // Both inputs have their single quotes doubled, and null becomes empty, before being
            // placed in quoted literals.
            string safe_cla_id = (cla_id ?? "").Replace("'", "''");
            string safe_terid = (terid ?? "").Replace("'", "''");
            // Graduates are matched on both class and term in N25_Student_biye, then joined to
            // N25_Student_Basic for names.
            str = "select  * from N25_Student_biye inner join N25_Student_Basic on StuId=BidStuid where BidClaId='" + safe_cla_id + "' and BidTerId='" + safe_terid + "'";
            DataTable dt = db.DataTable(str);
            if (dt.Rows.Count > 0)
            {
                int i = 0;

                strb.Append("<table border='0' cellpadding='5' cellspacing='1' height='300px'   width='100%'>");
                for (int k = 0; k < dt.Rows.Count; k++)
                {
                    i = k + 1;
                    switch (i)
                    {
                        case 1:
                        case 8:
                        case 15:
                        case 22:
                        case 29:
                        case 36:
                        case 43:
                        case 50:
                            {
                                strb.Append("<tr>");
                                break;
                            }
                    }
                    strb.Append("<td style='width:150px' align='left' valign='top' >");
                    strb.Append("<table border='0' cellpadding='0' cellspacing='0'   ><tr><td style='width:20px'  align='center' ><asp:Label ID='Label1' runat='server' Text=''>" + i.ToString() + ".&nbsp;</asp:Label></td>");
                    // biye=1 marks a graduate link. terid is HTML-encoded here, unlike the
                    // quote-doubled copy used for SQL.
                    strb.Append("<td align='left' ><a target='_blank' href='index_detail.aspx?stuid=" + dt.Rows[k]["BidStuid"].ToString() + "&biye=1&tid=" + HttpUtility.HtmlEncode(terid) + "'>" + HttpUtility.HtmlEncode(dt.Rows[k]["StuName"].ToString()) + "</a>");

                    // BidStuid must parse as an integer, or int.Parse throws before any markup for
                    // that student is added.
                    int stu_id = int.Parse(dt.Rows[k]["BidStuid"].ToString());

                    {

                        // Bid, rather than ChaId, gives the button and div ids, so graduate
                        // toggles stay unique per graduate row.
                        strb.Append("</td><td><img id='btn_" + dt.Rows[k]["Bid"].ToString() + "_1' onclick='ff_open(" + dt.Rows[k]["Bid"].ToString() + ")' src='images/up_list.gif' style='cursor: pointer;' alt='展开' />" +
                            "<img id='btn_" + dt.Rows[k]["Bid"].ToString() + "_2' onclick='ff_close(" + dt.Rows[k]["Bid"].ToString() + ")' src='images/down_list.gif' style='cursor: pointer;display: none;' alt='收拢' />  </td></tr>");

                        strb.Append("<tr><td style='width:20px' align='center'>&nbsp;</td><td colspan='3'>");
                        // As in the current roster, each graduate costs one query for their ten
                        // newest records.
                        string str2 = "select  TOP 10 * from  N25_Student_Rec  where  RecStuId=" + stu_id + " order by RecDate  DESC ";
                        DataTable d2 = db.DataTable(str2);
                        if (d2.Rows.Count > 0)
                            strb.Append("<div id='pp_" + dt.Rows[k]["Bid"].ToString() + "' style='display:none'>");

                        strb.Append("<table border='0'  cellpadding='0' cellspacing='0' width='100%'>");
                        for (int dd = 0; dd < d2.Rows.Count; dd++)
                        {
                            strb.Append("<tr><td align='left' ><a target='_blank' onclick='clickupdate(" + d2.Rows[dd]["RecId"].ToString() + ")' href='Tea_N25_Student_Rec_Detail.aspx?id=" + d2.Rows[dd]["RecId"].ToString() + "&terid=" + d2.Rows[dd]["RecTerId"].ToString() + "'>" + HttpUtility.HtmlEncode(d2.Rows[dd]["RecTitle"].ToString()) + "</a></td></tr>");
                        }

                        strb.Append("</table><div>");
                        strb.Append("</td><tr></table>");
                    }
                    strb.Append("</td>");

                    // Rows close after every seventh graduate, up to 56, just as in Get_Stu_List.
                    switch (i)
                    {
                        case 7:
                        case 14:
                        case 21:
                        case 28:
                        case 35:
                        case 42:
                        case 49:
                        case 56:
                            {
                                strb.Append("</tr>");
                                break;
                            }
                    }

                }

                strb.Append("</table>");
            }
            if (strb.ToString() == "")
            {
                return "<table border='0' cellpadding='0' height='300px' cellspacing='0'  ><tr><td>无数据</td></tr></table>";
            }
            else
            {
                return strb.ToString();
            }

        }


        /// <summary>
        /// 显示班级和学生
        /// </summary>
        public void Display_all(int index)
        {
            // The current handler must be a Page, or the cast throws. The page must also expose a
            // control named Accordion1 to FindControl.
            Page curPage = (Page)HttpContext.Current.Handler;
            // A missing Accordion1 leaves this null, and the first Panes.Add call then fails.
            Accordion Accordion1 = (Accordion)curPage.FindControl("Accordion1");

            //学年ID
            string xuenian_id = "";
            xuenian_id = GetTerId();


            // Every grade is read without a filter, and each grade with at least one class becomes
            // one pane.
            string sql = "select * from N25_Basic_Grade  ";
            DataTable dt = db.DataTable(sql);
            if (dt.Rows.Count > 0)
            {
                string xname = "";
                // This reads the year name of the term flagged TerNow=1 and appends 届.
                DataTable dt_1 = db.DataTable("select top 1  YeaName from N25_Basic_Term left join N25_Basic_Year on  YeaId=TerYeaId where TerNow=1 ");
                if (dt_1.Rows.Count > 0)
                {
                    xname = dt_1.Rows[0]["YeaName"].ToString() + "届";
                }
                foreach (DataRow dr in dt.Rows)
                {

                    AccordionPane pane = new AccordionPane();
                    Label label = new Label();
                    // HtmlDecode on the literal div leaves it unchanged. The grade name is decoded
                    // and then encoded, so stored "A&amp;B" comes out as "A&amp;B" and is not
                    // double encoded.
                    string au = curPage.Server.HtmlDecode("<div style='text-align:center' class=''>") + curPage.Server.HtmlEncode(curPage.Server.HtmlDecode(Convert.ToString(dr["GraName"]))) + "</div>";
                    label.Text = au;
                    pane.HeaderContainer.Controls.Add(label);

                    // GraId must be integer text. The parsed int is formatted into the class
                    // query.
                    int gra_id = int.Parse(dr["GraId"].ToString());
                    string str = string.Format("select * from N25_Basic_Class where ClaGraId={0}", gra_id);
                    DataTable dtt = db.DataTable(str);
                    if (dtt.Rows.Count > 0)
                    {
                        foreach (DataRow dre in dtt.Rows)
                        {
                            // The class id is converted to an int before it is written into the
                            // ffxx onclick, so only a number appears in the script call.
                            int cla_id = System.Convert.ToInt32(dre["ClaId"]);
                            HyperLink label1 = new HyperLink();
                            // The HyperLink's Text carries the whole clickable div. Clicking calls
                            // ffxx with the class id.
                            string au1 = curPage.Server.HtmlDecode("<div style='text-align:center' style='cursor: pointer;'  onclick=ffxx(" + cla_id + ") class='accordionContent'>") + curPage.Server.HtmlEncode(curPage.Server.HtmlDecode(Convert.ToString(dre["ClaName"]))) + "</div>";

                            label1.Text = au1;
                            pane.ContentContainer.Controls.Add(label1);

                        }
                        pane.HeaderCssClass = "accToggler";
                        pane.ContentCssClass = "accContent";


                        // A grade with no classes never reaches this line, so its pane is not
                        // added.
                        Accordion1.Panes.Add(pane);
                        // SelectedIndex is set again after every added pane. index is 1-based, so
                        // passing 1 opens the first pane.
                        Accordion1.SelectedIndex = index - 1;

                    }
                }
            }
        }


        /// <summary>
        /// 显示毕业生班级和学生
        /// </summary>
        public void Display_all_biye(int index)
        {
            // As in Display_all, the handler must be a Page with a control named Accordion1.
            Page curPage = (Page)HttpContext.Current.Handler;
            Accordion Accordion1 = (Accordion)curPage.FindControl("Accordion1");

            //学年ID
            string xuenian_id = "";
            xuenian_id = GetTerId();


            // Each distinct graduation term becomes one pane.
            string sql = "select distinct bidterid from N25_Student_biye  ";
            DataTable dt = db.DataTable(sql);
            if (dt.Rows.Count > 0)
            {
                string xname = "";
               
                foreach (DataRow dr in dt.Rows)
                {

                    AccordionPane pane = new AccordionPane();
                    Label label = new Label();

                    // The term's year name supplies the header. If no row is found, xname keeps
                    // the previous pane's value, or empty for the first pane.
                    DataTable dt_1 = db.DataTable("select top 1  YeaName from N25_Basic_Term left join N25_Basic_Year on  YeaId=TerYeaId where   TerId='" + Convert.ToString(dr["bidterid"]) + "' ");
                    if (dt_1.Rows.Count > 0)
                    {
                        xname = dt_1.Rows[0]["YeaName"].ToString() + "届";
                    }

                    // The year label is decoded and then encoded, matching the grade header
                    // handling in Display_all.
                    string au = curPage.Server.HtmlDecode("<div style='text-align:center' class=''>") + curPage.Server.HtmlEncode(curPage.Server.HtmlDecode(xname)) + "</div>";
                    label.Text = au;
                    pane.HeaderContainer.Controls.Add(label);

                    // gra_id holds the parsed bidterid, so a non-integer term id throws here.
                    int gra_id = int.Parse(dr["bidterid"].ToString());
                    // Classes are taken as the distinct BidClaId values recorded for this
                    // graduation term.
                    string str = string.Format("select distinct BidClaId from  N25_Student_biye where  bidterid={0}", gra_id);
                    DataTable dtt = db.DataTable(str);
                    if (dtt.Rows.Count > 0)
                    {
                        string cla_name = "";
                        foreach (DataRow dre in dtt.Rows)
                        {
                            // If no ClaName is found, cla_name keeps the name from the previous
                            // class in this pane.
                            DataTable dt_2 = db.DataTable("select top 1  ClaName from N25_Basic_Class    where ClaId='" + Convert.ToString(dre["BidClaId"]) + "' ");
                            if (dt_2.Rows.Count > 0)
                            {
                                cla_name = dt_2.Rows[0]["ClaName"].ToString();
                            }

                            // The class id is converted to an int before it is written into the
                            // ffxx onclick.
                            int cla_id = System.Convert.ToInt32(dre["BidClaId"]);
                            HyperLink label1 = new HyperLink();
                            // ffxx receives both the class id and the term id, which the graduate
                            // roster needs as its two arguments.
                            string au1 = curPage.Server.HtmlDecode("<div style='text-align:center' style='cursor: pointer;'  onclick=ffxx(" + cla_id + "," + gra_id + ") class='accordionContent'>") + curPage.Server.HtmlEncode(curPage.Server.HtmlDecode(cla_name)) + "</div>";

                            label1.Text = au1;
                            pane.ContentContainer.Controls.Add(label1);

                        }
                        pane.HeaderCssClass = "accToggler";
                        pane.ContentCssClass = "accContent";


                        // Panes are added only for terms with at least one class, and the
                        // selection is reset to index-1 after each add.
                        Accordion1.Panes.Add(pane);
                        Accordion1.SelectedIndex = index - 1;

                    }
                }
            }
        }
    }
}
