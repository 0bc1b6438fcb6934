/*
 * UI tests for the card device settings and for frmGetCardID, which lists card numbers from
 * controller records in mData and hands one on for issue or a new person. Each test starts from
 * cleared tables, with department 001 and two doors on controller 27001.
 * CollectRecordsFromController uses a Devices controller whose text commands report the bytes it
 * received and the records it still holds. The helpers Open, Until, Press, Set, Line and
 * RightClick come from AccountTests.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using IxroTia.Account;
using IxroTia.Tests.Harness;
using Xunit;
using static IxroTia.Tests.AccountTests;

namespace IxroTia.Tests
{
    /// <summary>The card device and batch issue from controller records (frmSetDevice, frmGetCardID).</summary>
    public class CardTests : UiTest
    {
        /// <summary>
        /// Ordered by CardID so the collected records compare in a fixed order whatever order they
        /// arrive in.
        /// </summary>
        const string Mdata = "Select CardID,TerminalNum,DoorNum,ReaderNum,OperaResult,OperaCode,Account from mData Order by CardID";

        public CardTests(AppFixture app) : base(app)
        {
            Db.Clear("sDepartment", "sEmployee", "mData", "sSignCardDevice", "sTerminal", "sDoor");
            Db.Exec("Insert into sDepartment(DepartmentID,DepartmentName,ParentID) Values('001','总部','000')");
            // Two doors on 27001 give frmGetCardID's door list the two entries that
            // CollectRecordsFromController waits for.
            Db.Exec("Insert into sDoor(TerminalNum,DoorNum,DoorName) Values(27001,1,'前门')");
            Db.Exec("Insert into sDoor(TerminalNum,DoorNum,DoorName) Values(27001,2,'后门')");
        }

        [Fact]
        public void SetDeviceSavesVirtualReaderAndReaderPort()
        {
            // Both passes share the database. The first finds no saved row and saves the virtual
            // reader as SignType 10. The second finds that row, so rbVirtual shows checked, and
            // saves the reader as SignType 1; Single() proves only one row is kept.
            foreach (bool reader in new[] { false, true })
            {
                var t = Ui.Start(() => new frmSetDevice().ShowDialog());
                var d = Ui.WaitForm<frmSetDevice>();
                Ui.Do(() =>
                {
                    Assert.Equal(reader, Ui.Field<RadioButton>(d, "rbVirtual").Checked); // the saved row is shown again
                    Ui.Field<RadioButton>(d, reader ? "rbReader" : "rbVirtual").Checked = true;
                    // COM1 and 19200 are stored as ComPort 1 and BaudRate 19200 on both passes.
                    Ui.Field<ComboBox>(d, "cmbComPort").SelectedItem = "COM1";
                    Ui.Field<ComboBox>(d, "cmbBaudRate").SelectedItem = "19200";
                });
                Assert.Equal("设置保存成功！", Ui.Message(Press(d, "btnSave")));
                Ui.Wait(t);
                Assert.Equal(reader ? "1,1,19200" : "10,1,19200", Line(Db.Query("Select SignType,ComPort,BaudRate from sSignCardDevice").Rows.Cast<System.Data.DataRow>().Single().ItemArray));
            }
        }

        [Fact]
        public void CollectRecordsFromController()
        {
            // TcpPort and ListenPort give the ports that the sTerminal row must point at for
            // controller 27001.
            using (var dev = new Devices(27001))
            {
                int port = dev.TcpPort(27001);
                Db.Exec("Insert into sTerminal(TerminalNum,TerminalName,tComID,PortNum,ListenPortNum) Values(27001,'一号',@p0,@p1,@p2)", "127.0.0.1", port, dev.ListenPort(27001));
                Db.Exec("Insert into sEmployee(EmployeeID,EmployeeName,DepartmentID,CardID,CardType,Status) Values('E01','张三','001','00A1B2C3',0,'N')");
                int acct = Convert.ToInt32(Db.Scalar("Select Account from sEmployee"));
                // The controller's own clock, read before the swipes, bounds the record times
                // checked below.
                DateTime clock = DateTime.Parse(dev.Send("CLOCK 27001"));
                dev.Send("SWIPE 27001 A1B2C3 0 0");   // known card, reader 0 -> door 1
                dev.Send("SWIPE 27001 0D0E0F 2 9");   // unknown card, reader 2 -> door 2 (27001 is a two-door controller)

                var t = Ui.Start(() => new frmGetCardID().ShowDialog());
                var g = Ui.WaitForm<frmGetCardID>();
                // The door list fills after the form opens, so collecting only starts once both
                // doors are in it.
                Until(() => Ui.Field<ComboBox>(g, "cmbDoorNum").Items.Count == 2);
                t = Ui.Start(Press(g, "btnReceiveData"));
                Assert.Equal("要开始采集数据喽？", Ui.NextMessage(DialogResult.Yes));
                Assert.Equal("2条数据被保存！", Ui.NextMessage());
                Ui.Wait(t);
                // CMDS returns, in order, the command bytes the controller received; this run ends
                // with 0x1D. RECORDS 0 shows both records were taken off the controller.
                Assert.Equal("93 31 32 32 1D", dev.Send("CMDS 27001"));
                Assert.Equal("0", dev.Send("RECORDS 27001"));
                // The unknown card is padded to 000D0E0F, keeps reader 2 and code 9, and has
                // Account 0. The known card keeps reader 0, maps to door 1 and gets the person's
                // Account.
                Assert.Equal("000D0E0F,27001,2,2,无此卡,9,0|00A1B2C3,27001,1,0,正常通过,0," + acct, Table(Mdata));
                foreach (System.Data.DataRow r in Db.Query("Select sDateTime from mData").Rows)
                    Assert.InRange(Convert.ToDateTime(r[0]), clock.AddSeconds(-1), clock.AddSeconds(3));

                // Cancelled: the loop stops before the first record; saving what was read sends no 0x1D.
                dev.Send("SWIPE 27001 A1B2C3 1 0");
                // One read's reply is fetched directly with command 0x31. btnCancel_Click then
                // runs before ParseData gets that reply, so the cancel is seen before the record
                // is stored.
                byte[] reply = Ui.Get(() => new CommTrans.ucCommTrans().NetTrans(27001, "127.0.0.1", 0x31, 0, null, port));
                t = Ui.Start(() => { Ui.Call(g, "btnCancel_Click", null, EventArgs.Empty); Ui.Call(g, "ParseData", (byte)0x31, 27001, true, reply, "127.0.0.1", port, "9600,n,8,1"); });
                Assert.Equal("停止采集数据，已采集的数据需要保存吗？", Ui.NextMessage(DialogResult.Yes));
                Assert.Equal("0条数据被保存！", Ui.NextMessage());
                Ui.Wait(t);
                // Only 0x31 was added to the command log, with no 0x1D. RECORDS 1 shows the swipe
                // is still on the controller, and mData still holds only the two earlier rows.
                Assert.Equal("93 31 32 32 1D 31", dev.Send("CMDS 27001"));
                Assert.Equal("1", dev.Send("RECORDS 27001"));
                Assert.Equal(2, Db.Query(Mdata).Rows.Count);
            }
        }

        [Fact]
        public void UnownedCardsOfTodayAndPick()
        {
            Db.Exec("Insert into sTerminal(TerminalNum,TerminalName,tComID,PortNum) Values(27001,'一号','127.0.0.1',1001)");
            Db.Exec("Insert into sEmployee(EmployeeID,EmployeeName,DepartmentID,CardType,Status) Values('E01','张三','001',0,'N')");
            // SignType 10 is the virtual reader, so issuing a card opens frmGetCardID rather than
            // frmReadCardID.
            Db.Exec("Insert into sSignCardDevice(SignType,ComPort,BaudRate) Values(10,1,9600)");
            string today = DateTime.Now.ToString("yyyy-MM-dd "), yesterday = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd ");
            // Each row is card, time, rDateTime day, door and Account. Every sDateTime is today,
            // so the 00222222 row is older only by rDateTime, and 00111111 is owned by Account 7.
            foreach (var r in new[] { new object[] { "00A1B2C3", "08:00", today, 1, 0 }, new object[] { "00A1B2C3", "08:01", today, 1, 0 },
                                      new object[] { "000D0E0F", "08:02", today, 1, 0 }, new object[] { "00A1B2C3", "08:03", today, 1, 0 },
                                      new object[] { "00111111", "08:04", today, 1, 7 }, new object[] { "00222222", "08:05", yesterday, 1, 0 },
                                      new object[] { "00333333", "08:06", today, 2, 0 } })
                Db.Exec("Insert into mData(CardID,sDateTime,rDateTime,TerminalNum,DoorNum,ReaderNum,OperaResult,OperaCode,Account) Values(@p0,@p1,@p2,27001,@p3,0,'正常通过',0,@p4)",
                    r[0], today + r[1] + ":00", r[2] + "09:00:00", r[3], r[4]);

            // The virtual reader: issuing a card in frmAccount opens frmGetCardID.
            frmAccount f = Open();
            RightClick(f, 0);
            var t = Ui.Start(Press(f, "mnuDisCard"));
            var g = Ui.WaitForm<frmGetCardID>();
            ListBox lst = Ui.Field<ListBox>(g, "lstCardID");
            Until(() => lst.Items.Count > 0);
            // Cards show as ten-digit decimals: 0xA1B2C3 is 10597059 and 0x0D0E0F is 855567. The
            // A1B2C3 rows at 08:00 and 08:01 give one entry, and its 08:03 row gives another
            // because 0D0E0F came between.
            Assert.Equal("0010597059,0000855567,0010597059", Cards(lst));   // repeats in a row once; owned, older and other door left out
            Assert.Equal("请选择卡号信息！", Ui.Message(Press(g, "btnQuery")));

            // Double-click: a new person with that card; the card's records become theirs.
            var t2 = Ui.Start(() => { lst.SelectedIndex = 0; Ui.Call(g, "lstCardID_DoubleClick", lst, EventArgs.Empty); });
            // The double-click opens frmEmployee with the card filled in.
            var e = Ui.WaitForm<frmEmployee>();
            Assert.Equal("00A1B2C3", Ui.Get(() => Ui.Field<TextBox>(e, "txtCardID").Text));
            Set(e, "txtEmployeeID", "E02"); Set(e, "txtEmployeeName", "李四");
            Assert.Equal("人员信息保存成功！", Ui.Message(Press(e, "btnSave")));
            Ui.Wait(t2);
            // Once 00A1B2C3 belongs to E02, both of its entries leave the list.
            Assert.Equal("0000855567", Cards(lst));

            // Pick: the card comes back to frmAccount in its 8-digit hex form and is issued.
            Ui.Do(() => lst.SelectedIndex = 0);
            // The picked 855567 comes back as 000D0E0F and is issued to E01, the person
            // right-clicked at the start. The account form is enabled again afterwards.
            Ui.Do(Press(g, "btnQuery"));
            Assert.StartsWith("操作成功", Ui.NextMessage());
            Ui.Wait(t);
            Assert.True(Ui.Get(() => f.Enabled));
            Assert.Equal("000D0E0F", Db.Scalar("Select CardID from sEmployee Where EmployeeID = 'E01'"));
        }

        /// <summary>
        /// Each item starts with the card number before a tab, and only that part is compared.
        /// </summary>
        static string Cards(ListBox l) { return Ui.Get(() => string.Join(",", l.Items.Cast<object>().Select(i => i.ToString().Split('\t')[0]))); }

        /// <summary>
        /// Rows are joined with '|' and columns with ',' through Line.
        /// </summary>
        static string Table(string sql) { return string.Join("|", Db.Query(sql).Rows.Cast<System.Data.DataRow>().Select(r => Line(r.ItemArray))); }
    }
}
