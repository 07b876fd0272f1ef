/*
 * Runs SQL text against SQL Server through ADO.NET: ExecuteDataset fills and returns a whole
 * DataSet with the connection already closed, while ExecuteReader hands back an open reader that
 * owns its connection, so the caller must close or dispose it.
 */
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace SqlDBOperate
{
    public class SqlHelper
    {
        /// <summary>
        /// The school database's connection string from appSettings.
        /// </summary>
        public static string Getconnstr()
        {
            // Reads the same appSettings key that DB_DLL passes to SqlServer; a key missing from
            // the configuration gives null.
            return ConfigurationManager.AppSettings["connStr[N25175_School]"];
        }

        public static DataSet ExecuteDataset(string connectionString, CommandType commandType, string commandText)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            using (SqlDataAdapter da = new SqlDataAdapter(commandText, conn))
            {
                da.SelectCommand.CommandType = commandType;
                DataSet ds = new DataSet();
                // Fill opens the closed connection itself and closes it again afterwards, so no
                // Open call is needed here.
                da.Fill(ds);
                return ds;
            }
        }

        /// <summary>
        /// The reader closes its connection when it is closed.
        /// </summary>
        public static SqlDataReader ExecuteReader(string connectionString, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
        {
            SqlConnection conn = new SqlConnection(connectionString);
            SqlCommand cmd = new SqlCommand(commandText, conn);
            cmd.CommandType = commandType;
            cmd.Parameters.AddRange(commandParameters);
            conn.Open();
            return cmd.ExecuteReader(CommandBehavior.CloseConnection);
        }
    }
}
