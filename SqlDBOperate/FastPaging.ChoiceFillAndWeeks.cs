/*
 * Fills a course's places from the students' choice records, trying first-choice students, then
 * second, then third, and also counts choosers and turns dates into week numbers.
 * Get_Stu_Choose_teachoose_1 takes up to count students from a given id list in class order and
 * copies them into one fixed-column table. Get_Stu_Choose_teachoose_2 draws students at random
 * from outside a given list and returns their ids. Both run three SQL queries through QueryTable,
 * each with its own parameter list from ChooseParameters, to which InList appends the id
 * parameters. The week methods read a grade's begin and end times from N25_Basic_Preset_Config and
 * count Sundays between two dates.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
namespace SqlDBOperate
{
    public partial class FastPaging
    {
        //学生选报,一志愿
        public DataTable Get_Stu_Choose_teachoose_1(int count, string PreId, string TerId, string str1)
        {
            // Every path through the nested ifs below assigns a new table here, so the method
            // returns null only if a query throws first.
            DataTable dt_pattern = null;//空模板

            // dtResult2 and dtResult3 stay null when an earlier query already filled every place;
            // the branch taken in that case copies only the tables that were queried.
            DataTable dtResult1 = null;
            DataTable dtResult2 = null;
            DataTable dtResult3 = null;
            int count1 = 0;
            int count2 = 0;
            int count3 = 0;
            string sql_main1;
            // Each query gets a fresh list, because InList numbers its names from @StuId0 on every
            // call, and two calls on one list would add @StuId0 twice.
            List<SqlParameter> parameters1 = ChooseParameters(PreId, TerId);
            // InList turns the comma list str1 into one parameter per id and returns their names
            // for the IN clause, e.g. "7,12" gives "@StuId0,@StuId1" with the values "7" and "12".
            string inList1 = InList(str1, parameters1);
            // Keeps students from str1 whose first choice is PreId in term TerId and who have no
            // N25_Student_Selected row for that PreId and term, ordered by ClaSort then GraName. k
            // is YeaName+TerName, and k1 to k3 are the PreTheme of each of the three choices,
            // looked up by subquery.
            sql_main1 = "select top " + count + " ClaSort,ChoId,ChoStuId,ChoTerId,YeaName+TerName as k,ChoClaId,StuNo,StuSex,StuName,ChoPreId1,ChoPreId2,ChoPreId3,ChoId,ClaName,GraName,(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId1) as k1,(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId2) as k2 ,(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId3) as k3   from  N25_Student_Choose left join N25_Student_Basic on N25_Student_Choose.ChoStuId=N25_Student_Basic.StuId left join N25_Basic_Term on N25_Student_Choose.ChoTerId=N25_Basic_Term.TerId  left join N25_Basic_Year on N25_Basic_Term.TerYeaId=N25_Basic_Year.YeaId left join N25_Basic_Class on N25_Student_Choose.ChoClaId=N25_Basic_Class.ClaId left join N25_Basic_Grade on N25_Basic_Class.ClaGraId=N25_Basic_Grade.GraId  where (  N25_Student_Choose.ChoPreId1=@PreId ) and ChoStuId in(" + inList1 + " ) and ChoTerId=@TerId and not exists(select SelStuId from N25_Student_Selected where SelStuId=ChoStuId and SelPreId=@PreId and SelTerId=ChoTerId ) order by  ClaSort,GraName ";
            dtResult1 = QueryTable(sql_main1, parameters1.ToArray());


            // TOP caps the rows at count, so count1 is never above count; if it is below,
            // second-choice students fill the rest. Example: count 10 with 6 first-choice rows
            // gives TOP 4 in the next query.
            count1 = dtResult1.Rows.Count;
            if (count1 < count)
            {
                string sql_main2;
                List<SqlParameter> parameters2 = ChooseParameters(PreId, TerId);
                string inList2 = InList(str1, parameters2);
                // Same query as the first-choice one, but it matches ChoPreId2 and asks only for
                // the places still open.
                sql_main2 = "select top " + (count - count1) + " ClaSort,ChoId,ChoStuId,ChoTerId,YeaName+TerName as k,ChoClaId,StuNo,StuSex,StuName,ChoPreId1,ChoPreId2,ChoPreId3,ChoId,ClaName,GraName,(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId1) as k1,(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId2) as k2 ,(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId3) as k3 from  N25_Student_Choose left join N25_Student_Basic on N25_Student_Choose.ChoStuId=N25_Student_Basic.StuId left join N25_Basic_Term on N25_Student_Choose.ChoTerId=N25_Basic_Term.TerId  left join N25_Basic_Year on N25_Basic_Term.TerYeaId=N25_Basic_Year.YeaId left join N25_Basic_Class on N25_Student_Choose.ChoClaId=N25_Basic_Class.ClaId left join N25_Basic_Grade on N25_Basic_Class.ClaGraId=N25_Basic_Grade.GraId    where (  N25_Student_Choose.ChoPreId2=@PreId ) and ChoStuId in(" + inList2 + " ) and ChoTerId=@TerId and not exists(select SelStuId from N25_Student_Selected where SelStuId=ChoStuId and SelPreId=@PreId and SelTerId=ChoTerId ) order by   ClaSort,GraName";
                dtResult2 = QueryTable(sql_main2, parameters2.ToArray());
                count2 = dtResult2.Rows.Count;
                // TOP caps count2 at the places left, so this branch means the second choice left
                // places open and the else branch means it filled them exactly.
                if (count2 < count - count1)
                {
                    string sql_main3;
                    List<SqlParameter> parameters3 = ChooseParameters(PreId, TerId);
                    string inList3 = InList(str1, parameters3);
                    // TOP is the number of places the first and second choices left open.
                    sql_main3 = "select top " + (count - count1 - count2) + " ClaSort,ChoId,ChoStuId,ChoTerId,YeaName+TerName as k,ChoClaId,StuNo,StuSex,StuName,ChoPreId1,ChoPreId2,ChoPreId3,ChoId,ClaName,GraName,(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId1) as k1,(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId2) as k2 ,(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId3) as k3  from  N25_Student_Choose left join N25_Student_Basic on N25_Student_Choose.ChoStuId=N25_Student_Basic.StuId left join N25_Basic_Term on N25_Student_Choose.ChoTerId=N25_Basic_Term.TerId  left join N25_Basic_Year on N25_Basic_Term.TerYeaId=N25_Basic_Year.YeaId left join N25_Basic_Class on N25_Student_Choose.ChoClaId=N25_Basic_Class.ClaId left join N25_Basic_Grade on N25_Basic_Class.ClaGraId=N25_Basic_Grade.GraId   where (  N25_Student_Choose.ChoPreId3=@PreId ) and ChoStuId in(" + inList3 + " ) and ChoTerId=@TerId and not exists(select SelStuId from N25_Student_Selected where SelStuId=ChoStuId and SelPreId=@PreId and SelTerId=ChoTerId ) order by   ClaSort,GraName";
                    // Example: count 10, 6 first-choice rows and 3 second-choice rows give TOP 1
                    // here.
                    dtResult3 = QueryTable(sql_main3, parameters3.ToArray());
                    count3 = dtResult3.Rows.Count;
                    // Both outcomes of this check build the same table from all three result sets;
                    // the else branch is reached when the third query filled the remaining places
                    // exactly.
                    if (count3 < (count - count1 - count2))
                    {
                        // The result table has 15 fixed columns; ChoStuId, ChoTerId and ChoClaId
                        // from the queries are not copied, so callers of this table cannot read
                        // them.
                        dt_pattern = new DataTable("dt_dry");
                        DataRow dr;
                        dt_pattern.Columns.Add(new DataColumn("ChoId", typeof(Int32)));
                        dt_pattern.Columns.Add(new DataColumn("k", typeof(string)));
                        dt_pattern.Columns.Add(new DataColumn("GraName", typeof(string)));
                        dt_pattern.Columns.Add(new DataColumn("ClaName", typeof(string)));
                        dt_pattern.Columns.Add(new DataColumn("StuNo", typeof(string)));
                        dt_pattern.Columns.Add(new DataColumn("StuSex", typeof(string)));
                        dt_pattern.Columns.Add(new DataColumn("StuName", typeof(string)));
                        dt_pattern.Columns.Add(new DataColumn("ChoPreId1", typeof(Int32)));
                        dt_pattern.Columns.Add(new DataColumn("ChoPreId2", typeof(Int32)));
                        dt_pattern.Columns.Add(new DataColumn("ChoPreId3", typeof(Int32)));
                        dt_pattern.Columns.Add(new DataColumn("k1", typeof(string)));
                        dt_pattern.Columns.Add(new DataColumn("k2", typeof(string)));
                        dt_pattern.Columns.Add(new DataColumn("k3", typeof(string)));
                        dt_pattern.Columns.Add(new DataColumn("xuhao", typeof(Int32)));
                        dt_pattern.Columns.Add(new DataColumn("ClaSort", typeof(Int32)));



                        // First-choice rows are copied first, then second, then third, so the
                        // table is grouped by choice level and ClaSort/GraName order holds only
                        // inside each group.
                        for (int i = 0; i < dtResult1.Rows.Count; i++)
                        {
                            dr = dt_pattern.NewRow();
                            dr["ChoId"] = dtResult1.Rows[i]["ChoId"];
                            dr["k"] = dtResult1.Rows[i]["k"];
                            dr["GraName"] = dtResult1.Rows[i]["GraName"];
                            dr["ClaName"] = dtResult1.Rows[i]["ClaName"];
                            dr["StuNo"] = dtResult1.Rows[i]["StuNo"];
                            dr["StuSex"] = dtResult1.Rows[i]["StuSex"];
                            dr["StuName"] = dtResult1.Rows[i]["StuName"];
                            dr["ChoPreId1"] = dtResult1.Rows[i]["ChoPreId1"];
                            dr["ChoPreId2"] = dtResult1.Rows[i]["ChoPreId2"];
                            dr["ChoPreId3"] = dtResult1.Rows[i]["ChoPreId3"];
                            dr["k1"] = dtResult1.Rows[i]["k1"];
                            dr["k2"] = dtResult1.Rows[i]["k2"];
                            dr["k3"] = dtResult1.Rows[i]["k3"];
                            // xuhao is the row's index within its own source table, so it restarts
                            // at 1 for each group: 6, 3 and 1 rows get 1 to 6, 1 to 3, and 1.
                            dr["xuhao"] = i + 1;
                            dr["ClaSort"] = dtResult1.Rows[i]["ClaSort"];
                            dt_pattern.Rows.Add(dr);
                        }
                        // Second-choice rows follow the first-choice rows, numbered again from 1.
                        for (int i = 0; i < dtResult2.Rows.Count; i++)
                        {
                            dr = dt_pattern.NewRow();
                            dr["ChoId"] = dtResult2.Rows[i]["ChoId"];
                            dr["k"] = dtResult2.Rows[i]["k"];
                            dr["GraName"] = dtResult2.Rows[i]["GraName"];
                            dr["ClaName"] = dtResult2.Rows[i]["ClaName"];
                            dr["StuNo"] = dtResult2.Rows[i]["StuNo"];
                            dr["StuSex"] = dtResult2.Rows[i]["StuSex"];
                            dr["StuName"] = dtResult2.Rows[i]["StuName"];
                            dr["ChoPreId1"] = dtResult2.Rows[i]["ChoPreId1"];
                            dr["ChoPreId2"] = dtResult2.Rows[i]["ChoPreId2"];
                            dr["ChoPreId3"] = dtResult2.Rows[i]["ChoPreId3"];
                            dr["k1"] = dtResult2.Rows[i]["k1"];
                            dr["k2"] = dtResult2.Rows[i]["k2"];
                            dr["k3"] = dtResult2.Rows[i]["k3"];
                            dr["xuhao"] = i + 1;
                            dr["ClaSort"] = dtResult2.Rows[i]["ClaSort"];
                            dt_pattern.Rows.Add(dr);
                        }
                        // Third-choice rows come last; dtResult3 is set on this path because the
                        // third query already ran.
                        for (int i = 0; i < dtResult3.Rows.Count; i++)
                        {
                            dr = dt_pattern.NewRow();
                            dr["ChoId"] = dtResult3.Rows[i]["ChoId"];
                            dr["k"] = dtResult3.Rows[i]["k"];
                            dr["GraName"] = dtResult3.Rows[i]["GraName"];
                            dr["ClaName"] = dtResult3.Rows[i]["ClaName"];
                            dr["StuNo"] = dtResult3.Rows[i]["StuNo"];
                            dr["StuSex"] = dtResult3.Rows[i]["StuSex"];
                            dr["StuName"] = dtResult3.Rows[i]["StuName"];
                            dr["ChoPreId1"] = dtResult3.Rows[i]["ChoPreId1"];
                            dr["ChoPreId2"] = dtResult3.Rows[i]["ChoPreId2"];
                            dr["ChoPreId3"] = dtResult3.Rows[i]["ChoPreId3"];
                            dr["k1"] = dtResult3.Rows[i]["k1"];
                            dr["k2"] = dtResult3.Rows[i]["k2"];
                            dr["k3"] = dtResult3.Rows[i]["k3"];
                            dr["xuhao"] = i + 1;
                            dr["ClaSort"] = dtResult3.Rows[i]["ClaSort"];
                            dt_pattern.Rows.Add(dr);
                        }
                    }
                    else
                    {
                        // Reached when the third-choice query returned exactly the places left; it
                        // copies the same three groups as the branch above.
                        dt_pattern = new DataTable("dt_dry");
                        DataRow dr;
                        dt_pattern.Columns.Add(new DataColumn("ChoId", typeof(Int32)));
                        dt_pattern.Columns.Add(new DataColumn("k", typeof(string)));
                        dt_pattern.Columns.Add(new DataColumn("GraName", typeof(string)));
                        dt_pattern.Columns.Add(new DataColumn("ClaName", typeof(string)));
                        dt_pattern.Columns.Add(new DataColumn("StuNo", typeof(string)));
                        dt_pattern.Columns.Add(new DataColumn("StuSex", typeof(string)));
                        dt_pattern.Columns.Add(new DataColumn("StuName", typeof(string)));
                        dt_pattern.Columns.Add(new DataColumn("ChoPreId1", typeof(Int32)));
                        dt_pattern.Columns.Add(new DataColumn("ChoPreId2", typeof(Int32)));
                        dt_pattern.Columns.Add(new DataColumn("ChoPreId3", typeof(Int32)));
                        dt_pattern.Columns.Add(new DataColumn("k1", typeof(string)));
                        dt_pattern.Columns.Add(new DataColumn("k2", typeof(string)));
                        dt_pattern.Columns.Add(new DataColumn("k3", typeof(string)));
                        dt_pattern.Columns.Add(new DataColumn("xuhao", typeof(Int32)));
                        dt_pattern.Columns.Add(new DataColumn("ClaSort", typeof(Int32)));
                        for (int i = 0; i < dtResult1.Rows.Count; i++)
                        {
                            dr = dt_pattern.NewRow();
                            dr["ChoId"] = dtResult1.Rows[i]["ChoId"];
                            dr["k"] = dtResult1.Rows[i]["k"];
                            dr["GraName"] = dtResult1.Rows[i]["GraName"];
                            dr["ClaName"] = dtResult1.Rows[i]["ClaName"];
                            dr["StuNo"] = dtResult1.Rows[i]["StuNo"];
                            dr["StuSex"] = dtResult1.Rows[i]["StuSex"];
                            dr["StuName"] = dtResult1.Rows[i]["StuName"];
                            dr["ChoPreId1"] = dtResult1.Rows[i]["ChoPreId1"];
                            dr["ChoPreId2"] = dtResult1.Rows[i]["ChoPreId2"];
                            dr["ChoPreId3"] = dtResult1.Rows[i]["ChoPreId3"];
                            dr["k1"] = dtResult1.Rows[i]["k1"];
                            dr["k2"] = dtResult1.Rows[i]["k2"];
                            dr["k3"] = dtResult1.Rows[i]["k3"];
                            dr["xuhao"] = i + 1;
                            dr["ClaSort"] = dtResult1.Rows[i]["ClaSort"];
                            dt_pattern.Rows.Add(dr);
                        }
                        for (int i = 0; i < dtResult2.Rows.Count; i++)
                        {
                            dr = dt_pattern.NewRow();
                            dr["ChoId"] = dtResult2.Rows[i]["ChoId"];
                            dr["k"] = dtResult2.Rows[i]["k"];
                            dr["GraName"] = dtResult2.Rows[i]["GraName"];
                            dr["ClaName"] = dtResult2.Rows[i]["ClaName"];
                            dr["StuNo"] = dtResult2.Rows[i]["StuNo"];
                            dr["StuSex"] = dtResult2.Rows[i]["StuSex"];
                            dr["StuName"] = dtResult2.Rows[i]["StuName"];
                            dr["ChoPreId1"] = dtResult2.Rows[i]["ChoPreId1"];
                            dr["ChoPreId2"] = dtResult2.Rows[i]["ChoPreId2"];
                            dr["ChoPreId3"] = dtResult2.Rows[i]["ChoPreId3"];
                            dr["k1"] = dtResult2.Rows[i]["k1"];
                            dr["k2"] = dtResult2.Rows[i]["k2"];
                            dr["k3"] = dtResult2.Rows[i]["k3"];
                            dr["xuhao"] = i + 1;
                            dr["ClaSort"] = dtResult2.Rows[i]["ClaSort"];
                            dt_pattern.Rows.Add(dr);
                        }
                        for (int i = 0; i < dtResult3.Rows.Count; i++)
                        {
                            dr = dt_pattern.NewRow();
                            dr["ChoId"] = dtResult3.Rows[i]["ChoId"];
                            dr["k"] = dtResult3.Rows[i]["k"];
                            dr["GraName"] = dtResult3.Rows[i]["GraName"];
                            dr["ClaName"] = dtResult3.Rows[i]["ClaName"];
                            dr["StuNo"] = dtResult3.Rows[i]["StuNo"];
                            dr["StuSex"] = dtResult3.Rows[i]["StuSex"];
                            dr["StuName"] = dtResult3.Rows[i]["StuName"];
                            dr["ChoPreId1"] = dtResult3.Rows[i]["ChoPreId1"];
                            dr["ChoPreId2"] = dtResult3.Rows[i]["ChoPreId2"];
                            dr["ChoPreId3"] = dtResult3.Rows[i]["ChoPreId3"];
                            dr["k1"] = dtResult3.Rows[i]["k1"];
                            dr["k2"] = dtResult3.Rows[i]["k2"];
                            dr["k3"] = dtResult3.Rows[i]["k3"];
                            dr["xuhao"] = i + 1;
                            dr["ClaSort"] = dtResult3.Rows[i]["ClaSort"];
                            dt_pattern.Rows.Add(dr);
                        }
                    }
                }
                else
                {
                    // Reached when the second-choice query filled the remaining places; the third
                    // query never ran, so only the first two groups are copied.
                    dt_pattern = new DataTable("dt_dry");
                    DataRow dr;
                    dt_pattern.Columns.Add(new DataColumn("ChoId", typeof(Int32)));
                    dt_pattern.Columns.Add(new DataColumn("k", typeof(string)));
                    dt_pattern.Columns.Add(new DataColumn("GraName", typeof(string)));
                    dt_pattern.Columns.Add(new DataColumn("ClaName", typeof(string)));
                    dt_pattern.Columns.Add(new DataColumn("StuNo", typeof(string)));
                    dt_pattern.Columns.Add(new DataColumn("StuSex", typeof(string)));
                    dt_pattern.Columns.Add(new DataColumn("StuName", typeof(string)));
                    dt_pattern.Columns.Add(new DataColumn("ChoPreId1", typeof(Int32)));
                    dt_pattern.Columns.Add(new DataColumn("ChoPreId2", typeof(Int32)));
                    dt_pattern.Columns.Add(new DataColumn("ChoPreId3", typeof(Int32)));
                    dt_pattern.Columns.Add(new DataColumn("k1", typeof(string)));
                    dt_pattern.Columns.Add(new DataColumn("k2", typeof(string)));
                    dt_pattern.Columns.Add(new DataColumn("k3", typeof(string)));
                    dt_pattern.Columns.Add(new DataColumn("xuhao", typeof(Int32)));
                    dt_pattern.Columns.Add(new DataColumn("ClaSort", typeof(Int32)));



                    for (int i = 0; i < dtResult1.Rows.Count; i++)
                    {
                        dr = dt_pattern.NewRow();
                        dr["ChoId"] = dtResult1.Rows[i]["ChoId"];
                        dr["k"] = dtResult1.Rows[i]["k"];
                        dr["GraName"] = dtResult1.Rows[i]["GraName"];
                        dr["ClaName"] = dtResult1.Rows[i]["ClaName"];
                        dr["StuNo"] = dtResult1.Rows[i]["StuNo"];
                        dr["StuSex"] = dtResult1.Rows[i]["StuSex"];
                        dr["StuName"] = dtResult1.Rows[i]["StuName"];
                        dr["ChoPreId1"] = dtResult1.Rows[i]["ChoPreId1"];
                        dr["ChoPreId2"] = dtResult1.Rows[i]["ChoPreId2"];
                        dr["ChoPreId3"] = dtResult1.Rows[i]["ChoPreId3"];
                        dr["k1"] = dtResult1.Rows[i]["k1"];
                        dr["k2"] = dtResult1.Rows[i]["k2"];
                        dr["k3"] = dtResult1.Rows[i]["k3"];
                        dr["xuhao"] = i + 1;
                        dr["ClaSort"] = dtResult1.Rows[i]["ClaSort"];
                        dt_pattern.Rows.Add(dr);
                    }
                    for (int i = 0; i < dtResult2.Rows.Count; i++)
                    {
                        dr = dt_pattern.NewRow();
                        dr["ChoId"] = dtResult2.Rows[i]["ChoId"];
                        dr["k"] = dtResult2.Rows[i]["k"];
                        dr["GraName"] = dtResult2.Rows[i]["GraName"];
                        dr["ClaName"] = dtResult2.Rows[i]["ClaName"];
                        dr["StuNo"] = dtResult2.Rows[i]["StuNo"];
                        dr["StuSex"] = dtResult2.Rows[i]["StuSex"];
                        dr["StuName"] = dtResult2.Rows[i]["StuName"];
                        dr["ChoPreId1"] = dtResult2.Rows[i]["ChoPreId1"];
                        dr["ChoPreId2"] = dtResult2.Rows[i]["ChoPreId2"];
                        dr["ChoPreId3"] = dtResult2.Rows[i]["ChoPreId3"];
                        dr["k1"] = dtResult2.Rows[i]["k1"];
                        dr["k2"] = dtResult2.Rows[i]["k2"];
                        dr["k3"] = dtResult2.Rows[i]["k3"];

                        dr["xuhao"] = i + 1;
                        dr["ClaSort"] = dtResult2.Rows[i]["ClaSort"];
                        dt_pattern.Rows.Add(dr);
                    }
                }

            }
            else
            {
                // Reached when the first-choice query alone returned count rows. With count 0, TOP
                // 0 returns no rows, 0 < 0 is false, and this branch returns an empty table that
                // still has all 15 columns.
                dt_pattern = new DataTable("dt_dry");
                DataRow dr;
                dt_pattern.Columns.Add(new DataColumn("ChoId", typeof(Int32)));
                dt_pattern.Columns.Add(new DataColumn("k", typeof(string)));
                dt_pattern.Columns.Add(new DataColumn("GraName", typeof(string)));
                dt_pattern.Columns.Add(new DataColumn("ClaName", typeof(string)));
                dt_pattern.Columns.Add(new DataColumn("StuNo", typeof(string)));
                dt_pattern.Columns.Add(new DataColumn("StuSex", typeof(string)));
                dt_pattern.Columns.Add(new DataColumn("StuName", typeof(string)));
                dt_pattern.Columns.Add(new DataColumn("ChoPreId1", typeof(Int32)));
                dt_pattern.Columns.Add(new DataColumn("ChoPreId2", typeof(Int32)));
                dt_pattern.Columns.Add(new DataColumn("ChoPreId3", typeof(Int32)));
                dt_pattern.Columns.Add(new DataColumn("k1", typeof(string)));
                dt_pattern.Columns.Add(new DataColumn("k2", typeof(string)));
                dt_pattern.Columns.Add(new DataColumn("k3", typeof(string)));
                dt_pattern.Columns.Add(new DataColumn("xuhao", typeof(Int32)));
                dt_pattern.Columns.Add(new DataColumn("ClaSort", typeof(Int32)));

                for (int i = 0; i < dtResult1.Rows.Count; i++)
                {
                    dr = dt_pattern.NewRow();
                    dr["ChoId"] = dtResult1.Rows[i]["ChoId"];
                    dr["k"] = dtResult1.Rows[i]["k"];
                    dr["GraName"] = dtResult1.Rows[i]["GraName"];
                    dr["ClaName"] = dtResult1.Rows[i]["ClaName"];
                    dr["StuNo"] = dtResult1.Rows[i]["StuNo"];
                    dr["StuSex"] = dtResult1.Rows[i]["StuSex"];
                    dr["StuName"] = dtResult1.Rows[i]["StuName"];
                    dr["ChoPreId1"] = dtResult1.Rows[i]["ChoPreId1"];
                    dr["ChoPreId2"] = dtResult1.Rows[i]["ChoPreId2"];
                    dr["ChoPreId3"] = dtResult1.Rows[i]["ChoPreId3"];
                    dr["k1"] = dtResult1.Rows[i]["k1"];
                    dr["k2"] = dtResult1.Rows[i]["k2"];
                    dr["k3"] = dtResult1.Rows[i]["k3"];
                    dr["xuhao"] = i + 1;
                    dr["ClaSort"] = dtResult1.Rows[i]["ClaSort"];
                    dt_pattern.Rows.Add(dr);
                }
            }
            // Callers always get the 15-column dt_dry layout, whichever branch built it.
            return dt_pattern;
        }
        /// <summary>
        /// Picks students at random to fill the places left in a course. aList1 holds the ids
        /// already placed, each item ending in a comma, as the trim below expects. The return
        /// value is a comma list of the new picks followed by the ids already placed.
        /// </summary>
        public string Get_Stu_Choose_teachoose_2(ArrayList aList1, int count, string PreId, string TerId)
        {
            // aListCount is the number of students already placed; count minus it is the number of
            // places the first query may fill.
            int aListCount = aList1.Count;
            string[] aListStrings = new string[aListCount];
            string strId4 = "";
            for (int j = 0; j < aListCount; j++)
            {
                // Items are joined as they stand, so each must carry its own trailing comma, or
                // two ids run together: "4" then "9," gives "49,".
                strId4 += aList1[j].ToString();
            }
            // Drops the trailing comma of the last item, e.g. "4,9," becomes "4,9". An empty
            // aList1 leaves an empty string, which matches no student in the lists below.
            strId4 = strId4.TrimEnd(',');
            //已经存在的班级成员sql拼写
            string strNotIn = "";
            #region 特色班一志愿
            //特色班

            List<SqlParameter> parameters1 = ChooseParameters(PreId, TerId);
            // The already placed ids become parameters for the NOT IN clause, so the first round
            // cannot pick them again.
            string notInList1 = InList(strId4, parameters1);
            // Example: count 30 with 25 ids already placed gives TOP 5. ORDER BY NEWID() shuffles
            // the candidates, so TOP takes a random subset of first-choice students for this term
            // who are not yet in N25_Student_Selected.
            string sql = "select top " + Convert.ToString(count - aListCount) + "  ChoStuId,ChoTerId,YeaName+TerName as k,ChoClaId,StuNo,StuSex,StuName,ChoPreId1,ChoPreId2,ChoPreId3,ChoId,ClaName,GraName,(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId1) as k1 , (select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId2) as k2 ,(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId3) as k3  from  N25_Student_Choose left join N25_Student_Basic on N25_Student_Choose.ChoStuId=N25_Student_Basic.StuId left join N25_Basic_Term on N25_Student_Choose.ChoTerId=N25_Basic_Term.TerId  left join N25_Basic_Year on N25_Basic_Term.TerYeaId=N25_Basic_Year.YeaId left join N25_Basic_Class on N25_Student_Choose.ChoClaId=N25_Basic_Class.ClaId left join N25_Basic_Grade on N25_Basic_Class.ClaGraId=N25_Basic_Grade.GraId where (  N25_Student_Choose.ChoPreId1=@PreId ) and ChoTerId=@TerId  and N25_Student_Choose.ChoStuId not in(" + notInList1 + ") and  not exists(select SelStuId from N25_Student_Selected where SelStuId=ChoStuId and SelPreId=@PreId and SelTerId=ChoTerId ) order by NEWID()  ";
            DataTable dt1 = QueryTable(sql, parameters1.ToArray());
            // arc gets one entry per picked row, so arc.Count equals dt1.Rows.Count and is
            // subtracted from the next round's TOP.
            ArrayList arc = new ArrayList();
            string id2 = "";
            for (int j = 0; j < dt1.Rows.Count; j++)
            {
                // ItemArray[0] is ChoStuId, the first column of the select list, so reordering the
                // columns would change which value is collected.
                arc.Add(dt1.Rows[j].ItemArray[0].ToString() + ",");
                id2 = id2 + dt1.Rows[j].ItemArray[0].ToString() + ",";
            }
            // New picks are put in front of the earlier ids. Each later round then excludes
            // everyone picked so far, so no student is drawn twice. strId4 has no trailing comma,
            // so id2 has none either, unless strId4 is empty (the return trims that comma).
            id2 += strId4;
            // Fresh parameters again, because InList would otherwise add a second set of @StuId
            // names.
            List<SqlParameter> parameters2 = ChooseParameters(PreId, TerId);
            string notInList2 = InList(id2, parameters2);
            // Example: 5 places left and 2 first-choice picks give TOP 3 for second-choice
            // students, excluding everyone in id2.
            string sql1 = "select top " + Convert.ToString(count - aListCount - arc.Count) + "  ChoStuId,ChoTerId,YeaName+TerName as k,ChoClaId,StuNo,StuSex,StuName,ChoPreId1,ChoPreId2,ChoPreId3,ChoId,ClaName,GraName,(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId1) as k1 , (select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId2) as k2 ,(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId3) as k3  from  N25_Student_Choose left join N25_Student_Basic on N25_Student_Choose.ChoStuId=N25_Student_Basic.StuId left join N25_Basic_Term on N25_Student_Choose.ChoTerId=N25_Basic_Term.TerId  left join N25_Basic_Year on N25_Basic_Term.TerYeaId=N25_Basic_Year.YeaId left join N25_Basic_Class on N25_Student_Choose.ChoClaId=N25_Basic_Class.ClaId left join N25_Basic_Grade on N25_Basic_Class.ClaGraId=N25_Basic_Grade.GraId where (  N25_Student_Choose.ChoPreId2=@PreId ) and ChoTerId=@TerId  and N25_Student_Choose.ChoStuId not in(" + notInList2 + ") and  not exists(select SelStuId from N25_Student_Selected where SelStuId=ChoStuId and SelPreId=@PreId and SelTerId=ChoTerId ) order by NEWID()  ";
            DataTable dt2 = QueryTable(sql1, parameters2.ToArray());
            string id3 = "";
            for (int j = 0; j < dt2.Rows.Count; j++)
            {
                // Second-round picks are collected with trailing commas, just as in the first
                // round.
                id3 = id3 + dt2.Rows[j].ItemArray[0].ToString() + ",";
            }
            // Example: strId4 "4,9", first-round picks 12 and 15, second-round pick 20: id2 is
            // "12,15,4,9" and id3 becomes "20,12,15,4,9".
            id3 += id2;
            List<SqlParameter> parameters3 = ChooseParameters(PreId, TerId);
            string notInList3 = InList(id3, parameters3);
            // TOP is whatever the two earlier rounds left open; in the example above, 5 - 2 - 1
            // gives TOP 2 for third-choice students.
            string sql2 = "select top " + Convert.ToString(count - aListCount - arc.Count - dt2.Rows.Count) + "  ChoStuId,ChoTerId,YeaName+TerName as k,ChoClaId,StuNo,StuSex,StuName,ChoPreId1,ChoPreId2,ChoPreId3,ChoId,ClaName,GraName,(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId1) as k1 , (select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId2) as k2 ,(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId3) as k3  from  N25_Student_Choose left join N25_Student_Basic on N25_Student_Choose.ChoStuId=N25_Student_Basic.StuId left join N25_Basic_Term on N25_Student_Choose.ChoTerId=N25_Basic_Term.TerId  left join N25_Basic_Year on N25_Basic_Term.TerYeaId=N25_Basic_Year.YeaId left join N25_Basic_Class on N25_Student_Choose.ChoClaId=N25_Basic_Class.ClaId left join N25_Basic_Grade on N25_Basic_Class.ClaGraId=N25_Basic_Grade.GraId where (  N25_Student_Choose.ChoPreId3=@PreId ) and ChoTerId=@TerId  and N25_Student_Choose.ChoStuId not in(" + notInList3 + ") and  not exists(select SelStuId from N25_Student_Selected where SelStuId=ChoStuId and SelPreId=@PreId and SelTerId=ChoTerId ) order by NEWID()  ";
            DataTable dt3 = QueryTable(sql2, parameters3.ToArray());
            string id4 = "";
            for (int j = 0; j < dt3.Rows.Count; j++)
            {
                id4 = id4 + dt3.Rows[j].ItemArray[0].ToString() + ",";
            }
            // Third-round picks go in front as well, so the final list runs from the last round
            // back to the ids already placed.
            id4 += id3;
            #endregion
            // The trim only matters when strId4 was empty: a single pick 12 leaves "12," and
            // returns "12", and no picks at all return an empty string.
            strNotIn = id4.TrimEnd(',');
            return strNotIn;
        }

        /// <summary>
        /// Builds the two parameters every query here shares. A null id is sent as DBNull.Value,
        /// because ADO.NET treats a parameter whose Value is null as not supplied.
        /// </summary>
        private static List<SqlParameter> ChooseParameters(string PreId, string TerId)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@PreId", (object)PreId ?? DBNull.Value));
            parameters.Add(new SqlParameter("@TerId", (object)TerId ?? DBNull.Value));
            return parameters;
        }

        private static string InList(string ids, List<SqlParameter> parameters)
        {
            string[] items = ids.Split(',');
            string[] names = new string[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                names[i] = "@StuId" + i;
                parameters.Add(new SqlParameter(names[i], items[i].Trim()));
            }
            return string.Join(",", names);
        }

        /// <summary>
        /// Loads every row into a new DataTable before the using block disposes the reader. Column
        /// names come from the query's aliases, which the copy loops and ItemArray[0] rely on.
        /// </summary>
        private static DataTable QueryTable(string sql, SqlParameter[] parameters)
        {
            DataTable table = new DataTable();
            using (SqlDataReader reader = SqlHelper.ExecuteReader(SqlHelper.Getconnstr(), CommandType.Text, sql, parameters))
            {
                table.Load(reader);
            }
            return table;
        }

        /// <summary>
        /// 统计选课总人数
        /// </summary>
        /// <param name="preid">志愿序号</param>
        /// <param name="terid">学期</param>
        /// <returns></returns>
        public int GetChooseman(string preid, string terid)
        {
            // The same preid fills three parameters, one per choice column, so a record counts
            // once if any of its three choices matches, even when several do. COUNT(ChoId) counts
            // rows whose ChoId is not null.
            int count = 0;
            string sqlstr_main = "Select count ( ChoId) as k From N25_Student_Choose where (ChoPreId1= @ChoPreId1 or ChoPreId2= @ChoPreId2 or ChoPreId3= @ChoPreId3) and ChoTerId=@ChoTerId";
            SqlParameter[] parameters =
             { 
                new SqlParameter("@ChoPreId1",preid),
                new SqlParameter("@ChoPreId2",preid),
                new SqlParameter("@ChoPreId3",preid),
                new SqlParameter("@ChoTerId",(object)terid ?? DBNull.Value)
                };
            // An aggregate query without GROUP BY always returns one row, so Read succeeds and
            // count is replaced by the query's result.
            SqlDataReader dr = SqlHelper.ExecuteReader(SqlHelper.Getconnstr(), CommandType.Text, sqlstr_main, parameters);
            using (dr)
            {
                if (dr.Read())
                {
                    // k is the alias of the count; it is read as text and parsed back to an int.
                    count = int.Parse(dr["k"].ToString());
                }
            }
            return count;
        }


        
        //判断任意时间是几周
        public int GetWeekOfCurrDate(DateTime dt)
        {
            ///默认从星期一开始
            int weeks = 1;
            ///取当前的年份
            int year = dt.Year;
            ///当年的星期一 item为设置的当前年开始日期
            DateTime dayOfWeekZero = new DateTime(year, 7, 1);
            ///对应年的最后一天  取得对应的日期 从设置日期的星期开始计算
            DateTime lastDayOfYear = new DateTime(year, 9, 1);

            // The window starts on July 1 of dt's year. lastDayOfLastWeek starts as September 1
            // and is then reused inside the loop to hold each week's last day.
            DateTime firstDayOfFirstWeek = dayOfWeekZero;
            DateTime lastDayOfLastWeek = lastDayOfYear;

            ///最后一天是一年中的第几天
            int daysOfYear = Convert.ToInt32(lastDayOfLastWeek.DayOfYear);

            ///第一天是一周中的第几天
            int whatDayOfWeekZero = Convert.ToInt32(firstDayOfFirstWeek.DayOfWeek) - 1;
            // DayOfWeek counts Sunday as 0, so subtracting 1 gives Monday 0 through Saturday 5 and
            // Sunday -1, which is remapped to 6 to make the index Monday-based.
            if (whatDayOfWeekZero < 0)
                whatDayOfWeekZero = 6;//设置周日为第一天，默认周一

            ///第一天(以周一为准)还剩几天
            int daysOfWeek = 6 - whatDayOfWeekZero;

            ///当年第一周 的最后一天
            DateTime lastDayOfFirstWeek = new DateTime(year, 1, 1);
            lastDayOfFirstWeek = lastDayOfFirstWeek.AddDays(daysOfWeek);

            // Weeks start at 2 because the days from July 1 to its first Sunday form week one.
            // Example: July 1 on a Wednesday gives index 2 and daysOfWeek 4, so the first loop
            // week starts at offset 5, a Monday, and ends at offset 11.
            weeks = 2;
            // day is an offset in days from July 1. Its bound, daysOfYear, is the day-of-year
            // number of September 1 (244, or 245 in a leap year), not the number of days from July
            // 1.
            for (int day = daysOfWeek + 1; day <= daysOfYear; day++)
            {
                ///给开始时间加天数
                DateTime firstDayOfWeek = firstDayOfFirstWeek.AddDays(day);

                // The last week is cut short at offset daysOfYear - 1: with daysOfYear 244 and day
                // 240, it ends at offset 243 instead of 246.
                if ((day + 6) > daysOfYear)
                {
                    lastDayOfLastWeek = firstDayOfWeek.AddDays((daysOfYear - day - 1));
                }
                else
                {
                    lastDayOfLastWeek = firstDayOfWeek.AddDays(6);
                }
                // Only the month and day of the week's last day are compared with dt, not the
                // year, so the result is the first week whose last day falls in dt's month on or
                // after dt's day. If no week matches, the loop runs out and weeks is one past the
                // last week tried.
                if (dt.Month == lastDayOfLastWeek.Month && dt.Day <= lastDayOfLastWeek.Day)
                {
                    break;
                }

                weeks++;
                // Adding 6 here plus the loop's own increment moves day forward 7, to the next
                // Monday.
                day = day + 6;

            }
            return weeks;
        }
	
	 
        
       
        //判段周的课表
        public int weeksum(string gread)
        {
            // A null grade is sent as DBNull.Value, so the parameter is still supplied.
            SqlParameter[] parameters =
            {
                new SqlParameter("@Con_Grade", (object)gread ?? DBNull.Value)
            };
            // Only the first matching row is used if the grade has several config rows.
            DataTable dt_prg = QueryTable("select * from N25_Basic_Preset_Config where Con_Grade=@Con_Grade", parameters);
            if (dt_prg.Rows.Count > 0)
            {
                // The stored times go through ToString and DateTime.Parse, so they must read back
                // as dates under the current culture.
                DateTime start = DateTime.Parse(dt_prg.Rows[0]["Con_BeginTime"].ToString());
                DateTime end = DateTime.Parse(dt_prg.Rows[0]["Con_EndTime"].ToString());
                // The result counts weeks across the grade's whole configured span.
                return week(start, end);
            }
            else
            {
                // 0 means no config row, which is distinct from week's own smallest result, 1.
                return 0;
            }
        }
        /// <summary>
        /// Like the single-argument overload, but the config row is also filtered by term, and the
        /// count stops at the given time.
        /// </summary>
        public int weeksum(string terid, string gread, DateTime time)
        {
            SqlParameter[] parameters =
            {
                new SqlParameter("@Con_Grade", (object)gread ?? DBNull.Value),
                new SqlParameter("@Con_TerId", (object)terid ?? DBNull.Value)
            };
            // Both parameters use DBNull.Value for null, like ChooseParameters.
            DataTable dt_endtime = QueryTable("select * from N25_Basic_Preset_Config where Con_Grade=@Con_Grade and Con_TerId=@Con_TerId", parameters);
            if (dt_endtime.Rows.Count > 0)
            {
                DateTime start = DateTime.Parse(dt_endtime.Rows[0]["Con_BeginTime"].ToString());
                DateTime end = DateTime.Parse(dt_endtime.Rows[0]["Con_EndTime"].ToString());

                // A time after the configured end is clamped to the end, so any later date counts
                // as the final week.
                if (time > end)
                {
                    time = end;
                }
                // A time before start gives 1, because week's loop then does not run.
                return week(start, time);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Starts at 1 and adds one for each Sunday from start up to but not including end,
        /// stepping one day at a time from start's time of day, so each Sunday opens a new week.
        /// </summary>
        public int week(DateTime start, DateTime end)
        {
            int weeknum = 1;
            // Example: start on a Wednesday and end the following Wednesday passes one Sunday and
            // returns 2. A start that is itself a Sunday is counted, so any later end already
            // gives at least 2.
            for (DateTime d = start; d < end; d = d.AddDays(1))
            {
                if (d.DayOfWeek == DayOfWeek.Sunday)
                    weeknum++;
            }
            // end at or before start returns 1; the loop runs once per day, so longer spans take
            // proportionally more steps.
            return weeknum;
        }

        
        
    }
}
