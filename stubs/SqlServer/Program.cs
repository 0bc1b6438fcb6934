// Stands in for Microsoft SQL Server: a TDS server on loopback running the statements on SQLite.
// Usage: dotnet SqlServer.dll <port> <schema.sql> <dbfile>
//   deletes and recreates <dbfile>, runs <schema.sql> (T-SQL, GO separated), listens on
//   127.0.0.1:<port> and prints "ready". One thread and one SQLite connection per client.
// Speaks TDS 7.4 as SqlClient does: PRELOGIN (no encryption), LOGIN7 (any login), SQL batch,
// RPC sp_executesql, transaction manager requests (begin/commit/rollback).
// The T-SQL is rewritten token by token where SQLite lacks it (see Sql.Translate).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;
using SQLitePCL;

/// <summary>
/// Runs the T-SQL that TDS clients send on SQLite and returns the results as TDS. Session reads
/// each request by reassembling its packets and dispatches on the message type. Batch text, or the
/// statement text of an sp_executesql call, goes to Program.Run, which translates it with
/// Sql.Translate, binds the parameters, steps each statement and collects a Res per statement:
/// column names, declared types, rows, a DONE command code and a row count. Session then encodes
/// each Res through W as column metadata, rows and a DONE token, splitting the reply into packets
/// of the size agreed at login.
/// </summary>
class Res { public List<string> Names, Decl; public List<object[]> Rows; public int Cmd; public long Count; public bool HasCount; }

static class Program
{
    static string DbFile;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    static void Main(string[] args)
    {
        int port = int.Parse(args[0]);
        DbFile = args[2];
        foreach (string f in new[] { DbFile, DbFile + "-wal", DbFile + "-shm" }) File.Delete(f);
        using (SqliteConnection db = Open())
        {
            Run(db.Handle, "PRAGMA journal_mode=WAL", null, out _);
            foreach (string batch in Regex.Split(File.ReadAllText(args[1]), @"^\s*GO\s*;?\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                Run(db.Handle, batch, null, out string err);
                if (err != null) Console.Error.WriteLine("schema: " + err);
            }
        }
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("ready");
        Console.Out.Flush();
        while (true)
        {
            TcpClient c = listener.AcceptTcpClient();
            new Thread(() => new Session(c).Serve()) { IsBackground = true }.Start();
        }
    }

    public static SqliteConnection Open()
    {
        var db = new SqliteConnection("Data Source=" + DbFile + ";Pooling=False");
        db.Open();
        raw.sqlite3_busy_timeout(db.Handle, 15000);
        db.CreateFunction("cstr", (object x) => x == null || x is DBNull ? null : Convert.ToString(x, Inv));
        db.CreateFunction("cdate", (object x) => x == null || x is DBNull ? null
            : DateTime.TryParse(Convert.ToString(x, Inv), Inv, DateTimeStyles.None, out DateTime d) ? d.ToString("yyyy-MM-dd") : Convert.ToString(x, Inv));
        db.CreateFunction("left", (object s, long n) => s == null || s is DBNull ? null
            : Convert.ToString(s, Inv).Substring(0, (int)Math.Min(Math.Max(n, 0), Convert.ToString(s, Inv).Length)));
        return db;
    }

    // Runs one T-SQL batch; results of the statements run, and the message of the first error.
    public static List<Res> Run(sqlite3 db, string batch, Dictionary<string, object> pars, out string err)
    {
        var res = new List<Res>();
        err = null;
        foreach (string sql in Sql.Translate(batch))
        {
            string rest = sql;
            while (rest != null && rest.Trim().Length > 0)
            {
                if (raw.sqlite3_prepare_v2(db, rest, out sqlite3_stmt st, out rest) != raw.SQLITE_OK)
                {
                    err = raw.sqlite3_errmsg(db).utf8_to_string();
                    Console.Error.WriteLine("error: " + err + " in: " + sql);
                    return res;
                }
                if (st == null || st.IsInvalid) continue;
                using (st)
                {
                    for (int i = 1; i <= raw.sqlite3_bind_parameter_count(st); i++)
                    {
                        string name = raw.sqlite3_bind_parameter_name(st, i).utf8_to_string();
                        object v = null;
                        if (pars != null && name != null) pars.TryGetValue(name, out v);
                        if (v == null || v is DBNull) raw.sqlite3_bind_null(st, i);
                        else if (v is string s) raw.sqlite3_bind_text(st, i, s);
                        else if (v is byte[] b) raw.sqlite3_bind_blob(st, i, b);
                        else raw.sqlite3_bind_int64(st, i, Convert.ToInt64(v));
                    }
                    int n = raw.sqlite3_column_count(st);
                    string kw = Regex.Match(sql, @"^\s*(\w+)").Groups[1].Value.ToUpperInvariant();
                    var r = new Res { Cmd = kw == "INSERT" ? 0xC3 : kw == "DELETE" ? 0xC4 : kw == "UPDATE" ? 0xC5 : 0 };
                    if (n > 0)
                    {
                        r.Names = new List<string>(); r.Decl = new List<string>(); r.Rows = new List<object[]>(); r.Cmd = 0xC1;
                        for (int i = 0; i < n; i++)
                        {
                            r.Names.Add(raw.sqlite3_column_name(st, i).utf8_to_string());
                            r.Decl.Add(raw.sqlite3_column_decltype(st, i).utf8_to_string());
                        }
                    }
                    int rc;
                    while ((rc = raw.sqlite3_step(st)) == raw.SQLITE_ROW)
                    {
                        if (n == 0) continue;
                        var row = new object[n];
                        for (int i = 0; i < n; i++)
                            switch (raw.sqlite3_column_type(st, i))
                            {
                                case raw.SQLITE_INTEGER: row[i] = raw.sqlite3_column_int64(st, i); break;
                                case raw.SQLITE_TEXT: row[i] = raw.sqlite3_column_text(st, i).utf8_to_string(); break;
                                case raw.SQLITE_BLOB: row[i] = raw.sqlite3_column_blob(st, i).ToArray(); break;
                            }
                        r.Rows.Add(row);
                    }
                    if (rc != raw.SQLITE_DONE)
                    {
                        err = raw.sqlite3_errmsg(db).utf8_to_string();
                        Console.Error.WriteLine("error: " + err + " in: " + sql);
                        return res;
                    }
                    if (n > 0) { r.Count = r.Rows.Count; r.HasCount = true; }
                    else if (r.Cmd != 0) { r.Count = raw.sqlite3_changes(db); r.HasCount = true; }
                    res.Add(r);
                }
            }
        }
        return res;
    }
}

// T-SQL -> SQLite, on tokens (string literals are single tokens; comments become spaces).
static class Sql
{
    static List<string> Lex(string s)
    {
        var t = new List<string>();
        int i = 0;
        while (i < s.Length)
        {
            char c = s[i];
            char c2 = i + 1 < s.Length ? s[i + 1] : '\0';
            int j = i + 1;
            if (char.IsWhiteSpace(c) || (c == '-' && c2 == '-'))
            {
                if (c == '-') j = s.IndexOf('\n', i) < 0 ? s.Length : s.IndexOf('\n', i);
                if (t.Count == 0 || t[t.Count - 1] != " ") t.Add(" ");
                i = j;
                continue;
            }
            if (c == '\'')
                while (j < s.Length) { if (s[j] == '\'') { if (j + 1 < s.Length && s[j + 1] == '\'') j += 2; else { j++; break; } } else j++; }
            else if (char.IsLetterOrDigit(c) || c == '_')
                while (j < s.Length && (char.IsLetterOrDigit(s[j]) || s[j] == '_')) j++;
            t.Add(s.Substring(i, j - i));
            i = j;
        }
        return t;
    }

    static string U(string tk) => tk.ToUpperInvariant();
    static int Ns(List<string> t, int i) { for (i++; i < t.Count; i++) if (t[i] != " ") return i; return -1; }
    static int Ps(List<string> t, int i) { for (i--; i >= 0; i--) if (t[i] != " ") return i; return -1; }
    static string At(List<string> t, int i) => i >= 0 && i < t.Count ? U(t[i]) : "";
    static int Match(List<string> t, int i)
    {
        int d = 0;
        for (; i < t.Count; i++)
        {
            if (t[i] == "(") d++; else if (t[i] == ")") d--;
            if (d == 0) return i;
        }
        return t.Count - 1;
    }

    // Statements of a batch in SQLite's dialect (a CREATE starts a new one); a function is left out.
    public static List<string> Translate(string batch)
    {
        var all = Lex(batch);
        var stmts = new List<List<string>>();
        var cur = new List<string>();
        string first = null;
        foreach (string tk in all)
        {
            if (first != null && U(tk) == "CREATE") { stmts.Add(cur); cur = new List<string>(); first = null; }
            cur.Add(tk);
            if (tk != " ") first = first ?? U(tk);
        }
        stmts.Add(cur);
        var outp = new List<string>();
        foreach (var s in stmts)
        {
            int a = Ns(s, -1);
            if (a < 0) continue;
            if (At(s, a) == "CREATE" && At(s, Ns(s, a)) == "FUNCTION") break;   // a function's body fills the rest of its batch
            outp.Add(Rewrite(s));
        }
        return outp;
    }

    static string Rewrite(List<string> t)
    {
        // dbo. prefix; + next to a string literal joins strings (cstr(a) + '-' + cstr(b)).
        var o = new List<string>();
        for (int i = 0; i < t.Count; i++)
        {
            string tk = t[i], u = U(tk);
            int n = Ns(t, i);
            if (u == "DBO" && At(t, n) == ".") { i = n; continue; }
            if (tk == "+" && (At(o, Ps(o, o.Count)).StartsWith('\'') || At(t, n).StartsWith('\''))) { o.Add("||"); continue; }
            o.Add(tk);
        }
        t = o;
        if (At(t, Ns(t, -1)) == "CREATE" && At(t, Ns(t, Ns(t, -1))) == "TABLE") Table(t);
        // SELECT TOP n -> LIMIT n at the end of the statement.
        int top = t.FindIndex(x => U(x) == "TOP");
        if (top >= 0 && At(t, Ps(t, top)) == "SELECT")
        {
            t.Add(" LIMIT " + t[Ns(t, top)]);
            t.RemoveRange(top, Ns(t, top) - top + 1);
        }
        return string.Concat(t);
    }

    // CREATE TABLE: IDENTITY(seed, step) -> INTEGER PRIMARY KEY AUTOINCREMENT (its PRIMARY KEY dropped),
    // nvarchar columns compare case-insensitively as SQL Server's default collation does.
    static void Table(List<string> t)
    {
        for (int i = 0; i < t.Count; i++)
            if (U(t[i]) == "NVARCHAR") t.Insert(Match(t, Ns(t, i)) + 1, " COLLATE NOCASE");
        int id = t.FindIndex(x => U(x) == "IDENTITY");
        if (id < 0) return;
        for (int i = 0; i < t.Count; i++)
            if (U(t[i]) == "PRIMARY" && At(t, Ns(t, i)) == "KEY") t.RemoveRange(i, Ns(t, i) - i + 1);
        id = t.FindIndex(x => U(x) == "IDENTITY");
        int c = Ps(t, Ps(t, id));   // the column's name, before its one-word type
        t.RemoveRange(c + 1, Match(t, Ns(t, id)) - c);
        t.Insert(c + 1, " INTEGER PRIMARY KEY AUTOINCREMENT");
    }
}

// Builds TDS token streams (little-endian unless noted).
class W
{
    public MemoryStream Ms = new MemoryStream();
    public void B(int v) => Ms.WriteByte((byte)v);
    public void Bytes(byte[] b) => Ms.Write(b, 0, b.Length);
    public void U16(int v) => Bytes(BitConverter.GetBytes((ushort)v));
    public void I32(int v) => Bytes(BitConverter.GetBytes(v));
    public void U32(uint v) => Bytes(BitConverter.GetBytes(v));
    public void U64(ulong v) => Bytes(BitConverter.GetBytes(v));
    public void BVar(string s) { B(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void USVar(string s) { U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void Token(int tok, Action<W> body)
    {
        var w = new W();
        body(w);
        B(tok); U16((int)w.Ms.Length); Bytes(w.Ms.ToArray());
    }
    public void Done(int tok, int status, int cmd, long count) { B(tok); U16(status); U16(cmd); U64((ulong)count); }
    public void EnvStr(int type, string nv, string ov) => Token(0xE3, w => { w.B(type); w.BVar(nv); w.BVar(ov); });
    public void EnvBin(int type, byte[] nv, byte[] ov) => Token(0xE3, w => { w.B(type); w.B(nv.Length); w.Bytes(nv); w.B(ov.Length); w.Bytes(ov); });
    /// <summary>
    /// Every error goes out with the same number 50000, state 1 and class 16, whatever failed,
    /// where SQL Server sends a distinct error number for each kind of failure, so code that checks
    /// SqlException.Number only ever sees 50000 here.
    /// </summary>
    public void Error(string msg) => Token(0xAA, w => { w.I32(50000); w.B(1); w.B(16); w.USVar(msg); w.BVar("IxroTia"); w.BVar(""); w.I32(1); });
}

class Session
{
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };   // Latin1_General_CI_AS, sort 52
    static readonly DateTime Epoch = new DateTime(1900, 1, 1);
    static long tranSeq;
    readonly TcpClient client;
    readonly NetworkStream ns;
    SqliteConnection db;
    int packetSize = 4096, nextSize;
    byte[] tran;

    public Session(TcpClient c) { client = c; ns = c.GetStream(); }

    public void Serve()
    {
        try
        {
            using (client)
            using (db = Program.Open())
                while (true)
                {
                    var (type, d) = Receive();
                    if (d == null) return;
                    var w = new W();
                    if (type == 0x12) PreLogin(w);
                    else if (type == 0x10) Login(w, d);
                    else if (type == 0x01) Batch(w, Encoding.Unicode.GetString(d, Headers(d), d.Length - Headers(d)), null, false);
                    else if (type == 0x03) Rpc(w, d);
                    else if (type == 0x0E) Tran(w, d);
                    else { w.Error("unsupported request " + type); w.Done(0xFD, 0x02, 0, 0); }
                    Send(w.Ms.ToArray());
                    if (nextSize > 0) { packetSize = nextSize; nextSize = 0; }
                }
        }
        catch (IOException) { }
        catch (Exception e) { Console.Error.WriteLine("session: " + e); }
    }

    (int, byte[]) Receive()
    {
        var body = new MemoryStream();
        int type = 0;
        var h = new byte[8];
        while (true)
        {
            if (!Fill(h)) return (0, null);
            type = h[0];
            var p = new byte[(h[2] << 8 | h[3]) - 8];
            if (!Fill(p)) return (0, null);
            body.Write(p, 0, p.Length);
            if ((h[1] & 1) != 0) return (type, body.ToArray());
        }
    }

    bool Fill(byte[] b)
    {
        for (int n = 0, r; n < b.Length; n += r)
            if ((r = ns.Read(b, n, b.Length - n)) <= 0) return false;
        return true;
    }

    void Send(byte[] data)
    {
        int max = packetSize - 8, id = 1;
        for (int off = 0; off < data.Length; off += max)
        {
            int len = Math.Min(max, data.Length - off);
            var pk = new byte[len + 8];
            pk[0] = 0x04;
            pk[1] = (byte)(off + len >= data.Length ? 1 : 0);
            pk[2] = (byte)((len + 8) >> 8); pk[3] = (byte)(len + 8);
            // Every session reports the same SPID in the header, where SQL Server gives each
            // connection its own.
            pk[5] = 0x35; pk[6] = (byte)id++;
            Array.Copy(data, off, pk, 8, len);
            ns.Write(pk, 0, pk.Length);
        }
    }

    static int Headers(byte[] d) => d.Length >= 4 ? BitConverter.ToInt32(d, 0) : 0;   // ALL_HEADERS length

    void PreLogin(W w)
    {
        // Options VERSION (14.0), ENCRYPTION = NOT_SUP, INSTOPT = 0, MARS = 0; offsets big-endian.
        byte[][] data = { new byte[] { 14, 0, 0x0C, 0xA6, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 } };
        byte[] opts = { 0, 1, 2, 4 };
        int off = opts.Length * 5 + 1;
        for (int i = 0; i < opts.Length; i++)
        {
            w.B(opts[i]); w.B(off >> 8); w.B(off); w.B(0); w.B(data[i].Length);
            off += data[i].Length;
        }
        w.B(0xFF);
        foreach (byte[] b in data) w.Bytes(b);
    }

    /// <summary>
    /// Only the packet size and the database name are read, and the name is echoed back without a
    /// check, where SQL Server rejects a database that does not exist.
    /// </summary>
    void Login(W w, byte[] d)
    {
        int size = BitConverter.ToInt32(d, 8);
        string dbName = Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, 68), BitConverter.ToUInt16(d, 70) * 2);
        w.EnvStr(1, dbName, "master");
        w.EnvBin(7, Collation, new byte[0]);
        w.EnvStr(2, "us_english", "");
        w.Token(0xAD, t =>
        {
            t.B(1);
            t.Bytes(new byte[] { 0x74, 0, 0, 4 });   // TDS 7.4, big-endian
            t.BVar("Microsoft SQL Server");
            t.Bytes(new byte[] { 14, 0, 0x0C, 0xA6 });
        });
        if (size >= 512) { w.EnvStr(4, size.ToString(), "4096"); nextSize = size; }
        w.Done(0xFD, 0, 0, 0);
    }

    void Tran(W w, byte[] d)
    {
        int p = Headers(d);
        int req = BitConverter.ToUInt16(d, p);
        // Only begin, commit and rollback are served, and the isolation level and name that come
        // with a begin request are ignored; SQL Server also serves other transaction manager
        // requests, such as saving a transaction.
        string sql = req == 5 ? "BEGIN IMMEDIATE" : req == 7 ? "COMMIT" : req == 8 ? "ROLLBACK" : null;
        if (sql == null || (req != 5 && tran == null)) { w.Error("unsupported transaction request " + req); w.Done(0xFD, 0x02, 0, 0); return; }
        Program.Run(db.Handle, sql, null, out string err);
        if (err != null) { w.Error(err); w.Done(0xFD, 0x02, 0, 0); return; }
        if (req == 5) { tran = BitConverter.GetBytes(Interlocked.Increment(ref tranSeq)); w.EnvBin(8, tran, new byte[0]); }
        else { w.EnvBin(req == 7 ? 9 : 10, new byte[0], tran); tran = null; }
        w.Done(0xFD, 0, 0, 0);
    }

    void Rpc(W w, byte[] d)
    {
        int p = Headers(d);
        bool known = BitConverter.ToUInt16(d, p) == 0xFFFF && BitConverter.ToUInt16(d, p + 2) == 10;   // ProcID 10: sp_executesql
        p += 6;   // name length 0xFFFF, ProcID, option flags
        var vals = new List<object>();
        var pars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        while (p < d.Length && d[p] != 0x80 && d[p] != 0xFF)
        {
            string name = Encoding.Unicode.GetString(d, p + 1, d[p] * 2);
            p += 1 + d[p] * 2 + 1;   // name, status
            object v = Value(d, ref p);
            vals.Add(v);
            if (name.Length > 0) pars[name] = v;
        }
        // Any RPC other than sp_executesql called by ProcID gets this error, where SQL Server
        // would run the named or numbered procedure.
        if (!known || vals.Count == 0)
        {
            w.Error("Could not find stored procedure.");
            w.Done(0xFE, 0x02, 0, 0);
            return;
        }
        Batch(w, (string)vals[0], pars, true);
    }

    // One parameter value (TYPE_INFO then the value) as sent by SqlClient: int, nvarchar, varbinary.
    static object Value(byte[] d, ref int p)
    {
        int t = d[p++];
        switch (t)
        {
            case 0x26:
                if (d[p] != 4 || d[p + 1] != 4) break;   // INTN(4), length 4
                p += 6;
                return BitConverter.ToInt32(d, p - 4);
            case 0xA5: case 0xE7:
                p += t == 0xE7 ? 7 : 2;   // max length, collation
                int len = BitConverter.ToUInt16(d, p); p += 2;
                if (len == 0xFFFF) return null;
                byte[] raw = new byte[len];
                Array.Copy(d, p, raw, 0, len); p += len;
                return t == 0xE7 ? Encoding.Unicode.GetString(raw) : (object)raw;
        }
        throw new Exception("unsupported parameter type 0x" + t.ToString("X2"));
    }

    void Batch(W w, string sql, Dictionary<string, object> pars, bool rpc)
    {
        var res = Program.Run(db.Handle, sql, pars, out string err);
        for (int i = 0; i < res.Count; i++)
        {
            if (res[i].Names != null) Rows(w, res[i]);
            bool last = i == res.Count - 1 && err == null;
            int st = (res[i].HasCount ? 0x10 : 0) | (rpc || !last ? 1 : 0);
            w.Done(rpc ? 0xFF : 0xFD, st, res[i].Cmd, res[i].Count);
        }
        if (err != null) w.Error(err);
        if (rpc) { w.B(0x79); w.I32(err == null ? 0 : 1); w.Done(0xFE, err == null ? 0 : 2, 0xE0, 0); }
        else if (err != null || res.Count == 0) w.Done(0xFD, err == null ? 0 : 2, 0, 0);
    }

    // Column kinds: i int, b bit, d datetime, n nvarchar, x varbinary.
    static char Kind(Res r, int c)
    {
        string decl = (r.Decl[c] ?? "").ToLowerInvariant();
        char k;
        if (decl.Contains("bit")) k = 'b';
        else if (decl.Contains("int")) k = 'i';
        else if (decl.Contains("char")) k = 'n';
        else if (decl.Contains("date")) k = 'd';
        else if (decl.Contains("image")) k = 'x';
        else
        {
            var seen = r.Rows.Select(x => x[c]).Where(v => v != null).ToList();
            k = seen.Any(v => v is string) ? 'n' : seen.Count > 0 ? 'i' : 'n';
        }
        return k;
    }

    static string Str(object v) => Convert.ToString(v, CultureInfo.InvariantCulture);

    void Rows(W w, Res r)
    {
        int n = r.Names.Count;
        var kinds = new char[n];
        w.B(0x81); w.U16(n);
        for (int c = 0; c < n; c++)
        {
            char k = kinds[c] = Kind(r, c);
            w.U32(0); w.U16(0x0009);   // user type; nullable, updatability unknown
            switch (k)
            {
                case 'i': w.B(0x26); w.B(4); break;
                case 'b': w.B(0x68); w.B(1); break;
                case 'd': w.B(0x6F); w.B(8); break;
                case 'n': w.B(0xE7); w.U16(8000); w.Bytes(Collation); break;
                default: w.B(0xA5); w.U16(8000); break;
            }
            w.BVar(r.Names[c]);
        }
        foreach (object[] row in r.Rows)
        {
            w.B(0xD1);
            for (int c = 0; c < n; c++) Cell(w, kinds[c], row[c]);
        }
    }

    static void Cell(W w, char k, object v)
    {
        var inv = CultureInfo.InvariantCulture;
        if (k == 'n' || k == 'x')
        {
            byte[] b = v == null ? null : k == 'n' ? Encoding.Unicode.GetBytes(Str(v)) : (byte[])v;
            w.U16(b == null ? 0xFFFF : b.Length); if (b != null) w.Bytes(b);
            return;
        }
        object x = null;
        if (v != null)
            try
            {
                switch (k)
                {
                    case 'd':
                        if (DateTime.TryParse(Str(v), inv, DateTimeStyles.None, out DateTime dt)) x = dt;
                        break;
                    case 'b': x = Convert.ToInt64(v, inv) != 0; break;
                    default: x = Convert.ToInt64(v, inv); break;
                }
            }
            catch (FormatException) { }
        if (x == null) { w.B(0); return; }
        switch (k)
        {
            case 'b': w.B(1); w.B((bool)x ? 1 : 0); break;
            case 'd':
                var dt = (DateTime)x;
                int days = (dt.Date - Epoch).Days;
                long t300 = (long)Math.Round(dt.TimeOfDay.Ticks / (1e7 / 300));
                if (t300 >= 25920000) { days++; t300 = 0; }
                w.B(8); w.I32(days); w.U32((uint)t300);
                break;
            // Integer columns always go out as 4-byte INTN, so the cast cuts a value beyond the
            // int range, where SQL Server sends a bigint column as 8 bytes.
            default: w.B(4); w.I32((int)(long)x); break;
        }
    }
}
