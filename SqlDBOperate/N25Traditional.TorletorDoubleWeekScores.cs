/*
 * Builds HTML tables that show each class's score total over the latest stats dates of a term for
 * one of three grades, and writes the markup into a Literal control. Both public methods follow
 * the same path. They look up the ids of the grades named 初一, 初二 and 初三 and fetch the newest
 * distinct StaDate values. They then query the stats rows, joined to class and grade, for the
 * chosen grade and dates, and merge adjacent rows with the same grade-plus-class name into one
 * summed cell. GetDoubleWeek_Scores_type1 lays classes out vertically. GetDoubleWeek_Scores_type2
 * lays them out horizontally in blocks of twelve and uses one or two dates depending on a week
 * count. Caller-supplied ids pass through EscapeSqlLiteral before being placed inside quoted SQL
 * literals.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


namespace SqlDBOperate
{
    /// <summary>
    /// TORLETOR_Traditional 的摘要说明
    /// </summary>
    /// 
    public partial class N25Traditional
    {
        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            // Null becomes an empty string, and each single quote is doubled so the value stays
            // inside one quoted SQL literal; for example a'b becomes a''b.
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// 班级两周总分表
        /// </summary>
        /// <param name="TerId">学期Id</param>
        /// <param name="GreId">年级Id</param>
        /// <param name="Literal1">Literal</param>
        public void GetDoubleWeek_Scores_type1(string TerId, string GreId, System.Web.UI.WebControls.Literal Literal1)
        {
            // These are filled from the grade table below, and GreId is compared against them to
            // pick a branch. A GreId matching none of them leaves Literal1 exactly as it was.
            string GreIdOne = "";//初一
            string GreIdTwo = "";//初二
            string GreIdThree = "";//初三

            //根据年级名称得到年级Id
            DataTable dt = db.DataTable("select GraId from TORLETOR_Basic_Grade  where GraName='初一' ");
            // Rows[0] assumes the name lookup returns a row. With no matching grade the indexer
            // throws and the method stops before writing any HTML. If several grades share the
            // name, the first returned row is used.
            GreIdOne = dt.Rows[0]["GraId"].ToString();

            //根据年级名称得到年级Id
            dt = db.DataTable("select GraId from TORLETOR_Basic_Grade  where GraName='初二'");
            GreIdTwo = dt.Rows[0]["GraId"].ToString();

            //根据年级名称得到年级Id
            dt = db.DataTable("select GraId from TORLETOR_Basic_Grade  where GraName='初三'");
            GreIdThree = dt.Rows[0]["GraId"].ToString();



            // Takes the distinct dates for the term, newest first, limited to two. Unlike type2,
            // this query filters only by term and not by grade, so the dates can come from any
            // grade's entries.
            dt = db.DataTable("select top 2 StaDate from TORLETOR_Traditional_Stats where StaTerId='" + EscapeSqlLiteral(TerId) + "'  group by StaDate  order by StaDate desc");

            // Two distinct dates are required. With zero or one date nothing is written, and
            // Literal1 keeps its previous text.
            if (dt.Rows.Count > 1)
            {
                //两周总分表的显示形式(1)
                string maxDate = dt.Rows[0][0].ToString();
                // Rows[1] holds the older of the two dates. From here on both values are used as
                // text, first in the class query's IN list and then in the date footer.
                string middleDate = dt.Rows[1][0].ToString();

                // The three grade branches below are identical apart from their comments, and each
                // replaces Literal1.Text with a fresh table.
                if (GreId == GreIdOne)
                {
                    // Opens the table with a header row of two bold cells: one for the class and
                    // one for the two-week total.
                    Literal1.Text = "<table align='center' border='1' bordercolor='#000000' cellpadding='0' cellspacing='0' style='border-collapse: collapse' width='100%'><tr style='height:50px'><td  align='center' style='font-weight:bold'> 班级</td><td  align='center' style='font-weight:bold'>两周总分</td></tr>";
                    //初一
                    DataTable dtClass = db.DataTable("select *,GraName+ClaName as k from  TORLETOR_Traditional_Stats  left join TORLETOR_Basic_Class on TORLETOR_Basic_Class.ClaId=StaClaId left join TORLETOR_Basic_Grade on TORLETOR_Basic_Grade.GraId=TORLETOR_Basic_Class.ClaGraId    where StaTerId='" + EscapeSqlLiteral(TerId) + "' and StaDate in('" + maxDate + "','" + middleDate + "') and GraId='" + EscapeSqlLiteral(GreId) + "' order by ClaSort,GraId");

                    // dtClass holds this grade's stats rows on the two dates, with k equal to
                    // grade name plus class name, sorted by ClaSort and then GraId. The loop emits
                    // one table row per class and depends on rows of the same class being adjacent
                    // in that order.
                    for (int i = 0; i < dtClass.Rows.Count; i++)
                    {                       
                        // The last row has no successor to compare with, so it is handled by the
                        // else branch and emitted alone.
                        if (i != dtClass.Rows.Count - 1)
                        {
                            // Two consecutive rows with the same k are taken as one class on the
                            // two dates and merged. For example, rows (k=X, 40) and (k=X, 45.5)
                            // produce a single row showing 85.5.
                            if (dtClass.Rows[i]["k"].ToString() == dtClass.Rows[i + 1]["k"].ToString())
                            {
                                // float.Parse throws on an empty or non-numeric StaTotal. The sum
                                // is printed with float's default ToString, with no fixed number
                                // of decimals.
                                Literal1.Text += "<tr><td align='center'>" + dtClass.Rows[i]["k"].ToString() + "</td><td align='center'>" + (System.Convert.ToString(float.Parse(dtClass.Rows[i]["StaTotal"].ToString()) + float.Parse(dtClass.Rows[i + 1]["StaTotal"].ToString()))) + "</td></tr>";
                                // Skips the partner row that was just merged, so together with the
                                // loop's own i++ the next pass starts two rows later. A third
                                // consecutive row with the same k gets a row of its own.
                                i++;
                            }
                            else
                            {
                                // A class with only one row on the two dates shows that row's
                                // stored StaTotal text as it is, without parsing.
                                Literal1.Text += "<tr><td align='center'>" + dtClass.Rows[i]["k"].ToString() + "</td><td align='center'>" + dtClass.Rows[i]["StaTotal"].ToString() + "</td></tr>";
                            }
                        }
                        else
                        {
                            // For the final row, its StaTotal text is shown unparsed.
                            Literal1.Text += "<tr><td align='center'>" + dtClass.Rows[i]["k"].ToString() + "</td><td align='center'>" + dtClass.Rows[i]["StaTotal"].ToString() + "</td></tr>";
                        }
                    }

                    // Writes the date-range footer: the first 10 characters of the older date,
                    // then the 10 characters starting at index 11 of the newer one. middleDate
                    // must have at least 10 characters and maxDate at least 21, or Substring
                    // throws ArgumentOutOfRangeException.
                    Literal1.Text += "<tr><td colspan='2' height='50' align='center'> 日期段<br> " + middleDate.Substring(0, 10) + "<br>" + maxDate.Substring(11, 10) + "</td></tr>";
                    // Because this branch assigned Literal1.Text at its start, the finished
                    // control holds only this table.
                    Literal1.Text += "</table>";

                }
                else if (GreId == GreIdTwo)
                {
                    // This 初二 branch repeats the 初一 branch's header, query, pairing and footer for
                    // the second grade id.
                    Literal1.Text = "<table align='center' border='1' bordercolor='#000000' cellpadding='0' cellspacing='0' style='border-collapse: collapse' width='100%'><tr style='height:50px'><td  align='center' style='font-weight:bold'> 班级</td><td  align='center' style='font-weight:bold'>两周总分</td></tr>";
                    //初二
                    DataTable dtClass = db.DataTable("select *,GraName+ClaName as k from  TORLETOR_Traditional_Stats  left join TORLETOR_Basic_Class on TORLETOR_Basic_Class.ClaId=StaClaId left join TORLETOR_Basic_Grade on TORLETOR_Basic_Grade.GraId=TORLETOR_Basic_Class.ClaGraId    where StaTerId='" + EscapeSqlLiteral(TerId) + "' and StaDate in('" + maxDate + "','" + middleDate + "') and GraId='" + EscapeSqlLiteral(GreId) + "' order by ClaSort,GraId");
                    // Uses the same pairing rule: when adjacent rows have the same k, their totals
                    // are summed and the second row is skipped.
                    for (int i = 0; i < dtClass.Rows.Count; i++)
                    {                       
                        if (i != dtClass.Rows.Count - 1)
                        {
                            if (dtClass.Rows[i]["k"].ToString() == dtClass.Rows[i + 1]["k"].ToString())
                            {
                                Literal1.Text += "<tr><td align='center'>" + dtClass.Rows[i]["k"].ToString() + "</td><td align='center'>" + (System.Convert.ToString(float.Parse(dtClass.Rows[i]["StaTotal"].ToString()) + float.Parse(dtClass.Rows[i + 1]["StaTotal"].ToString()))) + "</td></tr>";
                                i++;
                            }
                            else
                            {
                                Literal1.Text += "<tr><td align='center'>" + dtClass.Rows[i]["k"].ToString() + "</td><td align='center'>" + dtClass.Rows[i]["StaTotal"].ToString() + "</td></tr>";
                            }
                        }
                        else
                        {
                            Literal1.Text += "<tr><td align='center'>" + dtClass.Rows[i]["k"].ToString() + "</td><td align='center'>" + dtClass.Rows[i]["StaTotal"].ToString() + "</td></tr>";
                        }
                    }
                    // Same footer as above, with the same minimum lengths for both date strings.
                    Literal1.Text += "<tr><td colspan='2' height='50' align='center'> 日期段<br> " + middleDate.Substring(0, 10) + "<br>" + maxDate.Substring(11, 10) + "</td></tr>";
                    Literal1.Text += "</table>";

                }
                else if (GreId == GreIdThree)
                {
                    // This 初三 branch is the third identical table, built for the third grade id.
                    Literal1.Text = "<table align='center' border='1' bordercolor='#000000' cellpadding='0' cellspacing='0' style='border-collapse: collapse' width='100%'><tr style='height:50px'><td  align='center' style='font-weight:bold'> 班级</td><td  align='center' style='font-weight:bold'>两周总分</td></tr>";
                    //初三
                    DataTable dtClass = db.DataTable("select *,GraName+ClaName as k from  TORLETOR_Traditional_Stats  left join TORLETOR_Basic_Class on TORLETOR_Basic_Class.ClaId=StaClaId left join TORLETOR_Basic_Grade on TORLETOR_Basic_Grade.GraId=TORLETOR_Basic_Class.ClaGraId    where StaTerId='" + EscapeSqlLiteral(TerId) + "' and StaDate in('" + maxDate + "','" + middleDate + "') and GraId='" + EscapeSqlLiteral(GreId) + "' order by ClaSort,GraId");

                    for (int i = 0; i < dtClass.Rows.Count; i++)
                    {                       
                        if (i != dtClass.Rows.Count - 1)
                        {
                            if (dtClass.Rows[i]["k"].ToString() == dtClass.Rows[i + 1]["k"].ToString())
                            {
                                // Applies the same float parsing and default formatting of the sum
                                // as the branches above.
                                Literal1.Text += "<tr><td align='center'>" + dtClass.Rows[i]["k"].ToString() + "</td><td align='center'>" + (System.Convert.ToString(float.Parse(dtClass.Rows[i]["StaTotal"].ToString()) + float.Parse(dtClass.Rows[i + 1]["StaTotal"].ToString()))) + "</td></tr>";
                                i++;
                            }
                            else
                            {
                                Literal1.Text += "<tr><td align='center'>" + dtClass.Rows[i]["k"].ToString() + "</td><td align='center'>" + dtClass.Rows[i]["StaTotal"].ToString() + "</td></tr>";

                            }
                        }
                        else
                        {
                            Literal1.Text += "<tr><td align='center'>" + dtClass.Rows[i]["k"].ToString() + "</td><td align='center'>" + dtClass.Rows[i]["StaTotal"].ToString() + "</td></tr>";

                        }
                    }
                    // Same date footer and Substring length requirements.
                    Literal1.Text += "<tr><td colspan='2' height='50' align='center'> 日期段<br> " + middleDate.Substring(0, 10) + "<br>" + maxDate.Substring(11, 10) + "</td></tr>";
                    Literal1.Text += "</table>";

                }
                //两周总分表的显示形式(1)----end

            }
        }
        /// <summary>
        /// 班级两周总分表
        /// </summary>
        /// <param name="TerId">学期Id</param>
        /// <param name="GreId">年级Id</param>
        /// <param name="Literal1">Literal</param>
        public void GetDoubleWeek_Scores_type2(string TerId, string GreId, System.Web.UI.WebControls.Literal Literal1)
        {
            string GreIdOne = "";//初一
            string GreIdTwo = "";//初二
            string GreIdThree = "";//初三
            //根据年级名称得到年级Id
            DataTable dt = db.DataTable("select GraId from TORLETOR_Basic_Grade  where GraName='初一' ");
            // Same grade lookups as type1, but the value is read by column index 0 rather than by
            // name. A missing grade again makes Rows[0] throw.
            GreIdOne = dt.Rows[0][0].ToString();

            //根据年级名称得到年级Id
            dt = db.DataTable("select GraId from TORLETOR_Basic_Grade  where GraName='初二'");
            GreIdTwo = dt.Rows[0][0].ToString();

            //根据年级名称得到年级Id
            dt = db.DataTable("select GraId from TORLETOR_Basic_Grade  where GraName='初三'");
            GreIdThree = dt.Rows[0][0].ToString();


            // Literal1.Text is cleared before the date query. If no dates are found, or GreId
            // matches none of the three grades, the control ends up empty instead of keeping old
            // text.
            Literal1.Text = "";
            // Gets up to two distinct dates, newest first. This time only stats rows whose class
            // belongs to the requested grade count, through the class and grade joins.
            dt = db.DataTable("select top 2 StaDate from TORLETOR_Traditional_Stats left join TORLETOR_Basic_Class on ClaId=StaClaId left join TORLETOR_Basic_Grade on GraId=ClaGraId where StaTerId='" + EscapeSqlLiteral(TerId) + "' and GraId='" + EscapeSqlLiteral(GreId) + "'    group by StaDate  order by StaDate desc");

            // Unlike type1, one date is enough to continue; whether a second date is used depends
            // on the week count.
            if (dt.Rows.Count > 0)
            {
                //两周总分表的显示形式(2)

                //根据学期周数判断:单周只取最后一周的统计
                int weekCount = TORLETOR_Traditional_Stats_weekcount_greid(TerId,dt.Rows[0][0].ToString(),GreId);

                // weekCount comes from TORLETOR_Traditional_Stats_weekcount_greid, called with the
                // term, the newest date and the grade. Only its parity matters: it decides whether
                // the class query covers one date or two.
                string maxDate = "";
                string middleDate = "";

                // With an even count the two newest dates are combined. This path reads Rows[1],
                // so an even count with only one date found throws IndexOutOfRangeException.
                if (weekCount % 2 == 0)
                {
                    //双周
                    maxDate = dt.Rows[0][0].ToString();
                    middleDate = dt.Rows[1][0].ToString();
                }
                else
                {
                    //单周 最后一周放进去 判断用2个相同的日
                    maxDate = dt.Rows[0][0].ToString();
                    // With an odd count both variables hold the newest date. The IN list then
                    // repeats one value, only that date's stats are shown, and the footer takes
                    // both of its parts from that same string.
                    middleDate = dt.Rows[0][0].ToString();
                }


                // As in type1, the three grade branches are identical apart from their comments.
                if (GreId == GreIdOne)
                {
                    // The table has no header row. Class names and totals are laid out
                    // horizontally as rows, which are assembled after the loop.
                    Literal1.Text = "<table  border='1' bordercolor='#000000' cellpadding='0' cellspacing='0' style='border-collapse: collapse;word-break:break-all;word-break:break-word; ' width='100%'>";

                    //初一

                    DataTable dtClass = db.DataTable("select *,GraName+ClaName as k from  TORLETOR_Traditional_Stats  left join TORLETOR_Basic_Class on TORLETOR_Basic_Class.ClaId=StaClaId left join TORLETOR_Basic_Grade on TORLETOR_Basic_Grade.GraId=TORLETOR_Basic_Class.ClaGraId    where StaTerId='" + EscapeSqlLiteral(TerId) + "' and StaDate in('" + maxDate + "','" + middleDate + "') and GraId='" + EscapeSqlLiteral(GreId) + "' order by ClaSort,GraId");

                    // The first 12 classes go into ClassTotalScore (name cells) and
                    // ClassTotalScoreMax (total cells). Any later classes go into
                    // ClassTotalScoreMin and ClassTotalScoreMinSum, which form a second pair of
                    // rows.
                    string ClassTotalScore = "";
                    string ClassTotalScoreMax = "";
                    string ClassTotalScoreMin = "";
                    string ClassTotalScoreMinSum = "";
                    string thisClass = "";
                    // qq counts classes emitted so far, whether merged from two rows or taken from
                    // one. It decides which block a class lands in and sets the footer's colspan.
                    int qq = 0;
                    // If dtClass is empty, the else branch replaces the table tag opened above
                    // with an empty string.
                    if (dtClass.Rows.Count > 0)
                    {
                        for (int i = 0; i < dtClass.Rows.Count; i++)
                        {
                            // Drops the last character of k for display. An empty k makes Length-1
                            // equal -1, so Substring throws ArgumentOutOfRangeException.
                            thisClass = dtClass.Rows[i]["k"].ToString().Substring(0, dtClass.Rows[i]["k"].ToString().Length-1);
                            
                            // qq values 0 to 11 fill the first block. For example, with 15
                            // classes, 12 go into the first block and 3 into the second.
                            if (qq < 12)
                            {
                                if (i != dtClass.Rows.Count - 1)
                                {
                                    // Same pairing as type1: adjacent rows with equal k are
                                    // treated as one class on the two dates and summed.
                                    if (dtClass.Rows[i]["k"].ToString() == dtClass.Rows[i + 1]["k"].ToString())
                                    {
                                        // Merged sums are formatted with F1, giving one decimal
                                        // place: 40 + 45.5 gives 85.5, and 40 + 45 gives 85.0.
                                        // Unmerged cells keep the stored StaTotal text.
                                        float ipp = float.Parse(dtClass.Rows[i]["StaTotal"].ToString()) + float.Parse(dtClass.Rows[i + 1]["StaTotal"].ToString());
                                        ClassTotalScore += "<td align='center' >" + thisClass + "</td>"; ClassTotalScoreMax += "<td align='center'>" + ipp.ToString("F1") + "</td>";
                                        // Skips the partner row and counts the merged pair as one
                                        // class.
                                        i++; qq++;
                                    }
                                    else
                                    {
                                        // A class with a single row contributes its raw StaTotal
                                        // text and still counts as one class.
                                        ClassTotalScore += "<td align='center' >" + thisClass + "</td>"; ClassTotalScoreMax += "<td align='center'>" + dtClass.Rows[i]["StaTotal"].ToString() + "</td>";
                                        qq++;
                                    }
                                }
                                else
                                {
                                    // The final row of dtClass is emitted alone, because there is
                                    // no following row to pair it with.
                                    ClassTotalScore += "<td align='center' >" + thisClass + "</td>"; ClassTotalScoreMax += "<td align='center'>" + dtClass.Rows[i]["StaTotal"].ToString() + "</td>";
                                    qq++;
                                }
                            }
                            else
                            {
                                // The second block applies the same pairing and F1 formatting, but
                                // appends its cells to the Min strings.
                                if (i != dtClass.Rows.Count - 1)
                                {
                                    if (dtClass.Rows[i]["k"].ToString() == dtClass.Rows[i + 1]["k"].ToString())
                                    {
                                        float ipp = float.Parse(dtClass.Rows[i]["StaTotal"].ToString()) + float.Parse(dtClass.Rows[i + 1]["StaTotal"].ToString());
                                        ClassTotalScoreMin += "<td align='center' >" + thisClass + "</td>"; ClassTotalScoreMinSum += "<td align='center'>" + ipp.ToString("F1") + "</td>"; i++; qq++;
                                    }
                                    else
                                    {
                                        ClassTotalScoreMin += "<td align='center' >" + thisClass + "</td>"; ClassTotalScoreMinSum += "<td align='center'>" + dtClass.Rows[i]["StaTotal"].ToString() + "</td>"; qq++;
                                    }
                                }
                                else
                                {
                                    ClassTotalScoreMin += "<td align='center' >" + thisClass + "</td>"; ClassTotalScoreMinSum += "<td align='center'>" + dtClass.Rows[i]["StaTotal"].ToString() + "</td>"; qq++;

                                }
                            }
                        }

                        // qq below 13 means at most 12 classes, so the second block's strings are
                        // still empty and only one pair of rows is written.
                        if (qq < 13)
                        {
                            // Each row starts with a bold label cell, which is why the footer
                            // spans qq + 1 columns; for example, 8 classes give a colspan of 9.
                            Literal1.Text += "<tr style='height:1px'><td  align='center' style='font-weight:bold'>班级</td>" + ClassTotalScore + "</tr>";
                            Literal1.Text += "<tr><td  align='center' style='font-weight:bold'>两周总分</td>" + ClassTotalScoreMax + "</tr>";
                            // The footer joins the first 10 characters of middleDate and the 10
                            // characters of maxDate starting at index 11 with a tilde. The same
                            // minimum lengths as in type1 apply.
                            Literal1.Text += "<tr><td  height='1' align='center' colspan='" + (qq + 1) + "'> 日期段 " + middleDate.Substring(0, 10) + "~" + maxDate.Substring(11, 10) + "</td></tr>";

                        }
                        else
                        {
                            // With more than 12 classes, the first block's two rows are followed
                            // by the second block's two rows, and each row begins with its own
                            // label cell.
                            Literal1.Text += "<tr style='height:1px'><td  align='center' style='font-weight:bold'>班级</td>" + ClassTotalScore + "</tr>";
                            Literal1.Text += "<tr><td  align='center' style='font-weight:bold'>两周总分</td>" + ClassTotalScoreMax + "</tr>";
                            Literal1.Text += "<tr style='height:1px'><td  align='center' style='font-weight:bold'>班级</td>" + ClassTotalScoreMin + "</tr>";
                            Literal1.Text += "<tr><td  align='center' style='font-weight:bold'>两周总分</td>" + ClassTotalScoreMinSum + "</tr>";
                            // colspan is still qq + 1 over all classes; for example, 15 classes
                            // give 16.
                            Literal1.Text += "<tr><td  height='1' align='center' colspan='" + (qq + 1) + "'> 日期段 " + middleDate.Substring(0, 10) + "~" + maxDate.Substring(11, 10) + "</td></tr>";

                        }
                        // The table is closed only on the path where dtClass had rows.
                        Literal1.Text += "</table>";
                    }
                    else
                    {
                        // When there are no class rows for the chosen dates, nothing is shown.
                        Literal1.Text = "";
                    }
                }
                else if (GreId == GreIdTwo)
                {
                    // This 初二 branch repeats the 初一 branch with the same query, 12-class split, F1
                    // sums and footer.
                    Literal1.Text = "<table  border='1' bordercolor='#000000' cellpadding='0' cellspacing='0' style='border-collapse: collapse;word-break:break-all;word-break:break-word; ' width='100%'>";

                    //初二
                    DataTable dtClass = db.DataTable("select *,GraName+ClaName as k from  TORLETOR_Traditional_Stats  left join TORLETOR_Basic_Class on TORLETOR_Basic_Class.ClaId=StaClaId left join TORLETOR_Basic_Grade on TORLETOR_Basic_Grade.GraId=TORLETOR_Basic_Class.ClaGraId    where StaTerId='" + EscapeSqlLiteral(TerId) + "' and StaDate in('" + maxDate + "','" + middleDate + "') and GraId='" + EscapeSqlLiteral(GreId) + "' order by ClaSort,GraId");

                    string ClassTotalScore = "";
                    string ClassTotalScoreMax = "";
                    string ClassTotalScoreMin = "";
                    string ClassTotalScoreMinSum = "";
                    string thisClass = "";
                    int qq = 0;
                    if (dtClass.Rows.Count > 0)
                    {
                        for (int i = 0; i < dtClass.Rows.Count; i++)
                        {
                            // Same trimming of k's last character; an empty k throws here as well.
                            thisClass = dtClass.Rows[i]["k"].ToString().Substring(0, dtClass.Rows[i]["k"].ToString().Length-1);
                            
                            // Same limit of 12 classes in the first block.
                            if (qq < 12)
                            {
                                if (i != dtClass.Rows.Count - 1)
                                {
                                    if (dtClass.Rows[i]["k"].ToString() == dtClass.Rows[i + 1]["k"].ToString())
                                    {
                                        float ipp = float.Parse(dtClass.Rows[i]["StaTotal"].ToString()) + float.Parse(dtClass.Rows[i + 1]["StaTotal"].ToString());

                                        ClassTotalScore += "<td align='center' >" + thisClass + "</td>"; ClassTotalScoreMax += "<td align='center'>" + ipp.ToString("F1") + "</td>";
                                        i++; qq++;
                                    }
                                    else
                                    {
                                        ClassTotalScore += "<td align='center' >" + thisClass + "</td>"; ClassTotalScoreMax += "<td align='center'>" + dtClass.Rows[i]["StaTotal"].ToString() + "</td>";
                                        qq++;
                                    }
                                }
                                else
                                {
                                    ClassTotalScore += "<td align='center' >" + thisClass + "</td>"; ClassTotalScoreMax += "<td align='center'>" + dtClass.Rows[i]["StaTotal"].ToString() + "</td>"; qq++;
                                }
                            }
                            else
                            {
                                if (i != dtClass.Rows.Count - 1)
                                {
                                    if (dtClass.Rows[i]["k"].ToString() == dtClass.Rows[i + 1]["k"].ToString())
                                    {
                                        // Merged totals in the second block also use F1
                                        // formatting.
                                        float ipp = float.Parse(dtClass.Rows[i]["StaTotal"].ToString()) + float.Parse(dtClass.Rows[i + 1]["StaTotal"].ToString());
                                        ClassTotalScoreMin += "<td align='center' >" + thisClass + "</td>"; ClassTotalScoreMinSum += "<td align='center'>" + ipp.ToString("F1") + "</td>"; i++; qq++;
                                    }
                                    else
                                    {
                                        ClassTotalScoreMin += "<td align='center' >" + thisClass + "</td>"; ClassTotalScoreMinSum += "<td align='center'>" + dtClass.Rows[i]["StaTotal"].ToString() + "</td>";
                                        qq++;
                                    }
                                }
                                else
                                {
                                    ClassTotalScoreMin += "<td align='center' >" + thisClass + "</td>"; ClassTotalScoreMinSum += "<td align='center'>" + dtClass.Rows[i]["StaTotal"].ToString() + "</td>"; qq++;
                                }
                            }
                        }

                        // Chooses between one block and two by the class count, as in the 初一
                        // branch.
                        if (qq < 13)
                        {
                            Literal1.Text += "<tr style='height:1px'><td  align='center' style='font-weight:bold'>班级</td>" + ClassTotalScore + "</tr>";
                            Literal1.Text += "<tr><td  align='center' style='font-weight:bold'>两周总分</td>" + ClassTotalScoreMax + "</tr>";
                            Literal1.Text += "<tr><td  height='1' align='center' colspan='" + (qq + 1) + "'> 日期段 " + middleDate.Substring(0, 10) + "~" + maxDate.Substring(11, 10) + "</td></tr>";

                        }
                        else
                        {
                            Literal1.Text += "<tr style='height:1px'><td  align='center' style='font-weight:bold'>班级</td>" + ClassTotalScore + "</tr>";
                            Literal1.Text += "<tr><td  align='center' style='font-weight:bold'>两周总分</td>" + ClassTotalScoreMax + "</tr>";
                            Literal1.Text += "<tr style='height:1px'><td  align='center' style='font-weight:bold'>班级</td>" + ClassTotalScoreMin + "</tr>";
                            Literal1.Text += "<tr><td  align='center' style='font-weight:bold'>两周总分</td>" + ClassTotalScoreMinSum + "</tr>";
                            // Same footer, with the same Substring length requirements on both
                            // dates.
                            Literal1.Text += "<tr><td  height='1' align='center' colspan='" + (qq + 1) + "'> 日期段 " + middleDate.Substring(0, 10) + "~" + maxDate.Substring(11, 10) + "</td></tr>";

                        }
                        Literal1.Text += "</table>";
                    }
                    else
                    {
                        // No class rows: the opened table tag is discarded.
                        Literal1.Text = "";
                    }

                }
                else if (GreId == GreIdThree)
                {
                    // This 初三 branch is the third identical copy of the horizontal layout.
                    Literal1.Text = "<table  border='1' bordercolor='#000000' cellpadding='0' cellspacing='0' style='border-collapse: collapse;word-break:break-all;word-break:break-word; ' width='100%'>";

                    //初三
                    DataTable dtClass = db.DataTable("select *,GraName+ClaName as k from  TORLETOR_Traditional_Stats  left join TORLETOR_Basic_Class on TORLETOR_Basic_Class.ClaId=StaClaId left join TORLETOR_Basic_Grade on TORLETOR_Basic_Grade.GraId=TORLETOR_Basic_Class.ClaGraId    where StaTerId='" + EscapeSqlLiteral(TerId) + "' and StaDate in('" + maxDate + "','" + middleDate + "') and GraId='" + EscapeSqlLiteral(GreId) + "' order by ClaSort,GraId");
                    string ClassTotalScore = "";
                    string ClassTotalScoreMax = "";
                    string ClassTotalScoreMin = "";
                    string ClassTotalScoreMinSum = "";
                    string thisClass = "";
                    int qq = 0;
                    if (dtClass.Rows.Count > 0)
                    {
                        for (int i = 0; i < dtClass.Rows.Count; i++)
                        {
                            // Same trimming of the last character of k, which again needs a
                            // non-empty k.
                            thisClass = dtClass.Rows[i]["k"].ToString().Substring(0, dtClass.Rows[i]["k"].ToString().Length-1);
                            
                            // Classes 1 to 12 fill the first block, and later classes fill the
                            // second.
                            if (qq < 12)
                            {
                                if (i != dtClass.Rows.Count - 1)
                                {
                                    if (dtClass.Rows[i]["k"].ToString() == dtClass.Rows[i + 1]["k"].ToString())
                                    {
                                        float ipp = float.Parse(dtClass.Rows[i]["StaTotal"].ToString()) + float.Parse(dtClass.Rows[i + 1]["StaTotal"].ToString());

                                        ClassTotalScore += "<td align='center' >" + thisClass + "</td>"; ClassTotalScoreMax += "<td align='center'>" + ipp.ToString("F1") + "</td>"; i++; qq++;
                                    }
                                    else
                                    {
                                        ClassTotalScore += "<td align='center' >" + thisClass + "</td>"; ClassTotalScoreMax += "<td align='center'>" + dtClass.Rows[i]["StaTotal"].ToString() + "</td>"; qq++;

                                    }
                                }
                                else
                                {
                                    ClassTotalScore += "<td align='center' >" + thisClass + "</td>"; ClassTotalScoreMax += "<td align='center'>" + dtClass.Rows[i]["StaTotal"].ToString() + "</td>"; qq++;

                                }
                            }
                            else
                            {
                                if (i != dtClass.Rows.Count - 1)
                                {
                                    if (dtClass.Rows[i]["k"].ToString() == dtClass.Rows[i + 1]["k"].ToString())
                                    {
                                        float ipp = float.Parse(dtClass.Rows[i]["StaTotal"].ToString()) + float.Parse(dtClass.Rows[i + 1]["StaTotal"].ToString());
                                        ClassTotalScoreMin += "<td align='center' >" + thisClass + "</td>"; ClassTotalScoreMinSum += "<td align='center'>" + ipp.ToString("F1") + "</td>"; i++; qq++;
                                    }
                                    else
                                    {
                                        ClassTotalScoreMin += "<td align='center' >" + thisClass + "</td>"; ClassTotalScoreMinSum += "<td align='center'>" + dtClass.Rows[i]["StaTotal"].ToString() + "</td>"; qq++;

                                    }
                                }
                                else
                                {
                                    ClassTotalScoreMin += "<td align='center' >" + thisClass + "</td>"; ClassTotalScoreMinSum += "<td align='center'>" + dtClass.Rows[i]["StaTotal"].ToString() + "</td>"; qq++;
                                }
                            }
                        }

                        // With at most 12 classes, only the first block's two rows are written.
                        if (qq < 13)
                        {
                            Literal1.Text += "<tr style='height:1px'><td  align='center' style='font-weight:bold'>班级</td>" + ClassTotalScore + "</tr>";
                            Literal1.Text += "<tr><td  align='center' style='font-weight:bold'>两周总分</td>" + ClassTotalScoreMax + "</tr>";
                            Literal1.Text += "<tr><td  height='1' align='center' colspan='" + (qq + 1) + "'> 日期段 " + middleDate.Substring(0, 10) + "~" + maxDate.Substring(11, 10) + "</td></tr>";

                        }
                        else
                        {
                            Literal1.Text += "<tr style='height:1px'><td  align='center' style='font-weight:bold'>班级</td>" + ClassTotalScore + "</tr>";
                            Literal1.Text += "<tr><td  align='center' style='font-weight:bold'>两周总分</td>" + ClassTotalScoreMax + "</tr>";
                            Literal1.Text += "<tr style='height:1px'><td  align='center' style='font-weight:bold'>班级</td>" + ClassTotalScoreMin + "</tr>";
                            Literal1.Text += "<tr><td  align='center' style='font-weight:bold'>两周总分</td>" + ClassTotalScoreMinSum + "</tr>";
                            // The footer spans all classes plus the label column.
                            Literal1.Text += "<tr><td  height='1' align='center' colspan='" + (qq + 1) + "'> 日期段 " + middleDate.Substring(0, 10) + "~" + maxDate.Substring(11, 10) + "</td></tr>";
                        }
                        Literal1.Text += "</table>";
                    }
                    else
                    {
                        // An empty class result leaves the control empty.
                        Literal1.Text = "";
                    }

                }
                //两周总分表的显示形式(2)----end
            }
        }
    }
}
