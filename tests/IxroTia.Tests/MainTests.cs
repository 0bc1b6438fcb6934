/*
 * Tests frmMain against rows that Seed writes: controllers 12001, 27001 and 30001 with their doors
 * and readers, plus an optional sVersion row that decides which controllers the tree shows.
 * NewMain builds the form without showing it and fills the tree, keeping it in main so Dispose
 * frees it after a failed assertion. Tree and All flatten the tree into level:text pairs for
 * comparison. LoginAndLoad goes through the real login and Load path and uses a guard form to
 * catch Load's Application.Exit. The other tests drive menus, context menus, in-place renaming and
 * the swipe monitor, checking both screen and database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using IxroTia.Account;
using IxroTia.Controller;
using IxroTia.Terminal;
using IxroTia.Tests.Harness;
using Xunit;

namespace IxroTia.Tests
{
    public class MainTests : UiTest
    {
        public MainTests(AppFixture app) : base(app) { }

        /// <summary>
        /// Set by NewMain and disposed in Dispose, so a failed assertion does not leave the form
        /// open; a test that disposes the form itself sets this to null so it is not disposed
        /// twice.
        /// </summary>
        frmMain main;

        public override void Dispose()
        {
            if (main != null) Ui.Do(main.Dispose);
            base.Dispose();
        }

        // Controllers 12001, 27001 (doors 1-2, two readers each) and 30001; the version row when given.
        static void Seed(string version, int listenPort = 0)
        {
            // Clearing first lets the tree test call Seed once per case; rows go in out of numeric
            // order (30001 first, door 2 before door 1), so the ascending order the tests expect
            // comes from how frmMain reads them, not from insertion order.
            Db.Clear("sTerminal", "sDoor", "sReader", "sVersion", "sEmployee", "mData");
            foreach (int n in new[] { 30001, 27001, 12001 })
                Db.Exec("Insert into sTerminal(TerminalNum,TerminalName,tComID,PortNum,ListenPortNum) Values(@p0,@p1,'127.0.0.1',@p2,@p3)", n, "T" + n, n, listenPort);
            foreach (string d in new[] { "12001,1,大门", "27001,2,后门", "27001,1,前门" })
                Db.Exec("Insert into sDoor(TerminalNum,DoorNum,DoorName) Values(@p0,@p1,@p2)", d.Split(','));
            foreach (string r in new[] { "12001,R1-A,大门读头", "27001,R2-B,后出", "27001,R1-B,前出", "27001,R2-A,后进", "27001,R1-A,前进" })
                Db.Exec("Insert into sReader(TerminalNum,ReaderNum,ReaderName) Values(@p0,@p1,@p2)", r.Split(','));
            // A null version leaves sVersion empty, and the tree test expects only controller
            // 27001 then.
            if (version != null) Db.Exec("Insert into sVersion(xVer,xRemark,xEnabled) Values(@p0,'x',1)", version);
        }

        static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            // Pre-order walk: each node comes before its children, so a controller is followed by
            // its doors and each door by its readers.
            foreach (TreeNode n in nodes) { yield return n; foreach (TreeNode c in All(n.Nodes)) yield return c; }
        }

        static string Tree(frmMain f)
        {
            // Each node becomes Level:Text, joined by spaces; levels 0 to 3 are the summary root,
            // controllers, doors and readers, as in 0:已设置〈1〉个控制器 1:27001-T27001 2:1-前门.
            return Ui.Get(() => string.Join(" ", All(Ui.Field<TreeView>(f, "tvData").Nodes).Select(n => n.Level + ":" + n.Text)));
        }

        frmMain NewMain()
        {
            // The form is built but never shown, so Load does not run; GetTerminal is called by
            // name to fill the tree directly.
            main = Ui.Get(() => new frmMain());
            Ui.Do(() => Ui.Call(main, "GetTerminal"));
            return main;
        }

        /// <summary>
        /// Controller 27001's expected subtree: doors in number order, and under each door its
        /// readers, where the digit after R picks the door and A or B gives the 1 or 2 before the
        /// name, so R1-A is 3:1-前进 under door 1 and R2-B is 3:2-后出 under door 2.
        /// </summary>
        const string T27 = "1:27001-T27001 2:1-前门 3:1-前进 3:2-前出 2:2-后门 3:1-后进 3:2-后出";

        [Fact]
        public void TreeListsTheVersionsControllerRangeWithReadersUnderTheirDoor()
        {
            // Key is the version row, value the whole flattened tree: the version decides which
            // controllers appear and the root counts them, so 7878 shows all three and the root
            // reads 〈3〉.
            var cases = new Dictionary<string, string>
            {
                { "", "0:已设置〈1〉个控制器 " + T27 },
                { "1111", "0:已设置〈1〉个控制器 1:12001-T12001 2:1-大门 3:1-大门读头" },
                { "7878", "0:已设置〈3〉个控制器 1:12001-T12001 2:1-大门 3:1-大门读头 " + T27 + " 1:30001-T30001" },
                // 0801 leaves R2-B out of the tree.
                { "0801", "0:已设置〈1〉个控制器 1:27001-T27001 2:1-前门 3:1-前进 3:2-前出 2:2-后门 3:1-后进" },
            };
            foreach (var c in cases)
            {
                // A Dictionary key cannot be null, so the empty key stands for seeding with no
                // version row.
                Seed(c.Key == "" ? null : c.Key);
                Assert.Equal(c.Value, Tree(NewMain()));
                // Each case's form is disposed before Seed clears and refills the tables for the
                // next one.
                Ui.Do(main.Dispose);
            }
            // Already disposed in the loop; null keeps Dispose from disposing it a second time.
            main = null;
        }

        // Logs in through frmLogin, then shows frmMain as Program does and waits for Load's message;
        // check looks at the window under it. Load's Application.Exit would end the harness's UI
        // thread: a form listed among the open forms refuses it and records the call.
        static string LoginAndLoad(string name, string pwd, Action<frmMain> check, out bool exit)
        {
            Task t = Ui.Start(() => new frmLogin().ShowDialog());
            frmLogin login = Ui.WaitForm<frmLogin>();
            Ui.Do(() => { Ui.Field<TextBox>(login, "txtOperaName").Text = name; Ui.Field<TextBox>(login, "txtOperaPwd").Text = pwd; Ui.Field<Button>(login, "btnOK").PerformClick(); });
            // The login task ends only when the dialog closes, which the valid credentials every
            // caller passes bring about.
            Ui.Wait(t);
            // Load reads its images from Application.StartupPath, here the test host's folder.
            var made = new[] { "bLogo.gif", "ReStart.jpg" }.Select(x => Path.Combine(Application.StartupPath, x)).Where(x => !File.Exists(x)).ToList();
            made.ForEach(x => File.Copy(Path.GetFileName(x), x));
            Form guard = Ui.Get(() => new Form());
            bool exited = false;
            // Cancels every close request so the guard survives, and records whether any of them
            // came from Application.Exit.
            guard.FormClosing += (s, e) => { exited |= e.CloseReason == CloseReason.ApplicationExitCall; e.Cancel = true; };
            // AddForm is a non-public static member of Application, reached by reflection to
            // register guard as an open form without showing it.
            MethodInfo list = typeof(Application).GetMethod("AddForm", BindingFlags.Static | BindingFlags.NonPublic);
            try
            {
                Ui.Do(() => list.Invoke(null, new object[] { guard }));
                frmMain m = Ui.Get(() => new frmMain());
                t = Ui.Start(m.Show);
                Form box = null;
                // Polls the open forms every 50 ms, up to 300 times (about 15 s), for one whose
                // type is named MessageBoxForm.
                for (int i = 0; i < 300 && box == null; i++, Thread.Sleep(50))
                    box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                Assert.NotNull(box);
                // check runs on m's thread through BeginInvoke while the modal box's message loop
                // is pumping, so it sees the window as Load left it; EndInvoke rethrows any
                // assertion failure raised inside check.
                IAsyncResult r = m.BeginInvoke(check, m);
                Assert.True(r.AsyncWaitHandle.WaitOne(Ui.TimeoutMs));
                m.EndInvoke(r);
                string text = Ui.NextMessage();
                Ui.Wait(t);
                Ui.Do(m.Dispose);
                exit = exited;
                return text;
            }
            finally
            {
                // Runs even when an assertion fails: deletes only the copied images, then takes
                // guard out through the non-public RemoveForm before disposing it, so later tests
                // do not meet it among the open forms.
                made.ForEach(File.Delete);
                Ui.Do(() => { typeof(Application).GetMethod("RemoveForm", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { guard }); guard.Dispose(); });
            }
        }

        [Fact]
        public void StartLogsInOpensMainWithRoleLimitsAndTheRegistrationCheckEndsIt()
        {
            Seed("7878");
            // Keeps only admin, then adds read with role 1 and op with role 2; their passwords are
            // the first letter of the name, admin's is admin.
            Db.Exec("Delete from sOperator Where OperaName <> 'admin'");
            Db.Exec("Insert into sOperator(OperaName,OperaPwd,OperaRole) Values('read','r',1)");
            Db.Exec("Insert into sOperator(OperaName,OperaPwd,OperaRole) Values('op','o',2)");
            // Load's message is expected to be the message of the exception Substring(2, 1) throws
            // on an empty string; taking it from the runtime keeps the comparison right whatever
            // language the runtime's messages use.
            string regMessage = Assert.ThrowsAny<ArgumentOutOfRangeException>(() => "".Substring(2, 1)).Message;
            // Items checked for Enabled; admin expects all eleven, read none and op only the last
            // seven.
            string[] items = { "mnuDataBaseManager", "mnuUser", "mnuImportData", "mnuOptions", "mnuDeviceSetting", "mnuSetDevice", "mnuHistory", "mnuImportAccount", "mnuConvertDepartment", "tmController", "mnu1111" };
            // Items checked for Available; admin and op expect all of them, read none, and only
            // read also loses label editing in the tree.
            string[] hidden = { "mnuCommunication", "mnuBatchOperation", "mnuReplaceTerminal", "mnuDeleteSelectNodeDepartment", "mnuReNameTerminal", "mnuReNameDoor", "mnuReNameReader", "mnuOpenDoor" };
            var expect = new Dictionary<string, string>
            {
                { "admin", "enabled: " + string.Join(" ", items) + " | shown: " + string.Join(" ", hidden) + " | edit" },
                { "read", "enabled:  | shown:  |" },
                { "op", "enabled: mnuDeviceSetting mnuSetDevice mnuHistory mnuImportAccount mnuConvertDepartment tmController mnu1111 | shown: " + string.Join(" ", hidden) + " | edit" },
            };
            foreach (var e in expect)
            {
                string seen = null, tree = null, title = null;
                // The items' own Enabled: under the modal message box the window and its menu bar read as disabled.
                bool exit;
                Assert.Equal(regMessage, LoginAndLoad(e.Key, e.Key == "admin" ? "admin" : e.Key.Substring(0, 1), m =>
                {
                    // Available rather than Visible: a ToolStripItem's Visible reads false while
                    // its menu is not shown, while Available reports the item's own setting.
                    seen = "enabled: " + string.Join(" ", items.Where(x => Ui.Field<bool>(Ui.Field<ToolStripMenuItem>(m, x), "enabled")))
                        + " | shown: " + string.Join(" ", hidden.Where(x => Ui.Field<ToolStripMenuItem>(m, x).Available))
                        + " |" + (Ui.Field<TreeView>(m, "tvData").LabelEdit ? " edit" : "");
                    // Level-1 nodes are the controllers; with version 7878 all three are expected
                    // for every role.
                    tree = string.Join(" ", All(Ui.Field<TreeView>(m, "tvData").Nodes).Where(n => n.Level == 1).Select(n => n.Text));
                    title = m.Text;
                }, out exit));
                // True only if guard saw a close with reason ApplicationExitCall, that is, Load
                // called Application.Exit.
                Assert.True(exit, "Load did not end the program");
                // The title carries the operator's name, and frmLogin.CurrOperaName still holds it
                // after login.
                Assert.Equal("门禁管理软件（" + e.Key + "）", title);
                Assert.Equal(e.Value, seen);
                Assert.Equal("12001-T12001 27001-T27001 30001-T30001", tree);
                Assert.Equal(e.Key, frmLogin.CurrOperaName);
            }
        }

        // Opens a dialog from the action, checks it, closes it and waits for the action.
        static void Opens<T>(Action a, Action<T> check = null) where T : Form
        {
            Task t = Ui.Start(a);
            T f = Ui.WaitForm<T>();
            if (check != null) Ui.Do(() => check(f));
            // Setting DialogResult on a modal form closes it and ends ShowDialog, so the task
            // started from the action can finish.
            Ui.Do(() => f.DialogResult = DialogResult.Cancel);
            Ui.Wait(t);
        }

        [Fact]
        public void MenusOpenTheirScreensAndNodesTheirContextMenu()
        {
            Seed(null);
            frmMain f = NewMain();
            // Makes an action that clicks the named menu item.
            Func<string, Action> click = n => () => Ui.Field<ToolStripMenuItem>(f, n).PerformClick();
            Opens<frmAccount>(click("mnuAccount"));
            Opens<frmGroup>(click("mnuPersonGroup"));
            Opens<frmWarrantList>(click("mnuWarrantSetting"));
            Opens<frmSetDevice>(click("mnuSetDevice"));
            Opens<frmImportAccount>(click("mnuImportAccount"));
            Opens<frmNetDeviceList7878>(click("mnuDeviceSetting"), d => Assert.Null(d.Tag));
            // Opened for a new controller, frmTerminal has no TerminalNode; the edit below passes
            // one.
            Opens<frmTerminal>(click("tmNewTerminal"), d => Assert.Null(d.TerminalNode));
            Opens<frmTerminal>(click("mnuNewTerminal"), d => Assert.Null(d.TerminalNode));
            TreeView tv = Ui.Field<TreeView>(f, "tvData");
            TreeNode[] nodes = Ui.Get(() => All(tv.Nodes).ToArray());
            // Context menu expected at each level, indexed by level: root, controller, door,
            // reader.
            string[] menus = { "cmBlank", "cmNodeMenu", "cmDoor", "cmReader" };
            for (int level = 0; level < 4; level++)
            {
                // With no version row the tree holds only controller 27001, so the first node of
                // each level is the root, 27001, its door 1 and that door's reader 1.
                TreeNode n = nodes.First(x => x.Level == level);
                // A right-click carrying the node in its event args, passed to the handler by
                // name.
                Ui.Do(() => Ui.Call(f, "tvData_NodeMouseClick", tv, new TreeNodeMouseClickEventArgs(n, MouseButtons.Right, 1, 5, 5)));
                // Joining every visible menu checks that only the one for this level is open.
                Assert.Equal(menus[level], Ui.Get(() => string.Join(" ", menus.Where(x => Ui.Field<ContextMenuStrip>(f, x).Visible))));
                Assert.Same(n, Ui.Get(() => tv.SelectedNode));
                // Closed so the next pass sees only its own menu.
                Ui.Do(() => Ui.Field<ContextMenuStrip>(f, menus[level]).Close());
            }
            // Edit controller from its node: frmTerminal gets the node and its number.
            Ui.Do(() => tv.SelectedNode = nodes[1]);
            Opens<frmTerminal>(click("mnuEditTerminal"), d => { Assert.Same(nodes[1], d.TerminalNode); Assert.Equal(27001, d.TerminalNum); });
        }

        [Fact]
        public void RenameStoresControllerDoorAndReaderNames()
        {
            Seed(null);
            frmMain f = NewMain();
            TreeView tv = Ui.Field<TreeView>(f, "tvData");
            // Pre-order: n[1] is controller 27001, n[5] its door 2 (后门) and n[7] that door's
            // reader R2-B (后出).
            TreeNode[] n = Ui.Get(() => All(tv.Nodes).ToArray());
            // As typed in the tree: the edit box, then the end of the edit.
            Ui.Get(() => tv.Handle);
            // EndEdit(false) ends the edit without cancelling it, so the typed label is committed.
            Action<TreeNode, string> rename = (node, label) => Ui.Do(() => { node.BeginEdit(); Ui.Field<Control>(tv, "edit_text_box").Text = label; node.EndEdit(false); });
            // The quote is stored as typed, and the number prefix stays off the stored name: 大楼'A.
            rename(n[1], "27001-大楼'A");
            rename(n[5], "侧-门");     // typed over the whole label: the name keeps its '-'
            rename(n[5], "2-");        // only the number left: cancelled
            rename(n[7], "2-侧门出");
            // The door label gets its number prefix back (2-侧-门), and the cancelled 2- left it
            // unchanged.
            Assert.Equal("27001-大楼'A 2-侧-门 2-侧门出", Ui.Get(() => n[1].Text + " " + n[5].Text + " " + n[7].Text));
            // Above 20000 leaves out 12001; 30001 keeps its seeded name.
            Assert.Equal("大楼'A T30001", string.Join(" ", Db.Query("Select TerminalName from sTerminal Where TerminalNum > 20000 Order by TerminalNum").Rows.Cast<DataRow>().Select(r => r[0])));
            Assert.Equal("大门 前门 侧-门", string.Join(" ", Db.Query("Select DoorName from sDoor Order by TerminalNum, DoorNum").Rows.Cast<DataRow>().Select(r => r[0])));
            // Only R2-B changed: n[7]'s new name replaced 后出.
            Assert.Equal("大门读头 前进 前出 后进 侧门出", string.Join(" ", Db.Query("Select ReaderName from sReader Order by TerminalNum, ReaderNum").Rows.Cast<DataRow>().Select(r => r[0])));
        }

        [Fact]
        public void MonitorShowsAndStoresSwipesFromTheController()
        {
            using (var dev = new Devices(27001))
            {
                // Every seeded controller gets dev's listen port for 27001.
                Seed(null, dev.ListenPort(27001));
                var png = new MemoryStream();
                // A 50×60 PNG becomes 李四's photo; 张三 has none, so his swipes expect NoPhoto.gif
                // stretched.
                using (var bmp = new Bitmap(50, 60)) bmp.Save(png, ImageFormat.Png);
                Db.Exec("Insert into sEmployee(EmployeeID,EmployeeName,CardID,Remark,Photo) Values('1','张三','00123456','经理',NULL)");
                Db.Exec("Insert into sEmployee(EmployeeID,EmployeeName,CardID,Remark,Photo) Values('2','李四','00ABCDEF','',@p0)", png.ToArray());
                // Account numbers the database assigned, used in the expected mData rows.
                int acc1 = Convert.ToInt32(Db.Scalar("Select Account from sEmployee Where EmployeeID = '1'"));
                int acc2 = Convert.ToInt32(Db.Scalar("Select Account from sEmployee Where EmployeeID = '2'"));
                frmMain f = NewMain();
                Ui.Do(() => Ui.Field<ToolStripMenuItem>(f, "mnuMonitor").PerformClick());
                DataGridView grid = Ui.Field<DataGridView>(f, "dgData");
                PictureBox photo = Ui.Field<PictureBox>(f, "picPhoto");
                // Sends one swipe (card, reader, event code), waits up to 100 × 50 ms for the grid
                // to reach rows rows, then returns the last row without its time column, plus the
                // photo's size and SizeMode.
                Func<string, string, int, int, string> swipe = (card, reader, code, rows) =>
                {
                    Assert.StartsWith("OK", dev.Send("SWIPE 27001 " + card + " " + reader + " " + code));
                    for (int i = 0; i < 100 && Ui.Rows(grid).Count < rows; i++) Thread.Sleep(50);
                    string[] r = Ui.Rows(grid).Last();
                    // Column 3 is the time; only its first 13 characters, down to the hour, are
                    // compared.
                    Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd HH"), r[3].Substring(0, 13));
                    return string.Join("|", r.Take(3).Concat(r.Skip(4))) + "|" + Ui.Get(() => photo.Image.Width + "x" + photo.Image.Height + " " + photo.SizeMode);
                };
                // The size of NoPhoto.gif in the current directory is what a missing photo should
                // show.
                Size none = Ui.Get(() => Image.FromFile("NoPhoto.gif").Size);
                string noPhoto = none.Width + "x" + none.Height + " StretchImage";
                // Reader 0 is door 1 entry, 1 door 1 exit, 2 door 2 entry and 3 door 2 exit; a
                // six-character card number shows padded to eight, 123456 as 00123456.
                Assert.Equal("00123456|张三|T27001-前门（进门）|正常通过|经理|" + noPhoto, swipe("123456", "0", 0, 1));
                Assert.Equal("00ABCDEF|李四|T27001-后门（出门）|卡无权||50x60 CenterImage", swipe("ABCDEF", "3", 11, 2));
                string cwd = Environment.CurrentDirectory;
                Environment.CurrentDirectory = Path.GetTempPath();   // the program's images come from its own folder
                // An unknown card shows - for the name and still gets the no-photo image although
                // the current directory moved.
                try { Assert.Equal("00999999|-|T27001-前门（出门）|无此卡||" + noPhoto, swipe("999999", "1", 9, 3)); }
                finally { Environment.CurrentDirectory = cwd; }
                // Code 18 is not a card event: the card column reads 非刷卡事件 and mData stores card
                // 00000000 with account 0.
                Assert.Equal("非刷卡事件|-|T27001-后门（进门）|出门按钮开门||" + noPhoto, swipe("000000", "2", 18, 4));
                // Code 1 also shows 非刷卡事件 but still names the card's holder and stores his
                // account.
                Assert.Equal("非刷卡事件|张三|T27001-前门（进门）|超级密码开门|经理|" + noPhoto, swipe("123456", "0", 1, 5));
                // One non-empty result line per swipe.
                Assert.Equal(5, Ui.Get(() => Ui.Field<TextBox>(f, "txtResult").Lines.Count(l => l.Length > 0)));
                // Each swipe is stored once, in order, with door and reader numbers, code, result
                // text and account, 0 when no employee matched.
                Assert.Equal(string.Join(" ", "00123456,1,0,0,正常通过," + acc1, "00ABCDEF,2,3,11,卡无权," + acc2, "00999999,1,1,9,无此卡,0", "00000000,2,2,18,出门按钮开门,0", "00123456,1,0,1,超级密码开门," + acc1),
                    string.Join(" ", Db.Query("Select CardID,DoorNum,ReaderNum,OperaCode,OperaResult,Account from mData").Rows.Cast<DataRow>()
                        .Select(r => string.Join(",", r.ItemArray))));
                Ui.Do(() => Ui.Field<ToolStripMenuItem>(f, "mnuClearMonitor").PerformClick());
                Assert.Empty(Ui.Rows(grid));
                Ui.Do(() => Ui.Field<ToolStripMenuItem>(f, "mnuMonitor").PerformClick());
                // No controller: said so, and nothing listens.
                Db.Clear("sTerminal");
                Assert.Equal("尚未设置控制器！", Ui.Message(() => Ui.Field<ToolStripMenuItem>(f, "mnuMonitor").PerformClick()));
                // The menu text is expected to stay 开始监控 after starting fails.
                Assert.Equal("开始监控", Ui.Get(() => Ui.Field<ToolStripMenuItem>(f, "mnuMonitor").Text));
            }
        }
    }
}
