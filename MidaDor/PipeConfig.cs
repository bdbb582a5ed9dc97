/*
 * Lets the user view and edit the pipe settings held in Settings.Default: the pipe name, the link
 * layer number and name, the leave-open flag, the UDP IP address and port, and the auto-stop
 * packet limit. On load, each control is filled from settings. The link layer text box and combo
 * box are kept in step through SharedConfigForm's position and number lookups, and the UDP group
 * is enabled only for the IPv4 link layer. Pressing Ok runs ValidateData, which checks the fields
 * in a fixed order, writes each one to settings as it passes, and stops at the first failure. The
 * form closes only when every check passes.
 */
using System;
using System.Linq;
using System.Windows.Forms;

// Added for the configuration property
using MidaDor.Properties;

namespace MidaDor
{
    public partial class PipeConfig : Form
    {
        /// <summary>
        /// Passed as the source name to every error box this form raises.
        /// </summary>
        private const string moduleName = "PipeConfig";

        private GaldaRo.DisplayUtils displayUtils = new GaldaRo.DisplayUtils();
        private GaldaRo.MsgBox msgBox = new GaldaRo.MsgBox();
        private SharedAppObjs sharedAppObjs = new SharedAppObjs();
        /// <summary>
        /// Loads the link layer combo, maps between combo positions and link layer numbers, and
        /// validates the IP, port and packet-limit text.
        /// </summary>
        private SharedConfigForm sharedConfigForm = new SharedConfigForm();
        private GaldaRo.MonoUtils monoUtils = new GaldaRo.MonoUtils();

        public PipeConfig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters here: the combo must be filled before UpdateLinkLayerName sets its
        /// SelectedIndex. Filling the text boxes also fires their TextChanged handlers, so the port
        /// and limit labels are refreshed during load.
        /// </summary>
        private void PipeConfig_Load(object sender, EventArgs e)
        {
            LoadToolTips();

            // Load the Link Layer combo box
            sharedConfigForm.LoadLinkLayerCombo(ref cbLinkLayerName);

            // tbPipeName is read-only, so the stored setting is the only source of the pipe name.
            tbPipeName.Text = Settings.Default.Pipe_PipeName;
            tbLinkLayerNum.Text = Settings.Default.Pipe_LinkLayerNum;
            UpdateLinkLayerName(tbLinkLayerNum.Text);
            SetPortAndIpAddress();

            cbLeavePipeOpen.Checked = Settings.Default.Pipe_LeaveOpen;
            // Setting this text already fires tbMaxPackets_TextChanged, which updates the label;
            // the next call sets the same label from the stored number.
            tbMaxPackets.Text = Settings.Default.Pipe_MaxAutoStopPackets.ToString();
            sharedConfigForm.UpdateLimitId(lblLimitId, Settings.Default.Pipe_MaxAutoStopPackets);

            // Used for Mono compatibility
            monoUtils.SetMaximumSize(this);
        }

        private void PipeConfig_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /********************************************************************
         * Tooltips
         ********************************************************************/
        private void LoadToolTips()
        {
            // ShowAlways makes the tips appear even when the form is not the active window. The
            // texts are fixed strings and are not read from settings.
            ToolTip toolTip = new ToolTip();
            toolTip.ShowAlways = true;

            // Set up the ToolTips for the controls.
            toolTip.SetToolTip(this.tbPipeName, "The Pipe Name");
            toolTip.SetToolTip(this.cbLinkLayerName, "The Link Layer Name" + Environment.NewLine
                            + "(Default = LINKTYPE_IPV4)");
            toolTip.SetToolTip(this.tbLinkLayerNum, "The Link Layer Number" + Environment.NewLine
                            + "(Default = 228)");
            toolTip.SetToolTip(this.cbLeavePipeOpen, "Leave Pipe Open After User All Stop" + Environment.NewLine
                            + "(Default = Unchecked)");
            toolTip.SetToolTip(this.tbIp1, "IP Address Byte 1" + Environment.NewLine
                            + "Valid Range = 0 To 255" + Environment.NewLine
                            + "(Default = 192)");
            toolTip.SetToolTip(this.tbIp2, "IP Address Byte 2" + Environment.NewLine
                            + "Valid Range = 0 To 255" + Environment.NewLine
                            + "(Default = 168)");
            toolTip.SetToolTip(this.tbIp3, "IP Address Byte 3" + Environment.NewLine
                            + "Valid Range = 0 To 255" + Environment.NewLine
                            + "(Default = 1)");
            toolTip.SetToolTip(this.tbIp4, "IP Address Byte 4" + Environment.NewLine
                            + "Valid Range = 0 To 255" + Environment.NewLine
                            + "(Default = 3)");
            toolTip.SetToolTip(this.tbPortNum, "Port Number" + Environment.NewLine
                            + "Valid Range = 0 To 655535" + Environment.NewLine
                            + "(Default = 17754)");
            toolTip.SetToolTip(this.tbMaxPackets, "Maximum Number Of Packets To Process Before Auto Stop" + Environment.NewLine
                            + "Valid Range 0 to 999999999" + Environment.NewLine
                            + "0 = Unlimited Packets" + Environment.NewLine
                            + "(Default = 0)");
            toolTip.SetToolTip(this.btnOk, "Press Ok To Validate And Store Data");
        }

        /// <summary>
        /// Key filtering is left to displayUtils. The number is only checked when the box loses
        /// focus or when Ok is pressed.
        /// </summary>
        private void tbLinkLayerNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Do not allow non-numeric input
            displayUtils.CheckNumericKeyPress(sender, e);
        }

        private void tbLinkLayerNumber_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Syncs the combo and the UDP group when focus leaves the box, because the TextChanged
        /// handler does nothing.
        /// </summary>
        private void tbLinkLayerNumber_Leave(object sender, EventArgs e)
        {
            UpdateLinkLayerName(tbLinkLayerNum.Text);
        }

        /// <summary>
        /// Empty text is skipped. Any exception, such as from non-numeric pasted text, is
        /// swallowed, which leaves the combo and the UDP group as they were. Example: "228" is
        /// parsed to 228, the combo moves to the position returned for 228, and the UDP fields are
        /// enabled only if 228 equals the IPv4 link layer value.
        /// </summary>
        private void UpdateLinkLayerName(string number)
        {
            try
            {
                if (number.Length > 0)
                {
                    // Set the Link Layer Combo box based upon this information
                    int layerValue = Convert.ToInt32(number);
                    // Changing SelectedIndex raises cbLinkLayerName_SelectedIndexChanged, which
                    // writes the number back into tbLinkLayerNum.
                    cbLinkLayerName.SelectedIndex = sharedConfigForm.GetPositionByLinkLayer(layerValue);

                    // Control the UDP Packet User Input
                    CheckUdpPacketInfo(layerValue);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A lookup result of zero or less leaves both the text box and the UDP group unchanged.
        /// </summary>
        private void cbLinkLayerName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Update the Link Layer Number 
            int newLayerNum = sharedConfigForm.GetLinkLayerByPosition(cbLinkLayerName.SelectedIndex);
            if (newLayerNum > 0)
            {
                tbLinkLayerNum.Text = Convert.ToString(newLayerNum);

                // Control the UDP Packet User Input
                CheckUdpPacketInfo(newLayerNum);
            }
        }

        /// <summary>
        /// Every key except Return is swallowed, so the selection can change only through the
        /// drop-down list.
        /// </summary>
        private void cbLinkLayerName_Keypress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != (char)Keys.Return)
            {
                // This will prevent the user from being able to type in the Combo Box
                e.Handled = true;
            }
        }

        private void tbPortNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Do not allow non-numeric input
            displayUtils.CheckNumericKeyPress(sender, e);
        }

        /// <summary>
        /// Refreshes the port label as the user types. Text that cannot be parsed, such as an empty
        /// box while erasing, throws, and the label keeps its last value.
        /// </summary>
        private void tbPortNumber_TextChanged(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;

            try
            {
                int portNum = Convert.ToInt32(tb.Text, 10);
                UpdatePortId(portNum);
            }
            catch
            {
            }
        }

        private void tbIpx_Keypress(object sender, KeyPressEventArgs e)
        {
            displayUtils.CheckNumericKeyPress(sender, e);
        }

        /// <summary>
        /// The trimmed text is handed to HandleIpxTextChanged by ref, which may rewrite it. If the
        /// written-back value differs from the box's text, this handler runs again with the new
        /// text.
        /// </summary>
        private void tbIpx_TextChanged(object sender, EventArgs e)
        {
            TextBox tb = sender as TextBox;

            string workStr = tb.Text.Trim();

            sharedConfigForm.HandleIpxTextChanged(ref workStr);
            tb.Text = workStr;
        }

        /// <summary>
        /// Each check is nested inside the success of the one before it, so a failure stops all
        /// later checks. Values that passed before the failure have already been written to
        /// Settings.Default.
        /// </summary>
        private bool ValidateData()
        {
            bool validate = true;

            try
            {
                // Check the Pipe Name Was Specified
                string workStr = tbPipeName.Text.Trim();
                if (workStr.Length == 0)
                {
                    string msg = "The Pipe Name Must Be At Least 1 Byte In Length" + Environment.NewLine;
                    msgBox.UserMsgBox(GaldaRo.SharedObjects.mainWin, GaldaRo.MsgBox.MsgTypes.Error,
                                    msg, moduleName);
                    validate = false;
                }
                else
                {
                    Settings.Default.Pipe_PipeName = workStr;

                    // Check the Pipe Layer Number
                    string layerNum = tbLinkLayerNum.Text.Trim();
                    if (layerNum.Length == 0)
                    {
                        string msg = "The Pipe Layer Number Name Must Be At Least 1 Byte In Length" + Environment.NewLine;
                        msgBox.UserMsgBox(GaldaRo.SharedObjects.mainWin, GaldaRo.MsgBox.MsgTypes.Error,
                                        msg, moduleName);
                        validate = false;
                    }
                    else
                    {
                        // Store the Layer Number
                        Convert.ToInt32(layerNum, 10);  // This throw an execption if invalid
                        Settings.Default.Pipe_LinkLayerNum = layerNum;

                        // Store off the Leave Open
                        Settings.Default.Pipe_LeaveOpen = cbLeavePipeOpen.Checked;

                        // Check the Port and IP Address
                        string ip1 = tbIp1.Text;
                        string ip2 = tbIp2.Text;
                        string ip3 = tbIp3.Text;
                        string ip4 = tbIp4.Text;
                        // The four strings are passed by ref, so any changes CheckIpAddress makes
                        // to them are what gets stored.
                        validate = sharedConfigForm.CheckIpAddress(ref ip1, ref ip2, ref ip3, ref ip4);
                        if (validate == true)
                        {
                            // Writes by index into the existing setting, so it must already hold
                            // at least four entries. SetPortAndIpAddress reads the same four
                            // slots.
                            Settings.Default.Pipe_UdpIpAddr[0] = ip1;
                            Settings.Default.Pipe_UdpIpAddr[1] = ip2;
                            Settings.Default.Pipe_UdpIpAddr[2] = ip3;
                            Settings.Default.Pipe_UdpIpAddr[3] = ip4;

                            // Check the Port Number
                            string numStr = tbPortNum.Text;
                            // Filled through ref by CheckPortNumber. The raw text is stored in
                            // settings, while the parsed number only refreshes the label.
                            int num = -1;
                            validate = sharedConfigForm.CheckPortNumber(numStr, ref num);
                            if (validate == true)
                            {
                                Settings.Default.Pipe_UdpPortNum = numStr;
                                UpdatePortId(num);

                                // Check the Maximum Packets
                                string maxPacketsStr = tbMaxPackets.Text;
                                // Stored as a number. The tooltip and the "Unlimited" label treat
                                // 0 as no limit.
                                uint maxPacketsNum = 0;
                                validate = sharedConfigForm.CheckMaxPacketsNumber(maxPacketsStr, ref maxPacketsNum);
                                if (validate == true)
                                {
                                    Settings.Default.Pipe_MaxAutoStopPackets = maxPacketsNum;
                                    sharedConfigForm.UpdateLimitId(lblLimitId, maxPacketsNum);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string msg = "Cannot Process User Input" + Environment.NewLine + ex.Message + Environment.NewLine;
                msgBox.UserMsgBox(GaldaRo.SharedObjects.mainWin, GaldaRo.MsgBox.MsgTypes.Error,
                                msg, moduleName);
                validate = false;
            }

            return (validate);
        }

        /// <summary>
        /// On failure the form stays open so the user can correct the input; ValidateData has
        /// already shown the error.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            bool validUserInput = ValidateData();

            if (validUserInput == true)
            {
                Close();
            }
        }

        /// <summary>
        /// Only the port equal to SharedAppObjs.ZepPort gets the Zigbee label; every other number,
        /// including 0, is labelled Other.
        /// </summary>
        private void UpdatePortId(int portNumber)
        {
            // Update the label based upon the user input
            if (portNumber == SharedAppObjs.ZepPort /* zigbee*/)
            {
                lblPortId.Text = sharedAppObjs.GetPortTypeStr(SharedAppObjs.PortType.Zigbee);
            }
            else
            {
                lblPortId.Text = sharedAppObjs.GetPortTypeStr(SharedAppObjs.PortType.Other);
            }
        }

        /// <summary>
        /// The stored port must be numeric text, since this Convert.ToInt32 is not inside a try and
        /// an exception would leave Load early.
        /// </summary>
        private void SetPortAndIpAddress()
        {
            tbIp1.Text = Settings.Default.Pipe_UdpIpAddr[0];
            tbIp2.Text = Settings.Default.Pipe_UdpIpAddr[1];
            tbIp3.Text = Settings.Default.Pipe_UdpIpAddr[2];
            tbIp4.Text = Settings.Default.Pipe_UdpIpAddr[3];
            tbPortNum.Text = Settings.Default.Pipe_UdpPortNum;
            UpdatePortId(Convert.ToInt32(Settings.Default.Pipe_UdpPortNum, 10));
        }

        private void ControlUdpUserInput(bool input)
        {
            gbUdpPktInfo.Enabled = input;
            lblUdpPktInfo.Enabled = input;
        }

        /// <summary>
        /// Only the IPv4 link layer value enables the UDP address and port; any other layer number
        /// disables the whole group.
        /// </summary>
        private void CheckUdpPacketInfo(int layerNumber)
        {
            if (layerNumber == (int)SharedAppObjs.LinkLayerNum.LINKTYPE_IPV4)
            {
                ControlUdpUserInput(true);
            }
            else
            {
                ControlUdpUserInput(false);
            }
        }

        private void tbMaxPackets_KeyPress(object sender, KeyPressEventArgs e)
        {
            displayUtils.CheckNumericKeyPress(sender, e);
        }

        /// <summary>
        /// Refreshes the limit label as the user types. Empty or unparsable text throws and is
        /// ignored. MaxLength 9 keeps the largest input, 999999999, within uint range.
        /// </summary>
        private void tbMaxPackets_TextChanged(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;

            try
            {
                uint limitValue = Convert.ToUInt32(tb.Text, 10);
                sharedConfigForm.UpdateLimitId(lblLimitId, limitValue);
            }
            catch
            {
            }
        }
    }
}
