namespace IxroTia.Terminal
{
    partial class frmTerminal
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTerminal));
            this.label1 = new System.Windows.Forms.Label();
            this.txtTerminalNum = new System.Windows.Forms.TextBox();
            this.txtTerminalName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtIPA = new System.Windows.Forms.MaskedTextBox();
            this.btnSelect = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.btnTestTerminal = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnExpand = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblCount = new System.Windows.Forms.Label();
            this.gbContent = new System.Windows.Forms.GroupBox();
            this.txtIP = new IPAddressControlLib.IPAddressControl();
            this.txtListenPortNum = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtPortNum = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ucCommTrans1 = new CommTrans.ucCommTrans();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.statusStrip1.SuspendLayout();
            this.gbContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(30, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "控制器编号：";
            // 
            // txtTerminalNum
            // 
            this.txtTerminalNum.Location = new System.Drawing.Point(105, 23);
            this.txtTerminalNum.MaxLength = 5;
            this.txtTerminalNum.Name = "txtTerminalNum";
            this.txtTerminalNum.Size = new System.Drawing.Size(171, 21);
            this.txtTerminalNum.TabIndex = 1;
            this.txtTerminalNum.Leave += new System.EventHandler(this.txtTerminalNum_Leave);
            this.txtTerminalNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtKeyPress);
            // 
            // txtTerminalName
            // 
            this.txtTerminalName.Location = new System.Drawing.Point(105, 50);
            this.txtTerminalName.MaxLength = 50;
            this.txtTerminalName.Name = "txtTerminalName";
            this.txtTerminalName.Size = new System.Drawing.Size(171, 21);
            this.txtTerminalName.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(30, 53);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "控制器名称：";
            // 
            // txtIPA
            // 
            this.txtIPA.Location = new System.Drawing.Point(105, 77);
            this.txtIPA.Mask = "000.000.000.000";
            this.txtIPA.Name = "txtIPA";
            this.txtIPA.PromptChar = ' ';
            this.txtIPA.Size = new System.Drawing.Size(128, 21);
            this.txtIPA.TabIndex = 3;
            this.txtIPA.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new System.Drawing.Point(239, 77);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(37, 21);
            this.btnSelect.TabIndex = 4;
            this.btnSelect.Text = "选取";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 82);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(89, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "控制器IP地址：";
            // 
            // btnTestTerminal
            // 
            this.btnTestTerminal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnTestTerminal.Location = new System.Drawing.Point(21, 167);
            this.btnTestTerminal.Name = "btnTestTerminal";
            this.btnTestTerminal.Size = new System.Drawing.Size(71, 25);
            this.btnTestTerminal.TabIndex = 9;
            this.btnTestTerminal.Text = "通讯测试";
            this.btnTestTerminal.UseVisualStyleBackColor = true;
            this.btnTestTerminal.Click += new System.EventHandler(this.btnTestTerminal_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSave.Location = new System.Drawing.Point(127, 167);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(71, 25);
            this.btnSave.TabIndex = 7;
            this.btnSave.Text = "保存设置";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnExpand
            // 
            this.btnExpand.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnExpand.Location = new System.Drawing.Point(205, 167);
            this.btnExpand.Name = "btnExpand";
            this.btnExpand.Size = new System.Drawing.Size(71, 25);
            this.btnExpand.TabIndex = 8;
            this.btnExpand.Text = "扩展功能";
            this.btnExpand.UseVisualStyleBackColor = true;
            this.btnExpand.Click += new System.EventHandler(this.btnExpand_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsInfo});
            this.statusStrip1.Location = new System.Drawing.Point(0, 231);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(335, 22);
            this.statusStrip1.TabIndex = 11;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tsInfo
            // 
            this.tsInfo.Name = "tsInfo";
            this.tsInfo.Size = new System.Drawing.Size(0, 17);
            // 
            // lblCount
            // 
            this.lblCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCount.AutoSize = true;
            this.lblCount.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCount.ForeColor = System.Drawing.Color.Red;
            this.lblCount.Location = new System.Drawing.Point(297, 237);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(0, 12);
            this.lblCount.TabIndex = 17;
            this.lblCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gbContent
            // 
            this.gbContent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.gbContent.Controls.Add(this.txtIP);
            this.gbContent.Controls.Add(this.txtListenPortNum);
            this.gbContent.Controls.Add(this.label5);
            this.gbContent.Controls.Add(this.txtPortNum);
            this.gbContent.Controls.Add(this.label3);
            this.gbContent.Controls.Add(this.btnSelect);
            this.gbContent.Controls.Add(this.txtIPA);
            this.gbContent.Controls.Add(this.txtTerminalNum);
            this.gbContent.Controls.Add(this.btnExpand);
            this.gbContent.Controls.Add(this.label4);
            this.gbContent.Controls.Add(this.txtTerminalName);
            this.gbContent.Controls.Add(this.btnSave);
            this.gbContent.Controls.Add(this.btnTestTerminal);
            this.gbContent.Controls.Add(this.label1);
            this.gbContent.Controls.Add(this.label2);
            this.gbContent.Location = new System.Drawing.Point(18, 12);
            this.gbContent.Name = "gbContent";
            this.gbContent.Size = new System.Drawing.Size(297, 206);
            this.gbContent.TabIndex = 18;
            this.gbContent.TabStop = false;
            // 
            // txtIP
            // 
            this.txtIP.BackColor = System.Drawing.SystemColors.Window;
            this.txtIP.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtIP.Location = new System.Drawing.Point(114, 81);
            this.txtIP.MinimumSize = new System.Drawing.Size(110, 14);
            this.txtIP.Name = "txtIP";
            this.txtIP.ReadOnly = false;
            this.txtIP.Size = new System.Drawing.Size(110, 14);
            this.txtIP.TabIndex = 14;
            // 
            // txtListenPortNum
            // 
            this.txtListenPortNum.Location = new System.Drawing.Point(105, 132);
            this.txtListenPortNum.MaxLength = 5;
            this.txtListenPortNum.Name = "txtListenPortNum";
            this.txtListenPortNum.Size = new System.Drawing.Size(171, 21);
            this.txtListenPortNum.TabIndex = 6;
            this.txtListenPortNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtKeyPress);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(18, 136);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 12);
            this.label5.TabIndex = 13;
            this.label5.Text = "服务器端口号：";
            // 
            // txtPortNum
            // 
            this.txtPortNum.Location = new System.Drawing.Point(105, 105);
            this.txtPortNum.MaxLength = 5;
            this.txtPortNum.Name = "txtPortNum";
            this.txtPortNum.Size = new System.Drawing.Size(171, 21);
            this.txtPortNum.TabIndex = 5;
            this.txtPortNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtKeyPress);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 109);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(89, 12);
            this.label3.TabIndex = 11;
            this.label3.Text = "控制器端口号：";
            // 
            // ucCommTrans1
            // 
            this.ucCommTrans1.BackColor = System.Drawing.Color.Transparent;
            this.ucCommTrans1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ucCommTrans1.BackgroundImage")));
            this.ucCommTrans1.Location = new System.Drawing.Point(77, 166);
            this.ucCommTrans1.Name = "ucCommTrans1";
            this.ucCommTrans1.Size = new System.Drawing.Size(33, 29);
            this.ucCommTrans1.TabIndex = 19;
            this.ucCommTrans1.Visible = false;
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // frmTerminal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(335, 253);
            this.Controls.Add(this.ucCommTrans1);
            this.Controls.Add(this.gbContent);
            this.Controls.Add(this.lblCount);
            this.Controls.Add(this.statusStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTerminal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "控制器信息 - 基本信息";
            this.Load += new System.EventHandler(this.frmTerminal_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.gbContent.ResumeLayout(false);
            this.gbContent.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtTerminalNum;
        private System.Windows.Forms.TextBox txtTerminalName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnSelect;
        private System.Windows.Forms.MaskedTextBox txtIPA;
        private System.Windows.Forms.Button btnTestTerminal;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnExpand;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tsInfo;
        private System.Windows.Forms.Label lblCount;
        private System.Windows.Forms.GroupBox gbContent;
        private CommTrans.ucCommTrans ucCommTrans1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TextBox txtPortNum;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtListenPortNum;
        private System.Windows.Forms.Label label5;
        private IPAddressControlLib.IPAddressControl txtIP;
    }
}
