// Stand-in for Microsoft SQL Server, for this project's tests and local runs: splits T-SQL batches into statements
// (control flow for the procedure interpreter; everything else stays a token list for the translator).
using System;
using System.Collections.Generic;
using System.Linq;

namespace SqlServerStandIn
{
    abstract class Stmt { }
    class SqlStmt : Stmt { public List<Tok> Toks; }
    class BlockStmt : Stmt { public List<Stmt> Body = new List<Stmt>(); }
    class IfStmt : Stmt { public List<Tok> Cond; public Stmt Then, Else; }
    class WhileStmt : Stmt { public List<Tok> Cond; public Stmt Body; }
    class DeclareStmt : Stmt { public List<(string Name, SqlType Type, List<Tok> Init)> Vars = new List<(string, SqlType, List<Tok>)>(); }
    class SetVarStmt : Stmt { public string Name; public string Op; public List<Tok> Expr; }
    class ReturnStmt : Stmt { public List<Tok> Expr; }
    class ExecStringStmt : Stmt { public List<Tok> Expr; }
    class ExecProcStmt : Stmt
    {
        public string ResultVar;
        public List<Tok> Proc;
        public List<(string Name, List<Tok> Expr, bool Output)> Args = new List<(string, List<Tok>, bool)>();
    }
    class NoopStmt : Stmt { }
    class FlowStmt : Stmt { public Flow Flow; }
    class SetOptionStmt : Stmt { public string Name; public bool On; }
    class ProcParam { public string Name; public SqlType Type; public List<Tok> Default; public bool Output; }
    class CreateProcStmt : Stmt { public string Name; public List<ProcParam> Params = new List<ProcParam>(); public List<Stmt> Body; public string Text; }

    class Parser
    {
        readonly List<Tok> t;
        int p;
        static readonly HashSet<string> Starters = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "SELECT", "INSERT", "UPDATE", "DELETE", "DECLARE", "SET", "IF", "ELSE", "WHILE", "BEGIN", "END", "RETURN",
            "EXEC", "EXECUTE", "PRINT", "TRUNCATE", "CREATE", "ALTER", "DROP", "BACKUP", "USE", "COMMIT", "ROLLBACK", "BREAK", "CONTINUE" };

        Parser(List<Tok> toks) { t = toks; }

        public static List<Stmt> ParseBatch(string sql) => ParseBatch(Lexer.Lex(sql));

        public static List<Stmt> ParseBatch(List<Tok> toks)
        {
            var ps = new Parser(toks);
            var list = new List<Stmt>();
            while (ps.p < ps.t.Count)
            {
                int before = ps.p;
                var s = ps.Statement();
                if (s != null) list.Add(s);
                if (ps.p == before) throw Syntax(ps.t[ps.p].Text);   // nothing consumed: a stray token such as ')'
            }
            return list;
        }

        Tok Cur => p < t.Count ? t[p] : null;
        Tok At(int i) => p + i < t.Count ? t[p + i] : null;
        bool CurIs(string w) => Cur != null && Cur.Is(w);
        static SqlError Syntax(string near) => new SqlError(102, "Incorrect syntax near '" + near + "'.");

        Stmt Statement()
        {
            var c = Cur;
            if (c.Kind == TK.Semi) { p++; return null; }
            if (c.Kind != TK.Ident) return Plain();
            switch (c.Upper)
            {
                case "BEGIN":
                    // No transaction is opened: BEGIN TRAN becomes a no-op, and COMMIT and
                    // ROLLBACK below do nothing either. A ROLLBACK here therefore leaves earlier
                    // changes in place, unlike SQL Server, which undoes them.
                    if (At(1) != null && (At(1).Is("TRAN") || At(1).Is("TRANSACTION"))) { SkipToEnd(); return new NoopStmt(); }
                    {
                        p++;
                        var b = new BlockStmt();
                        while (Cur != null && !CurIs("END"))
                        {
                            int before = p;
                            var s = Statement();
                            if (s != null) b.Body.Add(s);
                            if (p == before) throw Syntax(Cur.Text);
                        }
                        if (Cur == null) throw Syntax("BEGIN");
                        p++;
                        return b;
                    }
                case "COMMIT": case "ROLLBACK": SkipToEnd(); return new NoopStmt();
                case "IF":
                    {
                        p++;
                        var s = new IfStmt { Cond = Until(false) };
                        s.Then = NextStatement();
                        if (CurIs("ELSE")) { p++; s.Else = NextStatement(); }
                        return s;
                    }
                case "WHILE":
                    {
                        p++;
                        var s = new WhileStmt { Cond = Until(false) };
                        s.Body = NextStatement();
                        return s;
                    }
                case "DECLARE": return Declare();
                case "SET":
                    if (At(1) != null && At(1).Kind == TK.Var)
                    {
                        p++;
                        var s = new SetVarStmt { Name = Cur.Value };
                        p++;
                        if (Cur == null || Cur.Kind != TK.Op) throw Syntax(s.Name);
                        s.Op = Cur.Text; p++;
                        s.Expr = Until(true);
                        return s;
                    }
                    {
                        // SET NOCOUNT ON|OFF is kept; IDENTITY_INSERT, ANSI_NULLS ... have no effect here
                        p++;
                        var opt = Until(true);
                        if (opt.Count >= 2 && opt[0].Is("NOCOUNT")) return new SetOptionStmt { Name = "NOCOUNT", On = opt[1].Is("ON") };
                        return new NoopStmt();
                    }
                case "RETURN":
                    {
                        p++;
                        var s = new ReturnStmt();
                        if (Cur != null && Cur.Kind != TK.Semi && !(Cur.Kind == TK.Ident && Starters.Contains(Cur.Value))) s.Expr = Until(true);
                        return s;
                    }
                case "EXEC": case "EXECUTE": return Exec();
                case "CREATE": case "ALTER":
                    // CREATE OR ALTER PROCEDURE does not match here, because the second token is
                    // OR, so it falls to Plain. SQL Server accepts it as a procedure definition.
                    if (At(1) != null && (At(1).Is("PROCEDURE") || At(1).Is("PROC"))) return CreateProc();
                    return Plain();
                case "BREAK": p++; return new FlowStmt { Flow = Flow.Break };
                case "CONTINUE": p++; return new FlowStmt { Flow = Flow.Continue };
                // USE does not switch database here and PRINT sends no message, whereas SQL Server
                // does both.
                case "USE": case "PRINT": SkipToEnd(); return new NoopStmt();
                case "END": case "ELSE": throw Syntax(c.Text);
                default: return Plain();
            }
        }

        Stmt NextStatement()
        {
            while (Cur != null && Cur.Kind == TK.Semi) p++;
            if (Cur == null) throw Syntax("end of batch");
            return Statement();
        }

        Stmt Plain() => new SqlStmt { Toks = Until(true) };

        void SkipToEnd() { p++; Until(true); }

        /// <summary>
        /// Collects tokens up to the start of the next statement. inStatement: the tokens form a statement
        /// (so INSERT ... SELECT, UPDATE ... SET, CREATE VIEW ... AS SELECT stay together); false for IF/WHILE conditions.
        /// </summary>
        List<Tok> Until(bool inStatement)
        {
            var res = new List<Tok>();
            int depth = 0, caseDepth = 0;
            string first = inStatement && Cur != null && Cur.Kind == TK.Ident ? Cur.Upper : "";
            bool seenSet = false;
            while (Cur != null)
            {
                var c = Cur;
                if (c.Kind == TK.LParen) depth++;
                else if (c.Kind == TK.RParen) { if (depth == 0) break; depth--; }
                else if (c.Kind == TK.Semi && depth == 0) break;
                else if (c.Kind == TK.Ident && depth == 0)
                {
                    string u = c.Upper;
                    if (u == "CASE") caseDepth++;
                    else if (u == "END" && caseDepth > 0) caseDepth--;
                    else if (caseDepth == 0 && res.Count > 0 && Starters.Contains(u))
                    {
                        var prev = res[res.Count - 1];
                        bool belongs = false;
                        if (u == "SELECT")
                            belongs = (first == "INSERT" && !res.Any(x => x.Is("VALUES"))) || prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT")
                                || prev.Is("INTERSECT") || ((first == "CREATE" || first == "ALTER") && prev.Is("AS"));
                        else if (u == "SET") { belongs = first == "UPDATE" && !seenSet; seenSet |= belongs; }
                        else if (u == "DELETE" || u == "UPDATE") belongs = prev.Is("ON") || prev.Is("FOR") || prev.Is("AFTER");
                        // Some statements that SQL Server parses as one are split here. INSERT ...
                        // EXEC ends the INSERT at EXEC, and WITH name AS (...) SELECT ends the
                        // common table expression before its SELECT, since neither case sets
                        // belongs.
                        if (!belongs) break;
                    }
                }
                res.Add(c);
                p++;
            }
            if (Cur != null && Cur.Kind == TK.Semi) p++;
            return res;
        }

        Stmt Declare()
        {
            p++;
            var d = new DeclareStmt();
            while (true)
            {
                if (Cur == null || Cur.Kind != TK.Var) throw Syntax(Cur?.Text ?? "DECLARE");
                string name = Cur.Value; p++;
                if (CurIs("AS")) p++;
                var type = ReadType();
                List<Tok> init = null;
                if (Cur != null && Cur.IsOp("="))
                {
                    p++;
                    init = ExprUntilComma();
                }
                d.Vars.Add((name, type, init));
                if (Cur != null && Cur.Kind == TK.Comma) { p++; continue; }
                break;
            }
            if (Cur != null && Cur.Kind == TK.Semi) p++;
            return d;
        }

        /// <summary>Reads an expression up to a top-level comma or the start of the next statement.</summary>
        List<Tok> ExprUntilComma()
        {
            var res = new List<Tok>();
            int depth = 0, caseDepth = 0;
            while (Cur != null)
            {
                var c = Cur;
                if (c.Kind == TK.LParen) depth++;
                else if (c.Kind == TK.RParen) { if (depth == 0) break; depth--; }
                else if (depth == 0 && (c.Kind == TK.Comma || c.Kind == TK.Semi)) break;
                else if (c.Kind == TK.Ident && depth == 0)
                {
                    if (c.Is("CASE")) caseDepth++;
                    else if (c.Is("END") && caseDepth > 0) caseDepth--;
                    else if (caseDepth == 0 && res.Count > 0 && Starters.Contains(c.Value)) break;
                    else if (caseDepth == 0 && (c.Is("OUTPUT") || c.Is("OUT") || c.Is("AS"))) break;
                }
                res.Add(c);
                p++;
            }
            return res;
        }

        SqlType ReadType()
        {
            if (Cur == null || !Cur.IsName) throw Syntax(Cur?.Text ?? "type");
            string name = Cur.Value; p++;
            if (Cur != null && Cur.IsName && (name.Equals("national", StringComparison.OrdinalIgnoreCase) || name.Equals("double", StringComparison.OrdinalIgnoreCase)))
            { name += " " + Cur.Value; p++; }
            if (Cur != null && Cur.Kind == TK.LParen)
            {
                var sb = new System.Text.StringBuilder(name).Append('(');
                p++;
                while (Cur != null && Cur.Kind != TK.RParen) { sb.Append(Cur.Text); p++; }
                p++;
                name = sb.Append(')').ToString();
            }
            return SqlType.Parse(name) ?? throw new SqlError(2715, "Column, parameter, or variable: Cannot find data type " + name + ".");
        }

        Stmt Exec()
        {
            p++;
            if (Cur != null && Cur.Kind == TK.LParen)
            {
                p++;
                var e = new List<Tok>();
                int depth = 0;
                while (Cur != null && !(Cur.Kind == TK.RParen && depth == 0))
                {
                    if (Cur.Kind == TK.LParen) depth++;
                    if (Cur.Kind == TK.RParen) depth--;
                    e.Add(Cur); p++;
                }
                p++;
                if (Cur != null && Cur.Kind == TK.Semi) p++;
                return new ExecStringStmt { Expr = e };
            }
            var s = new ExecProcStmt();
            if (Cur != null && Cur.Kind == TK.Var && At(1) != null && At(1).IsOp("=")) { s.ResultVar = Cur.Value; p += 2; }
            s.Proc = new List<Tok>();
            if (Cur == null || !(Cur.IsName || Cur.Kind == TK.Var)) throw Syntax(Cur?.Text ?? "EXEC");
            s.Proc.Add(Cur); p++;
            while (Cur != null && Cur.Kind == TK.Dot && At(1) != null && At(1).IsName) { s.Proc.Add(Cur); s.Proc.Add(At(1)); p += 2; }
            while (Cur != null && Cur.Kind != TK.Semi && !(Cur.Kind == TK.Ident && Starters.Contains(Cur.Value)))
            {
                string name = null;
                if (Cur.Kind == TK.Var && At(1) != null && At(1).IsOp("=")) { name = Cur.Value; p += 2; }
                var e = ExprUntilComma();
                bool output = false;
                if (CurIs("OUTPUT") || CurIs("OUT")) { output = true; p++; }
                s.Args.Add((name, e, output));
                if (Cur != null && Cur.Kind == TK.Comma) { p++; continue; }
                break;
            }
            if (Cur != null && Cur.Kind == TK.Semi) p++;
            return s;
        }

        Stmt CreateProc()
        {
            int start = p;
            p += 2;
            var s = new CreateProcStmt();
            var nameParts = new List<string>();
            if (Cur == null || !Cur.IsName) throw Syntax(Cur?.Text ?? "PROCEDURE");
            nameParts.Add(Cur.Value); p++;
            while (Cur != null && Cur.Kind == TK.Dot && At(1) != null && At(1).IsName) { nameParts.Add(At(1).Value); p += 2; }
            // Only the last part of a dotted name is kept, so dbo.p and x.p both give p. SQL
            // Server keeps them apart by schema.
            s.Name = nameParts.Last();
            bool paren = Cur != null && Cur.Kind == TK.LParen;
            if (paren) p++;
            while (Cur != null && Cur.Kind == TK.Var)
            {
                var pp = new ProcParam { Name = Cur.Value };
                p++;
                if (CurIs("AS")) p++;
                pp.Type = ReadType();
                if (Cur != null && Cur.IsOp("=")) { p++; pp.Default = ExprUntilComma(); }
                if (CurIs("OUTPUT") || CurIs("OUT")) { pp.Output = true; p++; }
                if (CurIs("READONLY")) p++;
                s.Params.Add(pp);
                if (Cur != null && Cur.Kind == TK.Comma) p++;
            }
            if (paren && Cur != null && Cur.Kind == TK.RParen) p++;
            // Procedure options after WITH, such as RECOMPILE or EXECUTE AS, are skipped and have
            // no effect, unlike in SQL Server.
            while (Cur != null && CurIs("WITH")) { p++; while (Cur != null && !CurIs("AS")) p++; }
            if (!CurIs("AS")) throw Syntax(Cur?.Text ?? s.Name);
            p++;
            var body = new List<Stmt>();
            while (Cur != null)
            {
                int before = p;
                var st = Statement();
                if (st != null) body.Add(st);
                if (p == before) throw Syntax(Cur.Text);
            }
            s.Body = body;
            s.Text = Lexer.Join(t.Skip(start));
            return s;
        }
    }
}
