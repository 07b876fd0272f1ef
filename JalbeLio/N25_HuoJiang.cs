/*
 * Stores and loads rows of the N25_HuoJiang table, keyed by HJ_id, whose columns hold the ids
 * HJ_Teaid, HJ_Dep, HJ_Typeid, HJ_JBid, HJ_DJid and HJ_Terid alongside text and date fields. Add,
 * Update and Delete send one parameterized statement in a single-item list to the SqlServer
 * helper's ExecuteSql and map its bool to 1 for true or 0 for false. Deletemore builds its IN list
 * as text for the string overload. GetModel parses the first matching row column by column into a
 * model, returning null when none matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SqlDBOperate;
using System.Data;
using System.Data.SqlClient;
using SOLLAZO_hj_Model;
 
namespace JalbeLio
{
    public class N25_HuoJiang
    {
        /// <summary>
        /// Shared by every method of an instance, built from the string key shown.
        /// </summary>
        private SqlServer db = new SqlServer("connStr[SOLLAZO_School]");

        #region ==========================以下为自动生成的增删改查方法==========================      

        public int Add(SOLLAZO_hj_Model.N25_HuoJiang model)
        {
            List<SqlServerPara2> cmdList = new List<SqlServerPara2>();
            List<SqlParameter2> paramList = new List<SqlParameter2>();
            StringBuilder strSql = new StringBuilder();

            strSql.Append("insert into N25_HuoJiang(");
            strSql.Append("HJ_Teaid,HJ_Dep,HJ_Name,HJ_from,HJ_Typeid,HJ_JBid,HJ_DJid,HJ_Time,HJ_BK,HJ_Check,HJ_date,HJ_Terid)");
            strSql.Append("values(");
            // Twelve columns are written; HJ_id is left out and so comes from the database.
            strSql.Append("@HJ_Teaid,@HJ_Dep,@HJ_Name,@HJ_from,@HJ_Typeid,@HJ_JBid,@HJ_DJid,@HJ_Time,@HJ_BK,@HJ_Check,@HJ_date,@HJ_Terid);");


            paramList.Add(new SqlParameter2("@HJ_Teaid", model.HJ_Teaid.ToString(), SqlDbType.Int, "0"));
            paramList.Add(new SqlParameter2("@HJ_Dep", model.HJ_Dep.ToString(), SqlDbType.Int, "0"));
            paramList.Add(new SqlParameter2("@HJ_Name", model.HJ_Name, SqlDbType.NVarChar, "0"));
            paramList.Add(new SqlParameter2("@HJ_from", model.HJ_from, SqlDbType.NVarChar, "0"));
            paramList.Add(new SqlParameter2("@HJ_Typeid", model.HJ_Typeid.ToString(), SqlDbType.Int, "0"));
            paramList.Add(new SqlParameter2("@HJ_JBid", model.HJ_JBid.ToString(), SqlDbType.Int, "0"));
            paramList.Add(new SqlParameter2("@HJ_DJid", model.HJ_DJid.ToString(), SqlDbType.Int, "0"));
            // ToShortDateString keeps only the date, in the current culture's short format, so any
            // time of day on HJ_Time is dropped before the DateTime parameter is built.
            paramList.Add(new SqlParameter2("@HJ_Time", model.HJ_Time.ToShortDateString(), SqlDbType.DateTime, "0"));
            paramList.Add(new SqlParameter2("@HJ_BK", model.HJ_BK, SqlDbType.NVarChar, "0"));
            // HJ_Check and HJ_Terid are set only here; Update below never writes them.
            paramList.Add(new SqlParameter2("@HJ_Check", model.HJ_Check.ToString(), SqlDbType.Int, "0"));
            // HJ_date is the insert moment in local time, not a value taken from the model.
            paramList.Add(new SqlParameter2("@HJ_date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SqlDbType.DateTime, "0"));
            paramList.Add(new SqlParameter2("@HJ_Terid", model.HJ_Terid.ToString(), SqlDbType.Int, "0"));

            cmdList.Add(new SqlServerPara2(strSql.ToString(), paramList));

            bool rtbool = db.ExecuteSql(cmdList);

            if (rtbool)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        public int Update(SOLLAZO_hj_Model.N25_HuoJiang model)
        {
            List<SqlServerPara2> cmdList = new List<SqlServerPara2>();
            List<SqlParameter2> paramList = new List<SqlParameter2>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update N25_HuoJiang  set ");
            // Nine columns change; HJ_Check, HJ_date and HJ_Terid keep their stored values
            // whatever the model holds.
            strSql.Append("HJ_Teaid=@HJ_Teaid,HJ_Dep=@HJ_Dep,HJ_Name=@HJ_Name,HJ_from=@HJ_from,HJ_Typeid=@HJ_Typeid,HJ_JBid=@HJ_JBid,HJ_DJid=@HJ_DJid,HJ_Time=@HJ_Time,HJ_BK=@HJ_BK");
            strSql.Append(" where HJ_id=@HJ_id");


            paramList.Add(new SqlParameter2("@HJ_id", model.HJ_id.ToString(), SqlDbType.Int, "0"));
            paramList.Add(new SqlParameter2("@HJ_Teaid", model.HJ_Teaid.ToString(), SqlDbType.Int, "0"));
            paramList.Add(new SqlParameter2("@HJ_Dep", model.HJ_Dep.ToString(), SqlDbType.Int, "0"));
            paramList.Add(new SqlParameter2("@HJ_Name", model.HJ_Name, SqlDbType.NVarChar, "0"));
            paramList.Add(new SqlParameter2("@HJ_from", model.HJ_from, SqlDbType.NVarChar, "0"));
            paramList.Add(new SqlParameter2("@HJ_Typeid", model.HJ_Typeid.ToString(), SqlDbType.Int, "0"));
            paramList.Add(new SqlParameter2("@HJ_JBid", model.HJ_JBid.ToString(), SqlDbType.Int, "0"));
            paramList.Add(new SqlParameter2("@HJ_DJid", model.HJ_DJid.ToString(), SqlDbType.Int, "0"));
            // Same short-date conversion as in Add, so saving a loaded model again also drops the
            // time of day of HJ_Time.
            paramList.Add(new SqlParameter2("@HJ_Time", model.HJ_Time.ToShortDateString(), SqlDbType.DateTime, "0"));
            paramList.Add(new SqlParameter2("@HJ_BK", model.HJ_BK, SqlDbType.NVarChar, "0"));

            cmdList.Add(new SqlServerPara2(strSql.ToString(), paramList));

            bool rtbool = db.ExecuteSql(cmdList);

            if (rtbool)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        public int Delete(int AgeId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(" delete from N25_HuoJiang " + " ");
            strSql.Append("  where HJ_id=@HJ_id" + " ");

            List<SqlServerPara2> cmdList = new List<SqlServerPara2>();
            List<SqlParameter2> paramList = new List<SqlParameter2>();
            paramList.Add(new SqlParameter2("@HJ_id", AgeId.ToString(), SqlDbType.Int, "0"));
            cmdList.Add(new SqlServerPara2(strSql.ToString(), paramList));

            bool rtbool = db.ExecuteSql(cmdList);

            if (rtbool)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Deletemore removes every listed HJ_id in one statement; a duplicate id in the list
        /// changes nothing, since IN matches each row once.
        /// </summary>
        public int Deletemore(List<int> dellid)
        {
            string ssid = "";
            for (int i = 0; i < dellid.Count; i++)
            {
                // Ids 4 and 12 build "4,12,", trimmed below to "4,12"; with no ids, ssid stays
                // empty and Substring(0, -1) throws ArgumentOutOfRangeException.
                ssid += dellid[i] + ",";
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from N25_HuoJiang ");
            strSql.Append(" where HJ_id in (" + ssid.Substring(0, ssid.Length - 1) + ")");
            bool rtbool = db.ExecuteSql(strSql.ToString());
            if (!rtbool)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }


        public SOLLAZO_hj_Model.N25_HuoJiang GetModel(int AgeId)
        {
            StringBuilder strSql = new StringBuilder();
            // top 1 limits the read to one row; no match returns null instead of the new model.
            strSql.Append("select  top 1 * from N25_HuoJiang ");
            strSql.Append("  where HJ_id=@HJ_id ");

            List<SqlParameter2> paramList = new List<SqlParameter2>();
            paramList.Add(new SqlParameter2("@HJ_id", AgeId.ToString(), SqlDbType.Int, "0"));

            SOLLAZO_hj_Model.N25_HuoJiang model = new SOLLAZO_hj_Model.N25_HuoJiang();
            DataTable ds = db.DataTable(new SqlServerPara2(strSql.ToString(), paramList));
            if (ds.Rows.Count > 0)
            {
                // DBNull turns into "" under ToString, which this guard skips.
                if (ds.Rows[0]["HJ_id"].ToString() != "")
                {
                    model.HJ_id = int.Parse(ds.Rows[0]["HJ_id"].ToString());
                }
                // The remaining int and date columns are parsed without a guard, so an empty cell
                // in any of them makes int.Parse or DateTime.Parse throw FormatException.
                model.HJ_Teaid = int.Parse(ds.Rows[0]["HJ_Teaid"].ToString());
                model.HJ_Dep = int.Parse(ds.Rows[0]["HJ_Dep"].ToString());
                // Text columns need no parse; a DBNull HJ_Name, HJ_from or HJ_BK comes back as an
                // empty string.
                model.HJ_Name = ds.Rows[0]["HJ_Name"].ToString();
                model.HJ_from = ds.Rows[0]["HJ_from"].ToString();
                model.HJ_Typeid = int.Parse(ds.Rows[0]["HJ_Typeid"].ToString());
                model.HJ_JBid = int.Parse(ds.Rows[0]["HJ_JBid"].ToString());
                model.HJ_DJid = int.Parse(ds.Rows[0]["HJ_DJid"].ToString());
                model.HJ_Time = DateTime.Parse(ds.Rows[0]["HJ_Time"].ToString());
                model.HJ_BK = ds.Rows[0]["HJ_BK"].ToString();
                model.HJ_Check = int.Parse(ds.Rows[0]["HJ_Check"].ToString());
                // HJ_Terid is not read, so the returned model keeps what its constructor gives
                // that property.
                model.HJ_date = DateTime.Parse(ds.Rows[0]["HJ_date"].ToString());

                return model;
            }
            else
            {
                return null;
            }
        }

        #endregion

    }
}
