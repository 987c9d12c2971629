// Stand-in for Microsoft SQL Server, for this project's tests and local runs: rewrites the T-SQL forms this project uses
// into SQLite SQL (TOP, OFFSET/FETCH, [names], N'', '+' joining strings, getdate/dateadd/datediff/charindex/len/str/isnull, ...).
using System;
using System.Collections.Generic;
using System.Linq;

namespace SqlServerStandIn
{
    /// <summary>Answers "what type is this name" for the translator and result typing.</summary>
    interface ITypeOracle
    {
        SqlType VarType(string name);                        // @var, lower case
        SqlType ColumnType(string column, IList<Tok> scope); // column named in a statement using the tables in scope
        object SysVar(string name);                          // @@IDENTITY, @@ROWCOUNT ...
    }

    static class Translator
    {
        public const string Now = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";

        static readonly Dictionary<string, string> Renames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
            { "isnull", "ifnull" }, { "len", "tsql_len" }, { "charindex", "tsql_charindex" }, { "str", "tsql_str" },
            { "datalength", "tsql_datalength" }, { "substring", "substr" }, { "year", "tsql_year" }, { "month", "tsql_month" },
        };

        static readonly HashSet<string> StringFuncs = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "ltrim", "str", "substring" };
        static readonly HashSet<string> IntFuncs = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "len", "charindex", "count", "datediff", "year", "month", "datalength" };
        static readonly HashSet<string> ChainBreakers = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "AND", "OR", "NOT", "WHEN", "THEN", "ELSE", "END", "AS", "FROM", "WHERE", "SELECT", "SET", "VALUES", "ON", "LIKE",
            "IN", "IS", "BETWEEN", "ORDER", "BY", "GROUP", "HAVING", "UNION", "JOIN", "CASE", "TOP", "DISTINCT", "INTO" };

        /// <summary>Translates one T-SQL statement (token list) to SQLite text. Variables stay as @name parameters.</summary>
        public static string Translate(List<Tok> src, ITypeOracle oracle, HashSet<string> usedVars)
        {
            var o = new List<Tok>();
            var pendingLimit = new Dictionary<int, List<Tok>>();
            var chainString = new Dictionary<int, bool>();
            int depth = 0;
            for (int i = 0; i < src.Count; i++)
            {
                var t = src[i];
                Tok next = i + 1 < src.Count ? src[i + 1] : null;

                // dbo. / [dbo]. qualifiers
                if (t.IsName && next != null && next.Kind == TK.Dot && t.Value.Equals("dbo", StringComparison.OrdinalIgnoreCase)) { i++; continue; }
                if (t.IsName && next != null && next.Kind == TK.Dot && i + 3 < src.Count && src[i + 2].Kind == TK.Dot && src[i + 3].IsName) { i += 2; continue; } // db..x / db.dbo handled above

                switch (t.Kind)
                {
                    case TK.LParen:
                        depth++;
                        chainString[depth] = false;
                        o.Add(t);
                        continue;
                    case TK.RParen:
                        if (pendingLimit.TryGetValue(depth, out var lim)) { EmitLimit(o, lim); pendingLimit.Remove(depth); }
                        chainString.Remove(depth);
                        depth--;
                        o.Add(t);
                        continue;
                    case TK.Comma:
                        chainString[depth] = false;
                        o.Add(t);
                        continue;
                    case TK.QIdent:
                        o.Add(new Tok(TK.QIdent, "\"" + t.Value.Replace("\"", "\"\"") + "\"", t.Value, t.Space));
                        continue;
                    case TK.String:
                        {
                            string v = t.Value;
                            if (Dates.LooksLikeDate(v)) { var d = Dates.Parse(v); if (d != null) v = Dates.Format(d.Value); }
                            var nt = Tok.Str(v); nt.Space = t.Space;
                            o.Add(nt);
                            continue;
                        }
                    case TK.Var:
                        usedVars?.Add(t.Value);
                        o.Add(new Tok(TK.Var, t.Value, t.Value, t.Space));
                        continue;
                    case TK.SysVar:
                        // The system variable becomes a fixed literal, holding whatever value the
                        // oracle gives when the statement is translated; SQL Server reads such a
                        // variable while the statement runs.
                        o.Add(Literal(oracle.SysVar(t.Value.ToUpperInvariant()), t.Space));
                        continue;
                    case TK.Op:
                        if (t.Text == "+" && IsBinary(src, i))
                        {
                            var l = chainString.TryGetValue(depth, out bool cs) && cs ? 'S' : LeftKind(src, i, oracle);
                            var r = RightKind(src, i, oracle);
                            // When neither side is known to be a string, '+' stays as it is and
                            // SQLite adds the operands as numbers. Two strings of unknown type are
                            // therefore not joined, unlike SQL Server, where '+' joins them.
                            if ((l == 'S' && r != 'N') || (r == 'S' && l != 'N'))
                            {
                                chainString[depth] = true;
                                o.Add(new Tok(TK.Op, "||", "||", true));
                                continue;
                            }
                        }
                        else if (t.Text != "-" && t.Text != "*" && t.Text != "/" && t.Text != "%" && t.Text != "+") chainString[depth] = false;
                        o.Add(t);
                        continue;
                }
                if (t.Kind != TK.Ident) { o.Add(t); continue; }

                string u = t.Upper;
                if (ChainBreakers.Contains(u)) chainString[depth] = false;
                bool call = next != null && next.Kind == TK.LParen;

                if (u == "SELECT")
                {
                    o.Add(t);
                    int j = i + 1;
                    if (j < src.Count && (src[j].Is("DISTINCT") || src[j].Is("ALL"))) { o.Add(src[j]); j++; }
                    if (j < src.Count && src[j].Is("TOP"))
                    {
                        j++;
                        var limit = new List<Tok>();
                        if (j < src.Count && src[j].Kind == TK.LParen)
                        {
                            int end = MatchParen(src, j);
                            var inner = src.GetRange(j, end - j + 1);
                            limit.Add(Tok.Word(Translate(inner, oracle, usedVars)));
                            j = end + 1;
                        }
                        else if (j < src.Count)
                        {
                            limit.Add(src[j].Kind == TK.Var ? new Tok(TK.Var, src[j].Value, src[j].Value, true) : src[j]);
                            if (src[j].Kind == TK.Var) usedVars?.Add(src[j].Value);
                            j++;
                        }
                        // PERCENT is dropped, so TOP 10 PERCENT limits the result to 10 rows here,
                        // whereas SQL Server returns ten percent of the rows.
                        if (j < src.Count && src[j].Is("PERCENT")) j++;
                        // WITH TIES is dropped too, so rows tied with the last returned row are
                        // not added, unlike SQL Server, which includes them.
                        if (j + 1 < src.Count && src[j].Is("WITH") && src[j + 1].Is("TIES")) j += 2;
                        pendingLimit[depth] = limit;
                    }
                    i = j - 1;
                    continue;
                }
                if (u == "OFFSET" && next != null && (next.Kind == TK.Number || next.Kind == TK.Var || next.Kind == TK.LParen))
                {
                    // OFFSET n ROWS [FETCH NEXT m ROWS ONLY]  ->  LIMIT m OFFSET n
                    int j = i + 1;
                    var off = new List<Tok>();
                    while (j < src.Count && !src[j].Is("ROWS") && !src[j].Is("ROW")) off.Add(src[j++]);
                    j++;
                    var fetch = new List<Tok>();
                    if (j < src.Count && src[j].Is("FETCH"))
                    {
                        j += 2;
                        while (j < src.Count && !src[j].Is("ROWS") && !src[j].Is("ROW")) fetch.Add(src[j++]);
                        j += 2;
                    }
                    o.Add(Tok.Word("LIMIT"));
                    o.Add(Tok.Word(fetch.Count > 0 ? Translate(fetch, oracle, usedVars) : "-1"));
                    o.Add(Tok.Word("OFFSET"));
                    o.Add(Tok.Word(Translate(off, oracle, usedVars)));
                    i = j - 1;
                    continue;
                }
                if (i == 0 && ((u == "INSERT" && next != null && !next.Is("INTO")) || (u == "DELETE" && next != null && !next.Is("FROM"))))
                {
                    o.Add(t);
                    o.Add(Tok.Word(u == "INSERT" ? "INTO" : "FROM"));
                    continue;
                }
                // The table hints NOLOCK, ROWLOCK and UPDLOCK are removed along with their whole
                // parenthesised list, so they have no effect here, unlike SQL Server, which
                // applies them.
                if (u == "WITH" && next != null && next.Kind == TK.LParen && i + 2 < src.Count && (src[i + 2].Is("NOLOCK") || src[i + 2].Is("ROWLOCK") || src[i + 2].Is("UPDLOCK")))
                {
                    i = MatchParen(src, i + 1);
                    continue;
                }
                // Every collation name becomes NOCASE, so a case-sensitive or other collation that
                // SQL Server would apply compares without regard to case here.
                if (u == "COLLATE" && next != null && next.IsName) { o.Add(t); o.Add(Tok.Word("NOCASE")); i++; continue; }   // text columns are NOCASE already
                if (call)
                {
                    int end = MatchParen(src, i + 1);
                    var args = SplitArgs(src, i + 2, end);
                    switch (u)
                    {
                        case "GETDATE":
                            o.Add(new Tok(TK.Ident, Now, Now, t.Space)); i = end; continue;
                        case "DATEADD": case "DATEDIFF":
                            if (args.Count >= 2)
                            {
                                var sb = new List<string> { "'" + Lexer.Join(args[0]).Trim('\'').ToLowerInvariant() + "'" };
                                for (int a = 1; a < args.Count; a++) sb.Add(Translate(args[a], oracle, usedVars));
                                o.Add(new Tok(TK.Ident, "tsql_" + u.ToLowerInvariant() + "(" + string.Join(", ", sb) + ")", "", t.Space));
                                i = end; continue;
                            }
                            break;
                        case "CAST":
                            {
                                int asAt = -1, d2 = 0;
                                for (int k = i + 2; k < end; k++)
                                {
                                    if (src[k].Kind == TK.LParen) d2++; else if (src[k].Kind == TK.RParen) d2--;
                                    else if (d2 == 0 && src[k].Is("AS")) asAt = k;
                                }
                                if (asAt > 0)
                                {
                                    string type = Lexer.Join(src.GetRange(asAt + 1, end - asAt - 1)).Replace("[", "").Replace("]", "");
                                    string val = Translate(src.GetRange(i + 2, asAt - i - 2), oracle, usedVars);
                                    o.Add(new Tok(TK.Ident, "tsql_convert('" + type + "', " + val + ")", "", t.Space));
                                    i = end; continue;
                                }
                            }
                            break;
                    }
                    if (Renames.TryGetValue(t.Value, out var rn)) { o.Add(new Tok(TK.Ident, rn, rn, t.Space)); continue; }
                }
                o.Add(t);
            }
            if (pendingLimit.TryGetValue(0, out var l0)) EmitLimit(o, l0);
            return Lexer.Join(o);
        }

        static void EmitLimit(List<Tok> o, List<Tok> limit)
        {
            o.Add(Tok.Word("LIMIT"));
            foreach (var x in limit) { var c = new Tok(x.Kind, x.Text, x.Value, true); o.Add(c); }
        }

        public static Tok Literal(object v, bool space)
        {
            string text;
            switch (v)
            {
                case null: text = "NULL"; break;
                case string s: return new Tok(TK.String, "'" + s.Replace("'", "''") + "'", s, space);
                case DateTime d: text = "'" + Dates.Format(d) + "'"; break;
                case bool b: text = b ? "1" : "0"; break;
                default: text = SqlType.ToText(v); break;
            }
            return new Tok(TK.Number, text, text, space);
        }

        public static int MatchParen(List<Tok> t, int open)
        {
            int d = 0;
            for (int k = open; k < t.Count; k++)
            {
                if (t[k].Kind == TK.LParen) d++;
                else if (t[k].Kind == TK.RParen) { d--; if (d == 0) return k; }
            }
            throw new SqlError(102, "Incorrect syntax near '('.");
        }

        /// <summary>Arguments of a call whose '(' is at from-1 and ')' at end.</summary>
        public static List<List<Tok>> SplitArgs(List<Tok> t, int from, int end)
        {
            var res = new List<List<Tok>>();
            var cur = new List<Tok>();
            int d = 0;
            for (int k = from; k < end; k++)
            {
                if (t[k].Kind == TK.LParen) d++;
                else if (t[k].Kind == TK.RParen) d--;
                if (d == 0 && t[k].Kind == TK.Comma) { res.Add(cur); cur = new List<Tok>(); continue; }
                cur.Add(t[k]);
            }
            if (cur.Count > 0 || res.Count > 0) res.Add(cur);
            return res;
        }

        static bool IsBinary(List<Tok> t, int i)
        {
            if (i == 0) return false;
            var p = t[i - 1];
            if (p.Kind == TK.Ident) return !ChainBreakers.Contains(p.Value) || p.Is("END");
            return p.Kind == TK.QIdent || p.Kind == TK.String || p.Kind == TK.Number || p.Kind == TK.Var || p.Kind == TK.SysVar || p.Kind == TK.RParen;
        }

        static char KindOf(SqlType t) => t == null ? '?' : t.IsString ? 'S' : 'N';

        static char LeftKind(List<Tok> t, int i, ITypeOracle o)
        {
            var p = t[i - 1];
            switch (p.Kind)
            {
                case TK.String: return 'S';
                case TK.Number: return 'N';
                case TK.Var: return KindOf(o.VarType(p.Value));
                case TK.SysVar: return 'N';
                case TK.Ident: case TK.QIdent: return KindOf(o.ColumnType(p.Value, t));
                case TK.RParen:
                    {
                        int d = 0, k = i - 1;
                        for (; k >= 0; k--)
                        {
                            if (t[k].Kind == TK.RParen) d++;
                            else if (t[k].Kind == TK.LParen) { d--; if (d == 0) break; }
                        }
                        if (k > 0 && t[k - 1].Kind == TK.Ident) return CallKind(t, k - 1, i - 1, o);
                        return k >= 0 && k + 1 < i - 1 ? FirstKind(t, k + 1, o) : '?';
                    }
            }
            return '?';
        }

        static char RightKind(List<Tok> t, int i, ITypeOracle o)
        {
            if (i + 1 >= t.Count) return '?';
            var n = t[i + 1];
            if (n.Kind == TK.Ident && i + 2 < t.Count && t[i + 2].Kind == TK.LParen) return CallKind(t, i + 1, MatchParen(t, i + 2), o);
            if ((n.Kind == TK.Ident || n.Kind == TK.QIdent) && i + 3 < t.Count && t[i + 2].Kind == TK.Dot) return KindOf(o.ColumnType(t[i + 3].Value, t));
            if (n.Kind == TK.LParen) return FirstKind(t, i + 2, o);
            return FirstKind(t, i + 1, o);
        }

        static char FirstKind(List<Tok> t, int k, ITypeOracle o)
        {
            if (k >= t.Count) return '?';
            var n = t[k];
            switch (n.Kind)
            {
                case TK.String: return 'S';
                case TK.Number: return 'N';
                case TK.Var: return KindOf(o.VarType(n.Value));
                case TK.Ident:
                    if (k + 1 < t.Count && t[k + 1].Kind == TK.LParen) return CallKind(t, k, MatchParen(t, k + 1), o);
                    if (n.Is("SELECT") || n.Is("CASE")) return '?';
                    if (k + 2 < t.Count && t[k + 1].Kind == TK.Dot) return KindOf(o.ColumnType(t[k + 2].Value, t));
                    return KindOf(o.ColumnType(n.Value, t));
                case TK.QIdent:
                    if (k + 2 < t.Count && t[k + 1].Kind == TK.Dot) return KindOf(o.ColumnType(t[k + 2].Value, t));
                    return KindOf(o.ColumnType(n.Value, t));
                case TK.LParen: return FirstKind(t, k + 1, o);
            }
            return '?';
        }

        /// <summary>Kind of a function call: name at f, ')' at close.</summary>
        static char CallKind(List<Tok> t, int f, int close, ITypeOracle o)
        {
            string name = t[f].Value;
            if (StringFuncs.Contains(name)) return 'S';
            if (IntFuncs.Contains(name)) return 'N';
            if (name.Equals("cast", StringComparison.OrdinalIgnoreCase) || name.Equals("convert", StringComparison.OrdinalIgnoreCase))
            {
                string type;
                if (name.Equals("convert", StringComparison.OrdinalIgnoreCase)) type = f + 2 < t.Count ? t[f + 2].Value : "";
                else
                {
                    int k = close - 1;
                    while (k > f && !t[k].Is("AS")) k--;
                    type = k + 1 < t.Count ? t[k + 1].Value : "";
                }
                var st = SqlType.Parse(type);
                return st == null ? '?' : st.IsString ? 'S' : 'N';
            }
            if (name.Equals("isnull", StringComparison.OrdinalIgnoreCase) || name.Equals("coalesce", StringComparison.OrdinalIgnoreCase)
                || name.Equals("max", StringComparison.OrdinalIgnoreCase) || name.Equals("min", StringComparison.OrdinalIgnoreCase))
                return FirstKind(t, f + 2, o);
            return '?';
        }
    }
}
