namespace MidaDor
{
    partial class SendPsdFile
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendPsdFile));
            this.lblSelectPsdFile = new System.Windows.Forms.Label();
            this.gbPsdFileToSend = new System.Windows.Forms.GroupBox();
            this.lblPsdFileToSend = new System.Windows.Forms.Label();
            this.tbPsdFilename = new System.Windows.Forms.TextBox();
            this.btnSelectPsdFilename = new System.Windows.Forms.Button();
            this.lblPsdFilename = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbPsdInfo = new System.Windows.Forms.GroupBox();
            this.cbFileVersion = new System.Windows.Forms.ComboBox();
            this.lblFileVersion = new System.Windows.Forms.Label();
            this.lblPayloadInfo = new System.Windows.Forms.Label();
            this.lblPsdInfo = new System.Windows.Forms.Label();
            this.tbPayloadLength = new System.Windows.Forms.TextBox();
            this.lblPayloadLength = new System.Windows.Forms.Label();
            this.btnSendFile = new System.Windows.Forms.Button();
            this.gbDeviceInfo = new System.Windows.Forms.GroupBox();
            this.cbChipId = new System.Windows.Forms.ComboBox();
            this.lblDeviceInfo = new System.Windows.Forms.Label();
            this.lblChipId = new System.Windows.Forms.Label();
            this.lblFileVersionInfo = new System.Windows.Forms.Label();
            this.gbPsdFileToSend.SuspendLayout();
            this.gbPsdInfo.SuspendLayout();
            this.gbDeviceInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSelectPsdFile
            // 
            this.lblSelectPsdFile.AutoSize = true;
            this.lblSelectPsdFile.Location = new System.Drawing.Point(43, 32);
            this.lblSelectPsdFile.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblSelectPsdFile.Name = "lblSelectPsdFile";
            this.lblSelectPsdFile.Size = new System.Drawing.Size(83, 16);
            this.lblSelectPsdFile.TabIndex = 25;
            this.lblSelectPsdFile.Text = "Select File:";
            // 
            // gbPsdFileToSend
            // 
            this.gbPsdFileToSend.Controls.Add(this.lblSelectPsdFile);
            this.gbPsdFileToSend.Controls.Add(this.lblPsdFileToSend);
            this.gbPsdFileToSend.Controls.Add(this.tbPsdFilename);
            this.gbPsdFileToSend.Controls.Add(this.btnSelectPsdFilename);
            this.gbPsdFileToSend.Controls.Add(this.lblPsdFilename);
            this.gbPsdFileToSend.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbPsdFileToSend.Location = new System.Drawing.Point(10, 9);
            this.gbPsdFileToSend.Margin = new System.Windows.Forms.Padding(4);
            this.gbPsdFileToSend.Name = "gbPsdFileToSend";
            this.gbPsdFileToSend.Padding = new System.Windows.Forms.Padding(4);
            this.gbPsdFileToSend.Size = new System.Drawing.Size(559, 106);
            this.gbPsdFileToSend.TabIndex = 6;
            this.gbPsdFileToSend.TabStop = false;
            // 
            // lblPsdFileToSend
            // 
            this.lblPsdFileToSend.AutoSize = true;
            this.lblPsdFileToSend.Location = new System.Drawing.Point(175, 0);
            this.lblPsdFileToSend.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblPsdFileToSend.Name = "lblPsdFileToSend";
            this.lblPsdFileToSend.Size = new System.Drawing.Size(121, 16);
            this.lblPsdFileToSend.TabIndex = 16;
            this.lblPsdFileToSend.Text = "PSD File To Send";
            // 
            // tbPsdFilename
            // 
            this.tbPsdFilename.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbPsdFilename.Location = new System.Drawing.Point(132, 66);
            this.tbPsdFilename.Margin = new System.Windows.Forms.Padding(5);
            this.tbPsdFilename.MaxLength = 5;
            this.tbPsdFilename.Name = "tbPsdFilename";
            this.tbPsdFilename.ReadOnly = true;
            this.tbPsdFilename.Size = new System.Drawing.Size(408, 20);
            this.tbPsdFilename.TabIndex = 22;
            // 
            // btnSelectPsdFilename
            // 
            this.btnSelectPsdFilename.Location = new System.Drawing.Point(132, 28);
            this.btnSelectPsdFilename.Margin = new System.Windows.Forms.Padding(5);
            this.btnSelectPsdFilename.Name = "btnSelectPsdFilename";
            this.btnSelectPsdFilename.Size = new System.Drawing.Size(157, 28);
            this.btnSelectPsdFilename.TabIndex = 16;
            this.btnSelectPsdFilename.Text = "Select PSD File";
            this.btnSelectPsdFilename.UseVisualStyleBackColor = true;
            this.btnSelectPsdFilename.Click += new System.EventHandler(this.btnSelectPsdFilename_Click);
            // 
            // lblPsdFilename
            // 
            this.lblPsdFilename.AutoSize = true;
            this.lblPsdFilename.Location = new System.Drawing.Point(24, 67);
            this.lblPsdFilename.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblPsdFilename.Name = "lblPsdFilename";
            this.lblPsdFilename.Size = new System.Drawing.Size(102, 16);
            this.lblPsdFilename.TabIndex = 0;
            this.lblPsdFilename.Text = "PSD Filename:";
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(390, 330);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(145, 28);
            this.btnCancel.TabIndex = 29;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // gbPsdInfo
            // 
            this.gbPsdInfo.Controls.Add(this.cbFileVersion);
            this.gbPsdInfo.Controls.Add(this.lblFileVersion);
            this.gbPsdInfo.Controls.Add(this.lblPayloadInfo);
            this.gbPsdInfo.Controls.Add(this.lblPsdInfo);
            this.gbPsdInfo.Controls.Add(this.tbPayloadLength);
            this.gbPsdInfo.Controls.Add(this.lblPayloadLength);
            this.gbPsdInfo.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbPsdInfo.Location = new System.Drawing.Point(10, 119);
            this.gbPsdInfo.Margin = new System.Windows.Forms.Padding(5);
            this.gbPsdInfo.Name = "gbPsdInfo";
            this.gbPsdInfo.Padding = new System.Windows.Forms.Padding(5);
            this.gbPsdInfo.Size = new System.Drawing.Size(558, 119);
            this.gbPsdInfo.TabIndex = 30;
            this.gbPsdInfo.TabStop = false;
            // 
            // cbFileVersion
            // 
            this.cbFileVersion.FormattingEnabled = true;
            this.cbFileVersion.Items.AddRange(new object[] {
            "Ver.2.17.0 And Higher",
            "Lower Than Ver.2.17.0"});
            this.cbFileVersion.Location = new System.Drawing.Point(132, 76);
            this.cbFileVersion.Name = "cbFileVersion";
            this.cbFileVersion.Size = new System.Drawing.Size(212, 24);
            this.cbFileVersion.TabIndex = 24;
            // 
            // lblFileVersion
            // 
            this.lblFileVersion.AutoSize = true;
            this.lblFileVersion.Location = new System.Drawing.Point(37, 78);
            this.lblFileVersion.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblFileVersion.Name = "lblFileVersion";
            this.lblFileVersion.Size = new System.Drawing.Size(89, 16);
            this.lblFileVersion.TabIndex = 23;
            this.lblFileVersion.Text = "File Version:";
            // 
            // lblPayloadInfo
            // 
            this.lblPayloadInfo.AutoSize = true;
            this.lblPayloadInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPayloadInfo.Location = new System.Drawing.Point(181, 33);
            this.lblPayloadInfo.Name = "lblPayloadInfo";
            this.lblPayloadInfo.Size = new System.Drawing.Size(254, 26);
            this.lblPayloadInfo.TabIndex = 22;
            this.lblPayloadInfo.Text = "<- Get Value From TI Packet Sniffer\r\n   (Hover Mouse Over Value Entry Area For Tool Tip)";
            // 
            // lblPsdInfo
            // 
            this.lblPsdInfo.AutoSize = true;
            this.lblPsdInfo.Location = new System.Drawing.Point(178, 0);
            this.lblPsdInfo.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblPsdInfo.Name = "lblPsdInfo";
            this.lblPsdInfo.Size = new System.Drawing.Size(114, 16);
            this.lblPsdInfo.TabIndex = 21;
            this.lblPsdInfo.Text = "PSD Information";
            // 
            // tbPayloadLength
            // 
            this.tbPayloadLength.Location = new System.Drawing.Point(132, 29);
            this.tbPayloadLength.Margin = new System.Windows.Forms.Padding(5);
            this.tbPayloadLength.MaxLength = 4;
            this.tbPayloadLength.Name = "tbPayloadLength";
            this.tbPayloadLength.Size = new System.Drawing.Size(43, 23);
            this.tbPayloadLength.TabIndex = 9;
            this.tbPayloadLength.Text = "138";
            // 
            // lblPayloadLength
            // 
            this.lblPayloadLength.AutoSize = true;
            this.lblPayloadLength.Location = new System.Drawing.Point(11, 31);
            this.lblPayloadLength.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblPayloadLength.Name = "lblPayloadLength";
            this.lblPayloadLength.Size = new System.Drawing.Size(115, 16);
            this.lblPayloadLength.TabIndex = 0;
            this.lblPayloadLength.Text = "Payload Length:";
            // 
            // btnSendFile
            // 
            this.btnSendFile.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSendFile.Location = new System.Drawing.Point(44, 330);
            this.btnSendFile.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.btnSendFile.Name = "btnSendFile";
            this.btnSendFile.Size = new System.Drawing.Size(145, 28);
            this.btnSendFile.TabIndex = 31;
            this.btnSendFile.Text = "Send File";
            this.btnSendFile.UseVisualStyleBackColor = true;
            this.btnSendFile.Click += new System.EventHandler(this.btnSendFile_Click);
            // 
            // gbDeviceInfo
            // 
            this.gbDeviceInfo.Controls.Add(this.cbChipId);
            this.gbDeviceInfo.Controls.Add(this.lblDeviceInfo);
            this.gbDeviceInfo.Controls.Add(this.lblChipId);
            this.gbDeviceInfo.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbDeviceInfo.Location = new System.Drawing.Point(10, 242);
            this.gbDeviceInfo.Margin = new System.Windows.Forms.Padding(5);
            this.gbDeviceInfo.Name = "gbDeviceInfo";
            this.gbDeviceInfo.Padding = new System.Windows.Forms.Padding(5);
            this.gbDeviceInfo.Size = new System.Drawing.Size(558, 72);
            this.gbDeviceInfo.TabIndex = 31;
            this.gbDeviceInfo.TabStop = false;
            // 
            // cbChipId
            // 
            this.cbChipId.FormattingEnabled = true;
            this.cbChipId.Location = new System.Drawing.Point(132, 29);
            this.cbChipId.Name = "cbChipId";
            this.cbChipId.Size = new System.Drawing.Size(114, 24);
            this.cbChipId.TabIndex = 22;
            // 
            // lblDeviceInfo
            // 
            this.lblDeviceInfo.AutoSize = true;
            this.lblDeviceInfo.Location = new System.Drawing.Point(169, 0);
            this.lblDeviceInfo.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblDeviceInfo.Name = "lblDeviceInfo";
            this.lblDeviceInfo.Size = new System.Drawing.Size(132, 16);
            this.lblDeviceInfo.TabIndex = 21;
            this.lblDeviceInfo.Text = "Device Information";
            // 
            // lblChipId
            // 
            this.lblChipId.AutoSize = true;
            this.lblChipId.Location = new System.Drawing.Point(66, 31);
            this.lblChipId.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblChipId.Name = "lblChipId";
            this.lblChipId.Size = new System.Drawing.Size(60, 16);
            this.lblChipId.TabIndex = 0;
            this.lblChipId.Text = "Chip Id:";
            // 
            // lblFileVersionInfo
            // 
            this.lblFileVersionInfo.AutoSize = true;
            this.lblFileVersionInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFileVersionInfo.Location = new System.Drawing.Point(365, 199);
            this.lblFileVersionInfo.Name = "lblFileVersionInfo";
            this.lblFileVersionInfo.Size = new System.Drawing.Size(137, 13);
            this.lblFileVersionInfo.TabIndex = 25;
            this.lblFileVersionInfo.Text = "<- TI Packet Sniffer Version";
            // 
            // SendPsdFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(582, 378);
            this.Controls.Add(this.lblFileVersionInfo);
            this.Controls.Add(this.gbDeviceInfo);
            this.Controls.Add(this.btnSendFile);
            this.Controls.Add(this.gbPsdInfo);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.gbPsdFileToSend);
            this.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SendPsdFile";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Send PSD File";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SendPsdFile_FormClosing);
            this.Load += new System.EventHandler(this.SendPsdFile_Load);
            this.gbPsdFileToSend.ResumeLayout(false);
            this.gbPsdFileToSend.PerformLayout();
            this.gbPsdInfo.ResumeLayout(false);
            this.gbPsdInfo.PerformLayout();
            this.gbDeviceInfo.ResumeLayout(false);
            this.gbDeviceInfo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblSelectPsdFile;
        private System.Windows.Forms.GroupBox gbPsdFileToSend;
        private System.Windows.Forms.Label lblPsdFileToSend;
        private System.Windows.Forms.Button btnSelectPsdFilename;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox gbPsdInfo;
        private System.Windows.Forms.TextBox tbPsdFilename;
        private System.Windows.Forms.Label lblPsdInfo;
        private System.Windows.Forms.TextBox tbPayloadLength;
        private System.Windows.Forms.Label lblPayloadLength;
        private System.Windows.Forms.Label lblPsdFilename;
        private System.Windows.Forms.Button btnSendFile;
        private System.Windows.Forms.Label lblPayloadInfo;
        private System.Windows.Forms.GroupBox gbDeviceInfo;
        private System.Windows.Forms.Label lblDeviceInfo;
        private System.Windows.Forms.Label lblChipId;
        private System.Windows.Forms.ComboBox cbChipId;
        private System.Windows.Forms.ComboBox cbFileVersion;
        private System.Windows.Forms.Label lblFileVersion;
        private System.Windows.Forms.Label lblFileVersionInfo;
    }
}
