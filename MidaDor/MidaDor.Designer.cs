namespace MidaDor
{
    partial class MidaDor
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MidaDor));
            this.msMain = new System.Windows.Forms.MenuStrip();
            this.tsmiFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSendPsdFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDevices = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDeviceConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFindDevices = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOutput = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOutPipe = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOutSocket = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOutFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tssOutput = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiPipeConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSocketConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOutputFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiReadMe = new System.Windows.Forms.ToolStripMenuItem();
            this.lblInState = new System.Windows.Forms.Label();
            this.tbInState = new System.Windows.Forms.TextBox();
            this.lblOutState = new System.Windows.Forms.Label();
            this.tbOutState = new System.Windows.Forms.TextBox();
            this.lblOutput = new System.Windows.Forms.Label();
            this.tbOutput = new System.Windows.Forms.TextBox();
            this.lblSelected = new System.Windows.Forms.Label();
            this.tbSelected = new System.Windows.Forms.TextBox();
            this.lblPackets = new System.Windows.Forms.Label();
            this.tbPackets = new System.Windows.Forms.TextBox();
            this.btnStartStop = new System.Windows.Forms.Button();
            this.msMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // msMain
            // 
            this.msMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiFile,
            this.tsmiDevices,
            this.tsmiOutput,
            this.tsmiHelp});
            this.msMain.Location = new System.Drawing.Point(0, 0);
            this.msMain.Name = "msMain";
            this.msMain.Size = new System.Drawing.Size(434, 24);
            this.msMain.TabIndex = 0;
            // 
            // tsmiFile
            // 
            this.tsmiFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSendPsdFile,
            this.tsmiExit});
            this.tsmiFile.Name = "tsmiFile";
            this.tsmiFile.Text = "&File";
            // 
            // tsmiSendPsdFile
            // 
            this.tsmiSendPsdFile.Name = "tsmiSendPsdFile";
            this.tsmiSendPsdFile.Text = "&Send PSD File...";
            this.tsmiSendPsdFile.Click += new System.EventHandler(this.tsmiSendPsdFile_Click);
            // 
            // tsmiExit
            // 
            this.tsmiExit.Name = "tsmiExit";
            this.tsmiExit.Text = "E&xit";
            this.tsmiExit.Click += new System.EventHandler(this.tsmiExit_Click);
            // 
            // tsmiDevices
            // 
            this.tsmiDevices.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDeviceConfig,
            this.tsmiFindDevices});
            this.tsmiDevices.Name = "tsmiDevices";
            this.tsmiDevices.Text = "&Devices";
            // 
            // tsmiDeviceConfig
            // 
            this.tsmiDeviceConfig.Name = "tsmiDeviceConfig";
            this.tsmiDeviceConfig.Text = "Device &Configuration...";
            this.tsmiDeviceConfig.Click += new System.EventHandler(this.tsmiDeviceConfig_Click);
            // 
            // tsmiFindDevices
            // 
            this.tsmiFindDevices.Name = "tsmiFindDevices";
            this.tsmiFindDevices.Text = "&Find Devices";
            this.tsmiFindDevices.Click += new System.EventHandler(this.tsmiFindDevices_Click);
            // 
            // tsmiOutput
            // 
            this.tsmiOutput.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiOutPipe,
            this.tsmiOutSocket,
            this.tsmiOutFile,
            this.tssOutput,
            this.tsmiPipeConfig,
            this.tsmiSocketConfig,
            this.tsmiOutputFile});
            this.tsmiOutput.Name = "tsmiOutput";
            this.tsmiOutput.Text = "&Output";
            // 
            // tsmiOutPipe
            // 
            this.tsmiOutPipe.Name = "tsmiOutPipe";
            this.tsmiOutPipe.Text = "&Pipe";
            this.tsmiOutPipe.Click += new System.EventHandler(this.tsmiOutPipe_Click);
            // 
            // tsmiOutSocket
            // 
            this.tsmiOutSocket.Name = "tsmiOutSocket";
            this.tsmiOutSocket.Text = "&Socket";
            this.tsmiOutSocket.Click += new System.EventHandler(this.tsmiOutSocket_Click);
            // 
            // tsmiOutFile
            // 
            this.tsmiOutFile.Name = "tsmiOutFile";
            this.tsmiOutFile.Text = "&File";
            this.tsmiOutFile.Click += new System.EventHandler(this.tsmiOutFile_Click);
            // 
            // tssOutput
            // 
            this.tssOutput.Name = "tssOutput";
            // 
            // tsmiPipeConfig
            // 
            this.tsmiPipeConfig.Name = "tsmiPipeConfig";
            this.tsmiPipeConfig.Text = "Pipe &Configuration...";
            this.tsmiPipeConfig.Click += new System.EventHandler(this.tsmiPipeConfig_Click);
            // 
            // tsmiSocketConfig
            // 
            this.tsmiSocketConfig.Name = "tsmiSocketConfig";
            this.tsmiSocketConfig.Text = "Soc&ket Configuration...";
            this.tsmiSocketConfig.Click += new System.EventHandler(this.tsmiSocketConfig_Click);
            // 
            // tsmiOutputFile
            // 
            this.tsmiOutputFile.Name = "tsmiOutputFile";
            this.tsmiOutputFile.Text = "&Output File...";
            this.tsmiOutputFile.Click += new System.EventHandler(this.tsmiOutputFile_Click);
            // 
            // tsmiHelp
            // 
            this.tsmiHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiReadMe});
            this.tsmiHelp.Name = "tsmiHelp";
            this.tsmiHelp.Text = "&Help";
            // 
            // tsmiReadMe
            // 
            this.tsmiReadMe.Name = "tsmiReadMe";
            this.tsmiReadMe.Text = "&Read Me";
            this.tsmiReadMe.Click += new System.EventHandler(this.tsmiReadMe_Click);
            // 
            // lblInState
            // 
            this.lblInState.AutoSize = true;
            this.lblInState.Location = new System.Drawing.Point(12, 44);
            this.lblInState.Name = "lblInState";
            this.lblInState.Text = "Input State";
            // 
            // tbInState
            // 
            this.tbInState.Location = new System.Drawing.Point(150, 40);
            this.tbInState.Name = "tbInState";
            this.tbInState.ReadOnly = true;
            this.tbInState.Size = new System.Drawing.Size(270, 23);
            this.tbInState.TabStop = false;
            this.tbInState.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbInState.TextChanged += new System.EventHandler(this.tb_TextChanged);
            // 
            // lblOutState
            // 
            this.lblOutState.AutoSize = true;
            this.lblOutState.Location = new System.Drawing.Point(12, 76);
            this.lblOutState.Name = "lblOutState";
            this.lblOutState.Text = "Output State";
            // 
            // tbOutState
            // 
            this.tbOutState.Location = new System.Drawing.Point(150, 72);
            this.tbOutState.Name = "tbOutState";
            this.tbOutState.ReadOnly = true;
            this.tbOutState.Size = new System.Drawing.Size(270, 23);
            this.tbOutState.TabStop = false;
            this.tbOutState.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbOutState.TextChanged += new System.EventHandler(this.tb_TextChanged);
            // 
            // lblOutput
            // 
            this.lblOutput.AutoSize = true;
            this.lblOutput.Location = new System.Drawing.Point(12, 108);
            this.lblOutput.Name = "lblOutput";
            this.lblOutput.Text = "Output";
            // 
            // tbOutput
            // 
            this.tbOutput.Location = new System.Drawing.Point(150, 104);
            this.tbOutput.Name = "tbOutput";
            this.tbOutput.ReadOnly = true;
            this.tbOutput.Size = new System.Drawing.Size(270, 23);
            this.tbOutput.TabStop = false;
            this.tbOutput.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbOutput.TextChanged += new System.EventHandler(this.tb_TextChanged);
            // 
            // lblSelected
            // 
            this.lblSelected.AutoSize = true;
            this.lblSelected.Location = new System.Drawing.Point(12, 140);
            this.lblSelected.Name = "lblSelected";
            this.lblSelected.Text = "Selected Devices";
            // 
            // tbSelected
            // 
            this.tbSelected.Location = new System.Drawing.Point(150, 136);
            this.tbSelected.Name = "tbSelected";
            this.tbSelected.ReadOnly = true;
            this.tbSelected.Size = new System.Drawing.Size(270, 23);
            this.tbSelected.TabStop = false;
            this.tbSelected.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbSelected.TextChanged += new System.EventHandler(this.tb_TextChanged);
            // 
            // lblPackets
            // 
            this.lblPackets.AutoSize = true;
            this.lblPackets.Location = new System.Drawing.Point(12, 172);
            this.lblPackets.Name = "lblPackets";
            this.lblPackets.Text = "Total Packets";
            // 
            // tbPackets
            // 
            this.tbPackets.Location = new System.Drawing.Point(150, 168);
            this.tbPackets.Name = "tbPackets";
            this.tbPackets.ReadOnly = true;
            this.tbPackets.Size = new System.Drawing.Size(270, 23);
            this.tbPackets.TabStop = false;
            this.tbPackets.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbPackets.TextChanged += new System.EventHandler(this.tb_TextChanged);
            // 
            // btnStartStop
            // 
            this.btnStartStop.Enabled = false;
            this.btnStartStop.Location = new System.Drawing.Point(150, 208);
            this.btnStartStop.Name = "btnStartStop";
            this.btnStartStop.Size = new System.Drawing.Size(120, 30);
            this.btnStartStop.TabIndex = 1;
            this.btnStartStop.Text = "Start";
            this.btnStartStop.UseVisualStyleBackColor = true;
            this.btnStartStop.Click += new System.EventHandler(this.btnStartStop_Click);
            // 
            // MidaDor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(434, 256);
            this.Controls.Add(this.btnStartStop);
            this.Controls.Add(this.tbInState);
            this.Controls.Add(this.lblInState);
            this.Controls.Add(this.tbOutState);
            this.Controls.Add(this.lblOutState);
            this.Controls.Add(this.tbOutput);
            this.Controls.Add(this.lblOutput);
            this.Controls.Add(this.tbSelected);
            this.Controls.Add(this.lblSelected);
            this.Controls.Add(this.tbPackets);
            this.Controls.Add(this.lblPackets);
            this.Controls.Add(this.msMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.msMain;
            this.MaximizeBox = false;
            this.Name = "MidaDor";
            this.Text = "MidaDor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MidaDor_FormClosing);
            this.Load += new System.EventHandler(this.MidaDor_Load);
            this.Shown += new System.EventHandler(this.MidaDor_Shown);
            this.msMain.ResumeLayout(false);
            this.msMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip msMain;
        private System.Windows.Forms.ToolStripMenuItem tsmiFile;
        private System.Windows.Forms.ToolStripMenuItem tsmiSendPsdFile;
        private System.Windows.Forms.ToolStripMenuItem tsmiExit;
        private System.Windows.Forms.ToolStripMenuItem tsmiDevices;
        private System.Windows.Forms.ToolStripMenuItem tsmiDeviceConfig;
        private System.Windows.Forms.ToolStripMenuItem tsmiFindDevices;
        private System.Windows.Forms.ToolStripMenuItem tsmiOutput;
        private System.Windows.Forms.ToolStripMenuItem tsmiOutPipe;
        private System.Windows.Forms.ToolStripMenuItem tsmiOutSocket;
        private System.Windows.Forms.ToolStripMenuItem tsmiOutFile;
        private System.Windows.Forms.ToolStripSeparator tssOutput;
        private System.Windows.Forms.ToolStripMenuItem tsmiPipeConfig;
        private System.Windows.Forms.ToolStripMenuItem tsmiSocketConfig;
        private System.Windows.Forms.ToolStripMenuItem tsmiOutputFile;
        private System.Windows.Forms.ToolStripMenuItem tsmiHelp;
        private System.Windows.Forms.ToolStripMenuItem tsmiReadMe;
        private System.Windows.Forms.Label lblInState;
        private System.Windows.Forms.TextBox tbInState;
        private System.Windows.Forms.Label lblOutState;
        private System.Windows.Forms.TextBox tbOutState;
        private System.Windows.Forms.Label lblOutput;
        private System.Windows.Forms.TextBox tbOutput;
        private System.Windows.Forms.Label lblSelected;
        private System.Windows.Forms.TextBox tbSelected;
        private System.Windows.Forms.Label lblPackets;
        private System.Windows.Forms.TextBox tbPackets;
        private System.Windows.Forms.Button btnStartStop;
    }
}
