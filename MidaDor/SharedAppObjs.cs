/*
 * Holds program-wide constants, enumerations and shared service objects, plus instance helpers
 * that turn channel numbers, run states, socket service modes, port types and link-layer numbers
 * into indexes, labels and colors. The channel converters check their result against the Zigbee or
 * BLE range. On failure they report through the instance's MsgBox, write a fallback into the ref
 * argument and return false, so callers must test the returned bool. The socket service mode is
 * one static value that SetSockSrvMode, GetSockSrvMode and GetNextSockSrvMode touch only while
 * holding the static dataAccess mutex. GetNextSockSrvMode computes a mode without storing it; the
 * caller applies it with SetSockSrvMode. Static fields are shared by all instances, while each
 * instance owns its own MsgBox.
 */
using System;

using System.Windows.Forms;
using System.Drawing;
using System.Threading;

using LansaFen;
using GaldaRo;

namespace MidaDor
{
    /// <summary>
    /// Apart from the msgBox field, the instance methods read only constants and static fields. Any
    /// number of instances therefore behave alike, differing only in which MsgBox object reports
    /// their errors.
    /// </summary>
    public class SharedAppObjs
    {
        /// <summary>
        /// Passed as the last argument of all five UserMsgBox calls in this class, so each error
        /// report carries the same module label.
        /// </summary>
        private const string moduleName = "SharedAppObjs";

        /// <summary>
        /// Zigbee channels run from 11 to 26 inclusive, which is 16 channels mapped to indexes 0 to
        /// 15. Both Zigbee converters derive their limits from these two constants, so changing
        /// either one moves the valid index range as well.
        /// </summary>
        public const int ZB_LOW_CHANNEL_NUM = 11;
        public const int ZB_HIGH_CHANNEL_NUM = 26;
        /// <summary>
        /// Written into the ref channel by ConvertZbIndexToChannel when the computed channel falls
        /// outside 11..26, so it must itself stay inside that range.
        /// </summary>
        public const int ZB_DEFAULT_CHANNEL_NUM = 18;
        /// <summary>
        /// BLE channels run from 37 to 39 inclusive, giving indexes 0 to 2. GetBleChannelStr has
        /// one case label for each of these three channels.
        /// </summary>
        public const int BLE_LOW_CHANNEL_NUM = 37;
        public const int BLE_HIGH_CHANNEL_NUM = 39;
        /// <summary>
        /// ConvertBleIndexToChannel falls back to BLE_LOW_CHANNEL_NUM rather than to this constant.
        /// The two are both 37 today, but changing only this one would not change that fallback.
        /// </summary>
        public const int BLE_DEFAULT_CHANNEL_NUM = 37;
        /// <summary>
        /// Both of these defaults are 0, which lies outside the Zigbee and BLE ranges. Passing 0 to
        /// ConvertZbChannelToIndex gives index 0 - 11 = -11, which fails the check, and the BLE
        /// converter likewise gives 0 - 37 = -37.
        /// </summary>
        public const int REGISTERS_DEFAULT_CHANNEL_NUM = 0;
        public const int DISPLAY_ONLY_DEFAULT_CHANNEL_NUM = 0;

        public const int ZepPort = 17754;
        /// <summary>
        /// GetInRunStateShortStr returns StopStr for the STOPPED state, so editing this text also
        /// changes that short label.
        /// </summary>
        public const String StartStr = "Start";
        public const String StopStr = "Stop";
        
        /// <summary>
        /// In C# a leading zero does not make a literal octal, so these two codes are just 0 and 1.
        /// </summary>
        public const int NoError = 00;
        public const int Error = 01;

        /// <summary>
        /// Each instance builds its own MsgBox. The channel converters and SetSockSrvMode report
        /// errors through it, passing SharedObjects.mainWin as the first argument.
        /// </summary>
        private MsgBox msgBox = new MsgBox();

        public const int StopDeviceGuiMsg = 0;

        /// <summary>
        /// No member has the value 3. RESET_CFG is pinned to 4 and MAX_RUN_MODE follows as 5, so
        /// casting 3 to RunMode yields an unnamed value.
        /// </summary>
        public enum RunMode
        {
            NORMAL = 0,
            AUTO_START,     //  1
            RUN_TEST,       //  2
            RESET_CFG = 4,  //  4
            MAX_RUN_MODE    //  5
        }

        /// <summary>
        /// Members take the default values 0 through 4. GetSockSrvModeStr and GetNextSockSrvMode
        /// have no case for MAX_SERVICE_MODE, so it falls to their default branches, giving
        /// "Unknown" and STAND_ALONE respectively.
        /// </summary>
        public enum SockSrvMode
        {
            STAND_ALONE,
            REMOTE, 
            CLIENT,
            SERVER,
            MAX_SERVICE_MODE
        }
        /// <summary>
        /// The one socket service mode for the whole process. It starts as STAND_ALONE and is read
        /// or written in this class only between dataAccess.WaitOne and ReleaseMutex.
        /// </summary>
        private static SockSrvMode sockSrvMode = SockSrvMode.STAND_ALONE;
        /// <summary>
        /// An unnamed, process-local Mutex shared by every instance because it is static. A .NET
        /// Mutex is owned by the thread that acquires it, so each ReleaseMutex below must run on
        /// the same thread as its WaitOne.
        /// </summary>
        private static Mutex dataAccess = new Mutex();
   
        /// <summary>
        /// GetInRunStateStr, GetInRunStateShortStr and GetInRunStateColor each switch on these
        /// members. A member added here without updating all three falls to "Unknown", "Unkn" or
        /// unchanged colors.
        /// </summary>
        public enum InRunState
        {
            STOPPED,
            RUNNING,
            PLEASE_WAIT
        }

        /// <summary>
        /// Mapped by GetOutRunStateStr, GetOutRunStateShortStr and GetOutRunStateColor. A new
        /// member must be added to all three switches, or it gets the default text and leaves the
        /// caller's colors unchanged.
        /// </summary>
        public enum OutRunState
        {
            CLOSED,
            CONNECTING,
            OPEN,
            PLEASE_WAIT
        }

        /// <summary>
        /// GetPortTypeStr turns these members into parenthesized labels.
        /// </summary>
        public enum PortType
        {
            Zigbee,
            Other
        }

        /// <summary>
        /// These single instances are created by static field initializers before the class is
        /// first used, and every SharedAppObjs instance sees the same objects. The fields are
        /// public and not readonly, so any code can replace them, and all readers then see the
        /// replacement.
        /// </summary>
        public static CebalData cebalData = new CebalData();
        public static UdpSend udpSend = new UdpSend();
        public static PipeInterface pipe = new PipeInterface();

        /// <summary>
        /// Shared in the same way as the objects above. Each is one object per process, reachable
        /// without creating a SharedAppObjs instance.
        /// </summary>
        public static FileMgr fileMgr = new FileMgr();
        public static LibpcapInterface libpcap = new LibpcapInterface();

        /// <summary>
        /// Groups a ThreadInfo, a number and a text string so they can be handed around as one
        /// object. The class adds no behavior or checks.
        /// </summary>
        public class DeviceGuiData
        {
            public CebalShared.ThreadInfo snifferInfo;
            public int devNum;
            public string devInfo;
        }

        /// <summary>
        /// The explicit values keep each member's number fixed even if members are reordered. That
        /// matters wherever these values are stored or compared as integers.
        /// </summary>
        public enum DataOutType
        {
            Socket = 0, 
            Pipe = 1, 
            File = 2, 
        }

        public enum DataInType
        {
            Sniffer = 0, 
            File = 1, 
        }

        /// <summary>
        /// Program-wide selections that start as Pipe for output and Sniffer for input. Unlike
        /// sockSrvMode, they are plain public statics with no lock around reads or writes.
        /// </summary>
        public static DataOutType dataOutType = DataOutType.Pipe;
        public static DataInType dataInType = DataInType.Sniffer;

        /// <summary>
        /// One shared WiresharkData object, created the same way as the other static service
        /// objects.
        /// </summary>
        public static WiresharkData wsData = new WiresharkData();

        /// <summary>
        /// The numbers are sparse, so the enum cannot be used as an array index.
        /// GetLinkLayerNameStr and GetLinkLayerNameNum each list every member by hand, and a member
        /// added here must be added to both switches. Values 147 to 162 have no member and are
        /// handled as a group in GetLinkLayerNameStr.
        /// </summary>
        public enum LinkLayerNum
        {
            LINKTYPE_NULL                   = 0,
            LINKTYPE_ETHERNET               = 1,
            LINKTYPE_TOKEN_RING             = 6,
            LINKTYPE_ARCNET_BSD             = 7,
            LINKTYPE_SLIP                   = 8,
            LINKTYPE_PPP                    = 9,
            LINKTYPE_FDDI                   = 10,
            LINKTYPE_PPP_HDLC               = 50,
            LINKTYPE_PPP_ETHER              = 51,
            LINKTYPE_ATM_RFC1483            = 100,
            LINKTYPE_RAW                    = 101,
            LINKTYPE_C_HDLC                 = 104,
            LINKTYPE_IEEE802_11             = 105,
            LINKTYPE_FRELAY                 = 107,
            LINKTYPE_LOOP                   = 108,
            LINKTYPE_LINUX_SLL              = 113,
            LINKTYPE_LTALK                  = 114,
            LINKTYPE_PFLOG                  = 117,
            LINKTYPE_PRISM_HEADER           = 119,
            LINKTYPE_IP_OVER_FC             = 122,
            LINKTYPE_SUNATM                 = 123,
            LINKTYPE_IEEE802_11_RADIO       = 127,
            LINKTYPE_ARCNET_LINUX           = 129,
            LINKTYPE_APPLE_IP_OVER_IEEE1394 = 138,
            LINKTYPE_MTP2_WITH_PHDR         = 139,
            LINKTYPE_MTP2                   = 140,
            LINKTYPE_MTP3                   = 141,
            LINKTYPE_SCCP                   = 142,
            LINKTYPE_DOCSIS                 = 143,
            LINKTYPE_LINUX_IRDA             = 144,
            LINKTYPE_IEEE802_11_RADIO_AVS   = 163,
            LINKTYPE_PPP_PPPD               = 166,
            LINKTYPE_GPRS_LLC               = 169,
            LINKTYPE_LINUX_LAPD             = 177,
            LINKTYPE_BLUETOOTH_HCI_H4       = 187,
            LINKTYPE_USB_LINUX              = 189,
            LINKTYPE_PPI                    = 192,
            LINKTYPE_IEEE802_15_4           = 195,
            LINKTYPE_SITA                   = 196,
            LINKTYPE_ERF                    = 197,
            LINKTYPE_BLUETOOTH_HCI_H4_WITH_PHDR = 201,
            LINKTYPE_AX25_KISS              = 202,
            LINKTYPE_LAPD                   = 203,
            LINKTYPE_PPP_WITH_DIR           = 204,
            LINKTYPE_C_HDLC_WITH_DIR        = 205,
            LINKTYPE_FRELAY_WITH_DIR        = 206,
            LINKTYPE_IPMB_LINUX             = 209,
            LINKTYPE_IEEE802_15_4_NONASK_PHY = 215,
            LINKTYPE_USB_LINUX_MMAPPED      = 220,
            LINKTYPE_FC_2                   = 224,
            LINKTYPE_FC_2_WITH_FRAME_DELIMS = 225,
            LINKTYPE_IPNET                  = 226,
            LINKTYPE_CAN_SOCKETCAN          = 227,
            LINKTYPE_IPV4                   = 228,
            LINKTYPE_IPV6                   = 229,
            LINKTYPE_IEEE802_15_4_NOFCS     = 230,
            LINKTYPE_DBUS                   = 231,
            LINKTYPE_DVB_CI                 = 235,
            LINKTYPE_MUX27010               = 236,
            LINKTYPE_STANAG_5066_D_PDU      = 237,
            LINKTYPE_NFLOG                  = 239,
            LINKTYPE_NETANALYZER            = 240,
            LINKTYPE_NETANALYZER_TRANSPARENT= 241,
            LINKTYPE_IPOIB                  = 242
        
        }

        /// <summary>
        /// Turns a Zigbee channel into a zero-based index by subtracting the low channel, then
        /// checks the index against 0..15. On failure it reports the error, sets index to 0 and
        /// returns false. Because 0 is also a valid index, callers must rely on the return value,
        /// not on index.
        /// </summary>
        public bool ConvertZbChannelToIndex(int channel, ref int index)
        {
            bool status = true;

            // Worked example: channel 18 gives 18 - 11 = 7, which is within 0..15, so index is 7
            // and the method returns true. Channel 27 gives 16, which exceeds 15 and fails. In an
            // unchecked context, an extreme negative channel can wrap to a large positive index,
            // which the upper bound also rejects.
            index = channel - ZB_LOW_CHANNEL_NUM;
            if ((index < 0) || (index > (ZB_HIGH_CHANNEL_NUM - ZB_LOW_CHANNEL_NUM)))
            {
                msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, "Resulting Zigbee Index Number Is Out Of Valid Range Of " + 0 + " to " + (ZB_HIGH_CHANNEL_NUM - ZB_LOW_CHANNEL_NUM) + Environment.NewLine, moduleName);

                // Resetting to 0 keeps the ref value inside the valid range even on failure, so a
                // caller that ignores the bool still indexes safely within bounds, though at the
                // wrong slot.
                index = 0;
                status = false;
            }

            return (status);
        }

        /// <summary>
        /// Same scheme as the Zigbee version for BLE channels: index = channel - 37, valid when
        /// 0..2. A failed conversion reports an error, sets index to 0 and returns false.
        /// </summary>
        public bool ConvertBleChannelToIndex(int channel, ref int index)
        {
            bool status = true;

            // Worked example: channel 39 gives 39 - 37 = 2, the top valid index. Channel 40 gives
            // 3, which is above BLE_HIGH_CHANNEL_NUM - BLE_LOW_CHANNEL_NUM = 2, so the method
            // reports an error and returns false.
            index = channel - BLE_LOW_CHANNEL_NUM;
            if ((index < 0) || (index > (BLE_HIGH_CHANNEL_NUM - BLE_LOW_CHANNEL_NUM)))
            {
                msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, "Resulting BLE Index Number Is Out Of Valid Range Of " + 0 + " to " + (BLE_HIGH_CHANNEL_NUM - BLE_LOW_CHANNEL_NUM) + Environment.NewLine, moduleName);

                index = 0;
                status = false;
            }

            return (status);
        }

        /// <summary>
        /// Reverse of ConvertZbChannelToIndex: it adds the low channel to the index and checks the
        /// result against 11..26. Because the check runs on the channel rather than the index,
        /// index 0..15 is accepted and anything else fails.
        /// </summary>
        public bool ConvertZbIndexToChannel (int index, ref int channel)
        {
            bool status = true;

            // Worked example: index 7 gives 7 + 11 = 18, which is valid. Index 16 gives 27, which
            // exceeds 26, so the ref channel becomes ZB_DEFAULT_CHANNEL_NUM (18) and the method
            // returns false.
            channel = index + ZB_LOW_CHANNEL_NUM;
            if ((channel < ZB_LOW_CHANNEL_NUM) || (channel > ZB_HIGH_CHANNEL_NUM))
            {
                msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, "Resulting Channel Number Is Out Of Valid Range Of " + ZB_LOW_CHANNEL_NUM + " to " + ZB_HIGH_CHANNEL_NUM + Environment.NewLine, moduleName);

                // The fallback is the default channel rather than the low channel, so on failure
                // the caller receives 18, a channel that is valid to use.
                channel = ZB_DEFAULT_CHANNEL_NUM;
                status = false;
            }

            return (status);
        }

        /// <summary>
        /// Adds 37 to the index and checks the result against 37..39, so indexes 0..2 succeed. For
        /// example, index 1 gives 38 and index 3 gives 40, which fails.
        /// </summary>
        public bool ConvertBleIndexToChannel(int index, ref int channel)
        {
            bool status = true;

            channel = index + BLE_LOW_CHANNEL_NUM;
            if ((channel < BLE_LOW_CHANNEL_NUM) || (channel > BLE_HIGH_CHANNEL_NUM))
            {
                msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, "Resulting Channel Number Is Out Of Valid Range Of " + BLE_LOW_CHANNEL_NUM + " to " + BLE_HIGH_CHANNEL_NUM + Environment.NewLine, moduleName);

                // The BLE failure path falls back to the low channel constant, unlike the Zigbee
                // path, which uses its default constant.
                channel = BLE_LOW_CHANNEL_NUM;
                status = false;
            }

            return (status);
        }

        /// <summary>
        /// Full display text for an input run state. Values outside the enum, such as a cast
        /// integer, reach the default branch and produce "Unknown".
        /// </summary>
        public String GetInRunStateStr(InRunState state)
        {
            String str = String.Empty;

            switch (state)
            {
                case InRunState.STOPPED:
                    str = "Stopped";
                    break;
                case InRunState.RUNNING:
                    str = "Running";
                    break;
                case InRunState.PLEASE_WAIT:
                    str = "Please Wait...";
                    break;
                default:
                    str = "Unknown";
                    break;
            }

            return (str);
        }

        /// <summary>
        /// Compact labels of at most four characters, for places where the full text from
        /// GetInRunStateStr does not fit.
        /// </summary>
        public String GetInRunStateShortStr(InRunState state)
        {
            String str = String.Empty;

            switch (state)
            {
                case InRunState.STOPPED:
                    str = StopStr;
                    break;
                case InRunState.RUNNING:
                    str = "Run";
                    break;
                case InRunState.PLEASE_WAIT:
                    str = "Wait";
                    break;
                default:
                    str = "Unkn";
                    break;
            }

            return (str);
        }

        /// <summary>
        /// Colors are returned through ref parameters: red for stopped, green for running and
        /// yellow for waiting. An unrecognized state assigns neither parameter, so callers should
        /// fill both with usable colors before calling.
        /// </summary>
        public void GetInRunStateColor(InRunState state, ref Color foreColor, ref Color backColor)
        {
            switch (state)
            {
                case InRunState.STOPPED:
                    foreColor = Color.White;
                    backColor = Color.Red;
                    break;
                case InRunState.RUNNING:
                    foreColor = Color.White;
                    backColor = Color.Green;
                    break;
                case InRunState.PLEASE_WAIT:
                    foreColor = Color.Black;
                    backColor = Color.Yellow;
                    break;
                // Leaving both refs untouched here means an unknown state keeps whatever colors
                // the caller passed in.
                default:
                    break;
            }
        }

        /// <summary>
        /// Full display text for an output run state. PLEASE_WAIT shares the "Please Wait..." text
        /// with the input state mapping, and unknown values give "Unknown".
        /// </summary>
        public String GetOutRunStateStr(OutRunState state)
        {
            String str = String.Empty;

            switch (state)
            {
                case OutRunState.CLOSED:
                    str = "Closed";
                    break;
                case OutRunState.CONNECTING:
                    str = "Connecting";
                    break;
                case OutRunState.OPEN:
                    str = "Open";
                    break;
                case OutRunState.PLEASE_WAIT :
                    str = "Please Wait...";
                    break;
                default:
                    str = "Unknown";
                    break;
            }

            return (str);
        }

        /// <summary>
        /// Four-character labels for the output states. Unknown values give "Unkn", which matches
        /// the short input mapping.
        /// </summary>
        public String GetOutRunStateShortStr(OutRunState state)
        {
            String str = String.Empty;

            switch (state)
            {
                case OutRunState.CLOSED :
                    str = "Clsd";
                    break;
                case OutRunState.CONNECTING :
                    str = "Cont";
                    break;
                case OutRunState.OPEN :
                    str = "Open";
                    break;
                case OutRunState.PLEASE_WAIT :
                    str = "Wait";
                    break;
                default:
                    str = "Unkn";
                    break;
            }

            return (str);
        }

        /// <summary>
        /// Same color scheme as GetInRunStateColor, with an added dark-blue background for
        /// CONNECTING. Unknown states again leave both ref colors as the caller set them.
        /// </summary>
        public void GetOutRunStateColor(OutRunState state, ref Color foreColor, ref Color backColor)
        {
            switch (state)
            {
                case OutRunState.CLOSED:
                    foreColor = Color.White;
                    backColor = Color.Red;
                    break;
                case OutRunState.CONNECTING:
                    foreColor = Color.White;
                    backColor = Color.DarkBlue;
                    break;
                case OutRunState.OPEN:
                    foreColor = Color.White;
                    backColor = Color.Green;
                    break;
                case OutRunState.PLEASE_WAIT:
                    foreColor = Color.Black;
                    backColor = Color.Yellow;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Stores the mode in the shared static field while holding dataAccess. It returns false
        /// only if the guarded block throws, and in that case the error is also shown through
        /// msgBox.
        /// </summary>
        public bool SetSockSrvMode(SockSrvMode mode)
        {
            bool status = true;

            // Blocks until no other thread holds dataAccess. A thread that already owns the Mutex
            // can enter again, because a .NET Mutex counts repeated acquisitions by its owner.
            dataAccess.WaitOne();

            try
            {
                sockSrvMode = mode;
            }
            catch (Exception exc)
            {
                string exceptionErrorStr = "Error Setting The Socket Service Mode" + Environment.NewLine + exc.Message + Environment.NewLine;
                msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, exceptionErrorStr, moduleName);

                status = false;
            }

            // Runs after both the try path and the catch path, so the lock is released whether or
            // not the assignment threw. This must stay on the thread that called WaitOne.
            dataAccess.ReleaseMutex();

            return (status);
        }

        /// <summary>
        /// Takes a consistent snapshot of the shared mode under dataAccess. The value may change as
        /// soon as the lock is released, so it reflects the moment of the call.
        /// </summary>
        public SockSrvMode GetSockSrvMode()
        {
            // This initial value is always overwritten inside the lock. It only exists so the
            // variable is assigned before use.
            SockSrvMode mode = SockSrvMode.STAND_ALONE;

            dataAccess.WaitOne();

            mode = sockSrvMode;

            dataAccess.ReleaseMutex();

            return (mode);
        }

        /// <summary>
        /// Works only on its argument and takes no lock. To label the current mode, pass it the
        /// result of GetSockSrvMode.
        /// </summary>
        public String GetSockSrvModeStr(SockSrvMode mode)
        {
            String str = String.Empty;

            switch (mode)
            {
                case SockSrvMode.STAND_ALONE :
                    str = "Stand Alone";
                    break;
                case SockSrvMode.REMOTE :
                    str = "Remote";
                    break;
                case SockSrvMode.CLIENT:
                    str = "Client";
                    break;
                case SockSrvMode.SERVER :
                    str = "Server";
                    break;
                default :
                    str = "Unknown";
                    break;
            }

            return (str);
        }

        /// <summary>
        /// Computes the mode a toggle should switch to, without storing it. The lock covers only
        /// the read of sockSrvMode, so applying the result with SetSockSrvMode is a separate locked
        /// step, and another thread may change the mode in between.
        /// </summary>
        public SockSrvMode GetNextSockSrvMode()
        {
            SockSrvMode nextMode = SockSrvMode.STAND_ALONE;

            dataAccess.WaitOne();

            // STAND_ALONE and REMOTE flip to each other. CLIENT, SERVER and any other value all
            // lead to STAND_ALONE, so repeated toggling never produces CLIENT or SERVER.
            switch(sockSrvMode)
            {
                case SockSrvMode.STAND_ALONE :
                    nextMode = SockSrvMode.REMOTE;
                    break;
                case SockSrvMode.REMOTE :
                    nextMode = SockSrvMode.STAND_ALONE;
                    break;
                case SockSrvMode.CLIENT :
                    nextMode = SockSrvMode.STAND_ALONE;
                    break;
                case SockSrvMode.SERVER :
                    nextMode = SockSrvMode.STAND_ALONE;
                    break;
                default :
                    nextMode = SockSrvMode.STAND_ALONE;
                    break;
            }

            dataAccess.ReleaseMutex();

            return (nextMode);
        }

        /// <summary>
        /// Returns the port type label in parentheses, for example "(ZigBee)".
        /// </summary>
        public String GetPortTypeStr(PortType type)
        {
            String str = String.Empty;

            switch (type)
            {
                case PortType.Zigbee:
                    str = "(ZigBee)";
                    break;
                case PortType.Other:
                    str = "(Other)";
                    break;
                // The fallback text has no parentheses, unlike the two known labels.
                default:
                    str = "Unknown";
                    break;
            }

            return (str);
        }

        /// <summary>
        /// Looks up the name for a raw integer link-layer number by matching it against each
        /// LinkLayerNum member cast to int. Numbers with no member get either the grouped
        /// user-range label or "Unknown".
        /// </summary>
        public String GetLinkLayerNameStr(int linkLayerNum)
        {
            String str = String.Empty;

            switch (linkLayerNum)
            {
                // The case labels must be constant, so each enum member is cast to int here. Two
                // members with the same value would not compile as duplicate case labels.
                case (int) LinkLayerNum.LINKTYPE_NULL:
                    str = "LINKTYPE_NULL";
                    break;
                case (int) LinkLayerNum.LINKTYPE_ETHERNET:
                    str = "LINKTYPE_ETHERNET";
                    break;
                case (int) LinkLayerNum.LINKTYPE_TOKEN_RING:
                    str = "LINKTYPE_TOKEN_RING";
                    break;
                case (int) LinkLayerNum.LINKTYPE_ARCNET_BSD:
                    str = "LINKTYPE_ARCNET_BSD";
                    break;
                case (int) LinkLayerNum.LINKTYPE_SLIP:
                    str = "LINKTYPE_SLIP";
                    break;
                case (int) LinkLayerNum.LINKTYPE_PPP:
                    str = "LINKTYPE_PPP";
                    break;
                case (int) LinkLayerNum.LINKTYPE_FDDI:
                    str = "LINKTYPE_FDDI";
                    break;
                case (int) LinkLayerNum.LINKTYPE_PPP_HDLC:
                    str = "LINKTYPE_PPP_HDLC";
                    break;
                case (int) LinkLayerNum.LINKTYPE_PPP_ETHER:
                    str = "LINKTYPE_PPP_ETHER";
                    break;
                case (int) LinkLayerNum.LINKTYPE_ATM_RFC1483:
                    str = "LINKTYPE_ATM_RFC1483";
                    break;
                case (int) LinkLayerNum.LINKTYPE_RAW:
                    str = "LINKTYPE_RAW";
                    break;
                case (int) LinkLayerNum.LINKTYPE_C_HDLC:
                    str = "LINKTYPE_C_HDLC";
                    break;
                case (int) LinkLayerNum.LINKTYPE_IEEE802_11:
                    str = "LINKTYPE_IEEE802_11";
                    break;
                case (int) LinkLayerNum.LINKTYPE_FRELAY:
                    str = "LINKTYPE_FRELAY";
                    break;
                case (int) LinkLayerNum.LINKTYPE_LOOP:
                    str = "LINKTYPE_LOOP";
                    break;
                case (int) LinkLayerNum.LINKTYPE_LINUX_SLL:
                    str = "LINKTYPE_LINUX_SLL";
                    break;
                case (int) LinkLayerNum.LINKTYPE_LTALK:
                    str = "LINKTYPE_LTALK";
                    break;
                case (int) LinkLayerNum.LINKTYPE_PFLOG:
                    str = "LINKTYPE_PFLOG";
                    break;
                case (int) LinkLayerNum.LINKTYPE_PRISM_HEADER:
                    str = "LINKTYPE_PRISM_HEADER";
                    break;
                case (int) LinkLayerNum.LINKTYPE_IP_OVER_FC:
                    str = "LINKTYPE_IP_OVER_FC";
                    break;
                case (int) LinkLayerNum.LINKTYPE_SUNATM:
                    str = "LINKTYPE_SUNATM";
                    break;
                case (int) LinkLayerNum.LINKTYPE_IEEE802_11_RADIO:
                    str = "LINKTYPE_IEEE802_11_RADIO";
                    break;
                case (int) LinkLayerNum.LINKTYPE_ARCNET_LINUX:
                    str = "LINKTYPE_ARCNET_LINUX";
                    break;
                case (int)LinkLayerNum.LINKTYPE_APPLE_IP_OVER_IEEE1394:
                    str = "LINKTYPE_APPLE_IP_OVER_IEEE1394";
                    break;
                case (int)LinkLayerNum.LINKTYPE_MTP2_WITH_PHDR:
                    str = "LINKTYPE_MTP2_WITH_PHDR"; ;
                    break;
                case (int)LinkLayerNum.LINKTYPE_MTP2:
                    str = "LINKTYPE_MTP2";
                    break;
                case (int)LinkLayerNum.LINKTYPE_MTP3:
                    str = "LINKTYPE_MTP3";
                    break;
                case (int)LinkLayerNum.LINKTYPE_SCCP:
                    str = "LINKTYPE_SCCP";
                    break;
                case (int)LinkLayerNum.LINKTYPE_DOCSIS:
                    str = "LINKTYPE_DOCSIS";
                    break;
                case (int)LinkLayerNum.LINKTYPE_LINUX_IRDA:
                    str = "LINKTYPE_LINUX_IRDA";
                    break;
                case (int)LinkLayerNum.LINKTYPE_IEEE802_11_RADIO_AVS:
                    str = "LINKTYPE_IEEE802_11_RADIO_AVS";
                    break;
                case (int)LinkLayerNum.LINKTYPE_PPP_PPPD:
                    str = "LINKTYPE_PPP_PPPD";
                    break;
                case (int)LinkLayerNum.LINKTYPE_GPRS_LLC:
                    str = "LINKTYPE_GPRS_LLC";
                    break;
                case (int)LinkLayerNum.LINKTYPE_LINUX_LAPD:
                    str = "LINKTYPE_LINUX_LAPD";
                    break;
                case (int)LinkLayerNum.LINKTYPE_BLUETOOTH_HCI_H4:
                    str = "LINKTYPE_BLUETOOTH_HCI_H4";
                    break;
                case (int)LinkLayerNum.LINKTYPE_USB_LINUX:
                    str = "LINKTYPE_USB_LINUX";
                    break;
                case (int)LinkLayerNum.LINKTYPE_PPI:
                    str = "LINKTYPE_PPI";
                    break;
                case (int)LinkLayerNum.LINKTYPE_IEEE802_15_4:
                    str = "LINKTYPE_IEEE802_15_4";
                    break;
                case (int)LinkLayerNum.LINKTYPE_SITA:
                    str = "LINKTYPE_SITA";
                    break;
                case (int)LinkLayerNum.LINKTYPE_ERF:
                    str = "LINKTYPE_ERF";
                    break;
                case (int)LinkLayerNum.LINKTYPE_BLUETOOTH_HCI_H4_WITH_PHDR:
                    str = "LINKTYPE_BLUETOOTH_HCI_H4_WITH_PHDR";
                    break;
                case (int)LinkLayerNum.LINKTYPE_AX25_KISS:
                    str = "LINKTYPE_AX25_KISS";
                    break;
                case (int)LinkLayerNum.LINKTYPE_LAPD:
                    str = "LINKTYPE_LAPD";
                    break;
                case (int)LinkLayerNum.LINKTYPE_PPP_WITH_DIR:
                    str = "LINKTYPE_PPP_WITH_DIR";
                    break;
                case (int)LinkLayerNum.LINKTYPE_C_HDLC_WITH_DIR:
                    str = "LINKTYPE_C_HDLC_WITH_DIR";
                    break;
                case (int)LinkLayerNum.LINKTYPE_FRELAY_WITH_DIR:
                    str = "LINKTYPE_FRELAY_WITH_DIR";
                    break;
                case (int)LinkLayerNum.LINKTYPE_IPMB_LINUX:
                    str = "LINKTYPE_IPMB_LINUX";
                    break;
                case (int)LinkLayerNum.LINKTYPE_IEEE802_15_4_NONASK_PHY:
                    str = "LINKTYPE_IEEE802_15_4_NONASK_PHY";
                    break;
                case (int)LinkLayerNum.LINKTYPE_USB_LINUX_MMAPPED:
                    str = "LINKTYPE_USB_LINUX_MMAPPED";
                    break;
                case (int)LinkLayerNum.LINKTYPE_FC_2:
                    str = "LINKTYPE_FC_2";
                    break;
                case (int)LinkLayerNum.LINKTYPE_FC_2_WITH_FRAME_DELIMS:
                    str = "LINKTYPE_FC_2_WITH_FRAME_DELIMS";
                    break;
                case (int)LinkLayerNum.LINKTYPE_IPNET:
                    str = "LINKTYPE_IPNET";
                    break;
                case (int)LinkLayerNum.LINKTYPE_CAN_SOCKETCAN:
                    str = "LINKTYPE_CAN_SOCKETCAN";
                    break;
                case (int)LinkLayerNum.LINKTYPE_IPV4:
                    str = "LINKTYPE_IPV4";
                    break;
                case (int)LinkLayerNum.LINKTYPE_IPV6:
                    str = "LINKTYPE_IPV6";
                    break;
                case (int)LinkLayerNum.LINKTYPE_IEEE802_15_4_NOFCS:
                    str = "LINKTYPE_IEEE802_15_4_NOFCS";
                    break;
                case (int)LinkLayerNum.LINKTYPE_DBUS:
                    str = "LINKTYPE_DBUS";
                    break;
                case (int)LinkLayerNum.LINKTYPE_DVB_CI:
                    str = "LINKTYPE_DVB_CI";
                    break;
                case (int)LinkLayerNum.LINKTYPE_MUX27010:
                    str = "LINKTYPE_MUX27010";
                    break;
                case (int)LinkLayerNum.LINKTYPE_STANAG_5066_D_PDU:
                    str = "LINKTYPE_STANAG_5066_D_PDU";
                    break;
                case (int)LinkLayerNum.LINKTYPE_NFLOG:
                    str = "LINKTYPE_NFLOG"; ;
                    break;
                case (int)LinkLayerNum.LINKTYPE_NETANALYZER:
                    str = "LINKTYPE_NETANALYZER";
                    break;
                case (int)LinkLayerNum.LINKTYPE_NETANALYZER_TRANSPARENT:
                    str = "LINKTYPE_NETANALYZER_TRANSPARENT";
                    break;
                case (int)LinkLayerNum.LINKTYPE_IPOIB:
                    str = "LINKTYPE_IPOIB";
                    break;
                // The sixteen numbers 147 through 162 have no enum member and all return one
                // shared range label, so the exact number within the range is not recoverable from
                // the text.
                case 147:
                case 148:
                case 149:
                case 150:
                case 151:
                case 152:
                case 153:
                case 154:
                case 155:
                case 156:
                case 157:
                case 158:
                case 159:
                case 160:
                case 161:
                case 162:
                    str = "LINKTYPE_USER0-LINKTYPE-USER15";
                    break;
                // Any other unmatched number, including negative ones, gives "Unknown".
                default:
                    str = "Unknown";
                    break;
            }

            return (str);
        }

        /// <summary>
        /// Reverse lookup from a name to its number. The names are the enum member names written as
        /// literals, so renaming a member does not update these strings.
        /// </summary>
        public int GetLinkLayerNameNum(String linkLayerName)
        {
            int num = 0;

            // C# string switches compare exactly and are case-sensitive, so "linktype_ethernet"
            // does not match. A null argument matches no case and goes to the default branch.
            switch (linkLayerName)
            {
                case "LINKTYPE_NULL":
                    num = (int)LinkLayerNum.LINKTYPE_NULL;
                    break;
                case "LINKTYPE_ETHERNET":
                    num = (int)LinkLayerNum.LINKTYPE_ETHERNET;
                    break;
                case "LINKTYPE_TOKEN_RING":
                    num = (int)LinkLayerNum.LINKTYPE_TOKEN_RING;
                    break;
                case "LINKTYPE_ARCNET_BSD":
                    num = (int)LinkLayerNum.LINKTYPE_ARCNET_BSD;
                    break;
                case "LINKTYPE_SLIP":
                    num = (int)LinkLayerNum.LINKTYPE_SLIP;
                    break;
                case "LINKTYPE_PPP":
                    num = (int)LinkLayerNum.LINKTYPE_PPP;
                    break;
                case "LINKTYPE_FDDI":
                    num = (int)LinkLayerNum.LINKTYPE_FDDI;
                    break;
                case "LINKTYPE_PPP_HDLC":
                    num = (int)LinkLayerNum.LINKTYPE_PPP_HDLC;
                    break;
                case "LINKTYPE_PPP_ETHER":
                    num = (int)LinkLayerNum.LINKTYPE_PPP_ETHER;
                    break;
                case "LINKTYPE_ATM_RFC1483":
                    num = (int)LinkLayerNum.LINKTYPE_ATM_RFC1483;
                    break;
                case "LINKTYPE_RAW":
                    num = (int)LinkLayerNum.LINKTYPE_RAW;
                    break;
                case "LINKTYPE_C_HDLC":
                    num = (int)LinkLayerNum.LINKTYPE_C_HDLC;
                    break;
                case "LINKTYPE_IEEE802_11":
                    num = (int)LinkLayerNum.LINKTYPE_IEEE802_11;
                    break;
                case "LINKTYPE_FRELAY":
                    num = (int)LinkLayerNum.LINKTYPE_FRELAY;
                    break;
                case "LINKTYPE_LOOP":
                    num = (int)LinkLayerNum.LINKTYPE_LOOP;
                    break;
                case "LINKTYPE_LINUX_SLL":
                    num = (int)LinkLayerNum.LINKTYPE_LINUX_SLL;
                    break;
                case "LINKTYPE_LTALK":
                    num = (int)LinkLayerNum.LINKTYPE_LTALK;
                    break;
                case "LINKTYPE_PFLOG":
                    num = (int)LinkLayerNum.LINKTYPE_PFLOG;
                    break;
                case "LINKTYPE_PRISM_HEADER":
                    num = (int)LinkLayerNum.LINKTYPE_PRISM_HEADER;
                    break;
                case "LINKTYPE_IP_OVER_FC":
                    num = (int)LinkLayerNum.LINKTYPE_IP_OVER_FC;
                    break;
                case "LINKTYPE_SUNATM":
                    num = (int)LinkLayerNum.LINKTYPE_SUNATM;
                    break;
                case "LINKTYPE_IEEE802_11_RADIO":
                    num = (int)LinkLayerNum.LINKTYPE_IEEE802_11_RADIO;
                    break;
                case "LINKTYPE_ARCNET_LINUX":
                    num = (int)LinkLayerNum.LINKTYPE_ARCNET_LINUX;
                    break;
                case "LINKTYPE_APPLE_IP_OVER_IEEE1394":
                    num = (int)LinkLayerNum.LINKTYPE_APPLE_IP_OVER_IEEE1394;
                    break;
                case "LINKTYPE_MTP2_WITH_PHDR":
                    num = (int)LinkLayerNum.LINKTYPE_MTP2_WITH_PHDR;
                    break;
                case "LINKTYPE_MTP2":
                    num = (int)LinkLayerNum.LINKTYPE_MTP2;
                    break;
                case "LINKTYPE_MTP3":
                    num = (int)LinkLayerNum.LINKTYPE_MTP3;
                    break;
                case "LINKTYPE_SCCP":
                    num = (int)LinkLayerNum.LINKTYPE_SCCP;
                    break;
                case "LINKTYPE_DOCSIS":
                    num = (int)LinkLayerNum.LINKTYPE_DOCSIS;
                    break;
                case "LINKTYPE_LINUX_IRDA":
                    num = (int)LinkLayerNum.LINKTYPE_LINUX_IRDA;
                    break;
                case "LINKTYPE_IEEE802_11_RADIO_AVS":
                    num = (int)LinkLayerNum.LINKTYPE_IEEE802_11_RADIO_AVS;
                    break;
                case "LINKTYPE_PPP_PPPD":
                    num = (int)LinkLayerNum.LINKTYPE_PPP_PPPD;
                    break;
                case "LINKTYPE_GPRS_LLC":
                    num = (int)LinkLayerNum.LINKTYPE_GPRS_LLC;
                    break;
                case "LINKTYPE_LINUX_LAPD":
                    num = (int)LinkLayerNum.LINKTYPE_LINUX_LAPD;
                    break;
                case "LINKTYPE_BLUETOOTH_HCI_H4":
                    num = (int)LinkLayerNum.LINKTYPE_BLUETOOTH_HCI_H4;
                    break;
                case "LINKTYPE_USB_LINUX":
                    num = (int)LinkLayerNum.LINKTYPE_USB_LINUX;
                    break;
                case "LINKTYPE_PPI":
                    num = (int)LinkLayerNum.LINKTYPE_PPI;
                    break;
                case "LINKTYPE_IEEE802_15_4":
                    num = (int)LinkLayerNum.LINKTYPE_IEEE802_15_4;
                    break;
                case "LINKTYPE_SITA":
                    num = (int)LinkLayerNum.LINKTYPE_SITA;
                    break;
                case "LINKTYPE_ERF":
                    num = (int)LinkLayerNum.LINKTYPE_ERF;
                    break;
                case "LINKTYPE_BLUETOOTH_HCI_H4_WITH_PHDR":
                    num = (int)LinkLayerNum.LINKTYPE_BLUETOOTH_HCI_H4_WITH_PHDR;
                    break;
                case "LINKTYPE_AX25_KISS":
                    num = (int)LinkLayerNum.LINKTYPE_AX25_KISS;
                    break;
                case "LINKTYPE_LAPD":
                    num = (int)LinkLayerNum.LINKTYPE_LAPD;
                    break;
                case "LINKTYPE_PPP_WITH_DIR":
                    num = (int)LinkLayerNum.LINKTYPE_PPP_WITH_DIR;
                    break;
                case "LINKTYPE_C_HDLC_WITH_DIR":
                    num = (int)LinkLayerNum.LINKTYPE_C_HDLC_WITH_DIR;
                    break;
                case "LINKTYPE_FRELAY_WITH_DIR":
                    num = (int)LinkLayerNum.LINKTYPE_FRELAY_WITH_DIR;
                    break;
                case "LINKTYPE_IPMB_LINUX":
                    num = (int)LinkLayerNum.LINKTYPE_IPMB_LINUX;
                    break;
                case "LINKTYPE_IEEE802_15_4_NONASK_PHY":
                    num = (int)LinkLayerNum.LINKTYPE_IEEE802_15_4_NONASK_PHY;
                    break;
                case "LINKTYPE_USB_LINUX_MMAPPED":
                    num = (int)LinkLayerNum.LINKTYPE_USB_LINUX_MMAPPED;
                    break;
                case "LINKTYPE_FC_2":
                    num = (int)LinkLayerNum.LINKTYPE_FC_2;
                    break;
                case "LINKTYPE_FC_2_WITH_FRAME_DELIMS":
                    num = (int)LinkLayerNum.LINKTYPE_FC_2_WITH_FRAME_DELIMS;
                    break;
                case "LINKTYPE_IPNET":
                    num = (int)LinkLayerNum.LINKTYPE_IPNET;
                    break;
                case "LINKTYPE_CAN_SOCKETCAN":
                    num = (int)LinkLayerNum.LINKTYPE_CAN_SOCKETCAN;
                    break;
                case "LINKTYPE_IPV4":
                    num = (int)LinkLayerNum.LINKTYPE_IPV4;
                    break;
                case "LINKTYPE_IPV6":
                    num = (int)LinkLayerNum.LINKTYPE_IPV6;
                    break;
                case "LINKTYPE_IEEE802_15_4_NOFCS":
                    num = (int)LinkLayerNum.LINKTYPE_IEEE802_15_4_NOFCS;
                    break;
                case "LINKTYPE_DBUS":
                    num = (int)LinkLayerNum.LINKTYPE_DBUS;
                    break;
                case "LINKTYPE_DVB_CI":
                    num = (int)LinkLayerNum.LINKTYPE_DVB_CI;
                    break;
                case "LINKTYPE_MUX27010":
                    num = (int)LinkLayerNum.LINKTYPE_MUX27010;
                    break;
                case "LINKTYPE_STANAG_5066_D_PDU":
                    num = (int)LinkLayerNum.LINKTYPE_STANAG_5066_D_PDU;
                    break;
                case "LINKTYPE_NFLOG":
                    num = (int)LinkLayerNum.LINKTYPE_NFLOG;
                    break;
                case "LINKTYPE_NETANALYZER":
                    num = (int)LinkLayerNum.LINKTYPE_NETANALYZER;
                    break;
                case "LINKTYPE_NETANALYZER_TRANSPARENT":
                    num = (int)LinkLayerNum.LINKTYPE_NETANALYZER_TRANSPARENT;
                    break;
                case "LINKTYPE_IPOIB":
                    num = (int)LinkLayerNum.LINKTYPE_IPOIB;
                    break;
                // Unmatched names, including "Unknown", the user-range label from
                // GetLinkLayerNameStr and null, all give 0. That is the same value LINKTYPE_NULL
                // returns, so the result alone cannot tell a failed lookup from a real
                // LINKTYPE_NULL.
                default:
                    num = (int)LinkLayerNum.LINKTYPE_NULL;
                    break;
            }

            return (num);
        }

        /// <summary>
        /// Builds a display string for each of the three BLE channels. For example, channel 38
        /// yields "Channel 38 - (0x26)", and any channel outside 37..39 yields "Unknown Channel".
        /// </summary>
        public String GetBleChannelStr(int channel)
        {
            String str = String.Empty;

            switch (channel)
            {
                case BLE_LOW_CHANNEL_NUM:
                    // The hex suffixes are literals. Changing BLE_LOW_CHANNEL_NUM or
                    // BLE_HIGH_CHANNEL_NUM would leave them unchanged.
                    str = "Channel " + BLE_LOW_CHANNEL_NUM + " - (0x25)";
                    break;
                // The middle case is written as LOW + 1. If BLE_HIGH_CHANNEL_NUM were ever set to
                // BLE_LOW_CHANNEL_NUM + 1, this label would duplicate the next one and the switch
                // would no longer compile.
                case BLE_LOW_CHANNEL_NUM + 1:
                    str = "Channel " + (BLE_LOW_CHANNEL_NUM + 1) + " - (0x26)";
                    break;
                case BLE_HIGH_CHANNEL_NUM:
                    str = "Channel " + BLE_HIGH_CHANNEL_NUM + " - (0x27)";
                    break;
                default:
                    str = "Unknown Channel";
                    break;
            }

            return (str);
        }

        /// <summary>
        /// Maps true to "On" and false to "Off".
        /// </summary>
        public String GetOnOffStr(bool value)
        {
            String str = String.Empty;

            if (value == true)
                str = "On";
            else
                str = "Off";

            return (str);
        }
    }
}
