/*
 * Inserts, overwrites, deletes and reads rows of N25_Basic_Term through the SqlServer held in db,
 * mapping them to SOLLAZO_hj_Model.N25_Basic_Term. Add and Update send all six data columns from
 * the model as string parameters with SqlDbType tags, Update matching the row on TerId, and report
 * ExecuteSql's bool as 1 or 0. Deletemore writes the ids into an IN clause and uses the string
 * overload of ExecuteSql. GetModel reads at most one row by TerId and parses each column into the
 * model, or returns null. Only db is shared between calls.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using SqlDBOperate;
namespace JalbeLio
{
    /// <summary>
    /// N25_Basic_TermData
    /// </summary>
    public class N25_Basic_Term
    {
        /// <summary>
        /// The single SqlServer that all methods of this class query through, created per instance
        /// from a fixed argument.
        /// </summary>
        private SqlServer db = new SqlServer("connStr[SOLLAZO_School]");	       
        public N25_Basic_Term()
        { }
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(SOLLAZO_hj_Model.N25_Basic_Term model)
		{
            List<SqlServerPara2> Plist = new List<SqlServerPara2>();
            List<SqlParameter2> SqlSp = new List<SqlParameter2>();
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into N25_Basic_Term(TerYeaId,TerName,TerDate,TerIsLock,TerSort,TerNow)");
			strSql.Append("values(@TerYeaId,@TerName,@TerDate,@TerIsLock,@TerSort,@TerNow);");
            // Int fields such as TerYeaId, TerIsLock and TerNow go to SqlParameter2 as their
            // ToString text tagged SqlDbType.Int, so a TerIsLock of 1 is sent as "1".
            SqlSp.Add(new SqlParameter2("@TerYeaId", model.TerYeaId.ToString(), SqlDbType.Int, "0"));
            SqlSp.Add(new SqlParameter2("@TerName", model.TerName, SqlDbType.NVarChar, "0"));
            // ToShortDateString keeps only the date, written in the current culture's short
            // format, so any time in TerDate is lost on insert.
            SqlSp.Add(new SqlParameter2("@TerDate", model.TerDate.ToShortDateString(), SqlDbType.DateTime, "0"));
            SqlSp.Add(new SqlParameter2("@TerIsLock", model.TerIsLock.ToString(), SqlDbType.Int, "0"));
            SqlSp.Add(new SqlParameter2("@TerSort", model.TerSort.ToString(), SqlDbType.Int, "0"));
            SqlSp.Add(new SqlParameter2("@TerNow", model.TerNow.ToString(), SqlDbType.Int, "0"));
            Plist.Add(new SqlServerPara2(strSql.ToString(), SqlSp));
            bool rows = db.ExecuteSql(Plist);
			// ExecuteSql's true becomes 1 and false becomes 0.
			if (rows)
			{
				return 1;
			}
			else
			{
				return 0;
			}
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public int Update(SOLLAZO_hj_Model.N25_Basic_Term model)
		{
            List<SqlServerPara2> Plist = new List<SqlServerPara2>();
            List<SqlParameter2> SqlSp = new List<SqlParameter2>();
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update N25_Basic_Term  set ");
			// All six data columns are overwritten from the model, so a model built with only some
			// fields set resets the others to their defaults. TerId selects the row and is not
			// changed.
			strSql.Append("TerYeaId=@TerYeaId,TerName=@TerName,TerDate=@TerDate,TerIsLock=@TerIsLock,TerSort=@TerSort,TerNow=@TerNow where TerId=@TerId");
            SqlSp.Add(new SqlParameter2("@TerId", model.TerId.ToString(), SqlDbType.Int, "0"));
            SqlSp.Add(new SqlParameter2("@TerYeaId", model.TerYeaId.ToString(), SqlDbType.Int, "0"));
            SqlSp.Add(new SqlParameter2("@TerName", model.TerName, SqlDbType.NVarChar, "0"));
            // As in Add, TerDate loses its time of day here.
            SqlSp.Add(new SqlParameter2("@TerDate", model.TerDate.ToShortDateString(), SqlDbType.DateTime, "0"));
            SqlSp.Add(new SqlParameter2("@TerIsLock", model.TerIsLock.ToString(), SqlDbType.Int, "0"));
            SqlSp.Add(new SqlParameter2("@TerSort", model.TerSort.ToString(), SqlDbType.Int, "0"));
            SqlSp.Add(new SqlParameter2("@TerNow", model.TerNow.ToString(), SqlDbType.Int, "0"));
            Plist.Add(new SqlServerPara2(strSql.ToString(), SqlSp));
            bool rows = db.ExecuteSql(Plist);
			if (rows)
			{
				return 1;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public int Delete(int AgeId)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append(" delete from N25_Basic_Term  ");
			strSql.Append("  where TerId=@TerId  " );
            List<SqlServerPara2> Plist = new List<SqlServerPara2>();
            List<SqlParameter2> SqlSp = new List<SqlParameter2>();
            SqlSp.Add(new SqlParameter2("@TerId", AgeId.ToString(), SqlDbType.Int, "0"));
            Plist.Add(new SqlServerPara2(strSql.ToString(), SqlSp));
            bool rows = db.ExecuteSql(Plist);
			if (rows)
			{
				return 1;
			}
			else
			{
				return 0;
			}
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public int Deletemore(List<int> dellid)
		{
            string str = "";
            for (int i = 0; i < dellid.Count; i++)
            {
                // Each id gets a trailing comma, so [3, 8] becomes "3,8,", and the last comma is
                // cut below.
                str += dellid[i]+",";
            }
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from N25_Basic_Term ");
            // An empty dellid list leaves str as "", and Substring(0, -1) throws
            // ArgumentOutOfRangeException before any delete.
            strSql.Append(" where TerId in (" + str.Substring(0, str.Length - 1) + ")");
            bool rows = db.ExecuteSql(strSql.ToString());
			if (!rows)
			{
				return 1;
			}
			else
			{
				return 0;
			}
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public SOLLAZO_hj_Model.N25_Basic_Term GetModel(int AgeId)
		{
			
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select  top 1 * from N25_Basic_Term ");
			strSql.Append("  where TerId=@TerId ");
            List<SqlParameter2> SqlSp = new List<SqlParameter2>();
            SqlSp.Add(new SqlParameter2("@TerId", AgeId.ToString(), SqlDbType.Int, "0"));
			SOLLAZO_hj_Model.N25_Basic_Term model=new SOLLAZO_hj_Model.N25_Basic_Term();
            DataTable ds = db.DataTable(new SqlServerPara2(strSql.ToString(), SqlSp));
			// With top 1 and TerId as the filter, zero rows returns null and one row fills the
			// model.
			if(ds.Rows.Count>0)
			{
                // Only TerId is checked for DBNull, which reads as "". A null TerId leaves the
                // model's TerId at its default.
                if (ds.Rows[0]["TerId"].ToString() != "")
                {
                    model.TerId = int.Parse(ds.Rows[0]["TerId"].ToString());
                }
                // Each of these parses runs unchecked, so a null int or date column throws
                // FormatException, and TerDate is parsed by the current culture.
                model.TerYeaId = int.Parse(ds.Rows[0]["TerYeaId"].ToString());
                model.TerName = ds.Rows[0]["TerName"].ToString();
                model.TerDate = DateTime.Parse(ds.Rows[0]["TerDate"].ToString());
                model.TerIsLock = int.Parse(ds.Rows[0]["TerIsLock"].ToString());
                model.TerSort = int.Parse(ds.Rows[0]["TerSort"].ToString());
                model.TerNow = int.Parse(ds.Rows[0]["TerNow"].ToString());
				return model;
			}
			else
			{
				return null;
			}
		}
		#endregion  BasicMethod
    }
}
