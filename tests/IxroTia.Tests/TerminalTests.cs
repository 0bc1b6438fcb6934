/*
 * Tests frmTerminal and the dialogs it opens, plus the network-device list and its configuration
 * dialogs, with the tables cleared for each test and, where a test needs them, Devices held in
 * dev. Each dialog is opened modally and found with Open or WaitForm; Set, Text and Click reach
 * its controls by field name, Click returning the message the click shows. Results are compared as
 * strings: Rows joins query rows, Shows joins grid rows, and Sync joins an expand dialog's visible
 * settings with its report lines. Until and Pick poll, with time limits, for grid rows that a
 * search fills in.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using IxroTia.Terminal;
using IxroTia.Tests.Harness;
using Xunit;

namespace IxroTia.Tests
{
    /// <summary>Controllers (frmTerminal and its expand, advanced and super-password dialogs) and network devices.</summary>
    public class TerminalTests : UiTest
    {
        /// <summary>
        /// Created only by tests that need devices; Dispose releases it after base.Dispose, even if
        /// that throws.
        /// </summary>
        Devices dev;
        /// <summary>
        /// Device types as the grid's xDeviceType column shows them, used by Pick to choose a row.
        /// </summary>
        const string Sce = "SCE3211", Tcp = "TcpDevice";

        /// <summary>
        /// xUnit makes a new instance per test, so every test starts with no controllers, doors,
        /// readers or version row.
        /// </summary>
        public TerminalTests(AppFixture app) : base(app) { Db.Clear("sTerminal", "sDoor", "sReader", "sVersion"); }

        public override void Dispose()
        {
            try { base.Dispose(); } finally { if (dev != null) dev.Dispose(); }
        }

        [Fact]
        public void NewControllerGetsDoorsAndReadersByVersionAndEditIsKeyedOnOldNumber()
        {
            frmTerminal f = Terminal(0);
            // Blank name: the expected row shows the number 21001 used as the name.
            Set(f, "txtTerminalNum", "21001", "txtTerminalName", "", "txtIP", "127.0.0.1", "txtPortNum", "20001", "txtListenPortNum", "20002");
            // Answering Yes to the success prompt clears the form, leaving the number box empty.
            Assert.StartsWith("控制器信息保存成功！", Click(f, "btnSave", DialogResult.Yes));
            Assert.Equal("", Text(f, "txtTerminalNum"));
            // With version 0801 the second controller's B readers are named 确认读头; with no version
            // each door gets an entry and an exit reader.
            Version("0801");
            Set(f, "txtTerminalNum", "22002", "txtTerminalName", "后门", "txtIP", "127.0.0.2", "txtPortNum", "15000", "txtListenPortNum", "30000");
            // Answered No: the form keeps the saved controller and enables expand and test.
            Click(f, "btnSave", DialogResult.No);
            Assert.True(Ui.Get(() => Ui.Field<Button>(f, "btnExpand").Enabled && Ui.Field<Button>(f, "btnTestTerminal").Enabled));
            Assert.Equal("21001,21001,127.0.0.1,20001,20002;22002,后门,127.0.0.2,15000,30000",
                Rows("Select TerminalNum,TerminalName,tComID,PortNum,ListenPortNum from sTerminal Order by TerminalNum"));
            Assert.Equal("21001,1,外门;21001,2,内门;22002,1,外门;22002,2,内门", Rows("Select TerminalNum,DoorNum,DoorName from sDoor Order by TerminalNum,DoorNum"));
            Assert.Equal("21001,R1-A,外门进门;21001,R1-B,外门出门;21001,R2-A,内门进门;21001,R2-B,内门出门;22002,R1-A,外门进门;22002,R1-B,确认读头;22002,R2-A,内门进门;22002,R2-B,确认读头",
                Rows("Select TerminalNum,ReaderNum,ReaderName from sReader Order by TerminalNum,ReaderNum"));
            Ui.Do(() => f.Close());

            // Edit from the controller's node: the fields come from its row, the update finds it by the old number.
            f = Terminal(21001);
            Assert.Equal("21001|21001|127.0.0.1|20001|20002", string.Join("|", new[] { "txtTerminalNum", "txtTerminalName", "txtIP", "txtPortNum", "txtListenPortNum" }.Select(n => Text(f, n))));
            // Changing the number replaces 21001's row instead of adding one.
            Set(f, "txtTerminalNum", "23003", "txtTerminalName", "侧门", "txtIP", "127.0.0.3");
            Click(f, "btnSave", DialogResult.No);
            Assert.Equal("22002,后门,127.0.0.2;23003,侧门,127.0.0.3", Rows("Select TerminalNum,TerminalName,tComID from sTerminal Order by TerminalNum"));
            Assert.Equal(DialogResult.OK, f.Ret);
        }

        [Fact]
        public void SaveRefusesBadNumberNamePortsAndIP()
        {
            frmTerminal f = Terminal(0);
            // Each case is number, name, IP, port, listen port, expected message: four digits
            // fail, the number must start with 2, the name may not hold an ASCII comma, both ports
            // are required and must lie in 15000 to 30000 (14999 and 30001 fail, while 15000 and
            // 30000 pass in the test above), and an IP needs four parts of at most 255.
            string[][] cases = {
                new[] { "2100", "甲", "127.0.0.1", "20001", "20002", "请输入正确的控制器编号！" },
                new[] { "31001", "甲", "127.0.0.1", "20001", "20002", "输入的控制器编号必须以“2”开头！" },
                new[] { "21001", "甲,乙", "127.0.0.1", "20001", "20002", "控制器名称不允许含有英文模式的“,”字样！" },
                new[] { "21001", "甲", "127.0.0.1", "", "20002", "请输入端口号！" },
                new[] { "21001", "甲", "127.0.0.1", "20001", "", "请输入服务器端口号！" },
                new[] { "21001", "甲", "127.0.0.1", "14999", "20002", "请输入[ 15000 ~ 30000 ]之间的端口号！" },
                new[] { "21001", "甲", "127.0.0.1", "20001", "30001", "请输入[ 15000 ~ 30000 ]之间的端口号！" },
                new[] { "21001", "甲", "127.0.0", "20001", "20002", "请输入正确的IP地址！" },
                new[] { "21001", "甲", "256.0.0.1", "20001", "20002", "请输入正确的IP地址！" },
            };
            foreach (string[] c in cases)
            {
                Set(f, "txtTerminalNum", c[0], "txtTerminalName", c[1], "txtIP", c[2], "txtPortNum", c[3], "txtListenPortNum", c[4]);
                Assert.Equal(c[5], Click(f, "btnSave"));
            }
            // No refused case wrote a row.
            Assert.Equal(0, Db.Query("Select * from sTerminal").Rows.Count);
            // A number already saved: the error is shown and no doors or readers are left behind.
            AddTerminal(21001, "127.0.0.1", 20001);
            Set(f, "txtIP", "127.0.0.1");
            Assert.StartsWith("出错了！请检查设备是否已存在", Click(f, "btnSave"));
            Assert.Equal("0;0", Rows("Select Count(*) from sDoor") + ";" + Rows("Select Count(*) from sReader"));
        }

        [Fact]
        public void TestButtonShowsControllerClockOrCommunicationFailure()
        {
            dev = new Devices(21001);
            // PortNum is the device's TCP port, so the test button reaches it.
            AddTerminal(21001, "127.0.0.1", dev.TcpPort(21001));
            frmTerminal f = Terminal(21001);
            var t = Ui.Start(() => Ui.Field<Button>(f, "btnTestTerminal").PerformClick());
            // The confirm prompt is answered Yes before the result message is read.
            Assert.Equal("要开始测试硬件喽？", Ui.NextMessage(DialogResult.Yes));
            string msg = Ui.NextMessage();
            Ui.Wait(t);
            // The clock is read after the message, so it should be at most 5 seconds ahead of the
            // time shown.
            DateTime clock = DateTime.Parse(dev.Send("CLOCK 21001"));
            // Expected: success text, a blank line, the controller's date and time, then its
            // weekday.
            var m = System.Text.RegularExpressions.Regex.Match(msg, "^通讯成功！\r\n\r\n当前控制器时间：(\\S+ \\S+) (星期.)$");
            Assert.True(m.Success, msg);
            Assert.InRange((clock - DateTime.Parse(m.Groups[1].Value)).TotalSeconds, 0, 5);
            // DayOfWeek indexes the characters: Sunday is 0 and gives 日, Monday is 1 and gives 一.
            Assert.Equal("星期" + "日一二三四五六"[(int)clock.DayOfWeek], m.Groups[2].Value);
            // The device's command record is expected to read just 30.
            Assert.Equal("30", dev.Send("CMDS 21001"));

            // A free port with nothing listening: the communication-failure message is expected.
            Db.Exec("Update sTerminal Set PortNum = @p0", StandIn.FreePort(true));
            t = Ui.Start(() => Ui.Field<Button>(f, "btnTestTerminal").PerformClick());
            Ui.NextMessage(DialogResult.Yes);
            Assert.Equal("通讯失败！", Ui.NextMessage());
            Ui.Wait(t);

            // A reply too short to read: the error goes up, and the form is usable again.
            var bad = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            bad.Start();
            Db.Exec("Update sTerminal Set PortNum = @p0", ((System.Net.IPEndPoint)bad.LocalEndpoint).Port);
            // Accepts one connection, reads the request, answers with two bytes and holds the
            // connection open for a second.
            System.Threading.Tasks.Task.Run(() => { using (var c = bad.AcceptTcpClient()) { c.GetStream().Read(new byte[64], 0, 64); c.GetStream().Write(new byte[] { 0xB7, 0xB7 }, 0, 2); Thread.Sleep(1000); } });
            t = Ui.Start(() => Ui.Field<Button>(f, "btnTestTerminal").PerformClick());
            Ui.NextMessage(DialogResult.Yes);
            // The exception escapes the click and surfaces from the wait; GetBaseException unwraps
            // it to the FormatException.
            Assert.IsType<FormatException>(Assert.ThrowsAny<Exception>(() => Ui.Wait(t)).GetBaseException());
            Assert.True(Ui.Get(() => Ui.Field<GroupBox>(f, "gbContent").Enabled));
            bad.Stop();
        }

        [Fact]
        public void SelectFillsFieldsFromNetworkDeviceList()
        {
            dev = new Devices(21001, 22002);
            AddTerminal(21001, "127.0.0.1", 20001);
            frmTerminal f = Terminal(0);
            var t = Ui.Start(() => Ui.Field<Button>(f, "btnSelect").PerformClick());
            frmNetDeviceList7878 l = Ui.WaitForm<frmNetDeviceList7878>();
            DataGridView g = Grid(l);
            Pick(g, Sce);
            // The grid's own double-click path: the handler, then the grid's code after it.
            Ui.Do(() => Ui.Call(g, "OnDoubleClick", EventArgs.Empty));
            Ui.Wait(t);
            // The calling form is usable again once the list closes.
            Assert.True(Ui.Get(() => f.Enabled));
            // Filled from the picked 21001 row: number, IP, the device's TCP port and its listen
            // port.
            Assert.Equal("21001|127.0.0.1|" + dev.TcpPort(21001) + "|" + dev.ListenPort(21001),
                string.Join("|", new[] { "txtTerminalNum", "txtIP", "txtPortNum", "txtListenPortNum" }.Select(n => Text(f, n))));

            // A module that answers the search but not the login: its row keeps the placeholders.
            dev.Dispose();
            dev = null;
            // Bound to UDP port 65535, it answers each datagram whose first byte is 'X' with a
            // fixed 19-byte reply; Receive throws once the client is disposed, which ends the
            // loop.
            using (var u = new System.Net.Sockets.UdpClient(65535))
            {
                System.Threading.Tasks.Task.Run(() =>
                {
                    var from = new System.Net.IPEndPoint(System.Net.IPAddress.Any, 0);
                    try { while (true) if (u.Receive(ref from)[0] == 'X') u.Send(System.Text.Encoding.ASCII.GetBytes("A00-1E-C0-32-11-09/"), 19, from); }
                    catch (Exception) { }
                });
                t = Ui.Start(() => Ui.Field<Button>(f, "btnSelect").PerformClick());
                g = Grid(Ui.WaitForm<frmNetDeviceList7878>());
                Pick(g, Sce);
                Ui.Do(() => Ui.Call(g, "OnDoubleClick", EventArgs.Empty));
                Ui.Wait(t);
            }
            // The row carries no number and 0 for both ports, and the fields receive just that.
            Assert.Equal("|127.0.0.1|0|0", string.Join("|", new[] { "txtTerminalNum", "txtIP", "txtPortNum", "txtListenPortNum" }.Select(n => Text(f, n))));
        }

        [Fact]
        public void DeviceListFindsBothDevicesConfiguresAndInitialisesTheSce3211()
        {
            dev = new Devices(21001, 22002);
            AddTerminal(21001, "127.0.0.1", 20001);
            frmNetDeviceList7878 l = Open<frmNetDeviceList7878>(() => new frmNetDeviceList7878().ShowDialog());
            DataGridView g = Grid(l);
            // Each device's TCP and listen ports, which appear in its row.
            int p1 = dev.TcpPort(21001), p2 = dev.TcpPort(22002), d1 = dev.ListenPort(21001), d2 = dev.ListenPort(22002);
            string sce = "21001|127.0.0.1|00-1E-C0-32-11-01|" + p1 + "|127.0.0.1|255.0.0.0|127.0.0.1||" + d1 + "|SCE3211";
            string tcp = "22002|127.0.0.1|0.30.192.16.1.2|" + p2 + "|127.0.0.1|255.0.0.0|127.0.0.1|0.0.0.0|" + d2 + "|TcpDevice";
            Shows(g, sce + ";" + tcp);

            // By IP: nothing answers at 127.0.0.2, both at 127.0.0.1; a malformed address is refused.
            InputIP(l, "btnSearchByIP", "1.2.3", "127.0.0.2");
            Shows(g, "");
            InputIP(l, "btnSearchByIP", "127.0.0.1");
            Shows(g, sce + ";" + tcp);

            Pick(g, Sce);
            // The config handler is called by name rather than through a button.
            Ui.Start(() => Ui.Call(l, "btnConfig_Click", null, EventArgs.Empty));
            frmNetDeviceConfig7878 c = Ui.WaitForm<frmNetDeviceConfig7878>();
            // The dialog opens with the device's current TCP port.
            Assert.Equal(p1.ToString(), Text(c, "txtPort"));
            Set(c, "txtGateWay", "127.0.0.254", "txtSubNet", "255.255.0.0", "txtPort", "15001", "txtDesIP", "127.0.0.9", "txtDesPort", "16001");
            Assert.Equal("修改通讯配置成功！", Click(c, "btnSave"));
            Shows(g, "21001|127.0.0.1|00-1E-C0-32-11-01|15001|127.0.0.254|255.255.0.0|127.0.0.9||16001|SCE3211;" + tcp);
            // The device reports the five values just saved.
            Assert.Contains("GI=127.0.0.254 NM=255.255.0.0 PN=15001 DI=127.0.0.9 DP=16001", dev.Send("NET"));

            // Init: a row must be selected (a search leaves none); then factory settings, data port 1001,
            // baud 3, TCP mode, applied when "E" ends the session.
            Assert.Equal("请选择待初始化的网络设备", Click(l, "btnInitDevice"));
            Pick(g, Sce);
            var t = Ui.Start(() => Ui.Field<Button>(l, "btnInitDevice").PerformClick());
            Assert.Equal("确定初始化网络设备吗？", Ui.NextMessage(DialogResult.Yes));
            Assert.Equal("初始化网络设备成功！", Ui.NextMessage());
            Ui.Wait(t);
            // After init the port is 1001, and gateway, mask, destination IP and destination port
            // are back to the device's first values.
            Shows(g, "21001|127.0.0.1|00-1E-C0-32-11-01|1001|127.0.0.1|255.0.0.0|127.0.0.1||" + d1 + "|SCE3211;" + tcp);
            Assert.Contains("PN=1001 DI=127.0.0.1 DP=" + d1 + " BR=3 TP=1", dev.Send("NET"));
        }

        [Fact]
        public void ChangeIpAndTcpDeviceConfigMoveDevicesAndTheirControllers()
        {
            dev = new Devices(21001, 22002);
            AddTerminal(21001, "127.0.0.1", dev.TcpPort(21001));
            frmNetDeviceList7878 l = Open<frmNetDeviceList7878>(() => new frmNetDeviceList7878().ShowDialog());
            DataGridView g = Grid(l);
            // Both devices must be listed before any change.
            Until(() => Ui.Rows(g).Count == 2);

            ChangeIP(l, g, Sce, "127.0.0.2");
            // Changing the SCE3211's IP also moves controller 21001's tComID.
            Assert.Equal("21001,127.0.0.2", Rows("Select TerminalNum,tComID from sTerminal"));
            Assert.StartsWith("SCE3211 IP=127.0.0.2 ", dev.Send("NET"));
            Until(() => Ui.Rows(g).Any(r => r[0] == "21001" && r[1] == "127.0.0.2"));

            // 22002 gets a controller row only now, and the TcpDevice change moves it too.
            AddTerminal(22002, "127.0.0.1", dev.TcpPort(22002));
            ChangeIP(l, g, Tcp, "127.0.0.3");
            Assert.Equal("21001,127.0.0.2;22002,127.0.0.3", Rows("Select TerminalNum,tComID from sTerminal Order by TerminalNum"));
            Assert.Contains("TcpDevice IP=127.0.0.3 ", dev.Send("NET"));

            // The TcpDevice's own dialog (a double click outside selection mode): only its IP is written.
            Pick(g, Tcp);
            Ui.Start(() => Ui.Call(g, "OnDoubleClick", EventArgs.Empty));
            frmNetDeviceConfig c = Ui.WaitForm<frmNetDeviceConfig>();
            // The dialog shows the controller number and the MAC in the dotted form the grid uses.
            Assert.Equal("22002|0.30.192.16.1.2", Text(c, "txtTerminalNum") + "|" + Text(c, "txtMac"));
            // Three parts and a trailing dot: refused.
            Set(c, "txtIP", "127.0.0.");
            Assert.Equal("IP地址格式不正确！", Click(c, "btnSave"));
            Set(c, "txtIP", "127.0.0.4");
            Assert.Equal("修改通讯配置成功！", Click(c, "btnSave"));
            Assert.Equal("21001,127.0.0.2;22002,127.0.0.4", Rows("Select TerminalNum,tComID from sTerminal Order by TerminalNum"));
            Assert.Contains("TcpDevice IP=127.0.0.4 ", dev.Send("NET"));
            Until(() => Ui.Rows(g).Any(r => r[0] == "22002" && r[1] == "127.0.0.4"));
        }

        [Fact]
        public void ExpandLoadsAndSavesSettingsWithInterlockAndAlarmTimeEncoding()
        {
            AddTerminal(21001, "127.0.0.1", 20001);
            frmTerminal f = Terminal(21001);
            // InterLock -> 1/2, 3/4, 1/2/3, 1/2/3/4 boxes; WarnTime seconds -> minutes and seconds.
            foreach (var c in new[] { Tuple.Create(1, 1199, "1000|19|59"), Tuple.Create(2, 125, "1100|2|5"), Tuple.Create(3, 61, "0010|1|1"), Tuple.Create(4, 0, "0001|0|0") })
            {
                // Every other setting is 1, so both combo boxes read index 1 and both check boxes
                // are checked.
                Db.Exec("Update sTerminal Set InterLock = @p0, WarnTime = @p1, DssMode = 1, RelayMode = 1, DoorLockDivide = 1, SuperPwdEnabled = 1", c.Item1, c.Item2);
                frmTerminalExpand x = Expand(f);
                Assert.Equal(c.Item3 + "|1|1|True|True", Ui.Get(() => string.Concat(new[] { "chkLock12", "chkLock34", "chkLock123", "chkLock1234" }.Select(n => Ui.Field<CheckBox>(x, n).Checked ? "1" : "0"))
                    + "|" + Ui.Field<NumericUpDown>(x, "mupWarnTimeMinu").Value + "|" + Ui.Field<NumericUpDown>(x, "mupWarnTimeSec").Value
                    + "|" + Ui.Field<ComboBox>(x, "cmbDssMode").SelectedIndex + "|" + Ui.Field<ComboBox>(x, "cmbRelayMode").SelectedIndex
                    + "|" + Ui.Field<CheckBox>(x, "chkDivide").Checked + "|" + Ui.Field<CheckBox>(x, "chkSuperPwd").Checked));
                // The last pass edits the dialog: lock 1/2 only, 3 min 10 s, cmbDssMode 0, divide
                // and super password off.
                if (c.Item1 == 4)
                    Ui.Do(() =>
                    {
                        Ui.Field<CheckBox>(x, "chkLock1234").Checked = false;
                        Ui.Field<CheckBox>(x, "chkLock12").Checked = true;
                        Ui.Field<NumericUpDown>(x, "mupWarnTimeMinu").Value = 3;
                        Ui.Field<NumericUpDown>(x, "mupWarnTimeSec").Value = 10;
                        Ui.Field<ComboBox>(x, "cmbDssMode").SelectedIndex = 0;
                        Ui.Field<CheckBox>(x, "chkDivide").Checked = false;
                        Ui.Field<CheckBox>(x, "chkSuperPwd").Checked = false;
                    });
                Assert.Equal("设置保存成功！需要立即同步控制器信息吗？", Click(x, "btnSave", DialogResult.No));
                // Unedited passes store their values back unchanged; the edited one stores
                // InterLock 1, WarnTime 190 (3 × 60 + 10), DssMode 0, RelayMode still 1.
                Assert.Equal(c.Item1 == 4 ? "1,190,0,1,False,False" : c.Item1 + "," + c.Item2 + ",1,1,True,True",
                    Rows("Select InterLock,WarnTime,DssMode,RelayMode,DoorLockDivide,SuperPwdEnabled from sTerminal"));
                Ui.Do(() => x.Close());
            }
        }

        [Fact]
        public void ExpandSyncReportsEachCommandAndVersionDecidesWhatShows()
        {
            dev = new Devices(21001);
            AddTerminal(21001, "127.0.0.1", dev.TcpPort(21001));
            Db.Exec("Update sTerminal Set InterLock = 2, WarnTime = 125, DssMode = 1, RelayMode = 1, DoorLockDivide = 1");
            frmTerminal f = Terminal(21001);
            // Shown: interlock group enabled, relay mode, password button, door/lock separation, super password.
            Assert.Equal("00011|报警延时：成功|门磁输出模式：成功|继电器输出模式：成功|门/锁状态是否分开：成功", Sync(f, null));
            // One command per reported setting, in report order.
            Assert.Equal("23 71 73 F1", dev.Send("CMDS 21001"));
            // 125 s in 5-second units; door sensor, relay and door/lock flags as saved.
            Assert.Equal("19|01|01|01", string.Join("|", new[] { "23", "71", "73", "F1" }.Select(c => dev.Send("GET 21001 " + c))));
            // 7878 enables the interlock group and sends 29 after 23, but hides door/lock
            // separation and drops F1.
            Assert.Equal("11101|报警延时：成功|互锁模式：成功|门磁输出模式：成功|继电器输出模式：成功", Sync(f, "7878"));
            Assert.Equal("23 71 73 F1 23 29 71 73", dev.Send("CMDS 21001"));
            // InterLock 2 reaches the controller as 02.
            Assert.Equal("02", dev.Send("GET 21001 29"));
            // 9999 shows none of the five and syncs only the three common settings.
            Assert.Equal("00000|报警延时：成功|门磁输出模式：成功|继电器输出模式：成功", Sync(f, "9999"));
            // Nothing listens on the new port; 0801 shows what no version shows, and every line
            // reports failure.
            Db.Exec("Update sTerminal Set PortNum = @p0", StandIn.FreePort(true));
            Assert.Equal("00011|报警延时：通讯失败|门磁输出模式：通讯失败|继电器输出模式：通讯失败|门/锁状态是否分开：通讯失败", Sync(f, "0801"));
        }

        [Fact]
        public void AdvanceSavesSerialSettingAndSuperPasswordGoesToController()
        {
            dev = new Devices(21001);
            AddTerminal(21001, "127.0.0.1", dev.TcpPort(21001));
            // Stored as one comma-joined string, split over the four combo boxes.
            Db.Exec("Update sTerminal Set BaudRate = '19200,e,7,2'");
            Version("7878");
            frmTerminalExpand x = Expand(Terminal(21001));

            Ui.Start(() => Ui.Field<Button>(x, "btnAdvance").PerformClick());
            frmTerminalAdvance a = Ui.WaitForm<frmTerminalAdvance>();
            string[] boxes = { "cmbBaudRate", "cmbParity", "cmbDataBits", "cmbStopBits" };
            Assert.Equal("19200,e,7,2", string.Join(",", boxes.Select(n => Text(a, n))));
            Ui.Do(() => { Ui.Field<ComboBox>(a, "cmbBaudRate").SelectedItem = "38400"; Ui.Field<ComboBox>(a, "cmbParity").SelectedItem = "o"; });
            Assert.Equal("设置保存成功！", Click(a, "btnSave"));
            // The advance dialog hides after a successful save.
            Until(() => !Ui.Get(() => a.Visible));
            Assert.Equal("38400,o,7,2", Rows("Select BaudRate from sTerminal"));

            Ui.Start(() => Ui.Field<Button>(x, "btnOpenPwdSetting").PerformClick());
            frmSuperOpenPwdSetting p = Ui.WaitForm<frmSuperOpenPwdSetting>();
            Set(p, "txtPwd", "12a4");
            Assert.Equal("超级密码只能由数字组成！", Click(p, "btnSave"));
            Set(p, "txtPwd", "123456");
            Assert.Equal("设置超级密码：成功！", Click(p, "btnSave"));
            // The six digits arrive as the hex of their ASCII codes, 1 as 31.
            Assert.Equal("313233343536", dev.Send("GET 21001 11"));
            Db.Exec("Update sTerminal Set PortNum = @p0", StandIn.FreePort(true));
            // Same password, but no device on the port: the failure message.
            Assert.Equal("设置超级密码：通讯失败！", Click(p, "btnSave"));
        }

        // Opens frmTerminalExpand from frmTerminal's expand button, saves with a sync and returns
        // the shown settings as flags plus the report lines.
        string Sync(frmTerminal f, string version)
        {
            Version(version);
            frmTerminalExpand x = Expand(f);
            // Flags in order gbLock (Enabled), then cmbRelayMode, btnOpenPwdSetting, chkDivide and
            // chkSuperPwd (Visible), each 1 or 0.
            string shown = Ui.Get(() => string.Concat(new Control[] { Ui.Field<GroupBox>(x, "gbLock"), Ui.Field<ComboBox>(x, "cmbRelayMode"), Ui.Field<Button>(x, "btnOpenPwdSetting") }
                .Select(c => c is GroupBox ? c.Enabled : c.Visible).Concat(new[] { Ui.Field<CheckBox>(x, "chkDivide").Visible, Ui.Field<CheckBox>(x, "chkSuperPwd").Visible }).Select(b => b ? "1" : "0")));
            var t = Ui.Start(() => Ui.Field<Button>(x, "btnSave").PerformClick());
            // Yes asks for the sync; the second message ends it.
            Assert.Equal("设置保存成功！需要立即同步控制器信息吗？", Ui.NextMessage(DialogResult.Yes));
            Assert.Equal("控制器信息同步完成！", Ui.NextMessage());
            Ui.Wait(t);
            string report = Text(x, "txtReport");
            Ui.Do(() => x.Close());
            // Lines starting with 【 are dropped and the rest lose 设置 and any trailing ！, so a line
            // like 设置报警延时：成功！ becomes 报警延时：成功.
            return shown + "|" + string.Join("|", report.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Where(s => !s.StartsWith("【")).Select(s => s.Replace("设置", "").TrimEnd('！')));
        }

        void ChangeIP(frmNetDeviceList7878 l, DataGridView g, string type, string ip)
        {
            Pick(g, type);
            // A left mouse-down on the grid, passed to the handler by name before the change
            // button is clicked.
            Ui.Do(() => Ui.Call(l, "dgData_MouseDown", g, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)));
            var t = Ui.Start(() => Ui.Field<Button>(l, "btnChangeIP").PerformClick());
            frmInputIP i = Ui.WaitForm<frmInputIP>();
            Set(i, "txtIP", ip);
            Ui.Do(() => Ui.Field<Button>(i, "btnOk").PerformClick());
            Assert.Equal("修改IP地址成功！", Ui.NextMessage());
            Ui.Wait(t);
        }

        // Clicks the button that opens frmInputIP; each address but the last is refused there.
        static void InputIP(Form owner, string button, params string[] ips)
        {
            var t = Ui.Start(() => Ui.Field<Button>(owner, button).PerformClick());
            frmInputIP i = Ui.WaitForm<frmInputIP>();
            foreach (string ip in ips)
            {
                Set(i, "txtIP", ip);
                if (ip != ips.Last()) Assert.Equal("IP地址格式不正确！", Click(i, "btnOk"));
            }
            // The last address is accepted on this final OK.
            Ui.Do(() => Ui.Field<Button>(i, "btnOk").PerformClick());
            Ui.Wait(t);
        }

        static frmTerminalExpand Expand(frmTerminal f)
        {
            Ui.Start(() => Ui.Field<Button>(f, "btnExpand").PerformClick());
            return Ui.WaitForm<frmTerminalExpand>();
        }

        static frmTerminal Terminal(int num)
        {
            // 0 opens for a new controller with no node; any other number gets an empty TreeNode,
            // so the form edits that row.
            return Open<frmTerminal>(() => new frmTerminal { TerminalNode = num == 0 ? null : new TreeNode(), TerminalNum = num }.ShowDialog());
        }

        static T Open<T>(Action show) where T : Form
        {
            Ui.Start(show);
            return Ui.WaitForm<T>();
        }

        static void AddTerminal(int num, string ip, int port)
        {
            // The name is the number as text; ListenPortNum 20000 and InterLock 1 are fixed.
            Db.Exec("Insert into sTerminal(TerminalNum,TerminalName,tComID,PortNum,ListenPortNum,InterLock) Values(@p0,@p1,@p2,@p3,20000,1)", num, num.ToString(), ip, port);
        }

        static void Version(string v)
        {
            Db.Clear("sVersion");
            if (v != null) Db.Exec("Insert into sVersion(xVer,xRemark,xEnabled) Values(@p0,'',1)", v);
        }

        static DataGridView Grid(Form f) { return Ui.Field<DataGridView>(f, "dgData"); }

        // The grid rows, cells joined by |, rows by ; (waits for the search to show them).
        static void Shows(DataGridView g, string rows)
        {
            Func<string> text = () => string.Join(";", Ui.Rows(g).Select(r => string.Join("|", r)));
            // A timeout is swallowed so the assertion below reports expected and actual rows
            // instead of Timed out.
            try { Until(() => text() == rows); } catch (Xunit.Sdk.XunitException) { }
            Assert.Equal(rows, text());
        }

        // A reply later than the scan's 10 ms receive timeout is missed (a busy machine): then it searches again, as a user would.
        static void Pick(DataGridView g, string type)
        {
            for (int i = 0; ; i++)
            {
                // Three tries of 5 s each; the filter lets the third failure through.
                try { Until(() => Ui.Rows(g).Any(r => r[9] == type), 5); break; }
                catch (Xunit.Sdk.XunitException) when (i < 2) { Ui.Do(() => Ui.Call(g.FindForm(), "btnSearchNode_Click", null, EventArgs.Empty)); }
            }
            // Making a cell of the first row of that type current selects that row.
            Ui.Do(() => g.CurrentCell = g.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["xDeviceType"].Value == type).Cells[1]);
        }

        static void Set(Form f, params string[] nameValues)
        {
            // Names and values alternate: name, value, name, value.
            Ui.Do(() => { for (int i = 0; i < nameValues.Length; i += 2) Ui.Field<Control>(f, nameValues[i]).Text = nameValues[i + 1]; });
        }

        static string Text(Form f, string name) { return Ui.Get(() => Ui.Field<Control>(f, name).Text); }

        static string Click(Form f, string button, DialogResult answer = DialogResult.OK)
        {
            // Returns the text of the message the click shows, which is answered with answer.
            return Ui.Message(() => Ui.Field<Button>(f, button).PerformClick(), answer);
        }

        static string Rows(string sql)
        {
            // Cells joined by comma, rows by semicolon; no rows give an empty string.
            return string.Join(";", Db.Query(sql).Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray)));
        }

        static void Until(Func<bool> done, int seconds = 15)
        {
            // Checks every 100 ms and throws XunitException after the limit, so Shows and Pick can
            // catch just that type.
            for (DateTime end = DateTime.Now.AddSeconds(seconds); !done(); Thread.Sleep(100))
                if (DateTime.Now > end) throw new Xunit.Sdk.XunitException("Timed out");
        }
    }
}
