namespace IxroTia.Terminal
{
    partial class frmNetDeviceList7878
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnSearchNode = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnChangeIP = new System.Windows.Forms.Button();
            this.btnConfig = new System.Windows.Forms.Button();
            this.dgData = new System.Windows.Forms.DataGridView();
            this.xTerminalNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.xIP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.xMac = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.xPort = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.xGateWay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.xSubNet = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.xDesIP = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.xDesIP2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.xDesPort = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.xDeviceType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.btnSearchByIP = new System.Windows.Forms.Button();
            this.btnInitDevice = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgData)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSearchNode
            // 
            this.btnSearchNode.Location = new System.Drawing.Point(36, 301);
            this.btnSearchNode.Name = "btnSearchNode";
            this.btnSearchNode.Size = new System.Drawing.Size(88, 23);
            this.btnSearchNode.TabIndex = 10;
            this.btnSearchNode.Text = "搜索设备";
            this.btnSearchNode.UseVisualStyleBackColor = true;
            this.btnSearchNode.Click += new System.EventHandler(this.btnSearchNode_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(597, 301);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(88, 23);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "确定选择";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Visible = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnChangeIP
            // 
            this.btnChangeIP.Location = new System.Drawing.Point(275, 301);
            this.btnChangeIP.Name = "btnChangeIP";
            this.btnChangeIP.Size = new System.Drawing.Size(88, 23);
            this.btnChangeIP.TabIndex = 7;
            this.btnChangeIP.Text = "修改IP地址";
            this.btnChangeIP.UseVisualStyleBackColor = true;
            this.btnChangeIP.Visible = false;
            this.btnChangeIP.Click += new System.EventHandler(this.btnChangeIP_Click);
            // 
            // btnConfig
            // 
            this.btnConfig.Location = new System.Drawing.Point(369, 301);
            this.btnConfig.Name = "btnConfig";
            this.btnConfig.Size = new System.Drawing.Size(88, 23);
            this.btnConfig.TabIndex = 12;
            this.btnConfig.Text = "修改通讯配置";
            this.btnConfig.UseVisualStyleBackColor = true;
            this.btnConfig.Visible = false;
            this.btnConfig.Click += new System.EventHandler(this.btnConfig_Click);
            // 
            // dgData
            // 
            this.dgData.AllowUserToAddRows = false;
            this.dgData.AllowUserToDeleteRows = false;
            this.dgData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgData.BackgroundColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgData.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.xTerminalNum,
            this.xIP,
            this.xMac,
            this.xPort,
            this.xGateWay,
            this.xSubNet,
            this.xDesIP,
            this.xDesIP2,
            this.xDesPort,
            this.xDeviceType});
            this.dgData.GridColor = System.Drawing.SystemColors.Control;
            this.dgData.Location = new System.Drawing.Point(14, 12);
            this.dgData.MultiSelect = false;
            this.dgData.Name = "dgData";
            this.dgData.ReadOnly = true;
            this.dgData.RowHeadersWidth = 21;
            this.dgData.RowTemplate.Height = 18;
            this.dgData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgData.Size = new System.Drawing.Size(968, 273);
            this.dgData.TabIndex = 13;
            this.dgData.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgData_MouseDown);
            this.dgData.DoubleClick += new System.EventHandler(this.dgData_DoubleClick);
            // 
            // xTerminalNum
            // 
            this.xTerminalNum.DataPropertyName = "xTerminalNum";
            this.xTerminalNum.HeaderText = "控制器编号";
            this.xTerminalNum.Name = "xTerminalNum";
            this.xTerminalNum.ReadOnly = true;
            this.xTerminalNum.Width = 90;
            // 
            // xIP
            // 
            this.xIP.DataPropertyName = "xIP";
            this.xIP.HeaderText = "设备IP地址";
            this.xIP.Name = "xIP";
            this.xIP.ReadOnly = true;
            // 
            // xMac
            // 
            this.xMac.DataPropertyName = "xMac";
            this.xMac.HeaderText = "设备MAC地址";
            this.xMac.Name = "xMac";
            this.xMac.ReadOnly = true;
            this.xMac.Width = 150;
            // 
            // xPort
            // 
            this.xPort.DataPropertyName = "xPort";
            this.xPort.HeaderText = "设备端口号";
            this.xPort.Name = "xPort";
            this.xPort.ReadOnly = true;
            this.xPort.Width = 90;
            // 
            // xGateWay
            // 
            this.xGateWay.DataPropertyName = "xGateWay";
            this.xGateWay.HeaderText = "设备网关";
            this.xGateWay.Name = "xGateWay";
            this.xGateWay.ReadOnly = true;
            // 
            // xSubNet
            // 
            this.xSubNet.DataPropertyName = "xSubNet";
            this.xSubNet.HeaderText = "设备子网掩码";
            this.xSubNet.Name = "xSubNet";
            this.xSubNet.ReadOnly = true;
            this.xSubNet.Width = 110;
            // 
            // xDesIP
            // 
            this.xDesIP.DataPropertyName = "xDesIP";
            this.xDesIP.HeaderText = "服务器IP地址";
            this.xDesIP.Name = "xDesIP";
            this.xDesIP.ReadOnly = true;
            // 
            // xDesIP2
            // 
            this.xDesIP2.DataPropertyName = "xDesIP2";
            this.xDesIP2.HeaderText = "2号服务器IP";
            this.xDesIP2.Name = "xDesIP2";
            this.xDesIP2.ReadOnly = true;
            this.xDesIP2.Visible = false;
            // 
            // xDesPort
            // 
            this.xDesPort.DataPropertyName = "xDesPort";
            this.xDesPort.HeaderText = "服务器端口号";
            this.xDesPort.Name = "xDesPort";
            this.xDesPort.ReadOnly = true;
            // 
            // xDeviceType
            // 
            this.xDeviceType.HeaderText = "设备类型";
            this.xDeviceType.Name = "xDeviceType";
            this.xDeviceType.ReadOnly = true;
            this.xDeviceType.Width = 80;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // btnSearchByIP
            // 
            this.btnSearchByIP.Location = new System.Drawing.Point(130, 301);
            this.btnSearchByIP.Name = "btnSearchByIP";
            this.btnSearchByIP.Size = new System.Drawing.Size(86, 23);
            this.btnSearchByIP.TabIndex = 14;
            this.btnSearchByIP.Text = "指定IP搜索";
            this.btnSearchByIP.UseVisualStyleBackColor = true;
            this.btnSearchByIP.Click += new System.EventHandler(this.btnSearchByIP_Click);
            // 
            // btnInitDevice
            // 
            this.btnInitDevice.Location = new System.Drawing.Point(463, 301);
            this.btnInitDevice.Name = "btnInitDevice";
            this.btnInitDevice.Size = new System.Drawing.Size(88, 23);
            this.btnInitDevice.TabIndex = 15;
            this.btnInitDevice.Text = "初始化设备";
            this.btnInitDevice.UseVisualStyleBackColor = true;
            this.btnInitDevice.Click += new System.EventHandler(this.btnInitDevice_Click);
            // 
            // frmNetDeviceList7878
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(994, 341);
            this.Controls.Add(this.btnInitDevice);
            this.Controls.Add(this.btnSearchByIP);
            this.Controls.Add(this.dgData);
            this.Controls.Add(this.btnConfig);
            this.Controls.Add(this.btnSearchNode);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnChangeIP);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNetDeviceList7878";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "通讯转换器列表（双击选择该通讯转换器）";
            this.Load += new System.EventHandler(this.frmNetDeviceList7878_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgData)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button btnSearchNode;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnChangeIP;
        private System.Windows.Forms.Button btnConfig;
        private System.Windows.Forms.DataGridView dgData;
        private System.Windows.Forms.DataGridViewTextBoxColumn xTerminalNum;
        private System.Windows.Forms.DataGridViewTextBoxColumn xIP;
        private System.Windows.Forms.DataGridViewTextBoxColumn xMac;
        private System.Windows.Forms.DataGridViewTextBoxColumn xPort;
        private System.Windows.Forms.DataGridViewTextBoxColumn xGateWay;
        private System.Windows.Forms.DataGridViewTextBoxColumn xSubNet;
        private System.Windows.Forms.DataGridViewTextBoxColumn xDesIP;
        private System.Windows.Forms.DataGridViewTextBoxColumn xDesIP2;
        private System.Windows.Forms.DataGridViewTextBoxColumn xDesPort;
        private System.Windows.Forms.DataGridViewTextBoxColumn xDeviceType;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button btnSearchByIP;
        private System.Windows.Forms.Button btnInitDevice;
    }
}
