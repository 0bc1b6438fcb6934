// Stands in for a door controller reached over TCP: reads the command frames the program's encoder
// writes (0xB7, 0x01, device high/low, status byte, command, payload, checksum high/low, 0xB7,
// with 0xB7 sent as BE BF and 0xBE as BE BD inside) and answers reply frames (0xB7, 0x02, device
// high/low, data length, data, checksum over 0x02..data, 0xB7, escaped the same way).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

class Controller
{
    public int Num, TcpPort, ListenPort;
    // Each record: card (3 bytes), packed date (4 bytes), reader (top 2 bits) | operation code.
    readonly List<byte[]> Records = new List<byte[]>();
    readonly Dictionary<byte, byte[]> Settings = new Dictionary<byte, byte[]>();
    readonly List<byte> Cmds = new List<byte>();

    public Controller(int num, int tcpPort, int listenPort) { Num = num; TcpPort = tcpPort; ListenPort = listenPort; }

    public DateTime Clock { get { return DateTime.Now; } }
    public int RecordCount { get { lock (this) return Records.Count; } }
    public string Setting(byte cmd) { lock (this) return Settings.TryGetValue(cmd, out byte[] p) ? Convert.ToHexString(p) : "NONE"; }
    public string CmdList() { lock (this) return string.Join(" ", Cmds.Select(c => c.ToString("X2"))); }

    readonly HashSet<string> Bound = new HashSet<string>();

    // Listens on ip:TcpPort (127.0.0.1 at start; a network module that moves to another loopback
    // address takes its controller along). An address not of this machine throws.
    public void Start(string ip)
    {
        lock (Bound) if (!Bound.Add(ip)) return;
        TcpListener l = new TcpListener(IPAddress.Parse(ip), TcpPort);
        l.Start();
        new Thread(() =>
        {
            while (true)
            {
                TcpClient c = l.AcceptTcpClient();
                new Thread(() => Serve(c)) { IsBackground = true }.Start();
            }
        }) { IsBackground = true }.Start();
    }

    void Serve(TcpClient c)
    {
        using (c)
        {
            try
            {
                NetworkStream s = c.GetStream();
                List<byte> frame = new List<byte>();
                int b;
                while ((b = s.ReadByte()) >= 0)
                {
                    if (frame.Count == 0 && b != 0xB7) continue;
                    frame.Add((byte)b);
                    if (b != 0xB7 || frame.Count == 1) continue;
                    byte[] reply = Handle(Unescape(frame));
                    if (reply != null) s.Write(reply, 0, reply.Length);
                    frame.Clear();
                }
            }
            catch (Exception) { }
        }
    }

    static byte[] Unescape(List<byte> f)
    {
        List<byte> r = new List<byte> { f[0] };
        for (int i = 1; i < f.Count - 1; i++)
        {
            if (f[i] == 0xBE && i + 1 < f.Count - 1 && (f[i + 1] == 0xBF || f[i + 1] == 0xBD))
                r.Add(f[++i] == 0xBF ? (byte)0xB7 : (byte)0xBE);
            else
                r.Add(f[i]);
        }
        r.Add(f[f.Count - 1]);
        return r.ToArray();
    }

    static int Sum(byte[] f, int from, int to) { int s = 0; for (int i = from; i <= to; i++) s += f[i]; return s & 0xFFFF; }

    static byte Bcd(int v) { return (byte)(v / 10 * 16 + v % 10); }

    // Command frame -> reply frame, or null when the frame is not for this controller.
    byte[] Handle(byte[] f)
    {
        int n = f.Length;
        if (n < 9 || f[1] != 0x01 || ((f[2] << 8) + f[3]) != Num) return null;
        if (Sum(f, 1, n - 4) != (f[n - 3] << 8) + f[n - 2]) return null;
        byte cmd = f[5];
        byte[] payload = f.Skip(6).Take(n - 9).ToArray();
        byte[] ack = { 0x05, 0x33 };
        lock (this)
        {
            Cmds.Add(cmd);
            switch (cmd)
            {
                case 0x30:
                    DateTime t = DateTime.Now;
                    return Reply(new byte[] { Bcd(t.Year % 100), Bcd(t.Month), Bcd(t.Day),
                        (byte)(t.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)t.DayOfWeek), Bcd(t.Hour), Bcd(t.Minute), Bcd(t.Second) });
                case 0x31:
                    return Reply(new byte[] { (byte)(Records.Count >> 8), (byte)Records.Count });
                case 0x32:
                    int r = (payload[0] << 8) + payload[1];
                    return Reply(r >= 1 && r <= Records.Count ? RecordData(r) : new byte[0]);
                case 0x1D:
                    Records.Clear();
                    return Reply(ack);
                case 0x93:
                case 0x12:
                    return Reply(ack);
                case 0x23:
                case 0x29:
                case 0x71:
                case 0x73:
                case 0xF1:
                case 0x11:
                    Settings[cmd] = payload;
                    return Reply(ack);
            }
        }
        return null;
    }

    // Record n (1-based): n (2 bytes), then the stored record.
    byte[] RecordData(int r)
    {
        return new byte[] { (byte)(r >> 8), (byte)r }.Concat(Records[r - 1]).ToArray();
    }

    byte[] Reply(byte[] data)
    {
        List<byte> f = new List<byte> { 0x02, (byte)(Num >> 8), (byte)Num, (byte)data.Length };
        f.AddRange(data);
        int s = 0;
        foreach (byte b in f) s += b;
        f.Add((byte)(s >> 8));
        f.Add((byte)s);
        List<byte> o = new List<byte> { 0xB7 };
        foreach (byte b in f)
        {
            if (b == 0xB7) o.AddRange(new byte[] { 0xBE, 0xBF });
            else if (b == 0xBE) o.AddRange(new byte[] { 0xBE, 0xBD });
            else o.Add(b);
        }
        o.Add(0xB7);
        return o.ToArray();
    }

    // Stores a swipe at the controller's clock and sends it, framed like a 0x32 reply, to the
    // monitor on 127.0.0.1:ListenPort. Returns the record number.
    public int Swipe(int card, int reader, int operaCode)
    {
        byte[] frame;
        int r;
        lock (this)
        {
            DateTime t = DateTime.Now;
            uint d = (uint)((t.Year % 100) << 26 | t.Month << 22 | t.Day << 17 | t.Hour << 12 | t.Minute << 6 | t.Second);
            Records.Add(new byte[] { (byte)(card >> 16), (byte)(card >> 8), (byte)card,
                (byte)(d >> 24), (byte)(d >> 16), (byte)(d >> 8), (byte)d, (byte)((reader & 0x03) << 6 | (operaCode & 0x3F)) });
            r = Records.Count;
            frame = Reply(RecordData(r));
        }
        using (UdpClient u = new UdpClient())
            u.Send(frame, frame.Length, new IPEndPoint(IPAddress.Loopback, ListenPort));
        return r;
    }
}
