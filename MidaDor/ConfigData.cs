/*
 * Holds configuration shared across the application: default constants, static packet-size and
 * pipe-file time settings that start at those defaults, a per-chip record type kept in a
 * string-keyed dictionary, and a static mutex. Two instance methods translate radio settings:
 * GetRadio turns a radio name string into a CebalShared.RadioType, and GetDefaultChannel turns a
 * RadioType into its default channel number from SharedAppObjs. Both report an unmatched input to
 * the user through a MsgBox on SharedObjects.mainWin instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using GaldaRo.Logging;
using GaldaRo;
using Ref = System.Reflection;
using Gdi = System.Drawing;

using LansaFen;

namespace MidaDor
{
    public class ConfigData
    {
        /// <summary>
        /// Passed as the source name in the message boxes this class raises.
        /// </summary>
        private const string moduleName = "ConfigData";
        
        public const int DefaultMaxOtaPacketSize = 4096;
        public const int DefaultMaxZepPacketSize = 127;
        public const PipeFileDeviceTime DefaultPipeFileDeviceTime = PipeFileDeviceTime.Sniffer;
        public const int DefaultId = 0;
        public const CebalShared.RadioType DefaultRadio = CebalShared.RadioType.Registers16_8;
        public const int DefaultTime = 32;
        public const bool DefaultRevBits = false;
        public const byte DefaultTrailBytesNoRev = 0;
        public const byte DefaultLeadingBytes = 0;
        public const byte DefaultTrailingBytes = 0;

        /// <summary>
        /// These are static and mutable, so a change made anywhere is seen by every user of
        /// ConfigData; each begins at its Default constant above.
        /// </summary>
        public static int maxOtaPacketSize = DefaultMaxOtaPacketSize;
        public static int maxZepPacketSize = DefaultMaxZepPacketSize;
        public static PipeFileDeviceTime pipeFileDeviceTime = DefaultPipeFileDeviceTime;

        /// <summary>
        /// One static mutex, shared by all code that refers to ConfigData.configDataAccess.
        /// </summary>
        public static Mutex configDataAccess = new Mutex();

        /// <summary>
        /// Settings for one chip, stored by value in chipDataDict; because this is a struct,
        /// changing a field of a value read from the dictionary leaves the stored entry unchanged
        /// until it is written back.
        /// </summary>
        public struct ChipData
        {
            public string name;
            public System.UInt16 id;
            public CebalShared.RadioType radioType;
            public System.UInt32 time;
            public bool revBits;
            public byte trailBytesNoRev;
            public byte trimLeadBytes;
            public byte trimTrailBytes;
            public string desc;
        }
        /// <summary>
        /// Dictionary throws on Add with a duplicate key and when the indexer reads a missing key.
        /// </summary>
        public static Dictionary<string, ChipData> chipDataDict = new Dictionary<string,ChipData>();

        public enum PipeFileDeviceTime { Program, Sniffer };

        /// <summary>
        /// Matches the exact, case-sensitive names of the five radio types; for example "BLE" sets
        /// radioType to RadioType.BLE and returns true, while "ble" falls to default, shows an
        /// error box and returns false with radioType left as the caller passed it.
        /// </summary>
        public bool GetRadio(string radio, ref CebalShared.RadioType radioType)
        {
            bool success = true;
            
            switch (radio)
            {
                case "DisplayOnly":
                    radioType = CebalShared.RadioType.DisplayOnly;
                    break;
                case "Registers8_8":
                    radioType = CebalShared.RadioType.Registers8_8;
                    break;
                case "Registers16_8":
                    radioType = CebalShared.RadioType.Registers16_8;
                    break;
                case "IE802_15_4__2_4GHz":
                    radioType = CebalShared.RadioType.IE802_15_4__2_4GHz;
                    break;
                case "BLE":
                    radioType = CebalShared.RadioType.BLE;
                    break;
                default:
                    string str = "Cannot Find A Valid Radio Type" + Environment.NewLine
                                    + radio.ToString();
                    MsgBox msgBox = new MsgBox();
                    msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, str, moduleName);
                    success = false;
                    break;
            }

            return success;
        }
        /// <summary>
        /// Returns the SharedAppObjs default channel for the type; both register layouts share
        /// REGISTERS_DEFAULT_CHANNEL_NUM.
        /// </summary>
        public int GetDefaultChannel(CebalShared.RadioType radioType)
        {
            int channelNum = 0;

            switch (radioType)
            {
                case CebalShared.RadioType.DisplayOnly:
                    channelNum = SharedAppObjs.DISPLAY_ONLY_DEFAULT_CHANNEL_NUM;
                    break;
                case CebalShared.RadioType.Registers8_8:
                    channelNum = SharedAppObjs.REGISTERS_DEFAULT_CHANNEL_NUM;
                    break;
                case CebalShared.RadioType.Registers16_8:
                    channelNum = SharedAppObjs.REGISTERS_DEFAULT_CHANNEL_NUM;
                    break;
                case CebalShared.RadioType.IE802_15_4__2_4GHz:
                    channelNum = SharedAppObjs.ZB_DEFAULT_CHANNEL_NUM;
                    break;
                case CebalShared.RadioType.BLE:
                    channelNum = SharedAppObjs.BLE_DEFAULT_CHANNEL_NUM;
                    break;
                // An enum value outside the five cases, such as one cast from an integer, raises a
                // warning rather than an error and yields channel 0.
                default:
                    string str = "Cannot Find A Valid Channel Num" + Environment.NewLine
                                    + "RadioType = " + radioType.ToString();
                    MsgBox msgBox = new MsgBox();
                    msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Warning, str, moduleName);
                    channelNum = 0;
                    break;
            }

            return channelNum;
        }
    }
}
