// Stands in for the program's hardware: door controllers on TCP (Controller.cs) and the two network
// modules on UDP 65535 (NetDevices.cs), all on loopback, plus a text control port for tests.
//
//   dotnet Devices.dll <controlPort> <TerminalNum>:<TcpPort>:<ListenPort> ...
//
// Controller <TerminalNum> listens on 127.0.0.1:<TcpPort> (and on a module's new IP, see NetDevices.cs) and sends swipes to 127.0.0.1:<ListenPort>.
// The SCE3211 module fronts the first controller (its data port and server port), the TcpDevice
// module the last one (its own port, terminal number and server port).
// Prints "ready" once everything listens.
//
// Control port 127.0.0.1:<controlPort>, one command a line, one line answered:
//   SWIPE <TerminalNum> <card, 6 hex digits> <reader 0-3> <operaCode>
//                               stores a record at the controller's clock, sends it by UDP to
//                               its ListenPort framed as a 0x32 reply -> "OK <record number>"
//   RECORDS <TerminalNum>       -> number of stored records
//   GET <TerminalNum> <cmd hex> -> payload last received with that setting command, in hex
//                                  (23, 29, 71, 73, F1, 11), or NONE
//   CLOCK <TerminalNum>         -> controller clock, yyyy-MM-dd HH:mm:ss
//   CMDS <TerminalNum>          -> command codes received so far, in hex, in order ("30 31 32 1D")
//   NET                         -> current settings of both network modules
// Anything else, or an unknown TerminalNum -> "ERR ...".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

class Program
{
    static Dictionary<int, Controller> Controllers = new Dictionary<int, Controller>();
    static NetDevices Net;

    static void Main(string[] args)
    {
        List<Controller> list = new List<Controller>();
        foreach (string a in args.Skip(1))
        {
            string[] p = a.Split(':');
            Controller c = new Controller(int.Parse(p[0]), int.Parse(p[1]), int.Parse(p[2]));
            c.Start("127.0.0.1");
            Controllers[c.Num] = c;
            list.Add(c);
        }
        Net = new NetDevices(list[0], list[list.Count - 1]);
        Net.Start();
        TcpListener control = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        control.Start();
        Console.WriteLine("ready");
        while (true)
        {
            TcpClient client = control.AcceptTcpClient();
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    static void Serve(TcpClient client)
    {
        using (client)
        using (StreamReader r = new StreamReader(client.GetStream()))
        using (StreamWriter w = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" })
        {
            string line;
            while ((line = r.ReadLine()) != null)
            {
                string answer;
                try { answer = Run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
                catch (Exception ex) { answer = "ERR " + ex.Message; }
                w.WriteLine(answer);
            }
        }
    }

    static string Run(string[] a)
    {
        if (a.Length == 0) return "ERR empty";
        string cmd = a[0].ToUpperInvariant();
        if (cmd == "NET") return Net.Show();
        if (!new[] { "SWIPE", "RECORDS", "GET", "CLOCK", "CMDS" }.Contains(cmd)) return "ERR unknown command";
        if (a.Length < 2 || !Controllers.TryGetValue(int.Parse(a[1]), out Controller c)) return "ERR unknown controller";
        switch (cmd)
        {
            case "SWIPE": return "OK " + c.Swipe(int.Parse(a[2], NumberStyles.HexNumber), int.Parse(a[3]), int.Parse(a[4]));
            case "RECORDS": return c.RecordCount.ToString();
            case "GET": return c.Setting(byte.Parse(a[2], NumberStyles.HexNumber));
            case "CLOCK": return c.Clock.ToString("yyyy-MM-dd HH:mm:ss");
        }
        return c.CmdList();
    }
}
