/*
 * Shows the access permissions stored for a chosen set of controller doors, lets the operator
 * delete directly assigned ones, and can mark permissions for re-sending to controllers. The flow
 * starts in btnSelectTerminal_Click, which fills _TerminalNumList with comma-separated
 * "terminal-door" entries and fills lvTerminal. GetData then queries direct rows from vWarrant and
 * group rows from vGroupWarrant, and expands each group into one row per member employee.
 * dgData_DataBindingComplete turns the Warrant code into text after each bind. The delete handlers
 * remove mWarrant rows by ID and reload. btnInstepAll_Click resets dFlag and sends a command to
 * each distinct controller, by network or serial line.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ADODAL;
using gFunction;
using CommTrans;
using IPAddressControlLib;
using IxroTia.Terminal;

namespace IxroTia.Controller
{
    public class frmWarrantList : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox cmbWarrantType;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnInstep;
        private System.Windows.Forms.DataGridView dgData;
        private System.Windows.Forms.ContextMenuStrip cmWarrant;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteWarrant;
        private System.Windows.Forms.Button btnInstepAll;
        private System.Windows.Forms.ListView lvTerminal;
        private System.Windows.Forms.Button btnSelectTerminal;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btnQuery;
        private System.Windows.Forms.DataGridViewTextBoxColumn ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn EmployeeID;
        private System.Windows.Forms.DataGridViewTextBoxColumn EmployeeName;
        private System.Windows.Forms.DataGridViewTextBoxColumn CardID;
        private System.Windows.Forms.DataGridViewTextBoxColumn TerminalName;
        private System.Windows.Forms.DataGridViewTextBoxColumn DoorName;
        private System.Windows.Forms.DataGridViewTextBoxColumn TimeNum;
        private System.Windows.Forms.DataGridViewTextBoxColumn Warrant;
        /// <summary>
        /// Unbound display column; its text is written row by row in dgData_DataBindingComplete
        /// from Warrant and TimeNum.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn 权限;
        private System.Windows.Forms.DataGridViewCheckBoxColumn FirstCard;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dFlag;
        /// <summary>
        /// Last column in the collection; dgData_CellClick treats a click at index ColumnCount - 1
        /// as a delete request. ColumnIndex is the collection index, so a user reordering columns
        /// does not change this.
        /// </summary>
        private System.Windows.Forms.DataGridViewImageColumn DeleteWarrant;
        private CommTrans.ucCommTrans ucCommTrans1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// cmbWarrantType index 0 shows all rows, 1 shows unsynchronized rows and 2 shows
        /// synchronized rows; GetData relies on this order when it maps the index to dFlag.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle alternatingStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle columnHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle defaultStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowsStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWarrantList));
            this.cmbWarrantType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnInstep = new System.Windows.Forms.Button();
            this.dgData = new System.Windows.Forms.DataGridView();
            this.ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EmployeeID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EmployeeName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CardID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TerminalName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DoorName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TimeNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Warrant = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.权限 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FirstCard = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dFlag = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.DeleteWarrant = new System.Windows.Forms.DataGridViewImageColumn();
            this.cmWarrant = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuDeleteWarrant = new System.Windows.Forms.ToolStripMenuItem();
            this.btnInstepAll = new System.Windows.Forms.Button();
            this.lvTerminal = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnSelectTerminal = new System.Windows.Forms.Button();
            this.btnQuery = new System.Windows.Forms.Button();
            this.ucCommTrans1 = new CommTrans.ucCommTrans();
            ((System.ComponentModel.ISupportInitialize)(this.dgData)).BeginInit();
            this.cmWarrant.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbWarrantType
            // 
            this.cmbWarrantType.FormattingEnabled = true;
            this.cmbWarrantType.Items.AddRange(new object[] {
            "所有的权限",
            "未同步的权限",
            "已同步的权限"});
            this.cmbWarrantType.Location = new System.Drawing.Point(473, 36);
            this.cmbWarrantType.Name = "cmbWarrantType";
            this.cmbWarrantType.Size = new System.Drawing.Size(135, 20);
            this.cmbWarrantType.TabIndex = 0;
            this.cmbWarrantType.SelectedIndexChanged += new System.EventHandler(this.cmbWarrantType_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(376, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "显示的权限类型：";
            // 
            // btnInstep
            // 
            this.btnInstep.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnInstep.ForeColor = System.Drawing.Color.DarkRed;
            this.btnInstep.Location = new System.Drawing.Point(376, 93);
            this.btnInstep.Name = "btnInstep";
            this.btnInstep.Size = new System.Drawing.Size(91, 23);
            this.btnInstep.TabIndex = 10;
            this.btnInstep.Text = "立即同步";
            this.btnInstep.UseVisualStyleBackColor = true;
            this.btnInstep.Click += new System.EventHandler(this.btnInstep_Click);
            // 
            // dgData
            // 
            this.dgData.AllowUserToAddRows = false;
            this.dgData.AllowUserToDeleteRows = false;
            this.dgData.AllowUserToOrderColumns = true;
            this.dgData.AllowUserToResizeRows = false;
            alternatingStyle.BackColor = System.Drawing.SystemColors.Control;
            this.dgData.AlternatingRowsDefaultCellStyle = alternatingStyle;
            this.dgData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgData.BackgroundColor = System.Drawing.SystemColors.Control;
            columnHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            columnHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            columnHeaderStyle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            columnHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            columnHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            columnHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            columnHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgData.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            this.dgData.ColumnHeadersHeight = 18;
            this.dgData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ID,
            this.EmployeeID,
            this.EmployeeName,
            this.CardID,
            this.TerminalName,
            this.DoorName,
            this.TimeNum,
            this.Warrant,
            this.权限,
            this.FirstCard,
            this.dFlag,
            this.DeleteWarrant});
            this.dgData.Cursor = System.Windows.Forms.Cursors.Arrow;
            defaultStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            defaultStyle.BackColor = System.Drawing.SystemColors.Window;
            defaultStyle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            defaultStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            defaultStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            defaultStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            defaultStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgData.DefaultCellStyle = defaultStyle;
            this.dgData.GridColor = System.Drawing.SystemColors.Control;
            this.dgData.Location = new System.Drawing.Point(17, 136);
            this.dgData.Name = "dgData";
            this.dgData.ReadOnly = true;
            rowHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            rowHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeaderStyle.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            rowHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            rowHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            rowHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgData.RowHeadersDefaultCellStyle = rowHeaderStyle;
            this.dgData.RowHeadersWidth = 21;
            rowsStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgData.RowsDefaultCellStyle = rowsStyle;
            this.dgData.RowTemplate.Height = 18;
            this.dgData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgData.ShowCellToolTips = false;
            this.dgData.Size = new System.Drawing.Size(702, 335);
            this.dgData.TabIndex = 8;
            this.dgData.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgData_MouseDown);
            this.dgData.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgData_CellClick);
            this.dgData.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgData_DataBindingComplete);
            // 
            // ID
            // 
            this.ID.DataPropertyName = "ID";
            this.ID.HeaderText = "ID";
            this.ID.Name = "ID";
            this.ID.ReadOnly = true;
            this.ID.Visible = false;
            // 
            // EmployeeID
            // 
            this.EmployeeID.DataPropertyName = "EmployeeID";
            this.EmployeeID.HeaderText = "编号";
            this.EmployeeID.Name = "EmployeeID";
            this.EmployeeID.ReadOnly = true;
            this.EmployeeID.Width = 60;
            // 
            // EmployeeName
            // 
            this.EmployeeName.DataPropertyName = "EmployeeName";
            this.EmployeeName.HeaderText = "姓名";
            this.EmployeeName.Name = "EmployeeName";
            this.EmployeeName.ReadOnly = true;
            this.EmployeeName.Width = 60;
            // 
            // CardID
            // 
            this.CardID.DataPropertyName = "CardID";
            this.CardID.HeaderText = "卡号";
            this.CardID.Name = "CardID";
            this.CardID.ReadOnly = true;
            // 
            // TerminalName
            // 
            this.TerminalName.DataPropertyName = "TerminalName";
            this.TerminalName.HeaderText = "控制器名称";
            this.TerminalName.Name = "TerminalName";
            this.TerminalName.ReadOnly = true;
            // 
            // DoorName
            // 
            this.DoorName.DataPropertyName = "DoorName";
            this.DoorName.HeaderText = "门名称";
            this.DoorName.Name = "DoorName";
            this.DoorName.ReadOnly = true;
            // 
            // TimeNum
            // 
            this.TimeNum.DataPropertyName = "TimeNum";
            this.TimeNum.HeaderText = "时段";
            this.TimeNum.Name = "TimeNum";
            this.TimeNum.ReadOnly = true;
            this.TimeNum.Visible = false;
            // 
            // Warrant
            // 
            this.Warrant.DataPropertyName = "Warrant";
            this.Warrant.HeaderText = "权限";
            this.Warrant.Name = "Warrant";
            this.Warrant.ReadOnly = true;
            this.Warrant.Visible = false;
            this.Warrant.Width = 60;
            // 
            // 权限
            // 
            this.权限.HeaderText = "权限";
            this.权限.Name = "权限";
            this.权限.ReadOnly = true;
            // 
            // FirstCard
            // 
            this.FirstCard.DataPropertyName = "FirstCard";
            this.FirstCard.HeaderText = "首卡";
            this.FirstCard.Name = "FirstCard";
            this.FirstCard.ReadOnly = true;
            this.FirstCard.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.FirstCard.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.FirstCard.Width = 50;
            // 
            // dFlag
            // 
            this.dFlag.DataPropertyName = "dFlag";
            this.dFlag.HeaderText = "已同步";
            this.dFlag.Name = "dFlag";
            this.dFlag.ReadOnly = true;
            this.dFlag.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dFlag.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.dFlag.Width = 50;
            // 
            // DeleteWarrant
            // 
            this.DeleteWarrant.HeaderText = "";
            this.DeleteWarrant.Image = ((System.Drawing.Image)(resources.GetObject("DeleteWarrant.Image")));
            this.DeleteWarrant.Name = "DeleteWarrant";
            this.DeleteWarrant.ReadOnly = true;
            this.DeleteWarrant.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.DeleteWarrant.Width = 35;
            // 
            // cmWarrant
            // 
            this.cmWarrant.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDeleteWarrant});
            this.cmWarrant.Name = "cmWarrant";
            this.cmWarrant.Size = new System.Drawing.Size(119, 26);
            // 
            // mnuDeleteWarrant
            // 
            this.mnuDeleteWarrant.Name = "mnuDeleteWarrant";
            this.mnuDeleteWarrant.Size = new System.Drawing.Size(118, 22);
            this.mnuDeleteWarrant.Text = "删除权限";
            this.mnuDeleteWarrant.Click += new System.EventHandler(this.mnuDeleteWarrant_Click);
            // 
            // btnInstepAll
            // 
            this.btnInstepAll.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnInstepAll.ForeColor = System.Drawing.Color.DarkRed;
            this.btnInstepAll.Location = new System.Drawing.Point(473, 93);
            this.btnInstepAll.Name = "btnInstepAll";
            this.btnInstepAll.Size = new System.Drawing.Size(135, 23);
            this.btnInstepAll.TabIndex = 11;
            this.btnInstepAll.Text = "重新同步所有权限";
            this.btnInstepAll.UseVisualStyleBackColor = true;
            this.btnInstepAll.Click += new System.EventHandler(this.btnInstepAll_Click);
            // 
            // lvTerminal
            // 
            this.lvTerminal.BackColor = System.Drawing.SystemColors.Control;
            this.lvTerminal.LargeImageList = this.imageList1;
            this.lvTerminal.Location = new System.Drawing.Point(17, 11);
            this.lvTerminal.Name = "lvTerminal";
            this.lvTerminal.Size = new System.Drawing.Size(343, 119);
            this.lvTerminal.TabIndex = 17;
            this.lvTerminal.UseCompatibleStateImageBehavior = false;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Door.gif");
            this.imageList1.Images.SetKeyName(1, "Employee.gif");
            // 
            // btnSelectTerminal
            // 
            this.btnSelectTerminal.Location = new System.Drawing.Point(376, 64);
            this.btnSelectTerminal.Name = "btnSelectTerminal";
            this.btnSelectTerminal.Size = new System.Drawing.Size(91, 23);
            this.btnSelectTerminal.TabIndex = 18;
            this.btnSelectTerminal.Text = "控制器选择";
            this.btnSelectTerminal.UseVisualStyleBackColor = true;
            this.btnSelectTerminal.Click += new System.EventHandler(this.btnSelectTerminal_Click);
            // 
            // btnQuery
            // 
            this.btnQuery.Location = new System.Drawing.Point(527, 62);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(81, 23);
            this.btnQuery.TabIndex = 19;
            this.btnQuery.Text = "查询";
            this.btnQuery.UseVisualStyleBackColor = true;
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // ucCommTrans1
            // 
            this.ucCommTrans1.BackColor = System.Drawing.Color.Transparent;
            this.ucCommTrans1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ucCommTrans1.BackgroundImage")));
            this.ucCommTrans1.Location = new System.Drawing.Point(349, 227);
            this.ucCommTrans1.Name = "ucCommTrans1";
            this.ucCommTrans1.Size = new System.Drawing.Size(33, 29);
            this.ucCommTrans1.TabIndex = 20;
            this.ucCommTrans1.Visible = false;
            // 
            // frmWarrantList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(731, 483);
            this.Controls.Add(this.ucCommTrans1);
            this.Controls.Add(this.btnQuery);
            this.Controls.Add(this.lvTerminal);
            this.Controls.Add(this.dgData);
            this.Controls.Add(this.cmbWarrantType);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnInstepAll);
            this.Controls.Add(this.btnInstep);
            this.Controls.Add(this.btnSelectTerminal);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmWarrantList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "权限列表";
            this.Load += new System.EventHandler(this.frmWarrantList_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgData)).EndInit();
            this.cmWarrant.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Every query, update and delete on this form goes through this single ADOFactory
        /// instance.
        /// </summary>
        ADOFactory dal = new ADOFactory();
        public frmWarrantList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Comma-separated "terminal-door" entries, such as "3-1,3-2,5-1". GetData matches the
        /// whole entry, and btnInstepAll_Click uses only the part before '-'.
        /// </summary>
        private string _TerminalNumList = "";
        /// <summary>
        /// Setting this does not fill lvTerminal, so GetData and the sync buttons still stop with a
        /// message until a controller has been picked through btnSelectTerminal_Click.
        /// </summary>
        public string TerminalNumList
        {
            get { return _TerminalNumList; }
            set { _TerminalNumList = value; }
        }
        /// <summary>
        /// The empty SelectedIndexChanged handler means setting the filter here runs no query; the
        /// grid stays empty until Query is clicked. For operator role 1 only the single sync button
        /// is hidden.
        /// </summary>
        private void frmWarrantList_Load(object sender, EventArgs e)
        {
            cmbWarrantType.SelectedIndex = 1;
            if (frmLogin.GetOperaRole() == 1)
            {
                btnInstep.Visible = false;
            }
        }

        private void GetData()
        {
            if (lvTerminal.Items.Count == 0)
            {
                MessageBox.Show("请选择控制器信息！", "权限设置", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            // "1=1" lets each optional filter below be appended with a leading " and".
            string SQL = "Select * from vWarrant Where 1=1";
            if (cmbWarrantType.SelectedIndex > 0)
            {
                // The index is shifted down by one: index 1 gives dFlag = 0 and index 2 gives
                // dFlag = 1.
                SQL += " and dFlag = " + Convert.ToString(cmbWarrantType.SelectedIndex - 1);
            }
            if (_TerminalNumList.Length > 0)
            {
                // Apostrophes are doubled before commas become "','", so "3-1,5-2" ends as in
                // ('3-1','5-2').
                SQL += " and cstr(TerminalNum) + '-' + cstr(DoorNum) in ('" + _TerminalNumList.Replace("'", "''").Replace(",", "','") + "')";
            }
            // On the network database the same text must call the schema-qualified dbo.cstr.
            if (gFunction.Reg.isNet_DataBase())
            {
                SQL = SQL.Replace("cstr", "dbo.cstr");
            }
            DataSet ds = dal.GetDataSet(SQL + "  Order by CardID");

            // The copy keeps vWarrant's schema so that expanded group rows can be added to it;
            // tmpDs is what the grid finally binds to.
            DataSet tmpDs = ds.Copy();
            ds.Dispose();
            // Same filters and order, but on the group view; in these rows CardID holds the group
            // ID looked up just below.
            ds = dal.GetDataSet(SQL.Replace("vWarrant", "vGroupWarrant") + "  Order by CardID");
            foreach (DataRow groupRow in ds.Tables[0].Rows)
            {
                DataSet groupDs = dal.GetDataSet("Select * from sGroup Where GroupID = " + groupRow["CardID"]);
                // Group rows with no matching sGroup record add nothing.
                if (groupDs.Tables[0].Rows.Count > 0)
                {
                    string GroupMember = groupRow["GroupMember"].ToString();
                    // GroupMember is a comma list of Accounts, normalized by ToSqlValueList into
                    // an IN list.
                    DataSet empDs = dal.GetDataSet("Select * from sEmployee Where Account in (" + ToSqlValueList(GroupMember) + ")");
                    if (empDs.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow empRow in empDs.Tables[0].Rows)
                        {
                            // ID is not assigned here; both delete handlers treat a DBNull ID as a
                            // group permission and refuse to delete it.
                            DataRow nRow = tmpDs.Tables[0].NewRow();
                            nRow["Account"] = empRow["Account"];
                            nRow["CardID"] = empRow["CardID"];
                            nRow["EmployeeID"] = empRow["EmployeeID"];
                            nRow["EmployeeName"] = empRow["EmployeeName"];
                            nRow["DepartmentID"] = empRow["DepartmentID"];
                            nRow["DepartmentName"] = "";
                            nRow["TerminalNum"] = groupRow["TerminalNum"];
                            nRow["TerminalName"] = groupRow["TerminalName"];
                            nRow["DoorNum"] = groupRow["DoorNum"];
                            nRow["DoorName"] = groupRow["DoorName"];
                            nRow["TimeNum"] = groupRow["TimeNum"];
                            nRow["Warrant"] = groupRow["Warrant"];
                            nRow["dFlag"] = groupRow["dFlag"];

                            // The scan covers direct rows and group rows added earlier. An
                            // employee already granted the same terminal and door appears once,
                            // and the direct row wins because direct rows were loaded first.
                            bool dr = true;
                            foreach (DataRow r in tmpDs.Tables[0].Rows)
                            {
                                if (r["Account"].Equals(nRow["Account"]) && r["TerminalNum"].Equals(nRow["TerminalNum"]) && r["DoorNum"].Equals(nRow["DoorNum"]))
                                {
                                    dr = false;
                                    break;
                                }

                            }
                            if (dr) tmpDs.Tables[0].Rows.Add(nRow);
                        }
                    }
                    empDs.Dispose();
                }
                groupDs.Dispose();
            }
            // Without this the grid would add columns for every view field; only the designer
            // columns bound by DataPropertyName are shown.
            dgData.AutoGenerateColumns = false;
            dgData.DataSource = tmpDs.Tables[0];
            ds.Dispose();
        }

        /// <summary>
        /// Builds the body of an IN list. Numeric items are emitted bare; other items lose one pair
        /// of surrounding quotes and are re-quoted with doubled apostrophes. For example "12,
        /// 'a''b', x" gives "12,'a''b','x'", and an empty input gives "''".
        /// </summary>
        private static string ToSqlValueList(string list)
        {
            List<string> items = new List<string>();
            foreach (string part in list.Split(','))
            {
                string item = part.Trim();
                long number;
                if (long.TryParse(item, out number))
                {
                    items.Add(number.ToString());
                    continue;
                }
                if (item.Length >= 2 && item.StartsWith("'") && item.EndsWith("'"))
                {
                    item = item.Substring(1, item.Length - 2).Replace("''", "'");
                }
                items.Add("'" + item.Replace("'", "''") + "'");
            }
            return string.Join(",", items);
        }

        /// <summary>
        /// A click anywhere selects the whole row; only the last (image) column starts a delete.
        /// </summary>
        private void dgData_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (dgData.CurrentCell == null) return;
            dgData.ClearSelection();
            dgData.CurrentRow.Selected = true;

            if (dgData.CurrentCell.ColumnIndex == dgData.ColumnCount - 1)
            {
                if (dgData.CurrentRow.Cells["ID"].Value is DBNull)
                {
                    MessageBox.Show("这是一条组权限，不允许删除！", "删除权限", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                DialogResult myresult = MessageBox.Show("确定删除此条权限信息吗？", "删除权限", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (myresult == DialogResult.No)
                {
                    return;
                }
                int RowID = Convert.ToInt32(dgData.CurrentRow.Cells["ID"].Value);
                DelRecord(RowID);
            }

        }

        /// <summary>
        /// Deletes one row by ID and then re-runs GetData with the current filters, so the grid
        /// reflects the database again.
        /// </summary>
        private void DelRecord(int ID)
        {
            dal.UpdateRecordset("Delete from mWarrant Where ID = " + ID);
            GetData();
        }
        private void cmbWarrantType_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs after each bind and recomputes the unbound text column. Warrant 0 means no passage,
        /// 1 means free passage, and any other value names the time slot. For example Warrant 2
        /// with TimeNum 3 gives "按时段3通行".
        /// </summary>
        private void dgData_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            for (int nLoop = 0; nLoop < dgData.RowCount; ++nLoop)
            {
                if (dgData.Rows[nLoop].Cells["Warrant"].Value.ToString().Equals("0"))
                    dgData.Rows[nLoop].Cells["权限"].Value = "禁止通行";
                else if (dgData.Rows[nLoop].Cells["Warrant"].Value.ToString().Equals("1"))
                    dgData.Rows[nLoop].Cells["权限"].Value = "自由通行";
                else
                    dgData.Rows[nLoop].Cells["权限"].Value = "按时段" + dgData.Rows[nLoop].Cells["TimeNum"].Value + "通行";
            }
        }

        /// <summary>
        /// A right-click on a row adds it to the selection without clearing rows already selected.
        /// The menu is then shown at the pointer, relative to the grid.
        /// </summary>
        private void dgData_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            DataGridView.HitTestInfo CellInfo = dgData.HitTest(e.X, e.Y);
            if (CellInfo.RowIndex >= 0)
            {
                dgData.Rows[CellInfo.RowIndex].Selected = true;
                cmWarrant.Show((Control)sender, new Point(e.X, e.Y));
            }
        }

        /// <summary>
        /// Issues one DELETE per selected row that has an ID, silently skipping group-derived rows,
        /// then reloads once.
        /// </summary>
        private void mnuDeleteWarrant_Click(object sender, EventArgs e)
        {
            DialogResult myresult = MessageBox.Show("确定删除选定权限信息吗？\r\n（由组继承来的权限将不被删除！）", "删除权限", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (myresult == DialogResult.Cancel) return;

            for (int nLoop = 0; nLoop < dgData.SelectedRows.Count; ++nLoop)
            {
                if (!(dgData.SelectedRows[nLoop].Cells["ID"].Value is DBNull))
                {
                    int RowID = Convert.ToInt32(dgData.SelectedRows[nLoop].Cells["ID"].Value);
                    dal.UpdateRecordset("Delete from mWarrant Where ID = " + RowID);
                }
            }
            GetData();

        }

        /// <summary>
        /// Sends nothing itself. Setting DialogResult closes this modal form and returns OK to the
        /// code that showed it.
        /// </summary>
        private void btnInstep_Click(object sender, EventArgs e)
        {
            if (lvTerminal.Items.Count == 0)
            {
                MessageBox.Show("请选择控制器信息！", "权限设置", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Resets dFlag for every door of each listed controller, because the UPDATE filters on
        /// TerminalNum only. A controller that appears in several entries, as in "3-1,3-2", is
        /// updated once per entry.
        /// </summary>
        private void btnInstepAll_Click(object sender, EventArgs e)
        {
            if (lvTerminal.Items.Count == 0)
            {
                MessageBox.Show("请选择控制器信息！", "权限设置", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            for (int n = 0; n < _TerminalNumList.Split(',').Length; ++n)
            {
                dal.UpdateRecordset("Update mWarrant Set dFlag = 0 Where TerminalNum in (" + Convert.ToInt32(_TerminalNumList.Split(',')[n].Split('-')[0]) + ")");
            }
            // An entry is skipped when an earlier entry has the same controller number, so a
            // controller with several doors is signalled once.
            string[] strings = _TerminalNumList.Split(',');
            for (int i = 0; i < strings.Length; i++)
            {
                var tNum = Convert.ToInt32(strings[i].Split('-')[0]);
                bool Repeated = false;
                for (int j = 0; j < i; j++)
                {
                    if (Convert.ToInt32(strings[j].Split('-')[0]) == tNum)
                    {
                        Repeated = true;
                        break;
                    }
                }
                if(Repeated) continue;
                // Defaults used when sTerminal has no row for the controller.
                string Terminal = "";
                int Port = 1001;
                string CommPara = "9600,n,8,1";
                DataSet td1 = dal.GetDataSet("Select * from sTerminal Where TerminalNum = " + tNum);
                if (td1.Tables[0].Rows.Count > 0)
                {
                    // tComID holds either an IP address or a serial port number; IsValidIP chooses
                    // the transport below.
                    Terminal = td1.Tables[0].Rows[0]["tComID"].ToString();
                    if (td1.Tables[0].Rows[0]["PortNum"].ToString().Length > 0)
                    {
                        // A blank PortNum keeps the default 1001.
                        Port = Convert.ToInt32(td1.Tables[0].Rows[0]["PortNum"]);
                    }
                    // BaudRate replaces the whole serial parameter string, not only the speed.
                    CommPara = td1.Tables[0].Rows[0]["BaudRate"].ToString();
                }
                td1.Dispose();

                if (gFunction.Match.IsValidIP(Terminal))
                {//网口
                    ucCommTrans1.NetTrans(tNum, Terminal, (byte)0x12, 0, null, Port);
                }
                else
                {//串口
                    // tComID is converted to the port number here; the last argument is a 3000
                    // timeout.
                    ucCommTrans1.ComTrans(tNum, Convert.ToInt32(Terminal), CommPara, (byte)0x12, 0, null, 3000);
                }
            }
            // Closes with OK only after the command has gone to each distinct controller.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Only a confirmed selection replaces the list; the grid is not re-queried until Query is
        /// clicked.
        /// </summary>
        private void btnSelectTerminal_Click(object sender, EventArgs e)
        {
            IxroTia.Terminal.frmTerminalList frmTL = new IxroTia.Terminal.frmTerminalList();
            DialogResult dr = frmTL.ShowDialog();
            if (dr == DialogResult.OK)
            {
                lvTerminal.Items.Clear();
                lvTerminal.Tag = frmTL.TerminalNumList;
                _TerminalNumList = frmTL.TerminalNumList;
                for (int i = 0; i < frmTL.TerminalNumShowList.Split(',').Length; ++i)
                {
                    // Each display entry becomes an icon using image 0, with '-' turned into a
                    // line break so both parts show on separate lines.
                    lvTerminal.Items.Add(new ListViewItem(frmTL.TerminalNumShowList.Split(',')[i].Replace("-", "\r\n"), 0));
                }
            }
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            this.GetData();
        }

    }


}
