/*
 * Static ADO.NET helpers that run a command and return a row count, a reader, a scalar, a DataSet
 * or a DataTable. Overloads without a connection string use ConnectionStringLocalTransaction, and
 * the SQL-only overloads run plain text with no parameters. Every method goes through
 * PrepareCommand, which opens the connection if needed and attaches the parameters. The
 * connection-string overloads close their connection when they finish, except ExecuteReader, which
 * hands the connection to the returned reader. After execution the parameters are cleared from the
 * command, so the same SqlParameter objects can be attached to another command. A separate keyed
 * cache stores parameter arrays and hands out clones of them.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace PRIRONOR.DBUtility
{
    /// <summary>
    /// 数据库操作类：每个方法打开一个连接，执行命令后关闭。
    /// The connection string is the "ConnectionString" entry of the site's connectionStrings.
    /// </summary>
    public abstract class SqlHelper
    {
        /// <summary>
        /// Read once when the type is first used. If the "ConnectionString" entry is missing, the
        /// first use of SqlHelper fails with a TypeInitializationException.
        /// </summary>
        public static readonly string ConnectionStringLocalTransaction = ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString;

        // Parameter arrays cached by key (see CacheParameters / GetCachedParameters)
        private static Hashtable parmCache = Hashtable.Synchronized(new Hashtable());

        public static int ExecuteNonQuery(string sql)
        {
            return ExecuteNonQuery(ConnectionStringLocalTransaction, CommandType.Text, sql);
        }

        public static int ExecuteNonQuery(CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            return ExecuteNonQuery(ConnectionStringLocalTransaction, cmdType, cmdText, commandParameters);
        }

        public static int ExecuteNonQuery(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                return ExecuteNonQuery(conn, cmdType, cmdText, commandParameters);
            }
        }

        /// <summary>
        /// PrepareCommand opens this connection if needed and leaves it open, so the caller who
        /// supplied it must also close it.
        /// </summary>
        public static int ExecuteNonQuery(SqlConnection connection, CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            SqlCommand cmd = new SqlCommand();
            PrepareCommand(cmd, connection, cmdType, cmdText, commandParameters);
            int val = cmd.ExecuteNonQuery();
            // Detaches the parameters so the caller can reuse them on another command. A
            // SqlParameter can belong to only one parameter collection at a time.
            cmd.Parameters.Clear();
            return val;
        }

        public static SqlDataReader ExecuteReader(string sql)
        {
            return ExecuteReader(ConnectionStringLocalTransaction, CommandType.Text, sql);
        }

        public static SqlDataReader ExecuteReader(CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            return ExecuteReader(ConnectionStringLocalTransaction, cmdType, cmdText, commandParameters);
        }

        /// <summary>
        /// 返回打开的 SqlDataReader；关闭它时连接随之关闭。
        /// </summary>
        public static SqlDataReader ExecuteReader(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            // The connection is not in a using block because the reader still needs it after this
            // method returns. CommandBehavior.CloseConnection closes it when the reader closes,
            // and the catch closes it if preparing or executing fails, then rethrows.
            SqlConnection conn = new SqlConnection(connectionString);
            try
            {
                SqlCommand cmd = new SqlCommand();
                PrepareCommand(cmd, conn, cmdType, cmdText, commandParameters);
                SqlDataReader rdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                cmd.Parameters.Clear();
                return rdr;
            }
            catch
            {
                conn.Close();
                throw;
            }
        }

        public static object ExecuteScalar(string sql)
        {
            return ExecuteScalar(ConnectionStringLocalTransaction, CommandType.Text, sql);
        }

        public static object ExecuteScalar(CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            return ExecuteScalar(ConnectionStringLocalTransaction, cmdType, cmdText, commandParameters);
        }

        public static object ExecuteScalar(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            // ExecuteScalar returns the first column of the first row, or null when there are no
            // rows. The using block closes the connection afterwards.
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                SqlCommand cmd = new SqlCommand();
                PrepareCommand(cmd, conn, cmdType, cmdText, commandParameters);
                object val = cmd.ExecuteScalar();
                cmd.Parameters.Clear();
                return val;
            }
        }

        public static DataSet ExecuteDataSet(string sql)
        {
            return ExecuteDataSet(ConnectionStringLocalTransaction, CommandType.Text, sql);
        }

        public static DataSet ExecuteDataSet(string connectionString, string sql)
        {
            return ExecuteDataSet(connectionString, CommandType.Text, sql);
        }

        public static DataSet ExecuteDataSet(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] commandParameters)
        {
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                SqlCommand cmd = new SqlCommand();
                PrepareCommand(cmd, conn, cmdType, cmdText, commandParameters);
                DataSet ds = new DataSet();
                // Because PrepareCommand already opened the connection, Fill leaves it open, and
                // the using block closes it. Every result set becomes its own table, in order.
                new SqlDataAdapter(cmd).Fill(ds);
                cmd.Parameters.Clear();
                return ds;
            }
        }

        public static DataTable ExecuteDataTable(string sql)
        {
            // Only the first table is returned, and any later result sets are dropped.
            return ExecuteDataSet(sql).Tables[0];
        }

        /// <summary>
        /// 备份数据库到指定文件，成功返回 "1"
        /// </summary>
        public static string BackUpDataBase(string fileName, string fullPath)
        {
            // The database name is taken from the Initial Catalog of the configured connection
            // string, and the file path is sent as a parameter. "1" is returned only if the backup
            // raised no exception; otherwise the exception propagates.
            string database = new SqlConnectionStringBuilder(ConnectionStringLocalTransaction).InitialCatalog;
            ExecuteNonQuery(ConnectionStringLocalTransaction, CommandType.Text, "BACKUP DATABASE [" + database + "] TO DISK = @path",
                new SqlParameter("@path", fullPath));
            return "1";
        }

        public static void CacheParameters(string cacheKey, params SqlParameter[] commandParameters)
        {
            // Storing under an existing key replaces the earlier array.
            parmCache[cacheKey] = commandParameters;
        }

        /// <summary>
        /// 取出缓存的参数数组的副本，没有时返回 null
        /// </summary>
        public static SqlParameter[] GetCachedParameters(string cacheKey)
        {
            // Each cached parameter is cloned, so callers can set values and attach the copies to
            // commands without touching the cached originals. An unknown key gives null.
            SqlParameter[] cachedParms = (SqlParameter[])parmCache[cacheKey];
            if (cachedParms == null)
                return null;
            SqlParameter[] clonedParms = new SqlParameter[cachedParms.Length];
            for (int i = 0; i < cachedParms.Length; i++)
                clonedParms[i] = (SqlParameter)((ICloneable)cachedParms[i]).Clone();
            return clonedParms;
        }

        private static void PrepareCommand(SqlCommand cmd, SqlConnection conn, CommandType cmdType, string cmdText, SqlParameter[] cmdParms)
        {
            // Opens the connection only if it is not already open, so an open connection passed in
            // by the caller is used as it is.
            if (conn.State != ConnectionState.Open)
                conn.Open();
            cmd.Connection = conn;
            cmd.CommandText = cmdText;
            cmd.CommandType = cmdType;
            // A null parameter array is allowed and gives a command with no parameters, which is
            // how the SQL-only overloads run.
            if (cmdParms != null)
            {
                foreach (SqlParameter parm in cmdParms)
                    cmd.Parameters.Add(parm);
            }
        }
    }
}
