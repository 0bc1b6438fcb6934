using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Xunit;

namespace IxroTia.Tests.Harness
{
    /// <summary>Every test class joins this collection: one UI thread, one SQL Server stand-in.</summary>
    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFixture> { }

    /// <summary>
    /// Starts the SQL Server stand-in on a fresh database from db/IxroTia.sql, points the program's
    /// registry settings at it (a private Mono registry, MONO_REGISTRY_PATH; never the registration
    /// values) and starts the UI thread.
    /// </summary>
    public class AppFixture : IDisposable
    {
        public static readonly string Root = FindRoot();
        public readonly string TempDir = Path.Combine(Path.GetTempPath(), "ixrotia-tests-" + Guid.NewGuid().ToString("N"));
        public int SqlPort { get; private set; }
        /// <summary>The desktop reader stand-in's card file (IXROTIA_READER_CARD): write a number, or delete it for no card.</summary>
        public readonly string ReaderCardFile;
        StandIn sql;

        public AppFixture()
        {
            Directory.CreateDirectory(TempDir);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(TempDir, "registry"));
            ReaderCardFile = Path.Combine(TempDir, "reader-card");
            Environment.SetEnvironmentVariable("IXROTIA_READER_CARD", ReaderCardFile);
            FreshDatabase();
            Ui.Init();
        }

        /// <summary>A new stand-in on a new database file and port; ConnString follows it.</summary>
        public void FreshDatabase()
        {
            if (sql != null) sql.Dispose();
            SqlPort = StandIn.FreePort();
            string db = Path.Combine(TempDir, "IxroTia-" + SqlPort + ".db");
            sql = new StandIn("SqlServer", SqlPort, Path.Combine(Root, "db", "IxroTia.sql"), db);
            RegistryKey k = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\JalnoTo\IxroTia");
            k.SetValue("DataBase", gFunction.EncryptDecrypt.Encrypt("SQLSERVER"));
            k.SetValue("ConnString", "Data Source=127.0.0.1," + SqlPort + ";Initial Catalog=IxroTia;User ID=sa;Password=sa;Pooling=false");
            k.Close();
        }

        public void Dispose()
        {
            sql.Dispose();
            try { Directory.Delete(TempDir, true); } catch { }
        }

        static string FindRoot()
        {
            string d = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(d, "db", "IxroTia.sql"))) d = Path.GetDirectoryName(d.TrimEnd('/'));
            return d;
        }
    }

    /// <summary>Plain SQL through the program's own ADOFactory, for setting up and checking tables.</summary>
    public static class Db
    {
        public static DataTable Query(string sql, params object[] values)
        {
            return new ADODAL.ADOFactory().GetDataSet(sql, values).Tables[0];
        }

        public static object Scalar(string sql, params object[] values)
        {
            DataTable t = Query(sql, values);
            return t.Rows.Count == 0 ? null : t.Rows[0][0];
        }

        public static int Exec(string sql, params object[] values)
        {
            return new ADODAL.ADOFactory().ExecSQL(sql, values);
        }

        public static void Clear(params string[] tables)
        {
            foreach (string t in tables) Exec("Delete From " + t);
        }
    }

    /// <summary>A stand-in from stubs/NAME (dotnet stubs/NAME/bin/Release/net10.0/NAME.dll args), up once it prints "ready".</summary>
    public class StandIn : IDisposable
    {
        readonly Process p;
        readonly StringBuilder log = new StringBuilder();

        public StandIn(string name, params object[] args)
        {
            var psi = new ProcessStartInfo("dotnet") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            psi.Arguments = "\"" + Path.Combine(AppFixture.Root, "stubs", name, "bin", "Release", "net10.0", name + ".dll") + "\"";
            foreach (object a in args) psi.Arguments += " \"" + a + "\"";
            var ready = new ManualResetEvent(false);
            p = Process.Start(psi);
            Drain(p.StandardOutput, ready);
            Drain(p.StandardError, null);
            if (!ready.WaitOne(30000))
            {
                Dispose();
                throw new Exception(name + " stand-in did not get ready: " + Log);
            }
        }

        public string Log { get { lock (log) return log.ToString(); } }

        void Drain(StreamReader r, ManualResetEvent ready)
        {
            var t = new Thread(() =>
            {
                string line;
                while ((line = r.ReadLine()) != null)
                {
                    lock (log) log.AppendLine(line);
                    if (ready != null && line.Trim() == "ready") ready.Set();
                }
            });
            t.IsBackground = true;
            t.Start();
        }

        static readonly Random random = new Random();

        /// <summary>A free loopback port (TCP and UDP); inRange: within 15000-30000, as frmTerminal accepts for controllers.</summary>
        public static int FreePort(bool inRange = false)
        {
            while (true)
            {
                int port = inRange ? random.Next(15000, 30001) : 0;
                var l = new TcpListener(IPAddress.Loopback, port);
                try
                {
                    l.Start();
                    port = ((IPEndPoint)l.LocalEndpoint).Port;
                    using (new UdpClient(new IPEndPoint(IPAddress.Loopback, port))) return port;
                }
                catch (SocketException) { }
                finally { l.Stop(); }
            }
        }

        public void Dispose()
        {
            try { if (!p.HasExited) { p.Kill(); p.WaitForExit(5000); } } catch { }
        }
    }
}
