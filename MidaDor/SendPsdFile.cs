/*
 * Collects the settings for sending a PSD capture file (file path, payload length, capture-tool
 * version and chip entry) and hands them back through public fields. On load the controls are
 * filled from saved settings, and the chip list comes from ConfigData.chipDataDict. Send File
 * checks each input in turn and stops with an error message at the first failure. Only when every
 * check passes does it set sendFileData, write the values back to the settings and close the form.
 * Cancel closes with sendFileData false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using GaldaRo;

namespace MidaDor
{
    public partial class SendPsdFile : Form
    {
        /// <summary>
        /// These public fields are the form's result. btnSendFile_Click clears filename,
        /// payloadLength and sendFileData before checking, so after an early return they hold
        /// cleared or partial values.
        /// </summary>
        public string filename = string.Empty;
        public Int32 payloadLength;
        public ConfigData.ChipData chipData;
        /// <summary>
        /// Set true only at the end of a fully checked btnSendFile_Click, so it tells whether the
        /// other fields describe a request to send.
        /// </summary>
        public bool sendFileData;
        public FileVersion fileVersion;

        #region FormFunctions
        #region SettingUp
        /// <summary>
        /// Passed to every UserMsgBox call in this form.
        /// </summary>
        const string moduleName = "SendPsdFile";
        private MsgBox msgBox = new MsgBox();
        MonoUtils monoUtils = new MonoUtils();
        #endregion
        #endregion

        public SendPsdFile()
        {
            InitializeComponent();
        }

        private void SendPsdFile_Load(object sender, EventArgs e)
        {
            LoadToolTips();

            // The chained assignment sets both the field and the read-only text box from the saved
            // path.
            tbPsdFilename.Text = filename = Properties.Settings.Default.Psd_FileName;
            payloadLength = Properties.Settings.Default.Psd_PayloadLength;
            tbPayloadLength.Text = payloadLength.ToString();

            // The saved integer is the FileVersion value, since the enum order matches the combo
            // items: 0 is "Ver.2.17.0 And Higher" and 1 is "Lower Than Ver.2.17.0".
            cbFileVersion.SelectedIndex =
                Properties.Settings.Default.Psd_FileVersion;

            // Chip names are added in dictionary enumeration order, and j tracks each name's
            // position. btnSendFile_Click walks the dictionary in the same order to map a selected
            // index back to its entry. For example, if the saved name matches the third entry, j
            // is 2 and that item is selected.
            bool itemFound = false;
            int j = 0;
            foreach (KeyValuePair<string, ConfigData.ChipData> kvp in ConfigData.chipDataDict)
            {
                // This local hides the field of the same name; the field is reached through
                // this.chipData.
                ConfigData.ChipData chipData = kvp.Value;
                string s = chipData.name;
                cbChipId.Items.Add(s);
                if (s == Properties.Settings.Default.Psd_ChipId)
                {
                    cbChipId.SelectedIndex = j;
                    itemFound = true;
                    this.chipData = chipData;
                }
                j++;
            }

            // With no saved match the first chip is shown, and the chipData field is left
            // unchanged until Send File sets it.
            if (!itemFound) cbChipId.SelectedIndex = 0;

            // With socket output the chip cannot be changed, so the saved or default chip is the
            // one used.
            if (SharedAppObjs.dataOutType ==
                SharedAppObjs.DataOutType.Socket)
                cbChipId.Enabled = false;
            else
                cbChipId.Enabled = true;

            monoUtils.SetMaximumSize(this);
        }

        private void SendPsdFile_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void LoadToolTips()
        {
            // One ToolTip serves every control. ShowAlways lets tips appear even when the form is
            // not the active window.
            ToolTip toolTips = new ToolTip();
            toolTips.ShowAlways = true;

            toolTips.SetToolTip(
                tbPsdFilename,
                "Packet Sniffer PSD File To Send");
            toolTips.SetToolTip(
                btnSelectPsdFilename,
                "Select A PSD File To Send");

            toolTips.SetToolTip(
                tbPayloadLength,
                "Length Of The Payload As Reported" + Environment.NewLine +
                "by the Packet Sniffer Help About PSD Screen" + Environment.NewLine +
                "Help -> 'About the PSD file format...'" + Environment.NewLine +
                "[x] The payload, ...." + Environment.NewLine +
                "Use the x value" + Environment.NewLine +
                "(New PSD)Possible Values: Zigbee=136, Rf4ce=136" + Environment.NewLine +
                "(Old PSD)Possible Values: Zigbee=138, Rf4ce=138"
                );
            toolTips.SetToolTip(
                cbFileVersion,
                "Version Of TI Packet Sniffer Used To Capture Data" + Environment.NewLine +
                "(Version Is Displayed On Opening Screen)" + Environment.NewLine
                );
            toolTips.SetToolTip(
                cbChipId,
                "Select The Chip Id Of The Sniffer Device Used To Capture PSD Data"
                );

            toolTips.SetToolTip(btnSendFile, "Send File To Selected Output ");
            toolTips.SetToolTip(btnCancel, "Close Window");
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Leaves the form with sendFileData false, so no send is requested.
            sendFileData = false;
            this.Close();
        }

        private void btnSendFile_Click(object sender, EventArgs e)
        {
            string msg;
            // Cleared first so that every early return below leaves sendFileData false.
            sendFileData = false;
            this.filename = string.Empty;

            // The text box is read-only, so its text comes only from the saved setting or the file
            // dialog.
            if ((tbPsdFilename == null) || (tbPsdFilename.Text == string.Empty))
            {
                msg = "PSD Filename Is Not Selected" + Environment.NewLine;
                msgBox.UserMsgBox(
                    this,
                    MsgBox.MsgTypes.Error,
                    msg,
                    moduleName);
                return;
            }
            this.filename = tbPsdFilename.Text;

            // Zeroed so that a failed parse leaves payloadLength at 0 rather than a stale value.
            this.payloadLength = 0;
            //get the payload leng from the entry box
            if ((tbPayloadLength == null) || (tbPayloadLength.Text == string.Empty))
            {
                msg = "Payload Value Is Required" + Environment.NewLine;
                msgBox.UserMsgBox(
                    this,
                    MsgBox.MsgTypes.Error,
                    msg,
                    moduleName);
                return;
            }
            try
            {
                // Parses the text as base 10. For example, "138" gives 138, while "13x" throws a
                // FormatException that is caught below. MaxLength 4 keeps the text at four
                // characters at most.
                this.payloadLength = Convert.ToInt32(tbPayloadLength.Text, 10);
            }
            catch (Exception ex)
            {
                msg = "Payload Value Conversion Error" + Environment.NewLine +
                    ex.Message + Environment.NewLine;
                msgBox.UserMsgBox(
                    this,
                    MsgBox.MsgTypes.Error,
                    msg,
                    moduleName);
                return;
            }

            // Maps the combo index back to a dictionary entry by position. Index 1 gives the
            // second entry. An index of -1 (nothing selected) matches nothing, so found stays
            // false and the error below is shown.
            int chipIdIndex = cbChipId.SelectedIndex;
            bool found = false;
            int j = 0;
            foreach (KeyValuePair<string, ConfigData.ChipData> kvp in ConfigData.chipDataDict)
            {
                if (j == chipIdIndex)
                {
                    found = true;
                    this.chipData = kvp.Value;
                    break;
                }
                j++;
            }

            if (!found)
            {
                msg = "Chip Id Not Found Error" + Environment.NewLine;
                msgBox.UserMsgBox(
                    this,
                    MsgBox.MsgTypes.Error,
                    msg,
                    moduleName);
                return;
            }

            // The combo index becomes the enum directly: 0 is Ver_2_17_0AndHigher and 1 is
            // LowerThanVer_2_17_0.
            this.fileVersion = (FileVersion)cbFileVersion.SelectedIndex;

            // This check applies only when output goes to the pipe. Socket and file output skip it.
            if ((SharedAppObjs.dataOutType == SharedAppObjs.DataOutType.Pipe) &&
                (!SharedAppObjs.pipe.GetPipeConnected()))
            {
                // This message goes to the main window rather than this form.
                msg =
                    "Pipe To Wireshark Is Not Open" + Environment.NewLine +
                    "Please Open Wireshark And Start Capture From A Pipe" + Environment.NewLine +
                    "Then Press The 'Send File' Button Again" + Environment.NewLine;
                msgBox.UserMsgBox(
                    SharedObjects.mainWin,
                    MsgBox.MsgTypes.Error,
                    msg,
                    moduleName);
                return;
            }

            // The settings are updated only after every check passes, so a rejected attempt keeps
            // the previous values.
            sendFileData = true;
            Properties.Settings.Default.Psd_FileName = filename;
            Properties.Settings.Default.Psd_PayloadLength = this.payloadLength;
            Properties.Settings.Default.Psd_FileVersion =
                (int)this.fileVersion;
            // The chip is stored by name, and SendPsdFile_Load matches it back by comparing names.
            Properties.Settings.Default.Psd_ChipId = cbChipId.SelectedItem.ToString();

            this.Close();
        }

        private void btnSelectPsdFilename_Click(object sender, EventArgs e)
        {
            // Declared outside the try so the single Close at the end handles every path.
            Stream streamIn = null;
            OpenFileDialog openFileDlg = new OpenFileDialog();
            openFileDlg.RestoreDirectory = true;

            // Starts in the folder of the last chosen file, or else in the folder holding the
            // running assembly.
            if ((Properties.Settings.Default.Psd_AutoDetect != null) &&
                (Properties.Settings.Default.Psd_AutoDetect.Length > 0))
                openFileDlg.InitialDirectory =
                    Properties.Settings.Default.Psd_AutoDetect;
            else
                openFileDlg.InitialDirectory =
                     Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            openFileDlg.Title = "Open PSD File";
            openFileDlg.Filter = "psd files (*.psd)|*.psd|All files (*.*)|*.*";
            openFileDlg.FilterIndex = 1;
            if (openFileDlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The file is opened only to prove it can be opened. Nothing is read from it,
                    // and the stream is closed at the end of the method.
                    if ((streamIn = openFileDlg.OpenFile()) != null)
                    {
                        tbPsdFilename.Text = openFileDlg.FileName;
                        // Remembers the folder so the next dialog opens there.
                        Properties.Settings.Default.Psd_AutoDetect =
                            new FileInfo(openFileDlg.FileName).DirectoryName;
                    }
                    else
                    {
                        string msg = "Cannot Open The File" + Environment.NewLine +
                            "Filename = " + openFileDlg.FileName + Environment.NewLine;

                        msgBox.UserMsgBox(
                            this,
                            MsgBox.MsgTypes.Error,
                            msg,
                            moduleName);
                    }
                }
                catch (Exception ex)
                {
                    string msg = "Cannot Open Or Read File" + Environment.NewLine +
                        "Filename = " + openFileDlg.FileName + Environment.NewLine +
                        ex.Message + Environment.NewLine;

                    msgBox.UserMsgBox(
                        this,
                        MsgBox.MsgTypes.Error,
                        msg,
                        moduleName);
                }
            }

            if (streamIn != null) streamIn.Close();
        }

        /// <summary>
        /// Member order must match the cbFileVersion items, because the selected index is cast to
        /// this enum and saved as an int in Psd_FileVersion.
        /// </summary>
        public enum FileVersion
        {
            Ver_2_17_0AndHigher,
            LowerThanVer_2_17_0,
        }
    }
}
