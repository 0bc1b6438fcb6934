/*
 * Shows and edits one controller's extended settings kept in the sTerminal table: interlock mode,
 * alarm duration, door-sensor output mode, relay mode, door/lock state split and the
 * super-password flag. The caller sets TerminalNum before showing the form. The Load handler reads
 * that row into the controls and enables or hides controls by terminal number range and by the
 * prefix of NormalFunction.GetVersion(). Saving writes the row back with one UPDATE and, if the
 * user agrees, sends every setting except the super-password flag to the controller through the
 * hidden ucCommTrans1 control. Each reply is logged into an overlay text box.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ADODAL;
using CommTrans;
using gFunction;

namespace IxroTia.Terminal
{
    /// <summary>
    /// Modal dialog for a single controller, keyed by the number held in _TerminalNum.
    /// </summary>
    public class frmTerminalExpand : Form
    {
        #region Windows 窗体设计器生成的代码

        private IContainer components;
        private CheckBox chkLock12;
        private CheckBox chkLock34;
        private CheckBox chkLock123;
        private CheckBox chkLock1234;
        private Label label1;
        /// <summary>
        /// Minutes part of the alarm duration, limited to 0–19 by the designer settings below;
        /// seconds live in mupWarnTimeSec.
        /// </summary>
        private NumericUpDown mupWarnTimeMinu;
        private Label label2;
        private ComboBox cmbDssMode;
        private ComboBox cmbRelayMode;
        private Label lblRelayMode;
        private Label label4;
        private Button btnSave;
        private Button btnAdvance;
        /// <summary>
        /// Controller number used as the sTerminal key and as the address for every transfer; it
        /// stays 0 unless TerminalNum is set before Load runs.
        /// </summary>
        private int _TerminalNum;
        private GroupBox gbLock;
        private GroupBox groupBox2;
        private CheckBox chkDivide;
        private CheckBox chkSuperPwd;
        private ucCommTrans ucCommTrans1;
        /// <summary>
        /// Read-only overlay the size of the form, hidden until a sync starts; clicking it hides it
        /// again.
        /// </summary>
        private TextBox txtReport;
        private Button btnOpenPwdSetting;
        private NumericUpDown mupWarnTimeSec;

        /// <summary>
        /// Releases designer components when the form is disposed by code, then defers to the base
        /// Form.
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
        /// Builds the control tree. The relay-mode pair, txtReport and ucCommTrans1 start hidden
        /// and are shown only by later code.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmTerminalExpand));
            this.chkLock12 = new CheckBox();
            this.chkLock34 = new CheckBox();
            this.chkLock123 = new CheckBox();
            this.chkLock1234 = new CheckBox();
            this.label1 = new Label();
            this.mupWarnTimeMinu = new NumericUpDown();
            this.label2 = new Label();
            this.cmbDssMode = new ComboBox();
            this.cmbRelayMode = new ComboBox();
            this.lblRelayMode = new Label();
            this.label4 = new Label();
            this.btnSave = new Button();
            this.btnAdvance = new Button();
            this.gbLock = new GroupBox();
            this.groupBox2 = new GroupBox();
            this.mupWarnTimeSec = new NumericUpDown();
            this.btnOpenPwdSetting = new Button();
            this.chkSuperPwd = new CheckBox();
            this.chkDivide = new CheckBox();
            this.txtReport = new TextBox();
            this.ucCommTrans1 = new ucCommTrans();
            ((ISupportInitialize) (this.mupWarnTimeMinu)).BeginInit();
            this.gbLock.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((ISupportInitialize) (this.mupWarnTimeSec)).BeginInit();
            this.SuspendLayout();
            // 
            // chkLock12
            // 
            this.chkLock12.AutoSize = true;
            this.chkLock12.Location = new Point(15, 23);
            this.chkLock12.Name = "chkLock12";
            this.chkLock12.Size = new Size(78, 16);
            this.chkLock12.TabIndex = 0;
            this.chkLock12.Text = "1/2门互锁";
            this.chkLock12.TextAlign = ContentAlignment.MiddleCenter;
            this.chkLock12.UseVisualStyleBackColor = true;
            // 
            // chkLock34
            // 
            this.chkLock34.AutoSize = true;
            this.chkLock34.Location = new Point(120, 23);
            this.chkLock34.Name = "chkLock34";
            this.chkLock34.Size = new Size(78, 16);
            this.chkLock34.TabIndex = 1;
            this.chkLock34.Text = "3/4门互锁";
            this.chkLock34.TextAlign = ContentAlignment.MiddleCenter;
            this.chkLock34.UseVisualStyleBackColor = true;
            // 
            // chkLock123
            // 
            this.chkLock123.AutoSize = true;
            this.chkLock123.Location = new Point(15, 45);
            this.chkLock123.Name = "chkLock123";
            this.chkLock123.Size = new Size(90, 16);
            this.chkLock123.TabIndex = 2;
            this.chkLock123.Text = "1/2/3门互锁";
            this.chkLock123.TextAlign = ContentAlignment.MiddleCenter;
            this.chkLock123.UseVisualStyleBackColor = true;
            this.chkLock123.CheckedChanged += new EventHandler(this.chkLock123_CheckedChanged);
            // 
            // chkLock1234
            // 
            this.chkLock1234.AutoSize = true;
            this.chkLock1234.Location = new Point(120, 45);
            this.chkLock1234.Name = "chkLock1234";
            this.chkLock1234.Size = new Size(102, 16);
            this.chkLock1234.TabIndex = 3;
            this.chkLock1234.Text = "1/2/3/4门互锁";
            this.chkLock1234.TextAlign = ContentAlignment.MiddleCenter;
            this.chkLock1234.UseVisualStyleBackColor = true;
            this.chkLock1234.CheckedChanged += new EventHandler(this.chkLock1234_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(19, 26);
            this.label1.Name = "label1";
            this.label1.Size = new Size(209, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "报警持续时间：        分        秒";
            // 
            // mupWarnTimeMinu
            // 
            this.mupWarnTimeMinu.Location = new Point(111, 22);
            this.mupWarnTimeMinu.Maximum = new decimal(new int[] {
                19,
                0,
                0,
                0});
            this.mupWarnTimeMinu.Name = "mupWarnTimeMinu";
            this.mupWarnTimeMinu.Size = new Size(38, 21);
            this.mupWarnTimeMinu.TabIndex = 5;
            this.mupWarnTimeMinu.TextAlign = HorizontalAlignment.Center;
            this.mupWarnTimeMinu.Value = new decimal(new int[] {
                1,
                0,
                0,
                0});
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(19, 48);
            this.label2.Name = "label2";
            this.label2.Size = new Size(89, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "门磁输出模式：";
            // 
            // cmbDssMode
            // 
            this.cmbDssMode.FormattingEnabled = true;
            this.cmbDssMode.Items.AddRange(new object[] {
                "闭合为关门",
                "断开为关门"});
            this.cmbDssMode.Location = new Point(111, 44);
            this.cmbDssMode.Name = "cmbDssMode";
            this.cmbDssMode.Size = new Size(143, 20);
            this.cmbDssMode.TabIndex = 7;
            // 
            // cmbRelayMode
            // 
            this.cmbRelayMode.FormattingEnabled = true;
            this.cmbRelayMode.Items.AddRange(new object[] {
                "灯灭开门",
                "灯亮开门"});
            this.cmbRelayMode.Location = new Point(111, 66);
            this.cmbRelayMode.Name = "cmbRelayMode";
            this.cmbRelayMode.Size = new Size(143, 20);
            this.cmbRelayMode.TabIndex = 9;
            this.cmbRelayMode.Visible = false;
            // 
            // lblRelayMode
            // 
            this.lblRelayMode.AutoSize = true;
            this.lblRelayMode.Location = new Point(31, 70);
            this.lblRelayMode.Name = "lblRelayMode";
            this.lblRelayMode.Size = new Size(77, 12);
            this.lblRelayMode.TabIndex = 8;
            this.lblRelayMode.Text = "继电器模式：";
            this.lblRelayMode.Visible = false;
            // 
            // label4
            // 
            this.label4.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.label4.BorderStyle = BorderStyle.Fixed3D;
            this.label4.Location = new Point(12, 241);
            this.label4.Name = "label4";
            this.label4.Size = new Size(290, 2);
            this.label4.TabIndex = 12;
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(134, 255);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(69, 23);
            this.btnSave.TabIndex = 14;
            this.btnSave.Text = "保存设置";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnAdvance
            // 
            this.btnAdvance.Location = new Point(208, 255);
            this.btnAdvance.Name = "btnAdvance";
            this.btnAdvance.Size = new Size(69, 23);
            this.btnAdvance.TabIndex = 15;
            this.btnAdvance.Text = "高级设置";
            this.btnAdvance.UseVisualStyleBackColor = true;
            this.btnAdvance.Click += new EventHandler(this.btnAdvance_Click);
            // 
            // gbLock
            // 
            this.gbLock.Controls.Add(this.chkLock1234);
            this.gbLock.Controls.Add(this.chkLock12);
            this.gbLock.Controls.Add(this.chkLock34);
            this.gbLock.Controls.Add(this.chkLock123);
            this.gbLock.Location = new Point(23, 13);
            this.gbLock.Name = "gbLock";
            this.gbLock.Size = new Size(270, 66);
            this.gbLock.TabIndex = 16;
            this.gbLock.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.mupWarnTimeSec);
            this.groupBox2.Controls.Add(this.btnOpenPwdSetting);
            this.groupBox2.Controls.Add(this.chkSuperPwd);
            this.groupBox2.Controls.Add(this.chkDivide);
            this.groupBox2.Controls.Add(this.cmbRelayMode);
            this.groupBox2.Controls.Add(this.mupWarnTimeMinu);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.cmbDssMode);
            this.groupBox2.Controls.Add(this.lblRelayMode);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new Point(23, 80);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(270, 147);
            this.groupBox2.TabIndex = 17;
            this.groupBox2.TabStop = false;
            // 
            // mupWarnTimeSec
            // 
            this.mupWarnTimeSec.Increment = new decimal(new int[] {
                5,
                0,
                0,
                0});
            this.mupWarnTimeSec.Location = new Point(169, 22);
            this.mupWarnTimeSec.Maximum = new decimal(new int[] {
                59,
                0,
                0,
                0});
            this.mupWarnTimeSec.Name = "mupWarnTimeSec";
            this.mupWarnTimeSec.Size = new Size(38, 21);
            this.mupWarnTimeSec.TabIndex = 13;
            this.mupWarnTimeSec.TextAlign = HorizontalAlignment.Center;
            // 
            // btnOpenPwdSetting
            // 
            this.btnOpenPwdSetting.Location = new Point(204, 114);
            this.btnOpenPwdSetting.Name = "btnOpenPwdSetting";
            this.btnOpenPwdSetting.Size = new Size(50, 21);
            this.btnOpenPwdSetting.TabIndex = 12;
            this.btnOpenPwdSetting.Text = "设置";
            this.btnOpenPwdSetting.UseVisualStyleBackColor = true;
            this.btnOpenPwdSetting.Click += new EventHandler(this.btnOpenPwdSetting_Click);
            // 
            // chkSuperPwd
            // 
            this.chkSuperPwd.AutoSize = true;
            this.chkSuperPwd.Location = new Point(111, 117);
            this.chkSuperPwd.Name = "chkSuperPwd";
            this.chkSuperPwd.Size = new Size(96, 16);
            this.chkSuperPwd.TabIndex = 11;
            this.chkSuperPwd.Text = "启用超级密码";
            this.chkSuperPwd.UseVisualStyleBackColor = true;
            // 
            // chkDivide
            // 
            this.chkDivide.AutoSize = true;
            this.chkDivide.Location = new Point(111, 95);
            this.chkDivide.Name = "chkDivide";
            this.chkDivide.Size = new Size(96, 16);
            this.chkDivide.TabIndex = 10;
            this.chkDivide.Text = "门锁状态分开";
            this.chkDivide.UseVisualStyleBackColor = true;
            // 
            // txtReport
            // 
            this.txtReport.Location = new Point(12, 13);
            this.txtReport.Multiline = true;
            this.txtReport.Name = "txtReport";
            this.txtReport.ReadOnly = true;
            this.txtReport.Size = new Size(293, 265);
            this.txtReport.TabIndex = 19;
            this.txtReport.Visible = false;
            this.txtReport.Click += new EventHandler(this.txtReport_Click);
            // 
            // ucCommTrans1
            // 
            this.ucCommTrans1.BackColor = Color.Transparent;
            this.ucCommTrans1.BackgroundImage = ((Image) (resources.GetObject("ucCommTrans1.BackgroundImage")));
            this.ucCommTrans1.Location = new Point(23, 187);
            this.ucCommTrans1.Name = "ucCommTrans1";
            this.ucCommTrans1.Size = new Size(33, 29);
            this.ucCommTrans1.TabIndex = 18;
            this.ucCommTrans1.Visible = false;
            // 
            // frmTerminalExpand
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(317, 290);
            this.Controls.Add(this.ucCommTrans1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnAdvance);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.gbLock);
            this.Controls.Add(this.txtReport);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTerminalExpand";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "控制器信息 - 扩展功能";
            this.Load += new EventHandler(this.frmTerminalExpand_Load);
            ((ISupportInitialize) (this.mupWarnTimeMinu)).EndInit();
            this.gbLock.ResumeLayout(false);
            this.gbLock.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((ISupportInitialize) (this.mupWarnTimeSec)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region 变量定义

        /// <summary>
        /// Data-access object shared by Load and Save for the SELECT and UPDATE on sTerminal.
        /// </summary>
        private ADOFactory dal = new ADOFactory();
        /// <summary>
        /// Receives the result of the advanced-settings dialog.
        /// </summary>
        private DialogResult _Ret = DialogResult.Cancel;

        #endregion

        public frmTerminalExpand()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Write-only input; Load and Save both read the backing field, so it must be assigned
        /// before the form is shown.
        /// </summary>
        public int TerminalNum
        {
            set { _TerminalNum = value; }
        }

        /// <summary>
        /// Fills the controls from the stored row, then narrows what the user may change.
        /// </summary>
        private void frmTerminalExpand_Load(object sender, EventArgs e)
        {
            // Puts the transfer control in the mode this form's raw command calls use.
            ucCommTrans1.IsNormalFunction = false;

            Text = Text + "(" + _TerminalNum + ")";

            // Defaults the combos so they have a selection even when no row exists for this
            // number.
            cmbDssMode.SelectedIndex = 0;
            cmbRelayMode.SelectedIndex = 0;

            // Lock boxes are enabled by number range: 15000 disables all four, 25000 leaves only
            // the 1/2 box enabled, and 30000 or more leaves all enabled.
            if (_TerminalNum < 20000)
            {
                chkLock12.Enabled = false;
                chkLock123.Enabled = false;
                chkLock1234.Enabled = false;
                chkLock34.Enabled = false;
            }
            else if (_TerminalNum < 30000)
            {
                chkLock123.Enabled = false;
                chkLock1234.Enabled = false;
                chkLock34.Enabled = false;
            }

            // An empty result leaves every control at its designer or default value.
            DataSet ds = dal.GetDataSet("Select * from sTerminal Where TerminalNum = " + _TerminalNum);
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow dr = ds.Tables[0].Rows[0];

                // Stored code 1 means doors 1/2, 2 means both 1/2 and 3/4, 3 means 1/2/3, and 4
                // means 1/2/3/4. Checking the three- or four-door box fires its CheckedChanged
                // handler, which clears and disables the other boxes.
                int Lock = Convert.ToInt32(dr["InterLock"]);

                if (Lock == 1)
                    chkLock12.Checked = true;

                if (Lock == 2)
                {
                    chkLock12.Checked = true;
                    chkLock34.Checked = true;
                }

                if (Lock == 3)
                    chkLock123.Checked = true;

                if (Lock == 4)
                    chkLock1234.Checked = true;

                // WarnTime is stored in seconds, so 95 becomes 1 minute and 35 seconds. The minute
                // box only accepts 0–19, so the stored value must stay below 1200 seconds or
                // NumericUpDown throws when Value is set.
                mupWarnTimeMinu.Value = Convert.ToInt32(dr["WarnTime"])/60;
                mupWarnTimeSec.Value = Convert.ToInt32(dr["WarnTime"])%60;
                // The combo indexes are stored directly. The column value must be 0 or 1 to match
                // the two items in each combo.
                cmbDssMode.SelectedIndex = Convert.ToInt32(dr["DssMode"]);
                cmbRelayMode.SelectedIndex = Convert.ToInt32(dr["RelayMode"]);
                chkDivide.Checked = Convert.ToBoolean(dr["DoorLockDivide"]);
                chkSuperPwd.Checked = Convert.ToBoolean(dr["SuperPwdEnabled"]);
            }
            ds.Dispose();

            // Callers whose frmLogin.GetOperaRole returns 1 get a read-only view with no Save
            // button.
            if (frmLogin.GetOperaRole() == 1)
            {
                btnSave.Visible = false;
            }

            // The version prefix chooses the layout. Only 7878 enables the lock group and shows
            // the relay mode and password setting. 1111 and 9999 also hide the split and
            // super-password boxes. Any other prefix keeps the split box visible, so it is the
            // only case where the split setting is later sent.
            NormalFunction nf = new NormalFunction();
            if (nf.GetVersion().StartsWith("7878"))
            {
                btnOpenPwdSetting.Visible = true;
                lblRelayMode.Visible = true;
                cmbRelayMode.Visible = true;
                gbLock.Enabled = true;
                chkDivide.Visible = false;
            }
            else
                if (nf.GetVersion().StartsWith("1111") || nf.GetVersion().StartsWith("9999"))
                {
                    btnOpenPwdSetting.Visible = false;
                    gbLock.Enabled = false;
                    chkDivide.Visible = false;
                    chkSuperPwd.Visible = false;
                }
                else
                {
                    btnOpenPwdSetting.Visible = false;
                    gbLock.Enabled = false;
                }
        }

        /// <summary>
        /// Opens the advanced dialog modally for the same controller number.
        /// </summary>
        private void btnAdvance_Click(object sender, EventArgs e)
        {
            frmTerminalAdvance frm = new frmTerminalAdvance();
            frm.TerminalNum = _TerminalNum;
            _Ret = frm.ShowDialog();
        }

        /// <summary>
        /// Saves to the database first; the controller is only contacted after the UPDATE reports
        /// at least one affected row and the user answers Yes.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Derives the interlock code from the boxes in order. 1/2 alone gives 1, and 1/2 plus
            // 3/4 gives 2. The three- and four-door boxes are checked later, so they override to 3
            // or 4.
            int Lock = 0;
            if (chkLock12.Checked)
                Lock = 1;
            if (chkLock34.Checked)
                Lock += 1;

            if (chkLock123.Checked)
                Lock = 3;
            if (chkLock1234.Checked)
                Lock = 4;

            // Keeps the code on the group box so the interlock transfer step can read it back with
            // a cast to int.
            gbLock.Tag = Lock;

            // The duration is saved as total seconds, so 1 minute 35 gives 95; booleans are
            // written as 0 or 1.
            string sql = "Update sTerminal Set InterLock = " + Lock
                         + ",WarnTime = " + (mupWarnTimeMinu.Value*60 + mupWarnTimeSec.Value)
                         + ",";

            sql = sql + "DssMode = " + cmbDssMode.SelectedIndex + ",RelayMode = " + cmbRelayMode.SelectedIndex +
                  ",DoorLockDivide = " + Convert.ToInt32(chkDivide.Checked);

            sql = sql + ",SuperPwdEnabled = " + Convert.ToInt32(chkSuperPwd.Checked) +
                  " Where TerminalNum = " + _TerminalNum;

            if (dal.UpdateRecordset(sql) > 0)
            {
                if (
                    MessageBox.Show("设置保存成功！需要立即同步控制器信息吗？", "保存", MessageBoxButtons.YesNo, MessageBoxIcon.Information) ==
                    DialogResult.Yes)
                {
                    // Everything below runs synchronously on the UI thread, so the wait cursor and
                    // the disabled overlay are what the user sees until the final message box.
                    Cursor.Current = Cursors.WaitCursor;

                    txtReport.Text = "\r\n【要关闭本信息框，请点击本信息框的任意位置！】";
                    txtReport.Visible = true;
                    txtReport.BringToFront();
                    txtReport.Enabled = false;

                    // Defaults used when no row is found; the row's tComID, PortNum and BaudRate
                    // replace them.
                    int PortNum = 20001;
                    string TcpComID = "203.0.113.78";
                    string BaudRate = "9600,n,8,1";

                    bool IsValidIP = false;
                    DataSet ds = dal.GetDataSet("Select * from sTerminal Where TerminalNum = " + _TerminalNum);
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        DataRow dr = ds.Tables[0].Rows[0];

                        TcpComID = dr["tComID"].ToString();
                        // A valid IP in tComID selects network transfer; any other value is parsed
                        // as a serial port number by Convert.ToInt32 in each ComTransDecode call.
                        IsValidIP = Match.IsValidIP(TcpComID);

                        // An empty PortNum column keeps the default port instead of failing
                        // conversion.
                        if (dr["PortNum"].ToString().Length > 0)
                            PortNum = Convert.ToInt32(dr["PortNum"]);

                        BaudRate = dr["BaudRate"].ToString();
                    }
                    ds.Dispose();

                    // Each step reuses Data and reads a reply the same way. Null is logged as a
                    // communication failure. Exactly the two bytes 0x05, 0x33 count as success.
                    // Any other two bytes count as failure, and any other length is logged as a
                    // bad reply.
                    byte[] Data = null;

                    if (IsValidIP)
                    {
                        // Network calls pause 250 ms before sending; serial calls pass 3 as their
                        // final argument instead.
                        Thread.Sleep(250);
                        // The controller gets the alarm time in 5-second units; the Encoder divides
                        // the seconds given here by 5 (67 s sends 13).
                        Data = ucCommTrans1.NetTransDecode(_TerminalNum, TcpComID, 0x23,
                                                           Convert.ToInt32(mupWarnTimeMinu.Value*60 + mupWarnTimeSec.Value), null, PortNum);
                    }
                    else
                    {
                        Data = ucCommTrans1.ComTransDecode(_TerminalNum, Convert.ToInt32(TcpComID),
                                                           BaudRate, 0x23,
                                                           Convert.ToInt32(mupWarnTimeMinu.Value*60 + mupWarnTimeSec.Value), null, 3);
                    }

                    if (Data == null)
                    {
                        // Assigning SelectedText inserts the line at the current caret position
                        // instead of replacing the whole report.
                        txtReport.SelectedText = "设置报警延时：通讯失败！\r\n";
                    }
                    else
                    {
                        if (Data.Length == 2)
                        {
                            if ((Data[0] == 0x05) && (Data[1] == 0x33))
                            {
                                txtReport.SelectedText = "设置报警延时：成功！\r\n";
                            }
                            else
                            {
                                txtReport.SelectedText = "设置报警延时：失败！\r\n";
                            }
                        }
                        else
                        {
                            txtReport.SelectedText = "设置报警延时：返回信息有误！\r\n";
                        }
                    }

                    // The interlock is only sent when at least one lock box is enabled, which
                    // depends on the terminal number range and the checkbox handlers.
                    if (chkLock12.Enabled || chkLock123.Enabled || chkLock1234.Enabled || chkLock34.Enabled)
                    {
                        if (IsValidIP)
                        {
                            Thread.Sleep(250);
                            // Sends the code computed above, not the current checkbox state.
                            Data = ucCommTrans1.NetTransDecode(_TerminalNum, TcpComID, 0x29, (int) gbLock.Tag, null, PortNum);
                        }
                        else
                        {
                            Data = ucCommTrans1.ComTransDecode(_TerminalNum, Convert.ToInt32(TcpComID),
                                                               BaudRate, 0x29, (int) gbLock.Tag, null, 3);
                        }

                        if (Data == null)
                        {
                            txtReport.SelectedText = "设置互锁模式：通讯失败！\r\n";
                        }
                        else
                        {
                            if (Data.Length == 2)
                            {
                                if ((Data[0] == 0x05) && (Data[1] == 0x33))
                                {
                                    txtReport.SelectedText = "设置互锁模式：成功！\r\n";
                                }
                                else
                                {
                                    txtReport.SelectedText = "设置互锁模式：失败！\r\n";
                                }
                            }
                            else
                            {
                                txtReport.SelectedText = "设置互锁模式：返回信息有误！\r\n";
                            }
                        }
                    }

                    // The door-sensor mode is always sent, as the combo index 0 or 1.
                    if (IsValidIP)
                    {
                        Thread.Sleep(250);
                        Data = ucCommTrans1.NetTransDecode(_TerminalNum, TcpComID, 0x71, cmbDssMode.SelectedIndex, null, PortNum);
                    }
                    else
                    {
                        Data = ucCommTrans1.ComTransDecode(_TerminalNum, Convert.ToInt32(TcpComID),
                                                           BaudRate, 0x71, cmbDssMode.SelectedIndex, null, 3);
                    }

                    if (Data == null)
                    {
                        txtReport.SelectedText = "设置门磁输出模式：通讯失败！\r\n";
                    }
                    else
                    {
                        if (Data.Length == 2)
                        {
                            if ((Data[0] == 0x05) && (Data[1] == 0x33))
                            {
                                txtReport.SelectedText = "设置门磁输出模式：成功！\r\n";
                            }
                            else
                            {
                                txtReport.SelectedText = "设置门磁输出模式：失败！\r\n";
                            }
                        }
                        else
                        {
                            txtReport.SelectedText = "设置门磁输出模式：返回信息有误！\r\n";
                        }
                    }

                    // Relay mode is sent even when its combo is hidden; it then carries the index
                    // loaded from the row or the default 0.
                    if (IsValidIP)
                    {
                        Thread.Sleep(250);
                        Data = ucCommTrans1.NetTransDecode(_TerminalNum, TcpComID, 0x73, cmbRelayMode.SelectedIndex, null, PortNum);
                    }
                    else
                    {
                        Data = ucCommTrans1.ComTransDecode(_TerminalNum, Convert.ToInt32(TcpComID),
                                                           BaudRate, 0x73, cmbRelayMode.SelectedIndex, null, 3);
                    }

                    if (Data == null)
                    {
                        txtReport.SelectedText = "设置继电器输出模式：通讯失败！\r\n";
                    }
                    else
                    {
                        if (Data.Length == 2)
                        {
                            if ((Data[0] == 0x05) && (Data[1] == 0x33))
                            {
                                txtReport.SelectedText = "设置继电器输出模式：成功！\r\n";
                            }
                            else
                            {
                                txtReport.SelectedText = "设置继电器输出模式：失败！\r\n";
                            }
                        }
                        else
                        {
                            txtReport.SelectedText = "设置继电器输出模式：返回信息有误！\r\n";
                        }
                    }

                    // The split flag is only sent when its box is visible, which excludes the
                    // 7878, 1111 and 9999 version prefixes.
                    if (chkDivide.Visible)
                    {
                        if (IsValidIP)
                        {
                            Thread.Sleep(250);
                            Data = ucCommTrans1.NetTransDecode(_TerminalNum, TcpComID, 0xF1,
                                                               Convert.ToInt32(chkDivide.Checked), null, PortNum);
                        }
                        else
                        {
                            Data = ucCommTrans1.ComTransDecode(_TerminalNum, Convert.ToInt32(TcpComID),
                                                               BaudRate, 0xF1,
                                                               Convert.ToInt32(chkDivide.Checked), null, 3);
                        }

                        if (Data == null)
                        {
                            txtReport.SelectedText = "设置门/锁状态是否分开：通讯失败！\r\n";
                        }
                        else
                        {
                            if (Data.Length == 2)
                            {
                                if ((Data[0] == 0x05) && (Data[1] == 0x33))
                                {
                                    txtReport.SelectedText = "设置门/锁状态是否分开：成功！\r\n";
                                }
                                else
                                {
                                    txtReport.SelectedText = "设置门/锁状态是否分开：失败！\r\n";
                                }
                            }
                            else
                            {
                                txtReport.SelectedText = "设置门/锁状态是否分开：返回信息有误！\r\n";
                            }
                        }
                    }

                    // Reports completion whatever the individual step results; the per-step
                    // outcome is only in the overlay text.
                    MessageBox.Show("控制器信息同步完成！", "同步控制器信息", MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);

                    Cursor.Current = Cursors.Default;
                }
            }
            else
            {
                MessageBox.Show("设置未保存成功！", "保存", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Runs on every path so the overlay can receive the click that hides it.
            txtReport.Enabled = true;
        }

        private void txtReport_Click(object sender, EventArgs e)
        {
            txtReport.Visible = false;
        }

        /// <summary>
        /// Opens the password dialog for this controller; its result is not read.
        /// </summary>
        private void btnOpenPwdSetting_Click(object sender, EventArgs e)
        {
            frmSuperOpenPwdSetting frm = new frmSuperOpenPwdSetting();
            frm.xTerminalNum = _TerminalNum;
            frm.ShowDialog();
        }

        /// <summary>
        /// Checking 1/2/3 clears and locks the other three boxes, so at most one multi-door mode
        /// can be saved. Unchecking re-enables them all, even ones the number range disabled in
        /// Load.
        /// </summary>
        private void chkLock123_CheckedChanged(object sender, EventArgs e)
        {
            if (chkLock123.Checked)
            {
                chkLock12.Checked = false;
                chkLock12.Enabled = false;
                chkLock34.Checked = false;
                chkLock34.Enabled = false;
                chkLock1234.Checked = false;
                chkLock1234.Enabled = false;
            }
            else
            {
                chkLock12.Enabled = true;
                chkLock34.Enabled = true;
                chkLock1234.Enabled = true;
            }
        }

        /// <summary>
        /// Mirror of the 1/2/3 handler for the four-door mode. Because each handler sets the other
        /// box's Checked to false, checking one clears the other first, and its handler then
        /// re-enables the rest before this branch disables them again.
        /// </summary>
        private void chkLock1234_CheckedChanged(object sender, EventArgs e)
        {
            if (chkLock1234.Checked)
            {
                chkLock12.Checked = false;
                chkLock12.Enabled = false;
                chkLock34.Checked = false;
                chkLock34.Enabled = false;
                chkLock123.Checked = false;
                chkLock123.Enabled = false;
            }
            else
            {
                chkLock12.Enabled = true;
                chkLock34.Enabled = true;
                chkLock123.Enabled = true;
            }
        }
    }
}
