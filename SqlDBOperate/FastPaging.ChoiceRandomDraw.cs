/*
 * Randomly draws up to a requested number of students for one preset topic in one term, filling
 * the places in order of preference. It first queries students whose first choice is the topic.
 * Only if that falls short does it query second-choice students for the remaining places, and then
 * third-choice students for whatever is still open. Each query skips students already listed in
 * N25_Student_Selected for that term and is shuffled with NEWID(). The rows drawn are copied,
 * first-choice group first, into a new DataTable named dt_dry with fifteen fixed columns, which is
 * returned.
 */
using System.Linq;
using System.Web;
using System.Data;


namespace SqlDBOperate
{
    /// <summary>
    /// 快速存储过程分页
    /// </summary>
    public partial class FastPaging
    {
        /// <summary>
        ///  安排 查询学生是否有选队有成功的  
        /// </summary>
        /// <param name="PreId">预设课题ID</param>
        /// <param name="TerId">学期</param>
        /// <param name="lqnumber">录取人数</param>
        public DataTable Get_Stu_Choose(string lqnumber, string PreId, string TerId)
        {
            // dt1, dt2 and dt3 hold the first-, second- and third-choice draws. dt2 and dt3 are
            // only assigned on the branches that read them, so code that reads them anywhere else
            // must assign them first.
            DataTable dt1, dt2, dt3, dt = new DataTable(); ;
            // One SqlServer instance runs every query in this call, from one up to three. The SQL
            // built here only selects, so the draw records nothing, and a repeated call draws
            // again from the same pool in a new random order.
            SqlServer ss = new SqlServer("connStr[N25175_School]");
            // The counters hold how many rows each draw returned. The places still open after each
            // step are lqnumber minus the counts so far.
            int rows1, rows2, rows3; rows1 = rows2 = rows3 = 0;
            string str = "";
            // First-choice draw. int.Parse runs on the inputs while the string is built, so a
            // non-numeric lqnumber, PreId or TerId throws FormatException before any query is
            // sent. TOP lqnumber caps the rows at the quota, and ORDER BY NEWID() makes the chosen
            // subset random on each call. NOT EXISTS drops any student who already has a
            // N25_Student_Selected row for the same term. k joins the year and term names, and k1
            // to k3 look up the PreTheme of each of the student's three choices.
            str = @"select top "+int.Parse(lqnumber)+@" ClaSort,ChoId,ChoStuId,ChoTerId,YeaName+TerName as k,ChoClaId,StuNo,StuSex,StuName,
ChoPreId1,ChoPreId2,ChoPreId3,ChoId,ClaName,GraName,
(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId1) as k1,
(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId2) as k2 ,
(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId3) as k3   from  N25_Student_Choose
left join N25_Student_Basic on N25_Student_Choose.ChoStuId=N25_Student_Basic.StuId
left join N25_Basic_Term on N25_Student_Choose.ChoTerId=N25_Basic_Term.TerId 
left join N25_Basic_Year on N25_Basic_Term.TerYeaId=N25_Basic_Year.YeaId
left join N25_Basic_Class on N25_Student_Choose.ChoClaId=N25_Basic_Class.ClaId
left join N25_Basic_Grade on N25_Basic_Class.ClaGraId=N25_Basic_Grade.GraId " + 
 @" where( " +
 @" N25_Student_Choose.ChoPreId1='"+int.Parse(PreId) +"' ) and ChoTerId="+int.Parse(TerId) +
 @" and not exists(select SelStuId from N25_Student_Selected where SelStuId=ChoStuId" +
 @" and SelTerId=ChoTerId ) order by " +
 "  NEWID()";
            // ss.DataTable runs the SQL and returns its result, whose row count drives every later
            // decision.
            dt1 = ss.DataTable(str);
            // Because of TOP, rows1 falls between 0 and lqnumber.
            rows1 = dt1.Rows.Count;
            // This is true only when fewer first-choice students exist than places; with lqnumber
            // 10 and 6 rows, 4 places remain. With lqnumber 0 the query returns nothing, the test
            // is false, and an empty table with the full column set is returned.
            if (rows1 < int.Parse(lqnumber))
            {

                // Second-choice draw with the same shape as the first, but matching ChoPreId2 and
                // limited to the open places, e.g. TOP 4 when lqnumber is 10 and 6 first-choice
                // rows came back.
                str = @"select top " + (int.Parse(lqnumber) - rows1).ToString() + @" ClaSort,ChoId,ChoStuId,ChoTerId,
YeaName+TerName as k,ChoClaId,StuNo,StuSex,StuName,ChoPreId1,ChoPreId2,ChoPreId3,ChoId,ClaName,GraName,
(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId1) as k1,
(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId2) as k2 ,
(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId3) as k3  from  N25_Student_Choose
left join N25_Student_Basic on N25_Student_Choose.ChoStuId=N25_Student_Basic.StuId
left join N25_Basic_Term on N25_Student_Choose.ChoTerId=N25_Basic_Term.TerId 
left join N25_Basic_Year on N25_Basic_Term.TerYeaId=N25_Basic_Year.YeaId
left join N25_Basic_Class on N25_Student_Choose.ChoClaId=N25_Basic_Class.ClaId
left join N25_Basic_Grade on N25_Basic_Class.ClaGraId=N25_Basic_Grade.GraId " +
 @"  where( " +
 @" N25_Student_Choose.ChoPreId2='" + int.Parse(PreId) + "' ) and ChoTerId=" + int.Parse(TerId) +
 @" and not exists(select SelStuId from N25_Student_Selected where SelStuId=ChoStuId" +
 @" and SelTerId=ChoTerId ) order by " +
 "  NEWID()";
                dt2 = ss.DataTable(str);
                // rows2 is at most lqnumber - rows1, since TOP caps it at the open places.
                rows2 = dt2.Rows.Count;
                // True only when the second draw also came up short. If 4 places were open and 4
                // rows came back, the quota is full and the third draw never runs.
                if (rows2 < int.Parse(lqnumber) - rows1)
                {

                    // Third-choice draw on ChoPreId3 for whatever is still open; with 10 places, 6
                    // first-choice rows and 2 second-choice rows, this asks for TOP 2.
                    str = @"select top " + (int.Parse(lqnumber) - rows1 - rows2).ToString() + @" ClaSort,ChoId,ChoStuId,ChoTerId,
YeaName+TerName as k,ChoClaId,StuNo,StuSex,StuName,ChoPreId1,ChoPreId2,ChoPreId3,ChoId,ClaName,GraName,
(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId1) as k1,
(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId2) as k2 ,
(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId3) as k3  from  N25_Student_Choose
left join N25_Student_Basic on N25_Student_Choose.ChoStuId=N25_Student_Basic.StuId
left join N25_Basic_Term on N25_Student_Choose.ChoTerId=N25_Basic_Term.TerId 
left join N25_Basic_Year on N25_Basic_Term.TerYeaId=N25_Basic_Year.YeaId
left join N25_Basic_Class on N25_Student_Choose.ChoClaId=N25_Basic_Class.ClaId
left join N25_Basic_Grade on N25_Basic_Class.ClaGraId=N25_Basic_Grade.GraId " +
 @"   where( " +
 @" N25_Student_Choose.ChoPreId3='" + int.Parse(PreId) + "' ) and ChoTerId=" + int.Parse(TerId) +
 @" and not exists(select SelStuId from N25_Student_Selected where SelStuId=ChoStuId" +
 @" and SelTerId=ChoTerId ) order by " +
 "  NEWID()";
                    dt3 = ss.DataTable(str);
                    // rows3 is capped the same way, so the next test separates a short third draw
                    // from one that exactly filled the remaining places.
                    rows3 = dt3.Rows.Count;

                   
                    // Both branches below build the same table from all three draws. A short third
                    // draw just leaves fewer than lqnumber rows, such as 9 when only 1 of the 2
                    // open places is filled.
                    if (rows3 < int.Parse(lqnumber) - rows1 - rows2)
                    {
                      

                        // The returned table keeps fifteen of the queried columns. Ids, ClaSort
                        // and xuhao are typed int and the text columns string. ChoStuId, ChoTerId
                        // and ChoClaId are not carried over, so callers cannot read them from the
                        // result.
                        dt = new DataTable("dt_dry");

                        dt.Columns.Add(new DataColumn("ChoId", typeof(int)));
                        dt.Columns.Add(new DataColumn("k", typeof(string)));
                        dt.Columns.Add(new DataColumn("GraName", typeof(string)));
                        dt.Columns.Add(new DataColumn("ClaName", typeof(string)));
                        dt.Columns.Add(new DataColumn("StuNo", typeof(string)));
                        dt.Columns.Add(new DataColumn("StuSex", typeof(string)));
                        dt.Columns.Add(new DataColumn("StuName", typeof(string)));
                        dt.Columns.Add(new DataColumn("ChoPreId1", typeof(int)));
                        dt.Columns.Add(new DataColumn("ChoPreId2", typeof(int)));
                        dt.Columns.Add(new DataColumn("ChoPreId3", typeof(int)));
                        dt.Columns.Add(new DataColumn("k1", typeof(string)));
                        dt.Columns.Add(new DataColumn("k2", typeof(string)));
                        dt.Columns.Add(new DataColumn("k3", typeof(string)));
                        // xuhao is a sequence number filled in by the copy loops rather than read
                        // from the database.
                        dt.Columns.Add(new DataColumn("xuhao", typeof(int)));
                        dt.Columns.Add(new DataColumn("ClaSort", typeof(int)));

                        // First-choice rows are added first, so they come ahead of second- and
                        // third-choice rows, each group in its own NEWID order.
                        for (int i = 0; i < dt1.Rows.Count; i++)
                        {


                            // NewRow gives a row with this table's schema, and values are copied
                            // by column name. Any name missing from the source query's columns
                            // would make the indexer throw.
                            DataRow dr = dt.NewRow();
                            dr["ChoId"] = dt1.Rows[i]["ChoId"];
                            dr["k"] = dt1.Rows[i]["k"];
                            dr["GraName"] = dt1.Rows[i]["GraName"];
                            dr["ClaName"] = dt1.Rows[i]["ClaName"];
                            dr["StuNo"] = dt1.Rows[i]["StuNo"];
                            dr["StuSex"] = dt1.Rows[i]["StuSex"];
                            dr["StuName"] = dt1.Rows[i]["StuName"];
                            dr["ChoPreId1"] = dt1.Rows[i]["ChoPreId1"];
                            dr["ChoPreId2"] = dt1.Rows[i]["ChoPreId2"];
                            dr["ChoPreId3"] = dt1.Rows[i]["ChoPreId3"];
                            dr["k1"] = dt1.Rows[i]["k1"];
                            dr["k2"] = dt1.Rows[i]["k2"];
                            dr["k3"] = dt1.Rows[i]["k3"];
                            // i + 1 restarts at 1 in each copy loop, so xuhao numbers rows within
                            // their own choice group. Six first-choice rows get 1 to 6, and the 2
                            // second-choice rows after them get 1 and 2 again.
                            dr["xuhao"] = i + 1;
                            dr["ClaSort"] = dt1.Rows[i]["ClaSort"];
                            dt.Rows.Add(dr);

                        }
                        // Second-choice rows follow the first-choice rows in the returned table.
                        for (int i = 0; i < dt2.Rows.Count; i++)
                        {


                            DataRow dr = dt.NewRow();
                            dr["ChoId"] = dt2.Rows[i]["ChoId"];
                            dr["k"] = dt2.Rows[i]["k"];
                            dr["GraName"] = dt2.Rows[i]["GraName"];
                            dr["ClaName"] = dt2.Rows[i]["ClaName"];
                            dr["StuNo"] = dt2.Rows[i]["StuNo"];
                            dr["StuSex"] = dt2.Rows[i]["StuSex"];
                            dr["StuName"] = dt2.Rows[i]["StuName"];
                            dr["ChoPreId1"] = dt2.Rows[i]["ChoPreId1"];
                            dr["ChoPreId2"] = dt2.Rows[i]["ChoPreId2"];
                            dr["ChoPreId3"] = dt2.Rows[i]["ChoPreId3"];
                            dr["k1"] = dt2.Rows[i]["k1"];
                            dr["k2"] = dt2.Rows[i]["k2"];
                            dr["k3"] = dt2.Rows[i]["k3"];
                            dr["xuhao"] = i + 1;
                            dr["ClaSort"] = dt2.Rows[i]["ClaSort"];
                            dt.Rows.Add(dr);

                        }
                        // Third-choice rows come last and are numbered from 1 again.
                        for (int i = 0; i < dt3.Rows.Count; i++)
                        {


                            DataRow dr = dt.NewRow();
                            dr["ChoId"] = dt3.Rows[i]["ChoId"];
                            dr["k"] = dt3.Rows[i]["k"];
                            dr["GraName"] = dt3.Rows[i]["GraName"];
                            dr["ClaName"] = dt3.Rows[i]["ClaName"];
                            dr["StuNo"] = dt3.Rows[i]["StuNo"];
                            dr["StuSex"] = dt3.Rows[i]["StuSex"];
                            dr["StuName"] = dt3.Rows[i]["StuName"];
                            dr["ChoPreId1"] = dt3.Rows[i]["ChoPreId1"];
                            dr["ChoPreId2"] = dt3.Rows[i]["ChoPreId2"];
                            dr["ChoPreId3"] = dt3.Rows[i]["ChoPreId3"];
                            dr["k1"] = dt3.Rows[i]["k1"];
                            dr["k2"] = dt3.Rows[i]["k2"];
                            dr["k3"] = dt3.Rows[i]["k3"];
                            dr["xuhao"] = i + 1;
                            dr["ClaSort"] = dt3.Rows[i]["ClaSort"];
                            dt.Rows.Add(dr);

                        }

                    }
                    else
                    {

                        // Reached when the third draw returned exactly the open places. The table
                        // is built and filled as in the branch above, with all three groups in the
                        // same order.
                        dt = new DataTable("dt_dry");

                        dt.Columns.Add(new DataColumn("ChoId", typeof(int)));
                        dt.Columns.Add(new DataColumn("k", typeof(string)));
                        dt.Columns.Add(new DataColumn("GraName", typeof(string)));
                        dt.Columns.Add(new DataColumn("ClaName", typeof(string)));
                        dt.Columns.Add(new DataColumn("StuNo", typeof(string)));
                        dt.Columns.Add(new DataColumn("StuSex", typeof(string)));
                        dt.Columns.Add(new DataColumn("StuName", typeof(string)));
                        dt.Columns.Add(new DataColumn("ChoPreId1", typeof(int)));
                        dt.Columns.Add(new DataColumn("ChoPreId2", typeof(int)));
                        dt.Columns.Add(new DataColumn("ChoPreId3", typeof(int)));
                        dt.Columns.Add(new DataColumn("k1", typeof(string)));
                        dt.Columns.Add(new DataColumn("k2", typeof(string)));
                        dt.Columns.Add(new DataColumn("k3", typeof(string)));
                        dt.Columns.Add(new DataColumn("xuhao", typeof(int)));
                        dt.Columns.Add(new DataColumn("ClaSort", typeof(int)));

                        // Copies the first-choice rows, as in the other branches.
                        for (int i = 0; i < dt1.Rows.Count; i++)
                        {


                            DataRow dr = dt.NewRow();
                            dr["ChoId"] = dt1.Rows[i]["ChoId"];
                            dr["k"] = dt1.Rows[i]["k"];
                            dr["GraName"] = dt1.Rows[i]["GraName"];
                            dr["ClaName"] = dt1.Rows[i]["ClaName"];
                            dr["StuNo"] = dt1.Rows[i]["StuNo"];
                            dr["StuSex"] = dt1.Rows[i]["StuSex"];
                            dr["StuName"] = dt1.Rows[i]["StuName"];
                            dr["ChoPreId1"] = dt1.Rows[i]["ChoPreId1"];
                            dr["ChoPreId2"] = dt1.Rows[i]["ChoPreId2"];
                            dr["ChoPreId3"] = dt1.Rows[i]["ChoPreId3"];
                            dr["k1"] = dt1.Rows[i]["k1"];
                            dr["k2"] = dt1.Rows[i]["k2"];
                            dr["k3"] = dt1.Rows[i]["k3"];
                            dr["xuhao"] = i + 1;
                            dr["ClaSort"] = dt1.Rows[i]["ClaSort"];
                            dt.Rows.Add(dr);

                        }
                        for (int i = 0; i < dt2.Rows.Count; i++)
                        {


                            DataRow dr = dt.NewRow();
                            dr["ChoId"] = dt2.Rows[i]["ChoId"];
                            dr["k"] = dt2.Rows[i]["k"];
                            dr["GraName"] = dt2.Rows[i]["GraName"];
                            dr["ClaName"] = dt2.Rows[i]["ClaName"];
                            dr["StuNo"] = dt2.Rows[i]["StuNo"];
                            dr["StuSex"] = dt2.Rows[i]["StuSex"];
                            dr["StuName"] = dt2.Rows[i]["StuName"];
                            dr["ChoPreId1"] = dt2.Rows[i]["ChoPreId1"];
                            dr["ChoPreId2"] = dt2.Rows[i]["ChoPreId2"];
                            dr["ChoPreId3"] = dt2.Rows[i]["ChoPreId3"];
                            dr["k1"] = dt2.Rows[i]["k1"];
                            dr["k2"] = dt2.Rows[i]["k2"];
                            dr["k3"] = dt2.Rows[i]["k3"];
                            dr["xuhao"] = i + 1;
                            dr["ClaSort"] = dt2.Rows[i]["ClaSort"];
                            dt.Rows.Add(dr);

                        }
                        for (int i = 0; i < dt3.Rows.Count; i++)
                        {


                            DataRow dr = dt.NewRow();
                            dr["ChoId"] = dt3.Rows[i]["ChoId"];
                            dr["k"] = dt3.Rows[i]["k"];
                            dr["GraName"] = dt3.Rows[i]["GraName"];
                            dr["ClaName"] = dt3.Rows[i]["ClaName"];
                            dr["StuNo"] = dt3.Rows[i]["StuNo"];
                            dr["StuSex"] = dt3.Rows[i]["StuSex"];
                            dr["StuName"] = dt3.Rows[i]["StuName"];
                            dr["ChoPreId1"] = dt3.Rows[i]["ChoPreId1"];
                            dr["ChoPreId2"] = dt3.Rows[i]["ChoPreId2"];
                            dr["ChoPreId3"] = dt3.Rows[i]["ChoPreId3"];
                            dr["k1"] = dt3.Rows[i]["k1"];
                            dr["k2"] = dt3.Rows[i]["k2"];
                            dr["k3"] = dt3.Rows[i]["k3"];
                            dr["xuhao"] = i + 1;
                            dr["ClaSort"] = dt3.Rows[i]["ClaSort"];
                            dt.Rows.Add(dr);

                        }
                    }

                }
                else
                {

                    // Reached when the second draw filled the remaining places. dt3 was never
                    // queried, so only first- and second-choice rows are copied, e.g. 6 plus 4 for
                    // lqnumber 10.
                    dt = new DataTable("dt_dry");

                    dt.Columns.Add(new DataColumn("ChoId", typeof(int)));
                    dt.Columns.Add(new DataColumn("k", typeof(string)));
                    dt.Columns.Add(new DataColumn("GraName", typeof(string)));
                    dt.Columns.Add(new DataColumn("ClaName", typeof(string)));
                    dt.Columns.Add(new DataColumn("StuNo", typeof(string)));
                    dt.Columns.Add(new DataColumn("StuSex", typeof(string)));
                    dt.Columns.Add(new DataColumn("StuName", typeof(string)));
                    dt.Columns.Add(new DataColumn("ChoPreId1", typeof(int)));
                    dt.Columns.Add(new DataColumn("ChoPreId2", typeof(int)));
                    dt.Columns.Add(new DataColumn("ChoPreId3", typeof(int)));
                    dt.Columns.Add(new DataColumn("k1", typeof(string)));
                    dt.Columns.Add(new DataColumn("k2", typeof(string)));
                    dt.Columns.Add(new DataColumn("k3", typeof(string)));
                    dt.Columns.Add(new DataColumn("xuhao", typeof(int)));
                    dt.Columns.Add(new DataColumn("ClaSort", typeof(int)));

                    // First-choice rows go in first, numbered 1 to rows1.
                    for (int i = 0; i < dt1.Rows.Count; i++)
                    {


                        DataRow dr = dt.NewRow();
                        dr["ChoId"] = dt1.Rows[i]["ChoId"];
                        dr["k"] = dt1.Rows[i]["k"];
                        dr["GraName"] = dt1.Rows[i]["GraName"];
                        dr["ClaName"] = dt1.Rows[i]["ClaName"];
                        dr["StuNo"] = dt1.Rows[i]["StuNo"];
                        dr["StuSex"] = dt1.Rows[i]["StuSex"];
                        dr["StuName"] = dt1.Rows[i]["StuName"];
                        dr["ChoPreId1"] = dt1.Rows[i]["ChoPreId1"];
                        dr["ChoPreId2"] = dt1.Rows[i]["ChoPreId2"];
                        dr["ChoPreId3"] = dt1.Rows[i]["ChoPreId3"];
                        dr["k1"] = dt1.Rows[i]["k1"];
                        dr["k2"] = dt1.Rows[i]["k2"];
                        dr["k3"] = dt1.Rows[i]["k3"];
                        dr["xuhao"] = i + 1;
                        dr["ClaSort"] = dt1.Rows[i]["ClaSort"];
                        dt.Rows.Add(dr);

                    }
                    // Second-choice rows follow, numbered from 1 again.
                    for (int i = 0; i < dt2.Rows.Count; i++)
                    {


                        DataRow dr = dt.NewRow();
                        dr["ChoId"] = dt2.Rows[i]["ChoId"];
                        dr["k"] = dt2.Rows[i]["k"];
                        dr["GraName"] = dt2.Rows[i]["GraName"];
                        dr["ClaName"] = dt2.Rows[i]["ClaName"];
                        dr["StuNo"] = dt2.Rows[i]["StuNo"];
                        dr["StuSex"] = dt2.Rows[i]["StuSex"];
                        dr["StuName"] = dt2.Rows[i]["StuName"];
                        dr["ChoPreId1"] = dt2.Rows[i]["ChoPreId1"];
                        dr["ChoPreId2"] = dt2.Rows[i]["ChoPreId2"];
                        dr["ChoPreId3"] = dt2.Rows[i]["ChoPreId3"];
                        dr["k1"] = dt2.Rows[i]["k1"];
                        dr["k2"] = dt2.Rows[i]["k2"];
                        dr["k3"] = dt2.Rows[i]["k3"];
                        dr["xuhao"] = i + 1;
                        dr["ClaSort"] = dt2.Rows[i]["ClaSort"];
                        dt.Rows.Add(dr);

                    }


                }


            }
            else
            {
                // Reached when the first draw alone filled all lqnumber places, and also when
                // lqnumber is 0. The second and third queries never run and only dt1 is copied.
                dt = new DataTable("dt_dry");

                dt.Columns.Add(new DataColumn("ChoId", typeof(int)));
                dt.Columns.Add(new DataColumn("k", typeof(string)));
                dt.Columns.Add(new DataColumn("GraName", typeof(string)));
                dt.Columns.Add(new DataColumn("ClaName", typeof(string)));
                dt.Columns.Add(new DataColumn("StuNo", typeof(string)));
                dt.Columns.Add(new DataColumn("StuSex", typeof(string)));
                dt.Columns.Add(new DataColumn("StuName", typeof(string)));
                dt.Columns.Add(new DataColumn("ChoPreId1", typeof(int)));
                dt.Columns.Add(new DataColumn("ChoPreId2", typeof(int)));
                dt.Columns.Add(new DataColumn("ChoPreId3", typeof(int)));
                dt.Columns.Add(new DataColumn("k1", typeof(string)));
                dt.Columns.Add(new DataColumn("k2", typeof(string)));
                dt.Columns.Add(new DataColumn("k3", typeof(string)));
                dt.Columns.Add(new DataColumn("xuhao", typeof(int)));
                dt.Columns.Add(new DataColumn("ClaSort", typeof(int)));

                // This is the only copy loop on this path, so xuhao runs from 1 to lqnumber.
                for (int i = 0; i < dt1.Rows.Count; i++)
                {


                    DataRow dr = dt.NewRow();
                    dr["ChoId"] = dt1.Rows[i]["ChoId"];
                    dr["k"] = dt1.Rows[i]["k"];
                    dr["GraName"] = dt1.Rows[i]["GraName"];
                    dr["ClaName"] = dt1.Rows[i]["ClaName"];
                    dr["StuNo"] = dt1.Rows[i]["StuNo"];
                    dr["StuSex"] = dt1.Rows[i]["StuSex"];
                    dr["StuName"] = dt1.Rows[i]["StuName"];
                    dr["ChoPreId1"] = dt1.Rows[i]["ChoPreId1"];
                    dr["ChoPreId2"] = dt1.Rows[i]["ChoPreId2"];
                    dr["ChoPreId3"] = dt1.Rows[i]["ChoPreId3"];
                    dr["k1"] = dt1.Rows[i]["k1"];
                    dr["k2"] = dt1.Rows[i]["k2"];
                    dr["k3"] = dt1.Rows[i]["k3"];
                    dr["xuhao"] = i + 1;
                    dr["ClaSort"] = dt1.Rows[i]["ClaSort"];
                    dt.Rows.Add(dr);

                }


            }

            // dt holds at most lqnumber rows, because each draw is capped by TOP at the places
            // still open. It holds fewer when the three choices together do not supply enough
            // students not yet selected.
            return dt;
        }
    }
}
