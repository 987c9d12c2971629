/*
 * Reads one named column from the current row of an open SqlDataReader and swaps DBNull for a
 * fixed default: an empty string, 0 or DateTime.MinValue. Any other value goes through ToString,
 * Convert.ToInt32 or Convert.ToDateTime, and those calls throw if the value cannot convert.
 */
using System;
using System.Data.SqlClient;

namespace PRIRONOR.DBUtility
{
    /// <summary>
    /// 按列名从 SqlDataReader 读取值，空值(DBNull)返回默认值
    /// </summary>
    public class GetSafeData
    {
        public static string ValidateDataReader_S(SqlDataReader reader, string colName)
        {
            object value = reader[colName];
            return value == DBNull.Value ? "" : value.ToString();
        }

        public static int ValidateDataReader_N(SqlDataReader reader, string colName)
        {
            object value = reader[colName];
            return value == DBNull.Value ? 0 : Convert.ToInt32(value);
        }

        public static DateTime ValidateDataReader_T(SqlDataReader reader, string colName)
        {
            object value = reader[colName];
            return value == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(value);
        }
    }
}
