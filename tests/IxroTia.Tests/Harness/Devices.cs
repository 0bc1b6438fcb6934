using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

namespace IxroTia.Tests.Harness
{
    /// <summary>
    /// The device stand-in (stubs/Devices): one door controller per terminal number, each on its own
    /// free TCP port and monitor (UDP) port in 15000-30000, the network devices on UDP 65535, and its text control
    /// port (commands at the top of stubs/Devices/Program.cs). One at a time: dispose after the test.
    /// </summary>
    public class Devices : IDisposable
    {
        public readonly int ControlPort = StandIn.FreePort();
        readonly Dictionary<int, int> tcp = new Dictionary<int, int>();
        readonly Dictionary<int, int> listen = new Dictionary<int, int>();
        readonly StandIn p;

        public Devices(params int[] terminalNums)
        {
            var args = new List<object> { ControlPort };
            foreach (int n in terminalNums)
            {
                tcp[n] = StandIn.FreePort(true);
                listen[n] = StandIn.FreePort(true);
                args.Add(n + ":" + tcp[n] + ":" + listen[n]);
            }
            p = new StandIn("Devices", args.ToArray());
        }

        public int TcpPort(int terminalNum) { return tcp[terminalNum]; }
        public int ListenPort(int terminalNum) { return listen[terminalNum]; }

        /// <summary>Sends one control command, returns the one-line answer.</summary>
        public string Send(string command)
        {
            using (var c = new TcpClient("127.0.0.1", ControlPort))
            {
                var s = c.GetStream();
                var w = new StreamWriter(s) { NewLine = "\n" };
                w.WriteLine(command);
                w.Flush();
                return new StreamReader(s).ReadLine();
            }
        }

        public void Dispose() { p.Dispose(); }
    }
}
