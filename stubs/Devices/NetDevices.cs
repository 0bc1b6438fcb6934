// Stands in for the two kinds of network module the device list finds on UDP port 65535:
// - an "SCE3211" module answering text commands: X (search) -> "A<mac>/<ip>", L (login), E (end:
//   applies what I and S set since L), I (initialise settings), G<key> -> "A<value>" (GGI gateway,
//   GNM mask, GPN data port, GDI server IP, GDP server port), S<key><value> sets a value (SGI, SNM,
//   SPN, SDI, SDP, SBR, STP...),
//   A<mac>//<ip> moves it to a new IP; every accepted command answers "A".
// - a "TcpDevice" module: 'Z' (search, on 65535) -> 34 bytes (byte 1 = 42, 2-7 hardware ID, 8-9 own
//   port, 10-13 IP, 14-17 gateway, 18-21 mask, 22-25 server IP, 26-27 terminal number, 28-29 server
//   port, 30-33 second server IP); on its own port: "LSEASON"+4 IP bytes (login), 'P'+5+IP bytes
//   (new IP), "RSEASON" (restart, applies what P set); each answers "A".
// A module answers datagrams sent to its IP or to 255.255.255.255, and only to loopback senders (or 0.0.0.0, the source of a broadcast on a lo route without src);
// replies go out from its own IP so the search sees it there. When a module moves to a new IP, the
// controller it fronts also listens there, as the program then reaches it at the new tComID.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

class NetDevices
{
    // SCE3211
    string SceIP = "127.0.0.1";
    const string SceMac = "00-1E-C0-32-11-01";
    Dictionary<string, string> SceSet, SceFactory, ScePending;
    // TcpDevice
    byte[] TcpIP = { 127, 0, 0, 1 }, TcpGW = { 127, 0, 0, 1 }, TcpMask = { 255, 0, 0, 0 }, TcpDesIP = { 127, 0, 0, 1 }, TcpDesIP2 = { 0, 0, 0, 0 };
    readonly byte[] TcpMac = { 0x00, 0x1E, 0xC0, 0x10, 0x01, 0x02 };
    int TcpPort, TcpTerminal, TcpDesPort;
    readonly Controller Sce, Tcp;
    bool TcpLogin;
    byte[] TcpPending;

    // sce fronts the controller sce, tcp fronts the controller tcp.
    public NetDevices(Controller sce, Controller tcp)
    {
        Sce = sce; Tcp = tcp;
        SceFactory = new Dictionary<string, string> { { "GI", "127.0.0.1" }, { "NM", "255.0.0.0" },
            { "PN", sce.TcpPort.ToString() }, { "DI", "127.0.0.1" }, { "DP", sce.ListenPort.ToString() } };
        SceSet = new Dictionary<string, string>(SceFactory);
        TcpPort = tcp.TcpPort; TcpTerminal = tcp.Num; TcpDesPort = tcp.ListenPort;
    }

    public void Start()
    {
        Listen(65535);
        Listen(TcpPort);
    }

    void Listen(int port)
    {
        Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
        s.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.PacketInformation, true);
        s.Bind(new IPEndPoint(IPAddress.Any, port));
        new Thread(() =>
        {
            byte[] buf = new byte[1024];
            while (true)
            {
                EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                SocketFlags flags = SocketFlags.None;
                int n = s.ReceiveMessageFrom(buf, 0, buf.Length, ref flags, ref from, out IPPacketInformation info);
                IPAddress sender = ((IPEndPoint)from).Address;
                if (!IPAddress.IsLoopback(sender) && !sender.Equals(IPAddress.Any)) continue;
                byte[] req = buf.Take(n).ToArray();
                string to = info.Address.ToString();
                string ip;
                byte[] reply;
                lock (this)
                {
                    if (port == 65535) reply = Port65535(req, to, out ip);
                    else reply = OwnPort(req, to, out ip);
                }
                if (reply != null) Send(s, ip, reply, from);
            }
        }) { IsBackground = true }.Start();
    }

    static bool For(string to, string ip) { return to == "255.255.255.255" || to == ip; }

    byte[] Port65535(byte[] req, string to, out string ip)
    {
        string cmd = Encoding.ASCII.GetString(req);
        ip = string.Join(".", TcpIP);
        if (cmd == "Z") return For(to, ip) ? ZReply() : null;
        ip = SceIP;
        if (!For(to, ip)) return null;
        if (cmd == "X") return A(SceMac + "/" + SceIP);
        if (cmd == "L") { ScePending = new Dictionary<string, string>(SceSet); return A(""); }
        if (cmd == "E") { SceSet = ScePending ?? SceSet; ScePending = null; return A(""); }
        if (ScePending != null && cmd == "I") { ScePending = new Dictionary<string, string>(SceFactory); return A(""); }
        if (cmd.StartsWith("A" + SceMac + "//")) { SceIP = cmd.Substring(SceMac.Length + 3); Follow(Sce, SceIP); return A(""); }
        if (cmd.Length >= 3 && cmd[0] == 'G' && SceSet.ContainsKey(cmd.Substring(1, 2))) return A(SceSet[cmd.Substring(1, 2)]);
        if (ScePending != null && cmd.Length >= 3 && cmd[0] == 'S') { ScePending[cmd.Substring(1, 2)] = cmd.Substring(3); return A(""); }
        return null;
    }

    byte[] OwnPort(byte[] req, string to, out string ip)
    {
        ip = string.Join(".", TcpIP);
        string cmd = Encoding.ASCII.GetString(req);
        if (cmd.StartsWith("LSEASON") && req.Length == 11)
        {
            TcpLogin = req.Skip(7).SequenceEqual(TcpIP);
            return TcpLogin ? A("") : null;
        }
        if (!TcpLogin) return null;
        if (req.Length == 6 && req[0] == 'P' && req[1] == 5) { TcpPending = req.Skip(2).ToArray(); return A(""); }
        if (cmd == "RSEASON")
        {
            if (TcpPending != null) { TcpIP = TcpPending; Follow(Tcp, string.Join(".", TcpIP)); }
            TcpPending = null;
            TcpLogin = false;
            return A("");
        }
        return null;
    }

    byte[] ZReply()
    {
        List<byte> r = new List<byte> { (byte)'Z', 42 };
        r.AddRange(TcpMac);
        r.AddRange(new byte[] { (byte)(TcpPort >> 8), (byte)TcpPort });
        r.AddRange(TcpIP); r.AddRange(TcpGW); r.AddRange(TcpMask); r.AddRange(TcpDesIP);
        r.AddRange(new byte[] { (byte)(TcpTerminal >> 8), (byte)TcpTerminal, (byte)(TcpDesPort >> 8), (byte)TcpDesPort });
        r.AddRange(TcpDesIP2);
        return r.ToArray();
    }

    // The fronted controller answers at the module's new IP too, when that is a loopback address.
    static void Follow(Controller c, string ip)
    {
        try { if (IPAddress.IsLoopback(IPAddress.Parse(ip))) c.Start(ip); } catch (Exception) { }
    }

    static byte[] A(string s) { return Encoding.ASCII.GetBytes("A" + s); }

    // Sends from the module's own IP when it is an address of this machine, else from the socket.
    static void Send(Socket s, string ip, byte[] reply, EndPoint to)
    {
        try
        {
            using (Socket o = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
            {
                o.Bind(new IPEndPoint(IPAddress.Parse(ip), 0));
                o.SendTo(reply, to);
            }
        }
        catch (Exception) { s.SendTo(reply, to); }
    }

    public string Show()
    {
        lock (this)
            return "SCE3211 IP=" + SceIP + " MAC=" + SceMac + " " + string.Join(" ", SceSet.Select(p => p.Key + "=" + p.Value))
                + " | TcpDevice IP=" + string.Join(".", TcpIP) + " MAC=" + string.Join(".", TcpMac) + " Port=" + TcpPort
                + " GW=" + string.Join(".", TcpGW) + " NM=" + string.Join(".", TcpMask) + " DI=" + string.Join(".", TcpDesIP)
                + " TN=" + TcpTerminal + " DP=" + TcpDesPort + " DI2=" + string.Join(".", TcpDesIP2);
    }
}
