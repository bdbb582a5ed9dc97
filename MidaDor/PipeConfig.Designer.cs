namespace MidaDor
{
    partial class PipeConfig
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PipeConfig));
            this.btnOk = new System.Windows.Forms.Button();
            this.lblPeriod3 = new System.Windows.Forms.Label();
            this.lblUdpPktInfo = new System.Windows.Forms.Label();
            this.lblPeriod1 = new System.Windows.Forms.Label();
            this.gbUdpPktInfo = new System.Windows.Forms.GroupBox();
            this.lblPortId = new System.Windows.Forms.Label();
            this.lblPeriod2 = new System.Windows.Forms.Label();
            this.tbIp4 = new System.Windows.Forms.TextBox();
            this.tbIp3 = new System.Windows.Forms.TextBox();
            this.tbIp2 = new System.Windows.Forms.TextBox();
            this.tbIp1 = new System.Windows.Forms.TextBox();
            this.tbPortNum = new System.Windows.Forms.TextBox();
            this.lblPortNum = new System.Windows.Forms.Label();
            this.lblIpAddr = new System.Windows.Forms.Label();
            this.gbPipeControl = new System.Windows.Forms.GroupBox();
            this.cbLeavePipeOpen = new System.Windows.Forms.CheckBox();
            this.lblPipeControl = new System.Windows.Forms.Label();
            this.gbPacketLimit = new System.Windows.Forms.GroupBox();
            this.lblLimitId = new System.Windows.Forms.Label();
            this.tbMaxPackets = new System.Windows.Forms.TextBox();
            this.lblMaxPackets = new System.Windows.Forms.Label();
            this.lblPacketLimit = new System.Windows.Forms.Label();
            this.lblPipeName = new System.Windows.Forms.Label();
            this.lblLinkLayerNum = new System.Windows.Forms.Label();
            this.tbLinkLayerNum = new System.Windows.Forms.TextBox();
            this.lblPipeInfo = new System.Windows.Forms.Label();
            this.tbPipeName = new System.Windows.Forms.TextBox();
            this.cbLinkLayerName = new System.Windows.Forms.ComboBox();
            this.lblLinkLayerName = new System.Windows.Forms.Label();
            this.gbPipeInfo = new System.Windows.Forms.GroupBox();
            this.gbUdpPktInfo.SuspendLayout();
            this.gbPipeControl.SuspendLayout();
            this.gbPacketLimit.SuspendLayout();
            this.gbPipeInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(175, 439);
            this.btnOk.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(145, 28);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // lblPeriod3
            // 
            this.lblPeriod3.AutoSize = true;
            this.lblPeriod3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPeriod3.Location = new System.Drawing.Point(304, 35);
            this.lblPeriod3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPeriod3.Name = "lblPeriod3";
            this.lblPeriod3.Size = new System.Drawing.Size(11, 13);
            this.lblPeriod3.TabIndex = 20;
            this.lblPeriod3.Text = ".";
            // 
            // lblUdpPktInfo
            // 
            this.lblUdpPktInfo.AutoSize = true;
            this.lblUdpPktInfo.Location = new System.Drawing.Point(181, 0);
            this.lblUdpPktInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUdpPktInfo.Name = "lblUdpPktInfo";
            this.lblUdpPktInfo.Size = new System.Drawing.Size(115, 16);
            this.lblUdpPktInfo.TabIndex = 21;
            this.lblUdpPktInfo.Text = "UDP Packet Info";
            // 
            // lblPeriod1
            // 
            this.lblPeriod1.AutoSize = true;
            this.lblPeriod1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPeriod1.Location = new System.Drawing.Point(192, 35);
            this.lblPeriod1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPeriod1.Name = "lblPeriod1";
            this.lblPeriod1.Size = new System.Drawing.Size(11, 13);
            this.lblPeriod1.TabIndex = 15;
            this.lblPeriod1.Text = ".";
            // 
            // gbUdpPktInfo
            // 
            this.gbUdpPktInfo.Controls.Add(this.lblPortId);
            this.gbUdpPktInfo.Controls.Add(this.lblPeriod3);
            this.gbUdpPktInfo.Controls.Add(this.lblUdpPktInfo);
            this.gbUdpPktInfo.Controls.Add(this.lblPeriod2);
            this.gbUdpPktInfo.Controls.Add(this.lblPeriod1);
            this.gbUdpPktInfo.Controls.Add(this.tbIp4);
            this.gbUdpPktInfo.Controls.Add(this.tbIp3);
            this.gbUdpPktInfo.Controls.Add(this.tbIp2);
            this.gbUdpPktInfo.Controls.Add(this.tbIp1);
            this.gbUdpPktInfo.Controls.Add(this.tbPortNum);
            this.gbUdpPktInfo.Controls.Add(this.lblPortNum);
            this.gbUdpPktInfo.Controls.Add(this.lblIpAddr);
            this.gbUdpPktInfo.Location = new System.Drawing.Point(6, 239);
            this.gbUdpPktInfo.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.gbUdpPktInfo.Name = "gbUdpPktInfo";
            this.gbUdpPktInfo.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.gbUdpPktInfo.Size = new System.Drawing.Size(477, 107);
            this.gbUdpPktInfo.TabIndex = 7;
            this.gbUdpPktInfo.TabStop = false;
            // 
            // lblPortId
            // 
            this.lblPortId.AutoSize = true;
            this.lblPortId.Location = new System.Drawing.Point(223, 68);
            this.lblPortId.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPortId.Name = "lblPortId";
            this.lblPortId.Size = new System.Drawing.Size(52, 16);
            this.lblPortId.TabIndex = 22;
            this.lblPortId.Text = "Zigbee";
            // 
            // lblPeriod2
            // 
            this.lblPeriod2.AutoSize = true;
            this.lblPeriod2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPeriod2.Location = new System.Drawing.Point(247, 35);
            this.lblPeriod2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPeriod2.Name = "lblPeriod2";
            this.lblPeriod2.Size = new System.Drawing.Size(11, 13);
            this.lblPeriod2.TabIndex = 19;
            this.lblPeriod2.Text = ".";
            // 
            // tbIp4
            // 
            this.tbIp4.AcceptsReturn = true;
            this.tbIp4.Location = new System.Drawing.Point(318, 28);
            this.tbIp4.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tbIp4.MaxLength = 3;
            this.tbIp4.Name = "tbIp4";
            this.tbIp4.Size = new System.Drawing.Size(39, 23);
            this.tbIp4.TabIndex = 8;
            this.tbIp4.Text = "2";
            this.tbIp4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbIp4.TextChanged += new System.EventHandler(this.tbIpx_TextChanged);
            this.tbIp4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIpx_Keypress);
            // 
            // tbIp3
            // 
            this.tbIp3.Location = new System.Drawing.Point(262, 28);
            this.tbIp3.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tbIp3.MaxLength = 3;
            this.tbIp3.Name = "tbIp3";
            this.tbIp3.Size = new System.Drawing.Size(39, 23);
            this.tbIp3.TabIndex = 7;
            this.tbIp3.Text = "1";
            this.tbIp3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbIp3.TextChanged += new System.EventHandler(this.tbIpx_TextChanged);
            this.tbIp3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIpx_Keypress);
            // 
            // tbIp2
            // 
            this.tbIp2.Location = new System.Drawing.Point(206, 28);
            this.tbIp2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tbIp2.MaxLength = 3;
            this.tbIp2.Name = "tbIp2";
            this.tbIp2.Size = new System.Drawing.Size(39, 23);
            this.tbIp2.TabIndex = 6;
            this.tbIp2.Text = "168";
            this.tbIp2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbIp2.TextChanged += new System.EventHandler(this.tbIpx_TextChanged);
            this.tbIp2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIpx_Keypress);
            // 
            // tbIp1
            // 
            this.tbIp1.Location = new System.Drawing.Point(152, 28);
            this.tbIp1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tbIp1.MaxLength = 3;
            this.tbIp1.Name = "tbIp1";
            this.tbIp1.Size = new System.Drawing.Size(39, 23);
            this.tbIp1.TabIndex = 5;
            this.tbIp1.Text = "192";
            this.tbIp1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbIp1.TextChanged += new System.EventHandler(this.tbIpx_TextChanged);
            this.tbIp1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbIpx_Keypress);
            // 
            // tbPortNum
            // 
            this.tbPortNum.Location = new System.Drawing.Point(151, 65);
            this.tbPortNum.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tbPortNum.MaxLength = 5;
            this.tbPortNum.Name = "tbPortNum";
            this.tbPortNum.Size = new System.Drawing.Size(68, 23);
            this.tbPortNum.TabIndex = 9;
            this.tbPortNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbPortNum.TextChanged += new System.EventHandler(this.tbPortNumber_TextChanged);
            this.tbPortNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbPortNumber_KeyPress);
            // 
            // lblPortNum
            // 
            this.lblPortNum.AutoSize = true;
            this.lblPortNum.Location = new System.Drawing.Point(107, 67);
            this.lblPortNum.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPortNum.Name = "lblPortNum";
            this.lblPortNum.Size = new System.Drawing.Size(41, 16);
            this.lblPortNum.TabIndex = 0;
            this.lblPortNum.Text = "Port:";
            // 
            // lblIpAddr
            // 
            this.lblIpAddr.AutoSize = true;
            this.lblIpAddr.Location = new System.Drawing.Point(64, 31);
            this.lblIpAddr.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblIpAddr.Name = "lblIpAddr";
            this.lblIpAddr.Size = new System.Drawing.Size(84, 16);
            this.lblIpAddr.TabIndex = 0;
            this.lblIpAddr.Text = "IP Address:";
            // 
            // gbPipeControl
            // 
            this.gbPipeControl.Controls.Add(this.cbLeavePipeOpen);
            this.gbPipeControl.Controls.Add(this.lblPipeControl);
            this.gbPipeControl.Location = new System.Drawing.Point(8, 159);
            this.gbPipeControl.Name = "gbPipeControl";
            this.gbPipeControl.Size = new System.Drawing.Size(477, 73);
            this.gbPipeControl.TabIndex = 8;
            this.gbPipeControl.TabStop = false;
            // 
            // cbLeavePipeOpen
            // 
            this.cbLeavePipeOpen.Location = new System.Drawing.Point(170, 32);
            this.cbLeavePipeOpen.Name = "cbLeavePipeOpen";
            this.cbLeavePipeOpen.Size = new System.Drawing.Size(137, 20);
            this.cbLeavePipeOpen.TabIndex = 29;
            this.cbLeavePipeOpen.Text = "Leave Pipe Open";
            this.cbLeavePipeOpen.UseVisualStyleBackColor = true;
            // 
            // lblPipeControl
            // 
            this.lblPipeControl.AutoSize = true;
            this.lblPipeControl.Location = new System.Drawing.Point(195, 0);
            this.lblPipeControl.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPipeControl.Name = "lblPipeControl";
            this.lblPipeControl.Size = new System.Drawing.Size(87, 16);
            this.lblPipeControl.TabIndex = 27;
            this.lblPipeControl.Text = "Pipe Control";
            // 
            // gbPacketLimit
            // 
            this.gbPacketLimit.Controls.Add(this.lblLimitId);
            this.gbPacketLimit.Controls.Add(this.tbMaxPackets);
            this.gbPacketLimit.Controls.Add(this.lblMaxPackets);
            this.gbPacketLimit.Controls.Add(this.lblPacketLimit);
            this.gbPacketLimit.Location = new System.Drawing.Point(6, 353);
            this.gbPacketLimit.Name = "gbPacketLimit";
            this.gbPacketLimit.Size = new System.Drawing.Size(476, 71);
            this.gbPacketLimit.TabIndex = 9;
            this.gbPacketLimit.TabStop = false;
            // 
            // lblLimitId
            // 
            this.lblLimitId.AutoSize = true;
            this.lblLimitId.Location = new System.Drawing.Point(252, 31);
            this.lblLimitId.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLimitId.Name = "lblLimitId";
            this.lblLimitId.Size = new System.Drawing.Size(67, 16);
            this.lblLimitId.TabIndex = 27;
            this.lblLimitId.Text = "Unlimited";
            // 
            // tbMaxPackets
            // 
            this.tbMaxPackets.Location = new System.Drawing.Point(151, 28);
            this.tbMaxPackets.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tbMaxPackets.MaxLength = 9;
            this.tbMaxPackets.Name = "tbMaxPackets";
            this.tbMaxPackets.Size = new System.Drawing.Size(97, 23);
            this.tbMaxPackets.TabIndex = 26;
            this.tbMaxPackets.Text = "999999999";
            this.tbMaxPackets.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbMaxPackets.TextChanged += new System.EventHandler(this.tbMaxPackets_TextChanged);
            this.tbMaxPackets.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbMaxPackets_KeyPress);
            // 
            // lblMaxPackets
            // 
            this.lblMaxPackets.AutoSize = true;
            this.lblMaxPackets.Location = new System.Drawing.Point(51, 31);
            this.lblMaxPackets.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblMaxPackets.Name = "lblMaxPackets";
            this.lblMaxPackets.Size = new System.Drawing.Size(97, 16);
            this.lblMaxPackets.TabIndex = 25;
            this.lblMaxPackets.Text = "Max Packets:";
            // 
            // lblPacketLimit
            // 
            this.lblPacketLimit.AutoSize = true;
            this.lblPacketLimit.Location = new System.Drawing.Point(194, 0);
            this.lblPacketLimit.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPacketLimit.Name = "lblPacketLimit";
            this.lblPacketLimit.Size = new System.Drawing.Size(88, 16);
            this.lblPacketLimit.TabIndex = 16;
            this.lblPacketLimit.Text = "Packet Limit";
            // 
            // lblPipeName
            // 
            this.lblPipeName.AutoSize = true;
            this.lblPipeName.Location = new System.Drawing.Point(66, 36);
            this.lblPipeName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPipeName.Name = "lblPipeName";
            this.lblPipeName.Size = new System.Drawing.Size(82, 16);
            this.lblPipeName.TabIndex = 0;
            this.lblPipeName.Text = "Pipe Name:";
            // 
            // lblLinkLayerNum
            // 
            this.lblLinkLayerNum.AutoSize = true;
            this.lblLinkLayerNum.Location = new System.Drawing.Point(14, 103);
            this.lblLinkLayerNum.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLinkLayerNum.Name = "lblLinkLayerNum";
            this.lblLinkLayerNum.Size = new System.Drawing.Size(134, 16);
            this.lblLinkLayerNum.TabIndex = 0;
            this.lblLinkLayerNum.Text = "Link Layer Number:";
            // 
            // tbLinkLayerNum
            // 
            this.tbLinkLayerNum.Location = new System.Drawing.Point(151, 100);
            this.tbLinkLayerNum.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tbLinkLayerNum.MaxLength = 5;
            this.tbLinkLayerNum.Name = "tbLinkLayerNum";
            this.tbLinkLayerNum.Size = new System.Drawing.Size(71, 23);
            this.tbLinkLayerNum.TabIndex = 9;
            this.tbLinkLayerNum.Text = "88888";
            this.tbLinkLayerNum.TextChanged += new System.EventHandler(this.tbLinkLayerNumber_TextChanged);
            this.tbLinkLayerNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbLinkLayerNumber_KeyPress);
            this.tbLinkLayerNum.Leave += new System.EventHandler(this.tbLinkLayerNumber_Leave);
            // 
            // lblPipeInfo
            // 
            this.lblPipeInfo.AutoSize = true;
            this.lblPipeInfo.Location = new System.Drawing.Point(181, 0);
            this.lblPipeInfo.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPipeInfo.Name = "lblPipeInfo";
            this.lblPipeInfo.Size = new System.Drawing.Size(115, 16);
            this.lblPipeInfo.TabIndex = 21;
            this.lblPipeInfo.Text = "Pipe Information";
            // 
            // tbPipeName
            // 
            this.tbPipeName.Location = new System.Drawing.Point(151, 34);
            this.tbPipeName.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.tbPipeName.MaxLength = 5;
            this.tbPipeName.Name = "tbPipeName";
            this.tbPipeName.ReadOnly = true;
            this.tbPipeName.Size = new System.Drawing.Size(315, 23);
            this.tbPipeName.TabIndex = 22;
            // 
            // cbLinkLayerName
            // 
            this.cbLinkLayerName.FormattingEnabled = true;
            this.cbLinkLayerName.Location = new System.Drawing.Point(151, 66);
            this.cbLinkLayerName.Name = "cbLinkLayerName";
            this.cbLinkLayerName.Size = new System.Drawing.Size(315, 24);
            this.cbLinkLayerName.TabIndex = 25;
            this.cbLinkLayerName.SelectedIndexChanged += new System.EventHandler(this.cbLinkLayerName_SelectedIndexChanged);
            this.cbLinkLayerName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbLinkLayerName_Keypress);
            // 
            // lblLinkLayerName
            // 
            this.lblLinkLayerName.AutoSize = true;
            this.lblLinkLayerName.Location = new System.Drawing.Point(27, 69);
            this.lblLinkLayerName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblLinkLayerName.Name = "lblLinkLayerName";
            this.lblLinkLayerName.Size = new System.Drawing.Size(121, 16);
            this.lblLinkLayerName.TabIndex = 26;
            this.lblLinkLayerName.Text = "Link Layer Name:";
            // 
            // gbPipeInfo
            // 
            this.gbPipeInfo.Controls.Add(this.lblLinkLayerName);
            this.gbPipeInfo.Controls.Add(this.cbLinkLayerName);
            this.gbPipeInfo.Controls.Add(this.tbPipeName);
            this.gbPipeInfo.Controls.Add(this.lblPipeInfo);
            this.gbPipeInfo.Controls.Add(this.tbLinkLayerNum);
            this.gbPipeInfo.Controls.Add(this.lblLinkLayerNum);
            this.gbPipeInfo.Controls.Add(this.lblPipeName);
            this.gbPipeInfo.Location = new System.Drawing.Point(8, 9);
            this.gbPipeInfo.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.gbPipeInfo.Name = "gbPipeInfo";
            this.gbPipeInfo.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.gbPipeInfo.Size = new System.Drawing.Size(477, 143);
            this.gbPipeInfo.TabIndex = 6;
            this.gbPipeInfo.TabStop = false;
            // 
            // PipeConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(494, 480);
            this.Controls.Add(this.gbPacketLimit);
            this.Controls.Add(this.gbPipeControl);
            this.Controls.Add(this.gbUdpPktInfo);
            this.Controls.Add(this.gbPipeInfo);
            this.Controls.Add(this.btnOk);
            this.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PipeConfig";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Pipe Configuration";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PipeConfig_FormClosing);
            this.Load += new System.EventHandler(this.PipeConfig_Load);
            this.gbUdpPktInfo.ResumeLayout(false);
            this.gbUdpPktInfo.PerformLayout();
            this.gbPipeControl.ResumeLayout(false);
            this.gbPipeControl.PerformLayout();
            this.gbPacketLimit.ResumeLayout(false);
            this.gbPacketLimit.PerformLayout();
            this.gbPipeInfo.ResumeLayout(false);
            this.gbPipeInfo.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Label lblPeriod3;
        private System.Windows.Forms.Label lblUdpPktInfo;
        private System.Windows.Forms.Label lblPeriod1;
        private System.Windows.Forms.GroupBox gbUdpPktInfo;
        private System.Windows.Forms.Label lblPortId;
        private System.Windows.Forms.Label lblPeriod2;
        private System.Windows.Forms.TextBox tbIp4;
        private System.Windows.Forms.TextBox tbIp3;
        private System.Windows.Forms.TextBox tbIp2;
        private System.Windows.Forms.TextBox tbIp1;
        private System.Windows.Forms.TextBox tbPortNum;
        private System.Windows.Forms.Label lblPortNum;
        private System.Windows.Forms.Label lblIpAddr;
        private System.Windows.Forms.GroupBox gbPipeControl;
        private System.Windows.Forms.CheckBox cbLeavePipeOpen;
        private System.Windows.Forms.Label lblPipeControl;
        private System.Windows.Forms.GroupBox gbPacketLimit;
        private System.Windows.Forms.Label lblLimitId;
        private System.Windows.Forms.TextBox tbMaxPackets;
        private System.Windows.Forms.Label lblMaxPackets;
        private System.Windows.Forms.Label lblPacketLimit;
        private System.Windows.Forms.Label lblPipeName;
        private System.Windows.Forms.Label lblLinkLayerNum;
        private System.Windows.Forms.TextBox tbLinkLayerNum;
        private System.Windows.Forms.Label lblPipeInfo;
        private System.Windows.Forms.TextBox tbPipeName;
        private System.Windows.Forms.ComboBox cbLinkLayerName;
        private System.Windows.Forms.Label lblLinkLayerName;
        private System.Windows.Forms.GroupBox gbPipeInfo;

    }
}
