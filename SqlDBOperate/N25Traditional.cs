/*
 * Builds text and HTML summaries of the winning classes recorded in N25_Traditional_Stats for one
 * term, read through the shared db helper. Numeric and text arguments pass through SqlNumber and
 * SqlText before being concatenated into SQL. The date methods return date lists joined with "|"
 * and ending in a trailing "|". The per-grade methods return class codes joined with "/" and
 * ending in a trailing "/", and the double-week variant keeps only the codes that appear in both
 * weeks. The *_All methods resolve the three grade ids by name, walk the dates newest first, call
 * the per-grade methods for each grade and write the result as an HTML table into a Literal.
 */
using System;
using System.Web.UI.WebControls;
using System.Data;

  
namespace SqlDBOperate
{
    public partial class N25Traditional
    {
        /// <summary>
        /// Single database helper shared by every method of this class; each query below runs
        /// through its DataTable method, and the grade lookups and winner lookups reuse it many
        /// times per table build.
        /// </summary>
        private SqlServer db = new SqlServer("connStr[N25175_School]");

        /// <summary>
        /// Turns the input into a number string for direct placement in SQL: the value is returned
        /// as parsed, so "12" stays "12", while null, empty or non-numeric text such as "3a"
        /// becomes "0". A term id of "0" then simply matches whatever rows carry that id.
        /// </summary>
        private static string SqlNumber(string value)
        {
            long n;
            // long.TryParse rejects leading text and values beyond the long range, so an
            // overflowing digit string also falls back to "0".
            return long.TryParse(value, out n) ? n.ToString() : "0";
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, for example
        /// O'Neil becomes O''Neil; null is returned unchanged.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the class codes of one grade that carry win_cla=1 on one date of one term, as
        /// "7/12/" with a trailing slash, or an empty string when the grade id matches none of the
        /// three looked-up grades or no rows qualify.
        /// </summary>
        public string GetSingleWeek(string greid, string TerId,string weektime)
        {
            TerId = SqlNumber(TerId);
            weektime = SqlText(weektime);

            string g1 = "";
            string g2 = "";
            string g3 = "";

            // Each grade name must exist in N25_Basic_Grade; if a lookup returns no row, Rows[0]
            // throws and the method fails before any stats query runs.
            DataTable dt_ = db.DataTable("select GraId from N25_Basic_Grade  where GraName='初一' ");
            g1 = dt_.Rows[0]["GraId"].ToString();
            dt_ = db.DataTable("select GraId from N25_Basic_Grade  where GraName='初二'");
            g2 = dt_.Rows[0]["GraId"].ToString();
            dt_ = db.DataTable("select GraId from N25_Basic_Grade  where GraName='初三'");
            g3 = dt_.Rows[0]["GraId"].ToString();
            string rd = "";
           
            // The three branches run the same query and loop, so the match only decides whether
            // greid is one of the three known grades; greid is compared as text with the GraId
            // values read above.
            if (greid == g1)
            {
                // Selects the stats rows joined to their class and grade for the given term, date
                // and grade with win_cla=1, ordered by ClaSort so the output follows the class
                // sort order; the subquery counts distinct StaTotal values at or above each row's
                // total within the same filter.
                DataTable dt = db.DataTable("select *,(select count(DISTINCT StaTotal  ) from N25_Traditional_Stats left join N25_Basic_Class on N25_Basic_Class.ClaId=StaClaId left join N25_Basic_Grade on N25_Basic_Grade.GraId=N25_Basic_Class.ClaGraId  where    StaTotal >= a.StaTotal and StaTerId=" + TerId + " and StaDate='" + weektime + "' and GraId='" + greid + "'  and win_cla=1   ) as rank from    N25_Traditional_Stats a left join N25_Basic_Class on N25_Basic_Class.ClaId=StaClaId left join N25_Basic_Grade on N25_Basic_Grade.GraId=N25_Basic_Class.ClaGraId    where StaTerId=" + TerId + " and StaDate='" + weektime + "' and GraId='" + greid + "'  and win_cla=1 order by ClaSort,GraId");
                    string ss = "";
                    foreach (DataRow row in dt.Rows)
                    {
                        // ClaCode must parse as an int or int.Parse throws; codes whose value is
                        // below 10 lose their first character, so "07" is written as "7", while
                        // "12" is written whole.
                        if (int.Parse(row["ClaCode"].ToString()) < 10)
                        {
                            ss = ss + row["ClaCode"].ToString().Substring(1) + "/";
                        }
                        else
                        {
                            ss = ss + row["ClaCode"].ToString() + "/";
                        }
                    }
                    // Every code is followed by "/", so callers split on "/" and get one trailing
                    // empty entry.
                    rd = ss;          
                       
            }
            else if (greid == g2)
            {
                DataTable dt = db.DataTable("select *,(select count(DISTINCT StaTotal  ) from N25_Traditional_Stats left join N25_Basic_Class on N25_Basic_Class.ClaId=StaClaId left join N25_Basic_Grade on N25_Basic_Grade.GraId=N25_Basic_Class.ClaGraId  where    StaTotal >= a.StaTotal and StaTerId=" + TerId + " and StaDate='" + weektime + "' and GraId='" + greid + "'  and win_cla=1    ) as rank from    N25_Traditional_Stats a left join N25_Basic_Class on N25_Basic_Class.ClaId=StaClaId left join N25_Basic_Grade on N25_Basic_Grade.GraId=N25_Basic_Class.ClaGraId    where StaTerId=" + TerId + " and StaDate='" + weektime + "' and GraId='" + greid + "'  and win_cla=1  order by ClaSort,GraId");
                    string ss = "";
                    foreach (DataRow row in dt.Rows)
                    {
                        if (int.Parse(row["ClaCode"].ToString()) < 10)
                        {
                            ss = ss + row["ClaCode"].ToString().Substring(1) + "/";
                        }
                        else
                        {
                            ss = ss + row["ClaCode"].ToString() + "/";
                        }
                    }
                    rd = ss;             
            }
            else if (greid == g3)
            {
                DataTable dt = db.DataTable("select *,(select count(DISTINCT StaTotal  ) from N25_Traditional_Stats left join N25_Basic_Class on N25_Basic_Class.ClaId=StaClaId left join N25_Basic_Grade on N25_Basic_Grade.GraId=N25_Basic_Class.ClaGraId  where    StaTotal >= a.StaTotal and StaTerId=" + TerId + " and StaDate='" + weektime + "' and GraId='" + greid + "'  and win_cla=1    ) as rank from    N25_Traditional_Stats a left join N25_Basic_Class on N25_Basic_Class.ClaId=StaClaId left join N25_Basic_Grade on N25_Basic_Grade.GraId=N25_Basic_Class.ClaGraId    where StaTerId=" + TerId + " and StaDate='" + weektime + "' and GraId='" + greid + "'  and win_cla=1  order by ClaSort,GraId");
                    string ss = "";
                    foreach (DataRow row in dt.Rows)
                    {
                        if (int.Parse(row["ClaCode"].ToString()) < 10)
                        {
                            ss = ss + row["ClaCode"].ToString().Substring(1) + "/";
                        }
                        else
                        {
                            ss = ss + row["ClaCode"].ToString() + "/";
                        }
                    }
                    rd = ss;
            }
            // rd stays empty when greid matched no branch.
            return rd;
        }


       //双周获取


        public string Get_DoubleWeek_time(string TerId)
        {
            // TerId is reduced to a number string before it is placed unquoted in the query.
            TerId = SqlNumber(TerId);

             string rd = "";

            // Picks the two newest distinct StaDate values of the term, but first excludes the
            // single largest StaDate of the whole table, since the subquery has no term filter.
            DataTable dt = db.DataTable(" select top 2  StaDate from N25_Traditional_Stats where StaTerId=" + TerId + " and StaDate!=(select max(StaDate) from N25_Traditional_Stats  ) group by StaDate  order by StaDate desc");
       
            // Two dates are needed to form a pair; with fewer the method still returns two empty
            // slots.
            if (dt.Rows.Count > 1)
            {
                // Result shape is "newer|older|", newest first because of the descending order.
                rd = dt.Rows[0]["StaDate"].ToString() + "|" + dt.Rows[1]["StaDate"].ToString() + "|";
            }
            else
            {
                // "||" keeps the same three-part shape, so splitting on "|" yields two empty dates
                // rather than a shorter array.
                rd = "||";
            }   
            return rd;
        }





        /// <summary>
        /// Returns the two newest dates of the term as "newer|older|" only when the newest group is
        /// marked 双周 in weekstatic; otherwise, or with fewer than two groups, it returns "||".
        /// </summary>
        public string Get_DoubleWeek_time_1(string TerId)
        {
            TerId = SqlNumber(TerId);

            string rd = "";

            // Grouping by both StaDate and weekstatic means one date stored with two different
            // weekstatic values yields two groups, so the pair can repeat a date.
            DataTable dt = db.DataTable("select top 2 StaDate,weekstatic from N25_Traditional_Stats where StaTerId=" + TerId + "  group by StaDate,weekstatic  order by StaDate desc");

            if (dt.Rows.Count > 1)
            {
                // Column 1 is weekstatic and column 0 is StaDate, following the select order.
                if (dt.Rows[0][1].ToString() == "双周")
                {
                    string week1 = dt.Rows[0][0].ToString();
                    string week2 = dt.Rows[1][0].ToString();
                    rd = week1 + "|" + week2 + "|";
                }
                else
                {
                    rd = "||";
                }
            }
            else
            {
                // Fewer than two groups gives the same empty pair as a non-双周 newest week.
                rd = "||";
            }
          
            return rd;
        }



        /// <summary>
        /// Returns the class codes of one grade that carry win_doubCla=1 on both week1 and week2 of
        /// a term, in the order of the week1 list, as "7/12/"; an unknown grade id or no common
        /// codes gives an empty string.
        /// </summary>
        public string Get_DoubleWeek_winner(string Greid, string TerId, string week1, string week2)
        {
            TerId = SqlNumber(TerId);
            week1 = SqlText(week1);
            week2 = SqlText(week2);

            string g1 = "";
            string g2 = "";
            string g3 = "";

            // Same name-to-id lookups as GetSingleWeek; a missing grade name throws on Rows[0].
            DataTable dt_ = db.DataTable("select GraId from N25_Basic_Grade  where GraName='初一' ");
            g1 = dt_.Rows[0]["GraId"].ToString();
            dt_ = db.DataTable("select GraId from N25_Basic_Grade  where GraName='初二'");
            g2 = dt_.Rows[0]["GraId"].ToString();
            dt_ = db.DataTable("select GraId from N25_Basic_Grade  where GraName='初三'");
            g3 = dt_.Rows[0]["GraId"].ToString();
            string rd = "";




            // All three branches are the same two queries and intersection; the match only limits
            // Greid to the three known grades.
            if (Greid == g1)
            {
                // First list: qualifying class codes for week1 ordered by ClaSort, built with the
                // same ClaCode trimming as GetSingleWeek.
                DataTable dt1 = db.DataTable("select *,(select count(DISTINCT StaTotal  ) from N25_Traditional_Stats left join N25_Basic_Class on N25_Basic_Class.ClaId=StaClaId left join N25_Basic_Grade on N25_Basic_Grade.GraId=N25_Basic_Class.ClaGraId  where    StaTotal >= a.StaTotal and StaTerId=" + TerId + " and StaDate='" + week1 + "' and GraId='" + Greid + "'  and win_doubCla=1     ) as rank from    N25_Traditional_Stats a left join N25_Basic_Class on N25_Basic_Class.ClaId=StaClaId left join N25_Basic_Grade on N25_Basic_Grade.GraId=N25_Basic_Class.ClaGraId    where StaTerId=" + TerId + " and StaDate='" + week1 + "' and GraId='" + Greid + "' and win_doubCla=1  order by ClaSort,GraId");
                
                    string ss = "";
                    foreach (DataRow row in dt1.Rows)
                    {
                        if (int.Parse(row["ClaCode"].ToString()) < 10)
                        {
                            ss = ss + row["ClaCode"].ToString().Substring(1) + "/";
                        }
                        else
                        {
                            ss = ss + row["ClaCode"].ToString() + "/";
                        }
                    }


                    // Second list: the same query for week2, collected into ss1.
                    DataTable dt2 = db.DataTable("select *,(select count(DISTINCT StaTotal  ) from N25_Traditional_Stats left join N25_Basic_Class on N25_Basic_Class.ClaId=StaClaId left join N25_Basic_Grade on N25_Basic_Grade.GraId=N25_Basic_Class.ClaGraId  where    StaTotal >= a.StaTotal and StaTerId=" + TerId + " and StaDate='" + week2+ "' and GraId='" + Greid + "' and win_doubCla=1   ) as rank from    N25_Traditional_Stats a left join N25_Basic_Class on N25_Basic_Class.ClaId=StaClaId left join N25_Basic_Grade on N25_Basic_Grade.GraId=N25_Basic_Class.ClaGraId    where StaTerId=" + TerId + " and StaDate='" + week2 + "' and GraId='" + Greid + "' and win_doubCla=1  order by ClaSort,GraId");
                      string ss1 = "";
                    foreach (DataRow row in dt2.Rows)
                    {
                        if (int.Parse(row["ClaCode"].ToString()) < 10)
                        {
                            ss1 = ss1 + row["ClaCode"].ToString().Substring(1) + "/";
                        }
                        else
                        {
                            ss1 = ss1 + row["ClaCode"].ToString() + "/";
                        }
                    }

                    // Intersection step; because each list ends with "/", Split gives one extra
                    // empty entry and the counts subtract one to skip it.
                    int num1 = 0;
                    int num2 = 0;
                    string rd1 = "";
                    // Example: ss "3/7/" splits to "3", "7", "" so num1 is 2; ss1 "7/9/" gives
                    // num2 2; only "7" matches, so rd1 becomes "7/".
                    num1 = ss.Split('/').Length - 1;
                    num2 = ss1.Split('/').Length - 1;
                    // Nested comparison keeps the week1 order; a code listed twice in either week
                    // is appended once per matching pair, so it can appear more than once.
                    for (int i = 0; i < num1; i++)
                    {
                        for (int k = 0; k < num2; k++)
                        {
                            if (ss.Split('/')[i].ToString() == ss1.Split('/')[k].ToString())
                            {
                                rd1 = rd1 + ss.Split('/')[i].ToString() + "/";
                            }
                        }
                    }
                    // rd is returned after the branch chain; with no common codes rd1 stays empty.
                    rd = rd1;            

             
            }
            else if (Greid == g2)
            {
             

                // Same week1 query and trimming as the first branch, for the grade matched here.
                DataTable dt1 = db.DataTable("select *,(select count(DISTINCT StaTotal  ) from N25_Traditional_Stats left join N25_Basic_Class on N25_Basic_Class.ClaId=StaClaId left join N25_Basic_Grade on N25_Basic_Grade.GraId=N25_Basic_Class.ClaGraId  where    StaTotal >= a.StaTotal and StaTerId=" + TerId + " and StaDate='" + week1 + "' and GraId='" + Greid + "' and win_doubCla=1    ) as rank from    N25_Traditional_Stats a left join N25_Basic_Class on N25_Basic_Class.ClaId=StaClaId left join N25_Basic_Grade on N25_Basic_Grade.GraId=N25_Basic_Class.ClaGraId    where StaTerId=" + TerId + " and StaDate='" + week1 + "' and GraId='" + Greid + "' and win_doubCla=1  order by ClaSort,GraId");
                
                    string ss = "";
                    foreach (DataRow row in dt1.Rows)
                    {
                        if (int.Parse(row["ClaCode"].ToString()) < 10)
                        {
                            ss = ss + row["ClaCode"].ToString().Substring(1) + "/";
                        }
                        else
                        {
                            ss = ss + row["ClaCode"].ToString() + "/";
                        }
                    }


                    DataTable dt2 = db.DataTable("select *,(select count(DISTINCT StaTotal  ) from N25_Traditional_Stats left join N25_Basic_Class on N25_Basic_Class.ClaId=StaClaId left join N25_Basic_Grade on N25_Basic_Grade.GraId=N25_Basic_Class.ClaGraId  where    StaTotal >= a.StaTotal and StaTerId=" + TerId + " and StaDate='" + week2 + "' and GraId='" + Greid + "' and win_doubCla=1    ) as rank from    N25_Traditional_Stats a left join N25_Basic_Class on N25_Basic_Class.ClaId=StaClaId left join N25_Basic_Grade on N25_Basic_Grade.GraId=N25_Basic_Class.ClaGraId    where StaTerId=" + TerId + " and StaDate='" + week2 + "' and GraId='" + Greid + "' and win_doubCla=1  order by ClaSort,GraId");
                      string ss1 = "";
                    foreach (DataRow row in dt2.Rows)
                    {
                        if (int.Parse(row["ClaCode"].ToString()) < 10)
                        {
                            ss1 = ss1 + row["ClaCode"].ToString().Substring(1) + "/";
                        }
                        else
                        {
                            ss1 = ss1 + row["ClaCode"].ToString() + "/";
                        }
                    }

                    int num1 = 0;
                    int num2 = 0;
                    string rd1 = "";
                    num1 = ss.Split('/').Length - 1;
                    num2 = ss1.Split('/').Length - 1;
                    for (int i = 0; i < num1; i++)
                    {
                        for (int k = 0; k < num2; k++)
                        {
                            if (ss.Split('/')[i].ToString() == ss1.Split('/')[k].ToString())
                            {
                                rd1 = rd1 + ss.Split('/')[i].ToString() + "/";
                            }
                        }
                    }
                    rd = rd1;           

             
            }
            else if (Greid == g3)
            {
            

                // Same week1 query and trimming again, for the grade matched here.
                DataTable dt1 = db.DataTable("select *,(select count(DISTINCT StaTotal  ) from N25_Traditional_Stats left join N25_Basic_Class on N25_Basic_Class.ClaId=StaClaId left join N25_Basic_Grade on N25_Basic_Grade.GraId=N25_Basic_Class.ClaGraId  where    StaTotal >= a.StaTotal and StaTerId=" + TerId + " and StaDate='" + week1 + "' and GraId='" + Greid + "' and win_doubCla=1    ) as rank from    N25_Traditional_Stats a left join N25_Basic_Class on N25_Basic_Class.ClaId=StaClaId left join N25_Basic_Grade on N25_Basic_Grade.GraId=N25_Basic_Class.ClaGraId    where StaTerId=" + TerId + " and StaDate='" + week1 + "' and GraId='" + Greid + "' and win_doubCla=1  order by ClaSort,GraId");
               
                    string ss = "";
                    foreach (DataRow row in dt1.Rows)
                    {
                        if (int.Parse(row["ClaCode"].ToString()) < 10)
                        {
                            ss = ss + row["ClaCode"].ToString().Substring(1) + "/";
                        }
                        else
                        {
                            ss = ss + row["ClaCode"].ToString() + "/";
                        }
                    }


                    DataTable dt2 = db.DataTable("select *,(select count(DISTINCT StaTotal  ) from N25_Traditional_Stats left join N25_Basic_Class on N25_Basic_Class.ClaId=StaClaId left join N25_Basic_Grade on N25_Basic_Grade.GraId=N25_Basic_Class.ClaGraId  where    StaTotal >= a.StaTotal and StaTerId=" + TerId + " and StaDate='" + week2 + "' and GraId='" + Greid + "' and win_doubCla=1    ) as rank from    N25_Traditional_Stats a left join N25_Basic_Class on N25_Basic_Class.ClaId=StaClaId left join N25_Basic_Grade on N25_Basic_Grade.GraId=N25_Basic_Class.ClaGraId    where StaTerId=" + TerId + " and StaDate='" + week2 + "' and GraId='" + Greid + "' and win_doubCla=1  order by ClaSort,GraId");
                      string ss1 = "";
                    foreach (DataRow row in dt2.Rows)
                    {
                        if (int.Parse(row["ClaCode"].ToString()) < 10)
                        {
                            ss1 = ss1 + row["ClaCode"].ToString().Substring(1) + "/";
                        }
                        else
                        {
                            ss1 = ss1 + row["ClaCode"].ToString() + "/";
                        }
                    }

                    int num1 = 0;
                    int num2 = 0;
                    string rd1 = "";
                    num1 = ss.Split('/').Length - 1;
                    num2 = ss1.Split('/').Length - 1;
                    for (int i = 0; i < num1; i++)
                    {
                        for (int k = 0; k < num2; k++)
                        {
                            if (ss.Split('/')[i].ToString() == ss1.Split('/')[k].ToString())
                            {
                                rd1 = rd1 + ss.Split('/')[i].ToString() + "/";
                            }
                        }
                    }
                    rd = rd1;      

            }


           


            return rd;

        }




        /// <summary>
        /// Lists every distinct StaDate of the term, newest first, as "d1|d2|" with a trailing
        /// pipe; the result is empty when the term has no rows.
        /// </summary>
        public string GetSingleWeek_time(string TerId)
        {
            TerId = SqlNumber(TerId);

            string rd = "";

            // DISTINCT leaves one row per date, so each date appears once in the output.
            DataTable dt = db.DataTable("select DISTINCT (StaDate) from N25_Traditional_Stats where StaTerId="+TerId+"  order by StaDate desc");
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow row in dt.Rows)
                {
                    // The trailing "|" means Split('|') returns one empty entry after the dates,
                    // which callers drop by subtracting one from the length.
                    rd = rd + row["StaDate"].ToString() + "|";
                }
              
            }
            else
            {
                rd = "";
            }
            return rd;
        }





        /// <summary>
        /// Writes an HTML table into Literal1 with one row per pair of consecutive dates of the
        /// term and, in each grade column, the classes that won the double-week flag in both weeks
        /// of that pair.
        /// </summary>
        public void GetDoubleWeek_All(string TerId, Literal Literal1)
        {
            TerId = SqlNumber(TerId);

            string g1 = "";
            string g2 = "";
            string g3 = "";

            // Grade ids are resolved once here and passed to Get_DoubleWeek_winner, which looks
            // them up again for its own comparison.
            DataTable dt_ = db.DataTable("select GraId from N25_Basic_Grade  where GraName='初一' ");
            g1 = dt_.Rows[0]["GraId"].ToString();
            dt_ = db.DataTable("select GraId from N25_Basic_Grade  where GraName='初二'");
            g2 = dt_.Rows[0]["GraId"].ToString();
            dt_ = db.DataTable("select GraId from N25_Basic_Grade  where GraName='初三'");
            g3 = dt_.Rows[0]["GraId"].ToString();
            string week_time = "";

            // All distinct dates of the term, newest first; the loop below pairs neighbours from
            // this ordering.
            dt_ = db.DataTable("select DISTINCT (StaDate) from N25_Traditional_Stats where StaTerId="+TerId+"  order by StaDate desc");
            // The header row is written first and replaces any earlier Literal text; the closing
            // "</table>" is appended only when at least one date exists.
            Literal1.Text = "<table border='1' style='border-collapse: collapse' cellpadding='0'  cellspacing='0' width='690px' ><tr  style='height:25px'><td width='16%' align='center'> 日期</td><td width='28%' align='center'>初一</td><td width='28%' align='center'>初二</td><td width='28%' align='center'> 初三</td></tr>";
            if (dt_.Rows.Count > 0)
            {
                foreach (DataRow row in dt_.Rows)
                {
                    week_time = week_time + row["StaDate"].ToString() + "|";
                }
                // With n dates the loop produces n-1 rows: pairs (0,1), (1,2) and so on, with the
                // last index skipped because it has no older neighbour.
                int num = dt_.Rows.Count;
                for (int i = 0; i < num; i++)
                {             
                    if (i != num - 1)
                    {
                        // weektime1 is the newer date and weektime2 the older one, taken from the
                        // joined string by index.
                        string weektime1 = week_time.Split('|')[i].ToString();//日期由近到远
                        string weektime2 = week_time.Split('|')[i + 1].ToString();
                        // TerId here is already a number string, and SqlNumber in the called
                        // method keeps it unchanged.
                        string wee1 = Get_DoubleWeek_winner(g1, TerId, weektime1, weektime2);//获取双周冠军
                        string wee2 = Get_DoubleWeek_winner(g2, TerId, weektime1, weektime2);//获取双周冠军
                        string wee3 = Get_DoubleWeek_winner(g3, TerId, weektime1, weektime2);//获取双周冠军
                        // The date cell takes the first 10 characters of the older date and
                        // characters 11 to 20 of the newer date, so each StaDate text must be at
                        // least 21 characters long or Substring throws.
                        Literal1.Text = "" + Literal1.Text + "<tr><td align='center'>" + weektime2.Substring(0, 10) + "~" + weektime1.Substring(11, 10) + "</td><td align='left'>&nbsp;&nbsp;" + wee1 + "</td><td align='left'>&nbsp;&nbsp;" + wee2 + "</td><td align='left'>&nbsp;&nbsp;" + wee3 + "</td></tr>";
                    }
                }
                Literal1.Text = Literal1.Text + "</table>";
            }
          
        }




        /// <summary>
        /// Same table as GetDoubleWeek_All, except a pair is written only when
        /// N25_Traditional_Stats_weekcount for the newer date returns an even number.
        /// </summary>
        public void GetDoubleWeek_All_1(string TerId, Literal Literal1)
        {
            TerId = SqlNumber(TerId);

            string g1 = "";
            string g2 = "";
            string g3 = "";

            DataTable dt_ = db.DataTable("select GraId from N25_Basic_Grade  where GraName='初一' ");
            g1 = dt_.Rows[0]["GraId"].ToString();
            dt_ = db.DataTable("select GraId from N25_Basic_Grade  where GraName='初二'");
            g2 = dt_.Rows[0]["GraId"].ToString();
            dt_ = db.DataTable("select GraId from N25_Basic_Grade  where GraName='初三'");
            g3 = dt_.Rows[0]["GraId"].ToString();
            string week_time = "";

            dt_ = db.DataTable("select DISTINCT (StaDate) from N25_Traditional_Stats where StaTerId=" + TerId + "  order by StaDate desc");
            Literal1.Text = "<table border='1' style='border-collapse: collapse' cellpadding='0'  cellspacing='0' width='690px' ><tr  style='height:25px'><td width='16%' align='center'> 日期</td><td width='28%' align='center'>初一</td><td width='28%' align='center'>初二</td><td width='28%' align='center'> 初三</td></tr>";
            if (dt_.Rows.Count > 0)
            {
                foreach (DataRow row in dt_.Rows)
                {
                    week_time = week_time + row["StaDate"].ToString() + "|";
                }
                int num = dt_.Rows.Count;
                for (int i = 0; i < num; i++)
                {
                    if (i != num - 1)
                    {
                        string weektime1 = week_time.Split('|')[i].ToString();//日期由近到远
                        string weektime2 = week_time.Split('|')[i + 1].ToString();
                        // The count is taken for weektime1, the newer date of the pair, and
                        // decides whether the pair is shown.
                        int num1 = N25_Traditional_Stats_weekcount(TerId, weektime1);
                        // Odd counts skip the pair entirely, so the table can have fewer rows than
                        // dates minus one, and consecutive shown rows may share a date.
                        if (num1 % 2 == 0)
                        {
                            string wee1 = Get_DoubleWeek_winner(g1, TerId, weektime1, weektime2);//获取双周冠军
                            string wee2 = Get_DoubleWeek_winner(g2, TerId, weektime1, weektime2);//获取双周冠军
                            string wee3 = Get_DoubleWeek_winner(g3, TerId, weektime1, weektime2);//获取双周冠军
                            // Same row layout and the same 21-character requirement on the date
                            // text as in GetDoubleWeek_All.
                            Literal1.Text = "" + Literal1.Text + "<tr><td align='center'>" + weektime2.Substring(0, 10) + "~" + weektime1.Substring(11, 10) + "</td><td align='left'>&nbsp;&nbsp;" + wee1 + "</td><td align='left'>&nbsp;&nbsp;" + wee2 + "</td><td align='left'>&nbsp;&nbsp;" + wee3 + "</td></tr>";
                        }
                        else { continue; }

                    }
                }
                Literal1.Text = Literal1.Text + "</table>";
            }

        }





        /// <summary>
        /// Writes an HTML table into Literal1 with one row for every date of the term and, per
        /// grade column, the classes with win_cla=1 on that date.
        /// </summary>
        public void GetSingleWeek_All(string TerId, Literal Literal1)
        {
            string g1 = "";
            string g2 = "";
            string g3 = "";

            // The grade ids are read by column position 0, which is GraId, the only selected
            // column.
            DataTable dt_ = db.DataTable("select GraId from N25_Basic_Grade  where GraName='初一' ");
            g1 = dt_.Rows[0][0].ToString();
            dt_ = db.DataTable("select GraId from N25_Basic_Grade  where GraName='初二'");
            g2 = dt_.Rows[0][0].ToString();
            dt_ = db.DataTable("select GraId from N25_Basic_Grade  where GraName='初三'");
            g3 = dt_.Rows[0][0].ToString();





            //全部
            Literal1.Text = "<table border='1' style='border-collapse: collapse;word-break:break-all;word-break:break-word;' cellpadding='0'  cellspacing='0' width='690px' ><tr style='height:25px'><td width='16%' align='center'> 日期</td><td width='28%' align='center'>" +
             "初一</td><td width='28%' align='center'>初二</td><td width='28%' align='center'> 初三</td></tr>";

            // TerId is not reduced here; GetSingleWeek_time and GetSingleWeek each pass it through
            // SqlNumber themselves.
            string week_time = GetSingleWeek_time(TerId);//时间
            // Length minus one drops the empty entry after the trailing pipe; when the term has no
            // dates the string is empty, Split yields one entry, and the loop runs zero times.
            for (int i = 0; i < week_time.Split('|').Length - 1; i++)
            {
                // Each date triggers three GetSingleWeek calls, and each call repeats the three
                // grade-name lookups before its stats query.
                string D1cls = GetSingleWeek(g1, TerId, week_time.Split('|')[i].ToString());//初一
                string D2cls = GetSingleWeek(g2, TerId, week_time.Split('|')[i].ToString());//初二
                string D3cls = GetSingleWeek(g3, TerId, week_time.Split('|')[i].ToString());//初三

                // The full date text is shown as is; only the second grade cell carries the
                // word-break style in its own cell.
                Literal1.Text = "" + Literal1.Text + "<tr><td align='center'>" +
                           week_time.Split('|')[i].ToString() + "</td><td align='left'>&nbsp;&nbsp;" + D1cls + "</td><td align='left' style='word-break:break-all;word-break:break-word;'> &nbsp;&nbsp;" + D2cls + "</td><td align='left'>&nbsp;&nbsp;" + D3cls + "</td></tr>";
            }
            // Unlike the double-week methods, the closing tag is always appended, so an empty term
            // still produces a complete table with only its header row.
            Literal1.Text = Literal1.Text + "</table>";
        }
        

       

    }
}
