/*
 * Edits one controller row in sTerminal and, when the row is new, also creates its door and reader
 * rows. On load, the fields are filled from the database if a TerminalNode was set; otherwise the
 * form is in new-controller mode and the test and expand buttons are disabled. Save checks the
 * number, name, ports and IP, then runs an update keyed on _TerminalNum or a batch of inserts, and
 * afterwards sets _TerminalNum and Ret so the caller and the expand dialog work on the saved
 * number. The test button sends command 0x30 over the network, and ParseData turns the reply into
 * a date, time and weekday. Callers set TerminalNum and TerminalNode before showing the form and
 * read Ret after it closes.
 */
using System;
using System.Windows.Forms;
using System.Data;
using gFunction;
using ADODAL;

namespace IxroTia.Terminal
{
    public partial class frmTerminal : Form
    {
        /// <summary>
        /// Number of the record being edited; zero makes save insert a new controller instead of
        /// updating. It is the WHERE key for load and update, and the number handed to the expand
        /// dialog.
        /// </summary>
        private int _TerminalNum;
        /// <summary>
        /// Only checked for null in Load: non-null means edit mode, so TerminalNum must also be
        /// set.
        /// </summary>
        private TreeNode _TerminalNode;
        /// <summary>
        /// Single data-access object used for every query and batch on this form.
        /// </summary>
        ADOFactory dal = new ADOFactory();
        /// <summary>
        /// Starts as Cancel and becomes OK after a successful save, or takes whatever the expand
        /// dialog returns.
        /// </summary>
        private DialogResult _Ret = DialogResult.Cancel;

        public frmTerminal()
        {
            InitializeComponent();
        }

        public int TerminalNum
        {
            get
            {
                return _TerminalNum;
            }
            set
            {
                _TerminalNum = value;
            }
        }

        public DialogResult Ret
        {
            get
            {
                return _Ret;
            }
            set
            {
                _Ret = value;
            }
        }

        public TreeNode TerminalNode
        {
            get
            {
                return _TerminalNode;
            }
            set
            {
                _TerminalNode = value;
            }
        }

        private void frmTerminal_Load(object sender, EventArgs e)
        {
            // Set on load, before the test button can call NetTrans on this control.
            ucCommTrans1.IsNormalFunction = false;

            EnumSerialPort.ListSerialPorts();

            if (_TerminalNode != null)
            {
                DataTable tb;
                // If no row matches, the fields stay blank, but the test and expand buttons stay
                // enabled because this is still edit mode.
                tb = dal.GetDataSet("Select * from sTerminal Where TerminalNum = " + _TerminalNum).Tables[0];
                if (tb.Rows.Count > 0)
                {
                    txtTerminalNum.Text = _TerminalNum.ToString();
                    txtTerminalName.Text = tb.Rows[0]["TerminalName"].ToString();
                    // The tComID column holds the IP text that is shown and saved through txtIP.
                    txtIP.Text = tb.Rows[0]["tComID"].ToString();
                    txtPortNum.Text = tb.Rows[0]["PortNum"].ToString();
                    txtListenPortNum.Text = tb.Rows[0]["ListenPortNum"].ToString();
                }
                tb.Dispose();
            }
            else
            {
                // Nothing is stored yet, so test and expand stay off until a save followed by "No"
                // turns them on.
                btnExpand.Enabled = false;
                btnTestTerminal.Enabled = false;
            }
            // Role 1 hides the save button and leaves only viewing, testing and expanding.
            if (frmLogin.GetOperaRole() == 1)
            {
                btnSave.Visible = false;
            }

        }

        private bool IsValidIP(string IP)
        {
            // The alternatives cover 0-99 (a leading zero such as "07" is accepted), 100-199,
            // 200-249 and 250-255.
            string Num = @"(\d{1,2}|1\d\d|2[0-4]\d|25[0-5])";   //子网数字范围(0-255)
            // The pattern is anchored at both ends, so a part like "256" matches no alternative
            // and the whole address fails; four parts in range pass.
            string regex = "^" + Num + @"\." + Num + @"\." + Num + @"\." + Num + "$";
            if (System.Text.RegularExpressions.Regex.IsMatch(IP, regex))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            // The picker dialog receives this form through Tag.
            frmNetDeviceList7878 f = new frmNetDeviceList7878();
            f.Tag = this;
            f.ShowDialog();
            // CurrDevice is read as comma-separated fields: number, IP, controller port and server
            // port. An empty string means nothing was chosen and the fields are left unchanged.
            if (f.CurrDevice != "")
            {
                txtTerminalNum.Text = f.CurrDevice.Split(',')[0];
                string str = f.CurrDevice.Split(',')[1];
                txtPortNum.Text = f.CurrDevice.Split(',')[2];
                txtListenPortNum.Text = f.CurrDevice.Split(',')[3];
                txtIP.Text = str;
            }
        }

        private void btnTestTerminal_Click(object sender, EventArgs e)
        {
            // Requires exactly five characters, all accepted by Match.IsUnsign.
            if (txtTerminalNum.Text.Trim().Length != 5 || !Match.IsUnsign(txtTerminalNum.Text.Trim()))
            {
                MessageBox.Show("请输入正确的控制器编号！", "门禁管理软件", MessageBoxButtons.OK, MessageBoxIcon.Error);
                txtTerminalNum.Focus();
                txtTerminalNum.SelectAll();
                return;
            }
            DialogResult frmDlgRet = MessageBox.Show("要开始测试硬件喽？", "门禁管理软件", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (frmDlgRet == DialogResult.Yes)
            {
                // The IP is checked only after the user confirms the test.
                string IP = txtIP.Text;
                if (!IsValidIP(IP))
                {
                    MessageBox.Show("请输入正确的IP地址！", "门禁管理软件", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                Cursor.Current = Cursors.WaitCursor;
                // Disabling the group box blocks a second click while NetTrans runs; the finally
                // block always restores it and clears the status text.
                gbContent.Enabled = false;
                tsInfo.Text = "通讯正在进行中……";

                try
                {
                    byte[] outData = null;
                    bool IsTcp = false;
                    int tNum = Convert.ToInt32(txtTerminalNum.Text.Trim());
                    // The default 1001 is used when the controller has no saved row or its PortNum
                    // is empty. The port typed on the form is not used for the test.
                    int PortNum = 1001;
                    DataSet ds = dal.GetDataSet("Select * from sTerminal Where TerminalNum = " + tNum);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        if (ds.Tables[0].Rows[0]["PortNum"].ToString().Length > 0)
                        {
                            PortNum = Convert.ToInt32(ds.Tables[0].Rows[0]["PortNum"]);
                        }
                    }
                    ds.Dispose();
                    // Sends command 0x30 with no payload; a null result is reported as a failed
                    // test.
                    outData = ucCommTrans1.NetTrans(tNum, IP, 0x30, 0x00, null, PortNum);
                    IsTcp = true;

                    if (outData == null)
                    {
                        MessageBox.Show("通讯失败！", "通讯测试", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        ParseData(0x30, tNum, IsTcp, outData);
                    }
                }
                finally
                {
                    tsInfo.Text = "";
                    lblCount.Text = "";
                    gbContent.Enabled = true;
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        private void ParseData(byte xTxcode, int xTerminalNum, bool IsTcp, byte[] DataBuff)
        {
            Trade c_trade = new Trade();
            byte[] outData = null;
            // Decoder turns the raw reply into a digit string, d1, that the switch below slices by
            // position.
            string d1 = c_trade.Decoder(DataBuff, xTerminalNum, ref outData);

            if (DataBuff == null)
            {
                MessageBox.Show("通讯失败！", "通讯测试", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            switch (xTxcode)
            {
                case 0x30:
                    {
                        string[] str = { "星期一", "星期二", "星期三", "星期四", "星期五", "星期六", "星期日" };
                        // Adding "20" makes d2 the layout yyyyMMdd, then a two-digit weekday, then
                        // hhmmss: 16 characters in all.
                        string d2 = "20" + d1;
                        string d3 = d2.Substring(0, 8).Insert(4, "-").Insert(7, "-");
                        // Weekday "01" maps to index 0 (the first entry), and "07" maps to index 6
                        // (the last entry). Other values fall outside the array.
                        string d4 = str[(Convert.ToInt32(d2.Substring(8, 2)) - 1)];
                        // Example: characters 10-15 "143059" become "14:30:59".
                        string d5 = d2.Substring(10, 6).Insert(2, ":").Insert(5, ":");
                        MessageBox.Show("通讯成功！" + "\r\n\r\n" + "当前控制器时间：" + d3 + " " + d5 + " " + d4, "通讯测试", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    break;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                //验证
                if (txtTerminalNum.Text.Trim().Length != 5 || !Match.IsUnsign(txtTerminalNum.Text.Trim()))
                {
                    MessageBox.Show("请输入正确的控制器编号！", "门禁管理软件", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtTerminalNum.Focus();
                    txtTerminalNum.SelectAll();
                    return;
                }

                if (txtTerminalName.Text.Trim().Length > 0)
                {
                    // Splitting on the ASCII comma gives more than one part only if the name
                    // contains one; a full-width comma passes.
                    if (txtTerminalName.Text.Trim().Split(',').Length > 1)
                    {
                        MessageBox.Show("控制器名称不允许含有英文模式的“,”字样！", "重命名", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        txtTerminalName.Focus();
                        txtTerminalName.SelectAll();
                        return;
                    }
                }

                // Checked after the five-digit rule, so valid numbers look like "2" followed by
                // four digits.
                if (!txtTerminalNum.Text.Trim().StartsWith("2"))
                {
                    MessageBox.Show("输入的控制器编号必须以“2”开头！", "门禁管理软件", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtTerminalNum.Focus();
                    txtTerminalNum.SelectAll();
                    return;
                }

                if (txtPortNum.Text.Trim().Length == 0)
                {
                    MessageBox.Show("请输入端口号！", "门禁管理软件", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtPortNum.Focus();
                    return;
                }

                if (txtListenPortNum.Text.Trim().Length == 0)
                {
                    MessageBox.Show("请输入服务器端口号！", "门禁管理软件", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtListenPortNum.Focus();
                    return;
                }

                // The box accepts only digits and at most 5 of them, so the conversion fits an
                // int. The allowed range is 15000 to 30000 inclusive.
                int PortNum = Convert.ToInt32(txtPortNum.Text.Trim());
                if (PortNum < 15000 || PortNum > 30000)
                {
                    MessageBox.Show("请输入[ 15000 ~ 30000 ]之间的端口号！", "出错喽", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtPortNum.Focus();
                    txtPortNum.SelectAll();
                    return;
                }

                int ListenPortNum = Convert.ToInt32(txtListenPortNum.Text.Trim());
                if (ListenPortNum < 15000 || ListenPortNum > 30000)
                {
                    MessageBox.Show("请输入[ 15000 ~ 30000 ]之间的端口号！", "出错喽", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    txtListenPortNum.Focus();
                    txtListenPortNum.SelectAll();
                    return;
                }

                //保存参数
                string TerminalNum = txtTerminalNum.Text.Trim();
                string TerminalName = txtTerminalName.Text.Trim();
                if (TerminalName.Length == 0)
                {
                    // An empty name is saved as the controller number.
                    TerminalName = TerminalNum;
                }
                string IP = txtIP.Text;
                if (!IsValidIP(IP))
                {
                    MessageBox.Show("请输入正确的IP地址！", "门禁管理软件", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Doubling each single quote keeps the name and IP inside the quoted SQL literals.
                string SafeName = TerminalName.Replace("'", "''");
                string SafeIP = IP.Replace("'", "''");

                string[] sbTxt = null;
                // Update path: the WHERE clause uses the previously stored number, so a changed
                // TerminalNum renumbers the existing row.
                if (_TerminalNum != 0)
                {
                    sbTxt = new string[1] { "Update sTerminal Set "
                                    + "TerminalName = '" + SafeName + "',"
                                    + "tComID = '" + SafeIP + "',"
                                    + "TerminalNum = " + TerminalNum + ","
                                    + "PortNum = " + PortNum + ","
                                    + "ListenPortNum = " + ListenPortNum + " Where TerminalNum = " + _TerminalNum };
                }
                else
                {
                    // Slot 0 holds the terminal insert; each door uses three following slots, one
                    // door row and two reader rows.
                    sbTxt = new string[15];
                    sbTxt[0] = "Insert into sTerminal(TerminalNum,TerminalName,tComID,PortNum,ListenPortNum,InterLock) Values("
                                    + TerminalNum + ",'" + SafeName + "','" + SafeIP + "'," + PortNum + "," + ListenPortNum + ",1)";
                    // The first digit of the number sets how many doors are inserted. For "2xxxx"
                    // the loop runs with i=0 and i=1, filling slots 1-3 and 4-6.
                    for (int i = 0; i < Convert.ToInt32(TerminalNum.Substring(0, 1)); i++)
                    {
                        // Door 1 gets the first name and every later door gets the second.
                        sbTxt[i * 3 + 1] = "Insert into sDoor(TerminalNum,DoorNum,DoorName) Values("
                                        + TerminalNum + "," + (i + 1) + ",'" + (i == 0 ? "外门" : "内门") + "')";
                        // Reader A of door i+1 is named "R1-A", "R2-A" and so on.
                        sbTxt[i * 3 + 2] = "Insert into sReader(TerminalNum,ReaderNum,ReaderName) Values("
                                        + TerminalNum + ",'R" + (i + 1) + "-A','" + (i == 0 ? "外门" : "内门") + "进门')";
                        // For numbers not starting with "4", each door also gets a B reader.
                        if (!TerminalNum.StartsWith("4"))
                        {
                            sbTxt[i * 3 + 3] = "Insert into sReader(TerminalNum,ReaderNum,ReaderName) Values("
                                        + TerminalNum + ",'R" + (i + 1) + "-B','" + (i == 0 ? "外门" : "内门") + "出门')";
                            NormalFunction c_nf = new NormalFunction();
                            string ControllerVer = c_nf.GetVersion();
                            // When the first dash-separated part of the reported version is
                            // "0801", the B reader row is written again under a different name,
                            // replacing the slot's statement.
                            if (ControllerVer.Split('-')[0] == "0801")
                            {
                                sbTxt[i * 3 + 3] = "Insert into sReader(TerminalNum,ReaderNum,ReaderName) Values("
                                        + TerminalNum + ",'R" + (i + 1) + "-B','确认读头')";
                            }
                        }
                    }
                }
                // A result greater than zero counts as a successful save.
                if (dal.ExecSQL(sbTxt) > 0)
                {
                    // "No" keeps editing: _TerminalNum takes the saved number, so the next save
                    // updates this row and the expand dialog targets it. "Yes" clears the form and
                    // resets _TerminalNum to 0 for another insert.
                    if (MessageBox.Show("控制器信息保存成功！\r\n\r\n" + "需要新增控制器，请点击“是”，继续设置请点击“否”！", "门禁管理软件", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        btnExpand.Enabled = true;
                        btnTestTerminal.Enabled = true;
                        _TerminalNum = Convert.ToInt32(TerminalNum);
                        _Ret = DialogResult.OK;
                    }
                    else
                    {
                        btnExpand.Enabled = false;
                        btnTestTerminal.Enabled = false;
                        _TerminalNum = 0;
                        txtTerminalNum.Text = "";
                        txtTerminalName.Text = "";
                        txtIP.Text = "";
                        txtPortNum.Text = "";
                        txtListenPortNum.Text = "";
                        _Ret = DialogResult.OK;
                    }
                }
                else
                {
                    MessageBox.Show("控制器信息未保存成功！", "门禁管理软件", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    btnExpand.Enabled = false;
                }
            }
            catch (Exception err)
            {
                // After any exception, deletes reader and door rows whose TerminalNum has no
                // sTerminal row, which removes rows left from a batch that did not complete.
                MessageBox.Show("出错了！请检查设备是否已存在" + " 并 尝试重新保存！" + "\r\n\r\n具体原因：" + err.Message, "门禁管理软件", MessageBoxButtons.OK, MessageBoxIcon.Error);
                string[] sqlexe = new string[2];
                sqlexe[0] = "Delete from sReader Where TerminalNum Not in(Select TerminalNum from sTerminal)";
                sqlexe[1] = "Delete from sDoor Where TerminalNum Not in(Select TerminalNum from sTerminal)";
                dal.ExecSQL(sqlexe);
                btnExpand.Enabled = false;
            }
        }

        private void btnExpand_Click(object sender, EventArgs e)
        {
            // The expand dialog works on the saved number, and its result overwrites Ret.
            frmTerminalExpand f = new frmTerminalExpand();
            f.TerminalNum = _TerminalNum;
            _Ret = f.ShowDialog();
        }

        private void txtTerminalNum_Leave(object sender, EventArgs e)
        {
            // Only disables the test button; nothing here turns it back on.
            if (txtTerminalNum.Text.Trim().Length != 5 || !Match.IsUnsign(txtTerminalNum.Text.Trim()))
            {
                btnTestTerminal.Enabled = false;
            }
        }

        private void txtTerminalNum_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets through digits and backspace (character 8) and swallows every other key.
            if ((e.KeyChar < '0' || e.KeyChar > '9'))
            {
                if (e.KeyChar != 8)
                {
                    e.Handled = true;
                }
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Counts lblCount down by one on each 1000 ms tick. This needs lblCount to hold an
            // integer string.
            lblCount.Text = Convert.ToString(Convert.ToInt32(lblCount.Text) - 1);
        }

        /// <summary>
        /// Shared by the number and both port boxes: it lets through digits and backspace
        /// (character 8) and swallows every other key.
        /// </summary>
        private void txtKeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' || e.KeyChar > '9'))
            {
                if (e.KeyChar != 8)
                {
                    e.Handled = true;
                }
            }
        }

    }
}
