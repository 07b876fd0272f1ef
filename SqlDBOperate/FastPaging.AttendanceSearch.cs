/*
 * Renders the attendance marks of students in selected classes as HTML table markup, either for
 * one week or for a range of weeks. Each public GetData method first turns its filters into a
 * WHERE clause through the matching GetSqlString method. It then queries VIEW1 through SqlServer
 * and reads marks out of the sel_CHk string, where week n takes characters 2n-1 and 2n as a digit
 * followed by '-'. The marks 0, 9, 5, 4, 3 and 2 become an icon or text whose title carries the
 * score, and other values produce no cell. An empty result becomes a single message table, and the
 * returned string is a fragment for a page to embed.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace SqlDBOperate
{
    public partial class FastPaging
    {
        /// <summary>
        /// Shows one mark per student for the single week zhouci. zhouci must parse as an integer,
        /// or int.Parse throws FormatException before any student query runs. A zhouci of "0" or
        /// below gives position 0, so students of the three looked-up grades get an empty mark and
        /// no row is drawn for them. Filters whose value is empty are left out of the WHERE clause
        /// by GetSqlString_Student_Selected_class_serch.
        /// </summary>
        public string GetData_Student_Selected_class_serch(string xueqi, string banji, string stuid, string CourseTheme, string course, string chuxiqingkuang, string zhouci)
        {
            SqlServer MySql = new SqlServer("connStr[N25175_School]");
            // Each grade id stays empty when no grade of that name exists, and the SQL below then
            // compares GraId with an empty string for that grade.
            string grade_chu1_id = "";
            string grade_chu2_id = "";
            string grade_chu3_id = "";
            // The three grades are looked up by name, one query each, and only the first row of
            // each result is used.
            string sql = "select    GraId from N25_Basic_Grade where GraName='初一'";
            System.Data.DataTable tb = MySql.DataTable(sql);
            if (tb.Rows.Count > 0)
            {
                grade_chu1_id = tb.Rows[0]["GraId"].ToString();

            }
             sql = "select GraId from N25_Basic_Grade where GraName='初二'";
             tb = MySql.DataTable(sql);
            if (tb.Rows.Count > 0)
            {
                grade_chu2_id = tb.Rows[0]["GraId"].ToString();
            }
             sql = "select GraId from N25_Basic_Grade where GraName='初三'";
             tb = MySql.DataTable(sql);
             if (tb.Rows.Count > 0)
             {
                 grade_chu3_id = tb.Rows[0]["GraId"].ToString();

             }
            DateTime mydate = System.DateTime.Now;

            int gr1;
            int gr2;
            int zhouciint = 0;
            string zhoucicount11 = "";
            string zhoucicount12 = "";
            string zhoucicount21 = "";
            string chk = "";
            zhoucicount11 = zhouci;
            zhoucicount12 = zhouci;
            zhoucicount21 = zhouci;


            if (zhoucicount11 != "0" && zhoucicount12 != "0" && zhoucicount21 != "0")
            {
                chk = "1";
            }
            else
            {
                chk = "0";
            }
            // Week n's mark is character 2n-1 of sel_CHk. For zhouci "3" the position is 5, so
            // right(left(sel_CHk,5),1) reads week 3's digit. Math.Max turns week 0 or below into
            // position 0 rather than a negative length for LEFT. All three positions come from the
            // same zhouci, so they are always equal here.
            gr1 = Math.Max(0, int.Parse(zhoucicount11) * 2 - 1);
            gr2 = Math.Max(0, int.Parse(zhoucicount12) * 2 - 1);
            zhouciint = Math.Max(0, int.Parse(zhoucicount21) * 2 - 1);
            string strWhere = "";
            // The grade ids and positions are passed on so that a status filter checks the same
            // character the SELECT below extracts as chk.
            strWhere = GetSqlString_Student_Selected_class_serch(xueqi, banji, stuid, CourseTheme, course, chuxiqingkuang, gr1.ToString(), gr2.ToString(), zhouciint.ToString(), grade_chu1_id.ToString(), grade_chu2_id.ToString(), grade_chu3_id.ToString());

            // Rows whose GraId is none of the three grade ids get chk 9 and are shown with the
            // special-case text, whatever their sel_CHk holds. Ordering by SelClaId, then StuNo,
            // keeps each class together with its students in number order.
            string sqlstudent = "select *,YeaName+TerName as k, case when GraId='" + grade_chu1_id + "' then right(left(sel_CHk," + gr1 + "),1) when  GraId='" + grade_chu2_id + "' then right(left(sel_CHk," + gr2 + "),1) when GraId='" + grade_chu3_id + "' then right(left(sel_CHk," + zhouciint + "),1)  else 9 end as chk   from  VIEW1 " + strWhere + " order by SelClaId,StuNo ";
            DataTable tbstudent = MySql.DataTable(sqlstudent);
            StringBuilder sbstu = new StringBuilder(); ;
            // With no rows the method returns the message table instead of an empty gv table.
            if (tbstudent.Rows.Count > 0)
            {
                int i = 0;
                sbstu.Append("<table border='0' width='100%'  Class='gv'  >");

                for (int j = 0; j < tbstudent.Rows.Count; j++)
                {
                    // i counts every row read, so a row whose chk matches none of the branches
                    // below uses up a number without appearing, and the next row shown skips that
                    // number.
                    i = i + 1;
                    // The branches differ only in the sixth cell. Mark 0 shows the no icon, 9
                    // shows the special-case text, and 5, 4, 3 and 2 show the yes icon with the
                    // score in its title. The class, number, name, theme and grade values are
                    // HTML-encoded before they go into the cells.
                    if (tbstudent.Rows[j]["chk"].ToString() == "0")
                    {
                        sbstu.Append("<tr><td align='center' style='width: 40px' valign='middle' >" + i + "</td><td align='center' style='width: 100px' valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["kkk"].ToString()) + "</td><td align='center' style='width: 100px' valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["StuNo"].ToString()) + "</td><td align='center' style='width: 100px' valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["StuName"].ToString()) + "</td><td align='center'  valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["PreTheme"].ToString()) + "—" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["GraName"].ToString()) + "</td><td align='center' style='width: 100px' valign='middle' ><img src='images/no.gif' title='缺席(0分)'  /></td><td align='center' style='width: 80px' valign='middle' >" + tbstudent.Rows[j]["Sel_ChkTms"].ToString() + "</td><td align='center' style='width: 80px' valign='middle' >" + tbstudent.Rows[j]["Sel_fengshu"].ToString() + "</td><td align='center' style='width: 100px' valign='middle' >" + tbstudent.Rows[j]["Sel_Score"].ToString() + "</td></tr>");
                    }
                    else if (tbstudent.Rows[j]["chk"].ToString() == "9")
                    {
                        sbstu.Append("<tr><td align='center' style='width: 40px' valign='middle' >" + i + "</td><td align='center' style='width: 100px' valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["kkk"].ToString()) + "</td><td align='center' style='width: 100px' valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["StuNo"].ToString()) + "</td><td align='center' style='width: 100px' valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["StuName"].ToString()) + "</td><td align='center'  valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["PreTheme"].ToString()) + "—" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["GraName"].ToString()) + "</td><td align='center' style='width: 100px' valign='middle' >特殊情况</td><td align='center' style='width: 80px' valign='middle' >" + tbstudent.Rows[j]["Sel_ChkTms"].ToString() + "</td><td align='center' style='width: 80px' valign='middle' >" + tbstudent.Rows[j]["Sel_fengshu"].ToString() + "</td><td align='center' style='width: 100px' valign='middle' >" + tbstudent.Rows[j]["Sel_Score"].ToString() + "</td></tr>");
                    }
                    else if (tbstudent.Rows[j]["chk"].ToString() == "5")
                    {
                        sbstu.Append("<tr><td align='center' style='width: 40px' valign='middle' >" + i + "</td><td align='center' style='width: 100px' valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["kkk"].ToString()) + "</td><td align='center' style='width: 100px' valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["StuNo"].ToString()) + "</td><td align='center' style='width: 100px' valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["StuName"].ToString()) + "</td><td align='center'  valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["PreTheme"].ToString()) + "—" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["GraName"].ToString()) + "</td><td align='center' style='width: 100px' valign='middle' ><img src='images/yes.gif' title='优秀(5分)'   /></td><td align='center' style='width: 80px' valign='middle' >" + tbstudent.Rows[j]["Sel_ChkTms"].ToString() + "</td><td align='center' style='width: 80px' valign='middle' >" + tbstudent.Rows[j]["Sel_fengshu"].ToString() + "</td><td align='center' style='width: 100px' valign='middle' >" + tbstudent.Rows[j]["Sel_Score"].ToString() + "</td></tr>");
                    }
                    else if (tbstudent.Rows[j]["chk"].ToString() == "4")
                    {

                        sbstu.Append("<tr><td align='center' style='width: 40px' valign='middle' >" + i + "</td><td align='center' style='width: 100px' valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["kkk"].ToString()) + "</td><td align='center' style='width: 100px' valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["StuNo"].ToString()) + "</td><td align='center' style='width: 100px' valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["StuName"].ToString()) + "</td><td align='center'  valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["PreTheme"].ToString()) + "—" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["GraName"].ToString()) + "</td><td align='center' style='width: 100px' valign='middle' ><img src='images/yes.gif' title='良好(4分)'   /></td><td align='center' style='width: 80px' valign='middle' >" + tbstudent.Rows[j]["Sel_ChkTms"].ToString() + "</td><td align='center' style='width: 80px' valign='middle' >" + tbstudent.Rows[j]["Sel_fengshu"].ToString() + "</td><td align='center' style='width: 100px' valign='middle' >" + tbstudent.Rows[j]["Sel_Score"].ToString() + "</td></tr>");
                    }
                    else if (tbstudent.Rows[j]["chk"].ToString() == "3")
                    {
                        sbstu.Append("<tr><td align='center' style='width: 40px' valign='middle' >" + i + "</td><td align='center' style='width: 100px' valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["kkk"].ToString()) + "</td><td align='center' style='width: 100px' valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["StuNo"].ToString()) + "</td><td align='center' style='width: 100px' valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["StuName"].ToString()) + "</td><td align='center'  valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["PreTheme"].ToString()) + "—" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["GraName"].ToString()) + "</td><td align='center' style='width: 100px' valign='middle' > <img src='images/yes.gif' title='一般(3分)'   /></td><td align='center' style='width: 80px' valign='middle' >" + tbstudent.Rows[j]["Sel_ChkTms"].ToString() + "</td><td align='center' style='width: 80px' valign='middle' >" + tbstudent.Rows[j]["Sel_fengshu"].ToString() + "</td><td align='center' style='width: 100px' valign='middle' >" + tbstudent.Rows[j]["Sel_Score"].ToString() + "</td></tr>");
                    }
                    else if (tbstudent.Rows[j]["chk"].ToString() == "2")
                    {
                        sbstu.Append("<tr><td align='center' style='width: 40px' valign='middle' >" + i + "</td><td align='center' style='width: 100px' valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["kkk"].ToString()) + "</td><td align='center' style='width: 100px' valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["StuNo"].ToString()) + "</td><td align='center' style='width: 100px' valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["StuName"].ToString()) + "</td><td align='center'  valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["PreTheme"].ToString()) + "—" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["GraName"].ToString()) + "</td><td align='center' style='width: 100px' valign='middle' ><img src='images/yes.gif' title='较差(2分)'   /></td><td align='center' style='width: 80px' valign='middle' >" + tbstudent.Rows[j]["Sel_ChkTms"].ToString() + "</td><td align='center' style='width: 80px' valign='middle' >" + tbstudent.Rows[j]["Sel_fengshu"].ToString() + "</td><td align='center' style='width: 100px' valign='middle' >" + tbstudent.Rows[j]["Sel_Score"].ToString() + "</td></tr>");
                    }
                }
                sbstu.Append("</table >");
            }
            else
            {
                sbstu.Append("<table border='1' cellpadding='0' cellspacing='0' class='line' width='100%' ><tr><td align='center' style='height: 100px; border-right: lightblue 1px solid; border-left: lightblue 1px solid;' valign='middle'>抱歉,没有任何数据！！</td></tr></table>");
            }
            return sbstu.ToString();
        }

        /// <summary>
        /// Shows, for each student, a strip of marks covering weeks zhouci_begin through
        /// zhouci_end, with one cell per week. Both bounds must parse as integers or int.Parse
        /// throws. weekcount only sets the cell width: when begin and end both equal it, the single
        /// week gets a wide cell.
        /// </summary>
        public string GetData_Student_Selected_class_serch_1(string xueqi, string banji, string stuid, string CourseTheme, string course, string chuxiqingkuang, string zhouci_begin, string zhouci_end, string weekcount)
        {
            SqlServer MySql = new SqlServer("connStr[N25175_School]");
            int gr_begin;
            int gr_end = 0;
            // Each week takes two characters, so gr_end is the length of sel_CHk up to the end of
            // week zhouci_end; for end 4 it is 8.
            gr_end = int.Parse(zhouci_end) * 2;
            // All three branches give the slice length (end - begin + 1) * 2, and the first two
            // are that formula with begin 1 and with begin equal to end. For begin 2 and end 4,
            // gr_end is 8 and gr_begin is 6, so right(left(sel_CHk,8),6) yields the marks of weeks
            // 2 to 4, each followed by '-'.
            if (zhouci_begin == "1")
            {
                gr_begin = int.Parse(zhouci_end) * 2;

            }
            else if (zhouci_begin == zhouci_end)
            {
                gr_begin = 2;
            }
            else
            {
                // When begin is after end, Math.Max makes the length 0. The query still runs, but
                // the check below then returns the message table.
                gr_begin = Math.Max(0, (int.Parse(zhouci_end) - int.Parse(zhouci_begin) + 1) * 2);
            }
            string strWhere = "";
            // zhouci_begin and zhouci_end are passed along so that a status filter can build a
            // pattern with one entry per week of the range.
            strWhere = GetSqlString_Student_Selected_class_serch_1(xueqi, banji, stuid, CourseTheme, course, chuxiqingkuang, gr_begin.ToString(), gr_end.ToString(), zhouci_begin, zhouci_end);
            string sqlstudent = "select *,YeaName+TerName as k,right(left(sel_CHk," + gr_end + ")," + gr_begin + ") as chk   from  VIEW1 " + strWhere + "  order by SelClaId,StuNo";
            DataTable tbstudent = MySql.DataTable(sqlstudent);
            StringBuilder sbstu = new StringBuilder(); ;
            // A reversed range shows the message table even when the query returned rows.
            if (int.Parse(zhouci_begin) <= int.Parse(zhouci_end))
            {
                if (tbstudent.Rows.Count > 0)
                {
                    int i = 0;
                    int zhouci_cu = int.Parse(zhouci_begin);
                    int zhouci_mo = int.Parse(zhouci_end);
                    sbstu.Append("<table border='0' cellpadding='0' cellspacing='0' width='100%'  Class='gv'  >");

                    for (int j = 0; j < tbstudent.Rows.Count; j++)
                    {
                        i = i + 1;
                        StringBuilder zhoucisb = new StringBuilder();
                        // Only a range of one week equal to weekcount gets 50-pixel cells, and
                        // every other range uses 15-pixel cells. The outer cell is then sized as
                        // the number of weeks times that cell width.
                        if (zhouci_cu.ToString() == weekcount && zhouci_mo.ToString() == weekcount)
                        {
                            zhoucisb.Append("<table cellpadding='0' cellspacing='0' border='0' width='100%' ><tr>");
                            for (int k = 1; k <= zhouci_mo - zhouci_cu + 1; k++)
                            {
                                // Split('-') on a slice such as "5-0-9-" gives "5", "0", "9" and a
                                // trailing empty item, so index k - 1 holds the mark of week begin
                                // + k - 1. A sel_CHk that ends before zhouci_end leaves too few
                                // items, and the index then throws IndexOutOfRangeException. A
                                // mark other than the six listed adds no cell, so that student's
                                // strip comes out shorter.
                                if ((tbstudent.Rows[j]["chk"].ToString().Split('-'))[k - 1] == "0")
                                {
                                    zhoucisb.Append("<td align='center' style='width:50px' valign='middle' ><img src='images/no.gif' width='10px' title='缺席(0分)'  /></td>");
                                }
                                else if ((tbstudent.Rows[j]["chk"].ToString().Split('-'))[k - 1] == "9")
                                {
                                    // In this view mark 9 shows the stop icon, where the
                                    // single-week method shows text.
                                    zhoucisb.Append("<td align='center'  style='width:50px' valign='middle' ><img src='images/stop.gif' width='10px' title='特殊情况'  /></td>");
                                }
                                else if ((tbstudent.Rows[j]["chk"].ToString().Split('-'))[k - 1] == "5")
                                {
                                    zhoucisb.Append("<td align='center' style='width:50px' valign='middle' ><img src='images/yes.gif' width='10px' title='优秀(5分)'   /></td>");
                                }
                                else if ((tbstudent.Rows[j]["chk"].ToString().Split('-'))[k - 1] == "4")
                                {

                                    zhoucisb.Append("<td align='center' style='width:50px' valign='middle' ><img src='images/yes.gif' width='10px' title='良好(4分)'   /></td>");
                                }
                                else if ((tbstudent.Rows[j]["chk"].ToString().Split('-'))[k - 1] == "3")
                                {
                                    zhoucisb.Append("<td align='center' style='width:50px' valign='middle' ><img src='images/yes.gif' width='10px' title='一般(3分)'   /></td>");
                                }
                                else if ((tbstudent.Rows[j]["chk"].ToString().Split('-'))[k - 1] == "2")
                                {
                                    zhoucisb.Append("<td align='center' style='width:50px'valign='middle' ><img src='images/yes.gif' width='10px' title='较差(2分)'   /></td>");
                                }
                            }
                            zhoucisb.Append("</tr></table>");
                            // For example, a three-week range equal to weekcount cannot occur, so
                            // this width is always 50 for one week.
                            int width = (zhouci_mo - zhouci_cu + 1) * 50;
                            sbstu.Append("<tr><td align='center' style='width: 40px' valign='middle' >" + i + "</td><td align='center' style='width: 100px' valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["kkk"].ToString()) + "</td><td align='center' style='width: 100px' valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["StuNo"].ToString()) + "</td><td align='center' style='width: 100px' valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["StuName"].ToString()) + "</td><td align='center'  style='width:350px'   valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["PreTheme"].ToString()) + "—" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["GraName"].ToString()) + "</td><td align='center' style='width:" + width + "px'   >" + zhoucisb.ToString() + "</td><td align='center' style='width: 80px' valign='middle' >" + tbstudent.Rows[j]["Sel_ChkTms"].ToString() + "</td><td align='center' style='width: 80px' valign='middle' >" + tbstudent.Rows[j]["Sel_fengshu"].ToString() + "</td><td align='center' style='width: 100px' valign='middle' >" + tbstudent.Rows[j]["Sel_Score"].ToString() + "</td></tr>");
                        }
                        else
                        {
                            // These are the same cells as above with a 15-pixel width, used for
                            // every range except a single week equal to weekcount.
                            zhoucisb.Append("<table cellpadding='0' cellspacing='0' border='0' width='100%' ><tr>");
                            for (int k = 1; k <= zhouci_mo - zhouci_cu + 1; k++)
                            {
                                if ((tbstudent.Rows[j]["chk"].ToString().Split('-'))[k - 1] == "0")
                                {
                                    zhoucisb.Append("<td align='center' style='width:15px' valign='middle' ><img src='images/no.gif' width='10px' title='缺席(0分)'  /></td>");
                                }
                                else if ((tbstudent.Rows[j]["chk"].ToString().Split('-'))[k - 1] == "9")
                                {
                                    zhoucisb.Append("<td align='center'  style='width:15px' valign='middle' ><img src='images/stop.gif' width='10px' title='特殊情况'  /></td>");
                                }
                                else if ((tbstudent.Rows[j]["chk"].ToString().Split('-'))[k - 1] == "5")
                                {
                                    zhoucisb.Append("<td align='center' style='width:15px' valign='middle' ><img src='images/yes.gif' width='10px' title='优秀(5分)'   /></td>");
                                }
                                else if ((tbstudent.Rows[j]["chk"].ToString().Split('-'))[k - 1] == "4")
                                {

                                    zhoucisb.Append("<td align='center' style='width:15px' valign='middle' ><img src='images/yes.gif' width='10px' title='良好(4分)'   /></td>");
                                }
                                else if ((tbstudent.Rows[j]["chk"].ToString().Split('-'))[k - 1] == "3")
                                {
                                    zhoucisb.Append("<td align='center' style='width:15px' valign='middle' ><img src='images/yes.gif' width='10px' title='一般(3分)'   /></td>");
                                }
                                else if ((tbstudent.Rows[j]["chk"].ToString().Split('-'))[k - 1] == "2")
                                {
                                    zhoucisb.Append("<td align='center' style='width:15px'valign='middle' ><img src='images/yes.gif' width='10px' title='较差(2分)'   /></td>");
                                }
                            }
                            zhoucisb.Append("</tr></table>");
                            // For example, weeks 2 to 4 give 3 cells and a width of 45 pixels.
                            int width = (zhouci_mo - zhouci_cu + 1) * 15;
                            sbstu.Append("<tr><td align='center' style='width: 40px' valign='middle' >" + i + "</td><td align='center' style='width: 100px' valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["kkk"].ToString()) + "</td><td align='center' style='width: 100px' valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["StuNo"].ToString()) + "</td><td align='center' style='width: 100px' valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["StuName"].ToString()) + "</td><td align='center'  style='width:350px'   valign='middle' >" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["PreTheme"].ToString()) + "—" + HttpUtility.HtmlEncode(tbstudent.Rows[j]["GraName"].ToString()) + "</td><td align='center' style='width:" + width + "px'   >" + zhoucisb.ToString() + "</td><td align='center' style='width: 80px' valign='middle' >" + tbstudent.Rows[j]["Sel_ChkTms"].ToString() + "</td><td align='center' style='width: 80px' valign='middle' >" + tbstudent.Rows[j]["Sel_fengshu"].ToString() + "</td><td align='center' style='width: 100px' valign='middle' >" + tbstudent.Rows[j]["Sel_Score"].ToString() + "</td></tr>");

                        }
                    }
                    sbstu.Append("</table >");
                }
                else
                {
                    // The query returned nothing for a valid range.
                    sbstu.Append("<table border='1' cellpadding='0' cellspacing='0' class='line' width='100%' ><tr><td align='center' style='height: 100px; border-right: lightblue 1px solid; border-left: lightblue 1px solid;' valign='middle'>抱歉,没有任何数据！！</td></tr></table>");
                }
            }
            else
            {
                sbstu.Append("<table border='1' cellpadding='0' cellspacing='0' class='line' width='100%' ><tr><td align='center' style='height: 100px; border-right: lightblue 1px solid; border-left: lightblue 1px solid;' valign='middle'>抱歉,没有任何数据！！</td></tr></table>");
            }
            return sbstu.ToString();
        }

        /// <summary>
        /// Builds the WHERE clause for the range view. t1 to t5 filter SelTerId, SelClaId,
        /// SelStuId, PreCouId and PreTheme in that order, and t6 picks a status filter. Each value
        /// goes through CleanSQL first and is skipped when empty, except t5, which is skipped only
        /// when it equals the placeholder text. An empty t5 therefore still adds PreTheme like
        /// '%%', which keeps only rows with a non-null PreTheme.
        /// </summary>
        public static string GetSqlString_Student_Selected_class_serch_1(string t1, string t2, string t3, string t4, string t5, string t6, string gr_begin, string gr_end, string zhoucibegin, string zhouciend)
        {
            StringBuilder strWhere = new StringBuilder();
            string tid = "";
            string t21 = "";
            string s_txt = "";
            int i = 0;
            FastPaging fp = new FastPaging();
            t21 = fp.CleanSQL(t1);
            if (t21 != "")
            {

                tid = tid + " And SelTerId ='" + t21.ToString() + "'";

            }
            t21 = fp.CleanSQL(t2);
            if (t21 != "")
            {
                tid = tid + " And SelClaId= '" + t21.ToString() + "'";
            }
            t21 = fp.CleanSQL(t3);
            if (t21 != "")
            {
                tid = tid + " And SelStuId= '" + t21.ToString() + "'";
            }
            t21 = fp.CleanSQL(t4);
            if (t21 != "")
            {
                tid = tid + " And PreCouId= '" + t21.ToString() + "'";
            }
            t21 = fp.CleanSQL(t5);
            if (t21 != "请选择...")
            {
                tid = tid + " And PreTheme like'%" + t21.ToString() + "%'";
            }
            // A status of "" or "00" adds no filter, and so does any status other than 0, e or 9.
            t21 = fp.CleanSQL(t6);
            if (t21 != "")
            {
                //** 状态
                if (t21 != "00")
                {
                    string chk1 = "";
                    string chk2 = "";
                    if (t21 == "0")
                    {
                        // The pattern gets one "0-" per week of the range; for weeks 2 to 4 it is
                        // "0-0-0-", and it is compared with the same slice the SELECT extracts.
                        for (int j = int.Parse(zhoucibegin); j <= int.Parse(zhouciend); j++)
                        {
                            chk1 = chk1 + "0-";
                        }
                        // Status 0 keeps only students marked absent in every week of the range.
                        tid = tid + " and   right(left(sel_CHk," + gr_end.ToString() + ")," + gr_begin.ToString() + ")='" + chk1.ToString() + "'";


                    }
                    else if (t21 == "e")
                    {
                        for (int j = int.Parse(zhoucibegin); j <= int.Parse(zhouciend); j++)
                        {
                            chk1 = chk1 + "0-";
                            chk2 = chk2 + "9-";

                        }
                        // Status e keeps students whose slice is neither all absent nor all
                        // special. A range with one absence among other marks still passes.
                        tid = tid + " and  right(left(sel_CHk," + gr_end.ToString() + ")," + gr_begin.ToString() + ")!='" + chk1.ToString() + "' and right(left(sel_CHk," + gr_end.ToString() + ")," + gr_begin.ToString() + ")!='" + chk2.ToString() + "' ";

                    }
                    else if (t21 == "9")
                    {
                        for (int j = int.Parse(zhoucibegin); j <= int.Parse(zhouciend); j++)
                        {

                            chk2 = chk2 + "9-";

                        }
                        // Status 9 keeps only students marked special in every week of the range.
                        tid = tid + " and  right(left(sel_CHk," + gr_end.ToString() + ")," + gr_begin.ToString() + ")='" + chk2.ToString() + "'";

                    }
                }

            }


            // Substring(4) removes the leading " And" or " and" of the first condition, since both
            // are 4 characters, and " Where" takes its place. For example, " And SelTerId ='7'"
            // becomes " Where SelTerId ='7'". With no filters the clause stays empty and the query
            // reads all of VIEW1.
            if (tid != "") tid = " Where" + tid.Substring(4);
            return tid;
        }

        /// <summary>
        /// Builds the WHERE clause for the single-week view, with the same first five filters and
        /// skip rules as the range version. The status filter checks one character instead of a
        /// slice: students of grade id gread1, gread2 or gread3 are tested at position gr1, gr2 or
        /// gr3.
        /// </summary>
        public static string GetSqlString_Student_Selected_class_serch(string t1, string t2, string t3, string t4, string t5, string t6, string gr1, string gr2, string gr3, string gread1, string gread2, string gread3)
        {
            StringBuilder strWhere = new StringBuilder();
            string tid = "";
            string t21 = "";
            string s_txt = "";
            int i = 0;
            FastPaging fp = new FastPaging();
            t21 = fp.CleanSQL(t1);
            if (t21 != "")
            {

                tid = tid + " And SelTerId ='" + t21.ToString() + "'";

            }
            t21 = fp.CleanSQL(t2);
            if (t21 != "")
            {
                tid = tid + " And SelClaId= '" + t21.ToString() + "'";
            }
            t21 = fp.CleanSQL(t3);
            if (t21 != "")
            {
                tid = tid + " And SelStuId= '" + t21.ToString() + "'";
            }
            t21 = fp.CleanSQL(t4);
            if (t21 != "")
            {
                tid = tid + " And PreCouId= '" + t21.ToString() + "'";
            }
            t21 = fp.CleanSQL(t5);
            if (t21 != "请选择...")
            {
                tid = tid + " And PreTheme like'%" + t21.ToString() + "%'";
            }
            t21 = fp.CleanSQL(t6);
            if (t21 != "")
            {
                //** 状态
                if (t21 != "00")
                {
                    if (t21 == "0")
                    {
                        // Once a status filter applies, a student whose GraID is none of the three
                        // grade ids fails every branch of the OR and is left out. Status 0 keeps
                        // students absent in that week.
                        tid = tid + " and  (( GraID='" + gread1.ToString() + "'    and  right(left(sel_CHk," + gr1 + "),1)='" + t21.ToString() + "'   ) or( GraID='" + gread2.ToString() + "'  and right(left(sel_CHk," + gr2 + "),1)='" + t21.ToString() + "'  ) or ( GraID='" + gread3.ToString() + "'  and right(left(sel_CHk," + gr3 + "),1)='" + t21.ToString() + "'  ))";


                    }
                    else if (t21 == "e")
                    {
                        // Status e keeps any mark other than 0 and 9 at the position. When the
                        // position is 0 the mark is empty, so it passes this test too.
                        tid = tid + " and  (( GraID='" + gread1.ToString() + "'    and  right(left(sel_CHk," + gr1 + "),1)!='0' and right(left(sel_CHk," + gr1 + "),1)!='9'    ) or( GraID='" + gread2.ToString() + "'  and right(left(sel_CHk," + gr2 + "),1)!='0' and right(left(sel_CHk," + gr2 + "),1)!='9'  ) or ( GraID='" + gread3.ToString() + "'  and right(left(sel_CHk," + gr3 + "),1)!='0' and  right(left(sel_CHk," + gr3 + "),1)!='9'  ))";

                    }
                    else if (t21 == "9")
                    {
                        // Status 9 keeps students marked special in that week.
                        tid = tid + " and  (( GraID='" + gread1.ToString() + "'    and  right(left(sel_CHk," + gr1 + "),1)='" + t21.ToString() + "'   ) or( GraID='" + gread2.ToString() + "'  and right(left(sel_CHk," + gr2 + "),1)='" + t21.ToString() + "'  ) or ( GraID='" + gread3.ToString() + "'  and right(left(sel_CHk," + gr3 + "),1)='" + t21.ToString() + "'  ))";

                    }
                }

            }


            // The first " And" or " and" is stripped as in the range version, and an empty clause
            // leaves VIEW1 unfiltered.
            if (tid != "") tid = " Where" + tid.Substring(4);
            return tid;
        }

    }
}
