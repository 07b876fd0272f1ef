/*
 * Keeps rows of the N25_Teachar_Basic table, keyed by TeaId, with TeaName, Teapwd, TeaItemNO and
 * TeaEmail text plus Tea_type and Tea_Dep integers. Add, Update and Delete each pass one
 * parameterized statement inside a single-item list to the shared SqlServer helper and turn its
 * bool into 1 for true or 0 for false. Deletemore joins the ids into the SQL text for the string
 * overload, and GetModel fills a model from the first matching row or returns null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SqlDBOperate;
using System.Data;
using System.Data.SqlClient;
using SOLLAZO_hj_Model;
 
namespace JalbeLio
{
    public class N25_Teachar_Basic
    {
        /// <summary>
        /// One helper per instance, built from the string key shown and used by every method.
        /// </summary>
        private SqlServer db = new SqlServer("connStr[SOLLAZO_School]");

        #region ==========================以下为自动生成的增删改查方法==========================      

        public int Add(SOLLAZO_hj_Model.N25_Teachar_Basic model)
        {
            List<SqlServerPara2> cmdList = new List<SqlServerPara2>();
            List<SqlParameter2> paramList = new List<SqlParameter2>();
            StringBuilder strSql = new StringBuilder();

            strSql.Append("insert into N25_Teachar_Basic(");
            // Six columns are inserted; TeaId is left for the database, and no date column is
            // stamped.
            strSql.Append("TeaName,Teapwd,TeaItemNO,TeaEmail,Tea_type,Tea_Dep)");
            strSql.Append("values(");
            strSql.Append("@TeaName,@Teapwd,@TeaItemNO,@TeaEmail,@Tea_type,@Tea_Dep);");


            paramList.Add(new SqlParameter2("@TeaName", model.TeaName, SqlDbType.NVarChar, "0"));
            paramList.Add(new SqlParameter2("@Teapwd", model.Teapwd, SqlDbType.NVarChar, "0"));
            paramList.Add(new SqlParameter2("@TeaItemNO", model.TeaItemNO, SqlDbType.NVarChar, "0"));
            paramList.Add(new SqlParameter2("@TeaEmail", model.TeaEmail, SqlDbType.NVarChar, "0"));
            // The int fields are passed as their ToString text and tagged SqlDbType.Int.
            paramList.Add(new SqlParameter2("@Tea_type", model.Tea_type.ToString(), SqlDbType.Int, "0"));
            paramList.Add(new SqlParameter2("@Tea_Dep", model.Tea_Dep.ToString(), SqlDbType.Int, "0"));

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

        public int Update(SOLLAZO_hj_Model.N25_Teachar_Basic model)
        {
            List<SqlServerPara2> cmdList = new List<SqlServerPara2>();
            List<SqlParameter2> paramList = new List<SqlParameter2>();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update N25_Teachar_Basic  set ");
            // Update writes all six columns from the model, so fields not meant to change must be
            // loaded first, for instance through GetModel.
            strSql.Append("TeaName=@TeaName,Teapwd=@Teapwd,TeaItemNO=@TeaItemNO,TeaEmail=@TeaEmail,Tea_type=@Tea_type,Tea_Dep=@Tea_Dep");
            strSql.Append(" where TeaId=@TeaId");


            // TeaId selects the row and is not itself changed.
            paramList.Add(new SqlParameter2("@TeaId", model.TeaId.ToString(), SqlDbType.Int, "0"));
            paramList.Add(new SqlParameter2("@TeaName", model.TeaName, SqlDbType.NVarChar, "0"));
            paramList.Add(new SqlParameter2("@Teapwd", model.Teapwd, SqlDbType.NVarChar, "0"));
            paramList.Add(new SqlParameter2("@TeaItemNO", model.TeaItemNO, SqlDbType.NVarChar, "0"));
            paramList.Add(new SqlParameter2("@TeaEmail", model.TeaEmail, SqlDbType.NVarChar, "0"));
            paramList.Add(new SqlParameter2("@Tea_type", model.Tea_type.ToString(), SqlDbType.Int, "0"));
            paramList.Add(new SqlParameter2("@Tea_Dep", model.Tea_Dep.ToString(), SqlDbType.Int, "0"));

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
            strSql.Append(" delete from N25_Teachar_Basic " + " ");
            strSql.Append("  where TeaId=@TeaId" + " ");

            List<SqlServerPara2> cmdList = new List<SqlServerPara2>();
            List<SqlParameter2> paramList = new List<SqlParameter2>();
            paramList.Add(new SqlParameter2("@TeaId", AgeId.ToString(), SqlDbType.Int, "0"));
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
                // Ids 2, 8 and 15 build "2,8,15,", cut below to "2,8,15" so the statement reads
                // "where TeaId in (2,8,15)"; an empty list makes Substring(0, -1) throw
                // ArgumentOutOfRangeException.
                ssid += dellid[i] + ",";
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from N25_Teachar_Basic ");
            strSql.Append(" where TeaId in (" + ssid.Substring(0, ssid.Length - 1) + ")");
            // This overload runs the plain SQL text with no parameter list.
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


        public SOLLAZO_hj_Model.N25_Teachar_Basic GetModel(int AgeId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  top 1 * from N25_Teachar_Basic ");
            // top 1 keeps a single row; when nothing matches, null is returned, not the blank
            // model created below.
            strSql.Append("  where TeaId=@TeaId ");

            List<SqlParameter2> paramList = new List<SqlParameter2>();
            paramList.Add(new SqlParameter2("@TeaId", AgeId.ToString(), SqlDbType.Int, "0"));

            SOLLAZO_hj_Model.N25_Teachar_Basic model = new SOLLAZO_hj_Model.N25_Teachar_Basic();
            DataTable ds = db.DataTable(new SqlServerPara2(strSql.ToString(), paramList));
            if (ds.Rows.Count > 0)
            {
                // DBNull reads as "", so an empty TeaId leaves the model's value unset.
                if (ds.Rows[0]["TeaId"].ToString() != "")
                {
                    model.TeaId = int.Parse(ds.Rows[0]["TeaId"].ToString());
                }
                // Text columns are copied as they are; a DBNull one becomes an empty string.
                model.TeaName = ds.Rows[0]["TeaName"].ToString();
                model.Teapwd = ds.Rows[0]["Teapwd"].ToString();
                model.TeaItemNO = ds.Rows[0]["TeaItemNO"].ToString();
                model.TeaEmail = ds.Rows[0]["TeaEmail"].ToString();
                // The integer columns are parsed without a guard, so an empty Tea_type or Tea_Dep
                // throws FormatException.
                model.Tea_type = int.Parse(ds.Rows[0]["Tea_type"].ToString());
                model.Tea_Dep = int.Parse(ds.Rows[0]["Tea_Dep"].ToString());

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
