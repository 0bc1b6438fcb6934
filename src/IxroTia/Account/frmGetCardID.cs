/*
 * Lists card numbers recorded today at one terminal and door whose mData rows have Account 0, lets
 * the user pick one, and pulls stored records from a controller into mData. After load, timer2
 * fills the terminal combo once. Choosing a terminal binds the door combo, and choosing a door
 * calls GetData to rebuild the list. Collection sends 0x31 to get a record count, then ParseData
 * fetches each record with 0x32 and turns it into an INSERT string, runs them as one batch and
 * sends 0x1D if every record was saved. btnCancel.Visible acts as the shared "collection running"
 * flag that the record loop polls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace IxroTia.Account
{
    public class frmGetCardID : Form
    {
        /// <summary>
        /// Selected card as 8 uppercase hex digits, or "" after a double-click with nothing
        /// selected; callers read it through CardID once the form closes.
        /// </summary>
        private string _CardID;

        public string CardID
        {
            get { return _CardID; }
        }

        /// <summary>
        /// One data-access object is shared by every query and by the batch insert in ParseData.
        /// </summary>
        ADODAL.ADOFactory dal = new ADODAL.ADOFactory();

        public frmGetCardID()
        {
            InitializeComponent();
        }

        private void frmGetCardID_Load(object sender, EventArgs e)
        {
            ucCommTrans1.IsNormalFunction = false;
        }

        /// <summary>
        /// Fills lstCardID with lines of a 10-digit decimal card number, a tab and sDateTime. Only
        /// rows with Account 0 and rDateTime from today's midnight onward are included, ordered by
        /// sDateTime.
        /// </summary>
        private void GetData(int TerminalNum, int DoorNum)
        {
            lstCardID.Items.Clear();

            string strSQL;
            strSQL = "Select * from mData Where TerminalNum = " + TerminalNum + " and DoorNum = " + DoorNum + " and Account = 0 ";
            strSQL += " and rDateTime >= cdate('" + DateTime.Now.ToString("yyyy-MM-dd 00:00:00") + "') Order by sDateTime";
            // For a network database the same SQL text is kept, but cdate is called as dbo.cdate.
            if (gFunction.Reg.isNet_DataBase())
            {
                strSQL = strSQL.Replace("cdate", "dbo.cdate");
            }

            DataSet ds = dal.GetDataSet(strSQL);
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                try
                {
                    // CardID is stored as hex and shown in decimal: "0001E240" becomes 123456,
                    // then "0000123456". A value that is not hex or overflows Int32 throws, and
                    // the empty catch skips that row.
                    string strCardID = Convert.ToInt32(ds.Tables[0].Rows[i]["CardID"].ToString(), 16).ToString().PadLeft(10, '0');
                    lstCardID.Items.Add(strCardID + "\t" + ds.Tables[0].Rows[i]["sDateTime"]);
                    // Duplicates are removed only when they are adjacent: the new line is dropped
                    // if the previous line starts with the same 10 digits. The same card seen
                    // again after a different card stays listed.
                    if (lstCardID.Items.Count > 1)
                    {
                        if (lstCardID.Items[lstCardID.Items.Count - 2].ToString().StartsWith(strCardID))
                        {
                            lstCardID.Items.RemoveAt(lstCardID.Items.Count - 1);
                        }
                    }
                }
                catch
                {
                }
            }
            ds.Dispose();
        }

        private void cmbTerminalNum_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The door combo is bound to the sDoor rows of the chosen terminal, with DoorNum as
            // the value GetData and ParseData later read.
            DataSet ds = dal.GetDataSet("Select * from sDoor Where TerminalNum = " + cmbTerminalNum.SelectedValue + " Order by DoorNum");
            cmbDoorNum.ValueMember = "DoorNum";
            cmbDoorNum.DisplayMember = "DoorName";
            cmbDoorNum.DataSource = ds.Tables[0];
            ds.Dispose();
        }

        /// <summary>
        /// After the device dialog this form is closed. Only the first sSignCardDevice row is
        /// read. SignType 10 reopens this form; any other value opens frmReadCardID with that type.
        /// </summary>
        private void btnSetDevice_Click(object sender, EventArgs e)
        {
            frmSetDevice frm = new frmSetDevice();
            frm.ShowDialog();
            this.Close();

            DataSet ds = dal.GetDataSet("Select * from sSignCardDevice");
            if (ds.Tables[0].Rows.Count > 0)
            {
                int signType = Convert.ToInt32(ds.Tables[0].Rows[0]["SignType"]);
                if (signType == 10)
                {
                    frmGetCardID frm1 = new frmGetCardID();
                    frm1.ShowDialog();
                }
                else
                {
                    frmReadCardID frm1 = new frmReadCardID();
                    frm1.DeviceType = signType;
                    frm1.ShowDialog();
                }
            }
            ds.Dispose();
        }

        private void lstCardID_DoubleClick(object sender, EventArgs e)
        {
            if (lstCardID.SelectedItem != null)
            {
                // Reverses the list's decimal form back to the stored hex form: "0000123456" gives
                // 123456, then "1e240", padded and uppercased to "0001E240". After frmEmployee
                // closes, the list is reloaded for the current terminal and door.
                this._CardID = Convert.ToString(Convert.ToInt32(lstCardID.SelectedItem.ToString().Split('\t')[0]), 16).PadLeft(8, '0').ToUpper();
                frmEmployee frm = new frmEmployee();
                frm.xCardID = this._CardID;
                frm.ShowDialog();
                GetData(Convert.ToInt32(cmbTerminalNum.SelectedValue), Convert.ToInt32(cmbDoorNum.SelectedValue));
            }
            else
            {
                this._CardID = "";
            }
        }

        private void cmbDoorNum_SelectedIndexChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            GetData(Convert.ToInt32(cmbTerminalNum.SelectedValue), Convert.ToInt32(cmbDoorNum.SelectedValue));
            Cursor.Current = Cursors.Default;
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            // Without a selection a warning is shown and the form stays open; with one, CardID is
            // set in hex form and the form closes so the caller can read it.
            if (lstCardID.SelectedItem != null)
            {
                this._CardID = Convert.ToString(Convert.ToInt32(lstCardID.SelectedItem.ToString().Split('\t')[0]), 16).PadLeft(8, '0').ToUpper();
            }
            else
            {
                MessageBox.Show("请选择卡号信息！", "数据操作", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            this.Close();
        }

        #region 数据采集

        private void btnReceiveData_Click(object sender, EventArgs e)
        {
            // PortNum 1001 and "9600,n,8,1" are defaults that are used only when sTerminal has no
            // row. When a row exists, xSetting is always taken from BaudRate, and PortNum is taken
            // only when that column is non-empty.
            int TerminalNum = Convert.ToInt32(cmbTerminalNum.SelectedValue);
            string tComID = "";
            int PortNum = 1001;
            string xSetting = "9600,n,8,1";
            DataSet ds = dal.GetDataSet("Select * from sTerminal Where TerminalNum = " + TerminalNum);
            if (ds.Tables[0].Rows.Count > 0)
            {
                tComID = ds.Tables[0].Rows[0]["tComID"].ToString();
                if (ds.Tables[0].Rows[0]["PortNum"].ToString().Length > 0)
                {
                    PortNum = Convert.ToInt32(ds.Tables[0].Rows[0]["PortNum"]);
                }
                xSetting = ds.Tables[0].Rows[0]["BaudRate"].ToString();
            }
            ds.Dispose();

            // An empty tComID means no terminal row or no address, so nothing is sent.
            if (tComID.Length == 0)
            {
                MessageBox.Show("编号为“" + TerminalNum + "”的控制器不存在！", "通讯测试", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            DialogResult dr = MessageBox.Show("要开始采集数据喽？", "采集数据", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (dr == DialogResult.Yes)
            {
                // The group box is disabled and btnCancel is shown for the whole transfer;
                // ParseData's loop keeps going only while btnCancel stays visible.
                Cursor.Current = Cursors.WaitCursor;
                gbContent.Enabled = false;
                btnCancel.Visible = true;
                tsInfo.Text = "通讯正在进行中……";
                byte[] RetBuff = null;
                bool IsTcp = false;
                // A tComID that is a valid IP selects TCP on PortNum; otherwise tComID is parsed
                // as an integer port number for serial. In both branches 0x93 is sent first and
                // its reply is overwritten, so only the 0x31 reply is checked and parsed.
                if (gFunction.Match.IsValidIP(tComID))
                {
                    RetBuff = ucCommTrans1.NetTrans(TerminalNum, tComID, 0x93, 0, null, PortNum);
                    System.Threading.Thread.Sleep(150);
                    RetBuff = ucCommTrans1.NetTrans(TerminalNum, tComID, 0x31, 0, null, PortNum);
                    IsTcp = true;
                }
                else
                {
                    // lblCount starts at 5, and timer1 (1000 ms) counts it down once per tick
                    // while the serial calls run.
                    lblCount.Text = "5";
                    timer1.Enabled = true;
                    RetBuff = ucCommTrans1.ComTrans(TerminalNum, Convert.ToInt32(tComID), xSetting, 0x93, 0, null, 5);
                    RetBuff = ucCommTrans1.ComTrans(TerminalNum, Convert.ToInt32(tComID), xSetting, 0x31, 0, null, 5);
                    timer1.Enabled = false;
                }
                if (RetBuff == null)
                {
                    MessageBox.Show("通讯失败！", "通讯测试", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    ParseData(0x31, TerminalNum, IsTcp, RetBuff, tComID, PortNum, xSetting);
                }
                // The UI is restored on both success and failure, so the next collection starts
                // from a clean state.
                tsInfo.Text = "";
                lblCount.Text = "";
                tsCount.Text = "";
                gbContent.Enabled = true;
                btnCancel.Visible = false;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Does the same terminal lookup and transport choice as btnReceiveData_Click, but sends
        /// only 0x31, asks no confirmation and reports nothing when the reply is null.
        /// </summary>
        private void CommTrans(int TerminalNum, int DoorNum)
        {
            Cursor.Current = Cursors.WaitCursor;
            string tComID = "";
            int PortNum = 1001;
            string xSetting = "9600,n,8,1";
            DataSet ds = dal.GetDataSet("Select * from sTerminal Where TerminalNum = " + TerminalNum);
            if (ds.Tables[0].Rows.Count > 0)
            {
                tComID = ds.Tables[0].Rows[0]["tComID"].ToString();
                if (ds.Tables[0].Rows[0]["PortNum"].ToString().Length > 0)
                {
                    PortNum = Convert.ToInt32(ds.Tables[0].Rows[0]["PortNum"]);
                }
                xSetting = ds.Tables[0].Rows[0]["BaudRate"].ToString();
            }
            ds.Dispose();

            if (tComID.Length == 0)
            {
                MessageBox.Show("编号为“" + TerminalNum + "”的控制器不存在！", "通讯测试", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            byte[] RetBuff = null;
            bool IsTcp = false;
            if (gFunction.Match.IsValidIP(tComID))
            {
                RetBuff = ucCommTrans1.NetTrans(TerminalNum, tComID, 0x31, 0, null, PortNum);
                IsTcp = true;
            }
            else
            {
                timer1.Enabled = true;
                RetBuff = ucCommTrans1.ComTrans(TerminalNum, Convert.ToInt32(tComID), xSetting, 0x31, 0, null, 5);
                timer1.Enabled = false;
            }
            if (RetBuff != null)
            {
                ParseData(0x31, TerminalNum, IsTcp, RetBuff, tComID, PortNum, xSetting);
            }
            RetBuff = null;
            lblCount.Text = "";
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// trade.Decoder turns the raw reply into the payload ReciveData and the string strCmd; a
        /// null payload is reported and yields "". For 0x31 the method drives the whole collection
        /// and returns "". For 0x32 it returns one INSERT statement, or "" when the record cannot
        /// be parsed.
        /// </summary>
        private string ParseData(byte xTxcode, int xTerminalNum, bool IsTcp, byte[] RetBuff, string tComID, int PortNum, string xSetting)
        {
            gFunction.Trade trade = new gFunction.Trade();
            byte[] ReciveData = null;
            string strCmd = trade.Decoder(RetBuff, xTerminalNum, ref ReciveData);
            if (ReciveData == null)
            {
                MessageBox.Show("通讯失败！", "读卡", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
            string[] strSQLs = null;
            int tCount, delCount;
            byte[] strRecData;
            byte OperaCodeA;
            byte InDoor;
            int DoorNum;
            int tmp, ss, mi, hh, dd, mm, yy;
            string sDateTime, sCardID;
            int Account;
            string OperaCode, strSQL;

            switch (xTxcode)
            {
                case 0x31:      //读取记录数
                    // The record count is big-endian in the first two payload bytes: 0x01, 0x2C
                    // gives 300.
                    tCount = (ReciveData[0] << 8) + ReciveData[1];
                    strSQLs = new string[tCount];
                    // Records are requested by 1-based index, and record n goes into slot n-1. A
                    // failed read leaves that slot null. With 300 records, the first pass shows
                    // "299/1" as remaining/done.
                    for (delCount = 1; delCount <= tCount; delCount++)
                    {
                        if (!btnCancel.Visible) break;
                        tsCount.Text = (tCount - delCount) + "/" + delCount;
                        strRecData = null;
                        if (IsTcp)
                        {
                            strRecData = ucCommTrans1.NetTrans(xTerminalNum, tComID, 0x32, delCount, null, PortNum);
                        }
                        else
                        {
                            strRecData = ucCommTrans1.ComTrans(xTerminalNum, Convert.ToInt32(tComID), xSetting, 0x32, delCount, null, 5);
                        }
                        if (strRecData != null)
                        {
                            strSQLs[delCount - 1] = ParseData(0x32, xTerminalNum, IsTcp, strRecData, tComID, PortNum, xSetting);
                        }
                    }
                    if (tCount > 0)
                    {
                        // A loop that ran to the end leaves btnCancel visible and saves without
                        // asking. After a cancel, the user is asked and the data is saved unless
                        // the answer is No. delCount is reused to hold the number of statements
                        // ExecSQL reports, and 0x1D is sent only when that equals tCount.
                        if (btnCancel.Visible || MessageBox.Show("停止采集数据，已采集的数据需要保存吗？", "采集数据", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
                        {
                            delCount = dal.ExecSQL(strSQLs);
                            MessageBox.Show(delCount + "条数据被保存！", "采集数据", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            if (tCount == delCount)
                            {
                                if (IsTcp)
                                {
                                    ucCommTrans1.NetTrans(xTerminalNum, tComID, 0x1D, 0, null, PortNum);
                                }
                                else
                                {
                                    ucCommTrans1.ComTrans(xTerminalNum, Convert.ToInt32(tComID), xSetting, 0x1D, 0, null, 5);
                                }
                            }

                            // The list is reloaded so newly stored unassigned cards appear, since
                            // the inserts stamp rDateTime with the current time.
                            GetData(xTerminalNum, Convert.ToInt32(cmbDoorNum.SelectedValue));
                        }
                    }
                    else
                    {
                        MessageBox.Show("无记录可采集！", "采集数据", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    return "";
                case 0x32:      //读取一条进出记录
                    try
                    {
                        // Byte 9 packs InDoor in its low 6 bits and OperaCodeA in its top 2. For
                        // 0xC5, InDoor is 5 and OperaCodeA is 3. DoorNum is then 1 for terminals
                        // below 20000, 2 (3/2+1) for terminals from 20000 to 39999, and 4 (3+1)
                        // from 40000 up.
                        InDoor = (byte)(ReciveData[9] & 0x3F);
                        OperaCodeA = (byte)((ReciveData[9] >> 6) & 0x03);
                        DoorNum = ((xTerminalNum < 20000 ? 0 : xTerminalNum < 40000 ? (OperaCodeA / 2) : OperaCodeA) + 1);
                        tmp = 0;
                        // Bytes 5 to 8 form a big-endian 32-bit time stamp. If the top bit is set,
                        // tmp goes negative, but each shift is masked, so the 6-bit year is still
                        // extracted correctly.
                        for (int i = 5; i <= 8; i++)
                        {
                            tmp = (tmp << 8) + ReciveData[i];
                        }
                        // Bit layout from low to high: seconds 6 bits, minutes 6, hour 5, day 5,
                        // month 4, year 6. For example, 2024-03-15 10:30:45 is 24<<26 | 3<<22 |
                        // 15<<17 | 10<<12 | 30<<6 | 45.
                        ss = tmp & 0x3F;
                        mi = (tmp >> 6) & 0x3F;
                        hh = ((tmp >> 12) & 0x1F);
                        dd = ((tmp >> 17) & 0x1F);
                        mm = ((tmp >> 22) & 0x0F);
                        yy = ((tmp >> 26) & 0x3F);
                        // yy is only the year within the century (20yy). An impossible value such
                        // as month 0 throws, and the record is returned as "".
                        DateTime dt = new DateTime(2000 + yy, mm, dd, hh, mi, ss);
                        sDateTime = dt.ToString("yyyy-MM-dd HH:mm:ss");
                        // The card number comes from characters 4 to 9 of the decoded strCmd, not
                        // from the payload bytes, and is left-padded to the 8-digit hex form used
                        // by sEmployee and mData.
                        sCardID = strCmd.Substring(4, 6).PadLeft(8, '0');
                        Account = 0;
                        // Account stays 0 when no employee has this card, which is exactly the set
                        // of rows GetData lists.
                        DataSet ds = dal.GetDataSet("Select * from sEmployee Where CardID = '" + sCardID.Replace("'", "''") + "'");
                        if (ds.Tables[0].Rows.Count > 0)
                        {
                            Account = Convert.ToInt32(ds.Tables[0].Rows[0]["Account"]);
                        }
                        ds.Dispose();

                        OperaCode = trade.ParseOperaCode(InDoor);
                        // rDateTime is stamped with the current time, while sDateTime is the
                        // controller's event time; GetData filters on rDateTime and sorts on
                        // sDateTime.
                        strSQL = "Insert into mData(CardID,sDateTime,rDateTime,TerminalNum,DoorNum,ReaderNum,OperaResult,OperaCode,Account) Values(";
                        strSQL += "'" + sCardID.Replace("'", "''") + "','" + sDateTime + "','" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'," + xTerminalNum;
                        strSQL += "," + DoorNum + "," + OperaCodeA + ",'" + OperaCode + "'," + InDoor + "," + Account + ")";
                        return strSQL;
                    }
                    catch (Exception)
                    {
                        // Any failure while building the record, such as a short payload, an
                        // impossible date or a failed lookup, yields "" for that slot.
                        return "";
                    }
            }
            // Transaction codes other than 0x31 and 0x32 are not handled and give "".
            return "";
        }
        #endregion

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Counts down to 0 and then stays there; lblCount is expected to hold an integer
            // whenever timer1 is enabled.
            if (int.Parse(lblCount.Text) > 0)
            {
                lblCount.Text = Convert.ToString(Convert.ToInt32(lblCount.Text) - 1);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Hiding btnCancel is the stop signal: ParseData checks it before each record request
            // and then asks whether to save what was collected.
            timer1.Enabled = false;
            btnCancel.Visible = false;
            gbContent.Enabled = true;
            tsCount.Text = "0";
        }

        private void timer2_Tick(object sender, EventArgs e)
        {
            // timer2 starts enabled from InitializeComponent and switches itself off, so the
            // terminal list is loaded once, shortly after the form is created.
            timer2.Enabled = false;
            Cursor.Current = Cursors.WaitCursor;
            DataSet ds = dal.GetDataSet("Select * from sTerminal Order by TerminalNum");
            cmbTerminalNum.ValueMember = "TerminalNum";
            cmbTerminalNum.DisplayMember = "TerminalName";
            cmbTerminalNum.DataSource = ds.Tables[0];
            ds.Dispose();

            Cursor.Current = Cursors.Default;
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbTerminalNum;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbDoorNum;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ListBox lstCardID;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnSetDevice;
        private System.Windows.Forms.Button btnQuery;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnReceiveData;
        private CommTrans.ucCommTrans ucCommTrans1;
        private System.Windows.Forms.Label lblCount;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tsInfo;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolStripStatusLabel tsCount;
        private System.Windows.Forms.GroupBox gbContent;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Timer timer2;

        /// <summary>
        /// components owns timer1 and timer2, so disposing it stops and frees both timers.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout. btnReceiveData and btnSetDevice share the same location, so
        /// they overlap. gbContent holds the controls that are disabled during collection, while
        /// btnCancel sits outside it so it stays clickable.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGetCardID));
            this.label1 = new System.Windows.Forms.Label();
            this.cmbTerminalNum = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbDoorNum = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lstCardID = new System.Windows.Forms.ListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnReceiveData = new System.Windows.Forms.Button();
            this.btnSetDevice = new System.Windows.Forms.Button();
            this.btnQuery = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.ucCommTrans1 = new CommTrans.ucCommTrans();
            this.lblCount = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.gbContent = new System.Windows.Forms.GroupBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.groupBox1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.gbContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "控制器：";
            // 
            // cmbTerminalNum
            // 
            this.cmbTerminalNum.FormattingEnabled = true;
            this.cmbTerminalNum.Location = new System.Drawing.Point(73, 19);
            this.cmbTerminalNum.Name = "cmbTerminalNum";
            this.cmbTerminalNum.Size = new System.Drawing.Size(121, 20);
            this.cmbTerminalNum.TabIndex = 1;
            this.cmbTerminalNum.SelectedIndexChanged += new System.EventHandler(this.cmbTerminalNum_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(14, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "门名称：";
            // 
            // cmbDoorNum
            // 
            this.cmbDoorNum.FormattingEnabled = true;
            this.cmbDoorNum.Location = new System.Drawing.Point(73, 45);
            this.cmbDoorNum.Name = "cmbDoorNum";
            this.cmbDoorNum.Size = new System.Drawing.Size(121, 20);
            this.cmbDoorNum.TabIndex = 3;
            this.cmbDoorNum.SelectedIndexChanged += new System.EventHandler(this.cmbDoorNum_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 113);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "无主卡列表";
            // 
            // lstCardID
            // 
            this.lstCardID.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lstCardID.FormattingEnabled = true;
            this.lstCardID.ItemHeight = 12;
            this.lstCardID.Location = new System.Drawing.Point(16, 129);
            this.lstCardID.Name = "lstCardID";
            this.lstCardID.Size = new System.Drawing.Size(310, 232);
            this.lstCardID.TabIndex = 6;
            this.lstCardID.DoubleClick += new System.EventHandler(this.lstCardID_DoubleClick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnReceiveData);
            this.groupBox1.Controls.Add(this.btnSetDevice);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cmbTerminalNum);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cmbDoorNum);
            this.groupBox1.Location = new System.Drawing.Point(16, 16);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(310, 79);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            // 
            // btnReceiveData
            // 
            this.btnReceiveData.ForeColor = System.Drawing.Color.Red;
            this.btnReceiveData.Location = new System.Drawing.Point(200, 18);
            this.btnReceiveData.Name = "btnReceiveData";
            this.btnReceiveData.Size = new System.Drawing.Size(95, 23);
            this.btnReceiveData.TabIndex = 7;
            this.btnReceiveData.Text = "数据采集";
            this.btnReceiveData.UseVisualStyleBackColor = true;
            this.btnReceiveData.Click += new System.EventHandler(this.btnReceiveData_Click);
            // 
            // btnSetDevice
            // 
            this.btnSetDevice.Location = new System.Drawing.Point(200, 18);
            this.btnSetDevice.Name = "btnSetDevice";
            this.btnSetDevice.Size = new System.Drawing.Size(95, 23);
            this.btnSetDevice.TabIndex = 5;
            this.btnSetDevice.Text = "设定发卡设备";
            this.btnSetDevice.UseVisualStyleBackColor = true;
            this.btnSetDevice.Click += new System.EventHandler(this.btnSetDevice_Click);
            // 
            // btnQuery
            // 
            this.btnQuery.Location = new System.Drawing.Point(131, 338);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(79, 23);
            this.btnQuery.TabIndex = 6;
            this.btnQuery.Text = "确定选择";
            this.btnQuery.UseVisualStyleBackColor = true;
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.Red;
            this.label4.Location = new System.Drawing.Point(79, 113);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(101, 12);
            this.label4.TabIndex = 8;
            this.label4.Text = "（双击可选择）：";
            // 
            // ucCommTrans1
            // 
            this.ucCommTrans1.BackColor = System.Drawing.Color.Transparent;
            this.ucCommTrans1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ucCommTrans1.BackgroundImage")));
            this.ucCommTrans1.Location = new System.Drawing.Point(143, 211);
            this.ucCommTrans1.Name = "ucCommTrans1";
            this.ucCommTrans1.Size = new System.Drawing.Size(33, 29);
            this.ucCommTrans1.TabIndex = 22;
            this.ucCommTrans1.Visible = false;
            // 
            // lblCount
            // 
            this.lblCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCount.AutoSize = true;
            this.lblCount.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCount.ForeColor = System.Drawing.Color.Red;
            this.lblCount.Location = new System.Drawing.Point(341, 383);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(0, 12);
            this.lblCount.TabIndex = 21;
            this.lblCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsInfo,
            this.tsCount});
            this.statusStrip1.Location = new System.Drawing.Point(0, 377);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(369, 22);
            this.statusStrip1.TabIndex = 20;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tsInfo
            // 
            this.tsInfo.Name = "tsInfo";
            this.tsInfo.Size = new System.Drawing.Size(0, 17);
            // 
            // tsCount
            // 
            this.tsCount.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.tsCount.ForeColor = System.Drawing.Color.Red;
            this.tsCount.Name = "tsCount";
            this.tsCount.Size = new System.Drawing.Size(0, 17);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // gbContent
            // 
            this.gbContent.Controls.Add(this.lstCardID);
            this.gbContent.Controls.Add(this.btnQuery);
            this.gbContent.Controls.Add(this.label3);
            this.gbContent.Controls.Add(this.groupBox1);
            this.gbContent.Controls.Add(this.label4);
            this.gbContent.Location = new System.Drawing.Point(12, 5);
            this.gbContent.Name = "gbContent";
            this.gbContent.Size = new System.Drawing.Size(342, 369);
            this.gbContent.TabIndex = 23;
            this.gbContent.TabStop = false;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(228, 65);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(95, 23);
            this.btnCancel.TabIndex = 24;
            this.btnCancel.Text = "取消采集";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Visible = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // timer2
            // 
            this.timer2.Enabled = true;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // frmGetCardID
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(369, 399);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.gbContent);
            this.Controls.Add(this.ucCommTrans1);
            this.Controls.Add(this.lblCount);
            this.Controls.Add(this.statusStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGetCardID";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "批量发卡 -- 获取卡号";
            this.Load += new System.EventHandler(this.frmGetCardID_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.gbContent.ResumeLayout(false);
            this.gbContent.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
