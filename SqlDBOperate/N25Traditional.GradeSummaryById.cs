/*
 * Builds, as one HTML string, a weekly score summary for the grade whose GraId equals banji, over
 * the range stored as data1 + "~" + data2. It first reads the grade name and the week number B; a
 * B of zero yields an empty string plus a browser alert. Otherwise, even and odd B run
 * near-identical branches that draw a two-row header from the items in N25_Traditional_Table,
 * grouped by TabCheck 1, 2 and 3, then one row per class from N25_Traditional_Stats. Only the even
 * branch reads a previous week's total and a two-week sum; afterwards a sentence naming classes
 * from GetSingleWeek and Get_DoubleWeek_winner follows the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Text;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using System.Web.UI.WebControls;
using System.Data.Common;
using System.Data.SqlClient;

namespace SqlDBOperate
{
    public partial class N25Traditional
    {
       /// <summary>
       /// Doubles every single quote so the value can sit between quotes in the SQL text built
       /// below without closing the literal early, for example a'b becomes a''b; a null value is
       /// returned as null rather than as empty text.
       /// </summary>
       private static string EscapeSqlValue(string value)
       {
           return value == null ? null : value.Replace("'", "''");
       }

       /// <summary>
       /// Returns the report markup for the caller to place on the page; Page is used only to
       /// register the no-data alert. Whenever B is non-zero, data1 and data2 need at least ten
       /// characters in yyyy-MM-dd layout, because the title is cut from fixed positions 0–3, 5–6
       /// and 8–9; a shorter or null value throws there.
       /// </summary>
       public string serch_Excel_2(string TerId, string data1, string data2, string banji, System.Web.UI.Page Page)
        {
            // All four inputs are escaped once up front because each is concatenated into several
            // queries below; a null input stays null, and string concatenation then inserts it as
            // empty text.
            TerId = EscapeSqlValue(TerId);
            data1 = EscapeSqlValue(data1);
            data2 = EscapeSqlValue(data2);
            banji = EscapeSqlValue(banji);

            // Stays empty when no grade row matches, so the top-left header cell and the closing
            // sentence then start with nothing.
            string showclassName = "";

            DataTable dt = db.DataTable("select GraName from  N25_Basic_Grade where GraId='" + banji + "'  ");
            if (dt.Rows.Count > 0)
            {
                // Only the first column of the first matching row is read; any further matches are
                // ignored.
                showclassName = dt.Rows[0][0].ToString();
            }



            // Accumulates the whole report; the no-data branches clear it so no half-built header
            // reaches the caller.
            StringBuilder msg = new StringBuilder();

            int rowCount = 0;
            //首先判断当前日期是第几周
            int B = N25_Traditional_Stats_weekcount_greid(TerId, data1 + "~" + data2, banji);

            // B comes from N25_Traditional_Stats_weekcount_greid with the range written as
            // data1~data2, the same text stored in StaDate; below, only whether B is zero and its
            // parity matter, besides printing it in the title.
            if (B != 0)//满足大于第一周的情况
            {
                #region

                #region "这种情况是统计的两周的情况"
                // Parity selects the layout: an even B fills the last-week and two-week columns
                // from the database, while an odd B shows 0 and repeats this week's total. The two
                // branches otherwise build the same header and rows, so a change to one usually
                // has to be repeated in the other.
                if(B%2==0)
                {
                    string prevDate = "";
                    // Finds the latest StaDate for this grade and TerId that sorts before the
                    // current range; StaDate holds ranges as text, so the comparison follows date
                    // order only when every range uses the same fixed-width date layout. Grouping
                    // folds the identical StaDate values that each class in the grade contributes.
                    DataTable dt_date = db.DataTable("select top 2 StaDate from N25_Traditional_Stats left join N25_Basic_Class on ClaId=StaClaId left join N25_Basic_Grade on GraId=ClaGraId   where StaTerId='" + TerId + "' and StaDate<'" + data1 + "~" + data2 + "' and GraId='" + banji + "'  group by StaDate  order by StaDate desc");
                    if (dt_date.Rows.Count > 0)
                    {
                        // Row 0 is the most recent earlier range because of the descending order;
                        // with no earlier range prevDate stays empty and the two subqueries below
                        // then look up an empty StaDate.
                        prevDate = dt_date.Rows[0][0].ToString();
                    }
                    // Every scoring item; all header and body loops walk this same table in the
                    // same order, which keeps header cells and score cells in matching columns.
                    DataTable qqqq1 = db.DataTable("select * from N25_Traditional_Table  ");
                    int knowledgeCount = qqqq1.Rows.Count;

                    // These counts come from separate queries, so the layout relies on them
                    // agreeing with the TabCheck values read from the rows of qqqq1; a count query
                    // returns one row even when nothing matches, giving 0.
                    DataTable dt1_2 = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=2");
                    int knowledgeCount1 = int.Parse(dt1_2.Rows[0][0].ToString());

                    DataTable dt1_3 = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=3");
                    int knowledgeCount2 = int.Parse(dt1_3.Rows[0][0].ToString());

                    DataTable dt1_1 = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=1");
                    int yuekaoCount = int.Parse(dt1_1.Rows[0][0].ToString());

                    // RQBT2, RQBT3 and RQBT4 count TabCheck 1, 2 and 3 items while the first
                    // header row is written; RQBT1 and RQBT5 count TabCheck 2 and 3 items in the
                    // second row to spot the last of each.
                    int RQBT1 = 0;
                    int RQBT2 = 0;
                    int RQBT3 = 0;
                    int RQBT4 = 0;
                    int RQBT5 = 0;
                    string year = "";
                    // Compares the month digits: the same month gives a title ending with the
                    // second day only, while different months also print the second month. The
                    // year is always taken from data1, so a range crossing a year end shows only
                    // the first year.
                    if (data1.Substring(5, 2) == data2.Substring(5, 2))
                    {
                        year = data1.Substring(0, 4) + "年" + data1.Substring(5, 2) + "月" + data1.Substring(8, 2) + "日至" + data2.Substring(8, 2) + "日";
                    }
                    else
                    {
                        year = data1.Substring(0, 4) + "年" + data1.Substring(5, 2) + "月" + data1.Substring(8, 2) + "日至" + data2.Substring(5, 2) + "月" + data2.Substring(8, 2) + "日";
                    }
                    msg.Append("<table border='0'    cellpadding='0'  cellspacing='0' ><tr><td valign='middle' align='center'><b>晨光学校班级常规管理周汇表</b></td></tr><tr><td valign='middle' align='right'>" + year + " 第" + B + "周&nbsp; &nbsp;</td></tr><tr><td>");
                    msg.Append("<table border='1' width='100%'   cellpadding='0'  cellspacing='0'   style='border-right: black 1.5px solid; border-top: black 1.5px solid; border-left: black 1.5px solid; border-bottom: black 1.5px solid'  >");
                    msg.Append("<tr><td valign='middle' align='center' rowspan='2' ><b>" + showclassName + "</b></td>");
                    // TabCheck 1 items span both header rows; the last one, found when the running
                    // count equals yuekaoCount, gets a thick right border that separates it from
                    // the grouped columns.
                    for (int b = 0; b < knowledgeCount; b++)//第一行表格的信息
                    {
                        if (qqqq1.Rows[b]["TabCheck"].ToString() == "1")
                        {
                            RQBT2 = RQBT2 + 1;
                            if (RQBT2 == yuekaoCount)
                            {
                                msg.Append("<td valign='middle' align='center' rowspan='2' style='border-right:black 1.5px solid '><b>" + qqqq1.Rows[b][1].ToString() + "</b></td>");
                            }
                            else
                            {
                                msg.Append("<td valign='middle' align='center' rowspan='2'   ><b>" + qqqq1.Rows[b][1].ToString() + "</b></td>");
                            }
                        }
                        else if (qqqq1.Rows[b]["TabCheck"].ToString() == "2")
                        {
                            RQBT3 = RQBT3 + 1;
                        }
                        else if (qqqq1.Rows[b]["TabCheck"].ToString() == "3")
                        {
                            RQBT4 = RQBT4 + 1;
                        }
                    }
                    // Each group's colspan is one more than its item count to cover the subtotal
                    // column added in the second row; for example, three TabCheck 2 items give
                    // RQBT3 = 4: the three item names plus 总分1. With zero items in a group the
                    // span is still 1 while no subtotal cell is written.
                    RQBT3 = RQBT3 + 1;
                    RQBT4 = RQBT4 + 1;
                    rowCount = RQBT2 + RQBT3 + RQBT4 + 4;
                    msg.Append("<td colspan='" + RQBT3 + "'valign='middle' align='center' style='border-right:black 1.5px solid ' >年级组常规检查60%</td><td colspan='" + RQBT4 + "' valign='middle' align='center' style='border-right:black 1.5px solid '>学生处抽查40%</td>");
                    // These three cells span both header rows and close the first row; every body
                    // row ends with the matching values in the same order: StaTotal, kkk,
                    // doubweekscore.
                    msg.Append("<td valign='middle' align='center' rowspan='2'><b>本周总分</b></td><td valign='middle' align='center' rowspan='2'><b>上周总分</b></td><td valign='middle' align='center' rowspan='2'><b>两周总分</b></td></tr>");
                    msg.Append("<tr>");

                    // Writes the TabCheck 2 item names, then 总分1 right after the last one, so the
                    // subtotal sits at the right edge of its group under the 60% heading.
                    for (int b = 0; b < knowledgeCount; b++)//第二行表格的信息
                    {
                        if (qqqq1.Rows[b]["TabCheck"].ToString() == "2")
                        {
                            msg.Append("<td valign='middle' align='center'><b>" + qqqq1.Rows[b][1].ToString() + "</b></td>");
                            RQBT1 = RQBT1 + 1;
                            if (knowledgeCount1 == RQBT1)
                            {
                                msg.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '><b>总分1</b></td>");
                            }
                        }

                    }

                    // Same pattern for TabCheck 3 items, ending with 总分2 under the 40% heading.
                    for (int b = 0; b < knowledgeCount; b++)
                    {
                        if (qqqq1.Rows[b]["TabCheck"].ToString() == "3")
                        {
                            msg.Append("<td valign='middle' align='center'><b>" + qqqq1.Rows[b][1].ToString() + "</b></td>");
                            RQBT5 = RQBT5 + 1;
                            if (knowledgeCount2 == RQBT5)
                            {
                                msg.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid ' ><b>总分2</b></td>");
                            }
                        }
                    }
                    msg.Append("</tr>");


                    // Selects one row per class of the grade for the current range, ordered by
                    // GraSort then ClaSort. kkk is the class's StaTotal at prevDate, and
                    // doubweekscore sums StaTotal over the current range and prevDate for the same
                    // class and TerId; the kkk subquery must return at most one row per class, or
                    // SQL Server rejects the query.
                    DataTable dt2 = db.DataTable("select *,(select StaTotal from N25_Traditional_Stats where StaTerId='" + TerId + "' and StaDate='" + prevDate + "'and StaClaId=a.StaClaId) as kkk, (select sum(StaTotal) from N25_Traditional_Stats where StaTerId=a.StaTerId and  StaClaId=a.StaClaId and StaDate in ('" + data1 + "~" + data2 + "','" + prevDate + "')) as doubweekscore  from N25_Traditional_Stats a  left join N25_Basic_Class on ClaId=StaClaId left join N25_Basic_Grade on GraId=ClaGraId  where  GraId='" + banji + "' and StaTerId='" + TerId + "' and StaDate='" + data1 + "~" + data2 + "'  order by GraSort,ClaSort     ");

                    if (dt2.Rows.Count > 0)
                    {
                        for (int C = 0; C < dt2.Rows.Count; C++)
                        {
                            // Per-row counters restart for each class so the thick borders and
                            // subtotal cells land at the same positions as in the header.
                            int yuekaoCOunt = 0;
                            int KONWLogeCount1 = 0;
                            int KONWLogeCount2 = 0;

                            msg.Append("<tr><td valign='middle' align='center'>" + dt2.Rows[C]["ClaName"].ToString() + "</td>");

                            for (int b = 0; b < knowledgeCount; b++)//填充月考项目
                            {
                                if (qqqq1.Rows[b]["TabCheck"].ToString() == "1")
                                {
                                    yuekaoCOunt = yuekaoCOunt + 1;
                                    if (yuekaoCOunt == yuekaoCount)
                                    {
                                        // Each item's score is read from the stats column named
                                        // Pro plus the first column of that item's row; a missing
                                        // column makes the DataRow indexer throw.
                                        msg.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '>" + dt2.Rows[C]["Pro" + qqqq1.Rows[b][0].ToString()].ToString() + "</td>");
                                    }
                                    else
                                    {
                                        msg.Append("<td valign='middle' align='center'>" + dt2.Rows[C]["Pro" + qqqq1.Rows[b][0].ToString()].ToString() + "</td>");
                                    }
                                }

                            }
                            for (int b = 0; b < knowledgeCount; b++)//填充年级组部分
                            {
                                if (qqqq1.Rows[b]["TabCheck"].ToString() == "2")
                                {
                                    msg.Append("<td valign='middle' align='center'>" + dt2.Rows[C]["Pro" + qqqq1.Rows[b][0].ToString()].ToString() + "</td>");
                                    KONWLogeCount1 = KONWLogeCount1 + 1;
                                    if (knowledgeCount1 == KONWLogeCount1)
                                    {
                                        // StaTotal_1 follows the last TabCheck 2 score, matching
                                        // the 总分1 header position.
                                        msg.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '>" + dt2.Rows[C]["StaTotal_1"].ToString() + "</td>");
                                    }
                                }
                            }
                            for (int b = 0; b < knowledgeCount; b++)//填充校务处部分
                            {
                                if (qqqq1.Rows[b]["TabCheck"].ToString() == "3")
                                {
                                    msg.Append("<td valign='middle' align='center'>" + dt2.Rows[C]["Pro" + qqqq1.Rows[b][0].ToString()].ToString() + "</td>");
                                    KONWLogeCount2 = KONWLogeCount2 + 1;
                                    if (knowledgeCount2 == KONWLogeCount2)
                                    {
                                        // StaTotal_2 likewise closes the TabCheck 3 group, under
                                        // 总分2.
                                        msg.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid'>" + dt2.Rows[C]["StaTotal_2"].ToString() + "</td>");
                                    }
                                }
                            }

                            // A DBNull value turns into empty text through ToString, so a class
                            // with no total at prevDate shows a blank last-week cell.
                            msg.Append("<td valign='middle' align='center'>" + dt2.Rows[C]["StaTotal"].ToString() + "</td><td valign='middle' align='center'>" + dt2.Rows[C]["kkk"].ToString() + "</td><td valign='middle' align='center'>" + dt2.Rows[C]["doubweekscore"].ToString() + "</td></tr>");

                        }
                    }
                    else
                    {
                        // Clearing discards the header already written, but execution continues
                        // after this branch, so the closing sentence and closing tags below are
                        // still appended to the returned string.
                        msg.Remove(0, msg.Length);
                        // The alert is emitted when the page renders; all three calls use the same
                        // type and key, and ASP.NET ignores a second registration with the same
                        // pair.
                        Page.ClientScript.RegisterStartupScript(typeof(string), "alert", "<script language='javascript' type='text/javascript'>alert('当前日期下没有可用的数据!!!')</script>");
                    }
                }
                #endregion
                #region 这种情况是单周统计的情况
                else
                {
                    // Reads the same item table and counts as the even branch, so the header built
                    // from them is identical.
                    DataTable qqqq1 = db.DataTable("select * from N25_Traditional_Table  ");
                    int knowledgeCount = qqqq1.Rows.Count;

                    DataTable dt1_2 = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=2");
                    int knowledgeCount1 = int.Parse(dt1_2.Rows[0][0].ToString());

                    DataTable dt1_3 = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=3");
                    int knowledgeCount2 = int.Parse(dt1_3.Rows[0][0].ToString());

                    DataTable dt1_1 = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=1");
                    int yuekaoCount = int.Parse(dt1_1.Rows[0][0].ToString());

                    int RQBT1 = 0;
                    int RQBT2 = 0;
                    int RQBT3 = 0;
                    int RQBT4 = 0;
                    int RQBT5 = 0;
                   

                    string year = "";
                    if (data1.Substring(5, 2) == data2.Substring(5, 2))
                    {
                        year = data1.Substring(0, 4) + "年" + data1.Substring(5, 2) + "月" + data1.Substring(8, 2) + "日至" + data2.Substring(8, 2) + "日";
                    }
                    else
                    {
                        year = data1.Substring(0, 4) + "年" + data1.Substring(5, 2) + "月" + data1.Substring(8, 2) + "日至" + data2.Substring(5, 2) + "月" + data2.Substring(8, 2) + "日";
                    }
                    // The title still prints B, here an odd week number.
                    msg.Append("<table border='0'    cellpadding='0'  cellspacing='0'><tr><td valign='middle' align='center'><b>晨光学校班级常规管理周汇表</b></td></tr><tr><td valign='middle' align='right'>" + year + " 第" + B + "周&nbsp; &nbsp;</td></tr><tr><td>");
                    msg.Append("<table border='1' width='100%'   cellpadding='0'  cellspacing='0' style='border-right: black 1.5px solid; border-top: black 1.5px solid; border-left: black 1.5px solid; border-bottom: black 1.5px solid'  >");
                    msg.Append("<tr><td valign='middle' align='center' rowspan='2' ><b>" + showclassName + "</b></td>");
                    for (int b = 0; b < knowledgeCount; b++)//第一行表格的信息
                    {
                        if (qqqq1.Rows[b]["TabCheck"].ToString() == "1")
                        {
                            RQBT2 = RQBT2 + 1;
                            if (RQBT2 == yuekaoCount)
                            {
                                msg.Append("<td valign='middle' align='center' rowspan='2' style='border-right:black 1.5px solid '  ><b>" + qqqq1.Rows[b][1].ToString() + "</b></td>");
                            }
                            else
                            {
                                msg.Append("<td valign='middle' align='center' rowspan='2'   ><b>" + qqqq1.Rows[b][1].ToString() + "</b></td>");
                            }
                        }
                        else if (qqqq1.Rows[b]["TabCheck"].ToString() == "2")
                        {
                            RQBT3 = RQBT3 + 1;
                        }
                        else if (qqqq1.Rows[b]["TabCheck"].ToString() == "3")
                        {
                            RQBT4 = RQBT4 + 1;
                        }
                    }
                    RQBT3 = RQBT3 + 1;
                    RQBT4 = RQBT4 + 1;
                    rowCount = RQBT2 + RQBT3 + RQBT4 + 4;
                    msg.Append("<td colspan='" + RQBT3 + "'valign='middle' align='center' style='border-right:black 1.5px solid ' >年级组常规检查60%</td><td colspan='" + RQBT4 + "' valign='middle' align='center' style='border-right:black 1.5px solid '>学生处抽查40%</td>");
                    msg.Append("<td valign='middle' align='center' rowspan='2'><b>本周总分</b></td><td valign='middle' align='center' rowspan='2'><b>上周总分</b></td><td valign='middle' align='center' rowspan='2'><b>两周总分</b></td></tr>");
                    msg.Append("<tr>");

                    for (int b = 0; b < knowledgeCount; b++)//第二行表格的信息
                    {
                        if (qqqq1.Rows[b]["TabCheck"].ToString() == "2")
                        {
                            msg.Append("<td valign='middle' align='center'><b>" + qqqq1.Rows[b][1].ToString() + "</b></td>");
                            RQBT1 = RQBT1 + 1;
                            if (knowledgeCount1 == RQBT1)
                            {
                                msg.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '><b>总分1</b></td>");
                            }
                        }

                    }

                    for (int b = 0; b < knowledgeCount; b++)
                    {
                        if (qqqq1.Rows[b]["TabCheck"].ToString() == "3")
                        {
                            msg.Append("<td valign='middle' align='center'><b>" + qqqq1.Rows[b][1].ToString() + "</b></td>");
                            RQBT5 = RQBT5 + 1;
                            if (knowledgeCount2 == RQBT5)
                            {
                                msg.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '><b>总分2</b></td>");
                            }
                        }
                    }
                    msg.Append("</tr>");

                    // The odd-week query needs no previous week: kkk is the constant 0 and
                    // doubweekscore is this week's StaTotal, so the shared row code below reads
                    // the same column names as the even branch.
                    DataTable dt2 = db.DataTable("select *,0 as kkk,StaTotal as doubweekscore from N25_Traditional_Stats left join N25_Basic_Class on ClaId=StaClaId left join N25_Basic_Grade on GraId=ClaGraId  where  GraId='" + banji + "' and StaTerId='" + TerId + "' and StaDate='" + data1 + "~" + data2 + "'  order by GraSort,ClaSort    ");
                    
                    if (dt2.Rows.Count > 0)
                    {
                        for (int C = 0; C < dt2.Rows.Count; C++)
                        {
                            // Counters restart per class exactly as in the even branch.
                            int yuekaoCOunt = 0;
                            int KONWLogeCount1 = 0;
                            int KONWLogeCount2 = 0;


                            msg.Append("<tr><td valign='middle' align='center'>" + dt2.Rows[C]["ClaName"].ToString() + "</td>");

                            for (int b = 0; b < knowledgeCount; b++)//填充月考项目
                            {
                                if (qqqq1.Rows[b]["TabCheck"].ToString() == "1")
                                {
                                    yuekaoCOunt = yuekaoCOunt + 1;
                                    if (yuekaoCOunt == yuekaoCount)
                                    {
                                        msg.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '>" + dt2.Rows[C]["Pro" + qqqq1.Rows[b][0].ToString()].ToString() + "</td>");
                                    }
                                    else
                                    {
                                        msg.Append("<td valign='middle' align='center'>" + dt2.Rows[C]["Pro" + qqqq1.Rows[b][0].ToString()].ToString() + "</td>");
                                    }
                                }

                            }
                            for (int b = 0; b < knowledgeCount; b++)//填充年级组部分
                            {
                                if (qqqq1.Rows[b]["TabCheck"].ToString() == "2")
                                {
                                    msg.Append("<td valign='middle' align='center'>" + dt2.Rows[C]["Pro" + qqqq1.Rows[b][0].ToString()].ToString() + "</td>");
                                    KONWLogeCount1 = KONWLogeCount1 + 1;
                                    if (knowledgeCount1 == KONWLogeCount1)
                                    {
                                        msg.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '>" + dt2.Rows[C]["StaTotal_1"].ToString() + "</td>");
                                    }
                                }
                            }
                            for (int b = 0; b < knowledgeCount; b++)//填充校务处部分
                            {
                                if (qqqq1.Rows[b]["TabCheck"].ToString() == "3")
                                {
                                    msg.Append("<td valign='middle' align='center'>" + dt2.Rows[C]["Pro" + qqqq1.Rows[b][0].ToString()].ToString() + "</td>");
                                    KONWLogeCount2 = KONWLogeCount2 + 1;
                                    if (knowledgeCount2 == KONWLogeCount2)
                                    {
                                        msg.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '>" + dt2.Rows[C]["StaTotal_2"].ToString() + "</td>");
                                    }
                                }
                            }

                            msg.Append("<td valign='middle' align='center'>" + dt2.Rows[C]["StaTotal"].ToString() + "</td><td valign='middle' align='center'>" + dt2.Rows[C]["kkk"].ToString() + "</td><td valign='middle' align='center'>" + dt2.Rows[C]["doubweekscore"].ToString() + "</td></tr>");

                        }
                    }
                    else
                    {
                        msg.Remove(0, msg.Length);
                        Page.ClientScript.RegisterStartupScript(typeof(string), "alert", "<script language='javascript' type='text/javascript'>alert('当前日期下没有可用的数据!!!')</script>");
                    }
                }
                #endregion

                // The closing sentence is built for both parities after either table body, naming
                // this week's better classes from GetSingleWeek for this grade, TerId and range.
                string text = "";
                string textdate = data1 + "~" + data2;
                text = showclassName + "年级获得本周较好班级的是:" + GetSingleWeek(banji, TerId, textdate) + "，";

                string temp1 = "";
                string temp2 = "";
                if (B % 2 == 0)
                {
                    temp1 = data1 + "~" + data2;
                    // Takes the two newest distinct ranges up to and including the current one;
                    // row 1 is then the range before it, found like prevDate but with <= instead
                    // of <.
                    DataTable grid_date = db.DataTable("select DISTINCT top 2   StaDate from N25_Traditional_Stats left join N25_Basic_Class on ClaId=StaClaId left join N25_Basic_Grade on GraId=ClaGraId where StaDate<='" + temp1 + "' and StaTerId='" + TerId + "' and  GraId='" + banji + "'  order by StaDate desc ");
                    if (grid_date.Rows.Count > 1)
                    {
                        // With fewer than two rows temp2 stays empty before Get_DoubleWeek_winner
                        // is called.
                        temp2 = grid_date.Rows[1]["StaDate"].ToString();
                    }
                    text = text + "&nbsp;&nbsp;获得两周优胜班级的是:" + Get_DoubleWeek_winner(banji, TerId, temp1, temp2) + "。";
                }
                else
                {
                    // Odd weeks print the two-week label with nothing after it.
                    text = text + "&nbsp;&nbsp;获得两周优胜班级的是:。";
                }
                


                // Closes the inner bordered table and puts the sentence beneath it, still inside
                // the outer table cell opened with the title markup.
                msg.Append("</table><div>" + text + "</div>");

               

                // Closes the outer layout table's cell, row and table.
                msg.Append("</td></tr></table>");
                #endregion
            }
            else//小于第一周的情况
            {
                // A B of zero ends with no markup at all, only the alert; unlike the inner no-data
                // branches, nothing is appended afterwards.
                msg.Remove(0, msg.Length);
                Page.ClientScript.RegisterStartupScript(typeof(string), "alert", "<script language='javascript' type='text/javascript'>alert('当前日期下没有可用的数据!!!')</script>");

            }
            // Yields the full report, the sentence and closing tags alone after an empty stats
            // query, or an empty string when B is zero.
            return msg.ToString();
        }
    }
}
