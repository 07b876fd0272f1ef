/*
 * Builds one HTML report of weekly class routine check scores for the grades named 初一, 初二 and 初三
 * and returns it as a string for a web page. serch_Excel_all first looks up each grade's GraId.
 * For each grade it then asks N25_Traditional_Stats_weekcount_greid for a week number, using the
 * term and a start~end period key. A zero result skips the grade. An even number adds
 * previous-week and two-week figures, while an odd number shows 0 and the current total there.
 * Each grade block reads the check item table to lay out grouped headers, writes one row per class
 * from N25_Traditional_Stats, and adds a winners line from GetSingleWeek and, in even weeks,
 * Get_DoubleWeek_winner. The score_1, score_2 and score_3 flags are shared by all three blocks and
 * decide at the end whether the HTML is kept or replaced by a browser alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DB_DLL;
using System.Data;

namespace SqlDBOperate
{

    /// <summary>
    /// 班级常规包含级部汇总周检查表和打分
    /// </summary>
    public partial class N25Traditional
    {

        /// <summary>
        /// 获取班级常规三个年级周统计 查询
        /// </summary>
        /// <param name="TerId">期号ID</param>
        /// <param name="data1">日期1</param>
        /// <param name="data2">日期2</param>
        /// <param name="Page">page对象</param>
        /// <returns></returns>
        public string serch_Excel_all(string TerId, string data1, string data2, System.Web.UI.Page Page)
        {
            #region 变量
            // Each grade id stays empty when no N25_Basic_Grade row has exactly that name. The
            // empty id is still passed on to the week count, the stats queries and the winner
            // helpers below, so that grade's block depends on what they return for an empty id.
            string greid_1 = "";
            string greid_2 = "";
            string greid_3 = "";
            // Only the first returned row is read, so if two grade rows share a name, the one the
            // database happens to return first is used.
            string sql = "select    GraId from N25_Basic_Grade where GraName='" + "初一" + "'";
            System.Data.DataTable gre_1;
            gre_1 = db.DataTable(sql);
            if (gre_1.Rows.Count > 0)
            {
                greid_1 = gre_1.Rows[0]["GraId"].ToString();
            }
            // The sql string and the gre_1 table are reused for the second and third lookups. Each
            // lookup overwrites the previous result only after its id has been copied out.
            sql = "select GraId from N25_Basic_Grade where GraName='" + "初二" + "'";
            gre_1 = db.DataTable(sql);
            if (gre_1.Rows.Count > 0)
            {
                greid_2 = gre_1.Rows[0]["GraId"].ToString();
            }
            sql = "select GraId from N25_Basic_Grade where GraName='" + "初三" + "'";
            gre_1 = db.DataTable(sql);
            if (gre_1.Rows.Count > 0)
            {
                greid_3 = gre_1.Rows[0]["GraId"].ToString();
            }

            // Each flag starts at 1 and is set to 0 when its grade has week number 0 or no class
            // rows for the period. Only when all three end up 0 is the output thrown away, so a
            // single grade with data keeps the whole report.
            int score_1 = 1;
            int score_2 = 1;
            int score_3 = 1;
            // Doubling each single quote keeps the term id inside its SQL string literal, and a
            // null TerId becomes an empty string here. The unescaped TerId is what the helper
            // methods receive.
            string terid_sql = (TerId ?? "").Replace("'", "''");
            // A week is stored in StaDate as the text start~end, so this combined key is used both
            // for equality and for < and <= comparisons that find earlier weeks. Text comparison
            // follows date order only while every key starts with a date in the same fixed-width
            // layout.
            string date_sql = (data1 + "~" + data2).Replace("'", "''");

            #endregion
            // The outer layout is a borderless one-column table whose first row is the bold
            // centred report heading. Each grade then appends a caption row and a nested table
            // inside it.
            System.Text.StringBuilder strlog = new System.Text.StringBuilder();
            strlog.Append("<table border='0'    cellpadding='0'  cellspacing='0'>" +
                "<tr><td valign='middle' align='center'><b>晨星学校班级常规管理周汇表</b></td></tr>");
            // title is built once and reused in the caption of every grade, so all three grades
            // show the same period text.
            string title = "";
            int weekcount = 0;
            // The dates are cut by fixed position: year at characters 0-3, month at 5-6 and day at
            // 8-9. Both strings therefore need at least ten characters in that layout, or
            // Substring throws ArgumentOutOfRangeException. Only the month positions decide which
            // title form is used, and the year always comes from data1.
            if (data1.Substring(5, 2) == data2.Substring(5, 2))
            {
                // Within one month, a start of month M1 day D1 and an end of day D2 give the year
                // followed by 年M1月D1日至D2日, with the second month left out.
                title = data1.Substring(0, 4) + "年" + data1.Substring(5, 2) + "月" + data1.Substring(8, 2) + "日至" + data2.Substring(8, 2) + "日";
            }
            else
            {
                // Across months the end month is written too, giving the year followed by
                // 年M1月D1日至M2月D2日.
                title = data1.Substring(0, 4) + "年" + data1.Substring(5, 2) + "月" + data1.Substring(8, 2) + "日至" + data2.Substring(5, 2) + "月" + data2.Substring(8, 2) + "日";
            }
            #region 初一
            int cout_4 = 0;
            #region 
            // The week number is used in three ways: zero skips the grade, its parity picks the
            // layout branch, and its value is printed in the caption.
            weekcount = N25_Traditional_Stats_weekcount_greid(TerId, data1 + "~" + data2, greid_1);
            #endregion
            if (weekcount != 0)
            {

                // The caption row puts the title and 第N周 at the right. It then opens a row and a
                // cell, and the nested grade table is written inside that cell.
                strlog.Append(" <tr><td valign='middle' align='right'>" + title + " 第" + weekcount + "周&nbsp; &nbsp;</td></tr>" +
                       "<tr><td>");
                // Even week numbers read the previous stats date to fill 上周总分 and 两周总分 from stored
                // totals. Odd week numbers take the else branch, which reads no earlier week.
                if (weekcount % 2 == 0)
                {
                    #region 双
                    #region 
                    #region


                    #region
                    // weeksql becomes the newest StaDate for this term and grade that sorts before
                    // the current key. It stays empty when no earlier week exists, and then the
                    // previous-week lookups below find nothing unless some row has an empty
                    // StaDate.
                    string weeksql = "";
                    // Grouping by StaDate collapses the many class rows of one week into a single
                    // value. Ordering descending puts the newest earlier week first, and only row
                    // 0 is read even though two rows are requested.
                    DataTable datatadate = db.DataTable("select top 2 StaDate from N25_Traditional_Stats left join N25_Basic_Class on ClaId=StaClaId left join N25_Basic_Grade on GraId=ClaGraId   where StaTerId='" + terid_sql + "' and StaDate<'" + date_sql + "' and GraId='" + greid_1 + "'  group by StaDate  order by StaDate desc");
                    if (datatadate.Rows.Count > 0)
                    {
                        weeksql = datatadate.Rows[0][0].ToString();
                    }
                    #endregion
                    //检查表
                    DataTable tabtable = db.DataTable("select * from N25_Traditional_Table  ");
                    //检查项目总数
                    int tabcout = tabtable.Rows.Count;
                    //年级组检查项目总数
                    DataTable dadf = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=2");
                    // A COUNT query always returns exactly one row, so Rows[0][0] exists even when
                    // no item has this TabCheck value; the count is then 0. int.Parse on its text
                    // gives the number of TabCheck 2 items.
                    int tabcout_2 = int.Parse(dadf.Rows[0][0].ToString());
                    //学生处检查项目总数
                    DataTable data66 = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=3");
                    // tabcout_3 counts the TabCheck 3 items and is used to find the last of them,
                    // after which the 总分2 subtotal is placed.
                    int tabcout_3 = int.Parse(data66.Rows[0][0].ToString());
                    // The dadf variable is reused for the TabCheck 1 count. tabcout_4 marks the
                    // last of those items, whose cell gets the thick right border that separates
                    // the plain items from the two checked groups.
                    dadf = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=1");
                    int tabcout_4 = int.Parse(dadf.Rows[0][0].ToString());
                    // xx, yy and kl count TabCheck 2, 3 and 1 items as the header loops pass them,
                    // so each loop can spot the last item of its group. count_2 and df count
                    // groups 2 and 3 to size their spanning headings.
                    int xx = 0;
                    int yy = 0;
                    int kl = 0;
                    int count_2 = 0;
                    int df = 0;
                    //拼接 表头TabCheck 类别 1是项目检查分数 2是年级组抽查分数 3是级部抽查分数
                    #region
                    strlog.Append("<table border='1' width='100%'   cellpadding='0'  cellspacing='0'  style='border-right: black 1.5px solid; border-top: black 1.5px solid; border-left: black 1.5px solid; border-bottom: black 1.5px solid' >");
                    // The grade name cell spans both header rows, as does each TabCheck 1 item
                    // name written next.
                    strlog.Append("<tr><td valign='middle' align='center' rowspan='2' > <b>初一</b></td>");
                    // One pass writes the TabCheck 1 item names into the first header row and
                    // counts the items of the other two groups. Those groups get a single spanning
                    // heading here and their item names in the second row.
                    for (int i = 0; i < tabcout; i++)
                    {
                        if (tabtable.Rows[i]["TabCheck"].ToString() == "1")
                        {
                            kl = kl + 1;
                            // Only the item where kl reaches tabcout_4 gets the thick right
                            // border. With three TabCheck 1 items, the third one passed is
                            // bordered.
                            if (kl == tabcout_4)
                            {
                                strlog.Append("<td valign='middle' align='center' rowspan='2' style='border-right:black 1.5px solid '><b>" + tabtable.Rows[i][1].ToString() + "</b></td>");
                            }
                            else
                            {
                                strlog.Append("<td valign='middle' align='center' rowspan='2'   ><b>" + tabtable.Rows[i][1].ToString() + "</b></td>");
                            }
                        }
                        else if (tabtable.Rows[i]["TabCheck"].ToString() == "2")
                        {
                            count_2 = count_2 + 1;
                        }
                        else if (tabtable.Rows[i]["TabCheck"].ToString() == "3")
                        {
                            df = df + 1;
                        }
                    }

                    // Each checked group gets one extra column for its subtotal, 总分1 or 总分2. For
                    // example, 4 TabCheck 2 items give count_2 = 5, and the group heading spans 5
                    // columns.
                    count_2 = count_2 + 1;
                    df = df + 1;

                    cout_4 = kl + count_2 + df + 4;
                    // The two group headings carry the labels 60% and 40%. No weighting is
                    // computed in this method; the class rows show totals exactly as stored.
                    strlog.Append("<td colspan='" + count_2 + "'" + "valign='middle' align='center' style='border-right:black 1.5px solid ' >年级组常规检查60%</td>" +
                        "<td colspan='" + df + "'" + " valign='middle' align='center' style='border-right:black 1.5px solid '>学生处抽查40%</td>");
                    // 本周总分, 上周总分 and 两周总分 span both header rows and line up with the last three
                    // cells of every class row, which come from StaTotal, kkk and doubweekscore.
                    strlog.Append("<td valign='middle' align='center' rowspan='2'><b>本周总分</b></td>" +
                        "<td valign='middle' align='center' rowspan='2'><b>上周总分</b></td>" +
                        "<td valign='middle' align='center' rowspan='2'><b>两周总分</b></td></tr>");
                    // The second header row holds the TabCheck 2 item names followed by the
                    // TabCheck 3 item names, and each group is closed by its subtotal heading.
                    strlog.Append("<tr>");
                    //年级组检查项目姓名
                    #region
                    for (int i = 0; i < tabcout; i++)
                    {
                        if (tabtable.Rows[i]["TabCheck"].ToString() == "2")
                        {
                            strlog.Append("<td valign='middle' align='center'><b>" + tabtable.Rows[i][1].ToString() + "</b></td>");
                            xx = xx + 1;
                            // 总分1 is written right after the TabCheck 2 item where xx reaches
                            // tabcout_2. This places it after the last item of the group and gives
                            // it the group's right border, matching where StaTotal_1 appears in
                            // each class row.
                            if (tabcout_2 == xx)
                            {
                                strlog.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '><b>" + "总分1" + "</b></td>");
                            }
                        }
                    }
                    #endregion
                    //学生处检查项目姓名
                    #region
                    for (int i = 0; i < tabcout; i++)
                    {
                        if (tabtable.Rows[i]["TabCheck"].ToString() == "3")
                        {
                            strlog.Append("<td valign='middle' align='center' ><b>" + tabtable.Rows[i][1].ToString() + "</b></td>");
                            yy = yy + 1;
                            // 总分2 follows the last TabCheck 3 item in the same way, and its thick
                            // border closes the checked columns before the three total columns.
                            if (tabcout_3 == yy)
                            {
                                strlog.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid ' ><b>" + "总分2" + "</b></td>");
                            }
                        }
                    }
                    #endregion
                    // This closes the second header row. The class rows that follow each have the
                    // same column sequence.
                    strlog.Append("</tr>");
                    #endregion


                    #region 查询行



                    //统计表，班级班主任，
                    DataTable Tran_Sta_Tab = db.DataTable("select *,(select StaTotal from N25_Traditional_Stats where StaTerId='" + terid_sql + "' and StaDate='" + weeksql +
                            "'and StaClaId=a.StaClaId) as kkk, (select sum(StaTotal) from N25_Traditional_Stats where StaTerId=a.StaTerId and  StaClaId=a.StaClaId and StaDate in ('" + date_sql + "','" + weeksql + "')) as doubweekscore " +
                            " from N25_Traditional_Stats a  left join N25_Basic_Class on ClaId=StaClaId left join N25_Basic_Grade on GraId=ClaGraId  where  GraId='" + greid_1 + "' and StaTerId='" + terid_sql + "' and StaDate='" + date_sql + "'  order by GraSort,ClaSort     ");
                    //班级个数
                    if (Tran_Sta_Tab.Rows.Count > 0)
                    {
                        // Each stats row becomes one table row. It holds the class name, then the
                        // TabCheck 1, 2 and 3 scores in header order with each group's subtotal,
                        // then the three totals.
                        for (int i = 0; i < Tran_Sta_Tab.Rows.Count; i++)
                        {
                            // x, y and by restart for every class, so the last-item tests mark the
                            // same columns on each row as in the header.
                            int x = 0;
                            int y = 0;
                            int by = 0;
                            strlog.Append("<tr><td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["ClaName"].ToString() + "</td>");
                            #region
                            for (int i2 = 0; i2 < tabcout; i2++)
                            {
                                if (tabtable.Rows[i2]["TabCheck"].ToString() == "1")
                                {
                                    by = by + 1;
                                    if (tabcout_4 == by)
                                    {
                                        // A score is read from the stats column named Pro followed
                                        // by the item id in column 0, so an item with id 7 reads
                                        // Pro7. If an item has no such column, the DataRow indexer
                                        // throws ArgumentException and the whole report fails.
                                        strlog.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '>" + Tran_Sta_Tab.Rows[i]["Pro" + tabtable.Rows[i2][0].ToString()].ToString() + "</td>");
                                    }
                                    else
                                    {
                                        strlog.Append("<td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["Pro" + tabtable.Rows[i2][0].ToString()].ToString() + "</td>");
                                    }
                                }
                            }
                            #endregion
                            #region
                            for (int i2 = 0; i2 < tabcout; i2++)
                            {

                                if (tabtable.Rows[i2]["TabCheck"].ToString() == "2")
                                {
                                    //                            项目id      项目名称
                                    strlog.Append("<td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["Pro" + tabtable.Rows[i2][0].ToString()].ToString() + "</td>");
                                    x = x + 1;
                                    if (tabcout_2 == x)
                                    {
                                        // StaTotal_1 is placed right after the last TabCheck 2
                                        // score, under the 总分1 heading, with the same thick right
                                        // border.
                                        strlog.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '>" + Tran_Sta_Tab.Rows[i]["StaTotal_1"].ToString() + "</td>");
                                    }
                                }
                            }
                            #endregion
                            #region
                            for (int i2 = 0; i2 < tabcout; i2++)
                            {
                                if (tabtable.Rows[i2]["TabCheck"].ToString() == "3")
                                {
                                    strlog.Append("<td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["Pro" + tabtable.Rows[i2][0].ToString()].ToString() + "</td>");
                                    y = y + 1;
                                    if (tabcout_3 == y)
                                    {
                                        // StaTotal_2 likewise follows the last TabCheck 3 score,
                                        // under the 总分2 heading.
                                        strlog.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '>" + Tran_Sta_Tab.Rows[i]["StaTotal_2"].ToString() + "</td>");
                                    }
                                }
                            }
                            #endregion
                            // Database nulls, such as kkk when the previous week has no row for
                            // this class, print as empty cells, because DBNull.ToString returns an
                            // empty string.
                            strlog.Append("<td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["StaTotal"].ToString() + "</td><td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["kkk"].ToString() + "</td><td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["doubweekscore"].ToString() + "</td></tr>");
                        }
                    }
                    else
                    {
                        // When the grade has a week number but no stats rows, its caption and
                        // header stay in the output with no class rows under them. Only its flag
                        // is cleared.
                        score_1 = 0;
                    }
                    #endregion
                    #endregion
                    #endregion
                    #endregion
                }
                else
                {
                    #region 单
                    #region 
                    #region


                    //检查表
                    DataTable tabtable = db.DataTable("select * from N25_Traditional_Table  ");
                    //检查项目总数
                    int tabcout = tabtable.Rows.Count;
                    //年级组检查项目总数
                    DataTable dadf = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=2");
                    // From here to the class query, the odd-week branch repeats the even-week
                    // header code, including the 上周总分 and 两周总分 headings, with only small styling
                    // differences.
                    int tabcout_2 = int.Parse(dadf.Rows[0][0].ToString());
                    //学生处检查项目总数
                    DataTable data66 = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=3");
                    int tabcout_3 = int.Parse(data66.Rows[0][0].ToString());
                    dadf = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=1");
                    int tabcout_4 = int.Parse(dadf.Rows[0][0].ToString());
                    int xx = 0;
                    int yy = 0;
                    int kl = 0;
                    int count_2 = 0;
                    int df = 0;
                    //拼接 表头TabCheck 类别 1是项目检查分数 2是年级组抽查分数 3是级部抽查分数
                    #region
                    strlog.Append("<table border='1' width='100%'   cellpadding='0'  cellspacing='0'  style='border-right: black 1.5px solid; border-top: black 1.5px solid; border-left: black 1.5px solid; border-bottom: black 1.5px solid' >");
                    // The grade name cell spans both header rows here too, so the odd-week table
                    // has the same column grid as the even-week one.
                    strlog.Append("<tr><td valign='middle' align='center' rowspan='2' ><b>初一</b></td>");
                    for (int i = 0; i < tabcout; i++)
                    {
                        if (tabtable.Rows[i]["TabCheck"].ToString() == "1")
                        {
                            kl = kl + 1;
                            if (kl == tabcout_4)
                            {
                                strlog.Append("<td valign='middle' align='center' rowspan='2'  style='border-right:black 1.5px solid '  ><b>" + tabtable.Rows[i][1].ToString() + "</b></td>");
                            }
                            else
                            {
                                strlog.Append("<td valign='middle' align='center' rowspan='2'   ><b>" + tabtable.Rows[i][1].ToString() + "</b></td>");
                            }
                        }
                        else if (tabtable.Rows[i]["TabCheck"].ToString() == "2")
                        {
                            count_2 = count_2 + 1;
                        }
                        else if (tabtable.Rows[i]["TabCheck"].ToString() == "3")
                        {
                            df = df + 1;
                        }
                    }
                    // Each group again gets one extra column for its subtotal, so the colspan
                    // values equal the even-week ones.
                    count_2 = count_2 + 1;
                    df = df + 1;

                    cout_4 = kl + count_2 + df + 4;
                    // These two group headings leave out the thick right border that the even-week
                    // branch adds. Only the item and subtotal cells carry it here.
                    strlog.Append("<td colspan='" + count_2 + "'" + "valign='middle' align='center' >年级组常规检查60%</td>" +
                        "<td colspan='" + df + "'" + " valign='middle' align='center'>学生处抽查40%</td>");
                    strlog.Append("<td valign='middle' align='center' rowspan='2'><b>本周总分</b></td>" +
                        "<td valign='middle' align='center' rowspan='2'><b>上周总分</b></td>" +
                        "<td valign='middle' align='center' rowspan='2'><b>两周总分</b></td></tr>");
                    strlog.Append("<tr>");
                    //年级组检查项目姓名
                    #region
                    for (int i = 0; i < tabcout; i++)
                    {
                        if (tabtable.Rows[i]["TabCheck"].ToString() == "2")
                        {
                            strlog.Append("<td valign='middle' align='center'><b>" + tabtable.Rows[i][1].ToString() + "</b></td>");
                            xx = xx + 1;
                            if (tabcout_2 == xx)
                            {
                                strlog.Append("<td valign='middle' align='center'  style='border-right:black 1.5px solid '><b>" + "总分1" + "</b></td>");
                            }
                        }
                    }
                    #endregion
                    //学生处检查项目姓名
                    #region
                    for (int i = 0; i < tabcout; i++)
                    {
                        if (tabtable.Rows[i]["TabCheck"].ToString() == "3")
                        {
                            strlog.Append("<td valign='middle' align='center'><b>" + tabtable.Rows[i][1].ToString() + "</b></td>");
                            yy = yy + 1;
                            if (tabcout_3 == yy)
                            {
                                strlog.Append("<td valign='middle' align='center'  style='border-right:black 1.5px solid '><b>" + "总分2" + "</b></td>");
                            }
                        }
                    }
                    #endregion
                    strlog.Append("</tr>");
                    #endregion


                    #region 查询行

                    // With no previous week, kkk is the constant 0 and doubweekscore copies
                    // StaTotal, so an odd-week row ends with cells like 88, 0, 88. No weeksql is
                    // read in this branch.
                    DataTable Tran_Sta_Tab = db.DataTable("select *,0 as kkk,StaTotal as doubweekscore from N25_Traditional_Stats left join N25_Basic_Class on ClaId=StaClaId left join N25_Basic_Grade on GraId=ClaGraId  where  GraId='" + greid_1 + "' and StaTerId='" + terid_sql + "' and StaDate='" + date_sql + "'  order by GraSort,ClaSort    ");
                    //班级个数
                    if (Tran_Sta_Tab.Rows.Count > 0)
                    {
                        for (int i = 0; i < Tran_Sta_Tab.Rows.Count; i++)
                        {
                            int x = 0;
                            int y = 0;
                            int by = 0;
                            // Each class row is built exactly as in the even-week branch, so the
                            // cells line up with the headers above.
                            strlog.Append("<tr><td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["ClaName"].ToString() + "</td>");
                            #region
                            for (int i2 = 0; i2 < tabcout; i2++)
                            {
                                if (tabtable.Rows[i2]["TabCheck"].ToString() == "1")
                                {
                                    by = by + 1;
                                    if (tabcout_4 == by)
                                    {
                                        // The Pro column lookup is the same here: a missing Pro
                                        // column for any item throws and stops the report.
                                        strlog.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '>" + Tran_Sta_Tab.Rows[i]["Pro" + tabtable.Rows[i2][0].ToString()].ToString() + "</td>");
                                    }
                                    else
                                    {
                                        strlog.Append("<td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["Pro" + tabtable.Rows[i2][0].ToString()].ToString() + "</td>");
                                    }
                                }
                            }
                            #endregion
                            #region
                            for (int i2 = 0; i2 < tabcout; i2++)
                            {

                                if (tabtable.Rows[i2]["TabCheck"].ToString() == "2")
                                {
                                    //                            项目id      项目名称
                                    strlog.Append("<td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["Pro" + tabtable.Rows[i2][0].ToString()].ToString() + "</td>");
                                    x = x + 1;
                                    if (tabcout_2 == x)
                                    {
                                        // The subtotal cells read StaTotal_1 and StaTotal_2 from
                                        // the same stats row as the item scores.
                                        strlog.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '>" + Tran_Sta_Tab.Rows[i]["StaTotal_1"].ToString() + "</td>");
                                    }
                                }
                            }
                            #endregion
                            #region
                            for (int i2 = 0; i2 < tabcout; i2++)
                            {
                                if (tabtable.Rows[i2]["TabCheck"].ToString() == "3")
                                {
                                    strlog.Append("<td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["Pro" + tabtable.Rows[i2][0].ToString()].ToString() + "</td>");
                                    y = y + 1;
                                    if (tabcout_3 == y)
                                    {
                                        strlog.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid ' >" + Tran_Sta_Tab.Rows[i]["StaTotal_2"].ToString() + "</td>");
                                    }
                                }
                            }
                            #endregion
                            // In this branch the last three cells are StaTotal, the constant 0,
                            // and StaTotal again.
                            strlog.Append("<td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["StaTotal"].ToString() + "</td><td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["kkk"].ToString() + "</td><td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["doubweekscore"].ToString() + "</td></tr>");
                        }
                    }
                    else
                    {
                        // As in the even branch, the header stays and only score_1 is cleared when
                        // no class has a stats row for the period.
                        score_1 = 0;
                    }
                    #endregion
                    #endregion
                    #endregion
                    #endregion
                }
                // The summary line under each grade table always names the GetSingleWeek result
                // for the current period. The two-week part is filled only when the week number is
                // even.
                string wodel = "";
                string stardata = data1 + "~" + data2;
                // GetSingleWeek receives the raw TerId, not terid_sql, together with the same
                // start~end key used in the stats queries.
                wodel = "初一年级获得本周较好班级的是:" + GetSingleWeek(greid_1, TerId, stardata) + "，";
                string weeksql_1 = "";
                string weeksql_2 = "";
                // The parity test repeats the branch choice above, since weekcount has not changed
                // since then.
                if (weekcount % 2 == 0)
                {
                    weeksql_1 = data1 + "~" + data2;
                    // This looks up the two newest distinct StaDate values up to and including the
                    // current key. Row 0 is normally the current week and row 1 the week before,
                    // which is why row 1 becomes weeksql_2.
                    DataTable datadwsq = db.DataTable("select DISTINCT top 2   StaDate from N25_Traditional_Stats left join N25_Basic_Class on ClaId=StaClaId left join N25_Basic_Grade on GraId=ClaGraId where StaDate<='" + weeksql_1.Replace("'", "''") + "' and StaTerId='" + terid_sql + "' and  GraId='" + greid_1 + "'  order by StaDate desc ");
                    // With fewer than two dates, weeksql_2 stays empty and is passed empty to
                    // Get_DoubleWeek_winner.
                    if (datadwsq.Rows.Count > 1)
                    {
                        weeksql_2 = datadwsq.Rows[1]["StaDate"].ToString();
                    }
                    // Get_DoubleWeek_winner receives the current key first and the earlier week
                    // second, and its result is placed between the colon and the closing 。.
                    wodel = wodel + "&nbsp;&nbsp;获得两周优胜班级的是:" + Get_DoubleWeek_winner(greid_1, TerId, weeksql_1, weeksql_2) + "。";
                }
                else
                {
                    // In odd weeks the two-week sentence is still written, with nothing after the
                    // colon.
                    wodel = wodel + "&nbsp;&nbsp;获得两周优胜班级的是:" + "。";
                }
                // Closes the nested grade table and puts the winners line below it, followed by a
                // line break that separates it from the next grade's caption.
                strlog.Append("</table>" + "<div>" + wodel + "</div>" + "<br>");
            }
            else
            {
                // A week number of 0 leaves no trace of this grade in the output.
                score_1 = 0;
            }
            #endregion

            #region 初二
            int cout_2 = 0;
            #region
            // The second grade runs the same steps with greid_2. The only differences are small
            // HTML details and the per-row counter names kl3 and kl5.
            weekcount = N25_Traditional_Stats_weekcount_greid(TerId, data1 + "~" + data2, greid_2);
            #endregion
            // weekcount is reused from the first grade, but it is overwritten just above, so the
            // parity tests below follow greid_2's own week number.
            if (weekcount != 0)
            {

                strlog.Append(" <tr><td valign='middle' align='right'>" + title + " 第" + weekcount + "周&nbsp; &nbsp;</td></tr>" +
                       "<tr><td>");
                if (weekcount % 2 == 0)
                {
                    #region 双
                    #region 查询

                    #region
                    string weeksql = "";
                    // This finds the newest earlier StaDate for this grade only. Each grade can
                    // therefore pair its current week with a different previous date if their
                    // stats were saved on different weeks.
                    DataTable datatadate = db.DataTable("select top 2 StaDate from N25_Traditional_Stats left join N25_Basic_Class on ClaId=StaClaId left join N25_Basic_Grade on GraId=ClaGraId   where StaTerId='" + terid_sql + "' and StaDate<'" + date_sql + "' and GraId='" + greid_2 + "'  group by StaDate  order by StaDate desc");
                    if (datatadate.Rows.Count > 0)
                    {
                        weeksql = datatadate.Rows[0][0].ToString();
                    }
                    #endregion
                    //检查表
                    DataTable tabtable = db.DataTable("select * from N25_Traditional_Table  ");
                    //检查项目总数
                    int tabcout = tabtable.Rows.Count;
                    //年级组检查项目总数
                    DataTable dadf = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=2");
                    //年级组检查项目总数
                    int tabcout_2 = int.Parse(dadf.Rows[0][0].ToString());
                    //学生处检查项目总数
                    DataTable data66 = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=3");
                    int tabcout_3 = int.Parse(data66.Rows[0][0].ToString());
                    dadf = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=1");
                    // tabcout_4 again marks the last TabCheck 1 item, whose header and score cells
                    // get the thick right border.
                    int tabcout_4 = int.Parse(dadf.Rows[0][0].ToString());
                    int xx = 0;
                    int yy = 0;
                    int kl = 0;
                    int count_2 = 0;
                    int df = 0;
                    //拼接 表头TabCheck 类别 1是项目检查分数 2是年级组抽查分数 3是级部抽查分数
                    #region
                    strlog.Append("<table border='1' width='100%'   cellpadding='0'  cellspacing='0'  style='border-right: black 1.5px solid; border-top: black 1.5px solid; border-left: black 1.5px solid; border-bottom: black 1.5px solid'  >");
                    // The grade name cell spans both header rows and labels this nested table for
                    // the second grade.
                    strlog.Append("<tr><td valign='middle' align='center' rowspan='2' > <b>初二</b></td>");
                    for (int i = 0; i < tabcout; i++)
                    {
                        if (tabtable.Rows[i]["TabCheck"].ToString() == "1")
                        {
                            kl = kl + 1;
                            // The kl counter runs over this block's own tabtable, starting from 0
                            // as declared above.
                            if (kl == tabcout_4)
                            {
                                strlog.Append("<td valign='middle' align='center' rowspan='2' style='border-right:black 1.5px solid '   ><b/>" + tabtable.Rows[i][1].ToString() + "</b></td>");
                            }
                            else
                            {
                                strlog.Append("<td valign='middle' align='center' rowspan='2'   ><b>" + tabtable.Rows[i][1].ToString() + "</b></td>");
                            }
                        }
                        else if (tabtable.Rows[i]["TabCheck"].ToString() == "2")
                        {
                            count_2 = count_2 + 1;
                        }
                        else if (tabtable.Rows[i]["TabCheck"].ToString() == "3")
                        {
                            df = df + 1;
                        }
                    }
                    // The extra columns hold the two subtotals, just as in the first grade's
                    // header.
                    count_2 = count_2 + 1;
                    df = df + 1;
                    //总拼接列数
                    cout_2 = kl + count_2 + df + 4;
                    //拼接
                    strlog.Append("<td colspan='" + count_2 + "'" + "valign='middle' align='center' style='border-right:black 1.5px solid '>年级组常规检查60%</td>" +
                        "<td colspan='" + df + "'" + " valign='middle' align='center' style='border-right:black 1.5px solid '>学生处抽查40%</td>");
                    // These three total columns line up with StaTotal, kkk and doubweekscore in
                    // each class row.
                    strlog.Append("<td valign='middle' align='center' rowspan='2'><b>本周总分</b></td>" +
                        "<td valign='middle' align='center' rowspan='2'><b>上周总分</b></td>" +
                        "<td valign='middle' align='center' rowspan='2'><b>两周总分</b></td></tr>");
                    strlog.Append("<tr>");
                    //年级组检查项目姓名
                    #region
                    for (int i = 0; i < tabcout; i++)
                    {
                        if (tabtable.Rows[i]["TabCheck"].ToString() == "2")
                        {
                            strlog.Append("<td valign='middle' align='center'><b>" + tabtable.Rows[i][1].ToString() + "</b></td>");
                            xx = xx + 1;
                            // 总分1 follows the last TabCheck 2 item name, as in the first grade.
                            if (tabcout_2 == xx)
                            {
                                strlog.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '><b>" + "总分1" + "</b></td>");
                            }
                        }
                    }
                    #endregion
                    //学生处检查项目姓名
                    #region
                    for (int i = 0; i < tabcout; i++)
                    {
                        if (tabtable.Rows[i]["TabCheck"].ToString() == "3")
                        {
                            strlog.Append("<td valign='middle' align='center'><b>" + tabtable.Rows[i][1].ToString() + "</b></td>");
                            yy = yy + 1;
                            // 总分2 follows the last TabCheck 3 item name.
                            if (tabcout_3 == yy)
                            {
                                strlog.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '><b>" + "总分2" + "</b></td>");
                            }
                        }
                    }
                    #endregion

                    strlog.Append("</tr>");
                    #endregion

                    #region 查询行


                    //统计表，班级班主任，
                    DataTable Tran_Sta_Tab = db.DataTable("select *,(select StaTotal from N25_Traditional_Stats where StaTerId='" + terid_sql + "' and StaDate='" + weeksql +
                            "'and StaClaId=a.StaClaId) as kkk, (select sum(StaTotal) from N25_Traditional_Stats where StaTerId=a.StaTerId and  StaClaId=a.StaClaId and StaDate in ('" + date_sql + "','" + weeksql + "')) as doubweekscore " +
                            " from N25_Traditional_Stats a  left join N25_Basic_Class on ClaId=StaClaId left join N25_Basic_Grade on GraId=ClaGraId  where  GraId='" + greid_2 + "' and StaTerId='" + terid_sql + "' and StaDate='" + date_sql + "'  order by GraSort,ClaSort     ");
                    //班级个数
                    if (Tran_Sta_Tab.Rows.Count > 0)
                    {
                        for (int i = 0; i < Tran_Sta_Tab.Rows.Count; i++)
                        {
                            int x = 0;
                            int y = 0;
                            // kl3 plays the role that by played in the first grade: it counts
                            // TabCheck 1 items along each class row and restarts for every class.
                            int kl3 = 0;
                            strlog.Append("<tr><td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["ClaName"].ToString() + "</td>");
                            #region
                            for (int i2 = 0; i2 < tabcout; i2++)
                            {
                                if (tabtable.Rows[i2]["TabCheck"].ToString() == "1")
                                {
                                    kl3 = kl3 + 1;
                                    if (kl3 == tabcout_4)
                                    {
                                        // As before, the score comes from the stats column named
                                        // Pro plus the item id.
                                        strlog.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid ' >" + Tran_Sta_Tab.Rows[i]["Pro" + tabtable.Rows[i2][0].ToString()].ToString() + "</td>");
                                    }
                                    else
                                    {
                                        strlog.Append("<td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["Pro" + tabtable.Rows[i2][0].ToString()].ToString() + "</td>");
                                    }
                                }
                            }
                            #endregion
                            #region
                            for (int i2 = 0; i2 < tabcout; i2++)
                            {
                                if (tabtable.Rows[i2]["TabCheck"].ToString() == "2")
                                {
                                    //                            项目id      项目名称
                                    strlog.Append("<td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["Pro" + tabtable.Rows[i2][0].ToString()].ToString() + "</td>");
                                    x = x + 1;
                                    if (tabcout_2 == x)
                                    {
                                        // StaTotal_1 closes the TabCheck 2 scores of this class.
                                        strlog.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid ' >" + Tran_Sta_Tab.Rows[i]["StaTotal_1"].ToString() + "</td>");
                                    }
                                }
                            }
                            #endregion
                            #region
                            for (int i2 = 0; i2 < tabcout; i2++)
                            {
                                if (tabtable.Rows[i2]["TabCheck"].ToString() == "3")
                                {
                                    strlog.Append("<td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["Pro" + tabtable.Rows[i2][0].ToString()].ToString() + "</td>");
                                    y = y + 1;
                                    if (tabcout_3 == y)
                                    {
                                        // StaTotal_2 closes the TabCheck 3 scores of this class.
                                        strlog.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '>" + Tran_Sta_Tab.Rows[i]["StaTotal_2"].ToString() + "</td>");
                                    }
                                }
                            }
                            #endregion
                            // The row ends with this week's total, the previous week's total
                            // (empty when there is none) and their two-week sum.
                            strlog.Append("<td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["StaTotal"].ToString() + "</td><td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["kkk"].ToString() + "</td><td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["doubweekscore"].ToString() + "</td></tr>");
                        }
                    }
                    else
                    {
                        // score_2 is cleared when the grade has a week number but no class rows.
                        score_2 = 0;
                    }
                    #endregion
                    #endregion
                    #endregion
                }
                else
                {
                    #region 单
                    #region 
                    #region


                    //检查表
                    DataTable tabtable = db.DataTable("select * from N25_Traditional_Table  ");
                    //检查项目总数
                    int tabcout = tabtable.Rows.Count;
                    //年级组检查项目总数
                    DataTable dadf = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=2");
                    // The odd-week header for the second grade repeats the code above. Unlike the
                    // first grade's odd branch, its group headings keep the thick right border.
                    int tabcout_2 = int.Parse(dadf.Rows[0][0].ToString());
                    //学生处检查项目总数
                    DataTable data66 = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=3");
                    int tabcout_3 = int.Parse(data66.Rows[0][0].ToString());
                    dadf = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=1");
                    int tabcout_4 = int.Parse(dadf.Rows[0][0].ToString());
                    int xx = 0;
                    int yy = 0;
                    int kl = 0;
                    int count_2 = 0;
                    int df = 0;
                    //拼接 表头TabCheck 类别 1是项目检查分数 2是年级组抽查分数 3是级部抽查分数
                    #region
                    strlog.Append("<table border='1' width='100%'   cellpadding='0'  cellspacing='0'    style='border-right: black 1.5px solid; border-top: black 1.5px solid; border-left: black 1.5px solid; border-bottom: black 1.5px solid' >");
                    // As in the even-week branch, the grade name cell spans both header rows.
                    strlog.Append("<tr><td valign='middle' align='center' rowspan='2' ><b>初二</b></td>");
                    for (int i = 0; i < tabcout; i++)
                    {
                        if (tabtable.Rows[i]["TabCheck"].ToString() == "1")
                        {
                            kl = kl + 1;
                            if (kl == tabcout_4)
                            {
                                strlog.Append("<td valign='middle' align='center' rowspan='2'  style='border-right:black 1.5px solid '  ><b>" + tabtable.Rows[i][1].ToString() + "</b></td>");
                            }
                            else
                            {
                                strlog.Append("<td valign='middle' align='center' rowspan='2'   ><b>" + tabtable.Rows[i][1].ToString() + "</b></td>");
                            }
                        }
                        else if (tabtable.Rows[i]["TabCheck"].ToString() == "2")
                        {
                            count_2 = count_2 + 1;
                        }
                        else if (tabtable.Rows[i]["TabCheck"].ToString() == "3")
                        {
                            df = df + 1;
                        }
                    }
                    // Each count is again raised by one for its subtotal column.
                    count_2 = count_2 + 1;
                    df = df + 1;
                    //总拼接列数
                    cout_2 = kl + count_2 + df + 4;
                    strlog.Append("<td colspan='" + count_2 + "'" + "valign='middle' align='center' style='border-right:black 1.5px solid ' >年级组常规检查60%</td>" +
                        "<td colspan='" + df + "'" + " valign='middle' align='center' style='border-right:black 1.5px solid '>学生处抽查40%</td>");
                    strlog.Append("<td valign='middle' align='center' rowspan='2'><b>本周总分</b></td>" +
                        "<td valign='middle' align='center' rowspan='2'><b>上周总分</b></td>" +
                        "<td valign='middle' align='center' rowspan='2'><b>两周总分</b></td></tr>");
                    strlog.Append("<tr>");
                    //年级组检查项目姓名
                    #region
                    for (int i = 0; i < tabcout; i++)
                    {
                        if (tabtable.Rows[i]["TabCheck"].ToString() == "2")
                        {
                            strlog.Append("<td valign='middle' align='center'><b>" + tabtable.Rows[i][1].ToString() + "</b></td>");
                            xx = xx + 1;
                            if (tabcout_2 == xx)
                            {
                                strlog.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '><b>" + "总分1" + "</b></td>");
                            }
                        }
                    }
                    #endregion
                    //学生处检查项目姓名
                    #region
                    for (int i = 0; i < tabcout; i++)
                    {
                        if (tabtable.Rows[i]["TabCheck"].ToString() == "3")
                        {
                            strlog.Append("<td valign='middle' align='center'><b>" + tabtable.Rows[i][1].ToString() + "</b></td>");
                            yy = yy + 1;
                            if (tabcout_3 == yy)
                            {
                                strlog.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '><b>" + "总分2" + "</b></td>");
                            }
                        }
                    }
                    #endregion
                    strlog.Append("</tr>");
                    #endregion

                    #region 查询行

                    // The odd-week row query is the same as the first grade's, filtered by
                    // greid_2: kkk is 0 and doubweekscore copies StaTotal.
                    DataTable Tran_Sta_Tab = db.DataTable("select *,0 as kkk,StaTotal as doubweekscore from N25_Traditional_Stats left join N25_Basic_Class on ClaId=StaClaId left join N25_Basic_Grade on GraId=ClaGraId  where  GraId='" + greid_2 + "' and StaTerId='" + terid_sql + "' and StaDate='" + date_sql + "'  order by GraSort,ClaSort    ");
                    //班级个数
                    if (Tran_Sta_Tab.Rows.Count > 0)
                    {
                        for (int i = 0; i < Tran_Sta_Tab.Rows.Count; i++)
                        {
                            int x = 0;
                            int y = 0;
                            // kl5 counts TabCheck 1 items along each class row and restarts for
                            // every class.
                            int kl5 = 0;
                            strlog.Append("<tr><td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["ClaName"].ToString() + "</td>");

                            #region
                            for (int i2 = 0; i2 < tabcout; i2++)
                            {
                                if (tabtable.Rows[i2]["TabCheck"].ToString() == "1")
                                {
                                    kl5 = kl5 + 1;
                                    if (kl5 == tabcout_4)
                                    {
                                        // The last TabCheck 1 score gets the border that separates
                                        // it from the checked groups.
                                        strlog.Append("<td valign='middle' align='center'  style='border-right:black 1.5px solid '>" + Tran_Sta_Tab.Rows[i]["Pro" + tabtable.Rows[i2][0].ToString()].ToString() + "</td>");
                                    }
                                    else
                                    {
                                        strlog.Append("<td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["Pro" + tabtable.Rows[i2][0].ToString()].ToString() + "</td>");
                                    }
                                }

                            }
                            #endregion
                            #region
                            for (int i2 = 0; i2 < tabcout; i2++)
                            {

                                if (tabtable.Rows[i2]["TabCheck"].ToString() == "2")
                                {
                                    //                            项目id      项目名称
                                    strlog.Append("<td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["Pro" + tabtable.Rows[i2][0].ToString()].ToString() + "</td>");
                                    x = x + 1;
                                    if (tabcout_2 == x)
                                    {
                                        // StaTotal_1 follows the last TabCheck 2 score.
                                        strlog.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '>" + Tran_Sta_Tab.Rows[i]["StaTotal_1"].ToString() + "</td>");
                                    }
                                }
                            }
                            #endregion
                            #region
                            for (int i2 = 0; i2 < tabcout; i2++)
                            {
                                if (tabtable.Rows[i2]["TabCheck"].ToString() == "3")
                                {
                                    strlog.Append("<td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["Pro" + tabtable.Rows[i2][0].ToString()].ToString() + "</td>");
                                    y = y + 1;
                                    if (tabcout_3 == y)
                                    {
                                        // StaTotal_2 follows the last TabCheck 3 score.
                                        strlog.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '>" + Tran_Sta_Tab.Rows[i]["StaTotal_2"].ToString() + "</td>");
                                    }
                                }
                            }
                            #endregion
                            // The last three cells hold StaTotal, 0 and StaTotal.
                            strlog.Append("<td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["StaTotal"].ToString() + "</td><td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["kkk"].ToString() + "</td><td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["doubweekscore"].ToString() + "</td></tr>");
                        }
                    }
                    else
                    {
                        // As in the even branch, only score_2 is cleared here.
                        score_2 = 0;
                    }
                    #endregion
                    #endregion
                    #endregion
                    #endregion
                }

                // The second grade's summary line follows the same rules as the first grade's,
                // using greid_2.
                string wodel = "";
                string stardata = data1 + "~" + data2;
                // The single-week winners come from GetSingleWeek for this grade and period.
                wodel = "初二年级获得本周较好班级的是:" + GetSingleWeek(greid_2, TerId, stardata) + "，";
                string weeksql_1 = "";
                string weeksql_2 = "";
                if (weekcount % 2 == 0)
                {
                    weeksql_1 = data1 + "~" + data2;
                    // This picks the two newest distinct dates up to the current key for greid_2,
                    // and row 1 becomes the earlier week.
                    DataTable datadwsq = db.DataTable("select DISTINCT top 2   StaDate from N25_Traditional_Stats left join N25_Basic_Class on ClaId=StaClaId left join N25_Basic_Grade on GraId=ClaGraId where StaDate<='" + weeksql_1.Replace("'", "''") + "' and StaTerId='" + terid_sql + "' and  GraId='" + greid_2 + "'  order by StaDate desc ");
                    if (datadwsq.Rows.Count > 1)
                    {
                        weeksql_2 = datadwsq.Rows[1]["StaDate"].ToString();
                    }
                    // The two-week winners are only looked up in even weeks.
                    wodel = wodel + "&nbsp;&nbsp;获得两周优胜班级的是:" + Get_DoubleWeek_winner(greid_2, TerId, weeksql_1, weeksql_2) + "。";
                }
                else
                {
                    // In odd weeks the two-week sentence stays empty after the colon.
                    wodel = wodel + "&nbsp;&nbsp;获得两周优胜班级的是:" + "。";
                }
                // Closes the second grade's nested table and adds its summary line.
                strlog.Append("</table>" + "<div>" + wodel + "</div>" + "<br>");
            }
            else
            {
                // The second grade adds nothing when its week number is 0.
                score_2 = 0;
            }
            #endregion

            #region 初三
            int cout_3 = 0;
            #region
            // The third grade repeats the same steps with greid_3.
            weekcount = N25_Traditional_Stats_weekcount_greid(TerId, data1 + "~" + data2, greid_3);
            #endregion
            if (weekcount != 0)
            {

                strlog.Append(" <tr><td valign='middle' align='right'>" + title + " 第" + weekcount + "周&nbsp; &nbsp;</td></tr>" +
                       "<tr><td>");
                // The parity of greid_3's own week number picks the branch for this grade.
                if (weekcount % 2 == 0)
                {
                    #region 双周
                    #region 查询

                    #region
                    string weeksql = "";
                    // This is the newest StaDate before the current key for the third grade. It
                    // stays empty when the grade has no earlier week.
                    DataTable datatadate = db.DataTable("select top 2 StaDate from N25_Traditional_Stats left join N25_Basic_Class on ClaId=StaClaId left join N25_Basic_Grade on GraId=ClaGraId   where StaTerId='" + terid_sql + "' and StaDate<'" + date_sql + "' and GraId='" + greid_3 + "'  group by StaDate  order by StaDate desc");
                    if (datatadate.Rows.Count > 0)
                    {
                        weeksql = datatadate.Rows[0][0].ToString();
                    }
                    #endregion
                    //检查表
                    DataTable tabtable = db.DataTable("select * from N25_Traditional_Table  ");
                    //检查项目总数
                    int tabcout = tabtable.Rows.Count;
                    //年级组检查项目总数
                    DataTable dadf = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=2");
                    int tabcout_2 = int.Parse(dadf.Rows[0][0].ToString());
                    //学生处检查项目总数
                    DataTable data66 = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=3");
                    int tabcout_3 = int.Parse(data66.Rows[0][0].ToString());
                    dadf = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=1");
                    // tabcout_4 again marks the bordered last TabCheck 1 item.
                    int tabcout_4 = int.Parse(dadf.Rows[0][0].ToString());
                    int xx = 0;
                    int yy = 0;
                    int kl = 0;
                    int count_2 = 0;
                    int df = 0;
                    //拼接 表头TabCheck 类别 1是项目检查分数 2是年级组抽查分数 3是级部抽查分数
                    #region
                    strlog.Append("<table border='1' width='100%'   cellpadding='0'  cellspacing='0'  style='border-right: black 1.5px solid; border-top: black 1.5px solid; border-left: black 1.5px solid; border-bottom: black 1.5px solid' >");
                    // The grade label cell spans both header rows, as in the other grades.
                    strlog.Append("<tr><td valign='middle' align='center' rowspan='2' ><b> 初三</b></td>");
                    for (int i = 0; i < tabcout; i++)
                    {
                        if (tabtable.Rows[i]["TabCheck"].ToString() == "1")
                        {
                            kl = kl + 1;
                            if (kl == tabcout_4)
                            {
                                strlog.Append("<td valign='middle' align='center' rowspan='2'  style='border-right:black 1.5px solid '  ></b>" + tabtable.Rows[i][1].ToString() + "</b></td>");
                            }
                            else
                            {
                                strlog.Append("<td valign='middle' align='center' rowspan='2'   ><b>" + tabtable.Rows[i][1].ToString() + "</b></td>");
                            }
                        }
                        else if (tabtable.Rows[i]["TabCheck"].ToString() == "2")
                        {
                            count_2 = count_2 + 1;
                        }
                        else if (tabtable.Rows[i]["TabCheck"].ToString() == "3")
                        {
                            df = df + 1;
                        }
                    }
                    // The two extra columns are again for the subtotals.
                    count_2 = count_2 + 1;
                    df = df + 1;
                    //总拼接列数
                    cout_3 = kl + count_2 + df + 4;
                    strlog.Append("<td colspan='" + count_2 + "'" + "valign='middle' align='center' style='border-right:black 1.5px solid ' >年级组常规检查60%</td>" +
                        "<td colspan='" + df + "'" + " valign='middle' align='center' style='border-right:black 1.5px solid '>学生处抽查40%</td>");
                    // These three total columns match StaTotal, kkk and doubweekscore in each
                    // class row.
                    strlog.Append("<td valign='middle' align='center' rowspan='2'><b>本周总分</b></td>" +
                        "<td valign='middle' align='center' rowspan='2'><b>上周总分</b></td>" +
                        "<td valign='middle' align='center' rowspan='2'><b>两周总分</b></td></tr>");
                    strlog.Append("<tr>");
                    //年级组检查项目姓名
                    #region
                    for (int i = 0; i < tabcout; i++)
                    {
                        if (tabtable.Rows[i]["TabCheck"].ToString() == "2")
                        {
                            strlog.Append("<td valign='middle' align='center'><b>" + tabtable.Rows[i][1].ToString() + "</b></td>");
                            xx = xx + 1;
                            // 总分1 is placed after the last TabCheck 2 item.
                            if (tabcout_2 == xx)
                            {
                                strlog.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '></b>总分1</b></td>");
                            }
                        }
                    }
                    #endregion
                    //学生处检查项目姓名
                    #region
                    for (int i = 0; i < tabcout; i++)
                    {
                        if (tabtable.Rows[i]["TabCheck"].ToString() == "3")
                        {
                            strlog.Append("<td valign='middle' align='center'><b>" + tabtable.Rows[i][1].ToString() + "</b></td>");
                            yy = yy + 1;
                            // 总分2 is placed after the last TabCheck 3 item.
                            if (tabcout_3 == yy)
                            {
                                strlog.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '><b>" + "总分2" + "</b></td>");
                            }
                        }
                    }
                    #endregion
                    strlog.Append("</tr>");
                    #endregion

                    #region 查询行

                    //统计表，班级班主任，
                    DataTable Tran_Sta_Tab = db.DataTable("select *,(select StaTotal from N25_Traditional_Stats where StaTerId='" + terid_sql + "' and StaDate='" + weeksql +
                            "'and StaClaId=a.StaClaId) as kkk, (select sum(StaTotal) from N25_Traditional_Stats where StaTerId=a.StaTerId and  StaClaId=a.StaClaId and StaDate in ('" + date_sql + "','" + weeksql + "')) as doubweekscore " +
                            " from N25_Traditional_Stats a  left join N25_Basic_Class on ClaId=StaClaId left join N25_Basic_Grade on GraId=ClaGraId  where  GraId='" + greid_3 + "' and StaTerId='" + terid_sql + "' and StaDate='" + date_sql + "'  order by GraSort,ClaSort     ");
                    //班级个数
                    if (Tran_Sta_Tab.Rows.Count > 0)
                    {
                        for (int i = 0; i < Tran_Sta_Tab.Rows.Count; i++)
                        {
                            int x = 0;
                            int y = 0;
                            // kl3 restarts for every class so the border falls on the last
                            // TabCheck 1 score.
                            int kl3 = 0;
                            strlog.Append("<tr><td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["ClaName"].ToString() + "</td>");
                            #region
                            for (int i2 = 0; i2 < tabcout; i2++)
                            {
                                if (tabtable.Rows[i2]["TabCheck"].ToString() == "1")
                                {
                                    kl3 = kl3 + 1;
                                    if (kl3 == tabcout_4)
                                    {
                                        // The score comes from the Pro column matching the item id
                                        // in column 0.
                                        strlog.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '>" + Tran_Sta_Tab.Rows[i]["Pro" + tabtable.Rows[i2][0].ToString()].ToString() + "</td>");
                                    }
                                    else
                                    {
                                        strlog.Append("<td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["Pro" + tabtable.Rows[i2][0].ToString()].ToString() + "</td>");
                                    }
                                }
                            }
                            #endregion
                            #region
                            for (int i2 = 0; i2 < tabcout; i2++)
                            {
                                if (tabtable.Rows[i2]["TabCheck"].ToString() == "2")
                                {
                                    //                            项目id      项目名称
                                    strlog.Append("<td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["Pro" + tabtable.Rows[i2][0].ToString()].ToString() + "</td>");
                                    x = x + 1;
                                    if (tabcout_2 == x)
                                    {
                                        // The TabCheck 2 subtotal is taken from StaTotal_1.
                                        strlog.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '>" + Tran_Sta_Tab.Rows[i]["StaTotal_1"].ToString() + "</td>");
                                    }
                                }
                            }
                            #endregion
                            #region
                            for (int i2 = 0; i2 < tabcout; i2++)
                            {
                                if (tabtable.Rows[i2]["TabCheck"].ToString() == "3")
                                {
                                    strlog.Append("<td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["Pro" + tabtable.Rows[i2][0].ToString()].ToString() + "</td>");
                                    y = y + 1;
                                    if (tabcout_3 == y)
                                    {
                                        // The TabCheck 3 subtotal is taken from StaTotal_2.
                                        strlog.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '>" + Tran_Sta_Tab.Rows[i]["StaTotal_2"].ToString() + "</td>");
                                    }
                                }
                            }
                            #endregion
                            // The final cells are this week's total, last week's total and the
                            // two-week sum.
                            strlog.Append("<td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["StaTotal"].ToString() + "</td><td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["kkk"].ToString() + "</td><td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["doubweekscore"].ToString() + "</td></tr>");
                        }
                    }
                    else
                    {
                        // score_3 is cleared when the grade has a week number but no class rows.
                        score_3 = 0;
                    }
                    #endregion
                    #endregion
                    #endregion
                }
                else
                {
                    #region 单周
                    #region 
                    #region


                    //检查表
                    DataTable tabtable = db.DataTable("select * from N25_Traditional_Table  ");
                    //检查项目总数
                    int tabcout = tabtable.Rows.Count;
                    //年级组检查项目总数
                    DataTable dadf = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=2");
                    // The odd-week header for the third grade repeats the code above, with the
                    // same group borders as the second grade.
                    int tabcout_2 = int.Parse(dadf.Rows[0][0].ToString());
                    //学生处检查项目总数
                    DataTable data66 = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=3");
                    int tabcout_3 = int.Parse(data66.Rows[0][0].ToString());
                    dadf = db.DataTable("select count(TabId) from N25_Traditional_Table where  TabCheck=1");
                    int tabcout_4 = int.Parse(dadf.Rows[0][0].ToString());
                    int xx = 0;
                    int yy = 0;
                    int kl = 0;
                    int count_2 = 0;
                    int df = 0;
                    //拼接 表头TabCheck 类别 1是项目检查分数 2是年级组抽查分数 3是级部抽查分数
                    #region
                    strlog.Append("<table border='1' width='100%'   cellpadding='0'  cellspacing='0' style='border-right: black 1.5px solid; border-top: black 1.5px solid; border-left: black 1.5px solid; border-bottom: black 1.5px solid'   >");
                    // The grade name cell spans both header rows.
                    strlog.Append("<tr><td valign='middle' align='center' rowspan='2' ><b>初三</b></td>");
                    for (int i = 0; i < tabcout; i++)
                    {
                        if (tabtable.Rows[i]["TabCheck"].ToString() == "1")
                        {
                            kl = kl + 1;
                            if (kl == tabcout_4)
                            {
                                strlog.Append("<td valign='middle' align='center' rowspan='2'  style='border-right:black 1.5px solid '  ><b>" + tabtable.Rows[i][1].ToString() + "</b></td>");
                            }
                            else
                            {
                                strlog.Append("<td valign='middle' align='center' rowspan='2'   ><b>" + tabtable.Rows[i][1].ToString() + "</b></td>");
                            }
                        }
                        else if (tabtable.Rows[i]["TabCheck"].ToString() == "2")
                        {
                            count_2 = count_2 + 1;
                        }
                        else if (tabtable.Rows[i]["TabCheck"].ToString() == "3")
                        {
                            df = df + 1;
                        }
                    }
                    // The counts are again raised by one for the subtotal columns.
                    count_2 = count_2 + 1;
                    df = df + 1;
                    //总拼接列数
                    cout_3 = kl + count_2 + df + 4;
                    strlog.Append("<td colspan='" + count_2 + "'" + "valign='middle' align='center' style='border-right:black 1.5px solid ' >年级组常规检查60%</td>" +
                        "<td colspan='" + df + "'" + " valign='middle' align='center' style='border-right:black 1.5px solid '>学生处抽查40%</td>");
                    strlog.Append("<td valign='middle' align='center' rowspan='2'><b>本周总分</b></td>" +
                        "<td valign='middle' align='center' rowspan='2'><b>上周总分</b></td>" +
                        "<td valign='middle' align='center' rowspan='2'><b>两周总分</b></td></tr>");
                    strlog.Append("<tr>");
                    //年级组检查项目姓名
                    #region
                    for (int i = 0; i < tabcout; i++)
                    {
                        if (tabtable.Rows[i]["TabCheck"].ToString() == "2")
                        {
                            strlog.Append("<td valign='middle' align='center'><b>" + tabtable.Rows[i][1].ToString() + "</b></td>");
                            xx = xx + 1;
                            if (tabcout_2 == xx)
                            {
                                strlog.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '><b>" + "总分1" + "</b></td>");
                            }
                        }
                    }
                    #endregion
                    //学生处检查项目姓名
                    #region
                    for (int i = 0; i < tabcout; i++)
                    {
                        if (tabtable.Rows[i]["TabCheck"].ToString() == "3")
                        {
                            strlog.Append("<td valign='middle' align='center'><b>" + tabtable.Rows[i][1].ToString() + "</b></td>");
                            yy = yy + 1;
                            if (tabcout_3 == yy)
                            {
                                strlog.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '><b>" + "总分2" + "</b></td>");
                            }
                        }
                    }
                    #endregion
                    strlog.Append("</tr>");
                    #endregion


                    #region 查询行

                    // This is the odd-week row query for greid_3, with kkk fixed at 0 and
                    // doubweekscore equal to StaTotal.
                    DataTable Tran_Sta_Tab = db.DataTable("select *,0 as kkk,StaTotal as doubweekscore from N25_Traditional_Stats left join N25_Basic_Class on ClaId=StaClaId left join N25_Basic_Grade on GraId=ClaGraId  where  GraId='" + greid_3 + "' and StaTerId='" + terid_sql + "' and StaDate='" + date_sql + "'  order by GraSort,ClaSort    ");
                    //班级个数
                    if (Tran_Sta_Tab.Rows.Count > 0)
                    {
                        for (int i = 0; i < Tran_Sta_Tab.Rows.Count; i++)
                        {
                            int x = 0;
                            int y = 0;
                            // kl5 restarts for every class row.
                            int kl5 = 0;
                            strlog.Append("<tr><td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["ClaName"].ToString() + "</td>");

                            #region
                            for (int i2 = 0; i2 < tabcout; i2++)
                            {
                                if (tabtable.Rows[i2]["TabCheck"].ToString() == "1")
                                {
                                    kl5 = kl5 + 1;
                                    if (kl5 == tabcout_4)
                                    {
                                        // The last TabCheck 1 score carries the thick right
                                        // border.
                                        strlog.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '>" + Tran_Sta_Tab.Rows[i]["Pro" + tabtable.Rows[i2][0].ToString()].ToString() + "</td>");
                                    }
                                    else
                                    {
                                        strlog.Append("<td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["Pro" + tabtable.Rows[i2][0].ToString()].ToString() + "</td>");
                                    }
                                }
                            }
                            #endregion
                            #region
                            for (int i2 = 0; i2 < tabcout; i2++)
                            {

                                if (tabtable.Rows[i2]["TabCheck"].ToString() == "2")
                                {
                                    //                            项目id      项目名称
                                    strlog.Append("<td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["Pro" + tabtable.Rows[i2][0].ToString()].ToString() + "</td>");
                                    x = x + 1;
                                    if (tabcout_2 == x)
                                    {
                                        // The TabCheck 2 subtotal is written after that group's
                                        // last score.
                                        strlog.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '>" + Tran_Sta_Tab.Rows[i]["StaTotal_1"].ToString() + "</td>");
                                    }
                                }
                            }
                            #endregion
                            #region
                            for (int i2 = 0; i2 < tabcout; i2++)
                            {
                                if (tabtable.Rows[i2]["TabCheck"].ToString() == "3")
                                {
                                    strlog.Append("<td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["Pro" + tabtable.Rows[i2][0].ToString()].ToString() + "</td>");
                                    y = y + 1;
                                    if (tabcout_3 == y)
                                    {
                                        // The TabCheck 3 subtotal is written after that group's
                                        // last score.
                                        strlog.Append("<td valign='middle' align='center' style='border-right:black 1.5px solid '>" + Tran_Sta_Tab.Rows[i]["StaTotal_2"].ToString() + "</td>");
                                    }
                                }
                            }
                            #endregion
                            // The last three cells hold StaTotal, 0 and StaTotal.
                            strlog.Append("<td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["StaTotal"].ToString() + "</td><td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["kkk"].ToString() + "</td><td valign='middle' align='center'>" + Tran_Sta_Tab.Rows[i]["doubweekscore"].ToString() + "</td></tr>");
                        }
                    }
                    else
                    {
                        // Only score_3 is cleared here.
                        score_3 = 0;
                    }
                    #endregion
                    #endregion
                    #endregion
                    #endregion
                }

                // The third grade's summary line is built in the same way as the others.
                string wodel = "";
                string stardata = data1 + "~" + data2;
                // The single-week winners come from GetSingleWeek for greid_3.
                wodel = "初三年级获得本周较好班级的是:" + GetSingleWeek(greid_3, TerId, stardata) + "，";
                string weeksql_1 = "";
                string weeksql_2 = "";
                if (weekcount % 2 == 0)
                {
                    weeksql_1 = data1 + "~" + data2;
                    // The two newest dates up to the current key are read for greid_3, and the
                    // second one becomes weeksql_2.
                    DataTable datadwsq = db.DataTable("select DISTINCT top 2   StaDate from N25_Traditional_Stats left join N25_Basic_Class on ClaId=StaClaId left join N25_Basic_Grade on GraId=ClaGraId where StaDate<='" + weeksql_1.Replace("'", "''") + "' and StaTerId='" + terid_sql + "' and  GraId='" + greid_3 + "'  order by StaDate desc ");
                    if (datadwsq.Rows.Count > 1)
                    {
                        weeksql_2 = datadwsq.Rows[1]["StaDate"].ToString();
                    }
                    // Get_DoubleWeek_winner is called only in even weeks, with the current key and
                    // the earlier date.
                    wodel = wodel + "&nbsp;&nbsp;获得两周优胜班级的是:" + Get_DoubleWeek_winner(greid_3, TerId, weeksql_1, weeksql_2) + "。";
                }
                else
                {
                    // Odd weeks leave the two-week sentence empty after the colon.
                    wodel += "&nbsp;&nbsp;获得两周优胜班级的是:" + "。";
                }
                // Closes the third grade's nested table and adds its summary line.
                strlog.Append("</table>" + "<div>" + wodel + "</div>" + "<br>");
            }
            else
            {
                // The third grade adds nothing when its week number is 0.
                score_3 = 0;
            }
            #endregion
            // This closing markup is appended after all three grades, whether or not any of them
            // wrote content.
            strlog.Append("</td></tr></table>");
            //所有年级都无数据提示
            if (score_1 == 0 && score_2 == 0 && score_3 == 0)
            {
                // When no grade produced class rows, everything built so far, including the report
                // heading and any captions and headers, is removed, so the method returns an empty
                // string.
                strlog.Remove(0, strlog.Length);
                // The alert script is registered on the Page as a startup script, so it runs when
                // the page loads in the browser. ClientScriptManager ignores a second registration
                // with the same type and key during one request, so the alert appears at most
                // once.
                Page.ClientScript.RegisterStartupScript(typeof(string), "alert", "<script language='javascript' type='text/javascript'>alert('当前日期下没有可用的数据!!!')</script>");
            }
            // The caller receives the whole report as one HTML string, or an empty string when all
            // three grade flags are 0.
            return strlog.ToString();
        }

    }
}
