using System;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using GaldaRo;
using MidaDor.guiMsg;
using LansaFen;

// Define a Namespace
namespace MidaDor {
    /// <summary>
    /// Turns one raw device message into one analyzer packet and sends it by UDP or through
    /// libpcap. Init must run before Send.
    /// </summary>
    public class WiresharkInterface {
        private const string moduleName = "WiresharkInterface";
        private GaldaRo.DataUtils dataUtils = new GaldaRo.DataUtils();
        private GaldaRo.MsgBox msgBox = new GaldaRo.MsgBox();

        /*
        * ZigBee Encapsulation Header
        */
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ZbHeader {
            /// <summary>
            /// The arrays make this a reference-holding struct, not a fixed byte layout, so Send
            /// writes the fields one by one instead of marshalling the struct.
            /// </summary>
            public Byte[] idString;					// "EX"
            public Byte version;						// 2
            public Byte type;							// 1
            public Byte channelId;						// Radio Channel - Defined by device config file
            public UInt16 deviceId;						// User Specified Device ID - Defined by device config file
            public Byte lqiMode;						// LQI Mode
            public Byte lqi;							// Min = 0, Max = 255
            public ZbTime zbTime;
            public UInt32 seqno;						// Sequence Number
            public Byte[] filler;						// Filler
            public Byte length;							// Length of the ZigBee packet. This field is the packet length.
        };

        /*
        * ZigBee Time Format
        */
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ZbTime {
            public UInt32 seconds;				// Seconds
            public UInt32 nanoSeconds;			// Nanoseconds
        };

        private const int zbHeaderLength = 20;
        private const int protocolIdStringLength = 2;
        private const int fillerLength = 10;
        /// <summary>
        /// Bytes written for the header: 2+1+1+1+2+1+1+4+4+4+10+1 = 32, in the order Send loads the
        /// fields.
        /// </summary>
        private const int zbHeaderSize = 32;			// Defined by ZBNWP EX Protocol Specification
        private const uint networkLayerIpv4 = (uint)SharedAppObjs.LinkLayerNum.LINKTYPE_IPV4;

        // Raw Message Layout
        public const int TimeLength = 8;
        /// <summary>
        /// Raw message: 8-byte timestamp at offset 0, a 1-byte data length at offset 8, data from
        /// offset 9.
        /// </summary>
        public const int TimeStartOffset = 0;
        public const int DataLength = 1;
        public const int DataLengthOffset = TimeLength;
        public const int DataStartOffset = TimeLength + DataLength;

        /// <summary>
        /// Send returns true with DataLenZero or Supressed even though nothing went out, so callers
        /// must read this value as well as the bool.
        /// </summary>
        public enum SendResult {
            Success,
            Supressed,
            DataLenZero,
            DataIssue,
            Failed,
            MsgDataError,
        }

        private SharedAppObjs sharedAppObjs = new SharedAppObjs();
        private Device device;

        /// <summary>
        /// Static, so the last Init on any instance sets the mode for every instance.
        /// </summary>
        static private SharedAppObjs.SockSrvMode sockSrvMode;
        /// <summary>
        /// These defaults are replaced in Init.
        /// </summary>
        private int port = SharedAppObjs.ZepPort;
        private bool udpPacketMode = true;
        private IPAddress udpAddr = IPAddress.Parse("192.168.1.3");
        /// <summary>
        /// Filled only for sniffer input; otherwise error messages carry no device details.
        /// </summary>
        private string deviceInfo = "";			// Used only with Error Messages

        static WiresharkInterface() {
        }

        public WiresharkInterface() {
        }

        // This method must be called
        public bool Init(Device myDevice) {
            bool success = true;

            // Port, packet mode and address are read from wsData here; later changes there take
            // effect only after Init runs again. Send dereferences device, so a Send before Init
            // throws.
            device = myDevice;
            port = SharedAppObjs.wsData.port;
            udpPacketMode = SharedAppObjs.wsData.udpPacketMode;
            udpAddr = SharedAppObjs.wsData.udpAddr;
            sockSrvMode = sharedAppObjs.GetSockSrvMode();

            /*
             * Pre-Build Device Info - Used with Error Messages
             */
            if (SharedAppObjs.dataInType == SharedAppObjs.DataInType.Sniffer) {
                // Built once here so each error message doesn't rebuild it.
                string devNum = "[Device Num = " + myDevice.deviceNum.ToString() +
                    "]" + Environment.NewLine;
                string devId = "[Device Id = " + myDevice.deviceId.ToString("X4") +
                    "]" + Environment.NewLine;
                string devChan = "[Channel = " + myDevice.channelNum.ToString() +
                    "]" + Environment.NewLine;
                string devName = "[Name = " + myDevice.deviceName.ToString() +
                    "]" + Environment.NewLine;
                string devFwIdRev = "[FwIdRev = " + myDevice.deviceFwIdRev.ToString() +
                    "]" + Environment.NewLine;
                string devChip = "[Chip = " + myDevice.deviceChip.ToString() +
                    "]" + Environment.NewLine;

                deviceInfo = (devNum + devId + devChan + devName + devFwIdRev + devChip);
            } else {
                deviceInfo = string.Empty;
            }

            return (success);
        }

        /*
        * Transmit Data To Wireshark
        */
        public bool Send(int dataLength, Byte[] rawMsg, ref SendResult sendResult) {
            // Returns false only after an error box or a rejected output.
            bool success = true;
            sendResult = SendResult.Success;

            int msgSize = 0;
            // A message of 9 bytes or fewer has no data after the timestamp and length byte; it is
            // dropped as DataLenZero with success true.
            if (dataLength <= DataStartOffset) {
                sendResult = SendResult.DataLenZero;
                return (success);
            }
            // The length byte at offset 8 must exist before it is read.
            if (DataLengthOffset > rawMsg.Length - 1) {
                string errMsgLen = "Total Message Size Is Below The Minimum Defined Length Of " +
                    DataStartOffset + Environment.NewLine +
                    "Message Discarded" + Environment.NewLine +
                    Environment.NewLine +
                    deviceInfo;
                msgBox.UserMsgBox(GaldaRo.SharedObjects.mainWin, MsgBox.MsgTypes.Error, errMsgLen, moduleName);
                sendResult = SendResult.MsgDataError;
                success = false;
                return (success);
            }
            try {
                msgSize = rawMsg[DataLengthOffset];
            } catch (Exception ex) {
                string errMsg = "Total Message Size Is Below The Minimum Defined Length Of " + 
                    DataStartOffset + Environment.NewLine +
                    "Message Discarded" + Environment.NewLine +
                    ex.Message + Environment.NewLine;
                msgBox.UserMsgBox(GaldaRo.SharedObjects.mainWin, MsgBox.MsgTypes.Error, errMsg, moduleName);
                sendResult = SendResult.MsgDataError;
                success = false;
                return (success);
            }
            bool overRead = false;
            // Example: length byte 20 gives 29; a 32-byte buffer has 3 extra bytes, so msgSize
            // becomes 23.
            int totalMsgDataSize = msgSize + DataStartOffset;

            // Read The Data Message Length Parameter And Adjust If The
            // Raw Message Buffer Holds More Data
            if (totalMsgDataSize > rawMsg.Length) {
                // The Data Length Parameter Is Larger Than The Msg Buffer.  
                // This Should Not Happen.  Log Error
                string overReadMsg =
                    "Message Data Size Received Is Larger Than The Complete Message" + Environment.NewLine +
                    "Time Length = " + TimeLength + Environment.NewLine +
                    "Msg Data Size = " + msgSize + Environment.NewLine +
                    "Raw Msg Length = " + rawMsg.Length + Environment.NewLine +
                    "Message Processing Will Continue" + Environment.NewLine +
                    Environment.NewLine +
                    deviceInfo;
                msgBox.UserMsgBox(GaldaRo.SharedObjects.mainWin, MsgBox.MsgTypes.Warning,
                    overReadMsg, moduleName);
            } else if (totalMsgDataSize < rawMsg.Length) {
                // The Raw Message Buffer Holds More Data Than The Length Parameter
                overRead = true;
            }
            // Extra trailing bytes are forwarded too, and the overRead flag is carried in the
            // header's lqiMode byte.
            if (overRead) {
                // Include The Extra Bytes In 'msgSize'
                msgSize += rawMsg.Length - totalMsgDataSize;
            }
            // Final buffer size; it must cover exactly the header and payload bytes written in the
            // try block below.
            int wsDataMsgSizeBytes = msgSize;

            // ZEP Version 2 Always Requires A ZBHeadder Between The UDP And ZigBee Payload
            // The ZBHeadder Is Used To Store Zigbee Channel, Extended Address etc.
            if ((sockSrvMode == SharedAppObjs.SockSrvMode.SERVER) ||
                (sockSrvMode == SharedAppObjs.SockSrvMode.REMOTE) ||
                (sockSrvMode == SharedAppObjs.SockSrvMode.STAND_ALONE)) {
                // Add 32 Bytes For The ZbHeader And Set Packet Size To Accomodate
                // For The ZbHeader Bytes
                if ((port == SharedAppObjs.ZepPort) &&
                    (((SharedAppObjs.dataOutType == SharedAppObjs.DataOutType.Socket)) ||
                    (((SharedAppObjs.dataOutType == SharedAppObjs.DataOutType.Pipe) && (LibpcapInterface.networkLayer == networkLayerIpv4)) ||
                    ((SharedAppObjs.dataOutType == SharedAppObjs.DataOutType.File) && (LibpcapInterface.networkLayer == networkLayerIpv4)))
                    )
                   ) {
                    // The 32 bytes reserved here are the header written in the try block, under
                    // the same mode, port, output type and network layer tests.
                    Int64 totalTrimBytes = (device.trimLeadBytesTotal + device.trimTrailBytesTotal);
                    Int64 zbPayloadLength = msgSize - totalTrimBytes;
                    // Example: msgSize 23 with 2 lead and 1 trail trim bytes gives a payload of
                    // 20.
                    if (zbPayloadLength <= SharedAppObjs.wsData.zbMaxZepPacketSize) {
                        wsDataMsgSizeBytes = msgSize + zbHeaderSize;
                    } else {
                        wsDataMsgSizeBytes = msgSize;
                    }
                }
            } else {
                // Client mode forwards the raw message as it is, so the size includes the
                // timestamp and length byte.
                wsDataMsgSizeBytes = dataLength;
            }

            // Kept only for the trim error text.
            int unTrimmedMsgSize = wsDataMsgSizeBytes;

            /*
             * Reduce Size Of The Wireshark Message By The User Specified
             * Lead And Trail Trim Bytes, Except In Client Mode, Which Sends It Untrimmed
             */
            if (sockSrvMode != SharedAppObjs.SockSrvMode.CLIENT) {
                wsDataMsgSizeBytes -= (int)(device.trimLeadBytesTotal + device.trimTrailBytesTotal);
            }

            // Example: size 10 with 6 lead and 4 trail trim bytes leaves 0, so the message is
            // discarded.
            if (wsDataMsgSizeBytes <= 0) {
                if ((device.trimLeadBytesTotal > 0) || (device.trimTrailBytesTotal > 0)) {
                    string errMsgTrim = "Data Trimming Will Result In A Message Size <= 0" +
                        Environment.NewLine + Environment.NewLine +
                        "Message Size = " + unTrimmedMsgSize + Environment.NewLine +
                        "Trim Lead Bytes = " + device.trimLeadBytesTotal + Environment.NewLine +
                        "Trim Trail Bytes = " + device.trimTrailBytesTotal + Environment.NewLine +
                        "Message Discarded" + Environment.NewLine +
                        Environment.NewLine +
                        deviceInfo;
                    msgBox.UserMsgBox(GaldaRo.SharedObjects.mainWin, MsgBox.MsgTypes.Error,
                        errMsgTrim, moduleName);
                    sendResult = SendResult.MsgDataError;
                    success = false;
                    return (success);
                }
            }
            // New array starts zeroed; bytes not written below go out as zero.
            Byte[] wsDataBytes = new Byte[wsDataMsgSizeBytes];

            UInt64 packetTime = 0;
            int wsDataMsgIndx = 0;
            int wsDataTimeIndx = TimeStartOffset;
            bool swap = false;

            try {
                /*
                 * Packet Timestamp Is Always At The Start Of The Raw Message
                 */
                packetTime = dataUtils.Unload64Bits(rawMsg, ref wsDataTimeIndx, ref swap, false);
                // The converted value feeds both the header time and the libpcap timestamp.
                ConvertPacketTime(ref packetTime);

                if ((sockSrvMode == SharedAppObjs.SockSrvMode.SERVER) ||
                    (sockSrvMode == SharedAppObjs.SockSrvMode.REMOTE) ||
                    (sockSrvMode == SharedAppObjs.SockSrvMode.STAND_ALONE)) {
                    /* Only Create A ZbHeader For Channel 17754 (ZEP Port) */
                    if (port == SharedAppObjs.ZepPort) {
                        /*
                         * Add A ZBHeader When (1) Analyzing In Wireshark Or (2) Creating A Pipe Or File
                         * With The Matching Network Layer.
                         */
                        if ((SharedAppObjs.dataOutType == SharedAppObjs.DataOutType.Socket) ||
                                (((SharedAppObjs.dataOutType == SharedAppObjs.DataOutType.Pipe) && (LibpcapInterface.networkLayer == networkLayerIpv4))) ||
                                ((SharedAppObjs.dataOutType == SharedAppObjs.DataOutType.File) && (LibpcapInterface.networkLayer == networkLayerIpv4))
                            ) {

                            /* Only Include A ZbHeader If The Trimmed Payload Size Is Less Than The Max Allowable */
                            if ((msgSize - (device.trimLeadBytesTotal + device.trimTrailBytesTotal)) <= SharedAppObjs.wsData.zbMaxZepPacketSize) {
                                /* Setup AND Load ZbHeader */
                                ZbHeader zbHeader;
                                zbHeader.zbTime = new ZbTime();
                                // A declared struct has null arrays, so both are allocated before
                                // the header bytes are written into them.
                                zbHeader.idString = new byte[protocolIdStringLength];
                                zbHeader.idString.Initialize();
                                zbHeader.filler = new byte[fillerLength];
                                zbHeader.filler.Initialize();

                                zbHeader.idString[0] = (byte)'E';
                                zbHeader.idString[1] = (byte)'X';
                                zbHeader.version = 2;
                                zbHeader.type = 1;
                                zbHeader.channelId = (byte)device.channelNum;
                                zbHeader.deviceId = (ushort)device.deviceId;
                                // 1 when the raw buffer held more bytes than its length byte said,
                                // else 0.
                                zbHeader.lqiMode = Convert.ToByte(overRead);
                                zbHeader.lqi = 127;
                                zbHeader.zbTime.seconds = 0;
                                zbHeader.zbTime.nanoSeconds = 0;
                                // The cast keeps only the low 8 bits; a trimmed payload of 300
                                // would be recorded as 44.
                                zbHeader.length = (byte)(msgSize - (device.trimLeadBytesTotal + device.trimTrailBytesTotal));

                                // The sequence number is shared by all senders; reading and
                                // incrementing under the mutex keeps Send calls that take it from
                                // handing out the same number. The UInt32 wraps to 0 after its
                                // maximum.
                                SharedAppObjs.wsData.zbSeqNumberMutex.WaitOne();
                                zbHeader.seqno = SharedAppObjs.wsData.zbSeqNumber;
                                SharedAppObjs.wsData.zbSeqNumber++;
                                SharedAppObjs.wsData.zbSeqNumberMutex.ReleaseMutex();

                                // Load order defines the header layout and must total zbHeaderSize
                                // bytes.
                                dataUtils.LoadDataBytes(ref wsDataBytes, ref wsDataMsgIndx, zbHeader.idString, ref swap);
                                dataUtils.Load8Bits(ref wsDataBytes, ref wsDataMsgIndx, zbHeader.version, ref swap);
                                dataUtils.Load8Bits(ref wsDataBytes, ref wsDataMsgIndx, zbHeader.type, ref swap);
                                dataUtils.Load8Bits(ref wsDataBytes, ref wsDataMsgIndx, zbHeader.channelId, ref swap);
                                dataUtils.Load16Bits(ref wsDataBytes, ref wsDataMsgIndx, zbHeader.deviceId, ref swap, true);
                                dataUtils.Load8Bits(ref wsDataBytes, ref wsDataMsgIndx, zbHeader.lqiMode, ref swap);
                                dataUtils.Load8Bits(ref wsDataBytes, ref wsDataMsgIndx, zbHeader.lqi, ref swap);

                                /* Prepare the Time and Load It */
                                GetZepTime(packetTime, ref zbHeader.zbTime);
                                dataUtils.Load32Bits(ref wsDataBytes, ref wsDataMsgIndx, zbHeader.zbTime.seconds, ref swap, false);
                                dataUtils.Load32Bits(ref wsDataBytes, ref wsDataMsgIndx, zbHeader.zbTime.nanoSeconds, ref swap, false);
                                dataUtils.Load32Bits(ref wsDataBytes, ref wsDataMsgIndx, zbHeader.seqno, ref swap, true);
                                dataUtils.LoadDataBytes(ref wsDataBytes, ref wsDataMsgIndx, zbHeader.filler, ref swap);
                                dataUtils.Load8Bits(ref wsDataBytes, ref wsDataMsgIndx, zbHeader.length, ref swap);
                            }
                        }
                    }

                    /*
                     * Add Our Data Without The Lead And Trail Trim Bytes
                     */
                    int startMsgIndx = DataStartOffset + (int)(device.trimLeadBytesTotal);
                    msgSize -= (int)(device.trimLeadBytesTotal + device.trimTrailBytesTotal);

                    // Return If Length <= 0
                    if (msgSize <= 0) {
                        // Nothing left after the trim: reported as DataLenZero with success true,
                        // and nothing is sent.
                        sendResult = SendResult.DataLenZero;
                        return (success);
                    }
                    // Reverse The Bit Order Of The Bytes If Required
                    if (device.chipData.revBits) {
                        int revBytes = rawMsg.Length - 1 - device.chipData.trailBytesNoRev;
                        if (revBytes > 0) {
                            dataUtils.ReverseByteBits(ref rawMsg, startMsgIndx, revBytes);
                        }
                    }
                    // Stops at the end of rawMsg too, so when the length byte claims more than the
                    // buffer holds the remaining output bytes stay zero.
                    for (int msgIndx = 0; (msgIndx < msgSize) && (rawMsg.Length > (msgIndx + startMsgIndx)); msgIndx++) {
                        dataUtils.Load8Bits(ref wsDataBytes, ref wsDataMsgIndx, rawMsg[msgIndx + startMsgIndx], ref swap);
                    }
                    // The UDP/IP wrapper is added only for pipe and file output; UdpSend output
                    // gets real headers from the socket.
                    if (((SharedAppObjs.dataOutType == SharedAppObjs.DataOutType.Pipe) && (udpPacketMode)) ||
                        ((SharedAppObjs.dataOutType == SharedAppObjs.DataOutType.File) && (udpPacketMode))
                        ) {
                        // Ipv4 Packet To Simulate Traffic From A "Virtual" Radio
                        PsuedoUdpPacket pseudoUdpPacket = new PsuedoUdpPacket();
                        // Source and destination are the same address and port. Make returns null
                        // unless udpAddr is IPv4.
                        wsDataBytes = pseudoUdpPacket.Make(
                            udpAddr, (UInt16)port,
                            udpAddr, (UInt16)port,
                            wsDataBytes);
                    }
                } else if (sockSrvMode == SharedAppObjs.SockSrvMode.CLIENT) {
                    // No header and no trimming here; the bytes from offset 0 are copied,
                    // timestamp and length byte included.
                    for (int msgIndx = 0; (msgIndx < dataLength) && (rawMsg.Length > msgIndx); msgIndx++) {
                        dataUtils.Load8Bits(ref wsDataBytes, ref wsDataMsgIndx, rawMsg[msgIndx],
                            ref swap);
                    }
                }
            } catch (Exception ex) {
                string errMsg = "Cannot Load Message Data Structure" +
                                Environment.NewLine +
                                "Message Discarded" + Environment.NewLine +
                                deviceInfo +
                                ex.Message + Environment.NewLine;
                msgBox.UserMsgBox(GaldaRo.SharedObjects.mainWin, MsgBox.MsgTypes.Error, errMsg, moduleName);
                sendResult = SendResult.DataIssue;
                success = true;
                return (success);
            }

            /*
            * Send Packet. Handle Error Conditions
            */
            // The limit check and the count below are one step, so devices sending at the same
            // time cannot pass the limit together.
            SharedAppObjs.wsData.totalPacketsMutex.WaitOne();
            if ((SharedAppObjs.wsData.maxAutoStopPackets != 0) &&
                (SharedAppObjs.wsData.totalPackets >= SharedAppObjs.wsData.maxAutoStopPackets)) {
                // Silently Drop Packets And Signal AutoStop
                sendResult = SendResult.Supressed;
                // Once the count reaches the limit, every later packet is dropped and AutoStop is
                // raised again for each one. Example: a limit of 100 sends packets 1 to 100 and
                // suppresses the rest.
                GuiMsgCallback.Invoke(GuiMsg.GuiMsgId.AutoStop, null);
            } else {
                if (SharedAppObjs.dataOutType == SharedAppObjs.DataOutType.Socket) {
                    // UDP output needs no timestamp; the socket sends the bytes as built.
                    bool udpSend = SharedAppObjs.udpSend.Send(wsDataBytes);
                    if (udpSend == false) {
                        sendResult = SendResult.Failed;
                        success = false;
                    }
                } else {
                    UInt32 packetTimeSec = 0;
                    UInt32 packetTimeUsec = 0;
                    // Without UTC mode packetTime is taken as microseconds: 2500000 becomes 2 s
                    // and 500000 us.
                    GetLibpcapTime(packetTime, ref packetTimeSec, ref packetTimeUsec);
                    bool sendLibpcap = SharedAppObjs.libpcap.SendPacket(wsDataBytes, packetTimeSec, packetTimeUsec);
                    if (sendLibpcap == false) {
                        sendResult = SendResult.Failed;
                        success = false;
                    }
                }

                /*
                 * If AutoStop Threshold Is > 0 Count Transmitted Packets To Automatically Stop
                 * At The Configured Packet Boundary
                 */
                if (SharedAppObjs.wsData.maxAutoStopPackets != 0) {
                    // Only successful sends count, so failed packets don't use up the auto-stop
                    // limit.
                    if ((success == true) && (sendResult == SendResult.Success)) {
                        SharedAppObjs.wsData.totalPackets += 1;
                    }
                }
            }
            SharedAppObjs.wsData.totalPacketsMutex.ReleaseMutex();

            return (success);
        }

        // Normalize Packet Times For Wireshark
        private void ConvertPacketTime(ref UInt64 packetTime) {
            // Check For CC2531ZNP Radio And Normalize Time
            if (device.chipData.radioType == CebalShared.RadioType.IE802_15_4__2_4GHz) {
                /*
                  *  packetTimeMsec = Lower 16 Bits Of The Packet Time
                  *  packetTimeEpoch = Packet Time Bits Above The Lower 16 Bits
                */
                ulong packetTimeMsec = packetTime & 0xffff;
                // Example: 0x30010 splits into 3 above the low 16 bits and 0x10 below, giving 3 *
                // 5000 + 16 = 15016.
                ulong packetTimeEpoch = packetTime >> 16;

                packetTime = (packetTimeEpoch * 5000);
                packetTime += packetTimeMsec;
            }

            /*
             * Scale By The Device Time Unit
             */
            if (device.chipData.time > 1) {
                // Integer division drops the remainder, e.g. 15016 / 32 = 469. A unit of 0 or 1
                // leaves the value as it is, which also avoids a divide by zero.
                packetTime = packetTime / device.chipData.time;
            }
        }

        // Return Time In Seconds/Microseconds
        private void GetLibpcapTime(UInt64 packetTime, ref UInt32 packetTimeSec,
            ref UInt32 packetTimeUsec) {
            /*
            * Wireshark LibpCap Packet Timestamp Is Split Into Seconds/Microseconds Format
            */
            if (SharedAppObjs.wsData.utcTime) {
                /*
                * Reference UTC Packet Time To The Current Time Since Jan-1-1970
                */
                DateTime jan1St1970 = new DateTime(1970, 1, 1);
                // UTC mode ignores packetTime and stamps the packet with the current time.
                long timeNow = DateTime.UtcNow.Ticks;
                long timeNowDiffTicks = new DateTime(timeNow - jan1St1970.Ticks).Ticks;
                TimeSpan ts = new TimeSpan(timeNowDiffTicks);
                packetTimeSec = (uint)ts.TotalSeconds;

                /*
                * Finished Determining The Current Seconds Above, Calculate Microseconds
                */
                long timeNowDiffUsecs = timeNowDiffTicks / 10;
                // Ticks are 100 ns. Example: 123456789 ticks is 12345678 us; taking away 12 *
                // 1000000 leaves 345678 us.
                long secsExtracted = (long)ts.TotalSeconds * 1000000;
                packetTimeUsec = (uint)(timeNowDiffUsecs - secsExtracted);
            } else {
                /* Determine Seconds
                */
                packetTimeSec = (uint)(packetTime / 1000000);

                /*
                * Using Seconds Above, Calculate Microseconds
                */
                packetTimeUsec = (uint)(packetTime - ((UInt64)packetTimeSec * 1000000));
            }

            /* 
             * Carry Seconds If Needed 
             */
            if (packetTimeUsec >= 1000000) {
                // Keeps microseconds in 0..999999: 1000005 us becomes one more second and 5 us.
                packetTimeSec = packetTimeSec + 1;
                packetTimeUsec = packetTimeUsec - 1000000;
            }
        }

        // Return Time In Seconds/Nanoseconds
        private void GetZepTime(UInt64 packetTime, ref ZbTime zbTime) {
            zbTime.seconds = 0;
            zbTime.nanoSeconds = 0;
        }
    }
}
