/*
 * Adds, renames, deletes and reads rows of N25_Basic_Grade through the SqlServer held in db. Add
 * takes only the name from the model, stamping the current time and a sort of 0, and Update
 * changes only GraName. Add, Update and Delete pass a one-statement parameter list to ExecuteSql
 * and turn its bool into 1 or 0. Deletemore builds an IN list from the ids, and GetModel maps one
 * row by GraId or returns null.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using SqlDBOperate;
namespace JalbeLio
{
    /// <summary>
    /// N25_Basic_GradeData
    /// </summary>
    public class N25_Basic_Grade
    {
        /// <summary>
        /// This fixed argument builds the SqlServer that every method here uses for its SQL.
        /// </summary>
        private SqlServer db = new SqlServer("connStr[SOLLAZO_School]");	       
        public N25_Basic_Grade()
        { }
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(SOLLAZO_hj_Model.N25_Basic_Grade model)
		{
            List<SqlServerPara2> Plist = new List<SqlServerPara2>();
            List<SqlParameter2> SqlSp = new List<SqlParameter2>();
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into N25_Basic_Grade(GraName,GraDate,GraSort)");
			strSql.Append("values(@GraName,@GraDate,@GraSort);");
            SqlSp.Add(new SqlParameter2("@GraName", model.GraName, SqlDbType.NVarChar, "0"));
            // GraDate comes from DateTime.Now in a fixed pattern that keeps hours, minutes and
            // seconds. model.GraDate is not read.
            SqlSp.Add(new SqlParameter2("@GraDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SqlDbType.DateTime, "0"));
            // GraSort is inserted as "0" whatever model.GraSort holds.
            SqlSp.Add(new SqlParameter2("@GraSort", "0", SqlDbType.Int, "0"));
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
		/// 更新一条数据
		/// </summary>
		public int Update(SOLLAZO_hj_Model.N25_Basic_Grade model)
		{
            List<SqlServerPara2> Plist = new List<SqlServerPara2>();
            List<SqlParameter2> SqlSp = new List<SqlParameter2>();
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update N25_Basic_Grade  set ");
			// Only GraName is updated, and GraDate and GraSort stay as stored. The row is found by
			// GraId.
			strSql.Append("GraName=@GraName  where GraId=@GraId");
            SqlSp.Add(new SqlParameter2("@GraId", model.GraId.ToString(), SqlDbType.Int, "0"));
            SqlSp.Add(new SqlParameter2("@GraName", model.GraName, SqlDbType.NVarChar, "0"));
            Plist.Add(new SqlServerPara2(strSql.ToString(), SqlSp));
            bool rows = db.ExecuteSql(Plist);
			// The bool from ExecuteSql maps to 1 for true and 0 for false.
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
			strSql.Append(" delete from N25_Basic_Grade  ");
			strSql.Append("  where GraId=@GraId  " );
            List<SqlServerPara2> Plist = new List<SqlServerPara2>();
            List<SqlParameter2> SqlSp = new List<SqlParameter2>();
            SqlSp.Add(new SqlParameter2("@GraId", AgeId.ToString(), SqlDbType.Int, "0"));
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
                // Ids are joined with a trailing comma, so [1, 9, 12] gives "1,9,12,", which the
                // Substring below trims to "1,9,12".
                str += dellid[i]+",";
            }
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from N25_Basic_Grade ");
            // An empty list makes Substring(0, -1) throw ArgumentOutOfRangeException before
            // ExecuteSql is reached.
            strSql.Append(" where GraId in (" + str.Substring(0, str.Length - 1) + ")");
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
		public SOLLAZO_hj_Model.N25_Basic_Grade GetModel(int AgeId)
		{
			
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select  top 1 * from N25_Basic_Grade ");
			strSql.Append("  where GraId=@GraId ");
            List<SqlParameter2> SqlSp = new List<SqlParameter2>();
            SqlSp.Add(new SqlParameter2("@GraId", AgeId.ToString(), SqlDbType.Int, "0"));
			SOLLAZO_hj_Model.N25_Basic_Grade model=new SOLLAZO_hj_Model.N25_Basic_Grade();
            DataTable ds = db.DataTable(new SqlServerPara2(strSql.ToString(), SqlSp));
			// No matching GraId gives null. One match fills the model from the first row.
			if(ds.Rows.Count>0)
			{
                // A DBNull GraId reads as "", which this check skips, so GraId stays at its
                // default.
                if (ds.Rows[0]["GraId"].ToString() != "")
                {
                    model.GraId = int.Parse(ds.Rows[0]["GraId"].ToString());
                }
                model.GraName = ds.Rows[0]["GraName"].ToString();
                // GraDate and GraSort are parsed without that check, so a null in either throws
                // FormatException.
                model.GraDate = DateTime.Parse(ds.Rows[0]["GraDate"].ToString());
                model.GraSort = int.Parse(ds.Rows[0]["GraSort"].ToString());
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
