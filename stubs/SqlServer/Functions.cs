// Stand-in for Microsoft SQL Server, for this project's tests and local runs: T-SQL built-in functions as SQLite functions.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    static class Functions
    {
        static readonly Random Rng = new Random();

        public static void Register(SqliteConnection c)
        {
            c.CreateFunction("tsql_len", (object s) => Null(s) ? null : (object)(long)Text(s).TrimEnd(' ').Length, true);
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
            c.CreateFunction("tsql_left", (object s, object n) => Null(s) || Null(n) ? null : Left(Text(s), (int)SqlType.ToLong(n)), true);
            c.CreateFunction("tsql_right", (object s, object n) =>
            {
                if (Null(s) || Null(n)) return null;
                string t = Text(s); int k = Math.Max(0, Math.Min(t.Length, (int)SqlType.ToLong(n)));
                return t.Substring(t.Length - k);
            }, true);
            c.CreateFunction("tsql_space", (object n) => Null(n) ? null : new string(' ', (int)Math.Max(0, SqlType.ToLong(n))), true);
            c.CreateFunction("tsql_replicate", (object s, object n) => Null(s) || Null(n) ? null : string.Concat(Enumerable.Repeat(Text(s), (int)Math.Max(0, SqlType.ToLong(n)))), true);
            c.CreateFunction("tsql_reverse", (object s) => Null(s) ? null : new string(Text(s).Reverse().ToArray()), true);
            c.CreateFunction("tsql_stuff", (object s, object st, object n, object r) =>
            {
                if (Null(s) || Null(st) || Null(n)) return null;
                string t = Text(s); int i = (int)SqlType.ToLong(st) - 1, k = (int)SqlType.ToLong(n);
                if (i < 0 || i > t.Length) return null;
                return t.Substring(0, i) + (Null(r) ? "" : Text(r)) + t.Substring(Math.Min(t.Length, i + k));
            }, true);
            c.CreateFunction("tsql_patindex", (object p, object s) =>
            {
                if (Null(p) || Null(s)) return null;
                string core = Regex.Escape(Text(p).Trim('%')).Replace("_", ".");
                var m = Regex.Match(Text(s), core, RegexOptions.IgnoreCase);
                return (object)(long)(m.Success ? m.Index + 1 : 0);
            }, true);
            c.CreateFunction("tsql_newid", () => Guid.NewGuid().ToString().ToUpperInvariant());
            c.CreateFunction("tsql_rand", (object[] a) => Rng.NextDouble());
            c.CreateFunction("tsql_ceiling", (object x) => Null(x) ? null : (object)Math.Ceiling(SqlType.ToDouble(x)), true);
            c.CreateFunction("tsql_floor", (object x) => Null(x) ? null : (object)Math.Floor(SqlType.ToDouble(x)), true);
            c.CreateFunction("tsql_power", (object x, object y) => Null(x) || Null(y) ? null : (object)Math.Pow(SqlType.ToDouble(x), SqlType.ToDouble(y)), true);
            c.CreateFunction("tsql_isnumeric", (object x) => Null(x) ? 0L : x is long || x is double ? 1L : double.TryParse(Text(x), NumberStyles.Float, CultureInfo.InvariantCulture, out _) ? 1L : 0L, true);
            c.CreateFunction("tsql_isdate", (object x) => Null(x) ? 0L : Dates.Parse(Text(x)) != null ? 1L : 0L, true);
            c.CreateFunction("tsql_year", (object d) => Null(d) ? null : (object)(long)Date(d).Year, true);
            c.CreateFunction("tsql_month", (object d) => Null(d) ? null : (object)(long)Date(d).Month, true);
            c.CreateFunction("tsql_day", (object d) => Null(d) ? null : (object)(long)Date(d).Day, true);
            c.CreateFunction("tsql_dateadd", (object part, object n, object d) =>
            {
                if (Null(n) || Null(d)) return null;
                return Dates.Format(Add(Text(part), SqlType.ToDouble(n), Date(d)));
            }, true);
            c.CreateFunction("tsql_datediff", (object part, object a, object b) =>
            {
                if (Null(a) || Null(b)) return null;
                return (object)Diff(Text(part), Date(a), Date(b));
            }, true);
            c.CreateFunction("tsql_datepart", (object part, object d) => Null(d) ? null : (object)Part(Text(part), Date(d)), true);
            c.CreateFunction("tsql_datename", (object part, object d) =>
            {
                if (Null(d)) return null;
                var dt = Date(d);
                switch (Unit(Text(part)))
                {
                    case "month": return CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(dt.Month);
                    case "weekday": return dt.DayOfWeek.ToString();
                    default: return Part(Text(part), dt).ToString(CultureInfo.InvariantCulture);
                }
            }, true);
            c.CreateFunction("tsql_convert", (object type, object v, object style) => Convert(Text(type), v, style), true);
        }

        static bool Null(object o) => o == null || o is DBNull;
        static string Text(object o) => SqlType.ToText(o);
        static string Left(string s, int n) => s.Substring(0, Math.Max(0, Math.Min(s.Length, n)));

        /// <summary>A datetime argument: datetime text, or a number of days since 1900-01-01 (as in datediff(day,0,x)).</summary>
        static DateTime Date(object o)
        {
            if (o is long || o is double) return new DateTime(1900, 1, 1).AddDays(SqlType.ToDouble(o));
            var d = Dates.Parse(Text(o));
            if (d == null) throw new SqlError(241, "Conversion failed when converting date and/or time from character string.");
            return d.Value;
        }

        static string Unit(string p)
        {
            switch (p.Trim().ToLowerInvariant())
            {
                case "yy": case "yyyy": case "year": return "year";
                case "qq": case "q": case "quarter": return "quarter";
                case "mm": case "m": case "month": return "month";
                case "dy": case "y": case "dayofyear": return "dayofyear";
                case "dd": case "d": case "day": return "day";
                case "wk": case "ww": case "week": return "week";
                case "dw": case "w": case "weekday": return "weekday";
                case "hh": case "hour": return "hour";
                case "mi": case "n": case "minute": return "minute";
                case "ss": case "s": case "second": return "second";
                case "ms": case "millisecond": return "millisecond";
                default: throw new SqlError(155, "'" + p + "' is not a recognized datepart option.");
            }
        }

        static DateTime Add(string part, double n, DateTime d)
        {
            int k = (int)Math.Truncate(n);
            switch (Unit(part))
            {
                case "year": return d.AddYears(k);
                case "quarter": return d.AddMonths(3 * k);
                case "month": return d.AddMonths(k);
                case "week": return d.AddDays(7 * k);
                case "hour": return d.AddHours(k);
                case "minute": return d.AddMinutes(k);
                case "second": return d.AddSeconds(k);
                case "millisecond": return d.AddMilliseconds(k);
                default: return d.AddDays(k);
            }
        }

        static long Diff(string part, DateTime a, DateTime b)
        {
            switch (Unit(part))
            {
                case "year": return b.Year - a.Year;
                case "quarter": return (b.Year - a.Year) * 4 + (b.Month - 1) / 3 - (a.Month - 1) / 3;
                case "month": return (b.Year - a.Year) * 12 + b.Month - a.Month;
                case "week": return (long)Math.Floor((b.Date.AddDays(-(int)b.DayOfWeek) - a.Date.AddDays(-(int)a.DayOfWeek)).TotalDays / 7);
                case "hour": return (long)Math.Floor((Trunc(b, TimeSpan.TicksPerHour) - Trunc(a, TimeSpan.TicksPerHour)).TotalHours);
                case "minute": return (long)Math.Floor((Trunc(b, TimeSpan.TicksPerMinute) - Trunc(a, TimeSpan.TicksPerMinute)).TotalMinutes);
                case "second": return (long)Math.Floor((Trunc(b, TimeSpan.TicksPerSecond) - Trunc(a, TimeSpan.TicksPerSecond)).TotalSeconds);
                case "millisecond": return (long)(b - a).TotalMilliseconds;
                default: return (long)(b.Date - a.Date).TotalDays;
            }
        }

        static DateTime Trunc(DateTime d, long unit) => new DateTime(d.Ticks - d.Ticks % unit);

        static long Part(string part, DateTime d)
        {
            switch (Unit(part))
            {
                case "year": return d.Year;
                case "quarter": return (d.Month - 1) / 3 + 1;
                case "month": return d.Month;
                case "dayofyear": return d.DayOfYear;
                case "week": return CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(d, CalendarWeekRule.FirstDay, DayOfWeek.Sunday);
                case "weekday": return (int)d.DayOfWeek + 1;
                case "hour": return d.Hour;
                case "minute": return d.Minute;
                case "second": return d.Second;
                case "millisecond": return d.Millisecond;
                default: return d.Day;
            }
        }

        /// <summary>CAST / CONVERT(type, value[, style]).</summary>
        static object Convert(string typeName, object v, object style)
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
                        if (!Null(style) && v is string ds && Dates.LooksLikeDate(ds))
                        {
                            var d = Date(v);
                            switch ((int)SqlType.ToLong(style))
                            {
                                case 120: case 20: s = d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); break;
                                case 121: case 21: s = Dates.Format(d); break;
                                case 23: s = d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture); break;
                                case 111: s = d.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture); break;
                                case 112: s = d.ToString("yyyyMMdd", CultureInfo.InvariantCulture); break;
                                case 102: s = d.ToString("yyyy.MM.dd", CultureInfo.InvariantCulture); break;
                                case 108: case 8: s = d.ToString("HH:mm:ss", CultureInfo.InvariantCulture); break;
                                case 101: s = d.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture); break;
                                case 110: s = d.ToString("MM-dd-yyyy", CultureInfo.InvariantCulture); break;
                                default: s = d.ToString("MMM d yyyy h:mmtt", CultureInfo.InvariantCulture); break;
                            }
                        }
                        else if (v is double dbl && dbl == Math.Floor(dbl) && Math.Abs(dbl) < 1e15) s = ((long)dbl).ToString(CultureInfo.InvariantCulture);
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
