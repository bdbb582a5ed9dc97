/*
 * Edits one device's BLE settings: on load the stored channel code is converted to an index in a
 * three-item channel list, and the stored address bytes become hex text. On Ok, ValidateData
 * reverses both conversions into a temporary Device, shows an error box for each rejected input,
 * and copies the results into the MidaDor.deviceList entry only if nothing failed. Closing the
 * dialog any other way writes nothing back, because only btnOk_Click runs ValidateData.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using GaldaRo;

namespace MidaDor
{
    /// <summary>
    /// Dialog for the BLE settings of the device at deviceNum in MidaDor.deviceList; Ok writes the
    /// edited values back to that list entry.
    /// </summary>
    public class BleOptions : Form
    {
        #region Variables

        /// <summary>
        /// Set this before the form is shown, because Load indexes MidaDor.deviceList with it.
        /// </summary>
        public int deviceNum 
        {
            // No range check is made here; the value is first used when Load indexes deviceList.
            get { return _deviceNum; }
            set { _deviceNum = value; }
        }

        /// <summary>
        /// Static, so one DataUtils is shared by every BleOptions instance.
        /// </summary>
        private static DataUtils dataUtils = new DataUtils();
        private MsgBox msgBox = new MsgBox();
        private DisplayUtils displayUtils = new DisplayUtils();
        private SharedAppObjs sharedAppObjs = new SharedAppObjs();
        private ToolTip toolTip = new ToolTip();
        private MonoUtils monoUtils = new MonoUtils();

        /// <summary>
        /// Passed as the source argument of every UserMsgBox call and also assigned to the form's
        /// Name in InitializeComponent.
        /// </summary>
        const string moduleName = "BleOptions";

        int _deviceNum;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox cbBleChannel;
        private System.Windows.Forms.TextBox tbInitAddr;
        private System.Windows.Forms.Label lblBleChannel;
        private System.Windows.Forms.Label lblInitAddr;
        private System.Windows.Forms.Label lblUseInitAddr;
        private System.Windows.Forms.CheckBox cbUseInitAddr;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox gblInitiatorCtrls;
        private System.Windows.Forms.Label lblInitiatorCtrls;
        private System.Windows.Forms.GroupBox gbChannel;
        private System.Windows.Forms.Label lblChannel;
        private System.Windows.Forms.Label lblInitAddr0x;

        #endregion

        #region Form BleOptions Main

        /// <summary>
        /// Only builds the controls; device values are read in BleOptions_Load, so deviceNum can be
        /// set any time between construction and showing the form.
        /// </summary>
        public BleOptions()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Raised once, before the form is first displayed. It replaces the designer's placeholder
        /// address text with the stored bytes.
        /// </summary>
        private void BleOptions_Load(object sender, System.EventArgs e)
        {
            LoadToolTips();

            // Initialise Ble Channel
            int channelIndex = 0;
            // channelIndex starts at 0 and is passed by ref, so whatever the conversion leaves in
            // it becomes the selection; the combo has three entries, and an index outside 0 to 2
            // makes SelectedIndex throw.
            int channelCode = MidaDor.deviceList[deviceNum].channelNum;
            sharedAppObjs.ConvertBleChannelToIndex(channelCode, ref channelIndex);
            cbBleChannel.SelectedIndex = channelIndex;

            // Initialise Initiator Address
            cbUseInitAddr.Checked = MidaDor.deviceList[deviceNum].ble.useInitAddr;
            // ValidateData turns this text back into bytes with GetBytesFromString.
            tbInitAddr.Text = dataUtils.GetStringFromBytes(MidaDor.deviceList[deviceNum].ble.initAddr);

            // Fix Linux Form Resizing
            monoUtils.SetMaximumSize(this);
        }

        private void BleOptions_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
        }

        #endregion

        #region Tool Tips
    
        private void LoadToolTips()
        {
            // Tooltips still appear when the form is not the active window.
            this.toolTip.ShowAlways = true;

            this.toolTip.SetToolTip(this.cbBleChannel,
                "Select A Bluetooth Channel Number");

            this.toolTip.SetToolTip(this.cbUseInitAddr,
                "If Selected Then The Initiator Address Is Used");

            this.toolTip.SetToolTip(this.tbInitAddr,
                "Initiator Address" + Environment.NewLine +
                "Valid Range = Up To Six Hexidecimal Digits" + Environment.NewLine +
                "(Default = 000000000000)");

            this.toolTip.SetToolTip(this.btnOk,
                "Press Ok To Validate And Store Data");
        }
        #endregion

        #region Control Event Handlers

        /// <summary>
        /// Wired only to cbBleChannel.TextChanged in InitializeComponent.
        /// </summary>
        private void cb_TextChanged(object sender, System.EventArgs e)
        {
            displayUtils.ComboBoxHideCursor(sender, e);
        }

        #endregion

        #region Form Option Controls

        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // The dialog stays open with the user's entry whenever validation fails.
            if (ValidateData())
            {
                // Closing raises FormClosing, whose handler is empty. Saving has therefore already
                // happened inside ValidateData.
                Close();
            }
        }

        /// <summary>
        /// Returns true only when every input is accepted; each failure shows a message and returns
        /// false, and exceptions are reported here rather than rethrown.
        /// </summary>
        private bool ValidateData()
        {
            // Validate User Data
            bool noError = true;
            try
            {
                // Create A Temp Device Copy Of The Values Set Here (Ble Is A Struct, So This Copies It)
                Device tempDevice = new Device();
                tempDevice.ble = MidaDor.deviceList[deviceNum].ble;
            
                // BLE Channel
                // Seeded with the stored channel before the ref conversion, so the stored value
                // stays if the conversion does not assign it.
                int channelNum = MidaDor.deviceList[deviceNum].channelNum;
                sharedAppObjs.ConvertBleIndexToChannel(cbBleChannel.SelectedIndex, ref channelNum);
                // The combo offers channels 37 to 39, which fit in an sbyte.
                tempDevice.channelNum = (sbyte)channelNum;

                // Initiator Address
                tempDevice.ble.useInitAddr = cbUseInitAddr.Checked;

                // Empty text is rejected only while the box is checked; unchecked with empty text
                // goes to the conversion below.
                if ((tbInitAddr.Text.Length == 0) && cbUseInitAddr.Checked)
                {
                    string eMsg = "The Initiator Address Cannot Be Empty..." + Environment.NewLine +
                        @"If 'Use Initiator Address' Is Checked" + Environment.NewLine;
                    msgBox.UserMsgBox(this, MsgBox.MsgTypes.Error, eMsg, moduleName);
                    // Clearing noError is what stops the deviceList update further down; the catch
                    // block below clears it the same way.
                    noError = false;
                }
                else
                {
                    // Upper-cased here and again below, so both conversions see the same string.
                    byte[] tempBytes = dataUtils.GetBytesFromString(tbInitAddr.Text.ToUpper());
                    // An empty result from non-empty text is reported as an odd digit count, such
                    // as "ABC".
                    if ((tempBytes.Length == 0) && tbInitAddr.Text.Length > 0)
                    {
                        string eMsg = "Initiator Address Entry Error" + Environment.NewLine +
                            "There Must Be An Even Number Of Bytes Entered" + Environment.NewLine;
                        msgBox.UserMsgBox(this, MsgBox.MsgTypes.Error, eMsg, moduleName);
                        noError = false;
                    }
                    else
                    {
                        tempDevice.ble.initAddr = dataUtils.GetBytesFromString(tbInitAddr.Text.ToUpper());
                    }
                }

                // Update Actual Device Copy, Only When Every Input Was Accepted
                if (noError)
                {
                    // channelNum lives on Device outside the ble struct, so it is copied
                    // separately. Both copies happen together, so a failed validation leaves the
                    // entry completely unchanged.
                    MidaDor.deviceList[deviceNum].channelNum = tempDevice.channelNum;
                    MidaDor.deviceList[deviceNum].ble = tempDevice.ble;
                }

            }
            catch (Exception ex)
            {
                // Any exception, such as one from indexing deviceList or from a conversion, is
                // shown with its message. It counts as a failed validation, so the dialog stays
                // open.
                string msg = "Cannot Process User Input" + Environment.NewLine +
                    ex.Message + Environment.NewLine;
                msgBox.UserMsgBox(this, MsgBox.MsgTypes.Error, msg, moduleName);
                noError = false;
            }

            return (noError);
        }
        #endregion


        #region TextBox Event Handlers

        /// <summary>
        /// Wired only to tbInitAddr.KeyPress. It works together with that box's MaxLength of 12
        /// from InitializeComponent to limit what can be typed.
        /// </summary>
        private void tbInitAddr_Keypress(object sender, KeyPressEventArgs e)
        {
            // Accept Only Hexadecimal Numbers
            displayUtils.CheckHexKeyPress(sender, e);
        }

        #endregion

        #region Form closing

        /// <summary>
        /// components is released only when disposing is true. base.Dispose runs in every case so
        /// the form's own handles are freed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
                base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds every control and the channel items, then wires the Load, FormClosing, Click,
        /// KeyPress and TextChanged handlers. The item order, channel 37 first through channel 39
        /// last, is the index order that the SharedAppObjs channel conversions map against.
        /// Reordering or adding items changes which channel an index stands for. The icon comes
        /// from the form's resources under the "$this.Icon" key.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BleOptions));
            this.cbBleChannel = new System.Windows.Forms.ComboBox();
            this.tbInitAddr = new System.Windows.Forms.TextBox();
            this.lblBleChannel = new System.Windows.Forms.Label();
            this.lblInitAddr = new System.Windows.Forms.Label();
            this.lblUseInitAddr = new System.Windows.Forms.Label();
            this.cbUseInitAddr = new System.Windows.Forms.CheckBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.gblInitiatorCtrls = new System.Windows.Forms.GroupBox();
            this.lblInitAddr0x = new System.Windows.Forms.Label();
            this.lblInitiatorCtrls = new System.Windows.Forms.Label();
            this.gbChannel = new System.Windows.Forms.GroupBox();
            this.lblChannel = new System.Windows.Forms.Label();
            this.gblInitiatorCtrls.SuspendLayout();
            this.gbChannel.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbBleChannel
            // 
            this.cbBleChannel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cbBleChannel.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbBleChannel.FormattingEnabled = true;
            this.cbBleChannel.Items.AddRange(new object[] {
            "Channel 37 - (0x25)",
            "Channel 38 - (0x26)",
            "Channel 39 - (0x27)"});
            this.cbBleChannel.Location = new System.Drawing.Point(191, 22);
            this.cbBleChannel.Margin = new System.Windows.Forms.Padding(4);
            this.cbBleChannel.MaxDropDownItems = 16;
            this.cbBleChannel.Name = "cbBleChannel";
            this.cbBleChannel.Size = new System.Drawing.Size(178, 24);
            this.cbBleChannel.TabIndex = 15;
            this.cbBleChannel.TextChanged += new System.EventHandler(this.cb_TextChanged);
            // 
            // tbInitAddr
            // 
            this.tbInitAddr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbInitAddr.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbInitAddr.Location = new System.Drawing.Point(210, 58);
            this.tbInitAddr.Margin = new System.Windows.Forms.Padding(4);
            this.tbInitAddr.MaxLength = 12;
            this.tbInitAddr.Name = "tbInitAddr";
            this.tbInitAddr.Size = new System.Drawing.Size(112, 23);
            this.tbInitAddr.TabIndex = 20;
            this.tbInitAddr.TabStop = false;
            this.tbInitAddr.Text = "888888888888";
            this.tbInitAddr.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbInitAddr_Keypress);
            // 
            // lblBleChannel
            // 
            this.lblBleChannel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBleChannel.AutoSize = true;
            this.lblBleChannel.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBleChannel.Location = new System.Drawing.Point(91, 26);
            this.lblBleChannel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblBleChannel.Name = "lblBleChannel";
            this.lblBleChannel.Size = new System.Drawing.Size(90, 16);
            this.lblBleChannel.TabIndex = 21;
            this.lblBleChannel.Text = "Ble Channel:";
            this.lblBleChannel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblInitAddr
            // 
            this.lblInitAddr.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInitAddr.AutoSize = true;
            this.lblInitAddr.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInitAddr.Location = new System.Drawing.Point(63, 60);
            this.lblInitAddr.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblInitAddr.Name = "lblInitAddr";
            this.lblInitAddr.Size = new System.Drawing.Size(118, 16);
            this.lblInitAddr.TabIndex = 22;
            this.lblInitAddr.Text = "InitiatorAddress:";
            this.lblInitAddr.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblUseInitAddr
            // 
            this.lblUseInitAddr.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUseInitAddr.AutoSize = true;
            this.lblUseInitAddr.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUseInitAddr.Location = new System.Drawing.Point(29, 26);
            this.lblUseInitAddr.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblUseInitAddr.Name = "lblUseInitAddr";
            this.lblUseInitAddr.Size = new System.Drawing.Size(152, 16);
            this.lblUseInitAddr.TabIndex = 23;
            this.lblUseInitAddr.Text = "Use Initiator Address:";
            this.lblUseInitAddr.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cbUseInitAddr
            // 
            this.cbUseInitAddr.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cbUseInitAddr.AutoSize = true;
            this.cbUseInitAddr.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbUseInitAddr.Location = new System.Drawing.Point(191, 28);
            this.cbUseInitAddr.Margin = new System.Windows.Forms.Padding(4);
            this.cbUseInitAddr.Name = "cbUseInitAddr";
            this.cbUseInitAddr.Size = new System.Drawing.Size(15, 14);
            this.cbUseInitAddr.TabIndex = 24;
            this.cbUseInitAddr.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOk.Location = new System.Drawing.Point(142, 192);
            this.btnOk.Margin = new System.Windows.Forms.Padding(5);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(145, 28);
            this.btnOk.TabIndex = 25;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // gblInitiatorCtrls
            // 
            this.gblInitiatorCtrls.Controls.Add(this.lblInitAddr0x);
            this.gblInitiatorCtrls.Controls.Add(this.lblInitiatorCtrls);
            this.gblInitiatorCtrls.Controls.Add(this.tbInitAddr);
            this.gblInitiatorCtrls.Controls.Add(this.cbUseInitAddr);
            this.gblInitiatorCtrls.Controls.Add(this.lblInitAddr);
            this.gblInitiatorCtrls.Controls.Add(this.lblUseInitAddr);
            this.gblInitiatorCtrls.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gblInitiatorCtrls.Location = new System.Drawing.Point(15, 84);
            this.gblInitiatorCtrls.Margin = new System.Windows.Forms.Padding(5);
            this.gblInitiatorCtrls.Name = "gblInitiatorCtrls";
            this.gblInitiatorCtrls.Padding = new System.Windows.Forms.Padding(5);
            this.gblInitiatorCtrls.Size = new System.Drawing.Size(400, 96);
            this.gblInitiatorCtrls.TabIndex = 26;
            this.gblInitiatorCtrls.TabStop = false;
            // 
            // lblInitAddr0x
            // 
            this.lblInitAddr0x.AutoSize = true;
            this.lblInitAddr0x.Location = new System.Drawing.Point(188, 61);
            this.lblInitAddr0x.Name = "lblInitAddr0x";
            this.lblInitAddr0x.Size = new System.Drawing.Size(23, 16);
            this.lblInitAddr0x.TabIndex = 25;
            this.lblInitAddr0x.Text = "0x";
            this.lblInitAddr0x.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblInitiatorCtrls
            // 
            this.lblInitiatorCtrls.AutoSize = true;
            this.lblInitiatorCtrls.Location = new System.Drawing.Point(141, 0);
            this.lblInitiatorCtrls.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblInitiatorCtrls.Name = "lblInitiatorCtrls";
            this.lblInitiatorCtrls.Size = new System.Drawing.Size(119, 16);
            this.lblInitiatorCtrls.TabIndex = 21;
            this.lblInitiatorCtrls.Text = "Initiator Controls";
            // 
            // gbChannel
            // 
            this.gbChannel.Controls.Add(this.lblChannel);
            this.gbChannel.Controls.Add(this.lblBleChannel);
            this.gbChannel.Controls.Add(this.cbBleChannel);
            this.gbChannel.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gbChannel.Location = new System.Drawing.Point(14, 14);
            this.gbChannel.Margin = new System.Windows.Forms.Padding(5);
            this.gbChannel.Name = "gbChannel";
            this.gbChannel.Padding = new System.Windows.Forms.Padding(5);
            this.gbChannel.Size = new System.Drawing.Size(401, 60);
            this.gbChannel.TabIndex = 27;
            this.gbChannel.TabStop = false;
            // 
            // lblChannel
            // 
            this.lblChannel.AutoSize = true;
            this.lblChannel.Location = new System.Drawing.Point(170, 0);
            this.lblChannel.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblChannel.Name = "lblChannel";
            this.lblChannel.Size = new System.Drawing.Size(60, 16);
            this.lblChannel.TabIndex = 21;
            this.lblChannel.Text = "Channel";
            // 
            // BleOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(429, 230);
            this.Controls.Add(this.gbChannel);
            this.Controls.Add(this.gblInitiatorCtrls);
            this.Controls.Add(this.btnOk);
            this.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = moduleName;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Ble Options";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BleOptions_FormClosing);
            this.Load += new System.EventHandler(this.BleOptions_Load);
            this.gblInitiatorCtrls.ResumeLayout(false);
            this.gblInitiatorCtrls.PerformLayout();
            this.gbChannel.ResumeLayout(false);
            this.gbChannel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
