using System;
using System.Linq;

using LansaFen;

namespace MidaDor
    {
    /// <summary>
    /// Per-device state: identity, chip, channel, register image, BLE address and run state.
    /// </summary>
    public class Device
        {
        // the WsPc has a radio 'Menu'
        public const string Radio_DisplayOnly = "DisplayOnly";
        public const string Radio_Registers8_8 = "Registers8_8";
        public const string Radio_Registers16_8 = "Registers16_8";    // the array is determined by the differen .reg's read
        public const string Radio_IE802_15_4__2_4GHz = "IE802_15_4__2_4GHz";
        public const string Radio_BLE = "BLE";

        public bool usableDevice;           // a confirmed CTR2 device has responded to a clock message
        public bool userSelected;           // a working device has been selected for use or automatically set for use
        public int deviceNum;               // for interface to the caller
        public uint deviceId;               // confirmed device (or null)
        public string deviceName;           // confirmed device (or available description)
        public string deviceFwIdRev;        // from firmware
        public string deviceChip;           // from device
        public uint deviceChipId;           // from device
        /// <summary>
        /// Signed byte, so the value must stay within -128 to 127.
        /// </summary>
        public sbyte channelNum;            // 433 config - chipconfig?
        /// <summary>
        /// Unchecked by default, so the count wraps to 0 after 4,294,967,295.
        /// </summary>
        public uint packets;                // count of packets received
        public uint trimLeadBytesTotal;
        public uint trimTrailBytesTotal;
        public SharedAppObjs.InRunState inRunState;

        // Registers
        // for scripted read/writes, the WsPc code could maintain variables of registers
        //   read without forcing the UI to display them.
        //   the literals are provided for now to case IO for registers or BLE.
        // The UI builds The control names off a Register header specifier
        // The 443 application could do it too.
        public CebalData.Registers registers;

        // BLE - only needed for the UI text boxes, complete BLE application compels moving toward
        //       more advanced configData.
        // for command/response, BLE needs an initAddr array (and strings)
        //   to enable commands that use a radio address (like BLE test commands).
        // The struct was necessary for command/response where separate interop
        //   commands apply to all 443 appplications (no Registers).
        public CebalData.Ble ble;

        // config data specific to this device, set when the device is identified
        // Currently implemented as from cebal cc26x0r1, e.g. 443.
        public ConfigData.ChipData chipData;

        public Device()
            {
            }


        // Unix-like init for only the format/size-changing variables
        public bool Init(ref Device device)
            {
            bool retState = true;

            device.usableDevice = false;
            device.userSelected = false;
            device.deviceNum = 0;
            device.deviceId = 0;
            device.deviceName = String.Empty;
            device.deviceFwIdRev = String.Empty;
            device.deviceChip = String.Empty;
            device.deviceChipId = 0;
            device.channelNum = 0;
            device.packets = 0;
            device.trimLeadBytesTotal = 0;
            device.trimTrailBytesTotal = 0;
            // A device is always reset into STOPPED.
            device.inRunState = SharedAppObjs.InRunState.STOPPED;

            // Fresh objects are created so no register, BLE or chip data is shared with the
            // device's previous contents.
            device.registers = new CebalData.Registers();
            device.registers.fileName = String.Empty;
            device.registers.length = 0;
            // An empty array rather than null, matching length 0, so loops over regs see no
            // entries.
            device.registers.regs = new uint[0];

            device.ble = new CebalData.Ble();
            device.ble.useInitAddr = false;
            // Six bytes, the size of a BLE device address. It is all zero until set and ignored
            // while useInitAddr is false.
            device.ble.initAddr = new byte[CebalShared.INITIATOR_ADDRESS_SIZE];

            device.chipData = new ConfigData.ChipData();
            device.chipData.name = String.Empty;
            device.chipData.id = 0;
            // A reset device defaults to the RfStudio radio type until identification fills in
            // chipData.
            device.chipData.radioType = LansaFen.CebalShared.RadioType.Registers16_8;
            device.chipData.time = 0;
            device.chipData.revBits = false;
            device.chipData.trailBytesNoRev = 0;
            device.chipData.trimLeadBytes = 0;
            device.chipData.trimTrailBytes = 0;
            device.chipData.desc = String.Empty;

            return retState;
            }
        }
    }
