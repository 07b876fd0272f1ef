// Stands in for SQL Server (a stand-in, not a defect): one client connection speaking TDS 7.4,
// backed by one PostgreSQL connection. Handles PRELOGIN, LOGIN7, SQLBatch, RPC sp_executesql,
// transaction-manager requests and attention; replies with the tokens System.Data.SqlClient reads.
using System.Buffers.Binary;
using System.Net.Sockets;
using System.Text;
using Npgsql;
using NpgsqlTypes;

namespace TdsServer;

sealed class Session
{
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };   // SQL_Latin1_General_CP1_CI_AS
    static long txCounter;

    readonly Socket sock;
    readonly NetworkStream net;
    NpgsqlConnection pg;
    long txId;          // 0 = no transaction
    byte packetId;

    public Session(Socket s) { sock = s; net = new NetworkStream(s); }

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, status, data) = ReadMessage();
                if (data == null) break;
                // Only an open transaction is rolled back on a reset; other state of the
                // PostgreSQL connection stays, whereas SQL Server also clears temp tables and SET
                // options.
                if ((status & 0x08) != 0 && txId != 0) { Run("ROLLBACK"); txId = 0; }   // RESETCONNECTION from the client's pool
                switch (type)
                {
                    case 0x12: PreLogin(); break;
                    case 0x10: Login(); break;
                    case 0x01: Batch(data); break;
                    case 0x03: Rpc(data); break;
                    case 0x0E: Tm(data); break;
                    case 0x06: Send(new W().Done(0x20, 0, 0)); break;   // attention: acknowledged
                    // Bulk load and any other message type get error 50000 instead of being
                    // served.
                    default: Send(new W().Error(50000, $"TDS message type {type} not supported").Done(2, 0, 0)); break;
                }
            }
        }
        catch (Exception e) when (e is IOException or SocketException or ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine("session: " + e); }
        finally { pg?.Dispose(); sock.Close(); }
    }

    // ---- packets ----

    (byte, byte, byte[]) ReadMessage()
    {
        var body = new MemoryStream();
        byte type = 0, status0 = 0;
        bool first = true;
        var h = new byte[8];
        while (true)
        {
            if (!ReadFull(h)) return (0, 0, null);
            int len = BinaryPrimitives.ReadUInt16BigEndian(h.AsSpan(2));
            var p = new byte[len - 8];
            if (!ReadFull(p)) return (0, 0, null);
            body.Write(p);
            if (first) { type = h[0]; status0 = h[1]; first = false; }
            if ((h[1] & 1) != 0) return (type, status0, body.ToArray());
        }
    }

    bool ReadFull(byte[] b)
    {
        int n = 0;
        while (n < b.Length) { int r = net.Read(b, n, b.Length - n); if (r <= 0) return false; n += r; }
        return true;
    }

    void Send(W w, byte type = 0x04)
    {
        var data = w.ToArray();
        // Packets are cut at 4096 bytes whatever size the client asked for at login, and no packet
        // size ENVCHANGE is sent as SQL Server does.
        const int max = 4096 - 8;
        int off = 0;
        do
        {
            int n = Math.Min(max, data.Length - off);
            bool last = off + n == data.Length;
            var h = new byte[] { type, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, ++packetId, 0 };
            net.Write(h);
            net.Write(data, off, n);
            off += n;
        } while (off < data.Length);
        net.Flush();
    }

    // ---- login ----

    void PreLogin()
    {
        var w = new W();
        w.U8(0x00).U16BE(11).U16BE(6);          // VERSION
        w.U8(0x01).U16BE(17).U16BE(1);          // ENCRYPTION
        w.U8(0xFF);
        w.Bytes(new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }).U8(0x02);   // 15.0.2000, encryption not supported
        Send(w);
    }

    void Login()
    {
        var w = new W();
        // The LOGIN7 record is never read: user, password and database are ignored and each login
        // just opens a connection with the configured PostgreSQL string.
        try { pg = Program.Open(); }
        catch (Exception e)
        {
            Send(w.Error(18456, "Login failed: PostgreSQL: " + e.Message, 14).Done(2, 0, 0));
            return;
        }
        w.U8(0xE3).U16(8).U8(7).U8(5).Bytes(Collation).U8(0);                    // ENVCHANGE collation
        string prog = "Microsoft SQL Server";
        w.U8(0xAD).U16((ushort)(1 + 4 + 1 + prog.Length * 2 + 4)).U8(1)
         .Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }).BVarChar(prog).Bytes(new byte[] { 15, 0, 0x07, 0xD0 });   // LOGINACK
        Send(w.Done(0, 0, 0));
    }

    // ---- requests ----

    static int SkipHeaders(byte[] d)
    {
        if (d.Length < 4) return 0;
        int total = BinaryPrimitives.ReadInt32LittleEndian(d);
        return total >= 4 && total <= d.Length ? total : 0;
    }

    void Batch(byte[] d)
    {
        int off = SkipHeaders(d);
        Execute(Encoding.Unicode.GetString(d, off, d.Length - off), new List<NpgsqlParameter>());
    }

    void Rpc(byte[] d)
    {
        try { RpcCall(new Reader(d, SkipHeaders(d))); }
        catch (Exception e) when (e is NotSupportedException or ArgumentException or IndexOutOfRangeException)
        { Send(new W().Error(8016, "RPC: " + e.Message).Done(2, 0, 0)); }
    }

    void RpcCall(Reader r)
    {
        int nameLen = r.U16();
        string proc = nameLen == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : "#proc") : r.Str(nameLen);
        r.U16();   // option flags
        var values = new List<(string name, object value, NpgsqlDbType type)>();
        while (r.More)
        {
            if (r.Peek() is 0x80 or 0xFF) break;   // another RPC in the same request: not used by the site
            string name = r.Str(r.U8());
            r.U8();   // status (output parameters are not used by the site)
            values.Add((name, r.Value(out var type), type));
        }
        // Only sp_executesql runs; any other named procedure, or a procedure id other than 10,
        // gets error 2812, where SQL Server would execute it.
        if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || values.Count == 0)
        {
            Send(new W().Error(2812, $"Could not find stored procedure '{proc}'.").Done(2, 0, 0));
            return;
        }
        var ps = new List<NpgsqlParameter>();
        // The second value, the @params declaration text, is skipped: each type comes from the
        // value's own TYPE_INFO, not from the declared types SQL Server applies.
        foreach (var (name, value, type) in values.Skip(2))
        {
            var p = new NpgsqlParameter { ParameterName = name.TrimStart('@'), Value = value ?? DBNull.Value, NpgsqlDbType = type };
            ps.Add(p);
        }
        Execute(values[0].value as string ?? "", ps);
    }

    void Tm(byte[] d)
    {
        var r = new Reader(d, SkipHeaders(d));
        int req = r.U16();
        var w = new W();
        try
        {
            if (req == 5)
            {
                byte iso = r.U8();
                // Levels 3 and 4 are mapped; read uncommitted, snapshot and the rest start a
                // PostgreSQL transaction at its default level instead.
                Run(iso == 4 ? "BEGIN ISOLATION LEVEL SERIALIZABLE" : iso == 3 ? "BEGIN ISOLATION LEVEL REPEATABLE READ" : "BEGIN");
                txId = Interlocked.Increment(ref txCounter);
                w.U8(0xE3).U16(11).U8(8).U8(8).I64(txId).U8(0);
            }
            else if (req is 7 or 8)
            {
                Run(req == 7 ? "COMMIT" : "ROLLBACK");
                w.U8(0xE3).U16(11).U8((byte)(req == 7 ? 9 : 10)).U8(0).U8(8).I64(txId);
                txId = 0;
            }
            Send(w.Done(0, 0, 0));
        }
        catch (Exception e) { Send(new W().Error(e).Done(2, 0, 0)); }
    }

    void Run(string sql)
    {
        using var c = new NpgsqlCommand(sql, pg);
        c.ExecuteNonQuery();
    }

    void Execute(string tsql, List<NpgsqlParameter> ps)
    {
        var w = new W();
        List<string> stmts;
        try { stmts = TSql.Translate(tsql); }
        catch (Exception e) { Send(w.Error(102, "Incorrect syntax: " + e.Message).Done(2, 0, 0)); return; }
        var names = new TSql.Names(tsql);
        if (stmts.Count == 0) { Send(w.Done(0, 0, 0)); return; }
        for (int i = 0; i < stmts.Count; i++)
        {
            bool more = i < stmts.Count - 1;
            if (Program.Trace) Console.Error.WriteLine("sql: " + stmts[i]);
            try
            {
                using var cmd = new NpgsqlCommand(stmts[i], pg);
                foreach (var p in ps)
                    if (stmts[i].Contains("@" + p.ParameterName, StringComparison.OrdinalIgnoreCase)) cmd.Parameters.Add(p.Clone());
                using var rdr = cmd.ExecuteReader();
                ushort curcmd = Verb(stmts[i]);
                if (rdr.FieldCount > 0) Results(w, rdr, names, more);
                else if (rdr.RecordsAffected >= 0) w.Done((ushort)(0x10 | (more ? 1 : 0)), curcmd, rdr.RecordsAffected);
                else w.Done((ushort)(more ? 1 : 0), curcmd, 0);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"error: {(Program.Trace ? e.ToString() : e.Message)}\n  in: {stmts[i]}");
                w.Error(e).Done(2, 0, 0);
                // The first failing statement ends the batch, while SQL Server carries on after
                // statement-level errors such as a duplicate key unless XACT_ABORT is on.
                break;
            }
        }
        Send(w);
    }

    static ushort Verb(string sql) => sql.TrimStart().Split(' ', '\n', '\t', '\r')[0].ToLowerInvariant() switch
    {
        "select" => 0xC1, "insert" => 0xC3, "delete" => 0xC4, "update" => 0xC5, _ => 0
    };

    enum Col { Int, BigInt, Date, NVar, NMax }

    static void Results(W w, NpgsqlDataReader rdr, TSql.Names names, bool more)
    {
        int n = rdr.FieldCount;
        var rows = new List<object[]>();
        while (rdr.Read())
        {
            var row = new object[n];
            for (int c = 0; c < n; c++)
                try { row[c] = rdr.GetValue(c) ?? DBNull.Value; } catch (Exception) { row[c] = DBNull.Value; }   // e.g. void, from pg_sleep()
            rows.Add(row);
        }
        var kinds = new Col[n];   // the schema's int, datetime and nvarchar; anything else goes as text
        for (int c = 0; c < n; c++)
        {
            var t = rdr.GetFieldType(c) ?? typeof(string);
            var vals = rows.Select(r => r[c]).Where(v => v is not DBNull).ToList();
            if (t == typeof(int) || t == typeof(short) || t == typeof(byte)) kinds[c] = Col.Int;
            else if (t == typeof(long)) kinds[c] = vals.All(v => (long)v is >= int.MinValue and <= int.MaxValue) ? Col.Int : Col.BigInt;
            else if (t == typeof(DateTime) || t == typeof(DateTimeOffset)) kinds[c] = Col.Date;
            else kinds[c] = vals.Any(v => Str(v).Length > 4000) ? Col.NMax : Col.NVar;
        }
        w.U8(0x81).U16((ushort)n);
        for (int c = 0; c < n; c++)
        {
            w.U32(0).U16(0x0001);   // user type, flags: nullable
            switch (kinds[c])
            {
                case Col.Int: w.U8(0x26).U8(4); break;
                case Col.BigInt: w.U8(0x26).U8(8); break;
                case Col.Date: w.U8(0x6F).U8(8); break;
                case Col.NVar: w.U8(0xE7).U16(8000).Bytes(Collation); break;
                case Col.NMax: w.U8(0xE7).U16(0xFFFF).Bytes(Collation); break;
            }
            w.BVarChar(names.Column(rdr.GetName(c)));
        }
        foreach (var row in rows)
        {
            w.U8(0xD1);
            for (int c = 0; c < n; c++) w.Value(kinds[c], row[c]);
        }
        w.Done((ushort)(0x10 | (more ? 1 : 0)), 0xC1, rows.Count);
    }

    static string Str(object v) => v switch
    {
        byte[] b => Convert.ToHexString(b),
        IFormattable f => f.ToString(null, System.Globalization.CultureInfo.InvariantCulture),
        _ => v.ToString()
    };

    // ---- token writer ----

    sealed class W
    {
        readonly MemoryStream m = new();
        public byte[] ToArray() => m.ToArray();
        public W U8(byte b) { m.WriteByte(b); return this; }
        public W Bytes(byte[] b) { m.Write(b); return this; }
        public W U16(ushort v) { Span<byte> s = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(s, v); m.Write(s); return this; }
        public W U16BE(ushort v) { Span<byte> s = stackalloc byte[2]; BinaryPrimitives.WriteUInt16BigEndian(s, v); m.Write(s); return this; }
        public W U32(uint v) { Span<byte> s = stackalloc byte[4]; BinaryPrimitives.WriteUInt32LittleEndian(s, v); m.Write(s); return this; }
        public W I32(int v) => U32((uint)v);
        public W I64(long v) { Span<byte> s = stackalloc byte[8]; BinaryPrimitives.WriteInt64LittleEndian(s, v); m.Write(s); return this; }
        public W BVarChar(string s) { U8((byte)s.Length); return Bytes(Encoding.Unicode.GetBytes(s)); }
        public W USVarChar(string s) { U16((ushort)s.Length); return Bytes(Encoding.Unicode.GetBytes(s)); }

        public W Done(ushort status, ushort curcmd, long count)
        { U8(0xFD).U16(status).U16(curcmd); return I64(count); }

        public W Error(int number, string msg, byte cls = 16)
        {
            if (msg.Length > 4000) msg = msg[..4000];
            string server = "TdsServer";
            U8(0xAA).U16((ushort)(4 + 1 + 1 + 2 + msg.Length * 2 + 1 + server.Length * 2 + 1 + 4));
            I32(number).U8(1).U8(cls).USVarChar(msg).BVarChar(server).BVarChar("");
            return I32(1);
        }

        public W Error(Exception e) => e is PostgresException p
            ? Error(p.SqlState switch
            {
                "23505" => 2627, "42P01" => 208, "42703" => 207, "22P02" => 245, "23502" => 515, "22007" or "22008" => 241,
                "42601" => 102, "25P02" => 3930, _ => 50000
            }, p.MessageText + (p.Detail != null ? " (" + p.Detail + ")" : ""))
            : Error(50000, e.Message);

        public void Value(Col k, object v)
        {
            bool nul = v is DBNull || v == null;
            switch (k)
            {
                case Col.Int: if (nul) U8(0); else U8(4).I32(Convert.ToInt32(v)); break;
                case Col.BigInt: if (nul) U8(0); else U8(8).I64(Convert.ToInt64(v)); break;
                case Col.Date:
                    if (nul) { U8(0); break; }
                    var dt = v is DateTimeOffset o ? o.DateTime : (DateTime)v;
                    int days = (dt.Date - new DateTime(1900, 1, 1)).Days;
                    long ticks = (long)Math.Round(dt.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond);
                    if (ticks >= 300L * 86400) { days++; ticks = 0; }
                    U8(8).I32(days).U32((uint)ticks);
                    break;
                case Col.NVar:
                    if (nul) { U16(0xFFFF); break; }
                    var s = Encoding.Unicode.GetBytes(Str(v));
                    U16((ushort)s.Length).Bytes(s);
                    break;
                case Col.NMax:
                    if (nul) { I64(-1); break; }
                    var b = Encoding.Unicode.GetBytes(Str(v));
                    I64(b.Length);
                    if (b.Length > 0) U32((uint)b.Length).Bytes(b);
                    U32(0);
                    break;
            }
        }
    }

    // ---- RPC parameter reader ----

    sealed class Reader
    {
        readonly byte[] d;
        int p;
        public Reader(byte[] data, int off) { d = data; p = off; }
        public bool More => p < d.Length;
        public byte Peek() => d[p];
        public byte U8() => d[p++];
        public ushort U16() { var v = BinaryPrimitives.ReadUInt16LittleEndian(d.AsSpan(p)); p += 2; return v; }
        public int I32() { var v = BinaryPrimitives.ReadInt32LittleEndian(d.AsSpan(p)); p += 4; return v; }
        public byte[] Take(int n) { var b = d.AsSpan(p, n).ToArray(); p += n; return b; }
        public string Str(int chars) => Encoding.Unicode.GetString(Take(chars * 2));

        byte[] Plp()
        {
            ulong total = BinaryPrimitives.ReadUInt64LittleEndian(d.AsSpan(p)); p += 8;
            if (total == ulong.MaxValue) return null;
            var m = new MemoryStream();
            for (int n; (n = I32()) != 0;) m.Write(Take(n));
            return m.ToArray();
        }

        /// <summary>TYPE_INFO + value of the types the site's parameters use (SqlDbType Int, DateTime and
        /// NVarChar, which untyped strings also become). Strings go untyped (Unknown) so PostgreSQL
        /// converts them as the column needs.</summary>
        public object Value(out NpgsqlDbType type)
        {
            byte t = U8();
            type = NpgsqlDbType.Unknown;
            switch (t)
            {
                case 0x26:   // INTN
                {
                    U8(); int len = U8();
                    type = len == 8 ? NpgsqlDbType.Bigint : NpgsqlDbType.Integer;
                    if (len == 0) return null;
                    var b = Take(len);
                    return len == 8 ? BitConverter.ToInt64(b) : (object)BitConverter.ToInt32(b);
                }
                case 0x6F:   // DATETIMN
                {
                    U8(); int len = U8();
                    type = NpgsqlDbType.Timestamp;
                    if (len == 0) return null;
                    var b = Take(len);
                    return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b)).AddTicks((long)Math.Round(BitConverter.ToUInt32(b, 4) * (TimeSpan.TicksPerSecond / 300.0)));
                }
                case 0xE7:   // NVARCHAR, NVARCHAR(MAX) as PLP
                {
                    ushort max = U16();
                    Take(5);   // collation
                    byte[] raw;
                    if (max == 0xFFFF) raw = Plp();
                    else { int len = U16(); raw = len == 0xFFFF ? null : Take(len); }
                    return raw == null ? null : Encoding.Unicode.GetString(raw);
                }
                default:
                    // Types beyond these three, such as bit or decimal, are refused and reach the
                    // client as error 8016.
                    throw new NotSupportedException($"parameter type 0x{t:X2}");
            }
        }
    }
}
