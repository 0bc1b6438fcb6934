namespace IxroTia.Account
{
    partial class frmAccount
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAccount));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tvData = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.dgData = new System.Windows.Forms.DataGridView();
            this.Account = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EmployeeID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EmployeeName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CardID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.xCardType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Remark = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.rbAll = new System.Windows.Forms.RadioButton();
            this.rbNone = new System.Windows.Forms.RadioButton();
            this.cmDepartment = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuNewDepartment = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteDepartment = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuNewAccount = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuReName = new System.Windows.Forms.ToolStripMenuItem();
            this.btnImportData = new System.Windows.Forms.Button();
            this.cmEmployee = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.txtInfo = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuEditEmployee = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteEmployee = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAccountManager = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDisCard = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuChangeCard = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLoss = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDissmiss = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuRevoke = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuConvertDepartment = new System.Windows.Forms.ToolStripMenuItem();
            this.btnQuery = new System.Windows.Forms.Button();
            this.btnNewDepartment = new System.Windows.Forms.Button();
            this.btnNewEmployee = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dgData)).BeginInit();
            this.cmDepartment.SuspendLayout();
            this.cmEmployee.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvData
            // 
            this.tvData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tvData.BackColor = System.Drawing.SystemColors.Control;
            this.tvData.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tvData.HideSelection = false;
            this.tvData.ImageIndex = 0;
            this.tvData.ImageList = this.imageList1;
            this.tvData.ItemHeight = 18;
            this.tvData.LabelEdit = true;
            this.tvData.Location = new System.Drawing.Point(12, 34);
            this.tvData.Name = "tvData";
            this.tvData.SelectedImageIndex = 0;
            this.tvData.Size = new System.Drawing.Size(191, 462);
            this.tvData.TabIndex = 6;
            this.tvData.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.tvData_AfterLabelEdit);
            this.tvData.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvData_NodeMouseClick);
            this.tvData.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvData_MouseDown);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Group.gif");
            this.imageList1.Images.SetKeyName(1, "Department.gif");
            // 
            // dgData
            // 
            this.dgData.AllowUserToAddRows = false;
            this.dgData.AllowUserToDeleteRows = false;
            this.dgData.AllowUserToOrderColumns = true;
            this.dgData.AllowUserToResizeColumns = false;
            this.dgData.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            this.dgData.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgData.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgData.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgData.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgData.ColumnHeadersHeight = 18;
            this.dgData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Account,
            this.EmployeeID,
            this.EmployeeName,
            this.CardID,
            this.xCardType,
            this.Status,
            this.Remark});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgData.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgData.GridColor = System.Drawing.SystemColors.Control;
            this.dgData.Location = new System.Drawing.Point(209, 34);
            this.dgData.Name = "dgData";
            this.dgData.ReadOnly = true;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgData.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgData.RowHeadersWidth = 21;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgData.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dgData.RowTemplate.Height = 18;
            this.dgData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgData.ShowCellToolTips = false;
            this.dgData.Size = new System.Drawing.Size(617, 462);
            this.dgData.TabIndex = 7;
            this.dgData.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgData_MouseDown);
            this.dgData.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgData_DataBindingComplete);
            this.dgData.DoubleClick += new System.EventHandler(this.dgData_DoubleClick);
            // 
            // Account
            // 
            this.Account.DataPropertyName = "Account";
            this.Account.HeaderText = "Account";
            this.Account.Name = "Account";
            this.Account.ReadOnly = true;
            this.Account.Visible = false;
            // 
            // EmployeeID
            // 
            this.EmployeeID.DataPropertyName = "EmployeeID";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.EmployeeID.DefaultCellStyle = dataGridViewCellStyle6;
            this.EmployeeID.HeaderText = "编号";
            this.EmployeeID.Name = "EmployeeID";
            this.EmployeeID.ReadOnly = true;
            this.EmployeeID.Width = 75;
            // 
            // EmployeeName
            // 
            this.EmployeeName.DataPropertyName = "EmployeeName";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.EmployeeName.DefaultCellStyle = dataGridViewCellStyle7;
            this.EmployeeName.HeaderText = "姓名";
            this.EmployeeName.Name = "EmployeeName";
            this.EmployeeName.ReadOnly = true;
            // 
            // CardID
            // 
            this.CardID.DataPropertyName = "CardID";
            this.CardID.HeaderText = "卡号";
            this.CardID.Name = "CardID";
            this.CardID.ReadOnly = true;
            // 
            // xCardType
            // 
            this.xCardType.DataPropertyName = "xCardType";
            this.xCardType.HeaderText = "卡类型";
            this.xCardType.Name = "xCardType";
            this.xCardType.ReadOnly = true;
            this.xCardType.Width = 125;
            // 
            // Status
            // 
            this.Status.DataPropertyName = "Status";
            this.Status.HeaderText = "Status";
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            this.Status.Visible = false;
            // 
            // Remark
            // 
            this.Remark.DataPropertyName = "Remark";
            this.Remark.HeaderText = "备注";
            this.Remark.Name = "Remark";
            this.Remark.ReadOnly = true;
            this.Remark.Width = 175;
            // 
            // rbAll
            // 
            this.rbAll.AutoSize = true;
            this.rbAll.Checked = true;
            this.rbAll.Location = new System.Drawing.Point(209, 12);
            this.rbAll.Name = "rbAll";
            this.rbAll.Size = new System.Drawing.Size(95, 16);
            this.rbAll.TabIndex = 9;
            this.rbAll.TabStop = true;
            this.rbAll.Text = "显示全部人员";
            this.rbAll.UseVisualStyleBackColor = true;
            this.rbAll.CheckedChanged += new System.EventHandler(this.rbAll_CheckedChanged);
            // 
            // rbNone
            // 
            this.rbNone.AutoSize = true;
            this.rbNone.Location = new System.Drawing.Point(310, 12);
            this.rbNone.Name = "rbNone";
            this.rbNone.Size = new System.Drawing.Size(119, 16);
            this.rbNone.TabIndex = 10;
            this.rbNone.Text = "仅显示未发卡人员";
            this.rbNone.UseVisualStyleBackColor = true;
            this.rbNone.CheckedChanged += new System.EventHandler(this.rbNone_CheckedChanged);
            // 
            // cmDepartment
            // 
            this.cmDepartment.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuNewDepartment,
            this.mnuDeleteDepartment,
            this.toolStripSeparator1,
            this.mnuNewAccount,
            this.mnuReName});
            this.cmDepartment.Name = "contextMenuStrip1";
            this.cmDepartment.Size = new System.Drawing.Size(135, 98);
            // 
            // mnuNewDepartment
            // 
            this.mnuNewDepartment.Name = "mnuNewDepartment";
            this.mnuNewDepartment.Size = new System.Drawing.Size(134, 22);
            this.mnuNewDepartment.Text = "新增子部门";
            this.mnuNewDepartment.Click += new System.EventHandler(this.mnuNewDepartment_Click);
            // 
            // mnuDeleteDepartment
            // 
            this.mnuDeleteDepartment.Name = "mnuDeleteDepartment";
            this.mnuDeleteDepartment.Size = new System.Drawing.Size(134, 22);
            this.mnuDeleteDepartment.Text = "删除部门";
            this.mnuDeleteDepartment.Click += new System.EventHandler(this.mnuDeleteDepartment_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(131, 6);
            // 
            // mnuNewAccount
            // 
            this.mnuNewAccount.Name = "mnuNewAccount";
            this.mnuNewAccount.Size = new System.Drawing.Size(134, 22);
            this.mnuNewAccount.Text = "新增人员";
            this.mnuNewAccount.Click += new System.EventHandler(this.mnuNewAccount_Click);
            // 
            // mnuReName
            // 
            this.mnuReName.Name = "mnuReName";
            this.mnuReName.Size = new System.Drawing.Size(134, 22);
            this.mnuReName.Text = "重命名";
            this.mnuReName.Click += new System.EventHandler(this.mnuReName_Click);
            // 
            // btnImportData
            // 
            this.btnImportData.Location = new System.Drawing.Point(557, 9);
            this.btnImportData.Name = "btnImportData";
            this.btnImportData.Size = new System.Drawing.Size(100, 23);
            this.btnImportData.TabIndex = 11;
            this.btnImportData.Text = "导入人员信息";
            this.btnImportData.UseVisualStyleBackColor = true;
            this.btnImportData.Click += new System.EventHandler(this.btnImportData_Click);
            // 
            // cmEmployee
            // 
            this.cmEmployee.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.txtInfo,
            this.toolStripSeparator6,
            this.mnuEditEmployee,
            this.mnuDeleteEmployee,
            this.mnuAccountManager,
            this.mnuConvertDepartment});
            this.cmEmployee.Name = "cmEmployee";
            this.cmEmployee.Size = new System.Drawing.Size(161, 121);
            // 
            // txtInfo
            // 
            this.txtInfo.BackColor = System.Drawing.SystemColors.Window;
            this.txtInfo.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.txtInfo.Name = "txtInfo";
            this.txtInfo.ReadOnly = true;
            this.txtInfo.Size = new System.Drawing.Size(100, 21);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(157, 6);
            // 
            // mnuEditEmployee
            // 
            this.mnuEditEmployee.Name = "mnuEditEmployee";
            this.mnuEditEmployee.Size = new System.Drawing.Size(160, 22);
            this.mnuEditEmployee.Text = "编辑";
            this.mnuEditEmployee.Click += new System.EventHandler(this.mnuEditEmployee_Click);
            // 
            // mnuDeleteEmployee
            // 
            this.mnuDeleteEmployee.Name = "mnuDeleteEmployee";
            this.mnuDeleteEmployee.Size = new System.Drawing.Size(160, 22);
            this.mnuDeleteEmployee.Text = "删除";
            this.mnuDeleteEmployee.Click += new System.EventHandler(this.mnuDeleteEmployee_Click);
            // 
            // mnuAccountManager
            // 
            this.mnuAccountManager.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDisCard,
            this.toolStripSeparator2,
            this.mnuChangeCard,
            this.mnuLoss,
            this.mnuDissmiss,
            this.toolStripSeparator7,
            this.mnuRevoke});
            this.mnuAccountManager.Name = "mnuAccountManager";
            this.mnuAccountManager.Size = new System.Drawing.Size(160, 22);
            this.mnuAccountManager.Text = "帐户管理";
            // 
            // mnuDisCard
            // 
            this.mnuDisCard.Name = "mnuDisCard";
            this.mnuDisCard.Size = new System.Drawing.Size(98, 22);
            this.mnuDisCard.Text = "发卡";
            this.mnuDisCard.Click += new System.EventHandler(this.mnuChangeCard_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(95, 6);
            // 
            // mnuChangeCard
            // 
            this.mnuChangeCard.Name = "mnuChangeCard";
            this.mnuChangeCard.Size = new System.Drawing.Size(98, 22);
            this.mnuChangeCard.Text = "换卡";
            this.mnuChangeCard.Click += new System.EventHandler(this.mnuChangeCard_Click);
            // 
            // mnuLoss
            // 
            this.mnuLoss.Name = "mnuLoss";
            this.mnuLoss.Size = new System.Drawing.Size(98, 22);
            this.mnuLoss.Text = "挂失";
            this.mnuLoss.Click += new System.EventHandler(this.mnuLoss_Click);
            // 
            // mnuDissmiss
            // 
            this.mnuDissmiss.Name = "mnuDissmiss";
            this.mnuDissmiss.Size = new System.Drawing.Size(98, 22);
            this.mnuDissmiss.Text = "解挂";
            this.mnuDissmiss.Click += new System.EventHandler(this.mnuDissmiss_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(95, 6);
            // 
            // mnuRevoke
            // 
            this.mnuRevoke.Name = "mnuRevoke";
            this.mnuRevoke.Size = new System.Drawing.Size(98, 22);
            this.mnuRevoke.Text = "销户";
            this.mnuRevoke.Click += new System.EventHandler(this.mnuRevoke_Click);
            // 
            // mnuConvertDepartment
            // 
            this.mnuConvertDepartment.Name = "mnuConvertDepartment";
            this.mnuConvertDepartment.Size = new System.Drawing.Size(160, 22);
            this.mnuConvertDepartment.Text = "转换部门";
            this.mnuConvertDepartment.Click += new System.EventHandler(this.mnuChangeDepartment_Click);
            // 
            // btnQuery
            // 
            this.btnQuery.Location = new System.Drawing.Point(457, 9);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(94, 23);
            this.btnQuery.TabIndex = 12;
            this.btnQuery.Text = "卡信息查询";
            this.btnQuery.UseVisualStyleBackColor = true;
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // btnNewDepartment
            // 
            this.btnNewDepartment.Location = new System.Drawing.Point(28, 9);
            this.btnNewDepartment.Name = "btnNewDepartment";
            this.btnNewDepartment.Size = new System.Drawing.Size(75, 23);
            this.btnNewDepartment.TabIndex = 13;
            this.btnNewDepartment.Text = "新增部门";
            this.btnNewDepartment.UseVisualStyleBackColor = true;
            this.btnNewDepartment.Click += new System.EventHandler(this.btnNewDepartment_Click);
            // 
            // btnNewEmployee
            // 
            this.btnNewEmployee.Location = new System.Drawing.Point(109, 9);
            this.btnNewEmployee.Name = "btnNewEmployee";
            this.btnNewEmployee.Size = new System.Drawing.Size(75, 23);
            this.btnNewEmployee.TabIndex = 14;
            this.btnNewEmployee.Text = "新增人员";
            this.btnNewEmployee.UseVisualStyleBackColor = true;
            this.btnNewEmployee.Click += new System.EventHandler(this.btnNewEmployee_Click);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // frmAccount
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(838, 508);
            this.Controls.Add(this.btnNewEmployee);
            this.Controls.Add(this.btnNewDepartment);
            this.Controls.Add(this.dgData);
            this.Controls.Add(this.tvData);
            this.Controls.Add(this.btnQuery);
            this.Controls.Add(this.rbAll);
            this.Controls.Add(this.rbNone);
            this.Controls.Add(this.btnImportData);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAccount";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "门禁卡管理";
            this.Load += new System.EventHandler(this.frmAccount_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgData)).EndInit();
            this.cmDepartment.ResumeLayout(false);
            this.cmEmployee.ResumeLayout(false);
            this.cmEmployee.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TreeView tvData;
        private System.Windows.Forms.DataGridView dgData;
        private System.Windows.Forms.RadioButton rbAll;
        private System.Windows.Forms.RadioButton rbNone;
        private System.Windows.Forms.ContextMenuStrip cmDepartment;
        private System.Windows.Forms.ToolStripMenuItem mnuNewDepartment;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteDepartment;
        private System.Windows.Forms.Button btnImportData;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuNewAccount;
        private System.Windows.Forms.ContextMenuStrip cmEmployee;
        private System.Windows.Forms.ToolStripTextBox txtInfo;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem mnuConvertDepartment;
        private System.Windows.Forms.ToolStripMenuItem mnuAccountManager;
        private System.Windows.Forms.ToolStripMenuItem mnuChangeCard;
        private System.Windows.Forms.ToolStripMenuItem mnuLoss;
        private System.Windows.Forms.ToolStripMenuItem mnuDissmiss;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem mnuRevoke;
        private System.Windows.Forms.ToolStripMenuItem mnuDisCard;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripMenuItem mnuReName;
        private System.Windows.Forms.ToolStripMenuItem mnuEditEmployee;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteEmployee;
        private System.Windows.Forms.Button btnQuery;
        private System.Windows.Forms.Button btnNewDepartment;
        private System.Windows.Forms.Button btnNewEmployee;
        private System.Windows.Forms.DataGridViewTextBoxColumn Account;
        private System.Windows.Forms.DataGridViewTextBoxColumn EmployeeID;
        private System.Windows.Forms.DataGridViewTextBoxColumn EmployeeName;
        private System.Windows.Forms.DataGridViewTextBoxColumn CardID;
        private System.Windows.Forms.DataGridViewTextBoxColumn xCardType;
        private System.Windows.Forms.DataGridViewTextBoxColumn Status;
        private System.Windows.Forms.DataGridViewTextBoxColumn Remark;
        private System.Windows.Forms.Timer timer1;
    }
}
