/*
 * UI tests for groups in frmGroup and for the warrant list in frmWarrantList. Data is a seeded
 * department tree with five people, sGroup rows holding comma-separated Accounts, and mWarrant
 * rows where a group's warrant sits under Account 0 with the group name as CardID. Tests log in
 * with a role first, since both forms change with it, and tick nodes or click grid cells by
 * calling the forms' handlers directly. The warrant list test runs two Devices controllers to see
 * which command each receives on resync, and Dispose empties the tables after every test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using IxroTia.Controller;
using IxroTia.Terminal;
using IxroTia.Tests.Harness;
using Xunit;

namespace IxroTia.Tests
{
    public class GroupWarrantTests : UiTest
    {
        public GroupWarrantTests(AppFixture app) : base(app) { }

        /// <summary>
        /// These tables are emptied both by Seed and by Dispose.
        /// </summary>
        static readonly string[] Tables = { "sDepartment", "sEmployee", "sGroup", "mWarrant", "sTerminal", "sDoor" };

        // The tables go back to empty, as a fresh database has them, for the classes that follow.
        public override void Dispose() { base.Dispose(); Db.Clear(Tables); }

        // 001 总部 (张三), 002 研发部 under it (李四, 钱七 carded; 王五 no card; 赵六 cancelled), 003 空部门 under it. Returns the Accounts by name.
        static Dictionary<string, int> Seed()
        {
            // frmGroup's tree later lists only 张三, 李四 and 钱七: 王五 has no CardID and 赵六 has status
            // X. The returned keys are EmployeeIDs such as "1001".
            Db.Clear(Tables);
            Db.Exec("Insert into sDepartment(DepartmentID,DepartmentName,ParentID) Values('001','总部','000')");
            Db.Exec("Insert into sDepartment(DepartmentID,DepartmentName,ParentID) Values('002','研发部','001')");
            Db.Exec("Insert into sDepartment(DepartmentID,DepartmentName,ParentID) Values('003','空部门','001')");
            foreach (var p in new[] { "1001,张三,001,00A1B2,N", "1002,李四,002,00C3D4,N", "1003,王五,002,,N", "1004,赵六,002,00E5F6,X", "1005,钱七,002,00F7A8,N" })
            {
                string[] v = p.Split(',');
                // An empty card field is stored as NULL, not "", for 王五.
                Db.Exec("Insert into sEmployee(EmployeeID,EmployeeName,DepartmentID,CardID,Status) Values(@p0,@p1,@p2,@p3,@p4)",
                    v[0], v[1], v[2], v[3].Length == 0 ? (object)DBNull.Value : v[3], v[4]);
            }
            return Db.Query("Select EmployeeID, Account from sEmployee").Rows.Cast<DataRow>()
                .ToDictionary(r => (string)r[0], r => Convert.ToInt32(r[1]));
        }

        static void Login(string name, int role)
        {
            // The 'admin' guard means admin is never deleted or re-added. Any other name is
            // recreated with password pw and the given role, and the assert checks that role after
            // login.
            Db.Exec("Delete from sOperator Where OperaName = @p0 and OperaName <> 'admin'", name);
            if (name != "admin") Db.Exec("Insert into sOperator(OperaName,OperaPwd,OperaRole) Values(@p0,'pw',@p1)", name, role);
            Task t = Ui.Start(() => new frmLogin().ShowDialog());
            frmLogin f = Ui.WaitForm<frmLogin>();
            Ui.Do(() => { Ui.Field<TextBox>(f, "txtOperaName").Text = name; Ui.Field<TextBox>(f, "txtOperaPwd").Text = name == "admin" ? "admin" : "pw"; Ui.Field<Button>(f, "btnOK").PerformClick(); });
            Ui.Wait(t);
            Assert.Equal(role, frmLogin.GetOperaRole());
        }

        static T Open<T>() where T : Form, new()
        {
            Ui.Start(() => new T().ShowDialog());
            return Ui.WaitForm<T>();
        }

        static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            // Yields each node before its children, the order Ticks prints.
            foreach (TreeNode n in nodes) { yield return n; foreach (TreeNode c in All(n.Nodes)) yield return c; }
        }

        // Every node as "text" with a '+' when ticked, in tree order.
        static string Ticks(TreeView tv) { return Ui.Get(() => string.Join(" ", All(tv.Nodes).Select(n => n.Text + (n.Checked ? "+" : "")))); }

        // A tick or untick by the user: AfterCheck comes ByMouse.
        static void Tick(frmGroup f, TreeView tv, string text, bool on)
        {
            Ui.Do(() =>
            {
                // Setting Checked from code raises AfterCheck with TreeViewAction.Unknown, so the
                // handler is also called with ByMouse, the action a user click carries.
                TreeNode n = All(tv.Nodes).First(x => x.Text == text);
                n.Checked = on;
                Ui.Call(f, "tvData_AfterCheck", tv, new TreeViewEventArgs(n, TreeViewAction.ByMouse));
            });
        }

        [Fact]
        public void GroupIsSavedUpdatedAndDeletedWithItsWarrants()
        {
            Login("admin", 0);
            var acc = Seed();
            frmGroup f = Open<frmGroup>();
            TreeView tv = Ui.Field<TreeView>(f, "tvData");
            ComboBox cmb = Ui.Field<ComboBox>(f, "cmbGroup");
            Button save = Ui.Field<Button>(f, "btnSave");
            // No node starts ticked, and 王五 and 赵六 are absent.
            Assert.Equal("001-总部 1001-张三 002-研发部 1002-李四 1005-钱七 003-空部门", Ticks(tv));

            // With a name but no ticks the members prompt comes; with ticks but an empty name the
            // name prompt comes.
            Assert.Equal("请选择小组成员！", Ui.Message(() => { cmb.Text = "G1"; save.PerformClick(); }));
            Tick(f, tv, "002-研发部", true);
            Assert.Equal("请填写组名！", Ui.Message(() => { cmb.Text = ""; save.PerformClick(); }));
            Assert.Equal("保存组信息成功！", Ui.Message(() => { cmb.Text = "G1"; save.PerformClick(); }));
            // Ticking 002 selects its two listed people, stored as their Accounts joined by ','.
            Assert.Equal(acc["1002"] + "," + acc["1005"], Db.Scalar("Select GroupMember from sGroup Where GroupName = 'G1'"));
            // Saving clears the ticks.
            Assert.Equal("001-总部 1001-张三 002-研发部 1002-李四 1005-钱七 003-空部门", Ticks(tv));

            // Selecting the group re-ticks its members; one more member updates the same row.
            Ui.Do(() => cmb.SelectedIndex = 0);
            Assert.Equal("001-总部+ 1001-张三 002-研发部+ 1002-李四+ 1005-钱七+ 003-空部门", Ticks(tv));
            // Ticking the root ticks everyone; the empty department 003 is no member.
            Tick(f, tv, "001-总部", true);
            Assert.Equal("保存组信息成功！", Ui.Message(() => save.PerformClick()));
            // Saving again under the same name updates that row rather than adding another.
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("Select count(*) from sGroup")));
            Assert.Equal(acc["1001"] + "," + acc["1002"] + "," + acc["1005"], Db.Scalar("Select GroupMember from sGroup"));

            // Deleting takes the group's warrants (Account 0, CardID = name) and leaves the others.
            Warrant(0, "G1", 1, 1, 0, 1, 0);
            Warrant(acc["1001"], "G1", 1, 1, 0, 1, 0);
            Warrant(0, "G2", 1, 1, 0, 1, 0);
            Ui.Do(() => cmb.SelectedIndex = 0);
            Task del = Ui.Start(() => Ui.Field<Button>(f, "btnDelete").PerformClick());
            Assert.Contains("【G1】", Ui.NextMessage(DialogResult.Yes));
            Assert.Equal("删除组信息成功！", Ui.NextMessage());
            Ui.Wait(del);
            Assert.Equal(0, Convert.ToInt32(Db.Scalar("Select count(*) from sGroup")));
            // Ordered by CardID descending, then Account. Only G1's Account 0 row was removed,
            // leaving G2 and the G1 row owned by 张三.
            Assert.Equal("0,G2 " + acc["1001"] + ",G1", string.Join(" ", Db.Query("Select Account, CardID from mWarrant Order by CardID desc, Account").Rows
                .Cast<DataRow>().Select(r => r[0] + "," + r[1])));
        }

        [Fact]
        public void GroupTicksSearchAndReadOnlyRole()
        {
            Seed();
            try
            {
                // Role 1 hides both buttons. Admin is restored in finally, so the rest of this
                // test and later tests run as role 0.
                Login("viewer", 1);
                frmGroup r = Open<frmGroup>();
                Assert.False(Ui.Get(() => Ui.Field<Button>(r, "btnSave").Visible || Ui.Field<Button>(r, "btnDelete").Visible));
                Ui.CloseAll();
            }
            finally { Login("admin", 0); }

            frmGroup f = Open<frmGroup>();
            TreeView tv = Ui.Field<TreeView>(f, "tvData");
            Assert.True(Ui.Get(() => Ui.Field<Button>(f, "btnSave").Visible && Ui.Field<Button>(f, "btnDelete").Visible));
            Tick(f, tv, "002-研发部", true);
            // Ticking 002 also ticks its members and its parent 001, though 张三 under 001 stays
            // unticked.
            Assert.Equal("001-总部+ 1001-张三 002-研发部+ 1002-李四+ 1005-钱七+ 003-空部门", Ticks(tv));
            Tick(f, tv, "1002-李四", false);
            // While one member stays ticked, 002 and 001 stay ticked; unticking the last member
            // clears both.
            Assert.Equal("001-总部+ 1001-张三 002-研发部+ 1002-李四 1005-钱七+ 003-空部门", Ticks(tv));
            Tick(f, tv, "1005-钱七", false);
            Assert.Equal("001-总部 1001-张三 002-研发部 1002-李四 1005-钱七 003-空部门", Ticks(tv));

            TextBox txt = Ui.Field<TextBox>(f, "txtSearchInfo");
            foreach (var s in new[] { "钱七:1005-钱七", "C3D4:1002-李四", "1001:1001-张三" })
            {
                // Search matches by name, by part of a card ID (C3D4 from 00C3D4) and by
                // EmployeeID. SelectedNode is cleared first, so the check sees only the search's
                // own selection.
                Ui.Do(() => { tv.SelectedNode = null; txt.Text = s.Split(':')[0]; Ui.Field<Button>(f, "btnSearch").PerformClick(); });
                Assert.Equal(s.Split(':')[1], Ui.Get(() => tv.SelectedNode?.Text));
            }
            Assert.Equal("没有符合查询条件的信息！", Ui.Message(() => { txt.Text = "nobody"; Ui.Field<Button>(f, "btnSearch").PerformClick(); }));
        }

        // Opens frmTerminalList from the form and ticks the given "TerminalNum-DoorNum" doors.
        static void Pick(frmWarrantList f, params string[] doors)
        {
            Task t = Ui.Start(() => Ui.Field<Button>(f, "btnSelectTerminal").PerformClick());
            frmTerminalList tl = Ui.WaitForm<frmTerminalList>();
            Ui.Do(() =>
            {
                // A door is ticked only when the number before '-' in its terminal's text and the
                // number before '-' in its own text form one of the given pairs. Every other door
                // is unticked.
                foreach (TreeNode n in Ui.Field<TreeView>(tl, "tvTerminal").Nodes)
                    foreach (TreeNode d in n.Nodes) d.Checked = doors.Contains(n.Text.Split('-')[0] + "-" + d.Text.Split('-')[0]);
                Ui.Field<Button>(tl, "btnOk").PerformClick();
            });
            Ui.Wait(t);
        }

        // Each grid row as "name@door:权限" with G for a group row, D for a direct one.
        static string Grid(frmWarrantList f)
        {
            // Column 2 is the name, column 5 the door and column 8 the warrant text. An empty
            // column 0 marks a group row.
            return string.Join(" ", Ui.Rows(Ui.Field<DataGridView>(f, "dgData")).Select(c => c[2] + "@" + c[5] + ":" + c[8] + (c[0] == "" ? "G" : "D")));
        }

        static void Warrant(object account, string card, int terminal, int door, int time, int warrant, int synced)
        {
            // FirstCard is always 0, and synced is stored as dFlag.
            Db.Exec("Insert into mWarrant(Account,CardID,TerminalNum,DoorNum,TimeNum,Warrant,dFlag,FirstCard) Values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,0)",
                account, card, terminal, door, time, warrant, synced);
        }

        [Fact]
        public void WarrantListMergesGroupsFiltersDeletesAndResyncs()
        {
            Login("admin", 0);
            var acc = Seed();
            // Two controllers, 1 and 2. Terminal 3 in mWarrant gets no sTerminal row.
            using (var dev = new Devices(1, 2))
            {
                foreach (int t in new[] { 1, 2 })
                {
                    Db.Exec("Insert into sTerminal(TerminalNum,TerminalName,tComID,PortNum,ListenPortNum) Values(@p0,@p1,'127.0.0.1',@p2,@p3)", t, "T" + t, dev.TcpPort(t), dev.ListenPort(t));
                    Db.Exec("Insert into sDoor(TerminalNum,DoorNum,DoorName) Values(@p0,1,@p1)", t, "T" + t + "D1");
                    Db.Exec("Insert into sDoor(TerminalNum,DoorNum,DoorName) Values(@p0,2,@p1)", t, "T" + t + "D2");
                }
                Db.Exec("Insert into sGroup(GroupName,GroupMember) Values('G1',@p0)", acc["1001"] + "," + acc["1002"]);
                Warrant(acc["1001"], "00A1B2", 1, 1, 0, 1, 0);   // 张三 direct on T1D1 wins over the group's
                Warrant(acc["1001"], "00A1B2", 1, 2, 0, 0, 1);   // not picked at first
                Warrant(acc["1002"], "00C3D4", 2, 1, 3, 2, 1);   // time slot 3, synced
                Warrant(0, "G1", 1, 1, 0, 0, 0);              // group G1 on T1D1: 张三 (overridden) and 李四
                Warrant(acc["1005"], "00F7A8", 3, 1, 0, 1, 1);   // another controller, never picked

                frmWarrantList f = Open<frmWarrantList>();
                ComboBox type = Ui.Field<ComboBox>(f, "cmbWarrantType");
                Button query = Ui.Field<Button>(f, "btnQuery");
                // Both the query and resync-all need picked controllers first.
                Assert.Equal("请选择控制器信息！", Ui.Message(() => query.PerformClick()));
                Assert.Equal("请选择控制器信息！", Ui.Message(() => Ui.Field<Button>(f, "btnInstepAll").PerformClick()));

                Pick(f, "1-1", "2-1");
                Assert.Equal(2, Ui.Get(() => Ui.Field<ListView>(f, "lvTerminal").Items.Count));
                Ui.Do(() => { type.SelectedIndex = 0; query.PerformClick(); });
                // Type 0 shows everything. 张三's group row on T1D1 is hidden by his direct row, 李四
                // shows the group's warrant as G, T1D2 is not picked, and terminal 3 never
                // appears.
                Assert.Equal("张三@T1D1:自由通行D 李四@T2D1:按时段3通行D 李四@T1D1:禁止通行G", Grid(f));
                Ui.Do(() => { type.SelectedIndex = 1; query.PerformClick(); });
                // Judging by the seeded flags, type 1 keeps rows with dFlag 0 and type 2 keeps
                // rows with dFlag 1.
                Assert.Equal("张三@T1D1:自由通行D 李四@T1D1:禁止通行G", Grid(f));
                Ui.Do(() => { type.SelectedIndex = 2; query.PerformClick(); });
                Assert.Equal("李四@T2D1:按时段3通行D", Grid(f));

                // Deleting: a group row is refused from the image column; a direct row goes from it and from the menu.
                Pick(f, "1-1", "1-2", "2-1");
                Ui.Do(() => { type.SelectedIndex = 0; query.PerformClick(); });
                DataGridView dg = Ui.Field<DataGridView>(f, "dgData");
                // Column 11 is the image column. The cell-click handler is called directly with
                // that cell current.
                Func<int, Action> clickImage = i => () => { dg.CurrentCell = dg.Rows[i].Cells[11]; Ui.Call(f, "dgData_CellClick", dg, new DataGridViewCellEventArgs(11, i)); };
                Assert.Equal("张三@T1D1:自由通行D 张三@T1D2:禁止通行D 李四@T2D1:按时段3通行D 李四@T1D1:禁止通行G", Grid(f));
                // Row 3 is the group row and is refused. Row 1, 张三 on T1D2, is deleted after Yes.
                Assert.Equal("这是一条组权限，不允许删除！", Ui.Message(clickImage(3)));
                Assert.Equal("确定删除此条权限信息吗？", Ui.Message(clickImage(1), DialogResult.Yes));
                Assert.Equal("张三@T1D1:自由通行D 李四@T2D1:按时段3通行D 李四@T1D1:禁止通行G", Grid(f));
                Assert.StartsWith("确定删除选定权限信息吗？", Ui.Message(() =>
                {
                    // Rows 0 and 2 are 张三's direct T1D1 row and 李四's group row.
                    dg.ClearSelection(); dg.Rows[0].Selected = true; dg.Rows[2].Selected = true;
                    Ui.Field<ToolStripMenuItem>(f, "mnuDeleteWarrant").PerformClick();
                }));
                // With A's direct row gone, the group's row for A shows.
                Assert.Equal("李四@T2D1:按时段3通行D 张三@T1D1:禁止通行G 李四@T1D1:禁止通行G", Grid(f));
                // The five seeded rows less 张三's two direct rows leave 3, so the group row
                // selected with them is still in the table.
                Assert.Equal(3, Convert.ToInt32(Db.Scalar("Select count(*) from mWarrant")));

                // Resync all: every warrant of the picked controllers unsynced, 0x12 sent once to each.
                Ui.Do(() => Ui.Field<Button>(f, "btnInstepAll").PerformClick());
                // Resync-all closes the form with OK. Rows of controllers 1 and 2 drop to dFlag 0
                // while terminal 3 keeps 1, and each picked controller logged command 12.
                Assert.Equal(DialogResult.OK, Ui.Get(() => f.DialogResult));
                Assert.Equal("1:0 2:0 3:1", string.Join(" ", Db.Query("Select TerminalNum, dFlag from mWarrant Order by TerminalNum").Rows
                    .Cast<DataRow>().Select(r => r[0] + ":" + Convert.ToInt32(r[1]))));
                Assert.Equal("12", dev.Send("CMDS 1"));
                Assert.Equal("12", dev.Send("CMDS 2"));
            }
        }
    }
}
