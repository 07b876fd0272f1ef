/*
 * Adds, renames, deletes and reads rows of N25_Basic_Department through the SqlServer held in db.
 * Add ignores the model's date and sort, writing the current time and 0 instead, and Update
 * changes only DepName. Single-row writes go through a parameter list to ExecuteSql, and its bool
 * result becomes 1 or 0. Deletemore joins the ids into an IN clause. GetModel returns a filled
 * model for a matching DepId, or null.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using SqlDBOperate;
namespace JalbeLio
{
    /// <summary>
    /// N25_Basic_DepartmentData
    /// </summary>
    public class N25_Basic_Department
    {
        /// <summary>
        /// All methods of this class run their SQL through this one SqlServer, built from a fixed
        /// argument when the instance is created.
        /// </summary>
        private SqlServer db = new SqlServer("connStr[SOLLAZO_School]");	       
        public N25_Basic_Department()
        { }
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(SOLLAZO_hj_Model.N25_Basic_Department model)
		{
            List<SqlServerPara2> Plist = new List<SqlServerPara2>();
            List<SqlParameter2> SqlSp = new List<SqlParameter2>();
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into N25_Basic_Department(DepName,DepDate,DepSort)");
			strSql.Append("values(@DepName,@DepDate,@DepSort);");
            SqlSp.Add(new SqlParameter2("@DepName", model.DepName, SqlDbType.NVarChar, "0"));
            // DepDate is taken from the clock rather than the model. The fixed pattern with
            // HH:mm:ss keeps the time of day and does not depend on the current culture.
            SqlSp.Add(new SqlParameter2("@DepDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SqlDbType.DateTime, "0"));
            // DepSort is always sent as "0", whatever model.DepSort holds.
            SqlSp.Add(new SqlParameter2("@DepSort", "0", SqlDbType.Int, "0"));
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
		public int Update(SOLLAZO_hj_Model.N25_Basic_Department model)
		{
            List<SqlServerPara2> Plist = new List<SqlServerPara2>();
            List<SqlParameter2> SqlSp = new List<SqlParameter2>();
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update N25_Basic_Department  set ");
			// Only DepName changes, while DepDate and DepSort keep their stored values. DepId
			// selects the row.
			strSql.Append("DepName=@DepName where DepId=@DepId");
            SqlSp.Add(new SqlParameter2("@DepId", model.DepId.ToString(), SqlDbType.Int, "0"));
            SqlSp.Add(new SqlParameter2("@DepName", model.DepName, SqlDbType.NVarChar, "0"));
            Plist.Add(new SqlServerPara2(strSql.ToString(), SqlSp));
            bool rows = db.ExecuteSql(Plist);
			// 1 means ExecuteSql reported true and 0 means false. The number of rows touched is
			// not returned.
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
			strSql.Append(" delete from N25_Basic_Department  ");
			strSql.Append("  where DepId=@DepId  " );
            List<SqlServerPara2> Plist = new List<SqlServerPara2>();
            List<SqlParameter2> SqlSp = new List<SqlParameter2>();
            SqlSp.Add(new SqlParameter2("@DepId", AgeId.ToString(), SqlDbType.Int, "0"));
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
                // For ids [2, 5] this builds "2,5,", and the Substring below removes the last
                // comma.
                str += dellid[i]+",";
            }
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from N25_Basic_Department ");
            // An empty dellid list makes str.Length 0, so Substring(0, -1) throws
            // ArgumentOutOfRangeException and nothing is deleted.
            strSql.Append(" where DepId in (" + str.Substring(0, str.Length - 1) + ")");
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
		public SOLLAZO_hj_Model.N25_Basic_Department GetModel(int AgeId)
		{
			
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select  top 1 * from N25_Basic_Department ");
			strSql.Append("  where DepId=@DepId ");
            List<SqlParameter2> SqlSp = new List<SqlParameter2>();
            SqlSp.Add(new SqlParameter2("@DepId", AgeId.ToString(), SqlDbType.Int, "0"));
			SOLLAZO_hj_Model.N25_Basic_Department model=new SOLLAZO_hj_Model.N25_Basic_Department();
            DataTable ds = db.DataTable(new SqlServerPara2(strSql.ToString(), SqlSp));
			// Zero matching rows gives null, and the model created above is dropped.
			if(ds.Rows.Count>0)
			{
                // DBNull turns into an empty string, so a null DepId leaves model.DepId at its
                // default instead of being parsed.
                if (ds.Rows[0]["DepId"].ToString() != "")
                {
                    model.DepId = int.Parse(ds.Rows[0]["DepId"].ToString());
                }
                model.DepName = ds.Rows[0]["DepName"].ToString();
                // DepDate and DepSort are parsed unchecked, so a null or unparsable value throws
                // FormatException, and DateTime.Parse reads the text by the current culture.
                model.DepDate = DateTime.Parse(ds.Rows[0]["DepDate"].ToString());
                model.DepSort = int.Parse(ds.Rows[0]["DepSort"].ToString());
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
