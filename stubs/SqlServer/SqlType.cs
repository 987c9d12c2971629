// Stand-in for Microsoft SQL Server, for this project's tests and local runs: SQL Server data types and value conversions.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    enum SqlKind { Int, TinyInt, SmallInt, BigInt, Bit, Float, Real, DateTime, Decimal, Money, NVarChar, VarChar, Binary, Guid }

    class SqlType
    {
        public SqlKind Kind;
        public int Length = -1;          // characters for strings (-1 = max)
        public byte Precision = 18, Scale = 0;

        public SqlType(SqlKind k) { Kind = k; }
        public static readonly SqlType Int = new SqlType(SqlKind.Int), BigInt = new SqlType(SqlKind.BigInt), Bit = new SqlType(SqlKind.Bit),
            Float = new SqlType(SqlKind.Float), DateTime = new SqlType(SqlKind.DateTime), NVarChar = new SqlType(SqlKind.NVarChar),
            VarChar = new SqlType(SqlKind.VarChar), Identity = new SqlType(SqlKind.Decimal) { Precision = 38, Scale = 0 };

        public bool IsString => Kind == SqlKind.NVarChar || Kind == SqlKind.VarChar;
        public bool IsNumeric => Kind <= SqlKind.Money && Kind != SqlKind.DateTime;
        public override string ToString() => Kind + (IsString ? "(" + Length + ")" : "");

        /// <summary>Parses a T-SQL (or SQLite declared) type name such as "nvarchar(50)", "[int]", "decimal(18,2)".</summary>
        public static SqlType Parse(string name)
        {
            if (string.IsNullOrWhiteSpace(name)) return null;
            string s = name.Trim().Replace("[", "").Replace("]", "").ToLowerInvariant();
            var m = Regex.Match(s, @"^([a-z_ ]+?)\s*(\(\s*(\w+)\s*(,\s*(\d+)\s*)?\))?$");
            if (!m.Success) return null;
            string b = m.Groups[1].Value.Trim();
            string a1 = m.Groups[3].Value, a2 = m.Groups[5].Value;
            int len = a1 == "" || a1 == "max" ? -1 : int.Parse(a1);
            switch (b)
            {
                case "int": case "integer": return new SqlType(SqlKind.Int);
                case "tinyint": return new SqlType(SqlKind.TinyInt);
                case "smallint": return new SqlType(SqlKind.SmallInt);
                case "bigint": return new SqlType(SqlKind.BigInt);
                case "bit": case "boolean": return new SqlType(SqlKind.Bit);
                case "float": case "double": return new SqlType(SqlKind.Float);
                case "real": return new SqlType(SqlKind.Real);
                // date, smalldatetime and datetime2 all become this one datetime kind, so their
                // own ranges and precisions are not kept; timestamp also maps to a date here,
                // whereas in SQL Server it is a binary(8) row version.
                case "datetime": case "smalldatetime": case "date": case "datetime2": case "timestamp": return new SqlType(SqlKind.DateTime);
                case "decimal": case "numeric":
                    return new SqlType(SqlKind.Decimal) { Precision = (byte)(a1 == "" ? 18 : len), Scale = (byte)(a2 == "" ? 0 : int.Parse(a2)) };
                case "money": case "smallmoney": return new SqlType(SqlKind.Money) { Precision = 19, Scale = 4 };
                // nchar here, and char below, become variable-length types, so values are not
                // padded with spaces to the declared length, as SQL Server pads fixed-length
                // strings.
                case "nvarchar": case "nchar": case "ntext": case "xml": case "sysname": case "national varchar": case "national char":
                    return new SqlType(SqlKind.NVarChar) { Length = b == "ntext" ? -1 : (a1 == "" ? (b == "sysname" ? 128 : 1) : len) };
                case "varchar": case "char": case "text": case "character": case "clob":
                    return new SqlType(SqlKind.VarChar) { Length = b == "text" ? -1 : (a1 == "" ? 1 : len) };
                case "varbinary": case "binary": case "image": case "blob": return new SqlType(SqlKind.Binary) { Length = len };
                case "uniqueidentifier": return new SqlType(SqlKind.Guid);
                default: return null;
            }
        }

        /// <summary>Converts a value (from SQLite or a variable) to the CLR value of this type; null/DBNull → null.</summary>
        public object Convert(object v)
        {
            if (v == null || v is DBNull) return null;
            try
            {
                switch (Kind)
                {
                    case SqlKind.Int: return (int)ToLong(v);
                    case SqlKind.TinyInt: return (byte)ToLong(v);
                    case SqlKind.SmallInt: return (short)ToLong(v);
                    case SqlKind.BigInt: return ToLong(v);
                    case SqlKind.Bit:
                        if (v is string bs)
                        {
                            bs = bs.Trim();
                            if (bs.Equals("true", StringComparison.OrdinalIgnoreCase)) return true;
                            if (bs.Equals("false", StringComparison.OrdinalIgnoreCase)) return false;
                        }
                        return ToDecimal(v) != 0;
                    case SqlKind.Float: return ToDouble(v);
                    case SqlKind.Real: return (float)ToDouble(v);
                    case SqlKind.DateTime:
                        if (v is DateTime dt) return dt;
                        if (v is string ds)
                        {
                            if (ds.Trim().Length == 0) return new DateTime(1900, 1, 1);   // as SQL Server converts ''
                            var p = Dates.Parse(ds); if (p != null) return p.Value;
                        }
                        if (v is long || v is int || v is double) return new DateTime(1900, 1, 1).AddDays(ToDouble(v));
                        throw new FormatException();
                    case SqlKind.Decimal: case SqlKind.Money:
                        // Only the scale is applied: a value with more integer digits than
                        // Precision allows is returned as is, whereas SQL Server raises an
                        // arithmetic overflow error.
                        return Math.Round(ToDecimal(v), Scale, MidpointRounding.AwayFromZero);
                    // Length is not applied, so a string longer than the declared size is neither
                    // cut nor rejected here, unlike SQL Server.
                    case SqlKind.NVarChar: case SqlKind.VarChar: return ToText(v);
                    case SqlKind.Binary: return v is byte[] ? v : System.Text.Encoding.UTF8.GetBytes(ToText(v));
                    case SqlKind.Guid: return v is Guid ? v : Guid.Parse(ToText(v));
                }
            }
            catch (Exception e) when (!(e is SqlError))
            {
                throw new SqlError(245, "Conversion failed when converting the value '" + ToText(v) + "' to data type " + Kind.ToString().ToLowerInvariant() + ".");
            }
            return v;
        }

        public static long ToLong(object v)
        {
            switch (v)
            {
                case long l: return l;
                case int i: return i;
                case bool b: return b ? 1 : 0;
                case double d: return (long)Math.Truncate(d);
                case decimal m: return (long)Math.Truncate(m);
                case string s:
                    s = s.Trim();
                    if (long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out long r)) return r;
                    if (s.Length == 0) return 0;
                    throw new FormatException();
                default: return System.Convert.ToInt64(v, CultureInfo.InvariantCulture);
            }
        }

        public static double ToDouble(object v)
        {
            switch (v)
            {
                case bool b: return b ? 1 : 0;
                case string s:
                    s = s.Trim();
                    if (s.Length == 0) return 0;
                    return double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
                case DateTime dt: return (dt - new DateTime(1900, 1, 1)).TotalDays;
                default: return System.Convert.ToDouble(v, CultureInfo.InvariantCulture);
            }
        }

        public static decimal ToDecimal(object v)
        {
            switch (v)
            {
                case bool b: return b ? 1 : 0;
                case string s:
                    s = s.Trim();
                    if (s.Length == 0) return 0;
                    return decimal.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
                case double d: return (decimal)d;
                default: return System.Convert.ToDecimal(v, CultureInfo.InvariantCulture);
            }
        }

        public static string ToText(object v)
        {
            switch (v)
            {
                case null: return null;
                case string s: return s;
                case DateTime dt: return Dates.Format(dt);
                case bool b: return b ? "1" : "0";
                case double d: return d.ToString("R", CultureInfo.InvariantCulture);
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                default: return v.ToString();
            }
        }

        /// <summary>The value as SQLite should store/bind it.</summary>
        public static object ToSqlite(object v)
        {
            switch (v)
            {
                case null: return null;
                case DBNull _: return null;
                case bool b: return b ? 1L : 0L;
                case DateTime dt: return Dates.Format(dt);
                // Decimals are stored as SQLite doubles, so values with more significant digits
                // than a double holds come back rounded, unlike SQL Server's exact decimal
                // storage.
                case decimal m: return (double)m;
                case int i: return (long)i;
                case short s: return (long)s;
                case byte by: return (long)by;
                case float f: return (double)f;
                case Guid g: return g.ToString();
                default: return v;
            }
        }

        /// <summary>Type of a CLR value, when nothing better is known.</summary>
        public static SqlType OfValue(object v)
        {
            switch (v)
            {
                case int _: return Int;
                case long l: return l >= int.MinValue && l <= int.MaxValue ? Int : BigInt;
                case bool _: return Bit;
                case double _: return Float;
                case decimal _: return new SqlType(SqlKind.Decimal) { Precision = 38, Scale = 10 };
                case DateTime _: return DateTime;
                case byte[] _: return new SqlType(SqlKind.Binary);
                default: return NVarChar;
            }
        }
    }

    /// <summary>Datetime text as stored in SQLite: "yyyy-MM-dd HH:mm:ss.fff".</summary>
    static class Dates
    {
        public static string Format(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);

        static readonly string[] Formats = {
            "yyyy-M-d H:m:s.FFFFFFF", "yyyy-M-d H:m:s", "yyyy-M-d H:m", "yyyy-M-d", "yyyy-M-dTH:m:s.FFFFFFF", "yyyy-M-dTH:m:s",
            "yyyy/M/d H:m:s.FFFFFFF", "yyyy/M/d H:m:s", "yyyy/M/d H:m", "yyyy/M/d", "yyyy/M/d tt h:m:s", "yyyy/M/d h:m:s tt",
            "M/d/yyyy h:m:s tt", "M/d/yyyy H:m:s", "M/d/yyyy H:m", "M/d/yyyy", "M/d/yyyy h:m tt",
            "yyyy.M.d H:m:s", "yyyy.M.d", "yyyyMMdd", "yyyy-M-d H:m:s tt", "yyyy-M-d h:m:s tt",
            "yyyy年M月d日 H:m:s", "yyyy年M月d日", "yyyy-M-d tt h:m:s", "yyyy/M/d tt h:m"
        };
        static readonly Regex Looks = new Regex(@"^\s*(\d{4}[-/.]\d{1,2}[-/.]\d{1,2}|\d{1,2}/\d{1,2}/\d{4}|\d{4}年\d{1,2}月\d{1,2}日)([ T]+(上午|下午|AM|PM)?\s*\d{1,2}:\d{1,2}(:\d{1,2}(\.\d+)?)?(\s*(AM|PM|上午|下午))?)?\s*$", RegexOptions.IgnoreCase);

        public static bool LooksLikeDate(string s) => s != null && Looks.IsMatch(s);

        public static DateTime? Parse(string s)
        {
            if (s == null) return null;
            s = s.Trim().Replace("上午", "AM").Replace("下午", "PM");
            if (DateTime.TryParseExact(s, Formats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out var d)) return d;
            if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out d)) return d;
            return null;
        }
    }

    class SqlError : Exception
    {
        public int Number;
        public byte Class = 16;
        public SqlError(int number, string msg) : base(msg) { Number = number; }
        public SqlError(string msg) : this(50000, msg) { }
    }
}
