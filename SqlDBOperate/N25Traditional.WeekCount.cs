using System.Collections.Generic;
using System.Data;

namespace SqlDBOperate
{
    public partial class N25Traditional
    {
        /// <summary>
        /// The number of the week (StaDate, "start~end") among the weeks recorded for the grade in
        /// the term: 0 when that week has no record for the grade.
        /// </summary>
        public int N25_Traditional_Stats_weekcount_greid(string TerId, string week, string GraId)
        {
            return Stats_weekcount("N25_", TerId, week, GraId);
        }

        /// <summary>
        /// The same over all grades.
        /// </summary>
        public int N25_Traditional_Stats_weekcount(string TerId, string week)
        {
            return Stats_weekcount("N25_", TerId, week, null);
        }

        public int TORLETOR_Traditional_Stats_weekcount_greid(string TerId, string week, string GraId)
        {
            return Stats_weekcount("TORLETOR_", TerId, week, GraId);
        }

        private int Stats_weekcount(string school, string TerId, string week, string GraId)
        {
            string from = " from " + school + "Traditional_Stats left join " + school + "Basic_Class on ClaId=StaClaId where StaTerId=@TerId"
                + (GraId == null ? "" : " and ClaGraId=@GraId");
            List<SqlParameter2> paramList = new List<SqlParameter2>();
            paramList.Add(new SqlParameter2("@TerId", TerId, SqlDbType.Int, "0"));
            paramList.Add(new SqlParameter2("@week", week, SqlDbType.NVarChar, "0"));
            if (GraId != null)
            {
                paramList.Add(new SqlParameter2("@GraId", GraId, SqlDbType.Int, "0"));
            }
            string sql = "select case when exists (select StaDate" + from + " and StaDate=@week) then (select count(distinct StaDate)" + from + " and StaDate<=@week) else 0 end";
            return db.Scalar(new SqlServerPara2(sql, paramList));
        }
    }
}
