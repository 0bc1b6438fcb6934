/*
 * Main window of an access-control manager. It lists the configured controllers, their doors and
 * their readers in a tree built from the database. It adjusts menus by operator role, licence
 * flags and product version. It shows swipe records received live over UDP. Load runs GetTerminal,
 * GetSystemPara and CheckReg in turn. Renaming a tree node writes the new name back through the
 * SQL template kept in the node's ToolTipText and the DataRow kept in its Tag. Starting monitoring
 * loads employee and door lookup tables and binds a UDP socket. The timer then drains datagrams,
 * decodes each into a record, shows it through CreateNewRow and inserts it into mData using the
 * values CreateNewRow leaves in CurrData.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;
using System.Net; 
using System.Net.Sockets; 
using System.Threading;
using ADODAL;
using System.IO;
using gFunction;
namespace IxroTia
{
	public partial class frmMain : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem tmNewTerminal;
		private System.Windows.Forms.ToolStripMenuItem tmAccountManager;
		private System.Windows.Forms.ToolStripMenuItem tmController;
		private System.Windows.Forms.ToolStripMenuItem mnuTools;
		private System.Windows.Forms.ToolStripMenuItem 报表查询ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 帮助ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem mnuExit;
		private System.Windows.Forms.ToolStripMenuItem mnuUser;
		private System.Windows.Forms.ToolStripMenuItem mnuChangePwd;
		private System.Windows.Forms.ToolStripMenuItem mnuDataBaseManager;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem mnuOptions;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.GroupBox gbWatch;
        private System.Windows.Forms.DataGridView dgData;
        private System.Windows.Forms.PictureBox picPhoto;
        private int _CopyTerminalNum;
        private System.Windows.Forms.TreeView tvData;
        private System.Windows.Forms.Button btnControl;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.ContextMenuStrip cmBlank;
        private System.Windows.Forms.ToolStripMenuItem mnuNewTerminal;

        private byte[] TradeArray;
		private bool StopComm=false;
		private bool StopMonitor = false;
		private bool initTerminal = false;
		/// <summary>
		/// 是否需要写入数据库
		/// </summary>
		private bool WriteDB=false;
		/// <summary>
		/// 是否接收过数据的标识
		/// </summary>
		private bool ReceiveDataFlag=false;
		private bool ReceiveDataFlagAuto=false;
		private bool DownloadWarrantFlag = false;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem mnuCollapseAll;
		// Description：导入出结果显示成图形模式（完成状态页的最近刷卡纪录）
		private int ResultType;
		private System.Windows.Forms.ToolStripMenuItem mnuExpandAll;
        private System.Windows.Forms.ContextMenuStrip cmNodeMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuNewTerminal2;
        private System.Windows.Forms.ToolStripMenuItem mnuEditTerminal;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteSelectNodeDepartment;
        private System.Windows.Forms.ToolStripMenuItem mnuReplaceTerminal;
        private System.Windows.Forms.ImageList imageList2;
		/// <summary>
		/// 记录每台控制器原有记录并的行数
		/// </summary>
		private int[] ExistRecCount;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem mnuCollapseAll2;
        private System.Windows.Forms.ToolStripMenuItem mnuExpandAll2;

		/// <summary>
		/// Read from sSystemPara by GetSystemPara and converted with Convert.ToBoolean.
		/// </summary>
		private bool AutoExitSystem=false;
		/// <summary>
		/// Minutes, taken from AutoReceiveOffsetTime. It is parsed with Int32.Parse, so a
		/// non-numeric value throws during load and ends the application through frmMain_Load's
		/// catch.
		/// </summary>
		private int OffsetTime = 0;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.DataGridViewTextBoxColumn CardID;
        private System.Windows.Forms.DataGridViewTextBoxColumn EmployeeName;
        private System.Windows.Forms.DataGridViewTextBoxColumn DoorName;
        private System.Windows.Forms.DataGridViewTextBoxColumn SignTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn OperaStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn Remark;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pic1;
        private System.Windows.Forms.PictureBox pic2;
        private System.Windows.Forms.PictureBox pic3;
        private System.Windows.Forms.Button btnSF;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mnuQueryTerminal;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem mnuQueryTerminal2;
        private System.Windows.Forms.ToolStripMenuItem mnuReNameTerminal;
        private System.Windows.Forms.ContextMenuStrip cmDoor;
        private System.Windows.Forms.ToolStripMenuItem mnuOpenDoor;
        private System.Windows.Forms.ToolStripMenuItem mnuEditDoor;
        private System.Windows.Forms.ContextMenuStrip cmReader;
        private System.Windows.Forms.ToolStripMenuItem mnuEditReader;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem mnuWarnSetting;
        private System.Windows.Forms.ToolStripMenuItem mnuReNameDoor;
        private System.Windows.Forms.ToolStripMenuItem mnuReNameReader;
        private System.Windows.Forms.ToolStripMenuItem mnuCommunication;
        private System.Windows.Forms.ToolStripMenuItem mnuInstepTime;
        private System.Windows.Forms.ToolStripMenuItem mnuInstepWarrant;
        private System.Windows.Forms.ToolStripMenuItem mnuClearData;
        private System.Windows.Forms.ToolStripMenuItem mnuReceiveData;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem mnuCallTerminal;
        private System.Windows.Forms.ToolStripMenuItem mnuInstepTerminal;
        private System.Windows.Forms.ToolStripMenuItem mnuInitTerminal;
        private System.Windows.Forms.TextBox txtResult;
        private System.Windows.Forms.Button btnCloseInfo;
        private AxMSCommLib.AxMSComm axMSComm1;
        private System.Windows.Forms.Panel plResult;
        private System.Windows.Forms.ProgressBar sPb;
        private System.Windows.Forms.ProgressBar sPbNum;
        private System.Windows.Forms.Button btnStopComm;
        bool ReceiveOfflineWarrant = false;
        private System.Windows.Forms.ToolStripMenuItem mnuQueryDataCount;
        private System.Windows.Forms.ToolStripMenuItem mnuUploadTimernal;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem mnuImportData;
        bool IsBatchOption = false;
        bool IsCommunicationNow = false;
        private System.Windows.Forms.ToolStripMenuItem mnuBatchOperation;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteAllSelectedTerminal;
        private System.Windows.Forms.ToolStripMenuItem mnuInstepTimeBatch;
        private System.Windows.Forms.ToolStripMenuItem mnuInstepWarrantBatch;
        private System.Windows.Forms.ToolStripMenuItem mnuReceiveDataBatch;
        private System.Windows.Forms.ToolStripMenuItem mnuQueryData;
        private System.Windows.Forms.ToolStripMenuItem mnuQueryWarrant;
        /// <summary>
        /// UDP socket that is set only while monitoring runs; null means monitoring is off, and
        /// mnuMonitor_Click uses that as its toggle test. timer1_Tick reads it, so the timer must
        /// only be enabled while it is set.
        /// </summary>
        private Socket xSocket;
        private System.Net.IPAddress mcastAddress;
        private System.Net.IPEndPoint IPsender;
        private EndPoint tempRemoteEP;
        private System.Windows.Forms.ToolStripMenuItem mnuAttend;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuAbout;
        /// <summary>
        /// Lookup tables loaded at each start of monitoring. CreateNewRow filters them for every
        /// record, so it must not run before mnuMonitor_Click has filled them. Employee or door
        /// edits made later are not seen until monitoring is restarted.
        /// </summary>
        private System.Data.DataTable dtEmployee;
        private System.Data.DataTable dtDoor;
        private System.Windows.Forms.ToolStripMenuItem mnuNewT;
        private System.Windows.Forms.ToolStripMenuItem mnuOftenSetting;
        private System.Windows.Forms.ToolStripMenuItem mnuHoliday;
        private System.Windows.Forms.ToolStripMenuItem mnuWarnSetting2;
        private System.Windows.Forms.ToolStripMenuItem mnuDeviceSetting;
        private System.Windows.Forms.ToolStripMenuItem mnuAccount;
        private System.Windows.Forms.ToolStripMenuItem mnuQueryCardInfo;
        private System.Windows.Forms.ToolStripMenuItem mnuImportAccount;
        private System.Windows.Forms.ToolStripMenuItem mnuSetDevice;
        private System.Windows.Forms.ToolStripMenuItem mnuConvertDepartment;
        private System.Windows.Forms.ToolStripMenuItem mnuWarrantSetting;
        private System.Windows.Forms.ToolStripMenuItem mnuTimeSetting;
        private System.Windows.Forms.ToolStripMenuItem mnuWarrantInstep;
        private System.Windows.Forms.ToolStripMenuItem mnuPersonGroup;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem mnuProfController;
        private System.Windows.Forms.ToolStripMenuItem mnuBatchEmployee;
        private System.Windows.Forms.ContextMenuStrip cmMonitorMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuMonitor;
        private System.Windows.Forms.ToolStripMenuItem mnuClearMonitor;
        private System.Windows.Forms.ToolStripMenuItem mnuQueryTime;
        private System.Windows.Forms.ToolStripMenuItem mnuUnabledAutoGive;
        private System.Windows.Forms.ToolStripMenuItem mnuDeviceRestart;
        private System.Windows.Forms.PictureBox picInfo;
        private System.Windows.Forms.PictureBox picMark;
        /// <summary>
        /// Data-access object shared by every query and update in this form.
        /// </summary>
        private ADODAL.ADOFactory dal = new ADODAL.ADOFactory();
        private System.Drawing.Point xLocation = new Point(0,0);
        private System.Drawing.Size xSize = new Size(0,0);
        private DateTime MonitorStartTime = DateTime.Now;
        bool FirstReceive = true;

		private bool[] DataToDatabase = new bool[5];
		/// <summary>
		/// Times of day kept as text, as read from sSystemPara; they stay 00:00 until GetSystemPara
		/// finds a row.
		/// </summary>
		private string AutoReceiveTime1 = "00:00";
        private string AutoReceiveTime2 = "00:00";
		/// <summary>
		/// Starts at the form's construction time; GetSystemPara moves it forward by the configured
		/// offset in minutes when that offset is positive.
		/// </summary>
		private DateTime NextReceiveTime = DateTime.Now;
		/// <summary>
		/// Fields of the last record passed to the full CreateNewRow. That method fills the struct
		/// as its final step, and timer1_Tick reads it back when it inserts the row into mData.
		/// </summary>
		private struct mData 
		{
            public int TerminalNum;
            public int DoorNum;
            public int ReaderNum;
            public string Account;
            public string CardID;
            public string sDateTime;
            public int OperaCode;
            public string OperaResult;
		}    
		private mData CurrData = new mData();	
		private string ServerIP = "";
        private bool _RefreshTerminalShow;
        private System.Windows.Forms.ToolStripMenuItem mnuCardType;
        private System.Windows.Forms.RichTextBox rtErrorReport;
        private System.Windows.Forms.ToolStripMenuItem mnuEnabledAutoGive;
        private bool OpenOrClose;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem mnuEnabledAutoGiveBatch;
        private System.Windows.Forms.ToolStripMenuItem mnuUnabledAutoGiveBatch;
        private System.Windows.Forms.ToolStripMenuItem mnuLocateEmployee;
        private System.Windows.Forms.ToolStripMenuItem mnuSuperOpenPwdSetting;
        private System.Windows.Forms.ToolStripMenuItem mnuElecMap;
        private System.Windows.Forms.ToolStripMenuItem mnuHistory;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem mnuFirstCard;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem tmCopyTimeArea;
        private System.Windows.Forms.ToolStripMenuItem tmParseTimeArea;
        private System.Windows.Forms.ToolStripMenuItem tmSetTimeArea;
        private System.Windows.Forms.ToolStripMenuItem mnuAttendEntrance;
        private System.Windows.Forms.ToolStripMenuItem mnuPatrol;
        private System.Windows.Forms.ToolStripMenuItem mnuPatrolEntrance;
        private System.Windows.Forms.ToolStripMenuItem mnu1111;
        private System.Windows.Forms.ToolStripMenuItem mnuQueryOfflineCardCount;
        private System.Windows.Forms.ToolStripMenuItem mnuQueryOfflineWarrant;

        /// <summary>
        /// Win32 ShellExecute from shell32, which starts a file or program by verb; the
        /// StringBuilder arguments are marshalled as strings.
        /// </summary>
        [DllImport("shell32.dll")]
        extern static int ShellExecute(IntPtr hwnd,StringBuilder lpszOp,StringBuilder lpszFile,StringBuilder lpszParams,StringBuilder lpszDir,int FsShowCmd);
		/// <summary>
		/// Win32 Sleep from kernel32, which blocks the calling thread for the given number of
		/// milliseconds.
		/// </summary>
		[DllImport("kernel32.dll")]
		private static extern void Sleep(int dwMilliseconds);

        /// <summary>
        /// Write-only: the value is stored in _RefreshTerminalShow and there is no getter.
        /// </summary>
        public bool RefreshTerminalShow
        {
            set
            {
                _RefreshTerminalShow = value;
            }
        }
		public frmMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		/// <summary>
		/// Load order matters. The tree is built, the watch box's location and size are saved, and
		/// role limits are applied around GetSystemPara. CheckReg runs last, so its version rules
		/// override menu visibility set before it. Any exception from these steps, such as a
		/// missing image file or a failed query, shows its message and ends the application.
		/// </summary>
		private void frmMain_Load(object sender, System.EventArgs e)
		{
			try
			{
				this.picMark.Image = Image.FromFile(Path.Combine(Application.StartupPath, "bLogo.gif"));
				this.picInfo.Image = Image.FromFile(Path.Combine(Application.StartupPath, "ReStart.jpg"));
				this.GetTerminal();
				int iCount = this.tvData.Nodes.Count;    //计算总节点数
				xLocation = this.gbWatch.Location;
				xSize = this.gbWatch.Size;
				// Every role above zero loses the database manager and user menus; roles 1 and 2
				// then lose more below, and role 0 keeps everything.
				if(frmLogin.GetOperaRole()>0)
				{
					this.mnuDataBaseManager.Enabled = false;
					this.mnuUser.Enabled = false;
				}
				this.Text = this.Text+"（" + frmLogin.CurrOperaName+"）";
				this.GetSystemPara();
				// Role 1 is the most limited: communication, batch, controller editing, renaming
				// and door opening are hidden or disabled. Tree labels can't be edited either, so
				// tvData_AfterLabelEdit is never reached for this role.
				if(frmLogin.GetOperaRole()==1)
				{
					this.mnuCommunication.Visible = false;
                    mnuBatchOperation.Visible = false;
                    this.mnu1111.Enabled = false;
					this.mnuReplaceTerminal.Visible = false;
					this.mnuDeleteSelectNodeDepartment.Visible = false;
					this.mnuReNameTerminal.Visible = false;
					this.mnuReNameDoor.Visible = false;
					this.mnuReNameReader.Visible = false;
					this.mnuOpenDoor.Visible = false;
					this.tvData.LabelEdit = false;
					this.mnuOptions.Enabled = false;
                    this.mnuDeviceSetting.Enabled = false;
					this.mnuSetDevice.Enabled = false;
					this.mnuImportData.Enabled = false;
					this.mnuHistory.Enabled = false;
					this.mnuOpenDoor.Enabled = false;
					this.mnuImportAccount.Enabled = false;
					this.mnuConvertDepartment.Enabled = false;
					this.tmController.Enabled = false;
				}
				else if(frmLogin.GetOperaRole()==2)
				{
					this.mnuUser.Enabled = false;
					this.mnuDataBaseManager.Enabled = false;
					this.mnuImportData.Enabled = false;
					this.mnuOptions.Enabled = false;
				}
                CheckReg();
            }
			catch(Exception ex)
			{
   				MessageBox.Show(ex.Message);
				Application.Exit();
			}
		}
        /// <summary>
        /// Licence and version rules for menus and title. GetAppReg returns a restriction string
        /// and fills the company name and the other ref values. A string starting with A1 shows the
        /// attendance menu, and a third character of 1 shows the patrol menu. The string needs at
        /// least three characters, otherwise Substring throws, which frmMain_Load catches and turns
        /// into an exit.
        /// </summary>
        private void CheckReg()
        {            
            string CompanyName = "";
            string ExpireDate = "";
            string UsedDoorCount = "";
            string UsedAccountCount = "";
            string UsedMarketCount = "";
            string fRestrict = gFunction.Reg.GetAppReg(ref CompanyName, ref ExpireDate, ref UsedDoorCount, ref UsedAccountCount, ref UsedMarketCount);
            this.mnuAttend.Visible = false;
            this.mnuPatrol.Visible = false;
            if (fRestrict.StartsWith("A1"))
            {
                this.mnuAttend.Visible = true;
            }
            if (fRestrict.Substring(2,1).Equals("1"))
            {
                this.mnuPatrol.Visible = true;
            }
            // Keeps the title text before its first '-' and appends the company name.
            this.Text = this.Text.Split('-')[0] + " - " + CompanyName;
           
            this.mnu1111.Visible = false;//非1111
            NormalFunction fcn = new NormalFunction();
            string Version = fcn.GetVersion();
            // The title is then set to the version string from its sixth character on, replacing
            // the text built just above.
            this.Text = Version.Substring(5);
            this.mnuFirstCard.Visible = false;
            // Version prefixes choose the menu set. 7878 shows the first-card, common-settings and
            // super-password items. 1111 and 9999 hide the holiday, warning, first-card and
            // auto-give items and show the 1111 menu. Any other prefix shows common settings and
            // hides the super-password item.
            if (Version.StartsWith("7878"))
            {
                this.mnuFirstCard.Visible = true;
                this.mnuOftenSetting.Visible = true;
                this.mnuSuperOpenPwdSetting.Visible = true;
            }
            else if (Version.StartsWith("1111") || Version.StartsWith("9999"))
            {
                this.mnuHoliday.Visible = false;
                this.mnuOftenSetting.Visible = false;
                this.mnuSuperOpenPwdSetting.Visible = false;
                this.mnuWarnSetting2.Visible = false;
                this.mnuFirstCard.Visible = false;
                this.mnuEnabledAutoGive.Visible = false;
                this.mnuEnabledAutoGiveBatch.Visible = false;
                this.mnuUnabledAutoGive.Visible = false;
                this.mnuUnabledAutoGiveBatch.Visible = false;
                this.mnu1111.Visible = true;
            }
            else
            {
                this.mnuOftenSetting.Visible = true;
                this.mnuSuperOpenPwdSetting.Visible = false;
            }
            // 9999 also swaps the logo and relabels the employee menus for residents. This runs
            // after frmMain_Load set picMark, so it replaces that image.
            if (Version.StartsWith("9999"))
            {
                this.picMark.Image = Image.FromFile(Path.Combine(Application.StartupPath, "bLogo9999.gif"));
                this.mnuLocateEmployee.Text = "住户定位";
                this.mnuImportAccount.Text = "导入住户信息";
                this.mnuConvertDepartment.Text = "住户物业转换";
            }
            // The device restart item is shown only for the 0801 and 2009 prefixes.
            if (Version.StartsWith("0801") || Version.StartsWith("2009"))
            {
                this.mnuDeviceRestart.Visible = true;
            }
            else
            {
                this.mnuDeviceRestart.Visible = false;
            }
        }
		/// <summary>
		/// Reads only the first row of sSystemPara; with no row the automatic-receive fields keep
		/// their defaults. Example: AutoReceiveOffsetTime 15 puts NextReceiveTime fifteen minutes
		/// after this call, while 0 or a negative value leaves it at the form's construction time.
		/// </summary>
		private void GetSystemPara()
		{
			DataSet ds= dal.GetDataSet("Select * from sSystemPara");
			if(ds.Tables[0].Rows.Count>0)
			{
				AutoReceiveTime1 = ds.Tables[0].Rows[0]["AutoReceiveTime1"].ToString();
                AutoReceiveTime2 = ds.Tables[0].Rows[0]["AutoReceiveTime2"].ToString();
				AutoExitSystem = Convert.ToBoolean(ds.Tables[0].Rows[0]["AutoExitSystem"]);
                OffsetTime = Int32.Parse(ds.Tables[0].Rows[0]["AutoReceiveOffsetTime"].ToString());
                if (OffsetTime > 0)
                {
                    NextReceiveTime = DateTime.Now.AddMinutes(OffsetTime);
                }
			}
			ds.Dispose();
		}
		/// <summary>
		/// 获取控制器节点
		/// </summary>
		private void GetTerminal()
		{
            // Rebuilds the whole tree: the root at level 0, controllers at level 1, doors at level
            // 2 and readers at level 3. These levels index the context menus in
            // tvData_NodeMouseClick and choose the key column in tvData_AfterLabelEdit. Each
            // node's Tag holds its DataRow and its ToolTipText holds its rename template.
            tvData.Nodes.Clear();
            string aSql = "Select * from sTerminal";
            NormalFunction fcn = new NormalFunction();
            string Version = fcn.GetVersion();
            // Only the part before the first '-' is compared, so a version string with a suffix
            // still matches by its prefix.
            string Version1 = Version.Split('-')[0];//修正bug
            // Controller range by version: 1111 and 9999 list numbers 10000 to 19999, 7878 lists
            // every controller, and any other version lists 27000 to 27999.
            if (Version1.StartsWith("1111") || Version1.StartsWith("9999"))
            {
                aSql += " Where TerminalNum Between 10000 And 19999 ";
            }
            else if (!Version1.StartsWith("7878"))
            {
                aSql += " Where TerminalNum Between 27000 And 27999 ";
            }
            aSql += " Order by TerminalNum";
            DataSet ds = dal.GetDataSet(aSql);
            // The root label carries the count of rows returned; for example, three controllers
            // give 已设置〈3〉个控制器.
            tvData.Nodes.Add("已设置〈" + ds.Tables[0].Rows.Count + "〉个控制器");
            TreeNode node2 = tvData.Nodes[0];
            node2.ForeColor = Color.RosyBrown;

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                DataRow dRow = ds.Tables[0].Rows[i];
                string TerminalNum = dRow["TerminalNum"].ToString();
                // The label is number-name, such as 27001-Lobby; tvData_AfterLabelEdit keeps the
                // part up to the first '-' as a fixed prefix.
                TreeNode node = new TreeNode(TerminalNum + "-" + dRow["TerminalName"]);
                node.Tag = dRow;
                node.ForeColor = Color.Red;
                node.ToolTipText = "Update sTerminal Set TerminalName = '$NewName$'";
                node.ImageIndex = 0;
                node.SelectedImageIndex = 0;
                node2.Nodes.Add(node);
                DataSet ds4 = dal.GetDataSet("Select * from sDoor Where TerminalNum = " + TerminalNum + " Order by DoorNum");
                foreach (DataRow dRow4 in ds4.Tables[0].Rows)
                {
                    TreeNode node4 = new TreeNode(dRow4["DoorNum"] + "-" + dRow4["DoorName"]);
                    node4.Tag = dRow4;
                    node4.ToolTipText = "Update sDoor Set DoorName = '$NewName$'";
                    node4.ImageIndex = 1;
                    node4.SelectedImageIndex = 1;
                    node.Nodes.Add(node4);
                    // Readers belong to a door when the first two characters of ReaderNum are R
                    // followed by that door number, so R1 rows go under door 1.
                    DataSet ds5 = dal.GetDataSet("Select * from sReader Where TerminalNum = " + TerminalNum + " and Left(ReaderNum,2) = 'R" + dRow4["DoorNum"].ToString() + "' order by ReaderNum");
                    for (int j = 0; j < ds5.Tables[0].Rows.Count; j++)
                    {
                        // On version 0801 the R2-B reader row is left out of the tree.
                        if (Version1.Equals("0801") && ds5.Tables[0].Rows[j]["ReaderNum"].Equals("R2-B")) continue;
                        // The reader label number is the row position j+1, not ReaderNum, so a
                        // skipped R2-B row leaves a gap in the numbering.
                        TreeNode node5 = new TreeNode((j + 1) + "-" + ds5.Tables[0].Rows[j]["ReaderName"]);
                        node5.Tag = ds5.Tables[0].Rows[j];
                        node5.ToolTipText = "Update sReader Set ReaderName = '$NewName$'";
                        node5.ImageIndex = 2;
                        node5.SelectedImageIndex = 2;
                        node4.Nodes.Add(node5);
                    }
                    ds5.Dispose();
                }
                ds4.Dispose();
            }
            ds.Dispose();
            node2.Expand();
		}
		/// <summary>
		/// 新建行
		/// </summary>
		private void CreateNewRow()
        {
            // Adds a sample row: today's date as yyyyMMdd in the card column, the abbreviated
            // weekday name as the employee, and fixed door, status and remark text.
            string strCardID;
            string strEmployeeName;
            string strDoorName;
            string strSignTime;
            string strOperaStatus;
            string strRemark;
            System.DateTime DT = System.DateTime.Now;
            strCardID = DT.ToString("yyyyMMdd");
            DT = System.DateTime.Now;
            strEmployeeName = DT.ToString("ddd");
			strDoorName = "进出口大门";
            strSignTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			strOperaStatus = "正常通过";
			strRemark = "本人无备注";
			int iRow=dgData.Rows.Add();
			DataGridViewRow aRow = dgData.Rows[iRow];
			aRow.Cells["CardID"].Value=strCardID;
			aRow.Cells["EmployeeName"].Value=strEmployeeName;
			aRow.Cells["DoorName"].Value=strDoorName;
			aRow.Cells["SignTime"].Value=strSignTime;
			aRow.Cells["OperaStatus"].Value=strOperaStatus;
			aRow.Cells["Remark"].Value=strRemark;	

			// The new row becomes the only selected row and the current cell, which scrolls the
			// grid to it. Odd row indexes get the Control background, so the rows alternate in
			// shade.
			dgData.ClearSelection();
			dgData.Rows[iRow].Selected=true;
			dgData.CurrentCell=dgData.Rows[iRow].Cells[0];
			if(iRow%2==1)
			{
				dgData.Rows[iRow].DefaultCellStyle.BackColor=System.Drawing.SystemColors.Control;	
			}			
		}

		/// <summary>
		/// 显示交易结果
		/// </summary>
		/// <param name="Snr">交易流水号</param>
		/// <param name="CardID">卡号</param>
		/// <param name="TerminalNum">控制器地址</param>
		/// <param name="ReaderNum">出入门标志</param>
		/// <param name="xDateTime">刷卡时间</param>
		/// <param name="OperaCode">操作码</param>
		/// <param name="ShowTable">是否显示到表</param>
		private void CreateNewRow(int Snr,string CardID,int TerminalNum,int ReaderNum,string xDateTime,int OperaCode,bool ShowTable)
		{
			// Looks up the card in dtEmployee, which mnuMonitor_Click must already have loaded,
			// and shows the photo. It then works out the door and the in/out label, appends the
			// record to the grid and the text log, and stores it in CurrData for timer1_Tick. A
			// card not found shows '-' as the name and keeps Account at 0.
			string EmployeeName = "";
			string Remark = "";
            string Account = "0";
            DataRow[] dRowEmp = dtEmployee.Select("CardID = '" + CardID + "'");
            // The photo shown so far is released once the new one is in place.
            Image OldPhoto = this.picPhoto.Image;
			if(dRowEmp.Length>0)
			{
				EmployeeName = dRowEmp[0]["EmployeeName"].ToString();
				Remark = dRowEmp[0]["Remark"].ToString();
                Account = dRowEmp[0]["Account"].ToString();
                this.picPhoto.SizeMode = PictureBoxSizeMode.CenterImage;
                if (!(dRowEmp[0]["Photo"] is DBNull))
                {
                    byte[] ImageBuffer;
                    ImageBuffer = (byte[])dRowEmp[0]["Photo"];
                    System.IO.MemoryStream ms = new System.IO.MemoryStream(ImageBuffer);
                    Image img = Image.FromStream(ms);
                    // Photos taller than 120 or wider than 90 pixels are stretched to fit; smaller
                    // ones stay centred at full size.
                    if (img.Height > 120 || img.Width > 90)
                    {
                        picPhoto.SizeMode = PictureBoxSizeMode.StretchImage;
                    }
                    // The displayed image is a new Bitmap read from the same stream, so img is
                    // only used for measuring and can be disposed right after.
                    this.picPhoto.Image = new Bitmap(ms);
                    //下句必须加 否则一直占用图片文件
                    img.Dispose();
				}
				else
				{
                    picPhoto.SizeMode = PictureBoxSizeMode.StretchImage;
					// NoPhoto.gif is opened from the program's folder, whatever the working directory.
					this.picPhoto.Image = Image.FromFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NoPhoto.gif"));
				}

			}
			else
            {
                EmployeeName = "-";
                picPhoto.SizeMode = PictureBoxSizeMode.StretchImage;
                this.picPhoto.Image = Image.FromFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NoPhoto.gif"));
			}
            if (OldPhoto != null) OldPhoto.Dispose();
            // The door is chosen by the leading digit of the controller number. A leading 1 always
            // gives door 1. A leading 2 gives door 2 for reader 2 or more and door 1 otherwise.
            // Any other leading digit gives door reader+1. Example: controller 27005 with reader 3
            // is door 2.
            int Door = 1;
            if (TerminalNum.ToString().StartsWith("1")) Door = 1;
            else if (TerminalNum.ToString().StartsWith("2"))
            {
                Door = ReaderNum >= 2 ? 2 : 1;
            }
            else Door = ReaderNum + 1;
			string TerName = "";
			// TerName stays empty when no door row matches, so only the in/out suffix is shown.
			DataRow[] Doorrows = dtDoor.Select("TerminalNum = " + TerminalNum + " and DoorNum = " + Door);
            if (Doorrows.Length > 0)
            {
                TerName = Doorrows[0]["TerminalName"] + "-" + Doorrows[0]["DoorName"];
            }
			// In/out suffix: controllers starting with 1 are "in" only for reader 0, while those
			// starting with 2 are "in" for even readers and "out" for odd ones, so reader 3 above
			// reads (出门). Other controllers get no suffix.
			if(TerminalNum.ToString().StartsWith("1")) 
			{
				TerName += ReaderNum==0?"（进门）":"（出门）";
			}
            else if (TerminalNum.ToString().StartsWith("2"))
            {
                TerName += (ReaderNum%2==0) ? "（进门）" : "（出门）";
            }
			Trade fcn = new Trade();
			string OperaResult = fcn.ParseOperaCode(OperaCode);
			// An all-zero eight-digit card number is replaced by the non-swipe marker, as are
			// super-password and duress openings whatever their card number.
			CardID = CardID.Replace("".PadLeft(8,'0'),"非刷卡事件");
			if(OperaResult.Equals("超级密码开门") || OperaResult.Equals("胁迫码开门"))
			{
				CardID = "非刷卡事件";
			}
			if(ShowTable)
			{
				int iRow = dgData.Rows.Add();
				DataGridViewRow aRow = dgData.Rows[iRow];
				aRow.Cells["CardID"].Value = CardID;
				aRow.Cells["EmployeeName"].Value = EmployeeName;
				aRow.Cells["Remark"].Value = Remark;
				aRow.Cells["DoorName"].Value = TerName;
				aRow.Cells["SignTime"].Value = xDateTime;
				aRow.Cells["OperaStatus"].Value = OperaResult;
				dgData.ClearSelection();
				dgData.Rows[iRow].Selected=true;
				dgData.CurrentCell=dgData.Rows[iRow].Cells[0];
				if(iRow%2==1)
				{
					dgData.Rows[iRow].DefaultCellStyle.BackColor=System.Drawing.SystemColors.Control;
				}
			}
			// SelectedText inserts the tab-separated line at the caret of txtResult, replacing any
			// selection, so each record is logged even when ShowTable is false.
			this.txtResult.SelectedText=Snr + "\t" + CardID + "\t" 
				+ EmployeeName + "\t" + TerName + "\t" + xDateTime + "\t" + OperaResult + "\r\n";

            // Filled last, because timer1_Tick reads DoorNum, sDateTime, OperaResult and Account
            // from here for its insert and so must call this method first.
            CurrData.TerminalNum = TerminalNum;
            CurrData.DoorNum = Door;
            CurrData.ReaderNum = ReaderNum;
            CurrData.Account = Account;
			CurrData.CardID = CardID;
            CurrData.sDateTime = xDateTime;
            CurrData.OperaCode = OperaCode;
			CurrData.OperaResult = OperaResult;
		}

        private void mnuExit_Click(object sender, System.EventArgs e)
        {
            this.Dispose();
        }

        /// <summary>
        /// Opens the account dialog modally; the menu handlers below follow the same pattern with
        /// their own forms.
        /// </summary>
        private void mnuAccount_Click(object sender, System.EventArgs e)
        {
            new IxroTia.Account.frmAccount().ShowDialog();
        }

        private void mnuImportAccount_Click(object sender, System.EventArgs e)
        {
            new IxroTia.Account.frmImportAccount().ShowDialog();
        }

        private void mnuPersonGroup_Click(object sender, System.EventArgs e)
        {
            new IxroTia.Controller.frmGroup().ShowDialog();
        }

        private void mnuWarrantSetting_Click(object sender, System.EventArgs e)
        {
            new IxroTia.Controller.frmWarrantList().ShowDialog();
        }

        private void mnuSetDevice_Click(object sender, System.EventArgs e)
        {
            new IxroTia.Account.frmSetDevice().ShowDialog();
        }

        private void mnuDeviceSetting_Click(object sender, System.EventArgs e)
        {
            new IxroTia.Terminal.frmNetDeviceList7878().ShowDialog();
        }

        private void tmNewTerminal_Click(object sender, System.EventArgs e)
        {
            IxroTia.Terminal.frmTerminal f = new IxroTia.Terminal.frmTerminal();
            f.ShowDialog();
            // The tree is rebuilt only when the dialog reports OK through its Ret property.
            if (f.Ret == DialogResult.OK) GetTerminal();
        }

        private void mnuEditTerminal_Click(object sender, System.EventArgs e)
        {
            IxroTia.Terminal.frmTerminal f = new IxroTia.Terminal.frmTerminal();
            f.TerminalNode = tvData.SelectedNode;
            // Expects a controller node to be selected, because the controller number is taken
            // from its Tag row.
            f.TerminalNum = Convert.ToInt32(((DataRow)tvData.SelectedNode.Tag)["TerminalNum"]);
            f.ShowDialog();
            if (f.Ret == DialogResult.OK) GetTerminal();
        }

        /// <summary>
        /// 右键：根节点、控制器、门、读头各有自己的菜单（按节点层次）
        /// </summary>
        private void tvData_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only right clicks act. The clicked node is selected first so the menu handlers work
            // on it, and its level, 0 to 3, picks the matching menu from the array.
            if (e.Button != MouseButtons.Right) return;
            tvData.SelectedNode = e.Node;
            ContextMenuStrip[] cm = { cmBlank, cmNodeMenu, cmDoor, cmReader };
            cm[e.Node.Level].Show(tvData, e.Location);
        }

        private void mnuReName_Click(object sender, System.EventArgs e)
        {
            // Starts label editing on the selected node; tvData_AfterLabelEdit handles the result.
            tvData.SelectedNode.BeginEdit();
        }

        /// <summary>
        /// 节点的 ToolTipText 是更新语句模板，$NewName$ 换成新名称（去掉节点自身的“编号-”前缀）
        /// </summary>
        private void tvData_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Prefix is the label text up to and including its first '-'; with no '-', IndexOf
            // gives -1 and the prefix is empty. The typed label may include or omit the prefix:
            // for node 27001-Lobby, both 27001-Hall and Hall give NewName Hall.
            string Prefix = e.Node.Text.Substring(0, e.Node.Text.IndexOf('-') + 1);
            string NewName = e.Label == null ? "" : e.Label.StartsWith(Prefix) ? e.Label.Substring(Prefix.Length) : e.Label;
            // A null label (the edit was left unchanged), a blank name or the root node cancels
            // the edit with no database change.
            if (NewName.Trim().Length == 0 || e.Node.Level == 0)
            {
                e.CancelEdit = true;
                return;
            }
            DataRow dRow = (DataRow)e.Node.Tag;
            // The label keeps its "number-" prefix, as GetTerminal writes it.
            e.CancelEdit = true;
            e.Node.Text = Prefix + NewName;
            // Single quotes are doubled because the name is spliced into the template's string
            // literal. The controller number, and the door or reader number, go in as parameters
            // @p0 and @p1.
            string aSql = e.Node.ToolTipText.Replace("$NewName$", NewName.Replace("'", "''")) + " Where TerminalNum = @p0";
            if (e.Node.Level == 1)
            {
                dal.ExecSQL(aSql, dRow["TerminalNum"]);
                return;
            }
            // Level 2 rows are keyed by DoorNum and level 3 rows by ReaderNum, both taken from the
            // node's Tag row, not from the label number.
            string Key = e.Node.Level == 2 ? "DoorNum" : "ReaderNum";
            dal.ExecSQL(aSql + " and " + Key + " = @p1", dRow["TerminalNum"], dRow[Key]);
        }

        /// <summary>
        /// 开始/停止实时监控：在控制器的监听端口接收刷卡记录
        /// </summary>
        private void mnuMonitor_Click(object sender, System.EventArgs e)
        {
            // Acts as a toggle. With a socket open it stops the timer first, so no tick touches
            // the closed socket, then closes the socket and resets the menu text.
            if (xSocket != null)
            {
                timer1.Enabled = false;
                xSocket.Close();
                xSocket = null;
                mnuMonitor.Text = "开始监控";
                return;
            }
            dtEmployee = dal.GetDataSet("Select CardID,EmployeeName,Remark,Account,Photo from sEmployee").Tables[0];
            dtDoor = dal.GetDataSet("Select sDoor.TerminalNum,sDoor.DoorNum,TerminalName,DoorName from sDoor inner join sTerminal on sDoor.TerminalNum = sTerminal.TerminalNum").Tables[0];
            // The listen port comes from the first sTerminal row returned, and one socket on every
            // local IPv4 address serves all controllers. With no controllers, monitoring does not
            // start.
            DataTable tb = dal.GetDataSet("Select ListenPortNum from sTerminal").Tables[0];
            if (tb.Rows.Count == 0) { MessageBox.Show("尚未设置控制器！", "实时监控", MessageBoxButtons.OK, MessageBoxIcon.Exclamation); return; }
            xSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            xSocket.Bind(new IPEndPoint(IPAddress.Any, Convert.ToInt32(tb.Rows[0]["ListenPortNum"])));
            mnuMonitor.Text = "停止监控";
            // The Windows Forms timer polls the socket on the UI thread, so CreateNewRow can
            // update controls directly.
            timer1.Enabled = true;
        }

        /// <summary>
        /// 每个数据报是一条 0x32 记录应答：序号(2)、卡号(3)、压缩时间(4)、读头/操作码(1)
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            // Drains every datagram waiting at this tick. Each one is received into a 1024-byte
            // buffer, which is then trimmed to the received length before decoding.
            Trade trade = new Trade();
            while (xSocket.Available > 0)
            {
                byte[] Buff = new byte[1024];
                Array.Resize(ref Buff, xSocket.Receive(Buff));
                byte[] d = null;
                string strCmd = trade.Decoder(Buff, ref d);
                // Datagrams the decoder answers with an Err: result are skipped; otherwise d holds
                // the decoded frame bytes.
                if (strCmd.StartsWith("Err:")) continue;
                // 整帧：B7 02 控制器号(2) 长度 数据... 校验和(2) B7，数据从第 5 字节起
                int TerminalNum = (d[2] << 8) + d[3];
                // Bytes 10 to 13 form a big-endian packed time: year minus 2000 in bits 31-26,
                // month in 25-22, day in 21-17, hour in 16-12, minute in 11-6 and second in 5-0.
                // For example, tmp 0x616287AD gives month (tmp>>22)&0x0F = 5 and second 0x2D = 45.
                // The masks keep each field right even when the top bit makes tmp negative. A
                // field out of range, such as month 0, makes the DateTime constructor throw.
                int tmp = (d[10] << 24) + (d[11] << 16) + (d[12] << 8) + d[13];
                DateTime dt = new DateTime(2000 + ((tmp >> 26) & 0x3F), (tmp >> 22) & 0x0F, (tmp >> 17) & 0x1F, (tmp >> 12) & 0x1F, (tmp >> 6) & 0x3F, tmp & 0x3F);
                // Characters 14 to 19 of the decoded string are the card number, left-padded with
                // zeros to eight characters.
                string CardID = strCmd.Substring(14, 6).PadLeft(8, '0');
                // Byte 14 is split: its low six bits go in as the OperaCode argument and its top
                // two bits as ReaderNum. For example, 0x81 gives reader 2 and code 1.
                int InDoor = d[14] & 0x3F;
                int OperaCodeA = (d[14] >> 6) & 0x03;
                // The serial number is big-endian in bytes 5 and 6, the first data bytes.
                CreateNewRow((d[5] << 8) + d[6], CardID, TerminalNum, OperaCodeA, dt.ToString("yyyy-MM-dd HH:mm:ss"), InDoor, true);
                // Inserted after CreateNewRow so that CurrData holds this record's door, result
                // and account. Account is converted to an integer and is 0 for cards that were not
                // found.
                dal.ExecSQL("Insert into mData(CardID,sDateTime,rDateTime,TerminalNum,DoorNum,ReaderNum,OperaResult,OperaCode,Account) Values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8)",
                    CardID, CurrData.sDateTime, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), TerminalNum, CurrData.DoorNum, OperaCodeA, CurrData.OperaResult, InDoor, Convert.ToInt32(CurrData.Account));
            }
        }

        /// <summary>
        /// Clears both the grid and the text log; rows already written to the database stay.
        /// </summary>
        private void mnuClearMonitor_Click(object sender, System.EventArgs e)
        {
            dgData.Rows.Clear();
            txtResult.Clear();
        }
    }
}
