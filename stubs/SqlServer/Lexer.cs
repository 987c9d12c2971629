// Stand-in for Microsoft SQL Server, for this project's tests and local runs: T-SQL tokenizer.
using System;
using System.Collections.Generic;
using System.Text;

namespace SqlServerStandIn
{
    enum TK { Ident, QIdent, String, Number, Var, SysVar, Op, LParen, RParen, Comma, Semi, Dot, End }

    class Tok
    {
        public TK Kind;
        public string Text;      // original text
        public string Value;     // identifier name without brackets / string content unescaped
        public bool Space;       // whitespace before it
        public bool National;    // N'...'

        public Tok(TK kind, string text, string value, bool space) { Kind = kind; Text = text; Value = value; Space = space; }

        public bool Is(string word) => (Kind == TK.Ident) && string.Equals(Value, word, StringComparison.OrdinalIgnoreCase);
        public bool IsOp(string op) => Kind == TK.Op && Text == op;
        public bool IsName => Kind == TK.Ident || Kind == TK.QIdent;
        public string Upper => Value.ToUpperInvariant();
        public override string ToString() => Text;

        public static Tok Word(string w, bool space = true) => new Tok(TK.Ident, w, w, space);
        public static Tok Sym(TK k, string s, bool space = false) => new Tok(k, s, s, space);
        public static Tok Str(string s) => new Tok(TK.String, "'" + s.Replace("'", "''") + "'", s, true);
    }

    static class Lexer
    {
        public static List<Tok> Lex(string sql)
        {
            var list = new List<Tok>();
            int i = 0, n = sql.Length;
            bool space = false;
            while (i < n)
            {
                char c = sql[i];
                if (char.IsWhiteSpace(c)) { space = true; i++; continue; }
                if (c == '-' && i + 1 < n && sql[i + 1] == '-')
                {
                    while (i < n && sql[i] != '\n') i++;
                    space = true; continue;
                }
                if (c == '/' && i + 1 < n && sql[i + 1] == '*')
                {
                    int depth = 0;
                    while (i < n)
                    {
                        if (sql[i] == '/' && i + 1 < n && sql[i + 1] == '*') { depth++; i += 2; continue; }
                        // A block comment with no closing mark here runs to the end of the text
                        // without complaint. SQL Server rejects it with a missing end comment mark
                        // error.
                        if (sql[i] == '*' && i + 1 < n && sql[i + 1] == '/') { depth--; i += 2; if (depth == 0) break; continue; }
                        i++;
                    }
                    space = true; continue;
                }
                int start = i;
                if ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\'')
                {
                    i++;
                    var t = ReadString(sql, ref i);
                    t.Text = sql.Substring(start, i - start); t.Space = space; t.National = true;
                    list.Add(t);
                }
                else if (c == '\'')
                {
                    var t = ReadString(sql, ref i);
                    t.Space = space;
                    list.Add(t);
                }
                else if (c == '[')
                {
                    var sb = new StringBuilder();
                    i++;
                    while (i < n)
                    {
                        if (sql[i] == ']') { if (i + 1 < n && sql[i + 1] == ']') { sb.Append(']'); i += 2; continue; } i++; break; }
                        sb.Append(sql[i++]);
                    }
                    list.Add(new Tok(TK.QIdent, sql.Substring(start, i - start), sb.ToString(), space));
                }
                else if (c == '"')
                {
                    var sb = new StringBuilder();
                    i++;
                    while (i < n)
                    {
                        if (sql[i] == '"') { if (i + 1 < n && sql[i + 1] == '"') { sb.Append('"'); i += 2; continue; } i++; break; }
                        sb.Append(sql[i++]);
                    }
                    list.Add(new Tok(TK.QIdent, sql.Substring(start, i - start), sb.ToString(), space));
                }
                else if (c == '@')
                {
                    bool sys = i + 1 < n && sql[i + 1] == '@';
                    i += sys ? 2 : 1;
                    while (i < n && IsIdentChar(sql[i])) i++;
                    string text = sql.Substring(start, i - start);
                    list.Add(new Tok(sys ? TK.SysVar : TK.Var, text, text.ToLowerInvariant(), space));
                }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
                {
                    if (c == '0' && i + 1 < n && (sql[i + 1] == 'x' || sql[i + 1] == 'X'))
                    {
                        i += 2;
                        while (i < n && Uri.IsHexDigit(sql[i])) i++;
                    }
                    else
                    {
                        while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                        if (i < n && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < n && (char.IsDigit(sql[i + 1]) || ((sql[i + 1] == '-' || sql[i + 1] == '+') && i + 2 < n && char.IsDigit(sql[i + 2]))))
                        {
                            i += 2;
                            while (i < n && char.IsDigit(sql[i])) i++;
                        }
                    }
                    string text = sql.Substring(start, i - start);
                    list.Add(new Tok(TK.Number, text, text, space));
                }
                else if (IsIdentStart(c))
                {
                    while (i < n && IsIdentChar(sql[i])) i++;
                    string text = sql.Substring(start, i - start);
                    // SQL Server ends a number at a letter: "CX_Stat=1where" reads as "1 where"
                    bool afterNumber = list.Count > 0 && list[list.Count - 1].Kind == TK.Number;
                    list.Add(new Tok(TK.Ident, text, text, space || afterNumber));
                }
                else
                {
                    i++;
                    TK kind = TK.Op;
                    string text = c.ToString();
                    switch (c)
                    {
                        case '(': kind = TK.LParen; break;
                        case ')': kind = TK.RParen; break;
                        case ',': kind = TK.Comma; break;
                        case ';': kind = TK.Semi; break;
                        case '.': kind = TK.Dot; break;
                        default:
                            if (i < n)
                            {
                                string two = text + sql[i];
                                // Only these pairs join into one token. SQL Server also accepts
                                // %=, &=, |= and ^= as compound assignments, which lex here as two
                                // separate tokens.
                                if (two == "<>" || two == "<=" || two == ">=" || two == "!=" || two == "!<" || two == "!>" || two == "||"
                                    || two == "+=" || two == "-=" || two == "*=" || two == "/=")
                                { text = two; i++; }
                            }
                            break;
                    }
                    list.Add(new Tok(kind, text, text, space));
                }
                space = false;
            }
            return list;
        }

        static Tok ReadString(string sql, ref int i)
        {
            int start = i;
            var sb = new StringBuilder();
            i++;
            // A string with no closing quote runs to the end of the text and still becomes a
            // string token. SQL Server raises an unclosed quotation mark error instead.
            while (i < sql.Length)
            {
                if (sql[i] == '\'')
                {
                    if (i + 1 < sql.Length && sql[i + 1] == '\'') { sb.Append('\''); i += 2; continue; }
                    i++;
                    break;
                }
                sb.Append(sql[i++]);
            }
            return new Tok(TK.String, sql.Substring(start, i - start), sb.ToString(), false);
        }

        static bool IsIdentStart(char c) => char.IsLetter(c) || c == '_' || c == '#' || c > 127;
        static bool IsIdentChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$' || c > 127;

        /// <summary>Joins tokens back into SQL text, keeping a space where the source had one.</summary>
        public static string Join(IEnumerable<Tok> toks)
        {
            var sb = new StringBuilder();
            foreach (var t in toks)
            {
                if (sb.Length > 0 && t.Space) sb.Append(' ');
                sb.Append(t.Text);
            }
            return sb.ToString();
        }

        /// <summary>Splits a script on lines that hold only GO.</summary>
        public static List<string> SplitGo(string script)
        {
            var batches = new List<string>();
            var sb = new StringBuilder();
            foreach (var raw in script.Replace("\r\n", "\n").Split('\n'))
            {
                // A line such as GO 2, which sqlcmd and SSMS take as a repeat count for the batch,
                // is not a separator here and stays in the batch text.
                if (raw.Trim().Equals("GO", StringComparison.OrdinalIgnoreCase) || raw.Trim().Equals("GO;", StringComparison.OrdinalIgnoreCase))
                {
                    if (sb.ToString().Trim().Length > 0) batches.Add(sb.ToString());
                    sb.Clear();
                }
                else sb.Append(raw).Append('\n');
            }
            if (sb.ToString().Trim().Length > 0) batches.Add(sb.ToString());
            return batches;
        }
    }
}
