/*
 * Builds an HTML weekly summary of routine class-management scores for one grade and one date
 * range, ending with a line that names the best classes. The stored week count for the range picks
 * the path. If it is zero, the page gets an alert and no table. If it is even, each class row also
 * shows the previous stored range's total and a two-week sum. If it is odd, those two columns show
 * 0 and this week's total. In both paths the header and data loops walk the same item table in the
 * same order, so column positions stay aligned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
namespace SqlDBOperate
{
    public partial class N25Traditional
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal. Null is
        /// returned as null, and concatenating null into the query text adds nothing, so a null
        /// argument becomes an empty literal ''.
        /// </summary>
        private static string SqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// TerId, the range key data1 + "~" + data2 and the grade value selected in banji filter
        /// every query. banji's display text labels the table and the summary sentence. Page is
        /// used only to register an alert script. Returns the HTML fragment, or an empty string
        /// when the range has no stored week count.
        /// </summary>
        public string serch_Excel_1(string TerId, string data1, string data2, DropDownList banji, System.Web.UI.Page Page)
        {
            StringBuilder sb = new StringBuilder();
            int rsowNumber = 0;
            // Everything below depends on this count for the term, range key and grade. Zero skips
            // the table. Even and odd counts decide whether an earlier range is combined with this
            // one.
            int stasweekcount = this.N25_Traditional_Stats_weekcount_greid(TerId, data1 + "~" + data2, banji.SelectedValue);
            if (stasweekcount != 0)
            {
                // With an even count, the previous stored range is looked up so its total and a
                // two-week sum can be shown beside this week's total.
                if (stasweekcount % 2 == 0)
                {
                    string lastdate = "";
                    // StaDate holds "start~end" text, so the < comparison is a string comparison.
                    // It follows date order only while both keys use the same zero-padded
                    // year-month-day layout. The group by reduces one row per class to one row per
                    // range. Descending order puts the nearest earlier range in row 0.
                    DataTable lastdatetb = db.DataTable("select top 2 StaDate from N25_Traditional_Stats left join N25_Basic_Class on ClaId=StaClaId left join N25_Basic_Grade on GraId=ClaGraId" +
                        "   where StaTerId='" + SqlLiteral(TerId) + "' and StaDate<'" + SqlLiteral(data1) + "~" + SqlLiteral(data2) + "' and GraId='" + SqlLiteral(banji.SelectedValue) + "'  group by StaDate  order by StaDate desc");
                    // With no earlier range, lastdate stays empty, and the lookups for the
                    // last-week total and two-week sum compare against that empty key.
                    if (lastdatetb.Rows.Count > 0)
                    {
                        lastdate = lastdatetb.Rows[0][0].ToString();
                    }
                    // Item definitions. Column 0 forms the "Pro" column names read from the stats
                    // rows, column 1 is the header text, and TabCheck puts the item in group 1, 2
                    // or 3. This unsorted row order sets the left-to-right column order in every
                    // loop below.
                    DataTable xiangmutb = db.DataTable("select * from N25_Traditional_Table  ");
                    int xiangmucounttb = xiangmutb.Rows.Count;
                    // The group sizes from these COUNT queries let the loops spot the last item of
                    // each group. The last item gets a thick right border, or is followed by that
                    // group's subtotal column.
                    DataTable kk = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=2");
                    //判断需要显示的总分1
                    int count2 = int.Parse(kk.Rows[0][0].ToString());
                    DataTable k1 = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=3");
                    //判断需要显示的总分2
                    int count3 = int.Parse(k1.Rows[0][0].ToString());
                    DataTable k2 = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=1");
                    //统计值周1总分态度分
                    int count1 = int.Parse(k2.Rows[0][0].ToString());
                    // Running counters that advance as each group's items are met. countss and the
                    // counttab2/counttab3 pair serve the first header row, and countss2 and
                    // counttab1 serve the second.
                    int countss = 0;
                    int countss2 = 0;
                    int counttab1 = 0;
                    int counttab2 = 0;
                    int counttab3 = 0;
                    string datestr = "";
                    // data1 and data2 must use a yyyy-MM-dd layout: characters 0–3 are the year,
                    // 5–6 the month and 8–9 the day. Shorter strings make Substring throw. In the
                    // same month the heading shows year, month, start day and only the end day.
                    // Otherwise the end month is added too. The year of data2 is never shown.
                    if (data1.Substring(5, 2) == data2.Substring(5, 2))
                    {
                        datestr = data1.Substring(0, 4) + "年" + data1.Substring(5, 2) + "月" + data1.Substring(8, 2) + "日至" + data2.Substring(8, 2) + "日";
                    }
                    else
                    {
                        datestr = data1.Substring(0, 4) + "年" + data1.Substring(5, 2) + "月" + data1.Substring(8, 2) + "日至" + data2.Substring(5, 2) + "月" + data2.Substring(8, 2) + "日";
                    }
                    // The outer one-column table holds the title, the right-aligned range with its
                    // week number, and one cell that wraps the score table. That cell is closed
                    // after the summary sentence at the end.
                    sb.Append("<table border='0'    cellpadding='0'  cellspacing='0' ><tr><td valign='middle' align='center'><b>青山中学班级常规管理周汇表</b></td></tr><tr><td valign='middle' align='right'>" + datestr + " 第" + stasweekcount.ToString() + "周&nbsp; &nbsp;</td></tr><tr><td>");
                    sb.Append("<table border='1' width='100%'   cellpadding='0'  cellspacing='0'   style='border-right: black 1.5px solid; border-top: black 1.5px solid; border-left: black 1.5px solid; border-bottom: black 1.5px solid'  >");
                    // This top-left cell spans both header rows and shows the selected grade's
                    // display text.
                    sb.Append("<tr><td valign='middle' align='center' rowspan='2' ><b>" + banji.SelectedItem.Text + "</b></td>");
                    // First header row: each group-1 item gets a cell spanning both rows. Group-2
                    // and group-3 items are only counted here to size the two spanning headers.
                    // For example, with TabCheck values 1,1,2,2,3, count1 is 2 and the second
                    // group-1 cell gets the thick border.
                    for (int ii = 0; ii < xiangmucounttb; ii++)
                    {
                        if (xiangmutb.Rows[ii]["TabCheck"].ToString() == "1")
                        {
                            countss++;
                            // The running count equals the group size only at the last group-1
                            // item, which closes the group with a thick right border.
                            if (countss == count1)
                            {
                                sb.Append("<td valign='middle' align='center' rowspan='2' style='border-right:black 1.5px solid '><b>" + xiangmutb.Rows[ii][1].ToString() + "</b></td>");
                            }
                            else
                            {
                                sb.Append("<td valign='middle' align='center' rowspan='2'   ><b>" + xiangmutb.Rows[ii][1].ToString() + "</b></td>");
                            }
                        }
                        else if (xiangmutb.Rows[ii]["TabCheck"].ToString() == "2")
                        {
                            counttab2++;
                        }
                        else if (xiangmutb.Rows[ii]["TabCheck"].ToString() == "3")
                        {
                            counttab3++;
                        }
                    }
                    // One extra column for each group holds its subtotal. Two group-2 items
                    // therefore give a colspan of 3 (two items plus 总分1).
                    counttab2++;
                    counttab3++;
                    rsowNumber = countss + counttab2 + counttab3 + 4;
                    // These two headers sit above the group-2 and group-3 columns. Their colspans
                    // must match the cells written in the second header row.
                    sb.Append("<td colspan='" + counttab2.ToString() + "'valign='middle' align='center' style='border-right:black 1.5px solid ' >年级组常规检查60%</td><td colspan='" + counttab3.ToString() + "' valign='middle' align='center' style='border-right:black 1.5px solid '>学生处抽查40%</td>");
                    // The three trailing columns span both header rows: this week's total, last
                    // week's total and the two-week total.
                    sb.Append("<td valign='middle' align='center' rowspan='2'><b>本周总分</b></td><td valign='middle' align='center' rowspan='2'><b>上周总分</b></td><td valign='middle' align='center' rowspan='2'><b>两周总分</b></td></tr>");
                    sb.Append("<tr>");
                    // Second header row. All group-2 names come first and then all group-3 names,
                    // wherever they appear in the item table. Separate loops give this order, and
                    // the data rows repeat it.
                    for (int ii = 0; ii < xiangmucounttb; ii++)
                    {
                        if (xiangmutb.Rows[ii]["TabCheck"].ToString() == "2")
                        {
                            sb.Append("<td valign='middle' align='center'><b>" + xiangmutb.Rows[ii][1].ToString() + "<b></td>");
                            countss2++;
                            // When the running count reaches the group-2 size, the 总分1 header goes
                            // right after the last group-2 name.
                            if (count2 == countss2)
                            {
                                sb.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '><b>总分1</b></td>");
                            }
                        }
                    }
                    // Group-3 names follow, with 总分2 after the last of them. This again relies on
                    // the count from the TabCheck=3 query.
                    for (int ii = 0; ii < xiangmucounttb; ii++)
                    {
                        if (xiangmutb.Rows[ii]["TabCheck"].ToString() == "3")
                        {
                            sb.Append("<td valign='middle' align='center'><b>" + xiangmutb.Rows[ii][1].ToString() + "</b></td>");
                            counttab1++;
                            if (count3 == counttab1)
                            {
                                sb.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid ' ><b>总分2</b></td>");
                            }
                        }
                    }
                    sb.Append("</tr>");
                    // One row per class of the grade stored for this range, ordered by grade and
                    // then class sort order. select * supplies ClaName, the Pro columns and the
                    // StaTotal columns. kkk is the class's StaTotal on the earlier range.
                    // doubweekscore sums StaTotal over this range and the earlier one for the same
                    // class and term.
                    DataTable KK1 = db.DataTable("select *,(select StaTotal from N25_Traditional_Stats where StaTerId='" + SqlLiteral(TerId) + "' and StaDate='" + SqlLiteral(lastdate) + "'and StaClaId=a.StaClaId) as kkk, (select sum(StaTotal) from N25_Traditional_Stats where StaTerId=a.StaTerId and  StaClaId=a.StaClaId and StaDate in ('" + SqlLiteral(data1) + "~" + SqlLiteral(data2) + "','" + SqlLiteral(lastdate) + "')) as doubweekscore  from N25_Traditional_Stats a  left join N25_Basic_Class on ClaId=StaClaId left join N25_Basic_Grade on GraId=ClaGraId " +
                " where  GraId='" + SqlLiteral(banji.SelectedValue) + "' and StaTerId='" + SqlLiteral(TerId) + "' and StaDate='" + SqlLiteral(data1) + "~" + SqlLiteral(data2) + "'  order by GraSort,ClaSort     ");
                    if (KK1.Rows.Count > 0)
                    {
                        for (int y = 0; y < KK1.Rows.Count; y++)
                        {
                            // The counters restart for each class so subtotal placement and
                            // borders repeat on every row, just as in the header.
                            int countss1 = 0;
                            int counttab4 = 0;
                            int counttab5 = 0;
                            // The first cell shows the class name, under the grade label.
                            sb.Append("<tr><td valign='middle' align='center'>" + KK1.Rows[y]["ClaName"].ToString() + "</td>");
                            for (int ii = 0; ii < xiangmucounttb; ii++)
                            {
                                if (xiangmutb.Rows[ii]["TabCheck"].ToString() == "1")
                                {
                                    counttab5++;
                                    if (counttab5 == count1)
                                    {
                                        // Each item's value is read from the column named "Pro"
                                        // plus that item's column 0. For an item whose column 0 is
                                        // 7, that is Pro7. A missing column makes the DataRow
                                        // indexer throw.
                                        sb.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '>" + KK1.Rows[y]["Pro" + xiangmutb.Rows[ii][0].ToString()].ToString() + "</td>");
                                    }
                                    else
                                    {
                                        sb.Append("<td valign='middle' align='center'>" + KK1.Rows[y]["Pro" + xiangmutb.Rows[ii][0].ToString()].ToString() + "</td>");
                                    }
                                }
                            }
                            for (int ii = 0; ii < xiangmucounttb; ii++)
                            {
                                if (xiangmutb.Rows[ii]["TabCheck"].ToString() == "2")
                                {
                                    // Group-2 values follow in the same order as the second header
                                    // row.
                                    sb.Append("<td valign='middle' align='center'>" + KK1.Rows[y]["Pro" + xiangmutb.Rows[ii][0].ToString()].ToString() + "</td>");
                                    countss1++;
                                    if (count2 == countss1)
                                    {
                                        // StaTotal_1 is written after the last group-2 value,
                                        // under the 总分1 header.
                                        sb.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '>" + KK1.Rows[y]["StaTotal_1"].ToString() + "</td>");
                                    }
                                }
                            }
                            for (int ii = 0; ii < xiangmucounttb; ii++)
                            {
                                if (xiangmutb.Rows[ii]["TabCheck"].ToString() == "3")
                                {

                                    // Group-3 values follow, matching the group-3 header names.
                                    sb.Append("<td valign='middle' align='center'>" + KK1.Rows[y]["Pro" + xiangmutb.Rows[ii][0].ToString()].ToString() + "</td>");
                                    counttab4++;
                                    if (count3 == counttab4)
                                    {
                                        // StaTotal_2 is written after the last group-3 value,
                                        // under the 总分2 header.
                                        sb.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid'>" + KK1.Rows[y]["StaTotal_2"].ToString() + "</td>");
                                    }
                                }
                            }
                            // The three trailing values line up with this week, last week and the
                            // two-week headers. A database null prints as an empty cell, because
                            // DBNull.ToString() returns an empty string.
                            sb.Append("<td valign='middle' align='center'>" + KK1.Rows[y]["StaTotal"].ToString() + "</td><td valign='middle' align='center'>" + KK1.Rows[y]["kkk"].ToString() + "</td><td valign='middle' align='center'>" + KK1.Rows[y]["doubweekscore"].ToString() + "</td></tr>");
                        }
                    }
                    else
                    {
                        // With no class rows for the range, the built HTML is dropped and an alert
                        // is registered instead. ASP.NET registers a given type and key pair only
                        // once per page, so repeated calls still show a single alert.
                        sb.Remove(0, sb.Length);
                        Page.ClientScript.RegisterStartupScript(typeof(string), "alert", "<script language='javascript' type='text/javascript'>alert('当前日期下没有可用的数据!!!')</script>");
                    }
                }
                else
                {
                    // Odd count: same header layout as the even branch, but no earlier range is
                    // looked up.
                    DataTable xiangmutb = db.DataTable("select * from N25_Traditional_Table  ");
                    int xiangmucounttb = xiangmutb.Rows.Count;
                    DataTable kk = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=2");
                    //判断需要显示的总分1
                    int count2 = int.Parse(kk.Rows[0][0].ToString());
                    DataTable k1 = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=3");
                    //判断需要显示的总分2
                    int count3 = int.Parse(k1.Rows[0][0].ToString());
                    DataTable k2 = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=1");
                    //统计值周1总分态度分
                    int count1 = int.Parse(k2.Rows[0][0].ToString());
                    int countss = 0;
                    int countss2 = 0;
                    int counttab1 = 0;
                    int counttab2 = 0;
                    int counttab3 = 0;
                    string datestr = "";
                    // Same date-heading rule as the even branch: the end month appears only when
                    // it differs from the start month.
                    if (data1.Substring(5, 2) == data2.Substring(5, 2))
                    {
                        datestr = data1.Substring(0, 4) + "年" + data1.Substring(5, 2) + "月" + data1.Substring(8, 2) + "日至" + data2.Substring(8, 2) + "日";
                    }
                    else
                    {
                        datestr = data1.Substring(0, 4) + "年" + data1.Substring(5, 2) + "月" + data1.Substring(8, 2) + "日至" + data2.Substring(5, 2) + "月" + data2.Substring(8, 2) + "日";
                    }
                    sb.Append("<table border='0'    cellpadding='0'  cellspacing='0'><tr><td valign='middle' align='center'><b>青山中学班级常规管理周汇表</b></td></tr><tr><td valign='middle' align='right'>" + datestr + " 第" + stasweekcount.ToString() + "周&nbsp; &nbsp;</td></tr><tr><td>");
                    sb.Append("<table border='1' width='100%'   cellpadding='0'  cellspacing='0' style='border-right: black 1.5px solid; border-top: black 1.5px solid; border-left: black 1.5px solid; border-bottom: black 1.5px solid'  >");
                    sb.Append("<tr><td valign='middle' align='center' rowspan='2' ><b>" + banji.SelectedItem.Text + "</b></td>");
                    for (int ii = 0; ii < xiangmucounttb; ii++)
                    {
                        if (xiangmutb.Rows[ii]["TabCheck"].ToString() == "1")
                        {
                            countss++;
                            if (countss == count1)
                            {
                                sb.Append("<td valign='middle' align='center' rowspan='2' style='border-right:black 1.5px solid '  ><b>" + xiangmutb.Rows[ii][1].ToString() + "</b></td>");
                            }
                            else
                            {
                                sb.Append("<td valign='middle' align='center' rowspan='2'   ><b>" + xiangmutb.Rows[ii][1].ToString() + "</b></td>");
                            }
                        }
                        else if (xiangmutb.Rows[ii]["TabCheck"].ToString() == "2")
                        {
                            counttab2++;
                        }
                        else if (xiangmutb.Rows[ii]["TabCheck"].ToString() == "3")
                        {
                            counttab3++;
                        }
                    }
                    // As in the even branch, each count gains one column for its subtotal, so the
                    // spanning headers cover the 总分 cells.
                    counttab2++;
                    counttab3++;
                    rsowNumber = countss + counttab2 + counttab3 + 4;
                    sb.Append("<td colspan='" + counttab2.ToString() + "'valign='middle' align='center' style='border-right:black 1.5px solid ' >年级组常规检查60%</td><td colspan='" + counttab3.ToString() + "' valign='middle' align='center' style='border-right:black 1.5px solid '>学生处抽查40%</td>");
                    sb.Append("<td valign='middle' align='center' rowspan='2'><b>本周总分</b></td><td valign='middle' align='center' rowspan='2'><b>上周总分</b></td><td valign='middle' align='center' rowspan='2'><b>两周总分</b></td></tr>");
                    sb.Append("<tr>");
                    for (int ii = 0; ii < xiangmucounttb; ii++)
                    {
                        if (xiangmutb.Rows[ii]["TabCheck"].ToString() == "2")
                        {
                            sb.Append("<td valign='middle' align='center'><b>" + xiangmutb.Rows[ii][1].ToString() + "</b></td>");
                            countss2++;
                            if (count2 == countss2)
                            {
                                sb.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '><b>总分1</b></td>");
                            }
                        }
                    }
                    for (int ii = 0; ii < xiangmucounttb; ii++)
                    {
                        if (xiangmutb.Rows[ii]["TabCheck"].ToString() == "3")
                        {
                            sb.Append("<td valign='middle' align='center'><b>" + xiangmutb.Rows[ii][1].ToString() + "</b></td>");
                            counttab1++;
                            if (count3 == counttab1)
                            {
                                sb.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '><b>总分2</b></td>");
                            }
                        }
                    }
                    sb.Append("</tr>");
                    // No earlier range is combined here. kkk is the constant 0 and doubweekscore
                    // is just StaTotal, so the last-week column shows 0 and the two-week column
                    // repeats this week's total.
                    DataTable KK1 = db.DataTable("select *,0 as kkk,StaTotal as doubweekscore from N25_Traditional_Stats left join N25_Basic_Class on ClaId=StaClaId left join N25_Basic_Grade on GraId=ClaGraId" +
                " where  GraId='" + SqlLiteral(banji.SelectedValue) + "' and StaTerId='" + SqlLiteral(TerId) + "' and StaDate='" + SqlLiteral(data1) + "~" + SqlLiteral(data2) + "'  order by GraSort,ClaSort    ");
                    if (KK1.Rows.Count > 0)
                    {
                        for (int y = 0; y < KK1.Rows.Count; y++)
                        {
                            int countss1 = 0;
                            int counttab4 = 0;
                            int counttab5 = 0;
                            sb.Append("<tr><td valign='middle' align='center'>" + KK1.Rows[y]["ClaName"].ToString() + "</td>");
                            for (int ii = 0; ii < xiangmucounttb; ii++)
                            {
                                if (xiangmutb.Rows[ii]["TabCheck"].ToString() == "1")
                                {
                                    counttab5++;
                                    if (counttab5 == count1)
                                    {
                                        sb.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '>" + KK1.Rows[y]["Pro" + xiangmutb.Rows[ii][0].ToString()].ToString() + "</td>");
                                    }
                                    else
                                    {
                                        sb.Append("<td valign='middle' align='center'>" + KK1.Rows[y]["Pro" + xiangmutb.Rows[ii][0].ToString()].ToString() + "</td>");
                                    }
                                }
                            }
                            for (int ii = 0; ii < xiangmucounttb; ii++)
                            {
                                if (xiangmutb.Rows[ii]["TabCheck"].ToString() == "2")
                                {
                                    sb.Append("<td valign='middle' align='center'>" + KK1.Rows[y]["Pro" + xiangmutb.Rows[ii][0].ToString()].ToString() + "</td>");
                                    countss1++;
                                    if (count2 == countss1)
                                    {
                                        sb.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '>" + KK1.Rows[y]["StaTotal_1"].ToString() + "</td>");
                                    }
                                }
                            }
                            for (int ii = 0; ii < xiangmucounttb; ii++)
                            {
                                if (xiangmutb.Rows[ii]["TabCheck"].ToString() == "3")
                                {

                                    sb.Append("<td valign='middle' align='center'>" + KK1.Rows[y]["Pro" + xiangmutb.Rows[ii][0].ToString()].ToString() + "</td>");
                                    counttab4++;
                                    if (count3 == counttab4)
                                    {
                                        sb.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '>" + KK1.Rows[y]["StaTotal_2"].ToString() + "</td>");
                                    }
                                }
                            }
                            // Same three trailing cells as the even branch, filled from the
                            // constants selected above.
                            sb.Append("<td valign='middle' align='center'>" + KK1.Rows[y]["StaTotal"].ToString() + "</td><td valign='middle' align='center'>" + KK1.Rows[y]["kkk"].ToString() + "</td><td valign='middle' align='center'>" + KK1.Rows[y]["doubweekscore"].ToString() + "</td></tr>");
                        }
                    }
                    else
                    {
                        sb.Remove(0, sb.Length);
                        Page.ClientScript.RegisterStartupScript(typeof(string), "alert", "<script language='javascript' type='text/javascript'>alert('当前日期下没有可用的数据!!!')</script>");
                    }
                }
                // 加入文字展示班级状况
                string showclass = "";
                // Rebuilds the same range key the stats queries used, to pass to the single-week
                // lookup.
                string datas = data1 + "~" + data2;
                // The single-week result is inserted into the HTML as it is returned.
                showclass = banji.SelectedItem.Text + "年级获得本周较好班级的是:" + GetSingleWeek(banji.SelectedValue, TerId, datas) + "，";
                string laststartdate = "";
                string laststartdate2 = "";
                // The same parity as above decides whether a two-week winner can be named.
                if (stasweekcount % 2 == 0)
                {
                    laststartdate = data1 + "~" + data2;
                    // Because of <=, the current range comes back as row 0 and the nearest earlier
                    // range as row 1. DISTINCT keeps one row per range.
                    DataTable KK12 = db.DataTable("select DISTINCT top 2   StaDate from N25_Traditional_Stats left join N25_Basic_Class on ClaId=StaClaId left join N25_Basic_Grade on GraId=ClaGraId "+
                        "where StaDate<='" + SqlLiteral(laststartdate) + "' and StaTerId='" + SqlLiteral(TerId) + "' and  GraId='"+SqlLiteral(banji.SelectedValue)+"'  order by StaDate desc ");
                    // With only one stored range, laststartdate2 stays empty and is still passed
                    // to the two-week lookup.
                    if (KK12.Rows.Count > 1)
                    {
                        laststartdate2 = KK12.Rows[1]["StaDate"].ToString();
                    }
                    // The current and previous range keys go to the two-week lookup, and its
                    // result is placed after the label.
                    showclass = showclass + "&nbsp;&nbsp;获得两周优胜班级的是:" + Get_DoubleWeek_winner(banji.SelectedValue, TerId, laststartdate, laststartdate2) + "。";
                }
                else
                {
                    // For an odd count the two-week label is printed with nothing after it.
                    showclass = showclass + "&nbsp;&nbsp;获得两周优胜班级的是:。";
                }
                // Closes the score table opened inside the outer cell, then adds the summary
                // sentence beneath it.
                sb.Append("</table><div>" + showclass + "</div>");
                // Closes the cell, row and outer table opened with the title.
                sb.Append("</td></tr></table>");
            }
            else
            {
                // A zero week count means nothing has been appended yet, so the result is an empty
                // string and only the alert reaches the page.
                sb.Remove(0, sb.Length);
                Page.ClientScript.RegisterStartupScript(typeof(string), "alert", "<script language='javascript' type='text/javascript'>alert('当前日期下没有可用的数据!!!')</script>");
            }
            // Returns the built fragment, which is empty when the week count is zero.
            return sb.ToString();
        }
    }
}
