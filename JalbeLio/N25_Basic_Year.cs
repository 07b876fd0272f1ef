/*
 * Inserts, overwrites, deletes and reads rows of N25_Basic_Year through the SqlServer held in db,
 * mapping them to SOLLAZO_hj_Model.N25_Basic_Year. Add and Update pass every data column from the
 * model as a string with its SqlDbType and turn ExecuteSql's bool into 1 or 0. Update finds its
 * row by YeaId. Deletemore puts the ids into an IN list, and GetModel parses the single row with a
 * matching YeaId or returns null.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using SqlDBOperate;
namespace JalbeLio
{
    /// <summary>
    /// N25_Basic_YearData
    /// </summary>
    public class N25_Basic_Year
    {
        /// <summary>
        /// Every method here sends its SQL through this SqlServer, built from a fixed argument for
        /// each new instance.
        /// </summary>
        private SqlServer db = new SqlServer("connStr[SOLLAZO_School]");	       
        public N25_Basic_Year()
        { }
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(SOLLAZO_hj_Model.N25_Basic_Year model)
		{
            List<SqlServerPara2> Plist = new List<SqlServerPara2>();
            List<SqlParameter2> SqlSp = new List<SqlParameter2>();
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into N25_Basic_Year(YeaName,YeaIsLock,YeaDate,YeaSort)");
			strSql.Append("values(@YeaName,@YeaIsLock,@YeaDate,@YeaSort);");
            SqlSp.Add(new SqlParameter2("@YeaName", model.YeaName, SqlDbType.NVarChar, "0"));
            // YeaIsLock and YeaSort are ints sent as text with SqlDbType.Int, so a YeaSort of 2
            // goes in as "2".
            SqlSp.Add(new SqlParameter2("@YeaIsLock", model.YeaIsLock.ToString(), SqlDbType.Int, "0"));
            // Only the date part of YeaDate survives, formatted by the current culture's short
            // date pattern.
            SqlSp.Add(new SqlParameter2("@YeaDate", model.YeaDate.ToShortDateString(), SqlDbType.DateTime, "0"));
            SqlSp.Add(new SqlParameter2("@YeaSort", model.YeaSort.ToString(), SqlDbType.Int, "0"));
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
		public int Update(SOLLAZO_hj_Model.N25_Basic_Year model)
		{
            List<SqlServerPara2> Plist = new List<SqlServerPara2>();
            List<SqlParameter2> SqlSp = new List<SqlParameter2>();
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update N25_Basic_Year  set ");
			// YeaName, YeaIsLock, YeaDate and YeaSort are all replaced from the model, so unset
			// fields overwrite stored data. YeaId only picks the row.
			strSql.Append("YeaName=@YeaName,YeaIsLock=@YeaIsLock,YeaDate=@YeaDate,YeaSort=@YeaSort where YeaId=@YeaId");
            SqlSp.Add(new SqlParameter2("@YeaId", model.YeaId.ToString(), SqlDbType.Int, "0"));
            SqlSp.Add(new SqlParameter2("@YeaName", model.YeaName, SqlDbType.NVarChar, "0"));
            SqlSp.Add(new SqlParameter2("@YeaIsLock", model.YeaIsLock.ToString(), SqlDbType.Int, "0"));
            SqlSp.Add(new SqlParameter2("@YeaDate", model.YeaDate.ToShortDateString(), SqlDbType.DateTime, "0"));
            SqlSp.Add(new SqlParameter2("@YeaSort", model.YeaSort.ToString(), SqlDbType.Int, "0"));
            Plist.Add(new SqlServerPara2(strSql.ToString(), SqlSp));
            bool rows = db.ExecuteSql(Plist);
			// A true result becomes 1 and false becomes 0.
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
			strSql.Append(" delete from N25_Basic_Year  ");
			strSql.Append("  where YeaId=@YeaId  " );
            List<SqlServerPara2> Plist = new List<SqlServerPara2>();
            List<SqlParameter2> SqlSp = new List<SqlParameter2>();
            SqlSp.Add(new SqlParameter2("@YeaId", AgeId.ToString(), SqlDbType.Int, "0"));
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
                // With dellid [5, 6] this yields "5,6,", and the Substring below strips the final
                // comma.
                str += dellid[i]+",";
            }
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from N25_Basic_Year ");
            // An empty dellid gives str.Length 0, so Substring(0, -1) throws
            // ArgumentOutOfRangeException and the delete never runs.
            strSql.Append(" where YeaId in (" + str.Substring(0, str.Length - 1) + ")");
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
		public SOLLAZO_hj_Model.N25_Basic_Year GetModel(int AgeId)
		{
			
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select  top 1 * from N25_Basic_Year ");
			strSql.Append("  where YeaId=@YeaId ");
            List<SqlParameter2> SqlSp = new List<SqlParameter2>();
            SqlSp.Add(new SqlParameter2("@YeaId", AgeId.ToString(), SqlDbType.Int, "0"));
			SOLLAZO_hj_Model.N25_Basic_Year model=new SOLLAZO_hj_Model.N25_Basic_Year();
            DataTable ds = db.DataTable(new SqlServerPara2(strSql.ToString(), SqlSp));
			// Zero rows returns null. Otherwise the first and only row fills the new model.
			if(ds.Rows.Count>0)
			{
                // DBNull converts to "", so this check keeps a null YeaId from reaching int.Parse.
                if (ds.Rows[0]["YeaId"].ToString() != "")
                {
                    model.YeaId = int.Parse(ds.Rows[0]["YeaId"].ToString());
                }
                model.YeaName = ds.Rows[0]["YeaName"].ToString();
                // YeaIsLock, YeaDate and YeaSort are parsed with no empty check, so a null in any
                // of them throws FormatException.
                model.YeaIsLock = int.Parse(ds.Rows[0]["YeaIsLock"].ToString());
                model.YeaDate = DateTime.Parse(ds.Rows[0]["YeaDate"].ToString());
                model.YeaSort = int.Parse(ds.Rows[0]["YeaSort"].ToString());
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
