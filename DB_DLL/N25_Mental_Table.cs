/*
 * Reads one N25_Mental_Table row by TabId through the SqlServer wrapper and copies its five
 * columns into a DB_Model.N25_Mental_Table, or gives null when no row matches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SqlDBOperate;

namespace DB_DLL
{
    public class N25_Mental_Table
    {
        private SqlServer db = new SqlServer("connStr[N25175_School]");

        public DB_Model.N25_Mental_Table GetModel(int TabId)
        {
            List<SqlParameter2> paramList = new List<SqlParameter2>();
            paramList.Add(new SqlParameter2("@TabId", TabId.ToString(), SqlDbType.Int, "0"));
            DataTable ds = db.DataTable(new SqlServerPara2("select top 1 * from N25_Mental_Table where TabId=@TabId", paramList));
            // An unknown TabId gives null, which callers must check before using the model.
            if (ds.Rows.Count == 0)
            {
                return null;
            }
            DB_Model.N25_Mental_Table model = new DB_Model.N25_Mental_Table();
            // A NULL in TabId or Tabcktime turns into an empty string through ToString, which
            // int.Parse rejects with a FormatException.
            model.TabId = int.Parse(ds.Rows[0]["TabId"].ToString());
            model.TabName = ds.Rows[0]["TabName"].ToString();
            model.Tabstatic = ds.Rows[0]["Tabstatic"].ToString();
            model.Tabzhidaoyu = ds.Rows[0]["Tabzhidaoyu"].ToString();
            model.Tabcktime = int.Parse(ds.Rows[0]["Tabcktime"].ToString());
            return model;
        }
    }
}
