namespace MidaDor
{
    partial class DevConfig
    {
        private System.Windows.Forms.Label lblUse;
        private System.Windows.Forms.Label lblDevNum;
        private System.Windows.Forms.Label lblDevId;
        private System.Windows.Forms.Label lblDevName;
        private System.Windows.Forms.Label lblFwIdRev;
        private System.Windows.Forms.Label lblChipId;
        private System.Windows.Forms.Label lblConfigure;
        private System.Windows.Forms.Label lblPackets;
        private System.Windows.Forms.Label lblRunState;
        private System.Windows.Forms.Label lblStart;
        private System.Windows.Forms.CheckBox cbUse;
        private System.Windows.Forms.TextBox tbDevNum;
        private System.Windows.Forms.TextBox tbDevId;
        private System.Windows.Forms.TextBox tbDevName;
        private System.Windows.Forms.TextBox tbFwIdRev;
        private System.Windows.Forms.TextBox tbChipId;
        private System.Windows.Forms.ComboBox cbConfigChannel;
        private System.Windows.Forms.Button btnConfigBle;
        private System.Windows.Forms.Button btnConfigRegisters;
        private System.Windows.Forms.Button btnConfigDisplayOnly;
        private System.Windows.Forms.TextBox tbPackets;
        private System.Windows.Forms.TextBox tbRunState;
        private System.Windows.Forms.Button btnDevStartStop;
        private System.Windows.Forms.Button btnCfgDone;
        public System.Windows.Forms.TableLayoutPanel tLPDeviceConfig;
        private System.Windows.Forms.ContextMenuStrip cmsDevConfig;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripMenuItem tsmiSelectAllDevices;
        private System.Windows.Forms.ToolStripMenuItem tsmiUnselectAllDevices;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DevConfig));
            this.lblUse = new System.Windows.Forms.Label();
            this.lblDevNum = new System.Windows.Forms.Label();
            this.lblDevId = new System.Windows.Forms.Label();
            this.lblDevName = new System.Windows.Forms.Label();
            this.lblFwIdRev = new System.Windows.Forms.Label();
            this.lblChipId = new System.Windows.Forms.Label();
            this.lblConfigure = new System.Windows.Forms.Label();
            this.lblPackets = new System.Windows.Forms.Label();
            this.lblRunState = new System.Windows.Forms.Label();
            this.lblStart = new System.Windows.Forms.Label();
            this.cbUse = new System.Windows.Forms.CheckBox();
            this.tbDevNum = new System.Windows.Forms.TextBox();
            this.tbDevId = new System.Windows.Forms.TextBox();
            this.tbDevName = new System.Windows.Forms.TextBox();
            this.tbFwIdRev = new System.Windows.Forms.TextBox();
            this.tbChipId = new System.Windows.Forms.TextBox();
            this.cbConfigChannel = new System.Windows.Forms.ComboBox();
            this.tbPackets = new System.Windows.Forms.TextBox();
            this.tbRunState = new System.Windows.Forms.TextBox();
            this.btnDevStartStop = new System.Windows.Forms.Button();
            this.btnCfgDone = new System.Windows.Forms.Button();
            this.tLPDeviceConfig = new System.Windows.Forms.TableLayoutPanel();
            this.cmsDevConfig = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiSelectAllDevices = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiUnselectAllDevices = new System.Windows.Forms.ToolStripMenuItem();
            this.tLPDeviceConfig.SuspendLayout();
            this.cmsDevConfig.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblUse
            // 
            this.lblUse.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblUse.AutoSize = true;
            this.lblUse.Location = new System.Drawing.Point(3, 0);
            this.lblUse.Name = "lblUse";
            this.lblUse.Size = new System.Drawing.Size(34, 36);
            this.lblUse.TabIndex = 0;
            this.lblUse.Text = "Use";
            this.lblUse.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDevNum
            // 
            this.lblDevNum.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblDevNum.AutoSize = true;
            this.lblDevNum.Location = new System.Drawing.Point(43, 0);
            this.lblDevNum.Name = "lblDevNum";
            this.lblDevNum.Size = new System.Drawing.Size(44, 36);
            this.lblDevNum.TabIndex = 20;
            this.lblDevNum.Text = "Dev Num";
            this.lblDevNum.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDevId
            // 
            this.lblDevId.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblDevId.AutoSize = true;
            this.lblDevId.Location = new System.Drawing.Point(93, 0);
            this.lblDevId.Name = "lblDevId";
            this.lblDevId.Size = new System.Drawing.Size(69, 36);
            this.lblDevId.TabIndex = 1;
            this.lblDevId.Text = "Dev. Id";
            this.lblDevId.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDevName
            // 
            this.lblDevName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblDevName.AutoSize = true;
            this.lblDevName.Location = new System.Drawing.Point(168, 0);
            this.lblDevName.Name = "lblDevName";
            this.lblDevName.Size = new System.Drawing.Size(177, 36);
            this.lblDevName.TabIndex = 2;
            this.lblDevName.Text = "Device Name";
            this.lblDevName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblFwIdRev
            // 
            this.lblFwIdRev.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblFwIdRev.AutoSize = true;
            this.lblFwIdRev.Location = new System.Drawing.Point(351, 0);
            this.lblFwIdRev.Name = "lblFwIdRev";
            this.lblFwIdRev.Size = new System.Drawing.Size(124, 36);
            this.lblFwIdRev.TabIndex = 3;
            this.lblFwIdRev.Text = "FwId/Rev";
            this.lblFwIdRev.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblChipId
            // 
            this.lblChipId.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblChipId.AutoSize = true;
            this.lblChipId.Location = new System.Drawing.Point(481, 0);
            this.lblChipId.Name = "lblChipId";
            this.lblChipId.Size = new System.Drawing.Size(98, 36);
            this.lblChipId.TabIndex = 4;
            this.lblChipId.Text = "Chip Id";
            this.lblChipId.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblConfigure
            // 
            this.lblConfigure.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblConfigure.AutoSize = true;
            this.lblConfigure.Location = new System.Drawing.Point(585, 0);
            this.lblConfigure.Name = "lblConfigure";
            this.lblConfigure.Size = new System.Drawing.Size(194, 36);
            this.lblConfigure.TabIndex = 10;
            this.lblConfigure.Text = "Configuration";
            this.lblConfigure.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblPackets
            // 
            this.lblPackets.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblPackets.AutoSize = true;
            this.lblPackets.Location = new System.Drawing.Point(785, 0);
            this.lblPackets.Name = "lblPackets";
            this.lblPackets.Size = new System.Drawing.Size(74, 36);
            this.lblPackets.TabIndex = 5;
            this.lblPackets.Text = "Packets";
            this.lblPackets.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblRunState
            // 
            this.lblRunState.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblRunState.AutoSize = true;
            this.lblRunState.Location = new System.Drawing.Point(865, 0);
            this.lblRunState.Name = "lblRunState";
            this.lblRunState.Size = new System.Drawing.Size(44, 36);
            this.lblRunState.TabIndex = 21;
            this.lblRunState.Text = "Run State";
            this.lblRunState.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblStart
            // 
            this.lblStart.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblStart.AutoSize = true;
            this.lblStart.Location = new System.Drawing.Point(915, 0);
            this.lblStart.Name = "lblStart";
            this.lblStart.Size = new System.Drawing.Size(86, 36);
            this.lblStart.TabIndex = 24;
            this.lblStart.Text = "  ";
            this.lblStart.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cbUse
            // 
            this.cbUse.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cbUse.AutoSize = true;
            this.cbUse.Location = new System.Drawing.Point(12, 47);
            this.cbUse.Name = "cbUse";
            this.cbUse.Size = new System.Drawing.Size(15, 14);
            this.cbUse.TabIndex = 6;
            this.cbUse.TabStop = false;
            this.cbUse.UseVisualStyleBackColor = true;
            this.cbUse.CheckedChanged += new System.EventHandler(this.checkBoxUse_CheckedChanged);
            // 
            // tbDevNum
            // 
            this.tbDevNum.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbDevNum.Location = new System.Drawing.Point(43, 42);
            this.tbDevNum.Name = "tbDevNum";
            this.tbDevNum.ReadOnly = true;
            this.tbDevNum.Size = new System.Drawing.Size(44, 23);
            this.tbDevNum.TabIndex = 22;
            this.tbDevNum.TabStop = false;
            this.tbDevNum.Text = "0";
            this.tbDevNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbDevId
            // 
            this.tbDevId.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbDevId.Location = new System.Drawing.Point(93, 42);
            this.tbDevId.Name = "tbDevId";
            this.tbDevId.ReadOnly = true;
            this.tbDevId.Size = new System.Drawing.Size(69, 23);
            this.tbDevId.TabIndex = 15;
            this.tbDevId.TabStop = false;
            this.tbDevId.Text = "0x0000";
            this.tbDevId.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbDevName
            // 
            this.tbDevName.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbDevName.Location = new System.Drawing.Point(168, 42);
            this.tbDevName.Name = "tbDevName";
            this.tbDevName.ReadOnly = true;
            this.tbDevName.Size = new System.Drawing.Size(177, 23);
            this.tbDevName.TabIndex = 16;
            this.tbDevName.TabStop = false;
            this.tbDevName.Text = "No Devices Found";
            this.tbDevName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbFwIdRev
            // 
            this.tbFwIdRev.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbFwIdRev.Location = new System.Drawing.Point(351, 42);
            this.tbFwIdRev.Name = "tbFwIdRev";
            this.tbFwIdRev.ReadOnly = true;
            this.tbFwIdRev.Size = new System.Drawing.Size(124, 23);
            this.tbFwIdRev.TabIndex = 17;
            this.tbFwIdRev.TabStop = false;
            this.tbFwIdRev.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbChipId
            // 
            this.tbChipId.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbChipId.Location = new System.Drawing.Point(481, 42);
            this.tbChipId.Name = "tbChipId";
            this.tbChipId.ReadOnly = true;
            this.tbChipId.Size = new System.Drawing.Size(98, 23);
            this.tbChipId.TabIndex = 18;
            this.tbChipId.TabStop = false;
            this.tbChipId.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // cbConfigChannel
            // 
            this.cbConfigChannel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cbConfigChannel.FormattingEnabled = true;
            this.cbConfigChannel.Items.AddRange(new object[] {
            "11 -(0x0B)",
            "12 -(0x0C)",
            "13 -(0x0D)",
            "14 -(0x0E)",
            "15 -(0x0F)",
            "16 -(0x10)",
            "17 -(0x11)",
            "18 -(0x12)",
            "19 -(0x13)",
            "20 -(0x14)",
            "21 -(0x15)",
            "22 -(0x16)",
            "23 -(0x17)",
            "24 -(0x18)",
            "25 -(0x19)",
            "26 -(0x1A)"});
            this.cbConfigChannel.Location = new System.Drawing.Point(585, 43);
            this.cbConfigChannel.MaxDropDownItems = 16;
            this.cbConfigChannel.Name = "cbConfigChannel";
            this.cbConfigChannel.Size = new System.Drawing.Size(194, 24);
            this.cbConfigChannel.TabIndex = 14;
            this.cbConfigChannel.TabStop = false;
            this.cbConfigChannel.SelectedIndexChanged += new System.EventHandler(this.cbConfigChannel_SelectedIndexChanged);
            // 
            // tbPackets
            // 
            this.tbPackets.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbPackets.Location = new System.Drawing.Point(785, 42);
            this.tbPackets.Name = "tbPackets";
            this.tbPackets.ReadOnly = true;
            this.tbPackets.Size = new System.Drawing.Size(74, 23);
            this.tbPackets.TabIndex = 19;
            this.tbPackets.TabStop = false;
            this.tbPackets.Text = "8888888";
            this.tbPackets.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbRunState
            // 
            this.tbRunState.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tbRunState.Location = new System.Drawing.Point(865, 42);
            this.tbRunState.Name = "tbRunState";
            this.tbRunState.ReadOnly = true;
            this.tbRunState.Size = new System.Drawing.Size(44, 23);
            this.tbRunState.TabIndex = 23;
            this.tbRunState.TabStop = false;
            this.tbRunState.Text = "Wait";
            this.tbRunState.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnDevStartStop
            // 
            this.btnDevStartStop.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.btnDevStartStop.Location = new System.Drawing.Point(915, 42);
            this.btnDevStartStop.Name = "btnDevStartStop";
            this.btnDevStartStop.Size = new System.Drawing.Size(86, 23);
            this.btnDevStartStop.TabIndex = 8;
            this.btnDevStartStop.TabStop = false;
            this.btnDevStartStop.Text = "Start";
            this.btnDevStartStop.UseVisualStyleBackColor = true;
            this.btnDevStartStop.Click += new System.EventHandler(this.btnDevStartStop_Click);
            // 
            // btnCfgDone
            // 
            this.btnCfgDone.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.btnCfgDone.Location = new System.Drawing.Point(915, 83);
            this.btnCfgDone.Name = "btnCfgDone";
            this.btnCfgDone.Size = new System.Drawing.Size(86, 23);
            this.btnCfgDone.TabIndex = 7;
            this.btnCfgDone.TabStop = false;
            this.btnCfgDone.Text = "Done";
            this.btnCfgDone.UseVisualStyleBackColor = true;
            this.btnCfgDone.Click += new System.EventHandler(this.btnCfgDone_Click);
            // 
            // tLPDeviceConfig
            // 
            this.tLPDeviceConfig.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.tLPDeviceConfig.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tLPDeviceConfig.ColumnCount = 10;
            this.tLPDeviceConfig.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tLPDeviceConfig.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tLPDeviceConfig.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this.tLPDeviceConfig.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 43.75F));
            this.tLPDeviceConfig.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.25F));
            this.tLPDeviceConfig.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tLPDeviceConfig.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tLPDeviceConfig.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tLPDeviceConfig.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tLPDeviceConfig.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tLPDeviceConfig.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tLPDeviceConfig.Controls.Add(this.lblUse, 0, 0);
            this.tLPDeviceConfig.Controls.Add(this.lblDevNum, 1, 0);
            this.tLPDeviceConfig.Controls.Add(this.lblDevId, 2, 0);
            this.tLPDeviceConfig.Controls.Add(this.lblDevName, 3, 0);
            this.tLPDeviceConfig.Controls.Add(this.lblFwIdRev, 4, 0);
            this.tLPDeviceConfig.Controls.Add(this.lblChipId, 5, 0);
            this.tLPDeviceConfig.Controls.Add(this.lblConfigure, 6, 0);
            this.tLPDeviceConfig.Controls.Add(this.lblPackets, 7, 0);
            this.tLPDeviceConfig.Controls.Add(this.lblRunState, 8, 0);
            this.tLPDeviceConfig.Controls.Add(this.lblStart, 9, 0);
            this.tLPDeviceConfig.Controls.Add(this.tbDevNum, 1, 1);
            this.tLPDeviceConfig.Controls.Add(this.tbDevId, 2, 1);
            this.tLPDeviceConfig.Controls.Add(this.tbDevName, 3, 1);
            this.tLPDeviceConfig.Controls.Add(this.tbFwIdRev, 4, 1);
            this.tLPDeviceConfig.Controls.Add(this.tbChipId, 5, 1);
            this.tLPDeviceConfig.Controls.Add(this.cbConfigChannel, 6, 1);
            this.tLPDeviceConfig.Controls.Add(this.tbPackets, 7, 1);
            this.tLPDeviceConfig.Controls.Add(this.tbRunState, 8, 1);
            this.tLPDeviceConfig.Controls.Add(this.btnDevStartStop, 9, 1);
            this.tLPDeviceConfig.Controls.Add(this.btnCfgDone, 9, 2);
            this.tLPDeviceConfig.Controls.Add(this.cbUse, 0, 1);
            this.tLPDeviceConfig.Location = new System.Drawing.Point(12, 12);
            this.tLPDeviceConfig.Margin = new System.Windows.Forms.Padding(0);
            this.tLPDeviceConfig.MinimumSize = new System.Drawing.Size(425, 96);
            this.tLPDeviceConfig.Name = "tLPDeviceConfig";
            this.tLPDeviceConfig.RowCount = 3;
            this.tLPDeviceConfig.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tLPDeviceConfig.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tLPDeviceConfig.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tLPDeviceConfig.Size = new System.Drawing.Size(1004, 118);
            this.tLPDeviceConfig.TabIndex = 0;
            // 
            // cmsDevConfig
            // 
            this.cmsDevConfig.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSelectAllDevices,
            this.tsmiUnselectAllDevices});
            this.cmsDevConfig.Name = "cmsDevConfig";
            this.cmsDevConfig.Size = new System.Drawing.Size(180, 48);
            // 
            // tsmiSelectAllDevices
            // 
            this.tsmiSelectAllDevices.Name = "tsmiSelectAllDevices";
            this.tsmiSelectAllDevices.Size = new System.Drawing.Size(179, 22);
            this.tsmiSelectAllDevices.Text = "S&elect All Devices";
            this.tsmiSelectAllDevices.ToolTipText = "Select All Usable Devices";
            this.tsmiSelectAllDevices.Click += new System.EventHandler(this.tsmiSelectAllDevices_Click);
            // 
            // tsmiUnselectAllDevices
            // 
            this.tsmiUnselectAllDevices.Name = "tsmiUnselectAllDevices";
            this.tsmiUnselectAllDevices.Size = new System.Drawing.Size(179, 22);
            this.tsmiUnselectAllDevices.Text = "&Unselect All Devices";
            this.tsmiUnselectAllDevices.ToolTipText = "Unselect All Usable Devices";
            this.tsmiUnselectAllDevices.Click += new System.EventHandler(this.tsmiUnselectAllDevices_Click);
            // 
            // DevConfig
            // 
            this.ClientSize = new System.Drawing.Size(1028, 162);
            this.ContextMenuStrip = this.cmsDevConfig;
            this.Controls.Add(this.tLPDeviceConfig);
            this.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(645, 200);
            this.Name = "DevConfig";
            this.ShowInTaskbar = false;
            this.Text = "MidaDor - Device Configuration";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DevConfig_FormClosing);
            this.Load += new System.EventHandler(this.DevConfig_Load);
            this.tLPDeviceConfig.ResumeLayout(false);
            this.tLPDeviceConfig.PerformLayout();
            this.cmsDevConfig.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
