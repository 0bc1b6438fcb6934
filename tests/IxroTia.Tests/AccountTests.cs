/*
 * UI tests for the personnel form. Each test seeds the database through Db, opens frmAccount
 * through the Ui harness, and drives its buttons, menus, tree and grid handlers. It then checks
 * both the messages shown and the rows left in the tables. A click that opens a modal dialog is
 * launched with Ui.Start, the dialog is found with Ui.WaitForm, and Ui.Wait(t) joins the click
 * once the dialog has closed. The static helpers at the end are also imported by CardTests through
 * a using static directive.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using IxroTia.Account;
using IxroTia.Tests.Harness;
using Xunit;

namespace IxroTia.Tests
{
    /// <summary>Personnel (frmAccount and its dialogs).</summary>
    public class AccountTests : UiTest
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts with these tables
        /// emptied and only department 001 present. ParentID '000' makes 001 the single root that
        /// Tree(f) prints.
        /// </summary>
        public AccountTests(AppFixture app) : base(app)
        {
            Db.Clear("sDepartment", "sEmployee", "mWarrant", "mData", "sSignCardDevice", "sTerminal", "sDoor");
            Db.Exec("Insert into sDepartment(DepartmentID,DepartmentName,ParentID) Values('001','总部','000')");
        }

        /// <summary>
        /// Takes one department and one person through create, edit, refused and allowed deletes,
        /// rename and a department change. The tree text, grid rows and tables are checked after
        /// each step.
        /// </summary>
        [Fact]
        public void DepartmentsAndPeople()
        {
            frmAccount f = Open();
            // btnNewDepartment opens frmDepartment modally, so the click runs through Ui.Start
            // while the test fills in the dialog.
            var t = Ui.Start(Press(f, "btnNewDepartment"));
            var d = Ui.WaitForm<frmDepartment>();
            Set(d, "txtDepartmentID", "002"); Set(d, "txtDepartmentName", "Sales");
            Ui.Do(Press(d, "btnSave"));
            Ui.Wait(t);
            // The new department shows as a child in parentheses, the format Dump builds.
            Assert.Equal("001-总部(002-Sales)", Tree(f));

            Select(f, "002");
            t = Ui.Start(Press(f, "btnNewEmployee"));
            var e = Ui.WaitForm<frmEmployee>();
            Set(e, "txtEmployeeID", "E01"); Set(e, "txtEmployeeName", "张三");
            Assert.Equal("人员信息保存成功！", Ui.Message(Press(e, "btnSave")));
            Ui.Wait(t);
            // Rows drops the first grid column. The empty fields are values the new person lacks,
            // such as the card in the third column, and N is the status.
            Assert.Equal("E01,张三,,,N,", Rows(f));
            // Account is read back rather than set, because the insert assigns it. Later steps use
            // it to find the person after the move.
            int acct = Convert.ToInt32(Db.Scalar("Select Account from sEmployee Where DepartmentID = '002'"));

            RightClick(f, 0);
            t = Ui.Start(Press(f, "mnuEditEmployee"));
            e = Ui.WaitForm<frmEmployee>();
            Assert.Equal("张三", Ui.Get(() => Ui.Field<TextBox>(e, "txtEmployeeName").Text));
            Set(e, "txtEmployeeName", "李四");
            Assert.Equal("人员信息保存成功！", Ui.Message(Press(e, "btnSave")));
            Ui.Wait(t);
            Assert.Equal("E01,李四,,,N,", Rows(f));

            // Delete is refused while the department has sub-departments or people.
            Select(f, "001");
            // 001 still has 002 beneath it, and 002 holds E01, so each delete stops at its refusal
            // message.
            Assert.Equal("该部门下有子部门，请先删除子部门！", Ui.Message(Press(f, "mnuDeleteDepartment")));
            Select(f, "002");
            Assert.Equal("该部门下有人员，请先删除人员！", Ui.Message(Press(f, "mnuDeleteDepartment")));

            // Rename stores only the part after the last '-'.
            Select(f, "002");
            // The blank label comes first and is rejected with a prompt. "002-R-D" is then cut
            // after its last '-', so only "D" reaches the table.
            foreach (string label in new[] { " ", "002-R-D" })
            {
                Ui.Do(Press(f, "mnuReName"));
                // The label is typed into the tree's edit box, and EndEdit(false) commits it
                // rather than cancelling. It runs through Ui.Start because the blank label raises
                // a message box.
                var t2 = Ui.Start(() => { TreeView tv = Ui.Field<TreeView>(f, "tvData"); Ui.Field<TextBox>(tv, "edit_text_box").Text = label; tv.SelectedNode.EndEdit(false); });
                if (label == " ") Assert.Equal("请填写节点名称！", Ui.NextMessage());
                Ui.Wait(t2);
            }
            Assert.Equal("D", Db.Scalar("Select DepartmentName from sDepartment Where DepartmentID = '002'"));

            // Change department: the same department is refused, another one moves the person.
            foreach (string dst in new[] { "002", "001" })
            {
                RightClick(f, 0);
                t = Ui.Start(Press(f, "mnuConvertDepartment"));
                var l = Ui.WaitForm<frmDepartmentList>();
                // Node 0 of the list is 001 and its first child is 002, so dst picks between them
                // before OK is pressed.
                Ui.Do(() => { TreeView lt = Ui.Field<TreeView>(l, "tvData"); lt.SelectedNode = dst == "001" ? lt.Nodes[0] : lt.Nodes[0].Nodes[0]; Press(l, "btnOK")(); });
                // For 002 the only message is the refusal. For 001 the confirmation is answered
                // Yes and the person moves.
                Assert.Equal(dst == "002" ? "目标部门跟源部门相同，不必进行转换！" : "确定将选定人员转移到〈总部〉下吗？", Ui.NextMessage(DialogResult.Yes));
                Ui.Wait(t);
            }
            // The grid still shows department 002, which is now empty.
            Assert.Equal("", Rows(f));
            Assert.Equal("001", Db.Scalar("Select DepartmentID from sEmployee Where Account = @p0", acct));

            // Delete the person: their warrant rows are released to Account 0.
            Db.Exec("Insert into mWarrant(Account,CardID,TerminalNum,DoorNum,TimeNum,Warrant,dFlag,FirstCard) Values(@p0,'00A1B2C3',27001,1,1,1,1,0)", acct);
            // Selecting 001, where the person now is, puts them at grid row 0 for the right click.
            // The warrant row seeded above starts with dFlag 1.
            Select(f, "001");
            RightClick(f, 0);
            t = Ui.Start(Press(f, "mnuDeleteEmployee"));
            Assert.Equal("确定删除选定人员吗？", Ui.NextMessage());
            Assert.StartsWith("人员信息删除成功", Ui.NextMessage());
            Ui.Wait(t);
            Assert.Equal("", Rows(f));
            Assert.Equal(0, Convert.ToInt32(Db.Scalar("Select count(*) from sEmployee")));
            // After the delete, the seeded warrant row reads Account 0 and dFlag False, while
            // Warrant keeps 1.
            Assert.Equal("0,False,1", Line(Db.Query("Select Account,dFlag,Warrant from mWarrant").Rows[0].ItemArray));

            Select(f, "002");
            // With no children and no people left, the delete of 002 gets as far as its Yes/No
            // confirmation.
            t = Ui.Start(Press(f, "mnuDeleteDepartment"));
            Assert.Equal("确定删除该部门吗？", Ui.NextMessage(DialogResult.Yes));
            Assert.Equal("部门删除成功！", Ui.NextMessage());
            Ui.Wait(t);
            Assert.Equal("001-总部", Tree(f));
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("Select count(*) from sDepartment")));
        }

        /// <summary>
        /// Runs one person through issue, replace, report lost, unblock and cancel, then looks them
        /// up by card. Each read takes its card number from App.ReaderCardFile, which the test
        /// writes before reading.
        /// </summary>
        [Fact]
        public void CardIssueReplaceLostUnblockCancelAndQuery()
        {
            Db.Exec("Insert into sDepartment(DepartmentID,DepartmentName,ParentID) Values('002','Sales','001')");
            Db.Exec("Insert into sEmployee(EmployeeID,EmployeeName,DepartmentID,CardType,Status) Values('E01','张三','002',0,'N')");
            // SignType 1 is the reader kind that frmSetDevice saves for rbReader, so card actions
            // open frmReadCardID.
            Db.Exec("Insert into sSignCardDevice(SignType,ComPort,BaudRate) Values(1,1,9600)");
            int acct = Convert.ToInt32(Db.Scalar("Select Account from sEmployee"));
            // With the file absent, the first read finds no card.
            File.Delete(App.ReaderCardFile);
            frmAccount f = Open();
            Select(f, "002");

            // Issue, in the no-card view: no card on the reader first, then a card (only its low 3 bytes are kept).
            Ui.Do(() => Ui.Field<RadioButton>(f, "rbNone").Checked = true);
            RightClick(f, 0);
            Assert.True(Ui.Get(() => Ui.Field<ContextMenuStrip>(f, "cmEmployee").Visible));
            // For a person without a card, issue, the account submenu, edit and change department
            // are enabled, while replace, lost and unblock are not.
            Assert.Equal("1000111 人员状态：正常", Menu(f));
            var t = Ui.Start(Press(f, "mnuDisCard"));
            var r = Ui.WaitForm<frmReadCardID>();
            Assert.Equal("读卡 -- 发卡", Ui.Get(() => r.Text));
            Assert.Equal("未读到卡片，请将卡片放在读卡器上！", Ui.Message(Press(r, "btnRead")));
            // 0x12A1B2C3 is four bytes. Dropping the high byte 0x12 leaves A1B2C3, which is stored
            // padded as 00A1B2C3.
            File.WriteAllText(App.ReaderCardFile, "0x12A1B2C3");
            Ui.Do(Press(r, "btnRead"));
            Assert.StartsWith("操作成功", Ui.NextMessage());
            Ui.Wait(t);
            // The person now has a card, so the no-card view is empty, yet the department still
            // counts them.
            Assert.Equal("", Rows(f));
            Assert.Equal("该部门下有人员，请先删除人员！", Ui.Message(Press(f, "mnuDeleteDepartment")));
            Ui.Do(() => Ui.Field<RadioButton>(f, "rbAll").Checked = true);
            Assert.Equal("E01,张三,00A1B2C3,,N,", Rows(f));

            // Replace: the old card's rights are copied to the new card (dFlag 0), the old rows
            // cleared, and leftover rows of the new card removed.
            const string W = "Insert into mWarrant(Account,CardID,TerminalNum,DoorNum,TimeNum,Warrant,dFlag,FirstCard) Values(@p0,@p1,27001,@p2,1,1,1,@p3)";
            // Two rows of the current card: door 1 with FirstCard 1 and door 2 with FirstCard 0.
            Db.Exec(W, acct, "00A1B2C3", 1, 1);
            Db.Exec(W, acct, "00A1B2C3", 2, 0);
            // A leftover row already on the replacement card, under Account 0, which the replace
            // must remove.
            Db.Exec(W, 0, "00D0E0F0", 3, 0);
            RightClick(f, 0);
            // Once carded, issue is off, and replace, lost, the account submenu, edit and change
            // department are on.
            Assert.Equal("0110111 人员状态：正常", Menu(f));
            // The decimal 13689072 equals 0xD0E0F0, so the replacement card is stored as 00D0E0F0.
            // The file keeps this value for the query step below.
            File.WriteAllText(App.ReaderCardFile, "13689072");
            t = Ui.Start(Press(f, "mnuChangeCard"));
            Ui.Do(Press(Ui.WaitForm<frmReadCardID>(), "btnRead"));
            Assert.StartsWith("操作成功", Ui.NextMessage());
            Ui.Wait(t);
            Assert.Equal("00D0E0F0", Db.Scalar("Select CardID from sEmployee"));
            // Ordered by CardID then DoorNum. The old card's two rows now belong to Account 0 with
            // Warrant 0, and the new card's rows copy the doors and FirstCard with Warrant 1. The
            // door 3 leftover is gone.
            Assert.Equal("0,00A1B2C3,1,0,False,True|0,00A1B2C3,2,0,False,False|" + acct + ",00D0E0F0,1,1,False,True|" + acct + ",00D0E0F0,2,1,False,False",
                string.Join("|", Db.Query("Select Account,CardID,DoorNum,Warrant,dFlag,FirstCard from mWarrant Order by CardID,DoorNum").Rows.Cast<System.Data.DataRow>().Select(x => Line(x.ItemArray))));

            // Report lost, unblock, cancel: status letters and the menu states that follow.
            foreach (var s in new[] { new[] { "mnuLoss", "确定将当前卡挂失吗？", "挂失成功！", "G", "0101111 人员状态：挂失" },
                                      new[] { "mnuDissmiss", "确定将当前卡解挂吗？", "解挂成功！", "J", "0110111 人员状态：解挂" },
                                      new[] { "mnuRevoke", "确定销户吗？", "销户成功！", "X", "0010000 人员状态：销户" } })
            {
                // Each entry holds the menu item, its confirmation, its result message, the status
                // letter stored afterwards and the Menu state after a fresh right click.
                RightClick(f, 0);
                t = Ui.Start(Press(f, s[0]));
                Assert.Equal(s[1], Ui.NextMessage());
                Assert.Equal(s[2], Ui.NextMessage());
                Ui.Wait(t);
                Assert.Equal(s[3], Db.Scalar("Select Status from sEmployee"));
                RightClick(f, 0);
                Assert.Equal(s[4], Menu(f));
            }
            // After the cancel, the person's row is painted red.
            Assert.Equal(System.Drawing.Color.Red, Ui.Get(() => Grid(f).Rows[0].DefaultCellStyle.BackColor));

            // Query by card from another department: the tree and the row follow the card.
            Select(f, "001");
            // Department 001 has no people, so the lookup must move the tree to 002 and select the
            // row. The file still holds 13689072, the card issued on replace.
            t = Ui.Start(Press(f, "btnQuery"));
            r = Ui.WaitForm<frmReadCardID>();
            Assert.Equal("读卡 -- 查询", Ui.Get(() => r.Text));
            Ui.Do(Press(r, "btnRead"));
            Ui.Wait(t);
            Assert.Equal("002", Ui.Get(() => Ui.Field<TreeView>(f, "tvData").SelectedNode.Tag.ToString()));
            Assert.Equal("E01", Ui.Get(() => Grid(f).SelectedRows[0].Cells["EmployeeID"].Value.ToString()));
            // 0xBBBBBB matches no stored card.
            File.WriteAllText(App.ReaderCardFile, "0xBBBBBB");
            t = Ui.Start(Press(f, "btnQuery"));
            Ui.Do(Press(Ui.WaitForm<frmReadCardID>(), "btnRead"));
            Assert.Equal("查无此卡！", Ui.NextMessage());
            Ui.Wait(t);
        }

        /// <summary>
        /// An operator with role 1 gets the form with create and import disabled, and no context
        /// menu from either the grid or the tree.
        /// </summary>
        [Fact]
        public void Role1IsReadOnly()
        {
            Db.Exec("Insert into sEmployee(EmployeeID,EmployeeName,DepartmentID,CardType,Status) Values('E01','张三','001',0,'N')");
            // Removing any existing viewer row first keeps the insert from adding a second one.
            Db.Exec("Delete from sOperator Where OperaName = 'viewer'");
            Db.Exec("Insert into sOperator(OperaName,OperaPwd,OperaRole) Values('viewer','v',1)");
            Login("viewer", "v");
            // frmLogin.GetOperaRole is read statically, so the login role outlives the form. The
            // finally block logs back in as admin so later tests run as role 0.
            try
            {
                Assert.Equal(1, frmLogin.GetOperaRole());
                frmAccount f = Open();
                Assert.Equal("000", string.Concat(new[] { "btnNewDepartment", "btnNewEmployee", "btnImportData" }.Select(n => Ui.Get(() => Ui.Field<Button>(f, n).Enabled) ? "1" : "0")));
                RightClick(f, 0);
                // The tree is right-clicked on node 0 through OnMouseDown, as RightClick does for
                // the grid.
                Ui.Do(() => { var tv = Ui.Field<TreeView>(f, "tvData"); var b = tv.Nodes[0].Bounds; Ui.Call(tv, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, b.X + 2, b.Y + 2, 0)); });
                Assert.False(Ui.Get(() => Ui.Field<ContextMenuStrip>(f, "cmEmployee").Visible || Ui.Field<ContextMenuStrip>(f, "cmDepartment").Visible));
            }
            finally { Ui.CloseAll(); Login("admin", "admin"); }
        }

        [Fact]
        public void ImportOneGoodAndOneRefusedLine()
        {
            string file = Path.Combine(App.TempDir, "people.csv");
            File.WriteAllText(file, "E10,Alice,001,abcdef,r1\nE11,Bob,999,,\n");
            // E09 exists before the import and is listed with the new row despite its NULL
            // CardType.
            Db.Exec("Insert into sEmployee(EmployeeID,EmployeeName,DepartmentID,CardType,Status) Values('E09','Carol','001',NULL,'N')");   // no card type
            frmAccount f = Open();
            var t = Ui.Start(Press(f, "btnImportData"));
            var im = Ui.WaitForm<frmImportAccount>();
            Set(im, "txtFileName", file);
            Assert.Equal("共导入 1 条人员信息！未导入的行见列表。", Ui.Message(Press(im, "btnImport")));
            // Refused lines are listed with their 1-based line number, the reason and the raw
            // text.
            Assert.Equal("第2行（部门不存在）：E11,Bob,999,,", Ui.Get(() => Ui.Field<TextBox>(im, "txtResult").Text.Trim()));
            Ui.Do(Press(im, "btnClose"));
            Ui.Wait(t);
            Assert.Equal("E09,Carol,,,N,|E10,Alice,00ABCDEF,,N,r1", Rows(f));
        }

        // ---- helpers shared with CardTests ----

        internal static frmAccount Open()
        {
            // The modal form's task is not kept. Until then waits until the title no longer
            // contains 正在加载 and the tree has a node, so callers never act on a form that is still
            // loading.
            Ui.Start(() => new frmAccount().ShowDialog());
            frmAccount f = Ui.WaitForm<frmAccount>();
            Until(() => !f.Text.Contains("正在加载") && Ui.Field<TreeView>(f, "tvData").Nodes.Count > 0);
            return f;
        }

        internal static void Until(Func<bool> cond)
        {
            // Polls cond on the UI thread every 50 ms. The check i > 200 fires on the 202nd poll,
            // after 201 sleeps (about 10 seconds), and throws TimeoutException.
            for (int i = 0; !Ui.Get(cond); i++, Thread.Sleep(50))
                if (i > 200) throw new TimeoutException("condition not met");
        }

        /// <summary>Clicks the Button or menu item named n on form f (an action for Ui.Start/Message).</summary>
        internal static Action Press(object f, string n)
        {
            // The control is looked up when the action runs, not when it is built. Anything that
            // is not a Button is cast to ToolStripItem, so a wrong name or type throws at run
            // time.
            return () => { object c = Ui.Field<object>(f, n); if (c is Button b) b.PerformClick(); else ((ToolStripItem)c).PerformClick(); };
        }

        /// <summary>
        /// Sets Text through Control, which covers the text boxes of every dialog here.
        /// </summary>
        internal static void Set(Form f, string n, string text) { Ui.Do(() => Ui.Field<Control>(f, n).Text = text); }

        internal static DataGridView Grid(Form f) { return Ui.Field<DataGridView>(f, "dgData"); }

        /// <summary>
        /// Convert.ToString turns DBNull into "", so empty columns show as nothing between commas,
        /// as in "E01,张三,,,N,". Booleans show as True or False.
        /// </summary>
        internal static string Line(object[] values) { return string.Join(",", values.Select(Convert.ToString)); }

        /// <summary>The grid rows without the hidden Account column, '|' between rows.</summary>
        internal static string Rows(Form f) { return string.Join("|", Ui.Rows(Grid(f)).Select(r => Line(r.Skip(1).ToArray()))); }

        internal static void Login(string name, string pwd)
        {
            // Logs in through the modal frmLogin. The role of the operator is afterwards read from
            // frmLogin.GetOperaRole.
            var t = Ui.Start(() => new frmLogin().ShowDialog());
            var l = Ui.WaitForm<frmLogin>();
            Set(l, "txtOperaName", name); Set(l, "txtOperaPwd", pwd);
            Ui.Do(Press(l, "btnOK"));
            Ui.Wait(t);
        }

        /// <summary>
        /// Depth-first search of the tree by the Tag string, the department ID. It returns the
        /// first match, or null when the id is absent.
        /// </summary>
        static TreeNode Find(TreeNodeCollection nodes, string id)
        {
            foreach (TreeNode n in nodes)
            {
                if (n.Tag.ToString() == id) return n;
                TreeNode c = Find(n.Nodes, id);
                if (c != null) return c;
            }
            return null;
        }

        static string Tree(frmAccount f) { return Ui.Get(() => Dump(Ui.Field<TreeView>(f, "tvData").Nodes)); }

        /// <summary>
        /// Joins siblings with commas and puts each child list in parentheses after its parent, as
        /// in "001-总部(002-Sales)".
        /// </summary>
        static string Dump(TreeNodeCollection nodes)
        {
            return string.Join(",", nodes.Cast<TreeNode>().Select(n => n.Text + (n.Nodes.Count > 0 ? "(" + Dump(n.Nodes) + ")" : "")));
        }

        /// <summary>A left click on the department node, as the tree raises it.</summary>
        static void Select(frmAccount f, string id)
        {
            // EnsureVisible brings the node into view so that coordinates taken from its Bounds
            // lie on it. The handler is then called directly with a left click there, and the
            // check afterwards throws if the node did not end up selected.
            Ui.Do(() =>
            {
                TreeNode n = Find(Ui.Field<TreeView>(f, "tvData").Nodes, id);
                n.EnsureVisible();
                Ui.Call(f, "tvData_NodeMouseClick", n.TreeView, new TreeNodeMouseClickEventArgs(n, MouseButtons.Left, 1, n.Bounds.X + 2, n.Bounds.Y + 2));
                if (n.TreeView.SelectedNode != n) throw new Exception("node " + id + " not selected: " + n.Bounds);
            });
        }

        /// <summary>A right click on a person row, through the grid's MouseDown event.</summary>
        internal static void RightClick(frmAccount f, int row)
        {
            Ui.Do(() =>
            {
                DataGridView g = Grid(f);
                // Column 1 gives the point, because column 0 is the hidden Account column. Going 2
                // pixels in keeps the click inside the cell.
                var r = g.GetCellDisplayRectangle(1, row, false);
                Ui.Call(g, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, r.X + 2, r.Y + 2, 0));
            });
        }

        /// <summary>Enabled states of issue, replace, lost, unblock, account submenu, edit, change department; then the status text.</summary>
        static string Menu(frmAccount f)
        {
            // Each of the seven items gives 1 or 0 in the summary's order, followed by a space and
            // the txtInfo text, as in "1000111 人员状态：正常".
            return Ui.Get(() => string.Concat(new[] { "mnuDisCard", "mnuChangeCard", "mnuLoss", "mnuDissmiss", "mnuAccountManager", "mnuEditEmployee", "mnuConvertDepartment" }
                .Select(n => Ui.Field<ToolStripItem>(f, n).Enabled ? "1" : "0")) + " " + Ui.Field<ToolStripItem>(f, "txtInfo").Text);
        }
    }
}
