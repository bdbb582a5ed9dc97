/*
 * Drives one packet sniffer through a CebalManaged wrapper and forwards the bytes it captures to a
 * WiresharkInterface. RunSniffer resets the wrapper, registers the message, data and problem
 * callbacks, and loads radio register settings from a parameter file when the chip uses a
 * register-based radio. It then starts sniffing, and SnifferData passes each packet on and
 * notifies ChannelPacketCallback. PauseDevice, StopDevice and SnifferProblem act on the device
 * saved by RunSniffer, so RunSniffer must have run first. GetSharedEbInfo enumerates attached
 * boards on a worker thread guarded by a timeout timer, and returns the result either directly or
 * through GetSharedEbInfoCompleteCallback.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using GaldaRo;
using GaldaRo.Logging;
using LansaFen;

namespace MidaDor
{
    public class CebalInterface : IDisposable
    {
        private const string moduleName = "CebalInterface";
        /// <summary>
        /// Register address looked for among the loaded parameter file entries when 15.4g
        /// autodetect is on.
        /// </summary>
        private const ushort PKT_CFG2_REGISTER = 38;
        /// <summary>
        /// Bit mask 32 (bit 5) tested in that register's value; when it is set, two extra leading
        /// bytes are trimmed from packets.
        /// </summary>
        private const byte FG_MODE_EN_BIT = 32;

        #region CebalInterface Callback Delegates
        public delegate void ChannelPacketDelegate(int deviceNum);
        public delegate void SnifferErrorDelegate(CebalShared.ThreadInfo snifferInfo, int deviceNum, string deviceInfo);
        public delegate void GetSharedEbInfoCompleteDelegate(CebalShared.SharedEbInfo[] sharedEbInfo);

        public ChannelPacketDelegate ChannelPacketCallback = null;
        public GetSharedEbInfoCompleteDelegate GetSharedEbInfoCompleteCallback = null;
        #endregion

        #region CebalInterface Callback Methods
        /// <summary>
        /// Static, so every instance reports sniffer problems to the same MidaDor.SnifferError
        /// handler; SnifferProblem supplies this instance's device number and summary.
        /// </summary>
        private static SnifferErrorDelegate SnifferErrorCallback = new SnifferErrorDelegate(MidaDor.SnifferError);
        #endregion

        private delegate void GetEnumEbsStructCallCompleteDelegate();

        /// <summary>
        /// Non-null only when GetSharedEbInfo is called without waiting; the worker thread checks
        /// it to decide whether to push results out through GetSharedEbInfoCompleteCallback.
        /// </summary>
        private GetEnumEbsStructCallCompleteDelegate GetEnumEbsStructCallCompleteCallback = null;
        /// <summary>
        /// Enumeration worker; its Name is used as the log source inside the thread body.
        /// </summary>
        private Thread cbGetEnumEbsThread = null;
        /// <summary>
        /// Set by RunSniffer and dereferenced by the stop, pause, data and problem handlers, which
        /// expect RunSniffer to have run first.
        /// </summary>
        private Device device = null;
        private DataUtils dataUtils = new DataUtils();
        private MsgBox msgBox = new MsgBox();
        private string debugInfo = String.Empty;
        /// <summary>
        /// Multi-line device summary built in RunSniffer and appended to the error dialogs raised
        /// from sniffer callbacks; GetSharedEbInfo clears it.
        /// </summary>
        private string deviceInfo = String.Empty;
        private ThreadControl threadCtrl = new ThreadControl();
        /// <summary>
        /// Shared with the worker thread: it carries the caller's array in and the filled array
        /// back out, and GetEnumEbsStructCallComplete reads the result from it.
        /// </summary>
        private ThreadData cbGetEnumEbsThreadData = new ThreadData();
        private TimeoutTimer timeoutTimer = new TimeoutTimer();
        private WiresharkInterface wsInterface = new WiresharkInterface();
        private CebalManaged cebalManaged = new CebalManaged();

        private class ThreadData
        {
            public CebalShared.SharedEbInfo[] sharedEbInfo;
        }

        /// <summary>
        /// Arms the timeout timer that brackets board enumeration; when it fires, TimerTimedOut
        /// shows a fatal message.
        /// </summary>
        public CebalInterface()
        {
            // Initialize The Timeout Timer
            timeoutTimer.Init(20000);
            // Setup Callback For The Timeout Timer
            timeoutTimer.TimerTimedOutCallback = new TimeoutTimer.TimerTimedOutDelegate(TimerTimedOut);
        }

        /// <summary>
        /// Releases only managed members, and only when called through Dispose(); the wrapper
        /// released is whichever instance RunSniffer created last.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose Of Local Objects
                if (timeoutTimer != null)
                {
                    timeoutTimer.Dispose();
                }
                if (threadCtrl != null)
                {
                    threadCtrl.Dispose();
                }
                if (cebalManaged != null)
                {
                    cebalManaged.Dispose();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Saves the device and replaces the wrapper with a fresh instance, disposing any previous
        /// one, so no callbacks or state from an earlier run remain. It then registers callbacks,
        /// builds deviceInfo and starts the sniffer, returning false if register loading or
        /// start-up fails.
        /// </summary>
        public bool RunSniffer(Device myDevice)
        {
            device = myDevice;

            // Reset Cebal Wrapper Data
            if (cebalManaged != null)
            {
                cebalManaged.Dispose();
            }
            cebalManaged = new CebalManaged();

            SharedObjects.log.Write(MsgType.Debug, moduleName, "RunCebalSniffer #" + device.deviceNum + " -> " + device.deviceId);

            // Setup For Cebal Callbacks
            cebalManaged.CommonSetMsgCallback(new CebalCommon.UserMsgDelegate(UserMsg));
            cebalManaged.SnifferSetMsgCallback(new CebalCommon.UserMsgDelegate(UserMsg));
            // Packets arrive at SnifferData and failures at SnifferProblem; both use device and
            // deviceInfo, which are set before the sniffer is started below.
            cebalManaged.SnifferSetDataCallback(new SnifferDataDelegate(SnifferData));
            cebalManaged.SnifferSetProblemCallback(new SnifferProblemDelegate(SnifferProblem));

            // Setup Debug Info Currently Being Used
            string devNum = "[Device Num = " + device.deviceNum + "]" + Environment.NewLine;
            // The device id is shown as four uppercase hex digits; for example 0x1A2 appears as
            // 01A2.
            string devId = "[Device Id = " + device.deviceId.ToString("X04") + "]" + Environment.NewLine;
            string devChan = "[Channel = " + device.channelNum + "]" + Environment.NewLine;
            string devName = "[Name = " + device.deviceName.ToString() + "]" + Environment.NewLine;
            string devFwIdRev = "[FwIdRev = " + device.deviceFwIdRev.ToString() + "]" + Environment.NewLine;
            string devChip = "[Chip = " + device.deviceChip.ToString() + "]" + Environment.NewLine;
            deviceInfo = devNum + devId + devChan + devName + devFwIdRev + devChip;

            // Start The Sniffer
            return RunCebalSniffer(device);
        }

        /// <summary>
        /// Sets the lead and trail trim totals from chip data, loads register settings for
        /// register-based radios and fills a SnifferCfg. The Wireshark output is initialised for
        /// this device before SnifferStart, so SnifferData has somewhere to send packets as soon as
        /// they arrive. SnifferStart's result becomes the return value.
        /// </summary>
        private bool RunCebalSniffer(Device myDevice)
        {
            bool success = true;

            try
            {
                // Totals restart from the chip defaults on each run, so repeated runs do not pile
                // up the 15.4g adjustment added below.
                myDevice.trimLeadBytesTotal =  myDevice.chipData.trimLeadBytes;
                myDevice.trimTrailBytesTotal = myDevice.chipData.trimTrailBytes;
                if ((myDevice.chipData.radioType == CebalShared.RadioType.Registers16_8) ||
                    (myDevice.chipData.radioType == CebalShared.RadioType.Registers8_8))
                {
                    // Open The Parameter Register File Parser
                    try
                    {
                        PrsFileParser prsFile = new PrsFileParser();
                        List<PrsFileParser.PacketRadioSettings> regList = new List<PrsFileParser.PacketRadioSettings>();

                        // A failed load returns false before any sniffer configuration is built.
                        if (!prsFile.Load(myDevice.registers.fileName, ref regList))
                        {
                            // Error Already Shown By File Parser
                            success = false;
                            return success;
                        }
                        else
                        {
                            // Copy File Contents To Register Data Structure
                            myDevice.registers.length = regList.Count;
                            if (myDevice.registers.length > 0)
                            {
                                // Each register is packed as its address shifted left 8 bits plus
                                // its value; for example, register 38 (0x26) with value 0x2A
                                // becomes 0x262A.
                                myDevice.registers.regs = new uint[myDevice.registers.length];
                                int i = 0;

                                // Entries are checked and packed in file order. Example: with
                                // autodetect on, a chip trimLeadBytes of 1 and a register 38 entry
                                // whose value has bit 32 set, trimLeadBytesTotal becomes 1 + 2 =
                                // 3; each further matching entry adds another 2.
                                foreach (PrsFileParser.PacketRadioSettings regSetting in regList)
                                {
                                    // Check If 15.4g Autodetect Mode Enabled
                                    if (myDevice.registers.autoDetect15_4g &&
                                        (regSetting.register == PKT_CFG2_REGISTER) && ((regSetting.value & FG_MODE_EN_BIT) == FG_MODE_EN_BIT))
                                    {
                                        // Continuous Sniffer Mode Is On
                                        // Some Packets Will Have Two Additional Bytes Of Data
                                        // These Data Bytes Should Not Be Passed To Wireshark
                                        myDevice.trimLeadBytesTotal += (2 * 1);
                                    }

                                    // Get Data To Be Loaded Into The Registers
                                    // 16-Bit MSB = Register Address
                                    // 8-Bit LSB = Register Data
                                    myDevice.registers.regs[i++] = ((uint)regSetting.register<<8) + regSetting.value;
                                }
                            }
                        }
                    }
                    catch (Exception excep)
                    {
                        // Parser exceptions are reported here and end start-up with false; the
                        // outer handler is not reached.
                        string msg = "Error Loading Registers For The Sniffer" + Environment.NewLine + excep.Message + Environment.NewLine;
                        msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, msg, moduleName);
                        success = false;
                        return success;
                    }
                }

                // Builds the configuration handed to the wrapper; the register count and values
                // come from the device, which is filled above for register-based radios.
                CebalShared.SnifferCfg snifferCfg = new CebalShared.SnifferCfg();
                snifferCfg.deviceNum = myDevice.deviceNum;
                snifferCfg.maxOtaPacketSize = ConfigData.maxOtaPacketSize;
                snifferCfg.radioType = myDevice.chipData.radioType;
                snifferCfg.channelNum = myDevice.channelNum;
                // The device id is narrowed to 16 bits for the USB device id field.
                snifferCfg.usbDid = (ushort)myDevice.deviceId;
                // Registers
                snifferCfg.registers = new CebalShared.Registers();
                snifferCfg.registers.length = myDevice.registers.length;
                // BLE
                snifferCfg.ble = new CebalShared.Ble();
                snifferCfg.ble.useInitAddr = myDevice.ble.useInitAddr;
                // The initiator address is passed in reversed byte order, and its length is taken
                // from the reversed copy.
                byte[] myInitAddr = dataUtils.GetReverseBytes(myDevice.ble.initAddr);
                snifferCfg.ble.initAddrLength = myInitAddr.Length;
                // A zero-length register list is passed as null rather than as an empty array.
                if (myDevice.registers.regs.Length > 0)
                {
                    snifferCfg.registers.regValue = myDevice.registers.regs;
                }
                else
                {
                    snifferCfg.registers.regValue = null;
                }
                snifferCfg.ble.initAddr = myInitAddr;

                // Start The Wireshark Interface
                wsInterface.Init(myDevice);

                // Start Cebal Sniffer
                success = cebalManaged.SnifferStart(snifferCfg);
            }
            catch (Exception excep)
            {
                // Any exception while building the config, initialising the Wireshark output or
                // starting the sniffer is shown to the user and reported as false.
                string msg = "Error Starting The Sniffer" + Environment.NewLine + excep.Message + Environment.NewLine;
                msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, msg, moduleName);
                success = false;
                return success;
            }

            // Everything Started Ok
            if (success == true)
            {
                // Save Device Data
                device = myDevice;
            }

            return success;
        }

        /// <summary>
        /// Logs and exits the sniffer for the device saved by RunSniffer; SnifferProblem also calls
        /// this.
        /// </summary>
        public void StopDevice()
        {
            SharedObjects.log.Write(MsgType.Debug, moduleName, "Stop Device" + Environment.NewLine + debugInfo);
            StopCebalDevice(device.deviceNum);
        }

        /// <summary>
        /// Exit failures are shown but not rethrown, so callers such as SnifferProblem carry on.
        /// </summary>
        private void StopCebalDevice(int deviceNum)
        {
            try
            {
                // Stop The Sniffer
                cebalManaged.SnifferExit();
            }
            catch (Exception excep)
            {
                string msg = "Error Stopping The Cebal Device" + Environment.NewLine + excep.Message + Environment.NewLine;
                msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, msg, moduleName);
            }
        }

        /// <summary>
        /// First step of shutting down: it asks the wrapper to pause. Callers then poll
        /// CheckForDevicePaused until it returns true, because data may keep arriving until then.
        /// </summary>
        public bool PauseDevice()
        {
            SharedObjects.log.Write(MsgType.Debug, moduleName, "Pause Device" + Environment.NewLine + debugInfo);
            return PauseCebalDevice(device.deviceNum);
        }

        /// <summary>
        /// Returns true on both the normal and the exception path; a pause error is visible only
        /// through the message box.
        /// </summary>
        private bool PauseCebalDevice(int deviceNum)
        {
            bool success = true;

            try
            {
                // Signal MidaDor Is In The Process Of Stopping The Device
                // Application May Continue To Send Data Until Polling For "Device Paused"
                cebalManaged.SnifferPause();
            }
            catch (Exception excep)
            {
                string msg = "Error Pausing The Device" + Environment.NewLine + excep.Message + Environment.NewLine;
                msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, msg, moduleName);
                return success;
            }

            return success;
        }

        /// <summary>
        /// Without a saved device there is nothing to wait for, so true is returned.
        /// </summary>
        public bool CheckForDevicePaused()
        {
            bool retVal = true;
            if (device != null)
            {
                retVal = CheckForCebalDevicePaused(device.deviceNum);
            }
            return retVal;
        }

        /// <summary>
        /// On exception the initial true is returned, so a polling caller stops waiting.
        /// </summary>
        private bool CheckForCebalDevicePaused(int deviceNum)
        {
            bool success = true;

            try
            {
                // Polls To See If MidaDor Is Done Communicating With The Sniffer

                // Return -> 
                // True - Sniffer Interface Communication Has Stopped
                // False - Device Communication Is Not Stopped
                success = cebalManaged.SnifferCheckForPaused();
            }
            catch (Exception excep)
            {
                string msg = "Error Waiting For The Device To Pause" + Environment.NewLine + excep.Message + Environment.NewLine;
                msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, msg, moduleName);
                return success;
            }

            return success;
        }

        /// <summary>
        /// Returns the board description strings from the wrapper, or null if the call throws.
        /// </summary>
        private string[] GetEnumEbStrings()
        {
            string[] strArray = null;
            try
            {
                cebalManaged.GetEnumEbsStrings(ref strArray);
            }
            catch
            {
                strArray = null;
            }
            return strArray;
        }

        /// <summary>
        /// Enumerates attached boards on a separate thread. With waitForData true, an array of
        /// MAX_EB_COUNT entries goes to the thread, and the caller stays here until the thread
        /// ends, pumping window messages and sleeping 100 ms between checks. The filled array then
        /// comes back through sharedEbInfo. With false, sharedEbInfo stays null and the result
        /// arrives later through GetSharedEbInfoCompleteCallback, called on the worker thread.
        /// Always returns true; exceptions are swallowed.
        /// </summary>
        public bool GetSharedEbInfo(bool waitForData, ref CebalShared.SharedEbInfo[] sharedEbInfo)
        {
            bool success = true;
            deviceInfo = String.Empty;
            sharedEbInfo = null;

            try
            {
                // Setup For The Data That Will Be Returned
                if (waitForData)
                {
                    // Caller Waits For The Data
                    sharedEbInfo = new CebalShared.SharedEbInfo[CebalShared.MAX_EB_COUNT];
                    GetEnumEbsStructCallCompleteCallback = null;
                }
                else
                {
                    // Data Is Returned Through The Completion Callback
                    GetEnumEbsStructCallCompleteCallback = new CebalInterface.GetEnumEbsStructCallCompleteDelegate(GetEnumEbsStructCallComplete);
                }

                cbGetEnumEbsThread = new Thread(new ParameterizedThreadStart(CbGetEnumEbsThread));
                // The worker gets the shared ThreadData object rather than the array itself,
                // because the wrapper takes the array by ref and may replace it, so the result
                // must be read back from this object.
                cbGetEnumEbsThreadData.sharedEbInfo = sharedEbInfo;
                cbGetEnumEbsThread.Start(cbGetEnumEbsThreadData);
                cbGetEnumEbsThread.Name = "CbGetEnumEbsThread";
                Thread.Sleep(0);
                while ((cbGetEnumEbsThread.ThreadState & ThreadState.Unstarted) != 0) ; // Wait For Thread To Start
                if (waitForData)
                {
                    // Wait Here For The Data
                    SharedObjects.log.Write(MsgType.Debug, cbGetEnumEbsThread.Name, "Waiting For Shared EB Info");
                    while (cbGetEnumEbsThread.IsAlive == true) // Wait For Thread To Finish
                    {
                        // DoEvents keeps the UI responsive while this thread waits, which means
                        // window message handlers can run re-entrantly during the wait.
                        Application.DoEvents();
                        Thread.Sleep(100);
                    }
                    SharedObjects.log.Write(MsgType.Debug, cbGetEnumEbsThread.Name, "Waiting For Shared EB Info - Complete");
                    // Read back from the shared object because the wrapper may have replaced the
                    // array reference.
                    sharedEbInfo = cbGetEnumEbsThreadData.sharedEbInfo;
                    cbGetEnumEbsThread = null;
                }
            }
            catch
            {
            }

            return success;
        }

        /// <summary>
        /// Worker body. It runs the enumeration once unless an exit is requested, honouring a
        /// pending pause request first. The wrapper call is bracketed by the timeout timer; on
        /// exception the timer is stopped and the error is shown. threadCtrl.Exit runs at the end
        /// on every path.
        /// </summary>
        [STAThread]
        private void CbGetEnumEbsThread(object threadDataObj)
        {
            ThreadData tData = (ThreadData)(threadDataObj);

            try
            {
                bool execComplete = false;

                // Thread Control Data Is Used To Pause/Resume Thread
                threadCtrl.Init();

                SharedObjects.log.Write(MsgType.Debug, cbGetEnumEbsThread.Name, "Starting Thread");

                // execComplete is set after the first pass, so the body runs at most once; the
                // loop only provides the pause check and the exit test.
                while ((execComplete == false) && (threadCtrl.exitThread == false))
                {
                    // Thread Pause Request
                    if (threadCtrl.pauseThread == true)
                    {
                        // idleThread marks the thread as parked while it waits on the pause event;
                        // once resumed, an exit request skips the enumeration.
                        threadCtrl.idleThread = true;
                        SharedObjects.log.Write(MsgType.Debug, cbGetEnumEbsThread.Name, "Pausing Thread");
                        // Event Causes The Thread To Stop
                        threadCtrl.eventPause.Reset();
                        // Thread Is Stopped
                        threadCtrl.eventPause.WaitOne();
                        // Resume Thread Operation
                        SharedObjects.log.Write(MsgType.Debug, cbGetEnumEbsThread.Name, "Resuming Thread");
                        threadCtrl.idleThread = false;
                        if (threadCtrl.exitThread == true)
                        {
                            break;
                        }
                    }

                    SharedObjects.log.Write(MsgType.Debug, cbGetEnumEbsThread.Name, "Getting Enum EBs Struct");
                    // Timeout Is For Recovery If Something Is Wrong With The Device
                    // Fatal Exception Will Be Thrown If Timeout Triggers
                    timeoutTimer.Control(TimeoutTimer.RunCtrl.Start);
                    // Fills tData.sharedEbInfo, which is the preallocated array in waiting mode
                    // and starts as null otherwise.
                    cebalManaged.GetEnumEbsStruct(ref tData.sharedEbInfo);
                    timeoutTimer.Control(TimeoutTimer.RunCtrl.Stop);
                    SharedObjects.log.Write(MsgType.Debug, cbGetEnumEbsThread.Name, "Getting Enum EBs Struct - Complete");

                    // Only the non-waiting mode delivers the result from here; in waiting mode the
                    // caller reads it after the thread ends.
                    if (GetEnumEbsStructCallCompleteCallback != null)
                    {
                        SharedObjects.log.Write(MsgType.Debug, cbGetEnumEbsThread.Name, "Update Gui EB Information");
                        GetEnumEbsStructCallComplete();
                        SharedObjects.log.Write(MsgType.Debug, cbGetEnumEbsThread.Name, "Update Gui EB Information - Complete");
                    }

                    execComplete = true;
                }
            }
            catch (Exception execp)
            {
                // Stop The Timeout Timer
                timeoutTimer.Control(TimeoutTimer.RunCtrl.Stop);
                string msg = "Cebal Interface Error" + Environment.NewLine +
                    "GetEnumEbsStruct() Exception" + Environment.NewLine +
                    execp.Message + Environment.NewLine;

                msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, msg, moduleName);
            }

            SharedObjects.log.Write(MsgType.Debug, cbGetEnumEbsThread.Name, "Exiting Thread");
            threadCtrl.Exit();
        }

        /// <summary>
        /// Runs on the worker thread and hands the shared result array to the external callback;
        /// exceptions from that callback are shown instead of ending the thread.
        /// </summary>
        public void GetEnumEbsStructCallComplete()
        {
            try
            {
                // Call The External Callback Function
                if (GetSharedEbInfoCompleteCallback != null)
                {
                    GetSharedEbInfoCompleteCallback(cbGetEnumEbsThreadData.sharedEbInfo);
                }
            }
            catch (Exception excep)
            {
                string msg = "Error GetEnumEbsStructCallComplete Failed" + Environment.NewLine + excep.Message + Environment.NewLine;
                msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, msg, moduleName);
            }
        }

        /// <summary>
        /// Called by the timeout timer when enumeration does not finish in time; reports the
        /// problem as fatal together with recovery steps.
        /// </summary>
        public void TimerTimedOut()
        {
            string msg = "Unrecoverable Error" + Environment.NewLine + Environment.NewLine +
                "Command Timeout" + Environment.NewLine +
                "Device Discovery Failed" + Environment.NewLine +
                "Power Cycle ALL Data Sniffers" + Environment.NewLine +
                "Then Restart MidaDor" + Environment.NewLine;

            msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Fatal, msg, moduleName);
        }

        public uint GetDeviceId(int deviceNum)
        {
            return GetCebalDeviceId(deviceNum);
        }
        /// <summary>
        /// Returns the firmware device id, or 0 after showing an error if the wrapper throws, so 0
        /// also signals failure.
        /// </summary>
        private uint GetCebalDeviceId(int deviceNum)
        {
            uint deviceId;

            try
            {
                // Get The Device Id From Firmware
                deviceId = cebalManaged.GetDeviceId(deviceNum);
            }
            catch (Exception excep)
            {
                string msg = "Error Getting The Device Id" + Environment.NewLine + excep.Message + Environment.NewLine;
                msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, msg, moduleName);
                deviceId = 0;
                return deviceId;
            }

            // Everything Started Ok
            return deviceId;
        }

        /// <summary>
        /// Data callback from the wrapper. A null buffer is reported and discarded but still
        /// returns true. Otherwise the bytes go to the Wireshark interface. The packet display
        /// callback fires only when Send returns true and reports SendResult.Success, so other
        /// results count as success without updating the display.
        /// </summary>
        public bool SnifferData(byte[] data)
        {
            bool success = true;

            if (data == null)
            {
                string msg = "Cannot Copy Incoming Data (NULL)" + Environment.NewLine + "Message Discarded" + Environment.NewLine + Environment.NewLine +
                    deviceInfo;
                msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, msg, moduleName);
                return success;
            }

            // Write Data To Pipe
            WiresharkInterface.SendResult wsReturn = WiresharkInterface.SendResult.Success;
            success = wsInterface.Send(data.Length, data, ref wsReturn);
            if (success)
            {
                if (ChannelPacketCallback != null)
                {
                    if (wsReturn == WiresharkInterface.SendResult.Success)
                    {
                        // Update Packet Display Information
                        ChannelPacketCallback(device.deviceNum);
                    }
                }
            }
            else
            {
                // Sending The Data Failed
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Message callback for both common and sniffer messages. Null or empty text is reported as
        /// an error. Other text is shown with the wrapper's message type and the device summary,
        /// unless supressErrorDialogs is set, in which case it is dropped.
        /// </summary>
        public void UserMsg(CebalShared.MsgTypes msgType, String cebalMsg)
        {
            // Make Sure We Have An Incoming String
            if (cebalMsg != null)
            {
                // Check For A Zero Length String
                if (cebalMsg.Length == 0)
                {
                    // Send An Error Message For It
                    string msg = "User Msg Callback With No Message" +
                        Environment.NewLine + Environment.NewLine + deviceInfo;

                    msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, msg, moduleName);
                    return;
                }
                else
                {
                    if (SharedAppObjs.cebalData.supressErrorDialogs == false)
                    {
                        // Send The String From The Cebal Wrapper Through The MsgBox
                        string msg = cebalMsg +
                            Environment.NewLine + deviceInfo;
                        msgBox.UserMsgBox(SharedObjects.mainWin, msgType, msg, moduleName);
                        return;
                    }
                }
            }
            else
            {
                // Send An Error Message For It
                string msg = "User Msg Callback With Null Message" +
                    Environment.NewLine + Environment.NewLine + deviceInfo;

                msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, msg, moduleName);
            }
        }

        /// <summary>
        /// Problem callback: it forwards the thread info, device number and device summary to the
        /// static error handler, logs, and then stops the sniffer.
        /// </summary>
        public void SnifferProblem(CebalShared.ThreadInfo snifferInfo)
        {
            // Call The External Callback Function
            if (SnifferErrorCallback != null)
            {
                SnifferErrorCallback(snifferInfo, device.deviceNum, deviceInfo);
            }

            SharedObjects.log.Write(MsgType.Debug, moduleName, "SnifferProblem From" + Environment.NewLine + debugInfo);

            // Kill The Sniffer
            StopDevice();
        }
    }
}
