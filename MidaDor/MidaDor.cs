/*
 * The main capture window: on load it restores its position and output type, rereads the chip
 * table from XML and rebuilds deviceList from the boards found, merging each board's saved
 * settings. Starting a device opens the shared output (pipe, UDP socket or file) when no interface
 * is running yet, then keeps one CebalInterface per device in cebalInterfaces. Stopping pauses,
 * stops and disposes that interface, and the output closes once none remain and no PSD file is
 * sending. Packet counts, sniffer faults, pipe events and PSD completion arrive on other threads
 * and are posted onto the UI thread before they touch state. DevConfig shares deviceList and calls
 * back into the same start, stop and save methods, and UpdateDisplay redraws every status box and
 * menu from cebalInterfaces.Count, psdSending and outRunState.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.IO.Pipes;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using GaldaRo;
using GaldaRo.Logging;
using LansaFen;
using MidaDor.guiMsg;
using MidaDor.Properties;

namespace MidaDor
{
    /// <summary>
    /// The main window: finds the boards, keeps the device list, opens the chosen output and starts
    /// and stops capture on the selected devices. It also sends a saved PSD file.
    /// </summary>
    public partial class MidaDor : Form
    {
        /// <summary>
        /// Used as the source tag for log entries and as the caption of message boxes.
        /// </summary>
        private const string moduleName = "MidaDor";
        /// <summary>
        /// Chip table file, read from the program's own folder in MidaDor_Load.
        /// </summary>
        private const string xmlFileName = "MidaDor.xml";
        private const string readMeFileName = "MidaDor_ReadMe.rtf";
        /// <summary>
        /// How long a stop waits for a device to report it has paused.
        /// </summary>
        private const int pauseTimeoutMs = 5000;
        /// <summary>
        /// LoadUserDevSettings and SaveUserDevListSettings both split on this character. Changing
        /// it would leave saved entries that no longer split into seven fields, so they would be
        /// skipped.
        /// </summary>
        private const char devSettingsDelimiter = '|';

        /// <summary>
        /// Passed to FileViewer when the read-me file is shown.
        /// </summary>
        public static string programName = "MidaDor";
        /// <summary>
        /// Replaced as a whole by FindDevices. A device's index in this list equals its deviceNum,
        /// which is also the key used in cebalInterfaces.
        /// </summary>
        public static List<Device> deviceList = new List<Device>();

        public delegate void UpdatePacketsDelegate(int deviceNum, uint packets, List<Device> deviceList);
        /// <summary>
        /// Invoked only inside the delegate that ChannelPacket posts, so it always runs on the UI
        /// thread. When it is null, per-device counts are not updated.
        /// </summary>
        public static UpdatePacketsDelegate UpdatePacketsCallback = null;

        /// <summary>
        /// True while a start-all or stop-all loop runs.
        /// </summary>
        public static bool startStopAllRunning = false;

        /// <summary>
        /// Bit flags, tested with a bitwise AND for RESET_CFG in the constructor and AUTO_START in
        /// MidaDor_Shown.
        /// </summary>
        private SharedAppObjs.RunMode runMode;
        private MsgBox msgBox = new MsgBox();
        private SharedAppObjs sharedAppObjs = new SharedAppObjs();
        private ConfigData configData = new ConfigData();
        private DataUtils dataUtils = new DataUtils();
        private DisplayUtils displayUtils = new DisplayUtils();
        private WinPosition winPosition = new WinPosition();
        /// <summary>
        /// Created once in the constructor; the menu shows and hides this same instance, so its
        /// rows stay in step with deviceList.
        /// </summary>
        private DevConfig devConfig;
        /// <summary>
        /// One sniffer interface per started device, kept by device number.
        /// </summary>
        private Dictionary<int, CebalInterface> cebalInterfaces = new Dictionary<int, CebalInterface>();
        /// <summary>
        /// Set once the output has opened for a PSD file and cleared in PsdFileParserComplete.
        /// While it is set, StopDevice leaves the output open and UpdateDisplay locks the start
        /// button and the menus.
        /// </summary>
        private bool psdSending = false;
        /// <summary>
        /// Display only; every change goes through SetOutRunState so the status box is redrawn.
        /// </summary>
        private SharedAppObjs.OutRunState outRunState = SharedAppObjs.OutRunState.CLOSED;
        /// <summary>
        /// Pushed by DevConfig through UpdateSelectedDevices; the start button is enabled only
        /// while this is above zero.
        /// </summary>
        private int devsSelected = 0;
        /// <summary>
        /// Incremented with Interlocked on capture threads and reset to zero each time OpenOutput
        /// succeeds in reading its settings.
        /// </summary>
        private int totalPackets = 0;

        public MidaDor(SharedAppObjs.RunMode runMode, CmdLineArgs cmdLineArgs)
        {
            InitializeComponent();

            this.runMode = runMode;
            // GuiMsgCallback.Invoke posts to this window and drops messages until its handle
            // exists.
            SharedObjects.mainWin = this;

            // Back to the defaults before anything reads a setting
            if ((runMode & SharedAppObjs.RunMode.RESET_CFG) == SharedAppObjs.RunMode.RESET_CFG)
            {
                Settings.Default.Reset();
            }

            // After the first run, MidaDor_Load applies the saved location, and a manual start
            // position stops Windows from placing the window itself.
            if (!Settings.Default.Main_FirstTimeStart)
            {
                StartPosition = FormStartPosition.Manual;
            }

            // From here on, messages posted by worker threads through GuiMsgCallback reach
            // GuiMsgHandler on the UI thread.
            GuiMsgCallback.GuiMsgHandler = new GuiMsgCallback.GuiMsgDelegate(GuiMsgHandler);

            // The one device configuration window, hidden until asked for
            devConfig = new DevConfig();
            // DevConfig's per-device start and stop buttons lead to the same StartDevice and
            // StopDevice as the main button, so the output opens and closes by the same count of
            // running interfaces.
            devConfig.UserStartButtonCallback = new DevConfig.UserStartButtonDelegate(deviceNum => StartDevice(deviceNum));
            devConfig.UserStopButtonCallback = new DevConfig.UserStopButtonDelegate(StopDevice);
            // Lets DevConfig save the device settings, using the same seven-field format as the
            // save on close.
            devConfig.SaveUserDevListSettingsCallback = new DevConfig.SaveUserDevListSettingsDelegate(SaveUserDevListSettings);
            devConfig.UpdateSelectedDevicesCallback = new DevConfig.UpdateSelectedDevicesDelegate(UpdateSelectedDevices);
        }

        #region Load And Close

        private void MidaDor_Load(object sender, EventArgs e)
        {
            LoadToolTips();

            Size winSize = Size;
            Point winLocation = Location;
            FormWindowState winState = WindowState;
            // Properties cannot be passed by ref, so size, location and state go through locals
            // and are written back afterwards.
            winPosition.LoadWinPosition(Settings.Default.Main_FirstTimeStart,
                Settings.Default.Main_WinSize, Settings.Default.Main_WinLocation, Settings.Default.Main_WinState,
                ref winSize, ref winLocation, ref winState);
            Size = winSize;
            Location = winLocation;
            WindowState = winState;

            SharedAppObjs.DataOutType outType = SharedAppObjs.DataOutType.Pipe;
            Enum.TryParse(Settings.Default.Main_DataOutType, out outType);
            // Also writes the type back to the settings and ticks the matching Output menu item.
            SetDataOutType(outType);
            // Sets LibpcapInterface.networkLayer before UpdateDisplay shows the link layer name in
            // the output box.
            SetNetworkLayer();

            // The chip table is read fresh, so a second window in the same process finds no
            // duplicates
            ConfigData.configDataAccess.WaitOne();
            ConfigData.chipDataDict.Clear();
            ConfigData.configDataAccess.ReleaseMutex();
            // This read must finish before FindDevices, which looks each board's chip up in
            // chipDataDict.
            XmlDataReader xmlDataReader = new XmlDataReader();
            xmlDataReader.Read(Path.Combine(GetProgramFolder(), xmlFileName));

            FindDevices();
        }

        private void MidaDor_Shown(object sender, EventArgs e)
        {
            // Shown fires once, after Load has built the device list, so an automatic start finds
            // the saved selections already applied.
            if ((runMode & SharedAppObjs.RunMode.AUTO_START) == SharedAppObjs.RunMode.AUTO_START)
            {
                StartStopAll(true);
            }
        }

        private void MidaDor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Set first: UpdateDisplay, PipeConnection and GuiMsgCallback.Invoke return early once
            // it is set, and StartStopAll skips its DevConfig refresh, so the teardown below does
            // not redraw a closing window.
            SharedObjects.programExit = true;

            // Loops over a copy of the keys, because StopDevice removes entries and changing a
            // Dictionary while enumerating it throws.
            foreach (int deviceNum in new List<int>(cebalInterfaces.Keys))
            {
                StopDevice(deviceNum);
            }
            // Forced, so a pipe is closed even when Pipe_LeaveOpen is set.
            CloseOutput(true);
            SharedAppObjs.libpcap.Exit();

            SaveUserDevListSettings();

            Size savSize = Settings.Default.Main_WinSize;
            Point savLocation = Settings.Default.Main_WinLocation;
            FormWindowState savState = Settings.Default.Main_WinState;
            // RestoreBounds gives the normal size and place even when the window is closed
            // maximized or minimized.
            winPosition.SaveWinPosition(Size, Location, WindowState, RestoreBounds.Size, RestoreBounds.Location,
                ref savSize, ref savLocation, ref savState);
            Settings.Default.Main_WinSize = savSize;
            Settings.Default.Main_WinLocation = savLocation;
            Settings.Default.Main_WinState = savState;
            // With this cleared, the next start takes the manual start position in the
            // constructor.
            Settings.Default.Main_FirstTimeStart = false;
            Settings.Default.Save();
        }

        private void LoadToolTips()
        {
            ToolTip toolTip = new ToolTip();
            toolTip.ShowAlways = true;

            toolTip.SetToolTip(tbInState, "Capture State Of The Devices");
            toolTip.SetToolTip(tbOutState, "State Of The Output To Wireshark");
            toolTip.SetToolTip(tbOutput, "The Output In Use");
            toolTip.SetToolTip(tbSelected, "The Number Of Selected Devices");
            toolTip.SetToolTip(tbPackets, "The Number Of Packets Received On All Devices");
            toolTip.SetToolTip(btnStartStop, "Start Or Stop All Selected Devices");
        }

        private string GetProgramFolder()
        {
            // The folder of the running assembly; the chip table and read-me file are looked for
            // there.
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        #endregion Load And Close

        #region Devices

        /// <summary>
        /// Rebuilds the device list from the boards found, each with its saved settings.
        /// </summary>
        private void FindDevices()
        {
            // A short-lived interface used only to list the boards; it is disposed before the list
            // is built.
            CebalShared.SharedEbInfo[] sharedEbInfo = null;
            CebalInterface cebalInterface = new CebalInterface();
            cebalInterface.GetSharedEbInfo(true, ref sharedEbInfo);
            cebalInterface.Dispose();

            List<Device> newList = new List<Device>();
            if (sharedEbInfo != null)
            {
                foreach (CebalShared.SharedEbInfo ebInfo in sharedEbInfo)
                {
                    // A skipped entry uses no device number, because the number comes from
                    // newList.Count. For entries A, null, B, board B gets number 1.
                    if (ebInfo == null)
                        continue;

                    Device device = new Device();
                    device.Init(ref device);
                    device.deviceNum = newList.Count;
                    device.deviceId = ebInfo.usbDid;
                    device.deviceName = ebInfo.ebStr;
                    device.deviceFwIdRev = ebInfo.fwStr;
                    device.deviceChipId = ebInfo.chipType;

                    ConfigData.ChipData chipData;
                    // The key is the chip type as four uppercase hex digits; chip type 26, for
                    // example, gives the key "001A".
                    if (ConfigData.chipDataDict.TryGetValue(ebInfo.chipType.ToString("X4"), out chipData))
                    {
                        device.deviceChip = chipData.name;
                        device.chipData = chipData;
                        // Only DisplayOnly chips are shown without being usable; StartStopAll
                        // skips devices that are not usable.
                        device.usableDevice = (chipData.radioType != CebalShared.RadioType.DisplayOnly);
                    }
                    else
                    {
                        // Not in the chip table: listed for display only
                        device.deviceChip = ebInfo.chipStr;
                        device.chipData.radioType = CebalShared.RadioType.DisplayOnly;
                        SharedObjects.log.Write(MsgType.Warning, moduleName, "Chip Not In The Chip Table = 0x" + ebInfo.chipType.ToString("X4"));
                    }
                    // Default channel for the radio type; a saved entry read next can replace it.
                    device.channelNum = (sbyte)configData.GetDefaultChannel(device.chipData.radioType);

                    LoadUserDevSettings(device);
                    newList.Add(device);
                }
            }

            // The new list is built apart and swapped in whole. Find Devices is disabled while
            // anything runs (see UpdateDisplay), so that menu cannot renumber devices that have
            // live interfaces.
            deviceList = newList;
            devConfig.UpdateDeviceConfig(deviceList);
            for (int i = 0; i < deviceList.Count; i++)
            {
                // Every row starts out STOPPED, since the new list has no running interfaces.
                devConfig.UpdateInRunState(i, SharedAppObjs.InRunState.STOPPED, ref deviceList);
            }
            UpdateDisplay();
        }

        /// <summary>
        /// Entry: id | selected | channel | PRS file | 15.4g auto | use initiator address | address hex
        /// </summary>
        private void LoadUserDevSettings(Device device)
        {
            // Only the first entry with seven fields and a matching id is used; the break below
            // ends the loop after it, even when reading it failed.
            foreach (string entry in Settings.Default.Dev_UserSettings)
            {
                string[] fields = entry.Split(devSettingsDelimiter);
                // Ids are compared as four-digit uppercase hex, the same form
                // SaveUserDevListSettings writes.
                if ((fields.Length != 7) || (fields[0] != device.deviceId.ToString("X4")))
                    continue;

                try
                {
                    // A saved selection counts only for a usable device, so a board that has
                    // become DisplayOnly loads unselected.
                    device.userSelected = Convert.ToBoolean(fields[1]) && device.usableDevice;
                    // Fields are applied in order, so when this throws (for example on "200",
                    // which does not fit an sbyte), the selection already read stays set and the
                    // later fields keep their defaults.
                    device.channelNum = Convert.ToSByte(fields[2]);
                    device.registers.fileName = fields[3];
                    device.registers.autoDetect15_4g = Convert.ToBoolean(fields[4]);
                    device.ble.useInitAddr = Convert.ToBoolean(fields[5]);
                    byte[] initAddr = dataUtils.GetBytesFromString(fields[6]);
                    // An address of any other length is ignored, and the address the device
                    // already had is kept.
                    if (initAddr.Length == CebalShared.INITIATOR_ADDRESS_SIZE)
                        device.ble.initAddr = initAddr;
                }
                catch (Exception ex)
                {
                    string msg = "Cannot Read The Saved Device Settings" + Environment.NewLine +
                        "Device Id = 0x" + device.deviceId.ToString("X4") + Environment.NewLine + ex.Message + Environment.NewLine;
                    msgBox.UserMsgBox(this, MsgBox.MsgTypes.Warning, msg, moduleName);
                }
                break;
            }
        }

        /// <summary>
        /// Entries of boards not found now are kept. The list is replaced, not changed in place, so
        /// the default value stays empty.
        /// </summary>
        private void SaveUserDevListSettings()
        {
            // Copies the saved entries into a new collection. Assigning a new collection, rather
            // than editing the one read from the settings, keeps the default value unchanged.
            StringCollection userSettings = new StringCollection();
            foreach (string entry in Settings.Default.Dev_UserSettings)
                userSettings.Add(entry);

            foreach (Device device in deviceList)
            {
                string id = device.deviceId.ToString("X4");
                // Runs backwards so that RemoveAt does not shift entries not yet checked. Every
                // entry with this id is removed, duplicates included, before one fresh entry is
                // added.
                for (int i = userSettings.Count - 1; i >= 0; i--)
                {
                    if (userSettings[i].Split(devSettingsDelimiter)[0] == id)
                        userSettings.RemoveAt(i);
                }
                // The field order has to match the indices read in LoadUserDevSettings: id,
                // selected, channel, file name, auto detect, use address, address.
                userSettings.Add(string.Join(devSettingsDelimiter.ToString(), new string[] {
                    id, device.userSelected.ToString(), device.channelNum.ToString(), device.registers.fileName,
                    device.registers.autoDetect15_4g.ToString(), device.ble.useInitAddr.ToString(),
                    dataUtils.GetStringFromBytes(device.ble.initAddr) }));
            }
            // Entries for boards not present now are still in the copied collection, so they are
            // saved again unchanged.
            Settings.Default.Dev_UserSettings = userSettings;
            Settings.Default.Save();
        }

        /// <summary>
        /// Called by DevConfig whenever the number of selected devices changes; it only stores the
        /// number and redraws.
        /// </summary>
        private void UpdateSelectedDevices(int newValue)
        {
            devsSelected = newValue;
            UpdateDisplay();
        }

        /// <summary>
        /// Starts or stops every selected usable device.
        /// </summary>
        private void StartStopAll(bool start)
        {
            // While this is set, GuiMsgHandler ignores AutoStop messages, so an automatic stop
            // cannot start a second loop inside this one.
            startStopAllRunning = true;
            for (int i = 0; i < deviceList.Count; i++)
            {
                // Unselected and display-only devices are never started or stopped from here.
                if (!deviceList[i].userSelected || !deviceList[i].usableDevice)
                    continue;

                // A start touches only STOPPED devices and a stop only devices with a live
                // interface, so pressing the button twice does no harm.
                if (start && (deviceList[i].inRunState == SharedAppObjs.InRunState.STOPPED))
                {
                    // An output that cannot open is reported once, not once per device
                    if (!StartDevice(i))
                        break;
                }
                else if (!start && cebalInterfaces.ContainsKey(i))
                    StopDevice(i);
            }
            // Cleared before DevConfig is refreshed, so the refresh sees the loop as finished.
            startStopAllRunning = false;

            // The select menu was held off during the loop
            if (!SharedObjects.programExit)
            {
                for (int i = 0; i < deviceList.Count; i++)
                {
                    devConfig.UpdateInRunState(i, ref deviceList);
                }
            }
            UpdateDisplay();
        }

        /// <summary>
        /// Starts one device; false only when the output cannot open.
        /// </summary>
        private bool StartDevice(int deviceNum)
        {
            // The first device to start opens the output; later devices write to the one already
            // open.
            if ((cebalInterfaces.Count == 0) && !OpenOutput())
                return false;

            devConfig.UpdateInRunState(deviceNum, SharedAppObjs.InRunState.PLEASE_WAIT, ref deviceList);
            // The device's packet count is cleared before capture begins, so its count starts from
            // zero for this run.
            devConfig.ClearPacketValue(deviceNum, ref deviceList);

            CebalInterface cebalInterface = new CebalInterface();
            // The packet callback is set before RunSniffer, so packets from the first moment of
            // the run are counted.
            cebalInterface.ChannelPacketCallback = new CebalInterface.ChannelPacketDelegate(ChannelPacket);
            cebalInterfaces[deviceNum] = cebalInterface;

            if (cebalInterface.RunSniffer(deviceList[deviceNum]))
            {
                devConfig.UpdateInRunState(deviceNum, SharedAppObjs.InRunState.RUNNING, ref deviceList);
            }
            else
            {
                // On a failed start the interface is removed and disposed. If it was the only one,
                // the output that was opened for it is closed again.
                cebalInterfaces.Remove(deviceNum);
                cebalInterface.Dispose();
                devConfig.UpdateInRunState(deviceNum, SharedAppObjs.InRunState.STOPPED, ref deviceList);
                if (cebalInterfaces.Count == 0)
                    CloseOutput(false);
            }
            UpdateDisplay();
            return true;
        }

        private void StopDevice(int deviceNum)
        {
            CebalInterface cebalInterface;
            if (cebalInterfaces.TryGetValue(deviceNum, out cebalInterface))
            {
                devConfig.UpdateInRunState(deviceNum, SharedAppObjs.InRunState.PLEASE_WAIT, ref deviceList);

                // Polls every 10 ms for up to pauseTimeoutMs (at most about 500 polls). DoEvents
                // keeps the window responding and lets posted packet updates run during the wait.
                cebalInterface.PauseDevice();
                DateTime timeout = DateTime.Now.AddMilliseconds(pauseTimeoutMs);
                while (!cebalInterface.CheckForDevicePaused() && (DateTime.Now < timeout))
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                // Runs whether or not the pause was confirmed before the timeout.
                cebalInterface.StopDevice();

                cebalInterfaces.Remove(deviceNum);
                cebalInterface.Dispose();

                // A PSD file still being sent needs the output, so the output stays open until
                // PsdFileParserComplete.
                if ((cebalInterfaces.Count == 0) && !psdSending)
                    CloseOutput(false);
            }
            // Set even when the device had no interface, so a row left in another state still ends
            // up STOPPED.
            devConfig.UpdateInRunState(deviceNum, SharedAppObjs.InRunState.STOPPED, ref deviceList);
            UpdateDisplay();
        }

        /// <summary>
        /// Called on a capture thread for every packet sent on.
        /// </summary>
        private void ChannelPacket(int deviceNum)
        {
            // Several capture threads can call this at the same time, so the shared counter is
            // incremented atomically.
            Interlocked.Increment(ref totalPackets);
            // BeginInvoke throws once the window handle is gone, as during close; the update is
            // then dropped.
            try
            {
                // The device count is read and stored on the UI thread only, where
                // DevConfig.UpdatePackets stores it, so no older posted count is counted on from
                BeginInvoke(new MethodInvoker(delegate
                {
                    // Shows the counter as it stands when the posted delegate runs, which may
                    // already include later packets.
                    tbPackets.Text = totalPackets.ToString();
                    if (UpdatePacketsCallback != null)
                        UpdatePacketsCallback(deviceNum, deviceList[deviceNum].packets + 1, deviceList);
                }));
            }
            catch { }
        }

        /// <summary>
        /// CebalInterface's problem handler; runs on the capture thread, so the stop is posted.
        /// </summary>
        public static void SnifferError(CebalShared.ThreadInfo info, int deviceNum, string deviceInfo)
        {
            // Collects the problem, device number and device text into one object so that a single
            // message carries them all.
            SharedAppObjs.DeviceGuiData deviceGuiData = new SharedAppObjs.DeviceGuiData();
            deviceGuiData.snifferInfo = info;
            deviceGuiData.devNum = deviceNum;
            deviceGuiData.devInfo = deviceInfo;

            GuiMsgCallback.Invoke(GuiMsg.GuiMsgId.StopDevice, deviceGuiData);
        }

        private void GuiMsgHandler(GuiMsg.GuiMsgId msgId, object data)
        {
            switch (msgId)
            {
                case GuiMsg.GuiMsgId.StopDevice:
                    // For StopDevice messages, data has to be the DeviceGuiData that SnifferError
                    // built.
                    SharedAppObjs.DeviceGuiData deviceGuiData = (SharedAppObjs.DeviceGuiData)data;
                    // The device is stopped before the message box appears.
                    StopDevice(deviceGuiData.devNum);
                    string msg = "Sniffer Device Problem" + Environment.NewLine +
                        deviceGuiData.snifferInfo.ToString() + Environment.NewLine + Environment.NewLine +
                        deviceGuiData.devInfo;
                    msgBox.UserMsgBox(this, MsgBox.MsgTypes.Error, msg, moduleName);
                    break;
                case GuiMsg.GuiMsgId.AutoStop:
                    // Sent for every packet past the limit; only the first finds devices running
                    if ((cebalInterfaces.Count > 0) && !startStopAllRunning)
                        StartStopAll(false);
                    break;
            }
        }

        #endregion Devices

        #region Output

        private void SetNetworkLayer()
        {
            try
            {
                // Throws on text that is not a non-negative whole number; networkLayer then keeps
                // its previous value.
                LibpcapInterface.networkLayer = Convert.ToUInt32(Settings.Default.Pipe_LinkLayerNum);
            }
            catch (Exception ex)
            {
                string msg = "Invalid Link Layer Number" + Environment.NewLine + ex.Message + Environment.NewLine;
                msgBox.UserMsgBox(this, MsgBox.MsgTypes.Error, msg, moduleName);
            }
        }

        /// <summary>
        /// Socket output uses the address and port saved for the current service mode; pipe and
        /// file output share the pipe configuration.
        /// </summary>
        private void GetOutputAddress(ref string address, ref string port)
        {
            if (SharedAppObjs.dataOutType == SharedAppObjs.DataOutType.Socket)
            {
                // The socket settings hold one value per service mode, indexed by the mode number;
                // mode 1, for example, takes element 1 of each octet list and of the port list.
                int mode = (int)sharedAppObjs.GetSockSrvMode();
                address = Settings.Default.Sock_IpAddr1[mode] + "." + Settings.Default.Sock_IpAddr2[mode] + "." +
                    Settings.Default.Sock_IpAddr3[mode] + "." + Settings.Default.Sock_IpAddr4[mode];
                port = Settings.Default.Sock_PortNum[mode];
            }
            else
            {
                string[] ip = new string[4];
                Settings.Default.Pipe_UdpIpAddr.CopyTo(ip, 0);
                address = string.Join(".", ip);
                port = Settings.Default.Pipe_UdpPortNum;
            }
        }

        /// <summary>
        /// Opens the chosen output for the first device started or for a PSD file.
        /// </summary>
        private bool OpenOutput()
        {
            bool success = true;
            string address = string.Empty;
            string port = string.Empty;

            try
            {
                // SetNetworkLayer reports its own errors and does not throw, so a bad link layer
                // number does not stop the output from opening.
                SetNetworkLayer();
                GetOutputAddress(ref address, ref port);

                // A bad port or address throws here and is reported in the catch below, before
                // anything has been opened.
                SharedAppObjs.wsData.port = Convert.ToInt32(port);
                SharedAppObjs.wsData.udpAddr = IPAddress.Parse(address);
                if (SharedAppObjs.dataOutType == SharedAppObjs.DataOutType.Socket)
                {
                    // Socket and pipe/file output each have their own automatic stop limit.
                    SharedAppObjs.wsData.maxAutoStopPackets = Settings.Default.Sock_MaxAutoStopPackets;
                    SharedAppObjs.wsData.udpPacketMode = true;
                }
                else
                {
                    SharedAppObjs.wsData.maxAutoStopPackets = Settings.Default.Pipe_MaxAutoStopPackets;
                    // Pipe and file output use packet mode only when the link layer is IPv4.
                    SharedAppObjs.wsData.udpPacketMode = (LibpcapInterface.networkLayer == (uint)SharedAppObjs.LinkLayerNum.LINKTYPE_IPV4);
                }
                SharedAppObjs.wsData.zbMaxZepPacketSize = ConfigData.maxZepPacketSize;
                SharedAppObjs.wsData.utcTime = (ConfigData.pipeFileDeviceTime == ConfigData.PipeFileDeviceTime.Program);
                // Counters start again for every opening of the output.
                SharedAppObjs.wsData.ResetMsgCounters();
                totalPackets = 0;
            }
            catch (Exception ex)
            {
                string msg = "Invalid Output Configuration" + Environment.NewLine + ex.Message + Environment.NewLine;
                msgBox.UserMsgBox(this, MsgBox.MsgTypes.Error, msg, moduleName);
                return false;
            }

            switch (SharedAppObjs.dataOutType)
            {
                case SharedAppObjs.DataOutType.Pipe:
                    // A pipe left open by the last stop keeps its reader
                    if (!SharedAppObjs.pipe.GetPipeOpen())
                    {
                        SharedAppObjs.pipe.PipeConnectionCallback = new PipeInterface.PipeConnectionDelegate(PipeConnection);
                        // A single outbound server instance with asynchronous options.
                        success = SharedAppObjs.pipe.ServerOpen(Settings.Default.Pipe_PipeName, PipeDirection.Out, 1,
                            PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                        if (success)
                        {
                            // The state stays CONNECTING until PipeConnection reports that a
                            // reader has connected.
                            SetOutRunState(SharedAppObjs.OutRunState.CONNECTING);
                            success = SharedAppObjs.pipe.ServerConnect();
                        }
                    }
                    break;
                case SharedAppObjs.DataOutType.Socket:
                    success = SharedAppObjs.udpSend.Setup(address, SharedAppObjs.wsData.port);
                    if (success)
                        SetOutRunState(SharedAppObjs.OutRunState.OPEN);
                    break;
                case SharedAppObjs.DataOutType.File:
                    success = SharedAppObjs.fileMgr.Open(Settings.Default.File_FileName);
                    if (success)
                        SetOutRunState(SharedAppObjs.OutRunState.OPEN);
                    break;
            }

            // A failed open is closed with force, so a half-open pipe is not left behind.
            if (!success)
                CloseOutput(true);

            return success;
        }

        /// <summary>
        /// Closes the output after the last device stops. A pipe set to stay open is closed only
        /// when forced.
        /// </summary>
        private void CloseOutput(bool force)
        {
            // Lets the packets still queued reach the pipe or file
            DateTime timeout = DateTime.Now.AddMilliseconds(pauseTimeoutMs);
            // Waits up to pauseTimeoutMs while queued packets drain, pumping messages every 10 ms.
            while ((SharedAppObjs.libpcap.GetQueueLength() > 0) && (DateTime.Now < timeout))
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }

            switch (SharedAppObjs.dataOutType)
            {
                case SharedAppObjs.DataOutType.Pipe:
                    // A pipe set to stay open is kept, with its reader, for the next start, unless
                    // the close is forced.
                    if (force || !Settings.Default.Pipe_LeaveOpen)
                    {
                        SharedAppObjs.pipe.ServerClose();
                        SetOutRunState(SharedAppObjs.OutRunState.CLOSED);
                    }
                    break;
                case SharedAppObjs.DataOutType.Socket:
                    SharedAppObjs.udpSend.Close();
                    SetOutRunState(SharedAppObjs.OutRunState.CLOSED);
                    break;
                case SharedAppObjs.DataOutType.File:
                    // Waits for a packet still being written
                    SharedAppObjs.libpcap.ResetGlobalHeaderFlag();
                    SharedAppObjs.fileMgr.Close();
                    SetOutRunState(SharedAppObjs.OutRunState.CLOSED);
                    break;
            }

            // Runs after every close, including when the pipe is kept open.
            SharedAppObjs.libpcap.ResetLibpcap();
        }

        /// <summary>
        /// Called by the pipe on any thread when a reader connects or goes away.
        /// </summary>
        private void PipeConnection(bool pipeConnected, bool pipeError)
        {
            // Nothing is posted while the program is exiting.
            if (SharedObjects.programExit)
                return;

            // Pipe events arrive on other threads; the call is posted to the UI thread and returns
            // here.
            if (InvokeRequired)
            {
                try
                {
                    BeginInvoke(new PipeInterface.PipeConnectionDelegate(PipeConnection), new object[] { pipeConnected, pipeError });
                }
                catch { }
                return;
            }

            // A reader connecting shows OPEN; a disconnect or an error shows CLOSED.
            SetOutRunState(pipeConnected ? SharedAppObjs.OutRunState.OPEN : SharedAppObjs.OutRunState.CLOSED);
        }

        private void SetOutRunState(SharedAppObjs.OutRunState state)
        {
            outRunState = state;
            UpdateDisplay();
        }

        private void SetDataOutType(SharedAppObjs.DataOutType outType)
        {
            // A pipe left open gets the forced close (the type is still Pipe here), and the next
            // output starts with its own header
            if ((outType != SharedAppObjs.DataOutType.Pipe) && SharedAppObjs.pipe.GetPipeOpen())
            {
                CloseOutput(true);
                SharedAppObjs.libpcap.ResetGlobalHeaderFlag();
            }
            // The chosen type is stored in the settings object and written to disk the next time
            // Settings.Default.Save runs.
            SharedAppObjs.dataOutType = outType;
            Settings.Default.Main_DataOutType = outType.ToString();

            // Exactly one of the three output menu items is ticked.
            tsmiOutPipe.Checked = (outType == SharedAppObjs.DataOutType.Pipe);
            tsmiOutSocket.Checked = (outType == SharedAppObjs.DataOutType.Socket);
            tsmiOutFile.Checked = (outType == SharedAppObjs.DataOutType.File);
            UpdateDisplay();
        }

        #endregion Output

        #region PSD File

        private void SendPsdFileData()
        {
            SendPsdFile sendPsdFile = new SendPsdFile();
            sendPsdFile.ShowDialog(this);
            // Nothing is sent unless the dialog set sendFileData.
            if (!sendPsdFile.sendFileData)
                return;

            ConfigData.ChipData chipData = sendPsdFile.chipData;
            // A device built from the chip picked in the dialog, not from a board, so the output
            // can label the file's packets.
            Device device = new Device();
            device.Init(ref device);
            device.chipData = chipData;
            device.deviceChip = chipData.name;
            device.deviceChipId = chipData.id;
            device.channelNum = (sbyte)configData.GetDefaultChannel(chipData.radioType);

            // Input is marked as coming from a file while sending and is set back to Sniffer on
            // failure or in PsdFileParserComplete.
            SharedAppObjs.dataInType = SharedAppObjs.DataInType.File;
            if (!OpenOutput())
            {
                SharedAppObjs.dataInType = SharedAppObjs.DataInType.Sniffer;
                return;
            }
            // Set only after the output has opened, so a failed open leaves the controls unlocked.
            psdSending = true;
            UpdateDisplay();

            WiresharkInterface wsInterface = new WiresharkInterface();
            wsInterface.Init(device);

            PsdFileParser psdFileParser = new PsdFileParser();
            psdFileParser.PsdFileParserCompleteCallback = new PsdFileParser.PsdFileParserCompleteDelegate(PsdFileParserComplete);
            // The result arrives later through PsdFileParserComplete.
            psdFileParser.Process(sendPsdFile.fileVersion, sendPsdFile.filename, sendPsdFile.payloadLength, wsInterface);
        }

        /// <summary>
        /// Called on the parser's thread once the file is done.
        /// </summary>
        private void PsdFileParserComplete(bool result)
        {
            if (InvokeRequired)
            {
                try
                {
                    // Posts the call to the UI thread, because psdSending and the controls are
                    // touched below.
                    BeginInvoke(new PsdFileParser.PsdFileParserCompleteDelegate(PsdFileParserComplete), new object[] { result });
                }
                catch { }
                return;
            }

            psdSending = false;
            // Running devices still need the output, so it closes only when none are running.
            if (cebalInterfaces.Count == 0)
                CloseOutput(false);
            SharedAppObjs.dataInType = SharedAppObjs.DataInType.Sniffer;
            UpdateDisplay();
        }

        #endregion PSD File

        #region Display

        private void UpdateDisplay()
        {
            // The form is closing, so its controls are not redrawn.
            if (SharedObjects.programExit)
                return;

            // A PSD send counts as running, so it locks the same menus as a running device.
            bool running = (cebalInterfaces.Count > 0) || psdSending;
            Color fore = Color.Black, back = Color.White;

            SharedAppObjs.InRunState inRunState = running ? SharedAppObjs.InRunState.RUNNING : SharedAppObjs.InRunState.STOPPED;
            tbInState.Text = sharedAppObjs.GetInRunStateStr(inRunState);
            sharedAppObjs.GetInRunStateColor(inRunState, ref fore, ref back);
            tbInState.ForeColor = fore;
            tbInState.BackColor = back;

            tbOutState.Text = sharedAppObjs.GetOutRunStateStr(outRunState);
            sharedAppObjs.GetOutRunStateColor(outRunState, ref fore, ref back);
            tbOutState.ForeColor = fore;
            tbOutState.BackColor = back;

            switch (SharedAppObjs.dataOutType)
            {
                case SharedAppObjs.DataOutType.Pipe:
                    tbOutput.Text = "Pipe: " + Settings.Default.Pipe_PipeName + " (" +
                        sharedAppObjs.GetLinkLayerNameStr((int)LibpcapInterface.networkLayer) + ")";
                    break;
                case SharedAppObjs.DataOutType.Socket:
                    string address = string.Empty;
                    string port = string.Empty;
                    GetOutputAddress(ref address, ref port);
                    tbOutput.Text = "Socket: " + sharedAppObjs.GetSockSrvModeStr(sharedAppObjs.GetSockSrvMode()) +
                        " " + address + ":" + port;
                    break;
                case SharedAppObjs.DataOutType.File:
                    tbOutput.Text = "File: " + Settings.Default.File_FileName;
                    break;
            }

            tbSelected.Text = devsSelected.ToString();
            tbPackets.Text = totalPackets.ToString();

            // btnStartStop_Click decides between start and stop by this text, so the text also
            // chooses the next action.
            btnStartStop.Text = (cebalInterfaces.Count > 0) ? SharedAppObjs.StopStr : SharedAppObjs.StartStr;
            // A start or stop is blocked while a PSD file is being sent.
            btnStartStop.Enabled = (devsSelected > 0) && !psdSending;

            // Output type and settings, PSD sending and device search are locked while any input
            // is running.
            tsmiOutPipe.Enabled = !running;
            tsmiOutSocket.Enabled = !running;
            tsmiOutFile.Enabled = !running;
            tsmiPipeConfig.Enabled = !running;
            tsmiSocketConfig.Enabled = !running;
            tsmiOutputFile.Enabled = !running;
            tsmiSendPsdFile.Enabled = !running;
            tsmiFindDevices.Enabled = !running;
        }

        private void tb_TextChanged(object sender, EventArgs e)
        {
            // Keeps the caret from showing in the read-only status boxes.
            displayUtils.TextBoxHideCursor(sender, e);
        }

        #endregion Display

        #region Menus And Buttons

        private void btnStartStop_Click(object sender, EventArgs e)
        {
            // Starts when the button reads StartStr, which UpdateDisplay sets when no interface is
            // running.
            StartStopAll(btnStartStop.Text == SharedAppObjs.StartStr);
        }

        private void tsmiSendPsdFile_Click(object sender, EventArgs e)
        {
            SendPsdFileData();
        }

        private void tsmiExit_Click(object sender, EventArgs e)
        {
            // Closing raises MidaDor_FormClosing, which stops the devices and saves the settings.
            Close();
        }

        private void tsmiDeviceConfig_Click(object sender, EventArgs e)
        {
            // Shows the one hidden instance made in the constructor instead of creating a new
            // window.
            devConfig.Show();
            devConfig.BringToFront();
        }

        private void tsmiFindDevices_Click(object sender, EventArgs e)
        {
            FindDevices();
        }

        private void tsmiOutPipe_Click(object sender, EventArgs e)
        {
            SetDataOutType(SharedAppObjs.DataOutType.Pipe);
        }

        private void tsmiOutSocket_Click(object sender, EventArgs e)
        {
            SetDataOutType(SharedAppObjs.DataOutType.Socket);
        }

        private void tsmiOutFile_Click(object sender, EventArgs e)
        {
            SetDataOutType(SharedAppObjs.DataOutType.File);
        }

        private void tsmiPipeConfig_Click(object sender, EventArgs e)
        {
            PipeConfig pipeConfig = new PipeConfig();
            pipeConfig.ShowDialog(this);
            // The pipe dialog may have changed the link layer number, so it is read again.
            SetNetworkLayer();
            UpdateDisplay();
        }

        private void tsmiSocketConfig_Click(object sender, EventArgs e)
        {
            SocketConfig socketConfig = new SocketConfig();
            socketConfig.ShowDialog(this);
            UpdateDisplay();
        }

        private void tsmiOutputFile_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = "Output File";
            saveFileDialog.Filter = "pcap files (*.pcap)|*.pcap|All files (*.*)|*.*";
            saveFileDialog.FileName = Settings.Default.File_FileName;
            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // Only the name is stored here; the file is opened when the output next opens.
                Settings.Default.File_FileName = saveFileDialog.FileName;
                UpdateDisplay();
            }
        }

        private void tsmiReadMe_Click(object sender, EventArgs e)
        {
            FileViewer fileViewer = new FileViewer(programName, Icon);
            // The viewer is shown only when the file loads.
            if (fileViewer.LoadFile(Path.Combine(GetProgramFolder(), readMeFileName)))
                fileViewer.ShowDialog(this);
        }

        #endregion Menus And Buttons
    }
}
