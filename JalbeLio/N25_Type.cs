/*
 * Reads and writes rows of the N25_Type table, keyed by Lid, through one SqlServer helper per
 * instance. Add, Update and Delete each wrap one parameterized statement in a SqlServerPara2, hand
 * it in a one-item list to ExecuteSql and turn true into 1 and false into 0. Deletemore puts the
 * ids straight into the SQL text and calls the string overload. GetModel copies the first row with
 * the given Lid into a model, or returns null when there is none.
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
    public class N25_Type
    {
        /// <summary>
        /// Built from the string key shown and shared by every method of an instance.
        /// </summary>
        private SqlServer db = new SqlServer("connStr[SOLLAZO_School]");

        #region ==========================以下为自动生成的增删改查方法==========================      

        /// <summary>
        /// Add returns 1 when ExecuteSql gives true and 0 when it gives false; the new Lid is not
        /// returned.
        /// </summary>
        public int Add(SOLLAZO_hj_Model.N25_Type model)
        {
            List<SqlServerPara2> cmdList = new List<SqlServerPara2>();
            List<SqlParameter2> paramList = new List<SqlParameter2>();
            StringBuilder strSql = new StringBuilder();

            strSql.Append("insert into N25_Type(");
            strSql.Append("LB_Name,LB_Date)");
            strSql.Append("values(");
            // Lid is not listed; the database supplies it.
            strSql.Append("@LB_Name,@LB_Date);");


            paramList.Add(new SqlParameter2("@LB_Name", model.LB_Name, SqlDbType.NVarChar, "0"));
            // LB_Date records the insert time in local time as "yyyy-MM-dd HH:mm:ss" text,
            // ignoring model.LB_Date.
            paramList.Add(new SqlParameter2("@LB_Date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SqlDbType.DateTime, "0"));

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

        public int Update(SOLLAZO_hj_Model.N25_Type model)
        {
            List<SqlServerPara2> cmdList = new List<SqlServerPara2>();
            List<SqlParameter2> paramList = new List<SqlParameter2>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update N25_Type  set ");
            strSql.Append("LB_Name=@LB_Name");
            // Only LB_Name changes, on the row whose Lid equals model.Lid.
            strSql.Append(" where Lid=@Lid");


            paramList.Add(new SqlParameter2("@Lid", model.Lid.ToString(), SqlDbType.Int, "0"));
            paramList.Add(new SqlParameter2("@LB_Name", model.LB_Name, SqlDbType.NVarChar, "0"));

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
            strSql.Append(" delete from N25_Type " + " ");
            strSql.Append("  where Lid=@Lid" + " ");

            List<SqlServerPara2> cmdList = new List<SqlServerPara2>();
            List<SqlParameter2> paramList = new List<SqlParameter2>();
            paramList.Add(new SqlParameter2("@Lid", AgeId.ToString(), SqlDbType.Int, "0"));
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

        public int Deletemore(List<int> dellid)
        {
            string ssid = "";
            for (int i = 0; i < dellid.Count; i++)
            {
                // Ids 1 and 10 give "1,10,", trimmed below to "1,10"; an empty list makes
                // Substring(0, -1) throw ArgumentOutOfRangeException.
                ssid += dellid[i] + ",";
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from N25_Type ");
            // The ids sit in the SQL text itself, so the string overload of ExecuteSql runs it
            // without parameters.
            strSql.Append(" where Lid in (" + ssid.Substring(0, ssid.Length - 1) + ")");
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


        public SOLLAZO_hj_Model.N25_Type GetModel(int AgeId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  top 1 * from N25_Type ");
            // AgeId is compared with Lid; no match returns null.
            strSql.Append("  where Lid=@Lid ");

            List<SqlParameter2> paramList = new List<SqlParameter2>();
            paramList.Add(new SqlParameter2("@Lid", AgeId.ToString(), SqlDbType.Int, "0"));

            SOLLAZO_hj_Model.N25_Type model = new SOLLAZO_hj_Model.N25_Type();
            DataTable ds = db.DataTable(new SqlServerPara2(strSql.ToString(), paramList));
            if (ds.Rows.Count > 0)
            {
                // DBNull reads as "" under ToString, so an empty Lid is skipped.
                if (ds.Rows[0]["Lid"].ToString() != "")
                {
                    model.Lid = int.Parse(ds.Rows[0]["Lid"].ToString());
                }
                model.LB_Name = ds.Rows[0]["LB_Name"].ToString();
                // Unguarded: an empty LB_Date cell makes DateTime.Parse throw FormatException.
                model.LB_Date = DateTime.Parse(ds.Rows[0]["LB_Date"].ToString());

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
