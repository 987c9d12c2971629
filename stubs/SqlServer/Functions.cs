// Stand-in for Microsoft SQL Server, for this project's tests and local runs: T-SQL built-in functions as SQLite functions.
using System;
using System.Globalization;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    static class Functions
    {
        public static void Register(SqliteConnection c)
        {
            c.CreateFunction("tsql_len", (object s) => Null(s) ? null : (object)(long)Text(s).TrimEnd(' ').Length, true);
            // Text counts as two bytes per character whatever its type. SQL Server gives one byte
            // per character for single-byte varchar text, so DATALENGTH('abc') is 3 there and 6
            // here.
            c.CreateFunction("tsql_datalength", (object s) => Null(s) ? null : s is byte[] b ? (object)(long)b.Length : (long)Text(s).Length * 2, true);
            c.CreateFunction("tsql_charindex", (object[] a) =>
            {
                if (a.Length < 2 || Null(a[0]) || Null(a[1])) return null;
                string needle = Text(a[0]), hay = Text(a[1]);
                int start = a.Length > 2 && !Null(a[2]) ? (int)Math.Max(1, SqlType.ToLong(a[2])) : 1;
                if (start > hay.Length + 1) return 0L;
                return (object)(long)(hay.IndexOf(needle, start - 1, StringComparison.OrdinalIgnoreCase) + 1);
            }, true);
            c.CreateFunction("tsql_str", (object[] a) =>
            {
                if (a.Length == 0 || Null(a[0])) return null;
                int len = a.Length > 1 ? (int)SqlType.ToLong(a[1]) : 10, dec = a.Length > 2 ? (int)SqlType.ToLong(a[2]) : 0;
                string s = Math.Round(SqlType.ToDecimal(a[0]), dec, MidpointRounding.AwayFromZero).ToString("F" + dec, CultureInfo.InvariantCulture);
                return s.Length > len ? new string('*', len) : s.PadLeft(len);
            }, true);
            c.CreateFunction("tsql_year", (object d) => Null(d) ? null : (object)(long)Date(d).Year, true);
            c.CreateFunction("tsql_month", (object d) => Null(d) ? null : (object)(long)Date(d).Month, true);
            c.CreateFunction("tsql_dateadd", (object part, object n, object d) =>
            {
                if (Null(n) || Null(d)) return null;
                // Only day, dd and d pass here. SQL Server also accepts dateparts such as month,
                // year and hour, which throw error 155 in this stub.
                Day(part);
                return Dates.Format(Date(d).AddDays((int)Math.Truncate(SqlType.ToDouble(n))));
            }, true);
            c.CreateFunction("tsql_datediff", (object part, object a, object b) =>
            {
                if (Null(a) || Null(b)) return null;
                Day(part);
                return (object)(long)(Date(b).Date - Date(a).Date).TotalDays;
            }, true);
            c.CreateFunction("tsql_convert", (object type, object v) => Convert(Text(type), v), true);
        }

        static bool Null(object o) => o == null || o is DBNull;
        static string Text(object o) => SqlType.ToText(o);

        /// <summary>A datetime argument: datetime text, or a number of days since 1900-01-01 (as in datediff(day,0,x)).</summary>
        static DateTime Date(object o)
        {
            if (o is long || o is double) return new DateTime(1900, 1, 1).AddDays(SqlType.ToDouble(o));
            var d = Dates.Parse(Text(o));
            if (d == null) throw new SqlError(241, "Conversion failed when converting date and/or time from character string.");
            return d.Value;
        }

        /// <summary>The datepart of dateadd/datediff: the project's queries count in days only.</summary>
        static void Day(object part)
        {
            string p = Text(part).Trim().ToLowerInvariant();
            if (p != "day" && p != "dd" && p != "d") throw new SqlError(155, "'" + p + "' is not a datepart the stand-in handles.");
        }

        /// <summary>CAST(value AS type).</summary>
        static object Convert(string typeName, object v)
        {
            if (Null(v)) return null;
            var t = SqlType.Parse(typeName);
            if (t == null) return v;
            switch (t.Kind)
            {
                case SqlKind.DateTime: return Dates.Format(Date(v));
                case SqlKind.NVarChar: case SqlKind.VarChar:
                    {
                        string s;
                        if (v is double dbl && dbl == Math.Floor(dbl) && Math.Abs(dbl) < 1e15) s = ((long)dbl).ToString(CultureInfo.InvariantCulture);
                        else s = Text(v);
                        return t.Length > 0 && s.Length > t.Length ? s.Substring(0, t.Length) : s;
                    }
                case SqlKind.Int: case SqlKind.BigInt: case SqlKind.SmallInt: case SqlKind.TinyInt:
                    if (v is string si && !long.TryParse(si.Trim(), out _) && double.TryParse(si.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out _))
                        throw new SqlError(245, "Conversion failed when converting the varchar value '" + si + "' to data type int.");
                    return SqlType.ToLong(v);
                case SqlKind.Bit: return (bool)t.Convert(v) ? 1L : 0L;
                case SqlKind.Float: case SqlKind.Real: return SqlType.ToDouble(v);
                case SqlKind.Decimal: case SqlKind.Money: return (double)(decimal)t.Convert(v);
                default: return v;
            }
        }
    }
}
