// Stands in for Microsoft SQL Server: a TDS server on loopback running the statements on SQLite.
// Usage: dotnet SqlServer.dll <port> <schema.sql> <dbfile>
//   deletes and recreates <dbfile>, runs <schema.sql> (T-SQL, GO separated), listens on
//   127.0.0.1:<port> and prints "ready". One thread and one SQLite connection per client.
// Speaks TDS 7.4 as SqlClient does: PRELOGIN (no encryption), LOGIN7 (any login), SQL batch,
// RPC sp_executesql, transaction manager requests (begin/commit/rollback), attention.
// The T-SQL is rewritten token by token where SQLite lacks it (see Sql.Translate).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;
using SQLitePCL;

class Res { public List<string> Names, Decl; public List<object[]> Rows; public int Cmd; public long Count; public bool HasCount; }

static class Program
{
    static string DbFile;
    public static HashSet<string> TextCols = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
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
            // Columns that are text in every table they occur in: "+" next to them joins strings.
            var seen = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            foreach (object[] t in Run(db.Handle, "SELECT name FROM sqlite_master WHERE type='table'", null, out _)[0].Rows)
                foreach (object[] c in Run(db.Handle, "PRAGMA table_info(\"" + t[0] + "\")", null, out _)[0].Rows)
                {
                    string ty = Convert.ToString(c[2]).ToLowerInvariant();
                    bool isText = ty.Contains("char") || ty.Contains("text");
                    seen[(string)c[1]] = seen.TryGetValue((string)c[1], out bool b) ? b && isText : isText;
                }
            foreach (var kv in seen) if (kv.Value) TextCols.Add(kv.Key);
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
        var text = new HashSet<string>(TextCols, StringComparer.OrdinalIgnoreCase);
        if (pars != null) foreach (var kv in pars) if (kv.Value is string) text.Add(kv.Key);
        foreach (string sql in Sql.Translate(batch, text))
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
                        else if (v is double || v is float || v is decimal) raw.sqlite3_bind_double(st, i, Convert.ToDouble(v));
                        else if (v is DateTime d) raw.sqlite3_bind_text(st, i, d.ToString(d.Millisecond == 0 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.fff"));
                        else if (v is Guid g) raw.sqlite3_bind_text(st, i, g.ToString().ToUpperInvariant());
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
                                case raw.SQLITE_FLOAT: row[i] = raw.sqlite3_column_double(st, i); break;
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

// T-SQL -> SQLite, on tokens (string literals, [names] and comments are single tokens).
static class Sql
{
    static readonly HashSet<string> Starts = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "CREATE", "DROP", "ALTER", "INSERT", "UPDATE", "DELETE", "SET", "USE", "EXEC", "EXECUTE", "TRUNCATE", "PRINT", "IF", "DECLARE", "GRANT" };
    static readonly HashSet<string> Skipped = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "SET", "USE", "EXEC", "EXECUTE", "PRINT", "IF", "DECLARE", "GRANT" };
    static readonly HashSet<string> Routines = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "FUNCTION", "PROCEDURE", "PROC", "TRIGGER" };
    static readonly HashSet<string> TextFuncs = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "cstr", "cdate", "left", "ltrim", "rtrim", "upper", "lower", "substring", "substr", "replace" };
    static readonly HashSet<string> CharTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "char", "varchar", "nchar", "nvarchar", "text", "ntext" };

    static List<string> Lex(string s)
    {
        var t = new List<string>();
        int i = 0;
        while (i < s.Length)
        {
            char c = s[i];
            char c2 = i + 1 < s.Length ? s[i + 1] : '\0';
            int j = i + 1;
            if (char.IsWhiteSpace(c) || (c == '-' && c2 == '-') || (c == '/' && c2 == '*'))
            {
                if (c == '-') j = s.IndexOf('\n', i) < 0 ? s.Length : s.IndexOf('\n', i);
                else if (c == '/') j = s.IndexOf("*/", i + 2) < 0 ? s.Length : s.IndexOf("*/", i + 2) + 2;
                if (t.Count == 0 || t[t.Count - 1] != " ") t.Add(" ");
                i = j;
                continue;
            }
            if ((c == 'N' || c == 'n') && c2 == '\'') { i++; c = '\''; j = i + 1; }
            if (c == '\'')
                while (j < s.Length) { if (s[j] == '\'') { if (j + 1 < s.Length && s[j + 1] == '\'') j += 2; else { j++; break; } } else j++; }
            else if (c == '[' || c == '"')
            {
                j = s.IndexOf(c == '[' ? ']' : '"', i + 1) + 1;
                if (j == 0) j = s.Length;
                t.Add("\"" + s.Substring(i + 1, j - i - 2) + "\"");
                i = j;
                continue;
            }
            else if (char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#')
                while (j < s.Length && (char.IsLetterOrDigit(s[j]) || s[j] == '_' || s[j] == '@' || s[j] == '#' || s[j] == '$' || (char.IsDigit(c) && s[j] == '.'))) j++;
            else if ("<>!|=".IndexOf(c) >= 0 && "<>=|".IndexOf(c2) >= 0) j = i + 2;
            t.Add(s.Substring(i, j - i));
            i = j;
        }
        return t;
    }

    static string U(string tk) => (tk.Length > 1 && tk[0] == '"' ? tk.Substring(1, tk.Length - 2) : tk).ToUpperInvariant();
    static bool Ident(string tk) => char.IsLetter(tk[0]) || tk[0] == '_' || tk[0] == '"' || tk[0] == '@' || tk[0] == '#';
    static int Ns(List<string> t, int i) { for (i++; i < t.Count; i++) if (t[i] != " ") return i; return -1; }
    static int Ps(List<string> t, int i) { for (i--; i >= 0; i--) if (t[i] != " ") return i; return -1; }
    static string At(List<string> t, int i) => i >= 0 && i < t.Count ? U(t[i]) : "";
    static int Match(List<string> t, int i)
    {
        int d = 0, step = t[i] == "(" ? 1 : -1;
        for (; i >= 0 && i < t.Count; i += step)
        {
            if (t[i] == "(") d += step; else if (t[i] == ")") d -= step;
            if (d == 0) return i;
        }
        return step > 0 ? t.Count - 1 : 0;
    }

    // Statements of a batch in SQLite's dialect; statements SQLite has no use for are left out.
    public static List<string> Translate(string batch, HashSet<string> text)
    {
        var all = Lex(batch);
        var stmts = new List<List<string>>();
        var cur = new List<string>();
        int depth = 0;
        string prev = null, first = null;
        foreach (string tk in all)
        {
            string u = U(tk);
            bool split = tk == ";" && depth == 0;
            if (!split && depth == 0 && first != null && tk[0] != '"' && Starts.Contains(u) && prev != "ON" && prev != "FOR"
                && !(u == "SET" && (first == "UPDATE" || prev == "DELETE" || prev == "UPDATE")))
                split = true;
            if (split) { stmts.Add(cur); cur = new List<string>(); prev = first = null; if (tk == ";") continue; }
            if (tk == "(") depth++; else if (tk == ")") depth--;
            cur.Add(tk);
            if (tk != " ") { prev = u; first = first ?? u; }
        }
        stmts.Add(cur);
        var outp = new List<string>();
        foreach (var s in stmts)
        {
            int a = Ns(s, -1);
            if (a < 0) continue;
            if (At(s, a) == "CREATE" && Routines.Contains(At(s, Ns(s, a)))) break;   // a routine's body fills the rest of its batch
            if (Skipped.Contains(At(s, a)) || (At(s, a) == "CREATE" && At(s, Ns(s, a)) == "DATABASE")) continue;
            outp.Add(Rewrite(s, text));
        }
        return outp;
    }

    static string Rewrite(List<string> t, HashSet<string> text)
    {
        // dbo. prefix, + on strings, functions, (max), index options.
        var o = new List<string>();
        for (int i = 0; i < t.Count; i++)
        {
            string tk = t[i], u = U(tk);
            int n = Ns(t, i);
            if (u == "DBO" && At(t, n) == ".") { i = n; continue; }
            if (tk == "+" && (TextLeft(o, text) || TextRight(t, i, text))) { o.Add("||"); continue; }
            if ((u == "GETDATE" || u == "SCOPE_IDENTITY") && At(t, n) == "(" && At(t, Ns(t, n)) == ")")
            {
                o.Add(u == "GETDATE" ? "(datetime('now','localtime'))" : "last_insert_rowid()");
                i = Ns(t, n);
                continue;
            }
            if (u == "@@IDENTITY") { o.Add("last_insert_rowid()"); continue; }
            if (u == "ISNULL" && At(t, n) == "(") { o.Add("ifnull"); continue; }
            if (u == "LEN" && At(t, n) == "(") { o.Add("length"); continue; }
            if (tk == "(" && At(t, n) == "MAX" && At(t, Ns(t, n)) == ")") { i = Ns(t, n); continue; }
            if (u.StartsWith("0X") && u.Length > 2) { o.Add("X'" + tk.Substring(2) + "'"); continue; }   // binary literal
            if (u == "CLUSTERED" || u == "NONCLUSTERED") continue;
            if ((u == "ON" || u == "TEXTIMAGE_ON") && At(t, n) == "PRIMARY") { i = n; continue; }
            if (u == "COLLATE") { i = n; continue; }
            o.Add(tk);
        }
        t = o;
        if (At(t, Ns(t, -1)) == "CREATE" && At(t, Ns(t, Ns(t, -1))) == "TABLE") Table(t);
        // TOP n -> LIMIT n at the end of its query.
        o = new List<string>();
        var pend = new Stack<KeyValuePair<int, string>>();
        int depth = 0;
        for (int i = 0; i < t.Count; i++)
        {
            string tk = t[i];
            string p = At(t, Ps(t, i));
            if (U(tk) == "TOP" && (p == "SELECT" || p == "DISTINCT"))
            {
                int j = Ns(t, i);
                if (t[j] == "(") { pend.Push(new KeyValuePair<int, string>(depth, t[Ns(t, j)])); i = Match(t, j); }
                else { pend.Push(new KeyValuePair<int, string>(depth, t[j])); i = j; }
                continue;
            }
            if (tk == "(") depth++;
            if (tk == ")")
            {
                while (pend.Count > 0 && pend.Peek().Key == depth) o.Add(" LIMIT " + pend.Pop().Value);
                depth--;
            }
            o.Add(tk);
        }
        while (pend.Count > 0) o.Add(" LIMIT " + pend.Pop().Value);
        return string.Concat(o);
    }

    static bool TextLeft(List<string> o, HashSet<string> text)
    {
        int j = Ps(o, o.Count);
        if (j < 0) return false;
        if (o[j][0] == '\'') return true;
        if (o[j] == ")") { int f = Ps(o, Match(o, j)); return f >= 0 && TextFuncs.Contains(U(o[f])); }
        return Ident(o[j]) && text.Contains(U(o[j]));
    }

    static bool TextRight(List<string> t, int i, HashSet<string> text)
    {
        int j = Ns(t, i);
        if (j < 0) return false;
        if (t[j][0] == '\'') return true;
        if (At(t, j) == "DBO" && At(t, Ns(t, j)) == ".") j = Ns(t, Ns(t, j));
        if (j < 0 || !Ident(t[j])) return false;
        int k = Ns(t, j);
        if (At(t, k) == "(") return TextFuncs.Contains(U(t[j]));
        if (At(t, k) == ".") return TextRight(t, k, text);
        return text.Contains(U(t[j]));
    }

    // CREATE TABLE: IDENTITY -> INTEGER PRIMARY KEY AUTOINCREMENT (other primary keys dropped),
    // text columns compare case-insensitively as SQL Server's default collation does.
    static void Table(List<string> t)
    {
        for (int i = 0; i < t.Count; i++)
        {
            if (!CharTypes.Contains(U(t[i]))) continue;
            int p = Ps(t, i), pp = Ps(t, p);
            if (p < 0 || !Ident(t[p]) || (At(t, pp) != "(" && At(t, pp) != ",")) continue;
            int e = At(t, Ns(t, i)) == "(" ? Match(t, Ns(t, i)) : i;
            t.Insert(e + 1, " COLLATE NOCASE");
        }
        if (!t.Any(x => U(x) == "IDENTITY")) return;
        for (int i = 0; i < t.Count; i++)
        {
            if (U(t[i]) != "PRIMARY" || At(t, Ns(t, i)) != "KEY") continue;
            int k = Ns(t, Ns(t, i));
            if (At(t, k) == "(")
            {
                int s = i, p = Ps(t, i);
                if (At(t, Ps(t, p)) == "CONSTRAINT") s = Ps(t, p);
                if (At(t, Ps(t, s)) == ",") s = Ps(t, s);
                t.RemoveRange(s, Match(t, k) - s + 1);
                i = s - 1;
            }
            else t.RemoveRange(i, Ns(t, i) - i + 1);
        }
        int id = t.FindIndex(x => U(x) == "IDENTITY");
        int c = id - 1, d = 0;
        for (; c >= 0; c--)
        {
            if (t[c] == ")") d++;
            else if (t[c] == "(") { if (d == 0) break; d--; }
            else if (t[c] == "," && d == 0) break;
        }
        c = Ns(t, c);
        int end = At(t, Ns(t, id)) == "(" ? Match(t, Ns(t, id)) : id;
        t.RemoveRange(c + 1, end - c);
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
                    else if (type == 0x06) w.Done(0xFD, 0x20, 0, 0);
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

    void Login(W w, byte[] d)
    {
        int size = BitConverter.ToInt32(d, 8);
        string dbName = Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, 68), BitConverter.ToUInt16(d, 70) * 2);
        w.EnvStr(1, dbName.Length > 0 ? dbName : "master", "master");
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
        int nl = BitConverter.ToUInt16(d, p); p += 2;
        string proc;
        if (nl == 0xFFFF) { proc = BitConverter.ToUInt16(d, p) == 10 ? "sp_executesql" : "#" + BitConverter.ToUInt16(d, p); p += 2; }
        else { proc = Encoding.Unicode.GetString(d, p, nl * 2); p += nl * 2; }
        p += 2;   // option flags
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
        if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || vals.Count == 0)
        {
            w.Error("Could not find stored procedure '" + proc + "'.");
            w.Done(0xFE, 0x02, 0, 0);
            return;
        }
        Batch(w, (string)vals[0], pars, true);
    }

    // One parameter value (TYPE_INFO then the value) as sent by SqlClient.
    static object Value(byte[] d, ref int p)
    {
        int t = d[p++], len;
        int scale = 0;
        switch (t)
        {
            case 0x30: case 0x32: len = 1; break;
            case 0x34: len = 2; break;
            case 0x38: case 0x3A: case 0x3B: case 0x7A: len = 4; break;
            case 0x3D: case 0x3C: case 0x3E: case 0x7F: len = 8; break;
            case 0x1F: return null;
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: p++; len = d[p++]; break;
            case 0x6A: case 0x6C: scale = d[p + 2]; p += 3; len = d[p++]; break;
            case 0x28: len = d[p++]; break;
            case 0x29: case 0x2A: case 0x2B: scale = d[p++]; len = d[p++]; break;
            case 0x22: case 0x23: case 0x63:
                p += 4 + (t == 0x22 ? 0 : 5);
                len = BitConverter.ToInt32(d, p); p += 4;
                if (len < 0) return null;
                break;
            case 0xA5: case 0xAD: case 0xA7: case 0xAF: case 0xE7: case 0xEF:
                int max = BitConverter.ToUInt16(d, p); p += 2;
                if (t == 0xA7 || t == 0xAF || t == 0xE7 || t == 0xEF) p += 5;
                if (max == 0xFFFF)
                {
                    ulong total = BitConverter.ToUInt64(d, p); p += 8;
                    if (total == ulong.MaxValue) return null;
                    var ms = new MemoryStream();
                    for (int c; (c = BitConverter.ToInt32(d, p)) != 0; p += 4 + c) ms.Write(d, p + 4, c);
                    p += 4;
                    return Bytes(t, ms.ToArray());
                }
                len = BitConverter.ToUInt16(d, p); p += 2;
                if (len == 0xFFFF) return null;
                byte[] raw = new byte[len];
                Array.Copy(d, p, raw, 0, len); p += len;
                return Bytes(t, raw);
            default: throw new Exception("unsupported parameter type 0x" + t.ToString("X2"));
        }
        int s = p;
        p += len;
        if (len == 0 && t != 0x32) return null;
        switch (t)
        {
            case 0x30: case 0x32: case 0x34: case 0x38: case 0x7F: case 0x26: case 0x68:
                return len == 1 ? d[s] : len == 2 ? BitConverter.ToInt16(d, s) : len == 4 ? BitConverter.ToInt32(d, s) : (object)BitConverter.ToInt64(d, s);
            case 0x3B: case 0x3E: case 0x6D:
                return len == 4 ? BitConverter.ToSingle(d, s) : BitConverter.ToDouble(d, s);
            case 0x3C: case 0x7A: case 0x6E:
                return (len == 4 ? BitConverter.ToInt32(d, s) : ((long)BitConverter.ToInt32(d, s) << 32) | BitConverter.ToUInt32(d, s + 4)) / 10000m;
            case 0x3A: case 0x3D: case 0x6F:
                return len == 4 ? Epoch.AddDays(BitConverter.ToUInt16(d, s)).AddMinutes(BitConverter.ToUInt16(d, s + 2))
                    : Epoch.AddDays(BitConverter.ToInt32(d, s)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(d, s + 4) * 10 / 3.0));
            case 0x6A: case 0x6C:
                var mag = new BigInteger(d.Skip(s + 1).Take(len - 1).Concat(new byte[] { 0 }).ToArray());
                decimal m = (decimal)mag / (decimal)BigInteger.Pow(10, scale);
                return d[s] == 1 ? m : -m;
            case 0x24: return new Guid(d.Skip(s).Take(16).ToArray());
            case 0x28: case 0x2A: case 0x2B:
                int dp = t == 0x28 ? s : s + len - 3 - (t == 0x2B ? 2 : 0);
                DateTime dt = new DateTime(1, 1, 1).AddDays(d[dp] | d[dp + 1] << 8 | d[dp + 2] << 16);
                if (t == 0x28) return dt;
                long time = 0;
                for (int i = dp - s - 1; i >= 0; i--) time = time << 8 | d[s + i];
                return dt.AddTicks(time * (long)Math.Pow(10, 7 - scale));
            case 0x29:
                long tm = 0;
                for (int i = len - 1; i >= 0; i--) tm = tm << 8 | d[s + i];
                return new TimeSpan(tm * (long)Math.Pow(10, 7 - scale)).ToString();
            default:   // text, ntext, image
                return Bytes(t, d.Skip(s).Take(len).ToArray());
        }
    }

    static object Bytes(int t, byte[] b) =>
        t == 0xE7 || t == 0xEF || t == 0x63 ? Encoding.Unicode.GetString(b)
        : t == 0xA7 || t == 0xAF || t == 0x23 ? Encoding.Latin1.GetString(b) : (object)b;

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

    // Column kinds: i int, l bigint, s smallint, t tinyint, b bit, d datetime, f float, r real,
    // m decimal, n nvarchar, x varbinary; upper-case n/x = (max), sent in chunks.
    static char Kind(Res r, int c, out int scale)
    {
        string decl = (r.Decl[c] ?? "").ToLowerInvariant();
        scale = 0;
        char k;
        if (decl.Contains("bit")) k = 'b';
        else if (decl.Contains("bigint")) k = 'l';
        else if (decl.Contains("smallint")) k = 's';
        else if (decl.Contains("tinyint")) k = 't';
        else if (decl.Contains("int")) k = 'i';
        else if (decl.Contains("char") || decl.Contains("text") || decl.Contains("unique") || decl.Contains("xml")) k = 'n';
        else if (decl.Contains("date") || decl.Contains("time")) k = 'd';
        else if (decl.Contains("float") || decl.Contains("double")) k = 'f';
        else if (decl.Contains("real")) k = 'r';
        else if (decl.Contains("dec") || decl.Contains("numeric") || decl.Contains("money"))
        {
            k = 'm';
            var mt = Regex.Match(decl, @",\s*(\d+)");
            scale = mt.Success ? int.Parse(mt.Groups[1].Value) : decl.Contains("money") ? 4 : 0;
        }
        else if (decl.Contains("bin") || decl.Contains("image") || decl.Contains("blob")) k = 'x';
        else
        {
            var seen = r.Rows.Select(x => x[c]).Where(v => v != null).ToList();
            k = seen.Any(v => v is string) ? 'n' : seen.Any(v => v is byte[]) ? 'x' : seen.Any(v => v is double) ? 'f' : seen.Count > 0 ? 'i' : 'n';
        }
        if (k == 'i' && r.Rows.Any(x => x[c] is long v && (v > int.MaxValue || v < int.MinValue))) k = 'l';
        if ((k == 'n' || k == 'x') && r.Rows.Any(x => x[c] != null && (k == 'n' ? Str(x[c]).Length > 4000 : Bin(x[c]).Length > 8000)))
            k = char.ToUpperInvariant(k);
        return k;
    }

    static string Str(object v) => v is byte[] b ? Encoding.UTF8.GetString(b) : v is double f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture);
    static byte[] Bin(object v) => v is byte[] b ? b : Encoding.UTF8.GetBytes(Str(v));

    void Rows(W w, Res r)
    {
        int n = r.Names.Count;
        var kinds = new char[n];
        var scales = new int[n];
        w.B(0x81); w.U16(n);
        for (int c = 0; c < n; c++)
        {
            char k = kinds[c] = Kind(r, c, out scales[c]);
            w.U32(0); w.U16(0x0009);   // user type; nullable, updatability unknown
            switch (k)
            {
                case 'i': case 'l': case 's': case 't': w.B(0x26); w.B(k == 'i' ? 4 : k == 'l' ? 8 : k == 's' ? 2 : 1); break;
                case 'b': w.B(0x68); w.B(1); break;
                case 'd': w.B(0x6F); w.B(8); break;
                case 'f': case 'r': w.B(0x6D); w.B(k == 'f' ? 8 : 4); break;
                case 'm': w.B(0x6A); w.B(13); w.B(28); w.B(scales[c]); break;
                case 'n': case 'N': w.B(0xE7); w.U16(k == 'n' ? 8000 : 0xFFFF); w.Bytes(Collation); break;
                default: w.B(0xA5); w.U16(k == 'x' ? 8000 : 0xFFFF); break;
            }
            w.BVar(r.Names[c]);
        }
        foreach (object[] row in r.Rows)
        {
            w.B(0xD1);
            for (int c = 0; c < n; c++) Cell(w, kinds[c], scales[c], row[c]);
        }
    }

    static void Cell(W w, char k, int scale, object v)
    {
        var inv = CultureInfo.InvariantCulture;
        if (k == 'n' || k == 'x' || k == 'N' || k == 'X')
        {
            byte[] b = v == null ? null : k == 'n' || k == 'N' ? Encoding.Unicode.GetBytes(Str(v)) : Bin(v);
            if (k == 'n' || k == 'x') { w.U16(b == null ? 0xFFFF : b.Length); if (b != null) w.Bytes(b); return; }
            if (b == null) { w.U64(ulong.MaxValue); return; }
            w.U64((ulong)b.Length);
            if (b.Length > 0) { w.I32(b.Length); w.Bytes(b); }
            w.I32(0);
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
                    case 'b': x = v is string s ? (s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase)) : Convert.ToDouble(v, inv) != 0; break;
                    case 'f': case 'r': x = Convert.ToDouble(v, inv); break;
                    case 'm': x = Math.Round(Convert.ToDecimal(v, inv), scale); break;
                    default: x = v is double f ? (long)f : Convert.ToInt64(v, inv); break;
                }
            }
            catch (FormatException) { }
        if (x == null) { w.B(0); return; }
        switch (k)
        {
            case 'b': w.B(1); w.B((bool)x ? 1 : 0); break;
            case 'f': w.B(8); w.Bytes(BitConverter.GetBytes((double)x)); break;
            case 'r': w.B(4); w.Bytes(BitConverter.GetBytes((float)(double)x)); break;
            case 'd':
                var dt = (DateTime)x;
                int days = (dt.Date - Epoch).Days;
                long t300 = (long)Math.Round(dt.TimeOfDay.Ticks / (1e7 / 300));
                if (t300 >= 25920000) { days++; t300 = 0; }
                w.B(8); w.I32(days); w.U32((uint)t300);
                break;
            case 'm':
                decimal m = (decimal)x;
                byte[] mag = BigInteger.Abs(new BigInteger(m * (decimal)Math.Pow(10, scale))).ToByteArray();
                w.B(13); w.B(m < 0 ? 0 : 1);
                w.Bytes(mag.Concat(new byte[12]).Take(12).ToArray());
                break;
            default:
                long l = (long)x;
                int size = k == 'i' ? 4 : k == 'l' ? 8 : k == 's' ? 2 : 1;
                w.B(size);
                w.Bytes(BitConverter.GetBytes(l).Take(size).ToArray());
                break;
        }
    }
}
