/*
 * Stores, changes, deletes and reads rows of the N25_Basic_Class table, moving data between them
 * and SOLLAZO_hj_Model.N25_Basic_Class objects through the SqlServer held in db. Add, Update and
 * Delete each build one parameterised statement, wrap it with its parameters in a SqlServerPara2,
 * hand a one-item list to db.ExecuteSql and turn the bool it returns into 1 or 0. Deletemore
 * instead writes the ids straight into an IN list and calls the string overload of ExecuteSql.
 * GetModel fetches at most one row by ClaId and copies its columns into a new model. The methods
 * share no state but db, and need no particular call order.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using SqlDBOperate;
namespace JalbeLio
{
    /// <summary>
    /// N25_Basic_ClassData
    /// </summary>
    public class N25_Basic_Class
    {
        /// <summary>
        /// Each instance builds its own SqlServer from this fixed argument, and every method in the
        /// class sends its SQL through it.
        /// </summary>
        private SqlServer db = new SqlServer("connStr[SOLLAZO_School]");	       
        public N25_Basic_Class()
        { }
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(SOLLAZO_hj_Model.N25_Basic_Class model)
		{
            // Plist carries a single statement with its parameters, yet ExecuteSql is given the
            // whole list.
            List<SqlServerPara2> Plist = new List<SqlServerPara2>();
            List<SqlParameter2> SqlSp = new List<SqlParameter2>();
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into N25_Basic_Class(ClaGraId,ClaName,ClaDate,ClaSort,ClaCode)");
			strSql.Append("values(@ClaGraId,@ClaName,@ClaDate,@ClaSort,@ClaCode);");
            // Every value goes to SqlParameter2 as a string next to its SqlDbType, so a ClaGraId
            // of 3 is passed as "3".
            SqlSp.Add(new SqlParameter2("@ClaGraId", model.ClaGraId.ToString(), SqlDbType.Int, "0"));
            SqlSp.Add(new SqlParameter2("@ClaName", model.ClaName, SqlDbType.NVarChar, "0"));
            // ToShortDateString drops the time of day and formats the date by the current culture,
            // so only the date part of ClaDate is stored.
            SqlSp.Add(new SqlParameter2("@ClaDate", model.ClaDate.ToShortDateString(), SqlDbType.DateTime, "0"));
            SqlSp.Add(new SqlParameter2("@ClaSort", model.ClaSort.ToString(), SqlDbType.Int, "0"));
            SqlSp.Add(new SqlParameter2("@ClaCode", model.ClaCode, SqlDbType.NVarChar, "0"));
            Plist.Add(new SqlServerPara2(strSql.ToString(), SqlSp));
            bool rows = db.ExecuteSql(Plist);
			// A true result from ExecuteSql becomes 1 and false becomes 0, so callers get no count
			// of affected rows.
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
		public int Update(SOLLAZO_hj_Model.N25_Basic_Class model)
		{
            List<SqlServerPara2> Plist = new List<SqlServerPara2>();
            List<SqlParameter2> SqlSp = new List<SqlParameter2>();
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update N25_Basic_Class  set ");
			// Every column is written from the model, so any field left at its default overwrites
			// the stored value. ClaId only selects the row and is not changed.
			strSql.Append("ClaGraId=@ClaGraId,ClaName=@ClaName,ClaDate=@ClaDate,ClaSort=@ClaSort,ClaCode=@ClaCode where ClaId=@ClaId");
            SqlSp.Add(new SqlParameter2("@ClaId", model.ClaId.ToString(), SqlDbType.Int, "0"));
            SqlSp.Add(new SqlParameter2("@ClaGraId", model.ClaGraId.ToString(), SqlDbType.Int, "0"));
            SqlSp.Add(new SqlParameter2("@ClaName", model.ClaName, SqlDbType.NVarChar, "0"));
            SqlSp.Add(new SqlParameter2("@ClaDate", model.ClaDate.ToShortDateString(), SqlDbType.DateTime, "0"));
            SqlSp.Add(new SqlParameter2("@ClaSort", model.ClaSort.ToString(), SqlDbType.Int, "0"));
            SqlSp.Add(new SqlParameter2("@ClaCode", model.ClaCode, SqlDbType.NVarChar, "0"));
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
			strSql.Append(" delete from N25_Basic_Class  ");
			strSql.Append("  where ClaId=@ClaId  " );
            List<SqlServerPara2> Plist = new List<SqlServerPara2>();
            List<SqlParameter2> SqlSp = new List<SqlParameter2>();
            SqlSp.Add(new SqlParameter2("@ClaId", AgeId.ToString(), SqlDbType.Int, "0"));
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
            // Each id is followed by a comma, so [4, 7] gives "4,7," and the Substring below trims
            // the last comma to form "in (4,7)".
            for (int i = 0; i < dellid.Count; i++)
            {
                str += dellid[i]+",";
            }
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from N25_Basic_Class ");
            // An empty list leaves str empty, so Substring(0, -1) throws
            // ArgumentOutOfRangeException before any SQL runs.
            strSql.Append(" where ClaId in (" + str.Substring(0, str.Length - 1) + ")");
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
		public SOLLAZO_hj_Model.N25_Basic_Class GetModel(int AgeId)
		{
			
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select  top 1 * from N25_Basic_Class ");
			strSql.Append("  where ClaId=@ClaId ");
            List<SqlParameter2> SqlSp = new List<SqlParameter2>();
            SqlSp.Add(new SqlParameter2("@ClaId", AgeId.ToString(), SqlDbType.Int, "0"));
			SOLLAZO_hj_Model.N25_Basic_Class model=new SOLLAZO_hj_Model.N25_Basic_Class();
            DataTable ds = db.DataTable(new SqlServerPara2(strSql.ToString(), SqlSp));
			// With top 1 and a match on ClaId the table holds zero or one row. Zero rows returns
			// null, not the empty model built above.
			if(ds.Rows.Count>0)
			{
                // A DBNull field becomes an empty string here, so this check leaves ClaId at its
                // default instead of failing in int.Parse.
                if (ds.Rows[0]["ClaId"].ToString() != "")
                {
                    model.ClaId = int.Parse(ds.Rows[0]["ClaId"].ToString());
                }
                // The remaining numeric and date columns have no such check, so a null in any of
                // them makes int.Parse or DateTime.Parse throw FormatException.
                model.ClaGraId = int.Parse(ds.Rows[0]["ClaGraId"].ToString());
                model.ClaName = ds.Rows[0]["ClaName"].ToString();
                model.ClaDate = DateTime.Parse(ds.Rows[0]["ClaDate"].ToString());
                model.ClaSort = int.Parse(ds.Rows[0]["ClaSort"].ToString());
                model.ClaCode = ds.Rows[0]["ClaCode"].ToString();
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
