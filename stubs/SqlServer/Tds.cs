// Stand-in for Microsoft SQL Server, for this project's tests and local runs: the TDS 7.x side (packets, login, tokens).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>A column of a result set: name and SQL Server type.</summary>
    class Column
    {
        public string Name;
        public SqlType Type;
        public Column(string name, SqlType type) { Name = name; Type = type; }
    }

    /// <summary>A parameter of an RPC request.</summary>
    class RpcParam
    {
        public string Name;        // with '@', lower case; "" when positional
        public string OriginalName;
        public bool Output;
        public SqlType Type;
        public object Value;
    }

    /// <summary>Builds the token stream of one response.</summary>
    class TokenWriter
    {
        public readonly MemoryStream Buf = new MemoryStream();
        readonly BinaryWriter w;
        public bool InProc;        // statements answer DONEINPROC instead of DONE
        public TokenWriter() { w = new BinaryWriter(Buf, Encoding.Unicode); }

        // Chinese_PRC_CI_AS: LCID 0x0804, ignore case/kana/width, sort id 0.
        public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
        public const ushort CmdSelect = 0xC1, CmdInsert = 0xC3, CmdDelete = 0xC4, CmdUpdate = 0xC5;

        void BVarchar(string s) { s = s ?? ""; w.Write((byte)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }
        void UsVarchar(string s) { s = s ?? ""; w.Write((ushort)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }

        public void EnvChange(byte type, string newValue, string oldValue)
        {
            byte[] nv = Encoding.Unicode.GetBytes(newValue), ov = Encoding.Unicode.GetBytes(oldValue);
            w.Write((byte)0xE3);
            w.Write((ushort)(1 + 1 + nv.Length + 1 + ov.Length));
            w.Write(type);
            w.Write((byte)newValue.Length); w.Write(nv);
            w.Write((byte)oldValue.Length); w.Write(ov);
        }

        public void EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue)
        {
            w.Write((byte)0xE3);
            w.Write((ushort)(1 + 1 + newValue.Length + 1 + oldValue.Length));
            w.Write(type);
            w.Write((byte)newValue.Length); w.Write(newValue);
            w.Write((byte)oldValue.Length); w.Write(oldValue);
        }

        public void LoginAck()
        {
            string prog = "Microsoft SQL Server";
            w.Write((byte)0xAD);
            w.Write((ushort)(1 + 4 + 1 + prog.Length * 2 + 4));
            w.Write((byte)1);
            // This version is sent whatever TDS version the client's LOGIN7 asked for, whereas SQL
            // Server answers with a version that both sides support.
            w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });   // TDS 7.4
            BVarchar(prog);
            w.Write(new byte[] { 11, 0, 0x0B, 0xB8 });         // 11.0.3000
        }

        public void Error(int number, byte cls, string message, string proc)
        {
            var body = new MemoryStream();
            var bw = new BinaryWriter(body);
            bw.Write(number); bw.Write((byte)1); bw.Write(cls);
            bw.Write((ushort)message.Length); bw.Write(Encoding.Unicode.GetBytes(message));
            // Every error carries this fixed server name and line number 1 (written below),
            // whereas SQL Server reports its own server name and the line of the failing
            // statement.
            string server = "STANDIN";
            bw.Write((byte)server.Length); bw.Write(Encoding.Unicode.GetBytes(server));
            proc = proc ?? "";
            bw.Write((byte)proc.Length); bw.Write(Encoding.Unicode.GetBytes(proc));
            bw.Write(1);
            w.Write((byte)0xAA); w.Write((ushort)body.Length); w.Write(body.ToArray());
        }

        public void Done(byte token, ushort status, ushort curCmd, long count)
        {
            w.Write(token); w.Write(status); w.Write(curCmd); w.Write((ulong)count);
        }

        /// <summary>End of one statement inside the request (more follows).</summary>
        public void StatementDone(ushort curCmd, long count, bool withCount)
        {
            Done(InProc ? (byte)0xFF : (byte)0xFD, (ushort)(0x01 | (withCount ? 0x10 : 0)), curCmd, withCount ? count : 0);
        }

        public void ReturnStatus(int value) { w.Write((byte)0x79); w.Write(value); }

        public void ReturnValue(ushort ordinal, string name, SqlType type, object value)
        {
            w.Write((byte)0xAC);
            w.Write(ordinal);
            BVarchar(name);
            w.Write((byte)0x01);
            w.Write(0u);
            w.Write((ushort)0x0001);
            TypeInfo(type);
            Value(type, value);
        }

        public void ResultSet(List<Column> cols, List<object[]> rows)
        {
            w.Write((byte)0x81);
            w.Write((ushort)cols.Count);
            foreach (var c in cols)
            {
                w.Write(0u);                 // user type
                w.Write((ushort)0x0009);     // nullable, updateable unknown
                TypeInfo(c.Type);
                BVarchar(c.Name);
            }
            foreach (var r in rows)
            {
                w.Write((byte)0xD1);
                for (int i = 0; i < cols.Count; i++) Value(cols[i].Type, r[i]);
            }
        }

        void TypeInfo(SqlType t)
        {
            switch (t.Kind)
            {
                case SqlKind.TinyInt: w.Write((byte)0x26); w.Write((byte)1); break;
                case SqlKind.SmallInt: w.Write((byte)0x26); w.Write((byte)2); break;
                case SqlKind.Int: w.Write((byte)0x26); w.Write((byte)4); break;
                case SqlKind.BigInt: w.Write((byte)0x26); w.Write((byte)8); break;
                case SqlKind.Bit: w.Write((byte)0x68); w.Write((byte)1); break;
                case SqlKind.Float: w.Write((byte)0x6D); w.Write((byte)8); break;
                case SqlKind.Real: w.Write((byte)0x6D); w.Write((byte)4); break;
                case SqlKind.DateTime: w.Write((byte)0x6F); w.Write((byte)8); break;
                case SqlKind.Decimal: w.Write((byte)0x6A); w.Write((byte)17); w.Write(Math.Max((byte)1, t.Precision)); w.Write(t.Scale); break;
                case SqlKind.Money: w.Write((byte)0x6E); w.Write((byte)8); break;
                case SqlKind.Guid: w.Write((byte)0x24); w.Write((byte)16); break;
                // Binary values are always described as varbinary(max), whatever their declared
                // length.
                case SqlKind.Binary: w.Write((byte)0xA5); w.Write((ushort)0xFFFF); break;
                // Both varchar and nvarchar values, of any declared length, go out as
                // nvarchar(max) with the one collation above, whereas SQL Server sends each
                // column's declared type, length and collation.
                default: w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(Collation); break;   // nvarchar(max)
            }
        }

        void Value(SqlType t, object v)
        {
            v = t.Convert(v);
            switch (t.Kind)
            {
                case SqlKind.TinyInt: if (v == null) w.Write((byte)0); else { w.Write((byte)1); w.Write((byte)v); } break;
                case SqlKind.SmallInt: if (v == null) w.Write((byte)0); else { w.Write((byte)2); w.Write((short)v); } break;
                case SqlKind.Int: if (v == null) w.Write((byte)0); else { w.Write((byte)4); w.Write((int)v); } break;
                case SqlKind.BigInt: if (v == null) w.Write((byte)0); else { w.Write((byte)8); w.Write((long)v); } break;
                case SqlKind.Bit: if (v == null) w.Write((byte)0); else { w.Write((byte)1); w.Write((bool)v ? (byte)1 : (byte)0); } break;
                case SqlKind.Float: if (v == null) w.Write((byte)0); else { w.Write((byte)8); w.Write((double)v); } break;
                case SqlKind.Real: if (v == null) w.Write((byte)0); else { w.Write((byte)4); w.Write((float)v); } break;
                case SqlKind.DateTime:
                    if (v == null) { w.Write((byte)0); break; }
                    {
                        var d = (DateTime)v;
                        var baseDate = new DateTime(1900, 1, 1);
                        int days = (int)Math.Floor((d.Date - baseDate).TotalDays);
                        long ticks = (long)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3);
                        if (ticks >= 25920000) { days++; ticks = 0; }
                        w.Write((byte)8); w.Write(days); w.Write((uint)ticks);
                    }
                    break;
                case SqlKind.Decimal:
                    if (v == null) { w.Write((byte)0); break; }
                    {
                        decimal m = (decimal)v;
                        decimal scaled = decimal.Truncate(Math.Abs(m) * Pow10(t.Scale));
                        int[] bits = decimal.GetBits(scaled);
                        w.Write((byte)17); w.Write(m >= 0 ? (byte)1 : (byte)0);
                        w.Write(bits[0]); w.Write(bits[1]); w.Write(bits[2]); w.Write(0);
                    }
                    break;
                case SqlKind.Money:
                    if (v == null) { w.Write((byte)0); break; }
                    {
                        long l = (long)Math.Round((decimal)v * 10000m);
                        w.Write((byte)8); w.Write((int)(l >> 32)); w.Write((uint)(l & 0xFFFFFFFF));
                    }
                    break;
                case SqlKind.Guid: if (v == null) w.Write((byte)0); else { w.Write((byte)16); w.Write(((Guid)v).ToByteArray()); } break;
                case SqlKind.Binary: Plp(v == null ? null : (byte[])v); break;
                default: Plp(v == null ? null : Encoding.Unicode.GetBytes((string)v)); break;
            }
        }

        static decimal Pow10(int n) { decimal r = 1; for (int i = 0; i < n; i++) r *= 10; return r; }

        void Plp(byte[] data)
        {
            if (data == null) { w.Write(ulong.MaxValue); return; }
            w.Write((ulong)data.Length);
            if (data.Length > 0) { w.Write((uint)data.Length); w.Write(data); }
            w.Write(0u);
        }
    }

    /// <summary>One client connection.</summary>
    class TdsConnection
    {
        readonly TcpClient client;
        readonly NetworkStream stream;
        readonly Engine engine;
        readonly Session session;
        int packetSize = 4096;
        string database = "master";

        static TdsConnection()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        public TdsConnection(TcpClient c, Engine e)
        {
            client = c; stream = c.GetStream(); engine = e; session = new Session();
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    var msg = ReadMessage(out byte type, out byte status);
                    if (msg == null) break;
                    if ((status & 0x18) != 0) ResetSession();
                    switch (type)
                    {
                        case 0x12: Send(0x04, PreLoginAnswer()); break;
                        case 0x10: Send(0x04, Login(msg)); break;
                        case 0x01: Send(0x04, Batch(msg, (status & 0x18) != 0)); break;
                        case 0x03: Send(0x04, Rpc(msg, (status & 0x18) != 0)); break;
                        // Attention is answered at once with a DONE carrying the attention flag
                        // 0x20. This loop runs one request at a time, so nothing is left running
                        // to cancel, unlike SQL Server, which stops the current request.
                        case 0x06:
                            {
                                var tw = new TokenWriter();
                                tw.Done(0xFD, 0x20, 0, 0);
                                Send(0x04, tw.Buf.ToArray());
                            }
                            break;
                        case 0x0E:   // transaction manager request: acknowledge, no distributed transactions here
                            {
                                var tw = new TokenWriter();
                                tw.Done(0xFD, 0, 0, 0);
                                Send(0x04, tw.Buf.ToArray());
                            }
                            break;
                        default:
                            {
                                var tw = new TokenWriter();
                                tw.Error(50000, 20, "Unsupported TDS packet type " + type, null);
                                tw.Done(0xFD, 0x02, 0, 0);
                                Send(0x04, tw.Buf.ToArray());
                            }
                            break;
                    }
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            catch (Exception e) { Console.Error.WriteLine("connection error: " + e); }
            finally { client.Close(); }
        }

        void ResetSession()
        {
            session.Reset();
        }

        byte[] ReadMessage(out byte type, out byte status)
        {
            type = 0; status = 0;
            var ms = new MemoryStream();
            var header = new byte[8];
            bool first = true;
            while (true)
            {
                if (!ReadFull(header, 8)) return null;
                if (first) { type = header[0]; status = header[1]; first = false; }
                int len = (header[2] << 8) | header[3];
                var body = new byte[len - 8];
                if (!ReadFull(body, body.Length)) return null;
                ms.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) break;
            }
            return ms.ToArray();
        }

        bool ReadFull(byte[] buf, int n)
        {
            int got = 0;
            while (got < n)
            {
                int r = stream.Read(buf, got, n - got);
                if (r <= 0) return false;
                got += r;
            }
            return true;
        }

        void Send(byte type, byte[] data)
        {
            int max = packetSize - 8, pos = 0;
            byte id = 1;
            var output = new MemoryStream();
            do
            {
                int n = Math.Min(max, data.Length - pos);
                bool last = pos + n >= data.Length;
                int total = n + 8;
                output.WriteByte(type); output.WriteByte((byte)(last ? 1 : 0));
                output.WriteByte((byte)(total >> 8)); output.WriteByte((byte)total);
                // Every connection reports the same session id, 51, whereas SQL Server gives each
                // session its own.
                output.WriteByte(0); output.WriteByte(51);   // SPID
                output.WriteByte(id++); output.WriteByte(0);
                output.Write(data, pos, n);
                pos += n;
            } while (pos < data.Length);
            var bytes = output.ToArray();
            stream.Write(bytes, 0, bytes.Length);
        }

        static byte[] PreLoginAnswer()
        {
            // VERSION, ENCRYPTION (2 = not supported), INSTOPT, THREADID, MARS
            var opts = new List<(byte, byte[])> {
                (0, new byte[] { 11, 0, 0x0B, 0xB8, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (3, new byte[0]), (4, new byte[] { 0 }) };
            var ms = new MemoryStream();
            int offset = opts.Count * 5 + 1;
            foreach (var (t, d) in opts)
            {
                ms.WriteByte(t); ms.WriteByte((byte)(offset >> 8)); ms.WriteByte((byte)offset);
                ms.WriteByte((byte)(d.Length >> 8)); ms.WriteByte((byte)d.Length);
                offset += d.Length;
            }
            ms.WriteByte(0xFF);
            foreach (var (_, d) in opts) ms.Write(d, 0, d.Length);
            return ms.ToArray();
        }

        byte[] Login(byte[] m)
        {
            // The user name and password in the LOGIN7 message are never read, so any login is
            // accepted, whereas SQL Server checks the credentials.
            int requested = BitConverter.ToInt32(m, 8);
            string db = LoginString(m, 68);
            if (requested >= 512 && requested <= 32767) packetSize = requested;
            // The requested database name is taken without checking that it exists, whereas SQL
            // Server refuses the login for an unknown database.
            if (!string.IsNullOrEmpty(db)) database = db;
            session.Database = database;
            var tw = new TokenWriter();
            tw.EnvChange(1, database, "master");
            tw.EnvChangeBytes(7, TokenWriter.Collation, new byte[0]);
            tw.EnvChange(2, "us_english", "");
            tw.LoginAck();
            tw.EnvChange(4, packetSize.ToString(CultureInfo.InvariantCulture), "4096");
            tw.Done(0xFD, 0, 0, 0);
            return tw.Buf.ToArray();
        }

        static string LoginString(byte[] m, int at)
        {
            int off = BitConverter.ToUInt16(m, at), len = BitConverter.ToUInt16(m, at + 2);
            if (len == 0 || off + len * 2 > m.Length) return "";
            return Encoding.Unicode.GetString(m, off, len * 2);
        }

        static int SkipAllHeaders(byte[] m)
        {
            if (m.Length < 4) return 0;
            int total = BitConverter.ToInt32(m, 0);
            return total >= 4 && total <= m.Length ? total : 0;
        }

        /// <summary>Acknowledges the RESETCONNECTION flag (the session was reset when the packet arrived).</summary>
        static void ResetAck(TokenWriter tw) => tw.EnvChange(18, "", "");

        byte[] Batch(byte[] m, bool reset)
        {
            int pos = SkipAllHeaders(m);
            string sql = Encoding.Unicode.GetString(m, pos, m.Length - pos);
            var tw = new TokenWriter();
            if (reset) ResetAck(tw);
            try
            {
                engine.ExecuteBatch(session, sql, tw);
                tw.Done(0xFD, 0, 0, 0);
            }
            catch (Exception e)
            {
                var err = Engine.ToSqlError(e, sql);
                tw.Error(err.Number, err.Class, err.Message, null);
                tw.Done(0xFD, 0x02, 0, 0);
            }
            return tw.Buf.ToArray();
        }

        byte[] Rpc(byte[] m, bool reset)
        {
            var tw = new TokenWriter { InProc = true };
            if (reset) ResetAck(tw);
            var r = new RpcReader(m, SkipAllHeaders(m));
            bool firstCall = true;
            while (!r.AtEnd)
            {
                if (!firstCall)
                {
                    byte sep = r.Byte();      // batch separator 0x80 / 0xFF
                    if (r.AtEnd) break;
                }
                firstCall = false;
                string proc;
                int nameLen = r.UShort();
                if (nameLen == 0xFFFF)
                {
                    int id = r.UShort();
                    // Of the procedure ids that SQL Server defines for RPC, only 10 gets its real
                    // name here. Other ids, such as those of sp_prepare or sp_execute, become
                    // "sp_procid_" followed by the number.
                    proc = id == 10 ? "sp_executesql" : "sp_procid_" + id;
                }
                else proc = r.Chars(nameLen);
                // Option flags such as recompile or no-metadata are skipped and have no effect
                // here.
                r.UShort();   // option flags
                var ps = new List<RpcParam>();
                while (!r.AtEnd && r.Peek() != 0x80 && r.Peek() != 0xFF) ps.Add(r.Param());
                try
                {
                    engine.ExecuteRpc(session, proc, ps, tw);
                    tw.Done(0xFE, (ushort)(r.AtEnd ? 0 : 1), 0, 0);
                }
                catch (Exception e)
                {
                    var err = Engine.ToSqlError(e, proc);
                    tw.Error(err.Number, err.Class, err.Message, proc);
                    tw.Done(0xFE, (ushort)(0x02 | (r.AtEnd ? 0 : 1)), 0, 0);
                }
            }
            return tw.Buf.ToArray();
        }
    }

    /// <summary>Reads RPC request data: names, TYPE_INFO and values of parameters.</summary>
    class RpcReader
    {
        readonly byte[] m;
        int pos;
        public RpcReader(byte[] data, int start) { m = data; pos = start; }
        public bool AtEnd => pos >= m.Length;
        public byte Peek() => m[pos];
        public byte Byte() => m[pos++];
        public int UShort() { int v = BitConverter.ToUInt16(m, pos); pos += 2; return v; }
        public int Int() { int v = BitConverter.ToInt32(m, pos); pos += 4; return v; }
        public string Chars(int n) { string s = Encoding.Unicode.GetString(m, pos, n * 2); pos += n * 2; return s; }
        byte[] Bytes(int n) { var b = new byte[n]; Array.Copy(m, pos, b, 0, n); pos += n; return b; }

        static Encoding CollationEncoding(byte[] coll)
        {
            try
            {
                int lcid = coll[0] | (coll[1] << 8) | ((coll[2] & 0x0F) << 16);
                int cp = new CultureInfo(lcid).TextInfo.ANSICodePage;
                return Encoding.GetEncoding(cp);
            }
            catch { return Encoding.GetEncoding(936); }
        }

        public RpcParam Param()
        {
            var p = new RpcParam();
            int nl = Byte();
            p.OriginalName = Chars(nl);
            p.Name = p.OriginalName.ToLowerInvariant();
            byte status = Byte();
            p.Output = (status & 0x01) != 0;
            byte t = Byte();
            switch (t)
            {
                // fixed-length types
                case 0x30: p.Type = new SqlType(SqlKind.TinyInt); p.Value = Byte(); break;
                case 0x32: p.Type = SqlType.Bit; p.Value = Byte() != 0; break;
                case 0x34: p.Type = new SqlType(SqlKind.SmallInt); p.Value = (short)UShort(); break;
                case 0x38: p.Type = SqlType.Int; p.Value = Int(); break;
                case 0x7F: p.Type = SqlType.BigInt; p.Value = BitConverter.ToInt64(m, pos); pos += 8; break;
                case 0x3E: p.Type = SqlType.Float; p.Value = BitConverter.ToDouble(m, pos); pos += 8; break;
                case 0x3B: p.Type = new SqlType(SqlKind.Real); p.Value = BitConverter.ToSingle(m, pos); pos += 4; break;
                case 0x3D: p.Type = SqlType.DateTime; p.Value = DateTimeValue(8); break;
                case 0x3A: p.Type = SqlType.DateTime; p.Value = DateTimeValue(4); break;
                case 0x3C: p.Type = new SqlType(SqlKind.Money) { Precision = 19, Scale = 4 }; p.Value = MoneyValue(8); break;
                case 0x7A: p.Type = new SqlType(SqlKind.Money) { Precision = 10, Scale = 4 }; p.Value = MoneyValue(4); break;
                case 0x26:   // INTN
                    {
                        int max = Byte(), len = Byte();
                        p.Type = max == 1 ? new SqlType(SqlKind.TinyInt) : max == 2 ? new SqlType(SqlKind.SmallInt) : max == 8 ? SqlType.BigInt : SqlType.Int;
                        if (len == 1) p.Value = Byte();
                        else if (len == 2) p.Value = (short)UShort();
                        else if (len == 4) p.Value = Int();
                        else if (len == 8) { p.Value = BitConverter.ToInt64(m, pos); pos += 8; }
                    }
                    break;
                case 0x68: { Byte(); p.Type = SqlType.Bit; int len = Byte(); if (len > 0) p.Value = Byte() != 0; } break;
                case 0x6D:
                    {
                        int max = Byte(), len = Byte();
                        p.Type = max == 4 ? new SqlType(SqlKind.Real) : SqlType.Float;
                        if (len == 4) { p.Value = BitConverter.ToSingle(m, pos); pos += 4; }
                        else if (len == 8) { p.Value = BitConverter.ToDouble(m, pos); pos += 8; }
                    }
                    break;
                case 0x6F: { Byte(); p.Type = SqlType.DateTime; int len = Byte(); if (len > 0) p.Value = DateTimeValue(len); } break;
                case 0x6E: { Byte(); p.Type = new SqlType(SqlKind.Money) { Precision = 19, Scale = 4 }; int len = Byte(); if (len > 0) p.Value = MoneyValue(len); } break;
                case 0x6A: case 0x6C:
                    {
                        Byte(); byte prec = Byte(), scale = Byte();
                        p.Type = new SqlType(SqlKind.Decimal) { Precision = prec, Scale = scale };
                        int len = Byte();
                        if (len > 0)
                        {
                            bool positive = Byte() == 1;
                            var parts = new int[4];
                            for (int i = 0; i < (len - 1) / 4; i++) parts[i] = Int();
                            decimal d = new decimal(parts[0], parts[1], parts[2], !positive, scale);
                            p.Value = d;
                        }
                    }
                    break;
                case 0x28: { p.Type = SqlType.DateTime; int len = Byte(); if (len == 3) { int days = m[pos] | (m[pos + 1] << 8) | (m[pos + 2] << 16); pos += 3; p.Value = new DateTime(1, 1, 1).AddDays(days); } } break;
                case 0x2A:
                    {
                        byte scale = Byte(); p.Type = SqlType.DateTime; int len = Byte();
                        if (len > 0)
                        {
                            int tlen = len - 3; long t100 = 0;
                            for (int i = 0; i < tlen; i++) t100 |= (long)m[pos + i] << (8 * i);
                            pos += tlen;
                            int days = m[pos] | (m[pos + 1] << 8) | (m[pos + 2] << 16); pos += 3;
                            for (int i = scale; i < 7; i++) t100 *= 10;
                            p.Value = new DateTime(1, 1, 1).AddDays(days).AddTicks(t100);
                        }
                    }
                    break;
                case 0x24: { Byte(); p.Type = new SqlType(SqlKind.Guid); int len = Byte(); if (len == 16) p.Value = new Guid(Bytes(16)); } break;
                case 0xA7: case 0xAF: case 0xE7: case 0xEF:
                    {
                        int max = UShort();
                        var coll = Bytes(5);
                        bool unicode = t == 0xE7 || t == 0xEF;
                        p.Type = new SqlType(unicode ? SqlKind.NVarChar : SqlKind.VarChar) { Length = max == 0xFFFF ? -1 : (unicode ? max / 2 : max) };
                        byte[] data = max == 0xFFFF ? PlpBytes() : ShortBytes();
                        if (data != null) p.Value = unicode ? Encoding.Unicode.GetString(data) : CollationEncoding(coll).GetString(data);
                    }
                    break;
                case 0xA5: case 0xAD:
                    {
                        int max = UShort();
                        p.Type = new SqlType(SqlKind.Binary) { Length = max == 0xFFFF ? -1 : max };
                        p.Value = max == 0xFFFF ? PlpBytes() : ShortBytes();
                    }
                    break;
                case 0x23: case 0x63: case 0x22:   // text, ntext, image
                    {
                        Int();
                        byte[] coll = t == 0x22 ? null : Bytes(5);
                        int len = Int();
                        byte[] data = len < 0 ? null : Bytes(len);
                        if (t == 0x22) { p.Type = new SqlType(SqlKind.Binary); p.Value = data; }
                        else
                        {
                            p.Type = new SqlType(t == 0x63 ? SqlKind.NVarChar : SqlKind.VarChar);
                            if (data != null) p.Value = t == 0x63 ? Encoding.Unicode.GetString(data) : CollationEncoding(coll).GetString(data);
                        }
                    }
                    break;
                default:
                    // Parameter types not listed above, such as time, datetimeoffset, xml,
                    // sql_variant and table-valued parameters, are refused with error 8016,
                    // whereas SQL Server accepts them.
                    throw new SqlError(8016, "The incoming TDS RPC protocol stream is incorrect. Parameter type 0x" + t.ToString("X2") + " is not supported by this stand-in.");
            }
            return p;
        }

        byte[] ShortBytes()
        {
            int len = UShort();
            if (len == 0xFFFF) return null;
            return Bytes(len);
        }

        byte[] PlpBytes()
        {
            ulong total = BitConverter.ToUInt64(m, pos); pos += 8;
            if (total == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            while (true)
            {
                int chunk = Int();
                if (chunk == 0) break;
                ms.Write(m, pos, chunk); pos += chunk;
            }
            return ms.ToArray();
        }

        DateTime DateTimeValue(int len)
        {
            var baseDate = new DateTime(1900, 1, 1);
            if (len == 4)
            {
                int days = UShort(), mins = UShort();
                return baseDate.AddDays(days).AddMinutes(mins);
            }
            int d = Int(); uint ticks = (uint)Int();
            return baseDate.AddDays(d).AddMilliseconds(Math.Round(ticks / 0.3));
        }

        decimal MoneyValue(int len)
        {
            if (len == 4) return Int() / 10000m;
            long hi = Int(); uint lo = (uint)Int();
            return ((hi << 32) | lo) / 10000m;
        }
    }
}
