/*
 * Shows one table row per device, with a selection box, identity fields, a configuration control
 * chosen by radio type, a packet count, a run state and a Start/Stop button, and keeps those rows
 * and a shared device list in step. UpdateDeviceConfig erases the old rows, rebuilds them from a
 * device list in list order and then sizes the window. Event handlers find their device as the
 * sender's table row minus one, write changes into MidaDor.deviceList by that index and report to
 * the owning code through public callback delegates. UpdateInRunState stores a device's run state
 * and decides which controls in its row are enabled. UpdatePackets is registered as
 * MidaDor.UpdatePacketsCallback in the constructor and moves itself onto the UI thread. Until
 * SharedObjects.programExit is set, closing only hides the window, so one instance keeps its rows
 * and its packet callback.
 */
#region DevConfig

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using GaldaRo;
using LansaFen;

namespace MidaDor
{
    public partial class DevConfig : Form
    {
        #region Constants

        private const string moduleName = "DevConfig";

        /// <summary>
        /// Column indexes of the device table. Row 0 holds the headings, and the device at list
        /// index k sits in row k + 1. Building, erasing and cell lookups all use these indexes, so
        /// they must match the column order laid out in the designer.
        /// </summary>
        private const int ColumnUserSelected = 0;
        private const int ColumnDeviceNumber = 1;
        private const int ColumnDeviceId = 2;
        private const int ColumnDeviceName = 3;
        private const int ColumnDeviceFwIdRev = 4;
        private const int ColumnDeviceChip = 5;
        private const int ColumnConfigure = 6;
        private const int ColumnPackets = 7;
        private const int ColumnRunState = 8;
        private const int ColumnStartStop = 9;
        /// <summary>
        /// The Done button shares column 9 with the Start/Stop buttons but sits alone in the row
        /// after the last device.
        /// </summary>
        private const int ColumnDone = 9;

        /// <summary>
        /// Height of every rebuilt device row and of the Done row. UpdateDeviceConfig also uses it
        /// in the window height arithmetic, so changing it changes both the row size and the
        /// computed window size.
        /// </summary>
        private const float RowHeight = 30;

        /// <summary>
        /// Default caption and tool tip of the register configuration button. UpdateCfgRegsButton
        /// replaces the caption with a name derived from the register file.
        /// </summary>
        private const string strConfigReg = "Configure Registers";
        private const string strToolTipConfigReg = "Press Button To Configure Registers";

        private const string strConfigBle = "Configure BLE";
        private const string strToolTipConfigBle = "Press Button To Configure BLE";

        /// <summary>
        /// Used for radio types that match no other case. That button gets no click handler.
        /// </summary>
        private const string strDisplayOnly = "Display Only";
        private const string strToolTipDisplayOnly = "This Item Cannot Be Used";

        #endregion Constants
        #region Variables

        /// <summary>
        /// Set by the owning code. Every call site checks for null, so a callback left unset is
        /// skipped without error.
        /// </summary>
        public UserStartButtonDelegate UserStartButtonCallback = null;
        public UserStopButtonDelegate UserStopButtonCallback = null;
        public SaveUserDevListSettingsDelegate SaveUserDevListSettingsCallback = null;
        public UpdateSelectedDevicesDelegate UpdateSelectedDevicesCallback = null;

        #endregion Variables

        /// <summary>
        /// One instance shared by all DevConfig objects. It is used only to turn the BLE initiator
        /// address bytes into text.
        /// </summary>
        static DataUtils dataUtils = new DataUtils();

        #region Delegates

        /// <summary>
        /// Start and stop receive the zero-based device index, which is the table row minus one.
        /// </summary>
        public delegate void UserStartButtonDelegate(int deviceNum);
        public delegate void UserStopButtonDelegate(int deviceNum);
        public delegate void SaveUserDevListSettingsDelegate();
        /// <summary>
        /// Receives the current number of checked devices after a rebuild or after any checkbox
        /// change.
        /// </summary>
        public delegate void UpdateSelectedDevicesDelegate(int newValue);

        #endregion Delegates

        #region DevConfig Class Variables

        DisplayUtils displayUtils = new DisplayUtils();
        /// <summary>
        /// Supplies the channel and index conversions, the run-state text and colours, and the BLE
        /// strings used below.
        /// </summary>
        SharedAppObjs sharedAppObjs = new SharedAppObjs();
        /// <summary>
        /// A single ToolTip serves every control in the table. SetToolTip replaces the earlier text
        /// for a control, so the tips stay correct for rebuilt rows.
        /// </summary>
        ToolTip toolTip = new ToolTip();
        /// <summary>
        /// Running count of checked Use boxes. UpdateDeviceConfig resets and recounts it,
        /// checkBoxUse_CheckedChanged moves it by one, and GetSelectedDevices returns it.
        /// </summary>
        int devsSelected = 0;

        #endregion DevConfig Class Variables

        #region DevConfig Constructor

        /// <summary>
        /// Builds the designer layout, then registers UpdatePackets for packet counts. The plain
        /// assignment means the most recently constructed DevConfig is the one that receives
        /// counts.
        /// </summary>
        public DevConfig()
        {
            InitializeComponent();

            MidaDor.UpdatePacketsCallback = new MidaDor.UpdatePacketsDelegate(this.UpdatePackets);
        }

        #endregion DevConfig Constructor

        /// <summary>
        /// Removes every device row and the Done row, leaving only heading row 0, so
        /// UpdateDeviceConfig can rebuild from scratch.
        /// </summary>
        private void EraseDeviceConfig()
        {
            // With only the heading row there is nothing to remove, and returning here also skips
            // the suspend and resume pair below.
            if (tLPDeviceConfig.RowCount <= 1)
                return;

            tLPDeviceConfig.SuspendLayout();
            this.SuspendLayout();

            // The Done button sits in the last row, so that row is dropped first and the button is
            // detached. The button is a designer field that UpdateDeviceConfig re-adds rather than
            // recreates. Example: 3 devices leave RowCount 5 (headings, 3 devices, Done), and this
            // step makes it 4.
            if (tLPDeviceConfig.RowCount > 1)
            {
                tLPDeviceConfig.RowCount--;
                int pos = tLPDeviceConfig.RowCount - 1;
                tLPDeviceConfig.RowStyles.RemoveAt(pos);
                tLPDeviceConfig.Controls.Remove(btnCfgDone);
            }

            // Walks the device rows from the bottom up to row 1 and removes the control in each
            // column by cell position. In the 3-device example, i runs 3, 2, 1.
            for (int i = tLPDeviceConfig.RowCount - 1; i >= 1; i--)
            {
                Control c;

                // remove controls on the 1st empty row to start, then go down from there
                tLPDeviceConfig.RowCount--;
                tLPDeviceConfig.RowStyles.RemoveAt(i);

                c = null;
                c = tLPDeviceConfig.GetControlFromPosition(ColumnUserSelected, i);
                tLPDeviceConfig.Controls.Remove(c);

                c = null;
                c = tLPDeviceConfig.GetControlFromPosition(ColumnDeviceNumber, i);
                tLPDeviceConfig.Controls.Remove(c);

                c = null;
                c = tLPDeviceConfig.GetControlFromPosition(ColumnDeviceId, i);
                tLPDeviceConfig.Controls.Remove(c);

                c = null;
                c = tLPDeviceConfig.GetControlFromPosition(ColumnDeviceName, i);
                tLPDeviceConfig.Controls.Remove(c);

                c = null;
                c = tLPDeviceConfig.GetControlFromPosition(ColumnDeviceFwIdRev, i);
                tLPDeviceConfig.Controls.Remove(c);

                c = null;
                c = tLPDeviceConfig.GetControlFromPosition(ColumnDeviceChip, i);
                tLPDeviceConfig.Controls.Remove(c);

                c = null;
                c = tLPDeviceConfig.GetControlFromPosition(ColumnConfigure, i);
                tLPDeviceConfig.Controls.Remove(c);

                c = null;
                // The packet box is the one cell that other threads may update. If its handle
                // belongs to another thread, the removal runs there through Invoke, and any
                // exception from that call is swallowed.
                TextBox tb = (TextBox)tLPDeviceConfig.GetControlFromPosition(ColumnPackets, i);
                if (tb != null)
                {
                    if (tb.InvokeRequired)
                    {
                        try
                        {
                            tb.Invoke(new MethodInvoker(delegate { tLPDeviceConfig.Controls.Remove(tb); }));
                        }
                        catch { }
                    }
                    else
                        tLPDeviceConfig.Controls.Remove(tb);
                }

                c = tLPDeviceConfig.GetControlFromPosition(ColumnRunState, i);
                tLPDeviceConfig.Controls.Remove(c);

                c = null;
                c = tLPDeviceConfig.GetControlFromPosition(ColumnStartStop, i);
                tLPDeviceConfig.Controls.Remove(c);

                c = null;
            }
            // Forces the count back to the heading row alone, whatever the loop left.
            tLPDeviceConfig.RowCount = 1;

            tLPDeviceConfig.ResumeLayout(false);
            tLPDeviceConfig.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Rebuilds the table from deviceList, which must not be null, adding one row per entry in
        /// list order. Handlers map a row back to an index and apply it to MidaDor.deviceList, so
        /// the list passed in is expected to have the same order.
        /// </summary>
        public void UpdateDeviceConfig(List<Device> deviceList)
        {
            // Layout stays suspended across the erase and the rebuild so the panel is not laid out
            // again after each added control. It is resumed once near the end.
            tLPDeviceConfig.SuspendLayout();
            this.SuspendLayout();

            // remove controls on the 1st empty row to start, then go down from there
            EraseDeviceConfig();

            // variable values
            int cellHeight = 23;

            // devCnt (headings plus devices) is the first row after the devices, and the Done
            // button goes there. Example: 3 devices give devCnt 4, device rows 1 to 3 and Done in
            // row 4. An empty list builds no device rows and puts Done in row 1.
            int devs = deviceList.Count;
            // List index for the row being built. It always equals row - 1 and is advanced at the
            // bottom of the loop.
            int dev = 0;
            // Never changed, so every control built here gets tab index 0. TabStop is turned off
            // on each of them.
            int tabIndex = 0;

            // Dev Count + 1 (aka row count)
            int devCnt = 1 + devs;

            // row count is devCount plus 1 for Done Button
            tLPDeviceConfig.RowCount = devCnt;

            // count the number of selected devices
            devsSelected = 0;

            // setting this causes the tooltip to stick around
            toolTip.ShowAlways = true;

            // draw all the columns in each row
            for (int row = 1; row < devCnt; row++)
            {
                // Use
                cbUse = new System.Windows.Forms.CheckBox();
                // The designer fields are reused as scratch references. Each row assigns new
                // control instances to them, so after the loop they point at the last row's
                // controls, and handlers must find their row from the sender, not from these
                // fields.
                this.cbUse.Anchor = System.Windows.Forms.AnchorStyles.None;
                this.cbUse.AutoSize = true;
                this.cbUse.Location = new System.Drawing.Point(12, 47);
                this.cbUse.Name = "checkBoxUse";
                this.cbUse.Size = new System.Drawing.Size(15, 14);
                this.cbUse.TabIndex = tabIndex;
                this.cbUse.TabStop = false;
                this.cbUse.UseVisualStyleBackColor = true;
                // The count comes from the list's userSelected flag alone, so a device marked
                // selected but not usable is still counted.
                this.cbUse.Checked = deviceList[dev].userSelected;
                if (cbUse.Checked)
                    devsSelected++;
                // The handler is attached after Checked is set from the list. Setting the initial
                // state therefore does not count the device twice or write back to
                // MidaDor.deviceList.
                this.cbUse.CheckedChanged += new System.EventHandler(this.checkBoxUse_CheckedChanged);
                toolTip.SetToolTip(cbUse, "Device Selection Indicator" + Environment.NewLine +
                                                "Checked = Selected" + Environment.NewLine +
                                                "Not Checked = Not Selected" + Environment.NewLine +
                                                "Greyed Out = Not Available");

                // Device Number
                tbDevNum = new System.Windows.Forms.TextBox();
                this.tbDevNum.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                this.tbDevNum.Location = new System.Drawing.Point(43, 42);
                this.tbDevNum.Name = "tbDevNum";
                this.tbDevNum.ReadOnly = true;
                this.tbDevNum.Size = new System.Drawing.Size(44, cellHeight);
                this.tbDevNum.TabIndex = 0;
                this.tbDevNum.TabStop = false;
                this.tbDevNum.Text = "0";
                this.tbDevNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
                // The placeholder "0" is overwritten before TextChanged is attached, so building
                // the row does not trigger tb_TextChanged. The other boxes follow the same order.
                this.tbDevNum.Text = deviceList[dev].deviceNum.ToString();
                this.tbDevNum.TextChanged += new System.EventHandler(this.tb_TextChanged);
                // optional, set tool tip
                toolTip.SetToolTip(tbDevNum, "Device Number");

                // Device Id
                tbDevId = new System.Windows.Forms.TextBox();
                this.tbDevId.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                this.tbDevId.Location = new System.Drawing.Point(93, 42);
                this.tbDevId.Name = "tbDevId";
                this.tbDevId.ReadOnly = true;
                this.tbDevId.Size = new System.Drawing.Size(69, cellHeight);
                this.tbDevId.TabIndex = 0;
                this.tbDevId.TabStop = false;
                this.tbDevId.Text = "0x000";
                this.tbDevId.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
                // Shows deviceId as four or more upper-case hex digits after "0x"; for example,
                // 255 shows as 0x00FF.
                this.tbDevId.Text = "0x" + deviceList[dev].deviceId.ToString("X4");
                this.tbDevId.TextChanged += new System.EventHandler(this.tb_TextChanged);
                // optional, set tool tip
                toolTip.SetToolTip(tbDevId, "Device Identifier" + Environment.NewLine + "All Selected Devices Must Have Unique Device Id");

                // Device Name
                tbDevName = new System.Windows.Forms.TextBox();
                this.tbDevName.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                this.tbDevName.Location = new System.Drawing.Point(168, 42);
                this.tbDevName.Name = "tbDevName";
                this.tbDevName.ReadOnly = true;
                this.tbDevName.Size = new System.Drawing.Size(177, cellHeight);
                this.tbDevName.TabIndex = 0;
                this.tbDevName.TabStop = false;
                this.tbDevName.Text = "No Devices Found";
                this.tbDevName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
                // The device name replaces the "No Devices Found" placeholder. An empty name
                // leaves the box blank.
                this.tbDevName.Text = deviceList[dev].deviceName;
                this.tbDevName.TextChanged += new System.EventHandler(this.tb_TextChanged);
                // optional, set tool tip
                toolTip.SetToolTip(tbDevName, "Device Name");

                // Device FW ID/Rev
                tbFwIdRev = new System.Windows.Forms.TextBox();
                this.tbFwIdRev.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                this.tbFwIdRev.Location = new System.Drawing.Point(351, 42);
                this.tbFwIdRev.Name = "tbFwIdRev";
                this.tbFwIdRev.ReadOnly = true;
                this.tbFwIdRev.Size = new System.Drawing.Size(124, cellHeight);
                this.tbFwIdRev.TabIndex = 0;
                this.tbFwIdRev.TabStop = false;
                this.tbFwIdRev.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
                this.tbFwIdRev.Text = deviceList[dev].deviceFwIdRev;
                this.tbFwIdRev.TextChanged += new System.EventHandler(this.tb_TextChanged);
                // optional, set tool tip
                toolTip.SetToolTip(tbFwIdRev, "Firmware ID/Firmware Revision");

                // Device Chip
                tbChipId = new System.Windows.Forms.TextBox();
                this.tbChipId.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                this.tbChipId.Location = new System.Drawing.Point(481, 42);
                this.tbChipId.Name = "tbChipId";
                this.tbChipId.ReadOnly = true;
                this.tbChipId.Size = new System.Drawing.Size(98, cellHeight);
                this.tbChipId.TabIndex = 0;
                this.tbChipId.TabStop = false;
                this.tbChipId.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
                this.tbChipId.Text = deviceList[dev].deviceChip;
                this.tbChipId.TextChanged += new System.EventHandler(this.tb_TextChanged);
                // optional, set tool tip
                string toolTipStr = deviceList[dev].chipData.desc;
                // chipData.desc becomes the chip box tool tip, and an empty description falls back
                // to "Chip ID".
                if (toolTipStr == string.Empty)
                    toolTipStr = "Chip ID";
                toolTip.SetToolTip(tbChipId, toolTipStr);

                // Device Configuration
                switch (deviceList[dev].chipData.radioType)
                {
                    default:
                        btnConfigDisplayOnly = new System.Windows.Forms.Button();
                        this.btnConfigDisplayOnly.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                        this.btnConfigDisplayOnly.Location = new System.Drawing.Point(825, 42);
                        this.btnConfigDisplayOnly.Name = "btnConfigDisplayOnly";
                        this.btnConfigDisplayOnly.Size = new System.Drawing.Size(84, cellHeight);
                        this.btnConfigDisplayOnly.TabIndex = tabIndex;
                        this.btnConfigDisplayOnly.TabStop = false;
                        this.btnConfigDisplayOnly.Text = strDisplayOnly;
                        this.btnConfigDisplayOnly.UseVisualStyleBackColor = true;
                        // optional, set tool tip
                        toolTip.SetToolTip(btnConfigDisplayOnly, strToolTipDisplayOnly);
                        break;
                    // An empty registers.fileName keeps the default caption and tool tip.
                    // UpdateCfgRegsButton reads autoDetect15_4g from MidaDor.deviceList at the
                    // same index, not from the list passed in.
                    case CebalShared.RadioType.Registers16_8:
                    case CebalShared.RadioType.Registers8_8:
                        btnConfigRegisters = new System.Windows.Forms.Button();
                        this.btnConfigRegisters.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                        this.btnConfigRegisters.Location = new System.Drawing.Point(825, 42);
                        this.btnConfigRegisters.Name = "btnConfigRegisters";
                        this.btnConfigRegisters.Size = new System.Drawing.Size(84, cellHeight);
                        this.btnConfigRegisters.TabIndex = tabIndex;
                        this.btnConfigRegisters.TabStop = false;
                        this.btnConfigRegisters.Text = strConfigReg;
                        this.btnConfigRegisters.UseVisualStyleBackColor = true;
                        this.btnConfigRegisters.Click += new System.EventHandler(btnConfigRegisters_Click);
                        // optional, set tool tip
                        toolTip.SetToolTip(btnConfigRegisters, strToolTipConfigReg);
                        // set the button text based on the file information read back from nvv
                        if (deviceList[dev].registers.fileName != string.Empty)
                            UpdateCfgRegsButton(dev, MidaDor.deviceList, deviceList[dev].registers.fileName, btnConfigRegisters);
                        break;
                    case CebalShared.RadioType.IE802_15_4__2_4GHz:
                        cbConfigChannel = new System.Windows.Forms.ComboBox();
                        this.cbConfigChannel.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                        this.cbConfigChannel.FormattingEnabled = true;
                        // The items run from channel 11 at index 0 to channel 26 at index 15,
                        // sixteen in all, which matches MaxDropDownItems. The ConvertZb helpers
                        // translate between a stored channel and this index.
                        this.cbConfigChannel.Items.AddRange(new object[] {  "Channel 11 - (0x0B)",
                                                                            "Channel 12 - (0x0C)",
                                                                            "Channel 13 - (0x0D)",
                                                                            "Channel 14 - (0x0E)",
                                                                            "Channel 15 - (0x0F)",
                                                                            "Channel 16 - (0x10)",
                                                                            "Channel 17 - (0x11)",
                                                                            "Channel 18 - (0x12)",
                                                                            "Channel 19 - (0x13)",
                                                                            "Channel 20 - (0x14)",
                                                                            "Channel 21 - (0x15)",
                                                                            "Channel 22 - (0x16)",
                                                                            "Channel 23 - (0x17)",
                                                                            "Channel 24 - (0x18)",
                                                                            "Channel 25 - (0x19)",
                                                                            "Channel 26 - (0x1A)"});
                        toolTipStr = "Select Channel Number";
                        toolTip.SetToolTip(cbConfigChannel, toolTipStr);
                        this.cbConfigChannel.MaxDropDownItems = 16;
                        this.cbConfigChannel.Location = new System.Drawing.Point(585, 42);
                        this.cbConfigChannel.Name = "cbConfigChannel";
                        this.cbConfigChannel.Size = new System.Drawing.Size(104, cellHeight);
                        this.cbConfigChannel.TabIndex = tabIndex;
                        this.cbConfigChannel.TabStop = false;
                        int index = 0;
                        // The channel is read from MidaDor.deviceList, not from the list passed
                        // in. The two must line up by index.
                        int channel = MidaDor.deviceList[dev].channelNum;
                        // index starts at 0 and is passed by ref, so it stays 0 (channel 11) if
                        // the conversion leaves it untouched.
                        sharedAppObjs.ConvertZbChannelToIndex(channel, ref index);
                        // SelectedIndex is set before SelectedIndexChanged is attached, so showing
                        // the stored channel does not write it back to the device list.
                        this.cbConfigChannel.SelectedIndex = index;
                        this.cbConfigChannel.SelectedIndexChanged += new System.EventHandler(this.cbConfigChannel_SelectedIndexChanged);
                        this.cbConfigChannel.TextChanged += new System.EventHandler(this.cb_TextChanged);
                        break;
                    case CebalShared.RadioType.BLE:
                        btnConfigBle = new System.Windows.Forms.Button();
                        this.btnConfigBle.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                        this.btnConfigBle.Location = new System.Drawing.Point(825, 42);
                        this.btnConfigBle.Name = "btnConfigBle";
                        this.btnConfigBle.Size = new System.Drawing.Size(84, cellHeight);
                        this.btnConfigBle.TabIndex = tabIndex;
                        this.btnConfigBle.TabStop = false;
                        this.btnConfigBle.Text = strConfigBle;
                        this.btnConfigBle.UseVisualStyleBackColor = true;
                        this.btnConfigBle.Click += new System.EventHandler(btnConfigBle_Click);
                        // The caption and tool tip come from the channel and initiator settings in
                        // the list passed in.
                        UpdateCfgBleButton(dev, deviceList, btnConfigBle);
                        break;
                } // switch

                // Packet Count
                tbPackets = new System.Windows.Forms.TextBox();
                this.tbPackets.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                this.tbPackets.Location = new System.Drawing.Point(695, 42);
                this.tbPackets.Name = "tbPackets";
                this.tbPackets.ReadOnly = true;
                this.tbPackets.Size = new System.Drawing.Size(74, cellHeight);
                this.tbPackets.TabStop = false;
                this.tbPackets.TabIndex = 0;
                this.tbPackets.Text = "0";
                this.tbPackets.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
                // The box starts from the stored count. Later counts arrive through UpdatePackets,
                // which finds this box by its cell.
                this.tbPackets.Text = deviceList[dev].packets.ToString();
                this.tbPackets.TextChanged += new System.EventHandler(this.tb_TextChanged);
                // optional, set tool tip
                toolTip.SetToolTip(tbPackets, "The Number Of Packets Received On This Device");

                // Run State
                tbRunState = new System.Windows.Forms.TextBox();
                this.tbRunState.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                this.tbRunState.Location = new System.Drawing.Point(775, 42);
                this.tbRunState.Name = "tbRunState";
                this.tbRunState.ReadOnly = true;
                this.tbRunState.Size = new System.Drawing.Size(44, cellHeight);
                this.tbRunState.TabIndex = 0;
                this.tbRunState.TabStop = false;
                // "Wait" is only a starting value. UpdateInRunState replaces it with the state
                // text and colours and also sets the row's enabled controls.
                this.tbRunState.Text = "Wait";
                this.tbRunState.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
                this.tbRunState.TextChanged += new System.EventHandler(this.tb_TextChanged);
                // optional, set tool tip
                toolTip.SetToolTip(tbRunState, "The Current Run State Of This Device");

                // Start Stop Button
                btnDevStartStop = new System.Windows.Forms.Button();
                this.btnDevStartStop.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
                this.btnDevStartStop.Location = new System.Drawing.Point(825, 42);
                this.btnDevStartStop.Name = "btnDevStartStop";
                this.btnDevStartStop.Size = new System.Drawing.Size(84, cellHeight);
                this.btnDevStartStop.TabIndex = tabIndex;
                this.btnDevStartStop.TabStop = false;
                // The caption doubles as state: btnDevStartStop_Click tests for "Start" to choose
                // between the start and stop callbacks, and UpdateInRunState sets the caption.
                this.btnDevStartStop.Text = "Start";
                this.btnDevStartStop.UseVisualStyleBackColor = true;
                this.btnDevStartStop.Click += new System.EventHandler(this.btnDevStartStop_Click);
                // optional, set tool tip
                toolTip.SetToolTip(btnDevStartStop, "Start Or Stop Device");

                // add columns to the table layout panel and make sure only one control is in each position
                tLPDeviceConfig.Controls.Add(cbUse, ColumnUserSelected, row);
                tLPDeviceConfig.Controls.Add(tbDevNum, ColumnDeviceNumber, row);
                tLPDeviceConfig.Controls.Add(tbDevId, ColumnDeviceId, row);
                tLPDeviceConfig.Controls.Add(tbDevName, ColumnDeviceName, row);
                tLPDeviceConfig.Controls.Add(tbFwIdRev, ColumnDeviceFwIdRev, row);
                tLPDeviceConfig.Controls.Add(tbChipId, ColumnDeviceChip, row);
                // Places the configuration control built by the first switch for this row, using
                // the same cases so that the field placed is the one just created.
                switch (deviceList[dev].chipData.radioType)
                {
                    default:
                        tLPDeviceConfig.Controls.Add(btnConfigDisplayOnly, ColumnConfigure, row);
                        break;
                    case CebalShared.RadioType.Registers16_8:
                    case CebalShared.RadioType.Registers8_8:
                        tLPDeviceConfig.Controls.Add(btnConfigRegisters, ColumnConfigure, row);
                        break;
                    case CebalShared.RadioType.IE802_15_4__2_4GHz:
                        tLPDeviceConfig.Controls.Add(cbConfigChannel, ColumnConfigure, row);
                        break;
                    case CebalShared.RadioType.BLE:
                        tLPDeviceConfig.Controls.Add(btnConfigBle, ColumnConfigure, row);
                        break;
                } // switch
                tLPDeviceConfig.Controls.Add(tbPackets, ColumnPackets, row);
                tLPDeviceConfig.Controls.Add(tbRunState, ColumnRunState, row);
                tLPDeviceConfig.Controls.Add(btnDevStartStop, ColumnStartStop, row);
                // One RowStyle per device row, added in row order after EraseDeviceConfig has
                // removed the old ones.
                tLPDeviceConfig.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, RowHeight));

                dev++;
            } // for - finished drawing all the rows but the last one

            // this is the Done Button on the bottom next to the column headings 
            tLPDeviceConfig.RowCount++;
            // Done goes in row devCnt, the row after the last device; RowCount was raised by one
            // just before, so that row exists. With 3 devices, RowCount is 5 and Done sits at
            // column 9, row 4.
            tLPDeviceConfig.Controls.Add(btnCfgDone, ColumnDone, devCnt);
            this.btnCfgDone.TabIndex = tabIndex;
            this.btnCfgDone.TabStop = false;
            // btnCfgDone is the same designer button on every rebuild, so the subscription is
            // removed before it is added, leaving one.
            this.btnCfgDone.Click -= new System.EventHandler(this.btnCfgDone_Click);
            this.btnCfgDone.Click += new System.EventHandler(this.btnCfgDone_Click);
            // The Done row gets its own style, so this call adds devs + 1 RowStyles in all.
            tLPDeviceConfig.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, RowHeight));
            toolTip.SetToolTip(btnCfgDone, "Close The Device Configuration Screen");

            // Window Sizing
            int maxAutoHeight = 810;
            int maxAutoRows = 24;
            // tempHeight = 810 - (24 - devs) * 30 + 60. For 3 devices that is 810 - 630 + 60 =
            // 240; for 22 devices it is exactly 810; for 23 it is 840. An empty list gives 150.
            int tempHeight = maxAutoHeight - ((maxAutoRows - devs) * (int)RowHeight) + (2 * (int)RowHeight); // header row + Done Button
            int windowWidth = 995;

            // start calculations
            System.Drawing.Size maxSize = new Size(windowWidth, tempHeight);
            System.Drawing.Size sz;

            // Above 22 devices tempHeight exceeds 810, so the window opens 810 high. MaximumSize
            // keeps the larger tempHeight, so the user can stretch the window to the full table;
            // at 24 devices that limit is 870.
            if (tempHeight > maxAutoHeight)
            {
                sz = new Size(windowWidth, maxAutoHeight);
            }
            else
                sz = maxSize;

            // set Size and MaximumSize to resolve undesirable scroll bar issue
            this.Size = sz;
            this.MaximumSize = maxSize;

            // The table height leaves out the heading and Done rows: 240 - 60 = 180 for 3 devices.
            // The width is the window width less 60, which is 935.
            int tempHeightLess = tempHeight - (2 * (int)RowHeight); // header row + Done Button

            //set the width, from the current left edge to (the right edge - margins)
            tLPDeviceConfig.Size = new System.Drawing.Size(sz.Width - 60, tempHeightLess);
            // These statements seem to prevent the occasional drawing issue - so leave them
            tLPDeviceConfig.ResumeLayout();
            this.ResumeLayout();

            // Reports the fresh count once layout has resumed. With no callback set, the count can
            // still be read through GetSelectedDevices.
            if (UpdateSelectedDevicesCallback != null)
                UpdateSelectedDevicesCallback(devsSelected);
        }

        /// <summary>
        /// Runs when the user clicks a Use box, and also when ChangeSelectedDevices changes
        /// Checked. The box's row gives the device index, the new flag is written into
        /// MidaDor.deviceList, the count moves by one, the owning code is told, and the row's
        /// enabled state is applied again.
        /// </summary>
        private void checkBoxUse_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            TableLayoutPanelCellPosition pos = tLPDeviceConfig.GetCellPosition(cb);
            int deviceNum = pos.Row - 1;

            Device dev = new Device();
            // The element is read, changed and stored back at the same index, which keeps the list
            // current whether Device is a class or a struct. The Device created just before is
            // replaced at once.
            dev = MidaDor.deviceList[deviceNum];
            dev.userSelected = cb.Checked;
            MidaDor.deviceList[deviceNum] = dev;

            // The count moves by exactly one per event. It stays correct because CheckedChanged
            // fires only on a real change, so setting a box to the state it already has does not
            // alter the count.
            if (MidaDor.deviceList[deviceNum].userSelected)
                devsSelected++;
            else
                devsSelected--;

            if (UpdateSelectedDevicesCallback != null)
                UpdateSelectedDevicesCallback(devsSelected);

            // Reapplies the stored run state so the row follows the new selection. Unchecking
            // disables the Start button and the configuration control and blanks the run-state
            // box.
            UpdateInRunState(deviceNum, ref MidaDor.deviceList);
        }

        /// <summary>
        /// Maps the chosen list index back to a channel number and stores it in the device's
        /// channelNum. chanNum starts as the current channel and is passed by ref, so it keeps that
        /// value if the conversion does not set it.
        /// </summary>
        private void cbConfigChannel_SelectedIndexChanged(object sender, EventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            TableLayoutPanelCellPosition pos = tLPDeviceConfig.GetCellPosition(cb);
            int deviceNum = pos.Row - 1;
            int chanNum = MidaDor.deviceList[deviceNum].channelNum;

            // get the index value of the combo box selection
            int index = cb.SelectedIndex;
            sharedAppObjs.ConvertZbIndexToChannel(index, ref chanNum);

            Device dev = new Device();
            dev = MidaDor.deviceList[deviceNum];
            // The value is narrowed to sbyte before it is stored, and channels 11 to 26 fit in
            // that range.
            dev.channelNum = (sbyte) chanNum;
            MidaDor.deviceList[deviceNum] = dev;
        }

        /// <summary>
        /// Opens the BLE options dialog for the clicked row's device and waits for it to close. It
        /// then rebuilds the button caption and tool tip from MidaDor.deviceList as it stands after
        /// the dialog.
        /// </summary>
        private void btnConfigBle_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            TableLayoutPanelCellPosition pos = tLPDeviceConfig.GetCellPosition(btn);
            int deviceNum = pos.Row - 1;

            BleOptions bleOpts = new BleOptions();
            bleOpts.deviceNum = deviceNum;

            bleOpts.ShowDialog();

            UpdateCfgBleButton(deviceNum, MidaDor.deviceList, btn);
        }

        /// <summary>
        /// Same pattern for the register dialog. Once the dialog closes, the caption is rebuilt
        /// from the register file name now stored in MidaDor.deviceList.
        /// </summary>
        private void btnConfigRegisters_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            TableLayoutPanelCellPosition pos = tLPDeviceConfig.GetCellPosition(btn);
            int deviceNum = pos.Row - 1;

            RegOptions opts = new RegOptions();
            opts.deviceNum = deviceNum;

            opts.ShowDialog();

            UpdateCfgRegsButton(deviceNum, MidaDor.deviceList, MidaDor.deviceList[deviceNum].registers.fileName, btn);
        }

        /// <summary>
        /// Chooses start or stop by the button caption: UpdateInRunState sets it to "Start" when
        /// the device is stopped or not selected and to "Stop" when it is running. This handler
        /// passes only the device index and changes neither the caption nor the enabled state
        /// itself.
        /// </summary>
        private void btnDevStartStop_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            TableLayoutPanelCellPosition pos = tLPDeviceConfig.GetCellPosition(btn);
            int deviceNum = pos.Row - 1;

            if (btn.Text == "Start")
            {
                if (UserStartButtonCallback != null)
                    UserStartButtonCallback(deviceNum);
            }
            else
            {
                if (UserStopButtonCallback != null)
                    UserStopButtonCallback(deviceNum);
            }
        }

        /// <summary>
        /// Lets the owning code save the device list settings, then hides the window instead of
        /// closing it, so the same instance and its rows are reused when shown again.
        /// </summary>
        private void btnCfgDone_Click(object sender, EventArgs e)
        {
            // Process the Done button, call to process
            if (SaveUserDevListSettingsCallback != null)
                SaveUserDevListSettingsCallback();

            // Hide form
            Hide();
        }

        /// <summary>
        /// Resets one device's stored packet count and shows 0 in its packet box. deviceNum is the
        /// list index, and its cell is in row deviceNum + 1. If that cell is missing, for example
        /// before the rows are built, only the list is updated.
        /// </summary>
        public void ClearPacketValue(int deviceNum, ref List<Device> deviceList)
        {
            int row = deviceNum + 1;
            TextBox tb = (TextBox)tLPDeviceConfig.GetControlFromPosition(ColumnPackets, row);

            Device dev = new Device();
            dev = deviceList[deviceNum];
            dev.packets = 0;
            deviceList[deviceNum] = dev;

            if (tb != null)
                tb.Text = deviceList[deviceNum].packets.ToString();
        }

        /// <summary>
        /// Registered as MidaDor.UpdatePacketsCallback, so it may be called from a worker thread.
        /// Off the UI thread it re-posts itself with BeginInvoke and returns at once. If posting
        /// fails, for example before the window handle exists, that update is dropped.
        /// </summary>
        public void UpdatePackets(int deviceNum, uint packets, List<Device> deviceList)
        {
            // Table row of the device, for example row 1 for device 0.
            int row = deviceNum + 1;
            
            if (this.InvokeRequired)
            {
                try
                {
                    // Posts the same call with the same arguments to the UI thread, where it runs
                    // again and takes the path below.
                    BeginInvoke(new MidaDor.UpdatePacketsDelegate(this.UpdatePackets), new object[] { deviceNum, packets, deviceList });
                }
                catch { }
                return;
            }
            
            // Null when this device has no row yet; the list is still updated.
            TextBox tb = (TextBox)tLPDeviceConfig.GetControlFromPosition(ColumnPackets, row);

            Device dev = new Device();
            dev = deviceList[deviceNum];
            dev.packets = packets;
            deviceList[deviceNum] = dev;

            if (tb != null)
                tb.Text = deviceList[deviceNum].packets.ToString();
        }

        /// <summary>
        /// Applies a device's stored run state again without changing it.
        /// checkBoxUse_CheckedChanged uses this to refresh a row after its selection changes.
        /// </summary>
        public void UpdateInRunState(int deviceNum, ref List<Device> deviceList)
        {
            SharedAppObjs.InRunState state = deviceList[deviceNum].inRunState;

            UpdateInRunState(deviceNum, state, ref deviceList);
        }

        /// <summary>
        /// Stores the run state in the list and, unless the program is exiting, sets the row's
        /// run-state text, its colours and which controls are usable. The state is stored before
        /// the exit check, so the list stays current during shutdown while the controls are left
        /// alone.
        /// </summary>
        public void UpdateInRunState(int deviceNum, SharedAppObjs.InRunState inRunState, ref List<Device> deviceList)
        {
            int row = deviceNum + 1;

            Device dev = new Device();
            dev = deviceList[deviceNum];
            dev.inRunState = inRunState;
            deviceList[deviceNum] = dev;

            if (SharedObjects.programExit)
                return;

            // The text and colours come from SharedAppObjs. fore and back start as black on white
            // and are passed by ref, so they stay that way if GetInRunStateColor does not set
            // them.
            TextBox tb = (TextBox)tLPDeviceConfig.GetControlFromPosition(ColumnRunState, row);

            tb.Text = sharedAppObjs.GetInRunStateShortStr(inRunState);
            Color fore = Color.Black, back = Color.White;
            sharedAppObjs.GetInRunStateColor(inRunState, ref fore, ref back);
            tb.ForeColor = fore;
            tb.BackColor = back;
            // Refresh repaints the box at once instead of waiting for the next paint.
            tb.Refresh();


            Button btn = (Button)tLPDeviceConfig.GetControlFromPosition(ColumnStartStop, row);

            ComboBox cb = null;
            Button btnBle = null;
            Button btnReg = null;
            
            // Looks up the configuration cell as the control type built for this radio type.
            // Unknown types share the register case because their Display Only control is also a
            // Button, so it is enabled and disabled the same way.
            switch (deviceList[deviceNum].chipData.radioType)
            {
                default:
                case CebalShared.RadioType.Registers16_8:
                case CebalShared.RadioType.Registers8_8:
                    btnReg = (Button)tLPDeviceConfig.GetControlFromPosition(ColumnConfigure, row);
                    break;
                case CebalShared.RadioType.IE802_15_4__2_4GHz:
                   cb = (ComboBox)tLPDeviceConfig.GetControlFromPosition(ColumnConfigure, row);
                   break;
                case CebalShared.RadioType.BLE:
                   btnBle = (Button)tLPDeviceConfig.GetControlFromPosition(ColumnConfigure, row);
                   break;
            } // switch radioType

            // The enable rules apply only when the row has both its Start/Stop button and its Use
            // box.
            CheckBox chk = (CheckBox)tLPDeviceConfig.GetControlFromPosition(ColumnUserSelected, row);
            if (btn != null && chk != null)
            {
                // this prevents INVALID_OPERATION: Cannot make changes to the ComboBox while it is blocked by a modal MessageBox.
                // runs once when Start is pushed to stop update messages
                if (cb != null)
                    cb.SelectionLength = 0;

                // this controls the selected/not selected case
                if (deviceList[deviceNum].userSelected && deviceList[deviceNum].usableDevice)
                {
                    // For a selected, usable device: STOPPED allows Start, configuration and
                    // deselection. RUNNING shows Stop and locks configuration and the checkbox.
                    // PLEASE_WAIT and any other state lock everything, including the Start/Stop
                    // button, and leave its caption unchanged.
                    switch (inRunState)
                    {
                        case SharedAppObjs.InRunState.STOPPED:
                            // selected and in the stopped state then Start button = Start, and you should enable user edits
                            btn.Enabled = true;
                            btn.Text = "Start";
                            ColumnConfigureEnabler(true, ref cb, ref btnBle, ref btnReg);
                            chk.Enabled = true;

                            // The select menus follow the row's state only while no start/stop-all
                            // is in progress. The check after the switch disables them during one
                            // in any case.
                            if (!MidaDor.startStopAllRunning)
                            {
                                tsmiSelectAllDevices.Enabled = true;
                                tsmiUnselectAllDevices.Enabled = true;
                            }
                            break;
                        case SharedAppObjs.InRunState.RUNNING:
                            btn.Enabled = true;
                            btn.Text = "Stop";
                            ColumnConfigureEnabler(false, ref cb, ref btnBle, ref btnReg);
                            chk.Enabled = false;

                            if (!MidaDor.startStopAllRunning)
                            {
                                tsmiSelectAllDevices.Enabled = false;
                                tsmiUnselectAllDevices.Enabled = false;
                            }
                            break;
                        case SharedAppObjs.InRunState.PLEASE_WAIT:
                        default:
                            btn.Enabled = false;
                            ColumnConfigureEnabler(false, ref cb, ref btnBle, ref btnReg);
                            chk.Enabled = false;

                            // While waiting, both menu items are disabled whatever the
                            // start/stop-all flag says.
                            tsmiSelectAllDevices.Enabled = false;
                            tsmiUnselectAllDevices.Enabled = false;
                            break;
                    } // switch
                }
                else
                {
                    // if not selected then Start button = Start, and you should not enable user edits
                    btn.Enabled = false;
                    // For an unselected or unusable device, the button is reset to Start and
                    // disabled, and the run-state box is blanked. A usable but unselected device
                    // keeps its checkbox enabled so it can be selected again. Color.Empty removes
                    // the custom background set above.
                    btn.Text = "Start";
                    ColumnConfigureEnabler(false, ref cb, ref btnBle, ref btnReg);
                    // run state is cleared
                    tb.Text = "";
                    tb.ForeColor = Color.Black;
                    tb.BackColor = Color.Empty;

                    // the unusable devices still need a checkbox sent to them cause then there will not be a received callback to enable it
                    if (!deviceList[deviceNum].usableDevice)
                        chk.Enabled = false;
                }
            } // if (btn != null) 
            // Runs on every path past the exit check, even for rows without a button or checkbox,
            // so a running start/stop-all keeps both menu items disabled.
            if (MidaDor.startStopAllRunning)
            {
                tsmiSelectAllDevices.Enabled = false;
                tsmiUnselectAllDevices.Enabled = false;
            }
        } // UpdateInRunState

        /// <summary>
        /// Sets the enabled state of whichever configuration control was found. The caller assigns
        /// at most one of the three, and the null ones are skipped.
        /// </summary>
        private void ColumnConfigureEnabler(bool enabled, ref ComboBox cb, ref Button btnBle, ref Button btnReg)
        {
            if (cb != null)
            {
                // this is for ZB
                cb.Enabled = enabled;
            }

            if (btnBle != null)
            {
                // this is for BLE
                btnBle.Enabled = enabled;
            }

            if (btnReg != null)
            {
                // this is for all other radio types
                btnReg.Enabled = enabled;
            }
        }

        /// <summary>
        /// Unless the program is exiting, a close request is cancelled and the window hidden. The
        /// instance, its rows and its packet callback registration stay alive for the next show.
        /// </summary>
        private void DevConfig_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!SharedObjects.programExit)
            {
                Hide();
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Attached to each read-only box after its first text is set, so only later changes, such
        /// as packet counts and run states, reach DisplayUtils.
        /// </summary>
        private void tb_TextChanged(object sender, EventArgs e)
        {
            displayUtils.TextBoxHideCursor(sender, e);
        }

        /// <summary>
        /// Attached only to channel lists, after their first selection has been set.
        /// </summary>
        private void cb_TextChanged(object sender, EventArgs e)
        {
            displayUtils.ComboBoxHideCursor(sender, e);
        }

        /// <summary>
        /// Turns on the form's auto-scroll flag and its visible vertical scroll bar flag when the
        /// window first loads.
        /// </summary>
        private void DevConfig_Load(object sender, EventArgs e)
        {
            this.SetScrollState(ScrollStateAutoScrolling, true);
            this.SetScrollState(ScrollStateVScrollVisible, true);
            // The select menu moves from the form to the device table, where a right click opens it.
            tLPDeviceConfig.ContextMenuStrip = this.ContextMenuStrip;
            this.ContextMenuStrip = null;
        }

        /// <summary>
        /// The tool tip gets the full path, the auto-detect flag and the usual hint. The caption
        /// gets the name that DisplayUtils derives from the path, with strConfigReg passed along;
        /// fileName starts empty and is filled by ref.
        /// </summary>
        public void UpdateCfgRegsButton(int deviceNum, List<Device> deviceList, string fullFileName, Button button)
        {
            string fInfo = fullFileName;
            fInfo += Environment.NewLine + "Support 15.4g Automatically is " + deviceList[deviceNum].registers.autoDetect15_4g.ToString();
            fInfo += Environment.NewLine + strToolTipConfigReg;
            toolTip.SetToolTip(button, fInfo);

            string fileName = "";
            displayUtils.RemovePathFromFilename(fullFileName, ref fileName, strConfigReg);

            button.Text = fileName;
        }

        /// <summary>
        /// The caption shows the device's channel through GetBleChannelStr. The tool tip adds
        /// whether the initiator address is in use and the address bytes as text after "0x".
        /// </summary>
        public void UpdateCfgBleButton(int deviceNum, List<Device> deviceList, Button button)
        {
            int channel = deviceList[deviceNum].channelNum;
            button.Text = sharedAppObjs.GetBleChannelStr(channel);

            string initAddr = dataUtils.GetStringFromBytes(deviceList[deviceNum].ble.initAddr);
            string tInfo = "Initiator is " + sharedAppObjs.GetOnOffStr(deviceList[deviceNum].ble.useInitAddr) + " @ 0x" + initAddr;
            toolTip.SetToolTip(button, strToolTipConfigBle + Environment.NewLine + tInfo);
        }

        private void tsmiUnselectAllDevices_Click(object sender, EventArgs e)
        {
            // Both menu items act on MidaDor.deviceList, the list the rows are indexed against.
            ChangeSelectedDevices(ref MidaDor.deviceList, false);
        }

        private void tsmiSelectAllDevices_Click(object sender, EventArgs e)
        {
            ChangeSelectedDevices(ref MidaDor.deviceList, true);
        }

        /// <summary>
        /// Sets every usable device's Use box and userSelected flag to newState; unusable devices
        /// and rows without a checkbox are skipped. Each box whose state actually changes also
        /// fires checkBoxUse_CheckedChanged, which adjusts the count, tells the owning code and
        /// refreshes the row. When deviceList is MidaDor.deviceList, as from the menu, the write
        /// below repeats a value already stored.
        /// </summary>
        public void ChangeSelectedDevices(ref List<Device> deviceList, bool newState)
        {
            tLPDeviceConfig.SuspendLayout();
            this.SuspendLayout();

            int devs = deviceList.Count;
            int rows;
            int row, col, index;
            Control c;
            CheckBox cb;
            Device dev = new Device();

            // Row r holds list index r - 1, so rows 1 to devs are walked while index runs from 0
            // to devs - 1.
            rows = devs;
            col = ColumnUserSelected;

            index = 0;
            for (row = 1; row <= rows; row++)
            {
                if (deviceList[index].usableDevice)
                {
                    c = tLPDeviceConfig.GetControlFromPosition(col, row);
                    if (c != null)
                    {
                        cb = (CheckBox)c;
                        cb.Checked = newState;
                        dev = new Device();
                        dev = deviceList[index];
                        dev.userSelected = newState;
                        deviceList[index] = dev;
                    }
                }
                index++;
            }

            // Layout resumes with a forced layout pass, and both the panel and the form are
            // invalidated so the changed checkboxes repaint.
            tLPDeviceConfig.ResumeLayout(true);
            tLPDeviceConfig.PerformLayout();
            this.ResumeLayout(true);
            tLPDeviceConfig.Invalidate();
            this.Invalidate();
        }

        /// <summary>
        /// Returns the count kept by UpdateDeviceConfig and checkBoxUse_CheckedChanged. It is not
        /// recomputed from the list.
        /// </summary>
        public int GetSelectedDevices()
        {
            return devsSelected;
        }
    } // DevConfig
} // MidaDor

#endregion DevConfig
