/*
 * Edits the register options of one entry in MidaDor.deviceList, chosen by deviceNum. On load it
 * shows that entry's 15.4g auto-detect flag and, if one was chosen before, its PRS file name.
 * Choosing a PRS file writes the path into the entry right away and remembers the file's folder in
 * the settings. Ok writes the checkbox value back and closes the dialog.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using GaldaRo;

#endregion

namespace MidaDor
{
  public class RegOptions : Form
  {
    const String moduleName = "RegOptions";

    /// <summary>
    /// Must be set before the form loads, because RegOptions_Load and the button handlers index
    /// MidaDor.deviceList with it.
    /// </summary>
    private int _deviceNum;
    public int deviceNum
    {
      get { return _deviceNum; }
      set { _deviceNum = value; }
    }

    // Objects
    private MsgBox msgBox = new MsgBox();
    private DisplayUtils displayUtils = new DisplayUtils();

    // Component Objects
    private ToolTip toolTip = new ToolTip();
    private MonoUtils monoUtils = new MonoUtils();

    // Misc Strings
    private const String strToolTipSelectPrs = "Press Button To Select A Packet Sniffer <Prs> File";
    private const String strSelectPrsFile = "Select PRS File";

    // Form Controls
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox gbRegOptions;
    private System.Windows.Forms.Label lblRegOptions;
    private System.Windows.Forms.CheckBox cbSupport154gAuto;
    private System.Windows.Forms.Label lblSupport154gAuto;
    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.GroupBox gbPrsSettings;
    private System.Windows.Forms.Label lblPrsFile;
    private System.Windows.Forms.Label lblPrsSettings;
    private System.Windows.Forms.Button btnSelectPrsFile;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Button button1;

    public RegOptions()
    {
      InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Layout is suspended on both group boxes and on the form while controls are added. It is
    /// resumed at the end, so the layout is worked out once rather than after each change.
    /// </summary>
    void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RegOptions));
        this.gbRegOptions = new System.Windows.Forms.GroupBox();
        this.lblRegOptions = new System.Windows.Forms.Label();
        this.cbSupport154gAuto = new System.Windows.Forms.CheckBox();
        this.lblSupport154gAuto = new System.Windows.Forms.Label();
        this.btnOk = new System.Windows.Forms.Button();
        this.gbPrsSettings = new System.Windows.Forms.GroupBox();
        this.lblPrsFile = new System.Windows.Forms.Label();
        this.lblPrsSettings = new System.Windows.Forms.Label();
        this.btnSelectPrsFile = new System.Windows.Forms.Button();
        this.label1 = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.button1 = new System.Windows.Forms.Button();
        this.gbRegOptions.SuspendLayout();
        this.gbPrsSettings.SuspendLayout();
        this.SuspendLayout();
        // 
        // gbRegOptions
        // 
        this.gbRegOptions.Controls.Add(this.lblRegOptions);
        this.gbRegOptions.Controls.Add(this.cbSupport154gAuto);
        this.gbRegOptions.Controls.Add(this.lblSupport154gAuto);
        this.gbRegOptions.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.gbRegOptions.Location = new System.Drawing.Point(12, 91);
        this.gbRegOptions.Margin = new System.Windows.Forms.Padding(5);
        this.gbRegOptions.Name = "gbRegOptions";
        this.gbRegOptions.Padding = new System.Windows.Forms.Padding(5);
        this.gbRegOptions.Size = new System.Drawing.Size(462, 69);
        this.gbRegOptions.TabIndex = 27;
        this.gbRegOptions.TabStop = false;
        // 
        // lblRegOptions
        // 
        this.lblRegOptions.AutoSize = true;
        this.lblRegOptions.Location = new System.Drawing.Point(183, 0);
        this.lblRegOptions.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
        this.lblRegOptions.Name = "lblRegOptions";
        this.lblRegOptions.Size = new System.Drawing.Size(116, 16);
        this.lblRegOptions.TabIndex = 21;
        this.lblRegOptions.Text = "Register Options";
        // 
        // cbSupport154gAuto
        // 
        this.cbSupport154gAuto.Anchor = System.Windows.Forms.AnchorStyles.None;
        this.cbSupport154gAuto.AutoSize = true;
        this.cbSupport154gAuto.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cbSupport154gAuto.Location = new System.Drawing.Point(237, 33);
        this.cbSupport154gAuto.Margin = new System.Windows.Forms.Padding(4);
        this.cbSupport154gAuto.Name = "cbSupport154gAuto";
        this.cbSupport154gAuto.Size = new System.Drawing.Size(15, 14);
        this.cbSupport154gAuto.TabIndex = 24;
        this.cbSupport154gAuto.UseVisualStyleBackColor = true;
        // 
        // lblSupport154gAuto
        // 
        this.lblSupport154gAuto.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.lblSupport154gAuto.AutoSize = true;
        this.lblSupport154gAuto.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblSupport154gAuto.Location = new System.Drawing.Point(23, 31);
        this.lblSupport154gAuto.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.lblSupport154gAuto.Name = "lblSupport154gAuto";
        this.lblSupport154gAuto.Size = new System.Drawing.Size(202, 16);
        this.lblSupport154gAuto.TabIndex = 23;
        this.lblSupport154gAuto.Text = "Support 15.4g Automatically:";
        this.lblSupport154gAuto.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // btnOk
        // 
        this.btnOk.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.btnOk.Location = new System.Drawing.Point(174, 170);
        this.btnOk.Margin = new System.Windows.Forms.Padding(5);
        this.btnOk.Name = "btnOk";
        this.btnOk.Size = new System.Drawing.Size(145, 28);
        this.btnOk.TabIndex = 28;
        this.btnOk.Text = "Ok";
        this.btnOk.UseVisualStyleBackColor = true;
        this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
        // 
        // gbPrsSettings
        // 
        this.gbPrsSettings.Controls.Add(this.lblPrsFile);
        this.gbPrsSettings.Controls.Add(this.lblPrsSettings);
        this.gbPrsSettings.Controls.Add(this.btnSelectPrsFile);
        this.gbPrsSettings.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.gbPrsSettings.Location = new System.Drawing.Point(12, 12);
        this.gbPrsSettings.Name = "gbPrsSettings";
        this.gbPrsSettings.Size = new System.Drawing.Size(462, 71);
        this.gbPrsSettings.TabIndex = 5;
        this.gbPrsSettings.TabStop = false;
        // 
        // lblPrsFile
        // 
        this.lblPrsFile.AutoSize = true;
        this.lblPrsFile.Location = new System.Drawing.Point(159, 34);
        this.lblPrsFile.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.lblPrsFile.Name = "lblPrsFile";
        this.lblPrsFile.Size = new System.Drawing.Size(66, 16);
        this.lblPrsFile.TabIndex = 25;
        this.lblPrsFile.Text = "PRS File:";
        // 
        // lblPrsSettings
        // 
        this.lblPrsSettings.AutoSize = true;
        this.lblPrsSettings.Location = new System.Drawing.Point(165, 0);
        this.lblPrsSettings.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.lblPrsSettings.Name = "lblPrsSettings";
        this.lblPrsSettings.Size = new System.Drawing.Size(153, 16);
        this.lblPrsSettings.TabIndex = 16;
        this.lblPrsSettings.Text = "Packet Radio Settings";
        // 
        // btnSelectPrsFile
        // 
        this.btnSelectPrsFile.Location = new System.Drawing.Point(237, 29);
        this.btnSelectPrsFile.Margin = new System.Windows.Forms.Padding(4);
        this.btnSelectPrsFile.Name = "btnSelectPrsFile";
        this.btnSelectPrsFile.Size = new System.Drawing.Size(200, 25);
        this.btnSelectPrsFile.TabIndex = 16;
        this.btnSelectPrsFile.Text = "Select PRS File";
        this.btnSelectPrsFile.UseVisualStyleBackColor = true;
        this.btnSelectPrsFile.Click += new System.EventHandler(this.btnConfigRegisters_Click);
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(159, 34);
        this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(66, 16);
        this.label1.TabIndex = 25;
        this.label1.Text = "PRS File:";
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(165, 0);
        this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(153, 16);
        this.label2.TabIndex = 16;
        this.label2.Text = "Packet Radio Settings";
        // 
        // button1
        // 
        this.button1.Location = new System.Drawing.Point(237, 29);
        this.button1.Margin = new System.Windows.Forms.Padding(4);
        this.button1.Name = "button1";
        this.button1.Size = new System.Drawing.Size(200, 25);
        this.button1.TabIndex = 16;
        this.button1.Text = "Select PRS File";
        this.button1.UseVisualStyleBackColor = true;
        // 
        // RegOptions
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(487, 206);
        this.Controls.Add(this.btnOk);
        this.Controls.Add(this.gbRegOptions);
        this.Controls.Add(this.gbPrsSettings);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "RegOptions";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Register Options";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RegOptions_FormClosing);
        this.Load += new System.EventHandler(this.RegOptions_Load);
        this.gbRegOptions.ResumeLayout(false);
        this.gbRegOptions.PerformLayout();
        this.gbPrsSettings.ResumeLayout(false);
        this.gbPrsSettings.PerformLayout();
        this.ResumeLayout(false);

    }
    void RegOptions_FormClosing(object sender, FormClosingEventArgs e)
    {
    }

    /// <summary>
    /// An out-of-range deviceNum makes the list indexing here throw, and the throw is not caught in
    /// this handler.
    /// </summary>
    void RegOptions_Load(object sender, EventArgs e)
    {
      LoadToolTips();
      // The button caption and tooltip change only when a PRS file was chosen earlier; otherwise
      // the designer text stays.
      if (MidaDor.deviceList[deviceNum].registers.fileName != String.Empty)
      {
        UpdateCfgRegsButton(deviceNum, MidaDor.deviceList, MidaDor.deviceList[deviceNum].registers.fileName);
      }

      cbSupport154gAuto.Checked = MidaDor.deviceList[deviceNum].registers.autoDetect15_4g;

      monoUtils.SetMaximumSize(this);
    }

    private void LoadToolTips()
    {
      toolTip.ShowAlways = true;
      toolTip.SetToolTip(btnSelectPrsFile, strToolTipSelectPrs);
      toolTip.SetToolTip(this.cbSupport154gAuto, "Automatically Support 15.4g" + Environment.NewLine + "(Default = Checked)");
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
      // If ValidateData fails, its error box has already been shown and the dialog stays open, so
      // the user can try again.
      if (ValidateData() == true)
        {
          Close();
        }
    }

    /// <summary>
    /// Returns false only when reading or writing the device entry throws, for example with a
    /// deviceNum outside the list.
    /// </summary>
    private Boolean ValidateData()
    {
      Boolean result = true;

      try
      {
        // Update MidaDor Registers
        Device device = new Device();
        // The list element is read, changed and written back, so the change also takes effect if
        // Device is a value type.
        device = MidaDor.deviceList[deviceNum];
        device.registers.autoDetect15_4g = cbSupport154gAuto.Checked;
        // The checkbox value is stored only when Ok is pressed; closing the dialog any other way
        // drops the change.
        MidaDor.deviceList[deviceNum] = device;
      }
      catch (Exception e)
      {
        String message = "Cannot Process User Input" + Environment.NewLine + e.Message + Environment.NewLine;
        msgBox.UserMsgBox(this, MsgBox.MsgTypes.Error, message, moduleName);
        result = false;
      }

      return result;
    }

    /*************************/
    /* PRS File Registers    */
    /*************************/
    private void btnConfigRegisters_Click(object sender, EventArgs e)
    {
      // Declared outside the try so the stream can be closed at the end, whether opening worked,
      // failed or the dialog was cancelled.
      Stream readStream = null;
      OpenFileDialog openFileDialog = new OpenFileDialog();
      openFileDialog.RestoreDirectory = true;

      // The folder of the last chosen PRS file is reused; otherwise the dialog opens in the
      // program's own folder.
      if ((Properties.Settings.Default.Prs_AutoDetect != null) && (Properties.Settings.Default.Prs_AutoDetect.Length > 0))
      {
        openFileDialog.InitialDirectory = Properties.Settings.Default.Prs_AutoDetect;
      }
      else
      {
        // The executable's own folder, taken from the running assembly's location.
        openFileDialog.InitialDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
      }

      openFileDialog.Title = "Open PRS File";
      openFileDialog.Filter = "prs files (*.prs)|*.prs|All files (*.*)|*.*";
      openFileDialog.FilterIndex = 1;

      if (openFileDialog.ShowDialog() == DialogResult.OK)
      {
        // Open The File
        try
        {
          // The file is opened only to check it can be read; only its path is stored, and the
          // stream is closed below.
          if ((readStream = openFileDialog.OpenFile()) != null)
          {
            // Update MidaDor Registers
            Device device = new Device();
            device = MidaDor.deviceList[deviceNum];
            // The path is stored in the device entry at once, independent of the Ok button. The
            // new file therefore stays chosen even if the dialog is later closed without Ok.
            device.registers.fileName = openFileDialog.FileName;
            MidaDor.deviceList[deviceNum] = device;

            // Save For Future
            Properties.Settings.Default.Prs_AutoDetect = new FileInfo(openFileDialog.FileName).DirectoryName;
            UpdateCfgRegsButton(deviceNum, MidaDor.deviceList, openFileDialog.FileName);
          }
          else
          {
            String message = "Cannot Open The File" + Environment.NewLine + "Filename = " +
                              openFileDialog.FileName + Environment.NewLine;
            msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, message, moduleName);
          }
        }
        catch (Exception ex)
        {
          String message = "Cannot Open Or Read File" + Environment.NewLine + "Filename = " +
                                   openFileDialog.FileName + Environment.NewLine + ex.Message + Environment.NewLine;
          msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, message, moduleName);
        }
      }

      if (readStream != null)
      {
        readStream.Close();
      }
    }

    /// <summary>
    /// The tooltip holds the full path on its first line and the usual select-file hint below it.
    /// The button caption is replaced by the bare file name.
    /// </summary>
    public void UpdateCfgRegsButton(int deviceNum, List<Device> deviceList, String fullFileName)
    {
      String toolTipMessage = fullFileName;
      toolTipMessage += Environment.NewLine + strToolTipSelectPrs;
      toolTip.SetToolTip(btnSelectPrsFile, toolTipMessage);

      String filename = "";
      // The button shows the file name without its path; the full path appears in the tooltip
      // instead.
      displayUtils.RemovePathFromFilename(fullFileName, ref filename, strSelectPrsFile);

      // Whatever RemovePathFromFilename put into filename becomes the button caption. A file that
      // was chosen shows its name rather than the original caption.
      btnSelectPrsFile.Text = filename;

    }
  }
}
