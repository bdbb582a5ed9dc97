namespace GaldaRo {
    partial class FileViewer {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private const string moduleName = "FileViewer";

        private MsgBox msgBox = new MsgBox();
		
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.rtbFileViewer = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // rtbFileViewer
            // 
            this.rtbFileViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbFileViewer.Location = new System.Drawing.Point(0, 0);
            this.rtbFileViewer.Name = "rtbFileViewer";
            this.rtbFileViewer.ReadOnly = true;
            this.rtbFileViewer.Size = new System.Drawing.Size(584, 462);
            this.rtbFileViewer.TabIndex = 0;
            this.rtbFileViewer.Text = "";
            // 
            // FileViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 462);
            this.Controls.Add(this.rtbFileViewer);
            this.MinimumSize = new System.Drawing.Size(50, 50);
            this.Name = "FileViewer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Title Displayed Here";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.RichTextBox rtbFileViewer;
    }
}
