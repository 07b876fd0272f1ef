/*
 * Provides ADO.NET helpers for a SQL Server database (SqlServer) and an OLE DB source (Aceess);
 * each is built from a connection string read from appSettings by key. Callers put statement text
 * and parameters into small carrier objects (SqlServerPara, SqlServerPara2, AccessPara,
 * AccessPara2). The Para2 variants build each parameter from a name, a string value, a type and a
 * size string. Each public method opens the shared myConn, runs one command or a list of commands,
 * and closes it on its normal path; list overloads run every statement in one transaction that
 * commits only if each one succeeds. Exceptions raised while commands run are caught and written
 * through the error class to a daily text log under ~/ErrLog, then reported as false, 0 or a
 * possibly empty DataTable. Opening the connection and starting a transaction happen before each
 * try block, so failures there still reach the caller.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Configuration;
using System.IO;
using System.Web;

namespace SqlDBOperate
{
    //# 传递sql执行语句包
    public class SqlServerPara
    {
        public string sql = "";
        /// <summary>
        /// The executing methods loop over this array with no null check, so a statement without
        /// parameters needs an empty array: a null array throws inside the try and is logged as a
        /// failure.
        /// </summary>
        public SqlParameter[] para;
        public SqlServerPara() { }
        public SqlServerPara(string sql, SqlParameter[] para)
        {
            this.sql = sql;
            this.para = para;
        }
    }
    /// <summary>
    /// Same shape as SqlServerPara for the OLE DB side; OleDbCommand binds text-command parameters
    /// by position, not by name, so para must list values in the order their placeholders appear in
    /// sql.
    /// </summary>
    public class AccessPara
    {
        public string sql = "";
        public OleDbParameter[] para;
        public AccessPara() { }
        public AccessPara(string sql, OleDbParameter[] para)
        {
            this.sql = sql;
            this.para = para;
        }
    }
    //# 传递sql执行语句包(二)集合
    public class SqlServerPara2
    {
        public string sql = "";
        /// <summary>
        /// The executing methods add each entry's wrapped Para, so a null list or a null entry
        /// throws inside the try and is handled like any failed statement.
        /// </summary>
        public List<SqlParameter2> para;
        public SqlServerPara2() { }
        public SqlServerPara2(string sql, List<SqlParameter2> para)
        {
            this.sql = sql;
            this.para = para;
        }
    }
    //# 传递SqlParameter参数包
    public class SqlParameter2
    {
        /// <summary>
        /// Set by the constructor, so it is not null once the object exists.
        /// </summary>
        public SqlParameter Para = null;
        public SqlParameter2(string fieldName, string value, SqlDbType type, string size)
        {
            // Value is stored as the string given; the provider converts it to type when the
            // command runs, so a value that does not fit the type (for example "abc" with
            // SqlDbType.Int) fails at execution, not here.
            Para = new SqlParameter();
            Para.ParameterName = fieldName;
            Para.SqlDbType = type;
            // Size is only set when size is not "0" and utils.IsInt32 returns true for it: "50"
            // gives Size 50, while "0" or a rejected string leaves the provider's default size.
            if (size != "0")
            {
                if (utils.IsInt32(size))
                {
                    Para.Size = Convert.ToInt32(size);
                }
            }
            Para.Value = value;
        }
    }

    //# 传递sql执行语句包(二)
    public class AccessPara2
    {
        public string sql = "";
        /// <summary>
        /// Each AccParameter2 is added to the command in list order, which for OLE DB is also the
        /// binding order.
        /// </summary>
        public List<AccParameter2> para;
        public AccessPara2() { }
        public AccessPara2(string sql, List<AccParameter2> para)
        {
            this.sql = sql;
            this.para = para;
        }
    }
    public class AccParameter2
    {
        public OleDbParameter Para = null;
        /// <summary>
        /// Builds an OleDbParameter the same way SqlParameter2 builds a SqlParameter. fieldName
        /// becomes ParameterName, but binding still follows position.
        /// </summary>
        public AccParameter2(string fieldName, string value, OleDbType type, string size)
        {
            Para = new OleDbParameter();
            Para.ParameterName = fieldName;
            Para.OleDbType = type;
            // Same size rule as SqlParameter2: "0", or a string utils.IsInt32 rejects, leaves Size
            // unset.
            if (size != "0")
            {
                if (utils.IsInt32(size))
                {
                    Para.Size = Convert.ToInt32(size);
                }
            }
            Para.Value = value;
        }
    }


    /// <summary>
    /// One instance owns one SqlConnection. Every public method opens it on entry and closes it at
    /// the end of its normal path, so work is not spread across calls on an open connection.
    /// </summary>
    public class SqlServer
    {
        /// <summary>
        /// Shared by every method of the instance; Open and Close test its State, so a connection
        /// the caller opens outside these methods is closed again after the next call completes
        /// normally.
        /// </summary>
        public SqlConnection myConn;
        public SqlServer(string KeyName)
        {
            // KeyName must name an appSettings entry: a missing key yields null and ToString
            // throws NullReferenceException here. The connection is created closed, and no server
            // is contacted until a method runs.
            string strConn = ConfigurationManager.AppSettings[KeyName].ToString();
            myConn = new SqlConnection(strConn);
        }
        //# 打开连接
        private void Open()
        {
            // Opens only when the state is not Open, so a call on an already open connection does
            // not throw.
            if (myConn != null && myConn.State != ConnectionState.Open)
            {
                myConn.Open();
            }
        }
        //# 关闭连接
        private void Close()
        {
            // Closes only an open connection, so calling it twice, or after a failed open, does
            // nothing.
            if (myConn != null && myConn.State == ConnectionState.Open)
            {
                myConn.Close();
            }
        }
        //# 执行Sql语句，返回bool（成功？）、整个过程开启事务，若一个语句失败，则整个事务不成功
        public bool ExecuteSql(String[] sql)
        {
            // Open and BeginTransaction run outside the try, so a connection or transaction error
            // propagates to the caller instead of being logged.
            Open();
            SqlCommand myCmd = new SqlCommand();
            SqlTransaction outTra = myConn.BeginTransaction();
            myCmd.Connection = myConn;
            myCmd.Transaction = outTra;
            bool success = false;
            try
            {
                // Statements run in array order on one command inside the one transaction. An
                // exception from any of them skips Commit and goes to Rollback, undoing the
                // statements that already ran. An empty array commits an empty transaction and
                // returns true.
                for (int i = 0; i < sql.Length; i++)
                {
                    // A null element makes ToString throw, which is handled like a failed
                    // statement.
                    myCmd.CommandText = sql[i].ToString();
                    myCmd.ExecuteNonQuery();
                }
                outTra.Commit();
                success = true;
            }
            catch (Exception e)
            {
                // The earlier statements are rolled back before error writes the message to the
                // log.
                outTra.Rollback();
                myCmd.Dispose();
                // The object is created only for its constructor, which appends e.Message to the
                // daily log; the variable is not used afterwards.
                error err = new error(e.Message);
            }
            // Reached on both paths; success stays false whenever the catch ran.
            myCmd.Dispose();
            Close();
            return success;
        }
        //# 执行Sql语句，返回bool（成功？）、整个过程开启事务，若一个语句失败，则整个事务不成功
        public bool ExecuteSql(List<String> sql)
        {
            Open();
            SqlCommand myCmd = new SqlCommand();
            SqlTransaction outTra = myConn.BeginTransaction();
            myCmd.Connection = myConn;
            myCmd.Transaction = outTra;
            bool success = false;
            try
            {
                // Same transaction handling as the array overload. A null entry leaves CommandText
                // empty, and ExecuteNonQuery then throws, which rolls everything back.
                foreach (string s in sql)
                {
                    myCmd.CommandText = s;
                    myCmd.ExecuteNonQuery();
                }
                outTra.Commit();
                success = true;
            }
            catch (Exception e)
            {
                outTra.Rollback();
                myCmd.Dispose();
                error err = new error(e.Message);
            }
            myCmd.Dispose();
            Close();
            return success;
        }

        //# 执行Sql语句集合的第二种方法，返回bool（成功？）、整个过程开启事务，若一个语句失败，则整个事务不成功
        public bool ExecuteSql(List<SqlServerPara> src)
        {
            Open();
            SqlCommand myCmd = new SqlCommand();
            SqlTransaction outTra = myConn.BeginTransaction();
            myCmd.Connection = myConn;
            myCmd.Transaction = outTra;
            bool success = false;
            try
            {
                // For each statement, its parameters are added, the statement runs, and Clear
                // removes them. The next statement therefore starts with an empty collection: with
                // an UPDATE using @id followed by an INSERT using @id, each @id binds only to its
                // own statement.
                foreach (SqlServerPara sp in src)
                {
                    myCmd.CommandText = sp.sql;
                    foreach (SqlParameter para in sp.para)
                    {
                        myCmd.Parameters.Add(para);
                    }
                    myCmd.ExecuteNonQuery();
                    // Clear also releases these SqlParameter objects from this command's
                    // collection; a SqlParameter can belong to only one collection at a time.
                    myCmd.Parameters.Clear();
                }
                outTra.Commit();
                success = true;
            }
            catch (Exception e)
            {
                outTra.Rollback();
                myCmd.Dispose();
                error err = new error(e.Message);
            }
            myCmd.Dispose();
            Close();
            return success;
        }

        //# 执行Sql语句集合的第二种方法，返回bool（成功？）、整个过程开启事务，若一个语句失败，则整个事务不成功
        public bool ExecuteSql(List<SqlServerPara2> src)
        {
            Open();
            SqlCommand myCmd = new SqlCommand();
            SqlTransaction outTra = myConn.BeginTransaction();
            myCmd.Connection = myConn;
            myCmd.Transaction = outTra;
            bool success = false;
            try
            {
                // Same per-statement add, run and clear sequence as the SqlServerPara list
                // overload, using the SqlParameter wrapped by each SqlParameter2.
                foreach (SqlServerPara2 sp in src)
                {
                    myCmd.CommandText = sp.sql;
                    foreach (SqlParameter2 para in sp.para)
                    {
                        myCmd.Parameters.Add(para.Para);
                    }
                    myCmd.ExecuteNonQuery();
                    myCmd.Parameters.Clear();
                }
                outTra.Commit();
                success = true;
            }
            catch (Exception e)
            {
                outTra.Rollback();
                myCmd.Dispose();
                error err = new error(e.Message);
            }
            myCmd.Dispose();
            Close();
            return success;
        }
        //# 执行Sql语句，只有一条语句，返回bool（失败？）：成功返回false，如调用者所读
        public bool ExecuteSql(String sql)
        {
            // No transaction here, so the statement commits on its own as soon as it succeeds.
            // Unlike the other overloads, false means success: every caller reads it that way.
            Open();
            SqlCommand myCmd = new SqlCommand();
            myCmd.Connection = myConn;
            bool success = false;
            try
            {
                // Trace: a statement that runs sets success to true and the method returns false.
                // An exception, including a null sql failing at ToString, leaves success false and
                // the method returns true.
                myCmd.CommandText = sql.ToString();
                myCmd.ExecuteNonQuery();
                success = true;
            }
            catch (Exception e)
            {
                myCmd.Dispose();
                error err = new error(e.Message);
            }
            myCmd.Dispose();
            Close();
            return !success;
        }

        //# 执行Sql语句，只有一条语句，带参数，不返回数据
        public bool ExecuteSql(SqlServerPara src)
        {
            // Runs one parameterized statement without a transaction and, unlike the string
            // overload, returns true on success. SqlCommand binds parameters by name, so adding
            // them before CommandText is set makes no difference.
            Open();
            SqlCommand myCmd = new SqlCommand();
            myCmd.Connection = myConn;
            bool success = false;
            try
            {
                foreach (SqlParameter para in src.para)
                {
                    myCmd.Parameters.Add(para);
                }
                myCmd.CommandText = src.sql.ToString();
                myCmd.ExecuteNonQuery();
                success = true;
            }
            catch (Exception e)
            {
                myCmd.Dispose();
                error err = new error(e.Message);
            }
            myCmd.Dispose();
            Close();
            return success;
        }


        //# 执行Sql语句，只有一条语句，带参数，不返回数据
        public bool ExecuteSql(SqlServerPara2 src)
        {
            // Same as the SqlServerPara overload, taking the SqlParameter out of each
            // SqlParameter2.
            Open();
            SqlCommand myCmd = new SqlCommand();
            myCmd.Connection = myConn;
            bool success = false;
            try
            {
                foreach (SqlParameter2 para in src.para)
                {
                    myCmd.Parameters.Add(para.Para);
                }
                myCmd.CommandText = src.sql.ToString();
                myCmd.ExecuteNonQuery();
                success = true;
            }
            catch (Exception e)
            {
                myCmd.Dispose();
                error err = new error(e.Message);
            }
            myCmd.Dispose();
            Close();
            return success;
        }



        //# 执行Sql返回数据表
        public DataTable DataTable(string sql)
        {
            // Fill leaves an already open connection open, which is why Close is called explicitly
            // once Fill returns.
            Open();
            DataTable mydt = new DataTable();
            try
            {
                SqlDataAdapter SqlAdapter = new SqlDataAdapter(sql, myConn);
                SqlAdapter.Fill(mydt);
                SqlAdapter.Dispose();
                Close();
            }
            catch (Exception e)
            {
                // On an exception, mydt is returned after logging, with whatever rows Fill had
                // placed in it, often none.
                error err = new error(e.Message);
            }
            return mydt;
        }
        //# 执行Sql返回数据表2
        public DataTable DataTable(string table, string field, int pagesize, int page, string fldSort, int Sort, string strCondition, string ID, int Dist, ref int pageCount, ref int Counts)
        {
            // Runs the stored procedure proc_paged_2part_selectMax with nine input values and two
            // output values. The procedure's own logic decides which rows form the page and what
            // pageCount and Counts hold.
            Open();
            DataSet ds = new DataSet();
            DataTable mydt = new DataTable();
            try
            {
                SqlCommand myCmd = new SqlCommand();
                // Each string parameter has a declared Size (tblName and fldSort 200 characters,
                // fldName and strCondition 4000, ID 150); the provider truncates longer input
                // values to that size.
                myCmd.Parameters.Add("@tblName", SqlDbType.NVarChar, 200);
                myCmd.Parameters.Add("@fldName", SqlDbType.NVarChar, 4000);
                myCmd.Parameters.Add("@pageSize", SqlDbType.Int, 4);
                myCmd.Parameters.Add("@page", SqlDbType.Int, 4);
                myCmd.Parameters.Add("@fldSort", SqlDbType.NVarChar, 200);
                myCmd.Parameters.Add("@Sort", SqlDbType.Int, 4);
                myCmd.Parameters.Add("@strCondition", SqlDbType.NVarChar, 4000);
                myCmd.Parameters.Add("@ID", SqlDbType.NVarChar, 150);
                myCmd.Parameters.Add("@Dist", SqlDbType.Int, 4);
                myCmd.Parameters["@tblName"].Value = table;
                myCmd.Parameters["@fldName"].Value = field;
                myCmd.Parameters["@pageSize"].Value = pagesize;
                myCmd.Parameters["@page"].Value = page;
                myCmd.Parameters["@fldSort"].Value = fldSort;
                myCmd.Parameters["@Sort"].Value = Sort;
                myCmd.Parameters["@strCondition"].Value = strCondition;
                myCmd.Parameters["@ID"].Value = ID;
                myCmd.Parameters["@Dist"].Value = Dist;
                myCmd.Parameters.Add("@pageCount", SqlDbType.Int, 4);
                // Output parameters get their values only after the procedure's result set has
                // been read and its reader closed.
                myCmd.Parameters["@pageCount"].Direction = ParameterDirection.Output;
                myCmd.Parameters.Add("@Counts", SqlDbType.Int, 4);
                myCmd.Parameters["@Counts"].Direction = ParameterDirection.Output;
                SqlDataAdapter myda = new SqlDataAdapter();
                myda.SelectCommand = myCmd;
                myda.SelectCommand.Connection = myConn;
                myda.SelectCommand.CommandText = "proc_paged_2part_selectMax";
                myda.SelectCommand.CommandType = CommandType.StoredProcedure;
                // Fill reads the result set and closes its reader before returning, so the output
                // values can be read after it.
                myda.Fill(ds);
                myda.Dispose();
                Close();
                // Only the first result set is kept. If the procedure returns none, Tables[0]
                // throws, the error is logged, and an empty table comes back with pageCount and
                // Counts unchanged.
                mydt = ds.Tables[0];
                // If an output value comes back as DBNull, Convert.ToInt32 throws
                // InvalidCastException. mydt already holds the rows at that point, so the caller
                // gets the page but pageCount (and Counts) keep the caller's previous values.
                pageCount = Convert.ToInt32(myCmd.Parameters["@pageCount"].Value);
                Counts = Convert.ToInt32(myCmd.Parameters["@Counts"].Value);
            }
            catch (Exception e)
            {
                error err = new error(e.Message);
            }
            return mydt;
        }


        //# 执行Sql返回数据表，带参数(一)
        public DataTable DataTable(SqlServerPara src)
        {
            Open();
            DataTable mydt = new DataTable();
            try
            {
                // The command gets the connection itself because the adapter is created with its
                // parameterless constructor and takes its connection from SelectCommand.
                SqlCommand myCmd = new SqlCommand();
                myCmd.Connection = myConn;
                myCmd.CommandText = src.sql;
                foreach (SqlParameter para in src.para)
                {
                    myCmd.Parameters.Add(para);
                }

                SqlDataAdapter myda = new SqlDataAdapter();
                myda.SelectCommand = myCmd;
                myda.Fill(mydt);
                myda.Dispose();
                Close();
            }
            catch (Exception e)
            {
                error err = new error(e.Message);
            }
            return mydt;
        }


        //# 执行Sql返回数据表，带参数(二)
        public DataTable DataTable(SqlServerPara2 src)
        {
            Open();
            DataTable mydt = new DataTable();
            try
            {
                // Same as the SqlServerPara overload, taking the SqlParameter out of each
                // SqlParameter2.
                SqlCommand myCmd = new SqlCommand();
                myCmd.Connection = myConn;
                myCmd.CommandText = src.sql;
                foreach (SqlParameter2 para in src.para)
                {
                    myCmd.Parameters.Add(para.Para);
                }

                SqlDataAdapter myda = new SqlDataAdapter();
                myda.SelectCommand = myCmd;
                myda.Fill(mydt);
                myda.Dispose();
                Close();
            }
            catch (Exception e)
            {
                error err = new error(e.Message);
            }
            return mydt;
        }


        #region 常用查询
        //# 执行Sql语句，返回int
        public int Scalar(string strSQL)
        {
            Open();
            SqlCommand Command = new SqlCommand();
            Command.Connection = myConn;
            Command.CommandText = strSQL;
            int outinf = 0;
            try
            {
                // ExecuteScalar returns the first column of the first row: no row gives null and
                // an SQL NULL gives DBNull, and both leave 0.
                object Ret = Command.ExecuteScalar();
                if (Ret != null && Ret != DBNull.Value)
                {
                    // The unbox succeeds only for an SQL int column, such as a COUNT(*) result; a
                    // bigint, decimal or string value throws InvalidCastException, which is logged
                    // and turned into 0. A result of 0 therefore does not separate a real zero
                    // from no row, NULL or failure.
                    outinf = (int)Ret;
                }
            }
            catch (Exception e)
            {
                error err = new error(e.Message);
                outinf = 0;
            }

            Close();
            return outinf;
        }
        //# 执行Sql语句，返回int，带参数
        public int Scalar(SqlServerPara src)
        {
            Open();
            SqlCommand Command = new SqlCommand();
            Command.Connection = myConn;
            Command.CommandText = src.sql;
            int outinf = 0;
            try
            {
                // Parameters are added inside the try, so a null para array is logged and returns
                // 0 rather than throwing to the caller.
                foreach (SqlParameter para in src.para)
                {
                    Command.Parameters.Add(para);
                }
                object Ret = Command.ExecuteScalar();
                if (Ret != null && Ret != DBNull.Value)
                {
                    outinf = (int)Ret;
                }
            }
            catch (Exception e)
            {
                error err = new error(e.Message);
                outinf = 0;
            }

            Close();
            return outinf;
        }
        //# 执行Sql语句，返回int，带参数
        public int Scalar(SqlServerPara2 src)
        {
            Open();
            SqlCommand Command = new SqlCommand();
            Command.Connection = myConn;
            Command.CommandText = src.sql;
            int outinf = 0;
            try
            {
                // Same scalar rules as Scalar(string), including the int-only unbox, with the
                // SqlParameter taken out of each SqlParameter2.
                foreach (SqlParameter2 para in src.para)
                {
                    Command.Parameters.Add(para.Para);
                }
                object Ret = Command.ExecuteScalar();
                if (Ret != null && Ret != DBNull.Value)
                {
                    outinf = (int)Ret;
                }
            }
            catch (Exception e)
            {
                error err = new error(e.Message);
                outinf = 0;
            }

            Close();
            return outinf;
        }
        #endregion
    }

    /// <summary>
    /// Follows the SqlServer open, run and close pattern over an OleDbConnection, with the same
    /// appSettings lookup in the constructor.
    /// </summary>
    public class Aceess
    {
        public OleDbConnection myConn;
        public Aceess(string KeyName)
        {
            // A missing key gives null here and ToString throws NullReferenceException, as in
            // SqlServer.
            string strConn = ConfigurationManager.AppSettings[KeyName].ToString();
            myConn = new OleDbConnection(strConn);
        }
        //# 打开连接
        private void Open()
        {
            if (myConn != null && myConn.State != ConnectionState.Open)
            {
                myConn.Open();
            }
        }
        //# 关闭连接
        private void Close()
        {
            if (myConn != null && myConn.State == ConnectionState.Open)
            {
                myConn.Close();
            }
        }
        //# 执行Sql语句，返回bool（成功？）、整个过程开启事务，若一个语句失败，则整个事务不成功
        public bool ExecuteSql(String[] sql)
        {
            // Open and BeginTransaction sit outside the try, so their failures reach the caller.
            // Statements then run in order inside one transaction that commits only when all
            // succeed.
            Open();
            OleDbCommand myCmd = new OleDbCommand();
            OleDbTransaction outTra = myConn.BeginTransaction();
            myCmd.Connection = myConn;
            myCmd.Transaction = outTra;
            bool success = false;
            try
            {
                for (int i = 0; i < sql.Length; i++)
                {
                    myCmd.CommandText = sql[i].ToString();
                    myCmd.ExecuteNonQuery();
                }
                outTra.Commit();
                success = true;
            }
            catch (Exception e)
            {
                outTra.Rollback();
                myCmd.Dispose();
                error err = new error(e.Message);
            }
            myCmd.Dispose();
            Close();
            return success;
        }

        //# 执行Sql语句，返回bool（成功？）、整个过程开启事务，若一个语句失败，则整个事务不成功
        public bool ExecuteSql(List<String> sql)
        {
            Open();
            OleDbCommand myCmd = new OleDbCommand();
            OleDbTransaction outTra = myConn.BeginTransaction();
            myCmd.Connection = myConn;
            myCmd.Transaction = outTra;
            bool success = false;
            try
            {
                // Same all-or-nothing behaviour as the array overload.
                foreach (string s in sql)
                {
                    myCmd.CommandText = s;
                    myCmd.ExecuteNonQuery();
                }
                outTra.Commit();
                success = true;
            }
            catch (Exception e)
            {
                outTra.Rollback();
                myCmd.Dispose();
                error err = new error(e.Message);
            }
            myCmd.Dispose();
            Close();
            return success;
        }
        //# 执行Sql语句集合的第二种方法，返回bool（成功？）、整个过程开启事务，若一个语句失败，则整个事务不成功
        public bool ExecuteSql(List<AccessPara> src)
        {
            Open();
            OleDbCommand myCmd = new OleDbCommand();
            OleDbTransaction outTra = myConn.BeginTransaction();
            myCmd.Connection = myConn;
            myCmd.Transaction = outTra;
            bool success = false;
            try
            {
                foreach (AccessPara sp in src)
                {
                    myCmd.CommandText = sp.sql;
                    // OLE DB binds these parameters by position, so each AccessPara's array order
                    // must match its placeholders; Clear empties the collection before the next
                    // statement.
                    foreach (OleDbParameter para in sp.para)
                    {
                        myCmd.Parameters.Add(para);
                    }
                    myCmd.ExecuteNonQuery();
                    myCmd.Parameters.Clear();
                }
                outTra.Commit();
                success = true;
            }
            catch (Exception e)
            {
                outTra.Rollback();
                myCmd.Dispose();
                error err = new error(e.Message);
            }
            myCmd.Dispose();
            Close();
            return success;
        }
        //# 执行Sql语句，只有一条语句
        public bool ExecuteSql(String sql)
        {
            // Unlike SqlServer.ExecuteSql(string), this overload returns true when the statement
            // succeeds and false when it throws.
            Open();
            OleDbCommand myCmd = new OleDbCommand();
            myCmd.Connection = myConn;
            bool success = false;
            try
            {
                myCmd.CommandText = sql.ToString();
                myCmd.ExecuteNonQuery();
                success = true;
            }
            catch (Exception e)
            {
                myCmd.Dispose();
                error err = new error(e.Message);
            }
            myCmd.Dispose();
            Close();
            return success;
        }
        //# 执行Sql语句，只有一条语句，带参数，不返回数据
        public bool ExecuteSql(AccessPara src)
        {
            // No transaction: the single parameterized statement takes effect as soon as it
            // succeeds, and the method returns true in that case.
            Open();
            OleDbCommand myCmd = new OleDbCommand();
            myCmd.Connection = myConn;
            bool success = false;
            try
            {
                foreach (OleDbParameter para in src.para)
                {
                    myCmd.Parameters.Add(para);
                }
                myCmd.CommandText = src.sql.ToString();
                myCmd.ExecuteNonQuery();
                success = true;
            }
            catch (Exception e)
            {
                myCmd.Dispose();
                error err = new error(e.Message);
            }
            myCmd.Dispose();
            Close();
            return success;
        }
        //# 执行Sql返回数据表
        public DataTable DataTable(string sql)
        {
            Open();
            DataTable mydt = new DataTable();
            try
            {
                // As in SqlServer.DataTable(string), Fill leaves the already open connection open,
                // so Close is called explicitly; on an exception, the logged table is returned
                // with whatever rows it holds.
                OleDbDataAdapter myda = new OleDbDataAdapter(sql, myConn);
                myda.Fill(mydt);
                myda.Dispose();
                Close();
            }
            catch (Exception e)
            {
                error err = new error(e.Message);
            }
            return mydt;
        }

        #region 常用查询
        //# 执行Sql语句，返回int
        public int Scalar(string strSQL)
        {
            Open();
            OleDbCommand Command = new OleDbCommand();
            Command.Connection = myConn;
            Command.CommandText = strSQL;
            int outinf = 0;
            try
            {
                // Same null and DBNull handling as SqlServer.Scalar; the (int) unbox works only
                // when the provider returns an Int32 value, and any other type is logged and gives
                // 0.
                object Ret = Command.ExecuteScalar();
                if (Ret != null && Ret != DBNull.Value)
                {
                    outinf = (int)Ret;
                }
            }
            catch (Exception e)
            {
                error err = new error(e.Message);
                outinf = 0;
            }
            Close();
            return outinf;
        }
        //# 执行Sql语句，返回int，带参数
        public int Scalar(AccessPara src)
        {
            Open();
            OleDbCommand Command = new OleDbCommand();
            Command.Connection = myConn;
            Command.CommandText = src.sql;
            int outinf = 0;
            try
            {
                // Parameters bind by position here, so array order must follow the placeholders in
                // sql.
                foreach (OleDbParameter para in src.para)
                {
                    Command.Parameters.Add(para);
                }
                object Ret = Command.ExecuteScalar();
                if (Ret != null && Ret != DBNull.Value)
                {
                    outinf = (int)Ret;
                }
            }
            catch (Exception e)
            {
                error err = new error(e.Message);
                outinf = 0;
            }

            Close();
            return outinf;
        }
        #endregion

        public DataTable DataTable(AccessPara src)
        {
            Open();
            DataTable mydt = new DataTable();
            try
            {
                OleDbCommand myCmd = new OleDbCommand();
                myCmd.Connection = myConn;
                myCmd.CommandText = src.sql;

                foreach (OleDbParameter para in src.para)
                {
                    myCmd.Parameters.Add(para);
                }

                // This adapter constructor makes myCmd the SelectCommand, so the fill uses myCmd's
                // connection and parameters.
                OleDbDataAdapter myda = new OleDbDataAdapter(myCmd);
                myda.Fill(mydt);
                myda.Dispose();
                Close();
            }
            catch (Exception e)
            {
                error err = new error(e.Message);
            }
            return mydt;
        }


        //# 执行Sql语句，返回int，带参数
        public int Scalar(AccessPara2 src)
        {
            Open();
            OleDbCommand Command = new OleDbCommand();
            Command.Connection = myConn;
            Command.CommandText = src.sql;
            int outinf = 0;
            try
            {
                // Same scalar rules as Scalar(AccessPara), with the OleDbParameter taken out of
                // each AccParameter2 in list order.
                foreach (AccParameter2 para in src.para)
                {
                    Command.Parameters.Add(para.Para);
                }
                object Ret = Command.ExecuteScalar();
                if (Ret != null && Ret != DBNull.Value)
                {
                    outinf = (int)Ret;
                }
            }
            catch (Exception e)
            {
                error err = new error(e.Message);
                outinf = 0;
            }

            Close();
            return outinf;
        }

        //# 执行Sql返回数据表，带参数(二)
        public DataTable DataTable(AccessPara2 src)
        {
            Open();
            DataTable mydt = new DataTable();
            try
            {
                OleDbCommand myCmd = new OleDbCommand();
                myCmd.Connection = myConn;
                myCmd.CommandText = src.sql;
                // Added in list order, which is the order OLE DB binds them in.
                foreach (AccParameter2 para in src.para)
                {
                    myCmd.Parameters.Add(para.Para);
                }

                OleDbDataAdapter myda = new OleDbDataAdapter();
                myda.SelectCommand = myCmd;
                myda.Fill(mydt);
                myda.Dispose();
                Close();
            }
            catch (Exception e)
            {
                error err = new error(e.Message);
            }
            return mydt;
        }


        /// <summary>
        /// Same transaction pattern as the List&lt;AccessPara&gt; overload: statements run in
        /// order, and each one's parameters are cleared after it runs.
        /// </summary>
        public bool ExecuteSql(List<AccessPara2> src)
        {
            Open();
            OleDbCommand myCmd = new OleDbCommand();
            OleDbTransaction outTra = myConn.BeginTransaction();
            myCmd.Connection = myConn;
            myCmd.Transaction = outTra;
            bool success = false;
            try
            {
                foreach (AccessPara2 sp in src)
                {
                    myCmd.CommandText = sp.sql;
                    foreach (AccParameter2 para in sp.para)
                    {
                        myCmd.Parameters.Add(para.Para);
                    }
                    myCmd.ExecuteNonQuery();
                    myCmd.Parameters.Clear();
                }
                outTra.Commit();
                success = true;
            }
            catch (Exception e)
            {
                outTra.Rollback();
                myCmd.Dispose();
                error err = new error(e.Message);
            }
            myCmd.Dispose();
            Close();
            return success;
        }
        //# 执行Sql语句，只有一条语句，带参数，不返回数据
        public bool ExecuteSql(AccessPara2 src)
        {
            // Runs one positional-parameter statement without a transaction and returns true on
            // success.
            Open();
            OleDbCommand myCmd = new OleDbCommand();
            myCmd.Connection = myConn;
            bool success = false;
            try
            {
                foreach (AccParameter2 para in src.para)
                {
                    myCmd.Parameters.Add(para.Para);
                }
                myCmd.CommandText = src.sql.ToString();
                myCmd.ExecuteNonQuery();
                success = true;
            }
            catch (Exception e)
            {
                myCmd.Dispose();
                error err = new error(e.Message);
            }
            myCmd.Dispose();
            Close();
            return success;
        }
    }



    //# 错误记录
    public class error
    {
        //# 错误记录构造函数
        public error(string ex)
        {
            // Needs a current HTTP request: MapPath goes through HttpContext.Current, which is
            // null outside a request. This constructor would then throw NullReferenceException out
            // of the caller's catch block.
            if (!Directory.Exists(HttpContext.Current.Server.MapPath("~/ErrLog")))
            {
                Directory.CreateDirectory(HttpContext.Current.Server.MapPath("~/ErrLog"));
            }
            // One file per local calendar day: the name is the yyyy-MM-dd date followed by
            // Log.txt, so every message from one day goes into the same file.
            string StrDate = DateTime.Now.ToString("yyyy-MM-dd");
            string StrUrl = HttpContext.Current.Server.MapPath("~/ErrLog/" + StrDate + "Log.txt");
            // Append mode adds to an existing file or creates a new one. Encoding.Default is the
            // system's ANSI code page on .NET Framework, so characters outside that code page are
            // replaced.
            StreamWriter sw = new StreamWriter(StrUrl, true, System.Text.Encoding.Default);
            // Environment.NewLine sequences become spaces, so a multi-line exception message takes
            // up one line in the log.
            sw.WriteLine(ex.Replace(Environment.NewLine, " "));
            // Dispose flushes the buffered text to the file and releases the file handle.
            sw.Dispose();
            sw.Close();
        }
    }
}
