/*
 * Collects student choice records for one preset in one term whose students have no matching row
 * in N25_Student_Selected, widening the search by preference rank until a quota is reached.
 * Get_Stu_Choose_teachoose first queries first-preference matches. It queries second-preference
 * matches only if the first set is smaller than the quota, and third-preference matches only if
 * the first two together still fall short. Whichever sets were queried are copied, in rank order,
 * into one newly built DataTable with a fixed fifteen-column layout and a sequence number. All
 * three queries share one SqlServer helper and the same normalized PreId and TerId values.
 */
using System.Linq;
using System.Data;
using DB_DLL;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;


namespace SqlDBOperate
{
    ///----------------------------------------------------------------
    ///这是 毕业设计菜单中的方法，用于获取未抽取的学生
    ///----------------------------------------------------------------

    public partial class FastPaging
    {
        //加载未抽取的学生
        public DataTable Get_Stu_Choose_teachoose(string lqnumber, string PreId, string TerId)
        {
            // One helper instance runs every query below, so all three result sets come through
            // the same helper object.
            SqlServer helper = new SqlServer("connStr[N25175_School]");
            // TryParse leaves the out value at 0 when the text is null or not an integer, so PreId
            // and TerId are rewritten to their integer text: "007" becomes "7" and "abc" becomes
            // "0". Only these rewritten values are concatenated into the SQL text below.
            int preIdValue; int.TryParse(PreId, out preIdValue); PreId = preIdValue.ToString();
            int terIdValue; int.TryParse(TerId, out terIdValue); TerId = terIdValue.ToString();
            // The three tables hold first-, second- and third-preference matches, and cone, ctow
            // and cone_and_two hold their row counts. The later two tables stay null unless their
            // query runs, so each branch below reads only the tables its own path has filled.
            DataTable dtone = null; DataTable dtTwotow = null; DataTable dt_thri_of_onetow = null;
            int cone = 0; int ctow = 0; int cone_and_two = 0;
            string str_one_two_three_of_onetow = "";
            // First-preference query: choice rows for this term whose ChoPreId1 equals PreId,
            // excluding any student who already has an N25_Student_Selected row for this PreId in
            // the same term. The left joins add student, class, grade and term-year fields. k
            // concatenates YeaName and TerName, and k1 to k3 are the PreTheme of each of the three
            // preferences, looked up by correlated subqueries. Rows are ordered by ClaSort then
            // GraName.
            string StrOne = "select   ClaSort,ChoId,ChoStuId,ChoTerId,YeaName+TerName as k,ChoClaId,StuNo,StuSex,StuName,ChoPreId1,ChoPreId2,ChoPreId3,ChoId,ClaName,GraName,(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId1) as k1,(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId2) as k2 ,(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId3) as k3   from  N25_Student_Choose left join N25_Student_Basic on N25_Student_Choose.ChoStuId=N25_Student_Basic.StuId left join N25_Basic_Term on N25_Student_Choose.ChoTerId=N25_Basic_Term.TerId  left join N25_Basic_Year on N25_Basic_Term.TerYeaId=N25_Basic_Year.YeaId left join N25_Basic_Class on N25_Student_Choose.ChoClaId=N25_Basic_Class.ClaId left join N25_Basic_Grade on N25_Basic_Class.ClaGraId=N25_Basic_Grade.GraId  where (  N25_Student_Choose.ChoPreId1='" + PreId + "' ) and ChoTerId=" + TerId + " and not exists(select SelStuId from N25_Student_Selected where SelStuId=ChoStuId and SelPreId=" + PreId + " and SelTerId=ChoTerId ) order by ClaSort,GraName ";
            dtone = helper.DataTable(StrOne);
            cone = dtone.Rows.Count;
            // lqnumber is the quota. It goes through int.Parse here and in the later comparisons,
            // so null or non-integer text throws only after the first query has already run. When
            // the first-preference set alone meets or exceeds the quota (e.g. quota 10, cone 12),
            // the outer else branch returns just those rows and no further query is made.
            if (cone < int.Parse(lqnumber))
            {
                // Second-preference query: the same select, joins, exclusion of already-selected
                // students and ordering as the first, but matching ChoPreId2.
                string StrTwo = "select  ClaSort,ChoId,ChoStuId,ChoTerId,YeaName+TerName as k,ChoClaId,StuNo,StuSex,StuName,ChoPreId1,ChoPreId2,ChoPreId3,ChoId,ClaName,GraName,(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId1) as k1,(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId2) as k2 ,(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId3) as k3 from  N25_Student_Choose left join N25_Student_Basic on N25_Student_Choose.ChoStuId=N25_Student_Basic.StuId left join N25_Basic_Term on N25_Student_Choose.ChoTerId=N25_Basic_Term.TerId  left join N25_Basic_Year on N25_Basic_Term.TerYeaId=N25_Basic_Year.YeaId left join N25_Basic_Class on N25_Student_Choose.ChoClaId=N25_Basic_Class.ClaId left join N25_Basic_Grade on N25_Basic_Class.ClaGraId=N25_Basic_Grade.GraId    where (  N25_Student_Choose.ChoPreId2='" + PreId + "' ) and ChoTerId=" + TerId + " and not exists(select SelStuId from N25_Student_Selected where SelStuId=ChoStuId and SelPreId=" + PreId + " and SelTerId=ChoTerId ) order by  ClaSort,GraName";
                dtTwotow = helper.DataTable(StrTwo);
                ctow = dtTwotow.Rows.Count;

                // The shortfall left by the first set decides whether third preferences are
                // needed. With quota 10 and cone 4, the second set must supply 6: ctow 3 falls
                // short and triggers the third query, while ctow 6 or more skips to returning only
                // the first two sets.
                if (ctow < int.Parse(lqnumber) - cone)
                {
                    // Third-preference query: the same shape again, matching ChoPreId3.
                    string StrOn_and_two = "select  ClaSort,ChoId,ChoStuId,ChoTerId,YeaName+TerName as k,ChoClaId,StuNo,StuSex,StuName,ChoPreId1,ChoPreId2,ChoPreId3,ChoId,ClaName,GraName,(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId1) as k1,(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId2) as k2 ,(select PreTheme from N25_Basic_Preset where PreId=N25_Student_Choose.ChoPreId3) as k3  from  N25_Student_Choose left join N25_Student_Basic on N25_Student_Choose.ChoStuId=N25_Student_Basic.StuId left join N25_Basic_Term on N25_Student_Choose.ChoTerId=N25_Basic_Term.TerId  left join N25_Basic_Year on N25_Basic_Term.TerYeaId=N25_Basic_Year.YeaId left join N25_Basic_Class on N25_Student_Choose.ChoClaId=N25_Basic_Class.ClaId left join N25_Basic_Grade on N25_Basic_Class.ClaGraId=N25_Basic_Grade.GraId   where (  N25_Student_Choose.ChoPreId3='" + PreId + "' ) and ChoTerId=" + TerId + " and not exists(select SelStuId from N25_Student_Selected where SelStuId=ChoStuId and SelPreId=" + PreId + " and SelTerId=ChoTerId ) order by  ClaSort,GraName";
                    dt_thri_of_onetow = helper.DataTable(StrOn_and_two);
                    cone_and_two = dt_thri_of_onetow.Rows.Count;
                    // Both outcomes of this test build the same table from all three sets, so once
                    // the third query has run, the result does not depend on the remaining
                    // shortfall. Trace: quota 10, cone 4 and ctow 3 leave 3 needed. cone_and_two 5
                    // is not below 3, so the else branch runs and returns 4 + 3 + 5 = 12 rows,
                    // since no set is trimmed to the quota.
                    if (cone_and_two < int.Parse(lqnumber) - cone - ctow)
                    {
                        // Output layout used by every branch: only these columns are kept, so
                        // query fields such as ChoStuId, ChoTerId and ChoClaId do not reach the
                        // caller. ChoId, the three preference ids, xuhao and ClaSort are typed
                        // int. A value that cannot convert to int makes the row assignment throw,
                        // while a null ClaSort from an unmatched class join is stored as DBNull.
                        DataTable dt = new DataTable("dt_dry");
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
                        // xuhao is a sequence number filled from the loop index, not read from the
                        // database.
                        dt.Columns.Add(new DataColumn("xuhao", typeof(int)));
                        dt.Columns.Add(new DataColumn("ClaSort", typeof(int)));
                        // First-preference rows are copied first, keeping the ClaSort, GraName
                        // order the query returned.
                        for (int i = 0; i < dtone.Rows.Count; i++)
                        {
                            DataRow dr = dt.NewRow();
                            dr["ChoId"] = dtone.Rows[i]["ChoId"];
                            dr["k"] = dtone.Rows[i]["k"];
                            dr["GraName"] = dtone.Rows[i]["GraName"];
                            dr["ClaName"] = dtone.Rows[i]["ClaName"];
                            dr["StuNo"] = dtone.Rows[i]["StuNo"];
                            dr["StuSex"] = dtone.Rows[i]["StuSex"];
                            dr["StuName"] = dtone.Rows[i]["StuName"];
                            dr["ChoPreId1"] = dtone.Rows[i]["ChoPreId1"];
                            dr["ChoPreId2"] = dtone.Rows[i]["ChoPreId2"];
                            dr["ChoPreId3"] = dtone.Rows[i]["ChoPreId3"];
                            dr["k1"] = dtone.Rows[i]["k1"];
                            dr["k2"] = dtone.Rows[i]["k2"];
                            dr["k3"] = dtone.Rows[i]["k3"];
                            // Numbering restarts at 1 for each source table, so groups of 4, 3 and
                            // 5 rows get xuhao values 1 to 4, 1 to 3 and 1 to 5 rather than 1 to
                            // 12.
                            dr["xuhao"] = i + 1;
                            dr["ClaSort"] = dtone.Rows[i]["ClaSort"];
                            dt.Rows.Add(dr);
                        }
                        // Second-preference rows follow the first group. A choice row whose
                        // ChoPreId1 and ChoPreId2 both equal PreId matches both queries and is
                        // copied once from each.
                        for (int i = 0; i < dtTwotow.Rows.Count; i++)
                        {
                            DataRow dr = dt.NewRow();
                            dr["ChoId"] = dtTwotow.Rows[i]["ChoId"];
                            dr["k"] = dtTwotow.Rows[i]["k"];
                            dr["GraName"] = dtTwotow.Rows[i]["GraName"];
                            dr["ClaName"] = dtTwotow.Rows[i]["ClaName"];
                            dr["StuNo"] = dtTwotow.Rows[i]["StuNo"];
                            dr["StuSex"] = dtTwotow.Rows[i]["StuSex"];
                            dr["StuName"] = dtTwotow.Rows[i]["StuName"];
                            dr["ChoPreId1"] = dtTwotow.Rows[i]["ChoPreId1"];
                            dr["ChoPreId2"] = dtTwotow.Rows[i]["ChoPreId2"];
                            dr["ChoPreId3"] = dtTwotow.Rows[i]["ChoPreId3"];
                            dr["k1"] = dtTwotow.Rows[i]["k1"];
                            dr["k2"] = dtTwotow.Rows[i]["k2"];
                            dr["k3"] = dtTwotow.Rows[i]["k3"];
                            // Because the index restarts here, a second-group row can share an
                            // xuhao value with a first-group row.
                            dr["xuhao"] = i + 1;
                            dr["ClaSort"] = dtTwotow.Rows[i]["ClaSort"];
                            dt.Rows.Add(dr);
                        }
                        // Third-preference rows are appended last, so the table is grouped by
                        // preference rank and sorted by ClaSort then GraName only within each
                        // group.
                        for (int i = 0; i < dt_thri_of_onetow.Rows.Count; i++)
                        {
                            DataRow dr = dt.NewRow();
                            dr["ChoId"] = dt_thri_of_onetow.Rows[i]["ChoId"];
                            dr["k"] = dt_thri_of_onetow.Rows[i]["k"];
                            dr["GraName"] = dt_thri_of_onetow.Rows[i]["GraName"];
                            dr["ClaName"] = dt_thri_of_onetow.Rows[i]["ClaName"];
                            dr["StuNo"] = dt_thri_of_onetow.Rows[i]["StuNo"];
                            dr["StuSex"] = dt_thri_of_onetow.Rows[i]["StuSex"];
                            dr["StuName"] = dt_thri_of_onetow.Rows[i]["StuName"];
                            dr["ChoPreId1"] = dt_thri_of_onetow.Rows[i]["ChoPreId1"];
                            dr["ChoPreId2"] = dt_thri_of_onetow.Rows[i]["ChoPreId2"];
                            dr["ChoPreId3"] = dt_thri_of_onetow.Rows[i]["ChoPreId3"];
                            dr["k1"] = dt_thri_of_onetow.Rows[i]["k1"];
                            dr["k2"] = dt_thri_of_onetow.Rows[i]["k2"];
                            dr["k3"] = dt_thri_of_onetow.Rows[i]["k3"];
                            dr["xuhao"] = i + 1;
                            dr["ClaSort"] = dt_thri_of_onetow.Rows[i]["ClaSort"];
                            dt.Rows.Add(dr);
                        }
                        return dt;
                    }
                    else
                    {
                        // Reached when the third set covers the remaining shortfall. The body
                        // repeats the branch above except that ClaSort is assigned before xuhao,
                        // which does not change the resulting row.
                        DataTable dt = new DataTable("dt_dry");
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
                        for (int i = 0; i < dtone.Rows.Count; i++)
                        {
                            DataRow dr = dt.NewRow();
                            dr["ChoId"] = dtone.Rows[i]["ChoId"];
                            dr["k"] = dtone.Rows[i]["k"];
                            dr["GraName"] = dtone.Rows[i]["GraName"];
                            dr["ClaName"] = dtone.Rows[i]["ClaName"];
                            dr["StuNo"] = dtone.Rows[i]["StuNo"];
                            dr["StuSex"] = dtone.Rows[i]["StuSex"];
                            dr["StuName"] = dtone.Rows[i]["StuName"];
                            dr["ChoPreId1"] = dtone.Rows[i]["ChoPreId1"];
                            dr["ChoPreId2"] = dtone.Rows[i]["ChoPreId2"];
                            dr["ChoPreId3"] = dtone.Rows[i]["ChoPreId3"];
                            dr["k1"] = dtone.Rows[i]["k1"];
                            dr["k2"] = dtone.Rows[i]["k2"];
                            dr["k3"] = dtone.Rows[i]["k3"];
                            dr["ClaSort"] = dtone.Rows[i]["ClaSort"];
                            dr["xuhao"] = i + 1;
                            dt.Rows.Add(dr);
                        }
                        for (int i = 0; i < dtTwotow.Rows.Count; i++)
                        {
                            DataRow dr = dt.NewRow();
                            dr["ChoId"] = dtTwotow.Rows[i]["ChoId"];
                            dr["k"] = dtTwotow.Rows[i]["k"];
                            dr["GraName"] = dtTwotow.Rows[i]["GraName"];
                            dr["ClaName"] = dtTwotow.Rows[i]["ClaName"];
                            dr["StuNo"] = dtTwotow.Rows[i]["StuNo"];
                            dr["StuSex"] = dtTwotow.Rows[i]["StuSex"];
                            dr["StuName"] = dtTwotow.Rows[i]["StuName"];
                            dr["ChoPreId1"] = dtTwotow.Rows[i]["ChoPreId1"];
                            dr["ChoPreId2"] = dtTwotow.Rows[i]["ChoPreId2"];
                            dr["ChoPreId3"] = dtTwotow.Rows[i]["ChoPreId3"];
                            dr["k1"] = dtTwotow.Rows[i]["k1"];
                            dr["k2"] = dtTwotow.Rows[i]["k2"];
                            dr["k3"] = dtTwotow.Rows[i]["k3"];
                            dr["ClaSort"] = dtTwotow.Rows[i]["ClaSort"];
                            dr["xuhao"] = i + 1;
                            dt.Rows.Add(dr);
                        }
                        for (int i = 0; i < dt_thri_of_onetow.Rows.Count; i++)
                        {
                            DataRow dr = dt.NewRow();
                            dr["ChoId"] = dt_thri_of_onetow.Rows[i]["ChoId"];
                            dr["k"] = dt_thri_of_onetow.Rows[i]["k"];
                            dr["GraName"] = dt_thri_of_onetow.Rows[i]["GraName"];
                            dr["ClaName"] = dt_thri_of_onetow.Rows[i]["ClaName"];
                            dr["StuNo"] = dt_thri_of_onetow.Rows[i]["StuNo"];
                            dr["StuSex"] = dt_thri_of_onetow.Rows[i]["StuSex"];
                            dr["StuName"] = dt_thri_of_onetow.Rows[i]["StuName"];
                            dr["ChoPreId1"] = dt_thri_of_onetow.Rows[i]["ChoPreId1"];
                            dr["ChoPreId2"] = dt_thri_of_onetow.Rows[i]["ChoPreId2"];
                            dr["ChoPreId3"] = dt_thri_of_onetow.Rows[i]["ChoPreId3"];
                            dr["k1"] = dt_thri_of_onetow.Rows[i]["k1"];
                            dr["k2"] = dt_thri_of_onetow.Rows[i]["k2"];
                            dr["k3"] = dt_thri_of_onetow.Rows[i]["k3"];
                            dr["ClaSort"] = dt_thri_of_onetow.Rows[i]["ClaSort"];
                            dr["xuhao"] = i + 1;
                            dt.Rows.Add(dr);
                        }
                        return dt;
                    }
                }
                else
                {
                    // Reached when the second set covers what the first left short, meaning ctow
                    // is at least quota minus cone. Only the first two groups are copied; the
                    // third query never ran, so dt_thri_of_onetow is still null on this path and
                    // must not be read here.
                    DataTable dt = new DataTable("dt_dry");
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
                    for (int i = 0; i < dtone.Rows.Count; i++)
                    {
                        DataRow dr = dt.NewRow();
                        dr["ChoId"] = dtone.Rows[i]["ChoId"];
                        dr["k"] = dtone.Rows[i]["k"];
                        dr["GraName"] = dtone.Rows[i]["GraName"];
                        dr["ClaName"] = dtone.Rows[i]["ClaName"];
                        dr["StuNo"] = dtone.Rows[i]["StuNo"];
                        dr["StuSex"] = dtone.Rows[i]["StuSex"];
                        dr["StuName"] = dtone.Rows[i]["StuName"];
                        dr["ChoPreId1"] = dtone.Rows[i]["ChoPreId1"];
                        dr["ChoPreId2"] = dtone.Rows[i]["ChoPreId2"];
                        dr["ChoPreId3"] = dtone.Rows[i]["ChoPreId3"];
                        dr["k1"] = dtone.Rows[i]["k1"];
                        dr["k2"] = dtone.Rows[i]["k2"];
                        dr["k3"] = dtone.Rows[i]["k3"];
                        dr["ClaSort"] = dtone.Rows[i]["ClaSort"];
                        dr["xuhao"] = i + 1;
                        dt.Rows.Add(dr);
                    }
                    for (int i = 0; i < dtTwotow.Rows.Count; i++)
                    {
                        DataRow dr = dt.NewRow();
                        dr["ChoId"] = dtTwotow.Rows[i]["ChoId"];
                        dr["k"] = dtTwotow.Rows[i]["k"];
                        dr["GraName"] = dtTwotow.Rows[i]["GraName"];
                        dr["ClaName"] = dtTwotow.Rows[i]["ClaName"];
                        dr["StuNo"] = dtTwotow.Rows[i]["StuNo"];
                        dr["StuSex"] = dtTwotow.Rows[i]["StuSex"];
                        dr["StuName"] = dtTwotow.Rows[i]["StuName"];
                        dr["ChoPreId1"] = dtTwotow.Rows[i]["ChoPreId1"];
                        dr["ChoPreId2"] = dtTwotow.Rows[i]["ChoPreId2"];
                        dr["ChoPreId3"] = dtTwotow.Rows[i]["ChoPreId3"];
                        dr["k1"] = dtTwotow.Rows[i]["k1"];
                        dr["k2"] = dtTwotow.Rows[i]["k2"];
                        dr["k3"] = dtTwotow.Rows[i]["k3"];
                        dr["ClaSort"] = dtTwotow.Rows[i]["ClaSort"];
                        dr["xuhao"] = i + 1;
                        dt.Rows.Add(dr);
                    }
                    // The result holds cone + ctow rows, e.g. 4 + 7 = 11 for a quota of 10, since
                    // the second group is not trimmed to the shortfall.
                    return dt;
                }
            }
            else
            {
                // Reached when the first-preference set alone is at least the quota. This includes
                // a quota of zero or below, since cone can never be negative. dtTwotow and
                // dt_thri_of_onetow are still null on this path.
                DataTable dt = new DataTable("dt_dry");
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
                // Only first-preference rows are copied, numbered 1 to cone; with quota 10 and
                // cone 12, all 12 rows are returned untrimmed.
                for (int i = 0; i < dtone.Rows.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["ChoId"] = dtone.Rows[i]["ChoId"];
                    dr["k"] = dtone.Rows[i]["k"];
                    dr["GraName"] = dtone.Rows[i]["GraName"];
                    dr["ClaName"] = dtone.Rows[i]["ClaName"];
                    dr["StuNo"] = dtone.Rows[i]["StuNo"];
                    dr["StuSex"] = dtone.Rows[i]["StuSex"];
                    dr["StuName"] = dtone.Rows[i]["StuName"];
                    dr["ChoPreId1"] = dtone.Rows[i]["ChoPreId1"];
                    dr["ChoPreId2"] = dtone.Rows[i]["ChoPreId2"];
                    dr["ChoPreId3"] = dtone.Rows[i]["ChoPreId3"];
                    dr["k1"] = dtone.Rows[i]["k1"];
                    dr["k2"] = dtone.Rows[i]["k2"];
                    dr["k3"] = dtone.Rows[i]["k3"];
                    dr["ClaSort"] = dtone.Rows[i]["ClaSort"];
                    dr["xuhao"] = i + 1;
                    dt.Rows.Add(dr);
                }
                return dt;
            }
        }
    }
  }
