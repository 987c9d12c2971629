// Stand-in for Microsoft SQL Server, for this project's tests and local runs: runs T-SQL batches, RPC calls and stored
// procedures on one SQLite database file (statements are translated by Translator, control flow is interpreted here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn
{
    class Var
    {
        public SqlType Type;
        public object Value;
        public Var(SqlType t, object v) { Type = t; Value = v; }
    }

    /// <summary>State of one client connection (reset by connection pooling's RESETCONNECTION flag).</summary>
    class Session
    {
        public string Database = "master";
        public decimal? Identity;
        public long RowCount;
        public bool NoCount;
        public void Reset() { Identity = null; RowCount = 0; NoCount = false; }
    }

    /// <summary>Execution context of a batch or procedure: its variables and where results go.</summary>
    class Ctx
    {
        public Session Session;
        public TokenWriter W;
        public Dictionary<string, Var> Vars = new Dictionary<string, Var>();
        public int Depth;
        public int ReturnValue;
        public string Proc;
    }

    enum Flow { Normal, Return, Break, Continue }

    class Engine : ITypeOracle
    {
        readonly SqliteConnection conn;
        readonly sqlite3 db;
        readonly object gate = new object();
        readonly Dictionary<string, CreateProcStmt> procs = new Dictionary<string, CreateProcStmt>(StringComparer.OrdinalIgnoreCase);
        Dictionary<string, Dictionary<string, SqlType>> catalog = new Dictionary<string, Dictionary<string, SqlType>>(StringComparer.OrdinalIgnoreCase);
        Dictionary<string, (string Table, List<Tok> Where)> simpleViews = new Dictionary<string, (string, List<Tok>)>(StringComparer.OrdinalIgnoreCase);
        Ctx cur;   // context the oracle answers for (set while a statement is translated)

        public Engine(string dbPath, string schemaPath)
        {
            string full = Path.GetFullPath(dbPath);
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            if (!File.Exists(full) || new FileInfo(full).Length == 0)
                foreach (var side in new[] { "-wal", "-shm", "-journal" }) File.Delete(full + side);   // leftovers of a deleted database
            conn = new SqliteConnection("Data Source=" + full + ";Pooling=False");
            conn.Open();
            db = conn.Handle;
            Functions.Register(conn);
            // one file on disk (no -wal beside it); no fsync: this is a test database
            Exec("PRAGMA journal_mode=DELETE");
            Exec("PRAGMA synchronous=OFF");
            bool fresh = ScalarLong("SELECT count(*) FROM sqlite_master WHERE type IN ('table','view')") == 0;
            string script = File.ReadAllText(schemaPath);
            var batches = Lexer.SplitGo(script);
            if (fresh)
            {
                Console.Error.WriteLine("SqlServer stand-in: creating database " + full + " from " + schemaPath);
                Exec("BEGIN");
                int errors = 0;
                var session = new Session();
                foreach (var b in batches)
                {
                    try { ExecuteBatch(session, b, new TokenWriter()); }
                    catch (Exception e)
                    {
                        errors++;
                        Console.Error.WriteLine("schema batch failed: " + ToSqlError(e, null).Message + "\n" + b.Trim());
                    }
                }
                Exec("COMMIT");
                Console.Error.WriteLine("SqlServer stand-in: schema applied, " + batches.Count + " batches, " + errors + " failed");
            }
            else
            {
                foreach (var b in batches)
                {
                    if (b.IndexOf("PROC", StringComparison.OrdinalIgnoreCase) < 0) continue;
                    try
                    {
                        foreach (var s in Parser.ParseBatch(b))
                            if (s is CreateProcStmt cp) procs[cp.Name] = cp;
                    }
                    catch (Exception e) { Console.Error.WriteLine("procedure not loaded: " + e.Message); }
                }
            }
            LoadCatalog();
        }

        // ------------------------------------------------------------------ entry points

        public void ExecuteBatch(Session s, string sql, TokenWriter w)
        {
            // Every batch and RPC call holds the one gate lock for its whole run, so sessions
            // execute one at a time here, whereas SQL Server runs separate connections
            // concurrently.
            lock (gate)
            {
                var c = new Ctx { Session = s, W = w };
                Run(Parser.ParseBatch(sql), c);
            }
        }

        public void ExecuteRpc(Session s, string proc, List<RpcParam> ps, TokenWriter w)
        {
            lock (gate)
            {
                var c = new Ctx { Session = s, W = w };
                // Only the last dotted part of the name is kept, so a database or schema prefix
                // such as otherdb.dbo.p is dropped and the local procedure p runs; SQL Server
                // resolves the prefix.
                string name = proc.Split('.').Last().Trim('[', ']');
                if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                {
                    if (ps.Count == 0) throw new SqlError(201, "Procedure or function 'sp_executesql' expects parameter '@statement', which was not supplied.");
                    string stmt = SqlType.ToText(ps[0].Value) ?? "";
                    var rest = ps.Skip(1).ToList();
                    if (rest.Count > 0 && (rest[0].Name == "" || rest[0].Name == "@params")) rest.RemoveAt(0);
                    foreach (var p in rest)
                    {
                        // date text compared with datetime columns: store it the way datetimes are kept (as literals are)
                        object v = p.Value is string sv && Dates.LooksLikeDate(sv) && Dates.Parse(sv) is DateTime dv ? Dates.Format(dv) : p.Value;
                        c.Vars[p.Name] = new Var(p.Type, v);
                    }
                    Run(Parser.ParseBatch(stmt), c);
                    w.ReturnStatus(0);
                    for (int i = 0; i < ps.Count; i++)
                        if (ps[i].Output && c.Vars.TryGetValue(ps[i].Name, out var v))
                            w.ReturnValue((ushort)i, ps[i].OriginalName, ps[i].Type, v.Value);
                    return;
                }
                var args = ps.Select(p => (p.Name == "" ? null : p.Name, (object)p.Value, p.Output)).ToList();
                var outs = CallProc(name, args, c, out int ret);
                w.ReturnStatus(ret);
                for (int i = 0; i < ps.Count; i++)
                    if (ps[i].Output && outs.TryGetValue(i, out var val))
                        w.ReturnValue((ushort)i, ps[i].OriginalName, ps[i].Type, val);
            }
        }

        public static SqlError ToSqlError(Exception e, string context)
        {
            if (e is SqlError se) return se;
            if (e is SqliteException sq) return FromSqlite(sq.Message);
            Console.Error.WriteLine("internal error" + (context != null ? " in: " + context : "") + "\n" + e);
            return new SqlError(50000, e.Message);
        }

        static SqlError FromSqlite(string msg)
        {
            var m = System.Text.RegularExpressions.Regex.Match(msg, @"no such table: (?:main\.)?(\S+)");
            if (m.Success) return new SqlError(208, "Invalid object name '" + m.Groups[1].Value + "'.");
            m = System.Text.RegularExpressions.Regex.Match(msg, @"no such column: (\S+)");
            if (m.Success) return new SqlError(207, "Invalid column name '" + m.Groups[1].Value.Split('.').Last() + "'.");
            m = System.Text.RegularExpressions.Regex.Match(msg, @"NOT NULL constraint failed: (\w+)\.(\w+)");
            if (m.Success) return new SqlError(515, "Cannot insert the value NULL into column '" + m.Groups[2].Value + "', table '" + m.Groups[1].Value + "'; column does not allow nulls.");
            // Every SQLite unique failure becomes error 2627 here, including unique-index
            // violations, for which SQL Server raises 2601.
            if (msg.Contains("UNIQUE constraint failed")) return new SqlError(2627, "Violation of PRIMARY KEY or UNIQUE KEY constraint. " + msg);
            if (msg.Contains("syntax error")) return new SqlError(102, "Incorrect syntax: " + msg);
            return new SqlError(50000, msg);
        }

        // ------------------------------------------------------------------ interpreter

        Flow Run(List<Stmt> list, Ctx c)
        {
            foreach (var s in list)
            {
                var f = Run(s, c);
                if (f != Flow.Normal) return f;
            }
            return Flow.Normal;
        }

        Flow Run(Stmt s, Ctx c)
        {
            switch (s)
            {
                case SqlStmt q: RunSql(q.Toks, c); return Flow.Normal;
                case BlockStmt b: return Run(b.Body, c);
                case IfStmt i:
                    if (Cond(i.Cond, c)) return Run(i.Then, c);
                    return i.Else != null ? Run(i.Else, c) : Flow.Normal;
                case WhileStmt wh:
                    for (int n = 0; Cond(wh.Cond, c); n++)
                    {
                        // A WHILE loop that is still true after a million rounds raises an error
                        // here; SQL Server puts no limit on the number of iterations.
                        if (n > 1000000) throw new SqlError("WHILE loop ran too long");
                        var f = Run(wh.Body, c);
                        if (f == Flow.Break) break;
                        if (f == Flow.Return) return f;
                        // Flow.Continue: next round
                    }
                    return Flow.Normal;
                case DeclareStmt d:
                    foreach (var (name, type, init) in d.Vars)
                        c.Vars[name] = new Var(type, init == null ? null : type.Convert(Eval(init, c, out _)));
                    return Flow.Normal;
                case SetVarStmt sv:
                    {
                        var v = GetVar(c, sv.Name);
                        object val = Eval(sv.Expr, c, out _);
                        if (sv.Op != "=")
                        {
                            var expr = new List<Tok> { new Tok(TK.Var, sv.Name, sv.Name, false), new Tok(TK.Op, sv.Op.Substring(0, 1), sv.Op.Substring(0, 1), true), Tok.Sym(TK.LParen, "(", true) };
                            expr.AddRange(sv.Expr); expr.Add(Tok.Sym(TK.RParen, ")"));
                            val = Eval(expr, c, out _);
                        }
                        v.Value = v.Type.Convert(val);
                        return Flow.Normal;
                    }
                case ReturnStmt r:
                    c.ReturnValue = r.Expr == null ? 0 : (int)(SqlType.Int.Convert(Eval(r.Expr, c, out _)) ?? 0);
                    return Flow.Return;
                case ExecStringStmt es:
                    {
                        string sql = SqlType.ToText(Eval(es.Expr, c, out _)) ?? "";
                        var inner = new Ctx { Session = c.Session, W = c.W, Depth = c.Depth + 1, Proc = c.Proc };
                        Nest(inner);
                        Run(Parser.ParseBatch(sql), inner);
                        return Flow.Normal;
                    }
                case ExecProcStmt ep: ExecProc(ep, c); return Flow.Normal;
                // A procedure created by a batch at run time lives only in the in-memory procs
                // dictionary. On restart with an existing file, the procedures come back only from
                // the schema script. SQL Server keeps created procedures in the database itself.
                case CreateProcStmt cp: procs[cp.Name] = cp; return Flow.Normal;
                case NoopStmt _: return Flow.Normal;
                case FlowStmt fs: return fs.Flow;
                case SetOptionStmt so:
                    // SET options other than NOCOUNT are accepted and have no effect here, unlike
                    // SQL Server, which applies them to the session.
                    if (so.Name == "NOCOUNT") c.Session.NoCount = so.On;
                    return Flow.Normal;
            }
            throw new SqlError("unsupported statement");
        }

        static void Nest(Ctx c)
        {
            if (c.Depth > 32) throw new SqlError(217, "Maximum stored procedure, function, trigger, or view nesting level exceeded (limit 32).");
        }

        Var GetVar(Ctx c, string name)
        {
            if (!c.Vars.TryGetValue(name, out var v)) throw new SqlError(137, "Must declare the scalar variable \"" + name + "\".");
            return v;
        }

        void ExecProc(ExecProcStmt ep, Ctx c)
        {
            string name = ep.Proc.Last().Kind == TK.Var ? SqlType.ToText(GetVar(c, ep.Proc.Last().Value).Value) : ep.Proc.Last().Value;
            if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                var inner = new Ctx { Session = c.Session, W = c.W, Depth = c.Depth + 1, Proc = c.Proc };
                Nest(inner);
                string sql = SqlType.ToText(Eval(ep.Args[0].Expr, c, out _)) ?? "";
                var outputs = new List<(string inner, string outer)>();
                if (ep.Args.Count > 1)
                {
                    var decl = Lexer.Lex(SqlType.ToText(Eval(ep.Args[1].Expr, c, out _)) ?? "");
                    var declared = ParseParamDecl(decl);
                    int pos = 0;
                    foreach (var a in ep.Args.Skip(2))
                    {
                        var pp = a.Name != null ? declared.FirstOrDefault(d => d.Name == a.Name) : (pos < declared.Count ? declared[pos] : null);
                        pos++;
                        if (pp == null) throw new SqlError(8145, a.Name + " is not a parameter for procedure sp_executesql.");
                        inner.Vars[pp.Name] = new Var(pp.Type, pp.Type.Convert(Eval(a.Expr, c, out _)));
                        if (a.Output && a.Expr.Count == 1 && a.Expr[0].Kind == TK.Var) outputs.Add((pp.Name, a.Expr[0].Value));
                    }
                    foreach (var d in declared) if (!inner.Vars.ContainsKey(d.Name)) inner.Vars[d.Name] = new Var(d.Type, null);
                }
                Run(Parser.ParseBatch(sql), inner);
                foreach (var (i, o) in outputs) { var v = GetVar(c, o); v.Value = v.Type.Convert(inner.Vars[i].Value); }
                if (ep.ResultVar != null) GetVar(c, ep.ResultVar).Value = 0;
                return;
            }
            var args = ep.Args.Select(a => (a.Name, Eval(a.Expr, c, out _), a.Output)).ToList();
            var outs = CallProc(name, args, c, out int ret);
            for (int i = 0; i < ep.Args.Count; i++)
            {
                var a = ep.Args[i];
                if (a.Output && a.Expr.Count == 1 && a.Expr[0].Kind == TK.Var && outs.TryGetValue(i, out var val))
                {
                    var v = GetVar(c, a.Expr[0].Value); v.Value = v.Type.Convert(val);
                }
            }
            if (ep.ResultVar != null) GetVar(c, ep.ResultVar).Value = ret;
        }

        static List<ProcParam> ParseParamDecl(List<Tok> t)
        {
            var res = new List<ProcParam>();
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].Kind != TK.Var) continue;
                var p = new ProcParam { Name = t[i].Value };
                int j = i + 1;
                if (j < t.Count && t[j].Is("AS")) j++;
                var sb = new System.Text.StringBuilder();
                if (j < t.Count) sb.Append(t[j++].Value);
                if (j < t.Count && t[j].Kind == TK.LParen) { while (j < t.Count && t[j].Kind != TK.RParen) sb.Append(t[j++].Text); sb.Append(')'); j++; }
                p.Type = SqlType.Parse(sb.ToString()) ?? SqlType.NVarChar;
                while (j < t.Count && t[j].Kind != TK.Comma) { if (t[j].Is("OUTPUT") || t[j].Is("OUT")) p.Output = true; j++; }
                res.Add(p);
                i = j;
            }
            return res;
        }

        /// <summary>Runs a stored procedure. args: (name or null for positional, value, output). Returns output values by argument index.</summary>
        Dictionary<int, object> CallProc(string name, List<(string Name, object Value, bool Output)> args, Ctx caller, out int ret)
        {
            if (!procs.TryGetValue(name, out var proc))
                throw new SqlError(2812, "Could not find stored procedure '" + name + "'.");
            var c = new Ctx { Session = caller.Session, W = caller.W, Depth = caller.Depth + 1, Proc = proc.Name };
            Nest(c);
            var bound = new Dictionary<string, int>();
            int positional = 0;
            for (int i = 0; i < args.Count; i++)
            {
                string pn;
                if (args[i].Name != null)
                {
                    pn = args[i].Name;
                    if (!proc.Params.Any(p => p.Name == pn))
                        throw new SqlError(8145, pn + " is not a parameter for procedure " + proc.Name + ".");
                }
                else
                {
                    if (positional >= proc.Params.Count) throw new SqlError(8144, "Procedure or function " + proc.Name + " has too many arguments specified.");
                    pn = proc.Params[positional++].Name;
                }
                bound[pn] = i;
            }
            foreach (var p in proc.Params)
            {
                object v;
                if (bound.TryGetValue(p.Name, out int ai)) v = args[ai].Value;
                else if (p.Default != null) v = Eval(p.Default, c, out _);
                else if (p.Output) v = null;
                else throw new SqlError(201, "Procedure or function '" + proc.Name + "' expects parameter '" + p.Name + "', which was not supplied.");
                c.Vars[p.Name] = new Var(p.Type, p.Type.Convert(v));
            }
            Run(proc.Body, c);
            ret = c.ReturnValue;
            var outs = new Dictionary<int, object>();
            foreach (var kv in bound)
                if (args[kv.Value].Output) outs[kv.Value] = c.Vars[kv.Key].Value;
            return outs;
        }

        bool Cond(List<Tok> cond, Ctx c)
        {
            var t = new List<Tok> { Tok.Word("CASE"), Tok.Word("WHEN") };
            t.AddRange(cond);
            t.AddRange(new[] { Tok.Word("THEN"), Tok.Word("1"), Tok.Word("ELSE"), Tok.Word("0"), Tok.Word("END") });
            var v = Eval(t, c, out _);
            return v != null && SqlType.ToLong(v) != 0;
        }

        /// <summary>Evaluates an expression as SELECT expr; returns the value converted to its inferred type.</summary>
        object Eval(List<Tok> expr, Ctx c, out SqlType type)
        {
            var t = new List<Tok> { Tok.Word("SELECT") };
            t.AddRange(expr);
            var r = Query(t, c);
            type = r.Cols[0].Type;
            return r.Rows.Count == 0 ? null : type.Convert(r.Rows[0][0]);
        }

        // ------------------------------------------------------------------ statements

        void RunSql(List<Tok> t, Ctx c)
        {
            if (t.Count == 0) return;
            string first = t[0].Kind == TK.Ident ? t[0].Upper : "";
            string second = t.Count > 1 ? t[1].Value.ToUpperInvariant() : "";
            switch (first)
            {
                case "CREATE":
                    if (second == "TABLE") { Exec(CreateTableSql(t, c)); LoadCatalog(); return; }
                    Exec(Translate(t.Where(x => !x.Is("CLUSTERED") && !x.Is("NONCLUSTERED")).ToList(), c, out _));
                    LoadCatalog();
                    return;
                case "DROP":
                    // Dropping a procedure that does not exist does nothing here, where SQL Server
                    // raises error 3701.
                    if (second == "PROCEDURE" || second == "PROC") { procs.Remove(t.Last().Value); return; }
                    Exec(Translate(t, c, out _)); LoadCatalog();
                    return;
                case "ALTER":
                    Exec(Translate(t, c, out _)); LoadCatalog();
                    return;
                case "TRUNCATE":
                    {
                        string table = t.Last().Value;
                        Exec("DELETE FROM \"" + table + "\"");
                        Exec("DELETE FROM sqlite_sequence WHERE name = '" + table.Replace("'", "''") + "' COLLATE NOCASE");
                        return;
                    }
                // BACKUP writes a copy as a SQLite database file and first deletes any file
                // already at the path. SQL Server writes its own backup format and, without INIT,
                // appends a backup set to an existing file.
                case "BACKUP": Backup(t, c); return;
                case "SELECT":
                    {
                        int k = 1;
                        if (k < t.Count && (t[k].Is("DISTINCT") || t[k].Is("ALL"))) k++;
                        if (k < t.Count && t[k].Is("TOP")) k += t[k + 1].Kind == TK.LParen ? Translator.MatchParen(t, k + 1) - k + 1 : 2;
                        if (k + 1 < t.Count && t[k].Kind == TK.Var && t[k + 1].IsOp("=")) { SelectAssign(t, k, c); return; }
                        break;
                    }
            }
            if (first == "UPDATE" || first == "DELETE" || first == "INSERT") t = RetargetView(t);
            var r = Query(t, c);
            c.Session.RowCount = r.Cols.Count > 0 ? r.Rows.Count : r.Changes;
            if (r.Cols.Count > 0)
            {
                c.W.ResultSet(r.Cols, r.Rows);
                c.W.StatementDone(TokenWriter.CmdSelect, r.Rows.Count, !c.Session.NoCount);
            }
            else if (first == "INSERT" || first == "UPDATE" || first == "DELETE")
            {
                ushort cmd = first == "INSERT" ? TokenWriter.CmdInsert : first == "UPDATE" ? TokenWriter.CmdUpdate : TokenWriter.CmdDelete;
                c.W.StatementDone(cmd, r.Changes, !c.Session.NoCount);
            }
        }

        /// <summary>
        /// SQL Server updates a single-table view (MT_Proclass) through to its table; SQLite cannot, so DML on such a view is
        /// rewritten to its table, with the view's WHERE added for UPDATE and DELETE.
        /// </summary>
        List<Tok> RetargetView(List<Tok> t)
        {
            int at = 1;
            if (at < t.Count && (t[at].Is("INTO") || t[at].Is("FROM"))) at++;
            if (at >= t.Count || !t[at].IsName || !simpleViews.TryGetValue(t[at].Value, out var view)) return t;
            var res = new List<Tok>(t.Take(at)) { Tok.Word(view.Table) };
            var rest = t.Skip(at + 1).ToList();
            if (t[0].Is("INSERT") || view.Where.Count == 0) { res.AddRange(rest); return res; }
            int depth = 0, w = -1;
            for (int i = 0; i < rest.Count && w < 0; i++)
            {
                if (rest[i].Kind == TK.LParen) depth++;
                else if (rest[i].Kind == TK.RParen) depth--;
                else if (depth == 0 && rest[i].Is("WHERE")) w = i;
            }
            if (w < 0) { res.AddRange(rest); res.Add(Tok.Word("WHERE")); res.AddRange(view.Where); return res; }
            res.AddRange(rest.Take(w + 1));
            res.Add(Tok.Sym(TK.LParen, "(", true)); res.AddRange(rest.Skip(w + 1)); res.Add(Tok.Sym(TK.RParen, ")"));
            res.Add(Tok.Word("AND")); res.Add(Tok.Sym(TK.LParen, "(", true)); res.AddRange(view.Where); res.Add(Tok.Sym(TK.RParen, ")"));
            return res;
        }

        /// <summary>Views of the form SELECT col, col ... FROM table [WHERE ...] (no joins, aliases, DISTINCT or grouping).</summary>
        static (string Table, List<Tok> Where)? SimpleView(List<Tok> t)
        {
            int asAt = t.FindIndex(x => x.Is("AS"));
            if (asAt < 0 || asAt + 1 >= t.Count || !t[asAt + 1].Is("SELECT")) return null;
            int from = t.FindIndex(asAt, x => x.Is("FROM"));
            if (from < 0 || from + 1 >= t.Count || !t[from + 1].IsName) return null;
            for (int i = asAt + 2; i < from; i++)
                if (!(t[i].IsName && !t[i].Is("DISTINCT") && !t[i].Is("TOP") && !t[i].Is("AS")) && t[i].Kind != TK.Comma) return null;
            int k = from + 2;
            var where = new List<Tok>();
            if (k < t.Count)
            {
                if (!t[k].Is("WHERE")) return null;
                where = t.Skip(k + 1).ToList();
                if (where.Any(x => x.Is("GROUP") || x.Is("UNION") || x.Is("ORDER"))) return null;
            }
            return (t[from + 1].Value, where);
        }

        /// <summary>SELECT @a = expr, @b = expr [FROM ...]: runs the select and keeps the last row's values.</summary>
        void SelectAssign(List<Tok> t, int k, Ctx c)
        {
            var q = t.Take(k).ToList();
            var targets = new List<string>();
            int depth = 0, caseDepth = 0;
            bool expectTarget = true;
            int i = k;
            for (; i < t.Count; i++)
            {
                var x = t[i];
                if (x.Kind == TK.LParen) depth++;
                else if (x.Kind == TK.RParen) depth--;
                else if (depth == 0 && x.Is("CASE")) caseDepth++;
                else if (depth == 0 && x.Is("END") && caseDepth > 0) caseDepth--;
                if (depth == 0 && caseDepth == 0 && x.Kind == TK.Ident && (x.Is("FROM") || x.Is("WHERE") || x.Is("ORDER") || x.Is("GROUP"))) break;
                if (expectTarget && x.Kind == TK.Var && i + 1 < t.Count && t[i + 1].IsOp("="))
                {
                    targets.Add(x.Value); i++; expectTarget = false; continue;
                }
                if (depth == 0 && x.Kind == TK.Comma) expectTarget = true;
                q.Add(x);
            }
            q.AddRange(t.Skip(i));
            var r = Query(q, c);
            c.Session.RowCount = r.Rows.Count;
            if (r.Rows.Count == 0) return;
            var last = r.Rows[r.Rows.Count - 1];
            for (int j = 0; j < targets.Count && j < last.Length; j++)
            {
                var v = GetVar(c, targets[j]);
                v.Value = v.Type.Convert(r.Cols[j].Type.Convert(last[j]));
            }
        }

        void Backup(List<Tok> t, Ctx c)
        {
            int at = t.FindIndex(x => x.Is("DISK"));
            if (at < 0 || at + 2 >= t.Count) throw new SqlError(102, "Incorrect syntax near 'BACKUP'.");
            var pathTok = t[at + 2];
            string path = pathTok.Kind == TK.Var ? SqlType.ToText(GetVar(c, pathTok.Value).Value) : pathTok.Value;
            if (string.IsNullOrEmpty(path)) throw new SqlError(3201, "Cannot open backup device ''.");
            path = path.Replace('\\', Path.DirectorySeparatorChar);
            try
            {
                string dir = Path.GetDirectoryName(Path.GetFullPath(path));
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                if (File.Exists(path)) File.Delete(path);
                using (var dest = new SqliteConnection("Data Source=" + path + ";Pooling=False"))
                {
                    dest.Open();
                    conn.BackupDatabase(dest);
                }
            }
            catch (Exception e)
            {
                throw new SqlError(3201, "Cannot open backup device '" + path + "'. " + e.Message);
            }
        }

        string CreateTableSql(List<Tok> t, Ctx c)
        {
            int open = t.FindIndex(x => x.Kind == TK.LParen);
            int close = Translator.MatchParen(t, open);
            var nameToks = t.Skip(2).Take(open - 2).Where(x => x.IsName && !x.Value.Equals("dbo", StringComparison.OrdinalIgnoreCase)).ToList();
            string table = nameToks.Last().Value;
            var defs = Translator.SplitArgs(t, open + 1, close);
            string identity = null;
            var outDefs = new List<string>();
            foreach (var d in defs)
            {
                if (d.Count == 0) continue;
                var head = d[0];
                if (head.Kind == TK.Ident && (head.Is("CONSTRAINT") || head.Is("PRIMARY") || head.Is("UNIQUE") || head.Is("FOREIGN") || head.Is("CHECK") || head.Is("INDEX")))
                {
                    // table constraint: drop CLUSTERED, and WITH (...) / ON [PRIMARY] storage clauses
                    var dd = d.Where(x => !x.Is("CLUSTERED") && !x.Is("NONCLUSTERED")).ToList();
                    int cut = dd.FindIndex(x => x.Is("WITH"));
                    for (int i = 0; i + 1 < dd.Count && cut < 0; i++) if (dd[i].Is("ON") && dd[i + 1].Is("PRIMARY")) cut = i;
                    if (cut > 0) dd = dd.Take(cut).ToList();
                    if (dd.Any(x => x.Is("PRIMARY")) && identity != null && dd.Any(x => x.Value.Equals(identity, StringComparison.OrdinalIgnoreCase))) continue;
                    outDefs.Add(Translate(dd, c, out _));
                    continue;
                }
                // column: name type[(args)] constraints...
                string col = head.Value;
                int k = 1;
                var typeText = new System.Text.StringBuilder(d[k].Value);
                k++;
                if (k < d.Count && d[k].Kind == TK.LParen)
                {
                    int e = Translator.MatchParen(d, k);
                    string args = Lexer.Join(d.GetRange(k, e - k + 1)).Replace(" ", "");
                    if (!args.Equals("(max)", StringComparison.OrdinalIgnoreCase)) typeText.Append(args);
                    k = e + 1;
                }
                var type = SqlType.Parse(typeText.ToString());
                var rest = new List<Tok>();
                bool isIdentity = false;
                for (; k < d.Count; k++)
                {
                    var x = d[k];
                    // The IDENTITY(seed, increment) arguments are skipped, and the column becomes
                    // an AUTOINCREMENT rowid numbered from 1 by 1. SQL Server honours the declared
                    // seed and increment.
                    if (x.Is("IDENTITY")) { isIdentity = true; if (k + 1 < d.Count && d[k + 1].Kind == TK.LParen) k = Translator.MatchParen(d, k + 1); continue; }
                    if (x.Is("CLUSTERED") || x.Is("NONCLUSTERED") || x.Is("ROWGUIDCOL")) continue;
                    // The column's COLLATE clause is dropped, and any string column gets NOCASE
                    // below. A column declared with a case-sensitive collation therefore compares
                    // case-insensitively here, unlike in SQL Server.
                    if (x.Is("COLLATE")) { k++; continue; }
                    if (x.Is("DEFAULT") && k + 2 < d.Count && d[k + 1].Kind == TK.Ident && d[k + 2].Kind == TK.LParen)
                    {
                        int e = Translator.MatchParen(d, k + 2);
                        rest.Add(x); rest.Add(Tok.Sym(TK.LParen, "(", true));
                        rest.AddRange(d.GetRange(k + 1, e - k)); rest.Add(Tok.Sym(TK.RParen, ")"));
                        k = e; continue;
                    }
                    rest.Add(x);
                }
                string restSql = Translate(rest, c, out _);
                if (isIdentity)
                {
                    identity = col;
                    restSql = System.Text.RegularExpressions.Regex.Replace(restSql, @"\b(PRIMARY\s+KEY|NOT\s+NULL|NULL)\b", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    outDefs.Add("\"" + col + "\" INTEGER PRIMARY KEY AUTOINCREMENT " + restSql);
                }
                else
                {
                    string collate = type != null && type.IsString ? " COLLATE NOCASE" : "";
                    outDefs.Add("\"" + col + "\" " + typeText + collate + " " + restSql);
                }
            }
            return "CREATE TABLE \"" + table + "\" (\n  " + string.Join(",\n  ", outDefs) + "\n)";
        }

        // ------------------------------------------------------------------ SQLite execution

        class Result
        {
            public List<Column> Cols = new List<Column>();
            public List<object[]> Rows = new List<object[]>();
            public int Changes;
        }

        string Translate(List<Tok> t, Ctx c, out HashSet<string> used)
        {
            used = new HashSet<string>();
            var saved = cur;
            cur = c;
            try { return Translator.Translate(t, this, used); }
            finally { cur = saved; }
        }

        Result Query(List<Tok> t, Ctx c)
        {
            string sql = Translate(t, c, out var used);
            var res = new Result();
            int rc = raw.sqlite3_prepare_v2(db, sql, out sqlite3_stmt st, out string tail);
            if (rc != raw.SQLITE_OK) throw Fail(sql, t);
            using (st)
            {
                int np = raw.sqlite3_bind_parameter_count(st);
                for (int i = 1; i <= np; i++)
                {
                    string name = raw.sqlite3_bind_parameter_name(st, i).utf8_to_string();
                    var v = GetVar(c, name.ToLowerInvariant());
                    Bind(st, i, SqlType.ToSqlite(v.Value));
                }
                int n = raw.sqlite3_column_count(st);
                while (true)
                {
                    rc = raw.sqlite3_step(st);
                    if (rc == raw.SQLITE_DONE) break;
                    if (rc != raw.SQLITE_ROW) throw Fail(sql, t);
                    var row = new object[n];
                    for (int i = 0; i < n; i++) row[i] = ColumnValue(st, i);
                    res.Rows.Add(row);
                }
                if (n > 0) res.Cols = Describe(st, n, t, res.Rows, c);
                else
                {
                    res.Changes = raw.sqlite3_changes(db);
                    // @@IDENTITY takes the last rowid after any INSERT that changed rows, even
                    // into a table without an identity column. In that case SQL Server sets
                    // @@IDENTITY to NULL.
                    if (t[0].Is("INSERT") && res.Changes > 0) c.Session.Identity = raw.sqlite3_last_insert_rowid(db);
                }
            }
            return res;
        }

        Exception Fail(string sql, List<Tok> t)
        {
            string msg = raw.sqlite3_errmsg(db).utf8_to_string();
            var err = msg.StartsWith("SqlError:") ? new SqlError(msg.Substring(9)) : FromSqlite(msg);
            Console.Error.WriteLine("statement failed: " + msg + "\n  T-SQL:  " + Lexer.Join(t) + "\n  SQLite: " + sql);
            return err;
        }

        static void Bind(sqlite3_stmt st, int i, object v)
        {
            switch (v)
            {
                case null: raw.sqlite3_bind_null(st, i); break;
                case long l: raw.sqlite3_bind_int64(st, i, l); break;
                case double d: raw.sqlite3_bind_double(st, i, d); break;
                case byte[] b: raw.sqlite3_bind_blob(st, i, b); break;
                default: raw.sqlite3_bind_text(st, i, v.ToString()); break;
            }
        }

        static object ColumnValue(sqlite3_stmt st, int i)
        {
            switch (raw.sqlite3_column_type(st, i))
            {
                case raw.SQLITE_INTEGER: return raw.sqlite3_column_int64(st, i);
                case raw.SQLITE_FLOAT: return raw.sqlite3_column_double(st, i);
                case raw.SQLITE_TEXT: return raw.sqlite3_column_text(st, i).utf8_to_string();
                case raw.SQLITE_BLOB: return raw.sqlite3_column_blob(st, i).ToArray();
                default: return null;
            }
        }

        void Exec(string sql)
        {
            int rc = raw.sqlite3_exec(db, sql, null, null, out string err);
            if (rc != raw.SQLITE_OK)
            {
                Console.Error.WriteLine("statement failed: " + err + "\n  SQLite: " + sql);
                throw FromSqlite(err ?? "error " + rc);
            }
        }

        long ScalarLong(string sql)
        {
            using (var cmd = conn.CreateCommand()) { cmd.CommandText = sql; return Convert.ToInt64(cmd.ExecuteScalar()); }
        }

        // ------------------------------------------------------------------ types

        void LoadCatalog()
        {
            var cat = new Dictionary<string, Dictionary<string, SqlType>>(StringComparer.OrdinalIgnoreCase);
            var names = new List<string>();
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT name FROM sqlite_master WHERE type IN ('table','view') AND name NOT LIKE 'sqlite_%'";
                using (var r = cmd.ExecuteReader()) while (r.Read()) names.Add(r.GetString(0));
            }
            foreach (var n in names)
            {
                var cols = new Dictionary<string, SqlType>(StringComparer.OrdinalIgnoreCase);
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "PRAGMA table_info(\"" + n.Replace("\"", "\"\"") + "\")";
                    using (var r = cmd.ExecuteReader())
                        while (r.Read()) cols[r.GetString(1)] = SqlType.Parse(r.IsDBNull(2) ? "" : r.GetString(2));
                }
                cat[n] = cols;
            }
            catalog = cat;
            var views = new Dictionary<string, (string, List<Tok>)>(StringComparer.OrdinalIgnoreCase);
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT name, sql FROM sqlite_master WHERE type = 'view'";
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                    {
                        var v = SimpleView(Lexer.Lex(r.GetString(1)));
                        if (v != null) views[r.GetString(0)] = v.Value;
                    }
            }
            simpleViews = views;
        }

        public SqlType VarType(string name) => cur != null && cur.Vars.TryGetValue(name, out var v) ? v.Type : null;

        public SqlType ColumnType(string column, IList<Tok> scope)
        {
            SqlType found = null;
            bool any = false;
            foreach (var tk in scope)
            {
                if (!tk.IsName || !catalog.TryGetValue(tk.Value, out var cols)) continue;
                if (cols.TryGetValue(column, out var ty) && ty != null) return ty;
            }
            foreach (var cols in catalog.Values)
            {
                if (!cols.TryGetValue(column, out var ty) || ty == null) continue;
                if (!any) { found = ty; any = true; }
                else if (found.IsString != ty.IsString) return null;
            }
            return found;
        }

        public object SysVar(string name)
        {
            switch (name)
            {
                case "@@IDENTITY": return cur?.Session.Identity;
                case "@@ROWCOUNT": return cur?.Session.RowCount ?? 0;
                // @@ERROR and @@TRANCOUNT are always 0 here. SQL Server reports the last
                // statement's error number and the count of open transactions.
                case "@@ERROR": case "@@TRANCOUNT": return 0L;
                // Any other @@ name, such as @@VERSION or @@SPID, raises error 137 here, though
                // SQL Server defines these names.
                default: throw new SqlError(137, "Must declare the scalar variable \"" + name + "\".");
            }
        }

        class Item { public List<Tok> Expr; public string Alias; public bool Star; }

        /// <summary>The select list of a SELECT statement's outer level (null if not a plain SELECT).</summary>
        static List<Item> SelectItems(List<Tok> t, int start = 0)
        {
            if (start >= t.Count || !t[start].Is("SELECT")) return null;
            int k = start + 1;
            if (k < t.Count && (t[k].Is("DISTINCT") || t[k].Is("ALL"))) k++;
            if (k < t.Count && t[k].Is("TOP")) { k++; k = k < t.Count && t[k].Kind == TK.LParen ? Translator.MatchParen(t, k) + 1 : k + 1; if (k < t.Count && t[k].Is("PERCENT")) k++; }
            var items = new List<Item>();
            var curr = new List<Tok>();
            int depth = 0, caseDepth = 0;
            for (; k < t.Count; k++)
            {
                var x = t[k];
                if (x.Kind == TK.LParen) depth++;
                else if (x.Kind == TK.RParen) { if (depth == 0) break; depth--; }
                else if (depth == 0 && x.Is("CASE")) caseDepth++;
                else if (depth == 0 && x.Is("END") && caseDepth > 0) caseDepth--;
                else if (depth == 0 && caseDepth == 0 && (x.Is("FROM") || x.Is("WHERE") || x.Is("ORDER") || x.Is("GROUP") || x.Is("UNION") || x.Is("INTO") || x.Is("HAVING"))) break;
                if (depth == 0 && x.Kind == TK.Comma) { items.Add(MakeItem(curr)); curr = new List<Tok>(); continue; }
                curr.Add(x);
            }
            if (curr.Count > 0) items.Add(MakeItem(curr));
            return items;
        }

        static Item MakeItem(List<Tok> e)
        {
            var it = new Item { Expr = e };
            if (e.Count > 0 && e.Last().IsOp("*")) { it.Star = true; return it; }
            if (e.Count >= 3 && e[e.Count - 2].Is("AS")) { it.Alias = e.Last().Value; it.Expr = e.Take(e.Count - 2).ToList(); }
            else if (e.Count >= 3 && e[0].IsName && e[1].IsOp("=")) { it.Alias = e[0].Value; it.Expr = e.Skip(2).ToList(); }
            else if (e.Count >= 2 && (e.Last().IsName || e.Last().Kind == TK.String) && !e.Last().Is("END")
                     && (e[e.Count - 2].Kind == TK.RParen || e[e.Count - 2].IsName || e[e.Count - 2].Kind == TK.Number || e[e.Count - 2].Kind == TK.String
                         || e[e.Count - 2].Kind == TK.Var || e[e.Count - 2].Kind == TK.SysVar || e[e.Count - 2].Is("END")))
            { it.Alias = e.Last().Value; it.Expr = e.Take(e.Count - 1).ToList(); }
            return it;
        }

        static bool IsColumnRef(List<Tok> e) =>
            (e.Count == 1 && e[0].IsName) || (e.Count == 3 && e[0].IsName && e[1].Kind == TK.Dot && e[2].IsName);

        List<Column> Describe(sqlite3_stmt st, int n, List<Tok> t, List<object[]> rows, Ctx c)
        {
            var items = SelectItems(t);
            bool useItems = items != null && !items.Any(x => x.Star) && items.Count == n;
            var cols = new List<Column>();
            var saved = cur; cur = c;
            try
            {
                for (int i = 0; i < n; i++)
                {
                    string name = raw.sqlite3_column_name(st, i).utf8_to_string() ?? "";
                    var type = SqlType.Parse(raw.sqlite3_column_decltype(st, i).utf8_to_string());
                    if (useItems)
                    {
                        var it = items[i];
                        if (type == null || !IsColumnRef(it.Expr)) type = Infer(it.Expr, t) ?? type;
                        if (it.Alias != null) name = it.Alias;
                        else if (IsColumnRef(it.Expr)) name = it.Expr.Last().Value;
                        else name = "";
                    }
                    cols.Add(new Column(name, type ?? FromValues(rows, i)));
                }
            }
            finally { cur = saved; }
            return cols;
        }

        static int Rank(SqlType t)
        {
            switch (t.Kind)
            {
                case SqlKind.DateTime: return 10;
                case SqlKind.Float: return 9;
                case SqlKind.Real: return 8;
                case SqlKind.Decimal: return 7;
                case SqlKind.Money: return 6;
                case SqlKind.BigInt: return 5;
                case SqlKind.Int: return 4;
                case SqlKind.SmallInt: return 3;
                case SqlKind.TinyInt: return 2;
                default: return 1;
            }
        }

        /// <summary>Operands of an expression joined by + - * / % at its top level (one part if there is no such operator).</summary>
        static List<List<Tok>> SplitArithmetic(List<Tok> e)
        {
            var parts = new List<List<Tok>>();
            var curr = new List<Tok>();
            int depth = 0, caseDepth = 0;
            for (int i = 0; i < e.Count; i++)
            {
                var x = e[i];
                if (x.Kind == TK.LParen) depth++;
                else if (x.Kind == TK.RParen) depth--;
                else if (depth == 0 && x.Is("CASE")) caseDepth++;
                else if (depth == 0 && x.Is("END")) caseDepth--;
                bool op = depth == 0 && caseDepth == 0 && x.Kind == TK.Op && (x.Text == "+" || x.Text == "-" || x.Text == "*" || x.Text == "/" || x.Text == "%")
                          && curr.Count > 0 && curr.Last().Kind != TK.Op;
                if (op) { parts.Add(curr); curr = new List<Tok>(); continue; }
                curr.Add(x);
            }
            parts.Add(curr);
            return parts;
        }

        static SqlType FromValues(List<object[]> rows, int i)
        {
            bool anyLong = false, big = false, anyDouble = false, anyText = false, anyBlob = false;
            foreach (var r in rows)
            {
                switch (r[i])
                {
                    case long l: anyLong = true; if (l < int.MinValue || l > int.MaxValue) big = true; break;
                    case double _: anyDouble = true; break;
                    case string _: anyText = true; break;
                    case byte[] _: anyBlob = true; break;
                }
            }
            if (anyText) return SqlType.NVarChar;
            if (anyBlob) return new SqlType(SqlKind.Binary);
            if (anyDouble) return SqlType.Float;
            if (anyLong) return big ? SqlType.BigInt : SqlType.Int;
            return SqlType.Int;
        }

        /// <summary>SQL Server type of a select-list expression (null when unknown).</summary>
        SqlType Infer(List<Tok> e, List<Tok> scope)
        {
            if (e.Count == 0) return null;
            if (e.Count == 1)
            {
                var x = e[0];
                switch (x.Kind)
                {
                    case TK.Number: return x.Text.Contains('.') ? new SqlType(SqlKind.Decimal) { Precision = 38, Scale = (byte)(x.Text.Length - x.Text.IndexOf('.') - 1) } : long.TryParse(x.Text, out long l) && (l > int.MaxValue) ? SqlType.BigInt : SqlType.Int;
                    case TK.String: return x.National ? SqlType.NVarChar : SqlType.VarChar;
                    case TK.Var: return VarType(x.Value);
                    case TK.SysVar: return x.Value == "@@identity" ? SqlType.Identity : SqlType.Int;
                    case TK.Ident: case TK.QIdent: return ColumnType(x.Value, scope);
                }
                return null;
            }
            if (IsColumnRef(e)) return ColumnType(e[2].Value, scope);
            var parts = SplitArithmetic(e);
            if (parts.Count > 1)
            {
                var types = parts.Select(x => Infer(x, scope)).ToList();
                if (types.Any(x => x == null)) return null;
                if (types.All(x => x.IsString)) return SqlType.NVarChar;
                var best = types.Where(x => !x.IsString).OrderByDescending(Rank).First();
                if (best.Kind == SqlKind.Decimal)
                    return new SqlType(SqlKind.Decimal) { Precision = 38, Scale = types.Where(x => x.Kind == SqlKind.Decimal || x.Kind == SqlKind.Money).Max(x => x.Scale) };
                return best.Kind == SqlKind.TinyInt || best.Kind == SqlKind.SmallInt || best.Kind == SqlKind.Bit ? SqlType.Int : best;
            }
            if (e[0].Is("CASE") && e.Last().Is("END"))
            {
                int depth = 0;
                for (int i = 1; i < e.Count; i++)
                {
                    if (e[i].Kind == TK.LParen) depth++;
                    else if (e[i].Kind == TK.RParen) depth--;
                    else if (depth == 0 && (e[i].Is("THEN") || e[i].Is("ELSE")))
                    {
                        var branch = new List<Tok>();
                        int d2 = 0, j = i + 1;
                        for (; j < e.Count; j++)
                        {
                            if (e[j].Kind == TK.LParen) d2++; else if (e[j].Kind == TK.RParen) d2--;
                            if (d2 == 0 && (e[j].Is("WHEN") || e[j].Is("ELSE") || (e[j].Is("END") && j == e.Count - 1))) break;
                            branch.Add(e[j]);
                        }
                        var bt = Infer(branch, scope);
                        if (bt != null && !(branch.Count == 1 && branch[0].Is("NULL"))) return bt;
                    }
                }
                return null;
            }
            if (e[0].Kind == TK.LParen && Translator.MatchParen(e, 0) == e.Count - 1)
            {
                var inner = e.GetRange(1, e.Count - 2);
                if (inner.Count > 0 && inner[0].Is("SELECT"))
                {
                    var items = SelectItems(inner);
                    return items != null && items.Count > 0 && !items[0].Star ? Infer(items[0].Expr, inner) : null;
                }
                return Infer(inner, scope);
            }
            if (e[0].Kind == TK.Ident && e.Count >= 3 && e[1].Kind == TK.LParen && Translator.MatchParen(e, 1) == e.Count - 1)
            {
                var args = Translator.SplitArgs(e, 2, e.Count - 1);
                string f = e[0].Value.ToLowerInvariant();
                switch (f)
                {
                    case "count": return SqlType.Int;
                    case "row_number": return SqlType.BigInt;
                    case "sum": case "avg":
                        {
                            var a = args.Count > 0 ? Infer(args[0].Where(x => !x.Is("DISTINCT")).ToList(), scope) : null;
                            if (a == null) return null;
                            if (a.Kind == SqlKind.TinyInt || a.Kind == SqlKind.SmallInt || a.Kind == SqlKind.Bit) return SqlType.Int;
                            if (a.Kind == SqlKind.Decimal) return new SqlType(SqlKind.Decimal) { Precision = 38, Scale = a.Scale };
                            return a;
                        }
                    case "max": case "min":
                        return args.Count > 0 ? Infer(args[0], scope) : null;
                    case "isnull": case "coalesce": case "ifnull":
                        return args.Count > 0 ? Infer(args[0], scope) ?? (args.Count > 1 ? Infer(args[1], scope) : null) : null;
                    case "cast":
                        {
                            int asAt = e.FindLastIndex(x => x.Is("AS"));
                            return asAt > 0 ? SqlType.Parse(Lexer.Join(e.GetRange(asAt + 1, e.Count - asAt - 2))) : null;
                        }
                    case "len": case "charindex": case "datediff": case "year": case "month": case "datalength":
                        return SqlType.Int;
                    case "getdate": case "dateadd": return SqlType.DateTime;
                    case "ltrim": case "str": case "substring": return SqlType.NVarChar;
                }
            }
            return null;
        }
    }
}
