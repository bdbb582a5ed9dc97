/*
 * Writes captured packets as a libpcap stream to the output chosen by SharedAppObjs.dataOutType,
 * which is a pipe or a file; the socket type always fails. SendPacket with a byte array only
 * queues the packet on libpcapThread, while SendPacket with an InPacket writes it out. A write
 * sends the global header first if it has not yet been sent, then a packet header and the packet
 * bytes. The static sentGlobalHdr flag records whether the current output already has a header;
 * failures and ResetGlobalHeaderFlag clear it so the next packet starts with a new one.
 * libpcapMutex serialises queueing, writing and resets within an instance.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using GaldaRo;

namespace MidaDor
{
    public class LibpcapInterface : IDisposable
    {
        private const string moduleName = "LibpcapInterface";

        private System.Threading.Mutex libpcapMutex = new System.Threading.Mutex();
        private LibpcapThread libpcapThread = new LibpcapThread();

        /// <summary>
        /// Link type written into the global header. It is static and read each time the header is
        /// sent, so a change applies from the next header onward; it defaults to IPv4.
        /// </summary>
        private static uint _networkLayer = (uint)SharedAppObjs.LinkLayerNum.LINKTYPE_IPV4;
        public static uint networkLayer
        {
            get { return _networkLayer; }
            set { _networkLayer = value; }
        }

        private GlobalHdr globalHdr = new GlobalHdr();
        private MsgBox msgBox = new MsgBox();
        private static DataUtils dataUtils = new DataUtils();

        /// <summary>
        /// Standard libpcap magic number; readers use it to detect the byte order and microsecond
        /// timestamps.
        /// </summary>
        private const uint MagicNumber = 0xA1B2C3D4;
        /// <summary>
        /// Together with VersionMinor this marks format version 2.4.
        /// </summary>
        private const ushort VersionMajor = 0x0002;
        private const ushort VersionMinor = 0x0004;
        private const int ThisZone = 0;
        private const uint SigFigs = 0;
        /// <summary>
        /// Largest packet length advertised in the global header; packet headers below still record
        /// each packet's full length.
        /// </summary>
        private const uint SnapLen = 65535;
        private const uint MaxTsUsec = 999999; // Max time in Microseconds

        /// <summary>
        /// Static, so shared by all instances; set only once a header has reached a connected pipe
        /// or an open file.
        /// </summary>
        private static bool sentGlobalHdr = false;

        // Libpcap File
        // Format source - http://wiki.wireshark.org/Development/LibpcapFileFormat
        // All timestamps are in seconds and microseconds since January 1, 1970, 00:00:00 GMT;
        // timestamps after the Y2038 cutoff can be treated as unsigned. 
        private struct GlobalHdr
        {
            /// <summary>
            /// In this order the fields total 24 bytes (4+2+2+4+4+4+4), the libpcap global header
            /// size, with every field on its natural alignment.
            /// </summary>
            public UInt32 magicNumber;     /* magic number */
            public UInt16 versionMajor;    /* major version number */
            public UInt16 versionMinor;    /* minor version number */
            public Int32 thisZone;         /* GMT to local correction */
            public UInt32 sigFigs;          /* accuracy of timestamps */
            public UInt32 snapLen;          /* max length of captured packets, in octets */
            public UInt32 network;          /* data link type */
        }

        /// <summary>
        /// Per-packet record header of 16 bytes, written before each packet's data.
        /// </summary>
        private struct PacketHdr
        {
            public UInt32 tsSec;         /* timestamp seconds */
            public UInt32 tsUsec;        /* timestamp microseconds */
            public UInt32 inclLen;       /* number of octets of packet saved in file */
            public UInt32 origLen;       /* actual length of packet */
        }
		
        /// <summary>
        /// Queued unit: the packet bytes with their capture time split into seconds and
        /// microseconds.
        /// </summary>
        public struct InPacket
        {
            public byte[] data;
            public UInt32 tsSec;
            public UInt32 tsUsec;
        }

        public LibpcapInterface()
        {
            // Setup Global Header - The Network Layer Value Is Updated Before The Header Is Sent
            globalHdr.magicNumber = MagicNumber;
            globalHdr.versionMajor = VersionMajor;
            globalHdr.versionMinor = VersionMinor;
            globalHdr.thisZone = ThisZone;
            globalHdr.sigFigs = SigFigs;
            globalHdr.snapLen = SnapLen;
            globalHdr.network = networkLayer;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose Of Local Objects
                if (libpcapThread != null)
                {
                    libpcapThread.Dispose();
                }
                if (libpcapMutex != null)
                {
                    libpcapMutex.Dispose();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only queues the packet and writes nothing; always returns true.
        /// </summary>
        public bool SendPacket(byte[] data, UInt32 tsSec, UInt32 tsUsec)
        {
            // Make Sure Only One Thread At A Time Calls This Function
            libpcapMutex.WaitOne();
            bool success = true;

            InPacket inPacket = new InPacket();
            inPacket.data = data;
            inPacket.tsSec = tsSec;
            inPacket.tsUsec = tsUsec;

            libpcapThread.dataQ.AddQTail(inPacket);

            libpcapMutex.ReleaseMutex();

            return success;
        }

        /// <summary>
        /// Example with a pipe: the first call sends the global header and sets the flag only if
        /// the pipe reports it is connected. The packet header and data follow. If any write fails,
        /// the flag is cleared so the next packet repeats the global header. With the socket type
        /// the header write returns false and nothing more is attempted.
        /// </summary>
        public bool SendPacket(InPacket inPacket)
        {
            // Make Sure Only One Thread At A Time Calls This Function
            libpcapMutex.WaitOne();
            bool success = true;

            // Send The Pcap Global Header
            if (sentGlobalHdr == false)
            {
                success = SendGlobalHeader();
                if (success == true)
                {
                    switch (SharedAppObjs.dataOutType)
                    {
                        case SharedAppObjs.DataOutType.Socket:
                            success = false;
                            break;
                        case SharedAppObjs.DataOutType.Pipe:
                            if (SharedAppObjs.pipe.GetPipeConnected() == true)
                            {
                                sentGlobalHdr = true;
                            }
                            break;
                        case SharedAppObjs.DataOutType.File:
                            if (SharedAppObjs.fileMgr.CheckFileOpen() == true)
                            {
                                sentGlobalHdr = true;
                            }
                            break;
                        default:
                            string msg = "SendPacket DataOutType Is Invalid" + Environment.NewLine +
                                "DataOutType Value = " + SharedAppObjs.dataOutType.ToString() + Environment.NewLine;
                            msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, msg, moduleName);
                            success = false;
                            break;
                    }
                }
            }

            if (success == true)
            {
                // Send Packet Header
                success = SendPacketHeader(inPacket);
                if (success == true)
                {
                    // Send Packet Data
                    success = SendPacketData(inPacket.data);
                }
            }

            // Setup So We Resend The Global Header Before The Next Packet
            if (success == false)
            {
                sentGlobalHdr = false;
            }
            
            libpcapMutex.ReleaseMutex();

            return success;
        }

        /// <summary>
        /// For a pipe, the flag is cleared only if the pipe is not kept open or reports an error,
        /// so a healthy kept-open pipe carries on without a second header. A file always gets the
        /// flag cleared so each file starts with its own header. Socket and unknown types return
        /// false.
        /// </summary>
        public bool ResetLibpcap()
        {
            bool success = true;

            switch (SharedAppObjs.dataOutType)
            {
                case SharedAppObjs.DataOutType.Socket:
                    success = false;
                    break;
                case SharedAppObjs.DataOutType.Pipe:
                    if ((Properties.Settings.Default.Pipe_LeaveOpen == false) ||
                        (SharedAppObjs.pipe.GetPipeError() == true))
                    {
                        ResetGlobalHeaderFlag();
                    }
                    break;
                case SharedAppObjs.DataOutType.File:
                    ResetGlobalHeaderFlag();
                    break;
                default:
                    string msg = "ResetLibpcap DataOutType Is Invalid" + Environment.NewLine +
                        "DataOutType Value = " + SharedAppObjs.dataOutType.ToString() + Environment.NewLine;
                    msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, msg, moduleName);
                    success = false;
                    break;
            }

            return success;
        }

        /// <summary>
        /// Drops queued packets and clears the flag under the mutex, so packets queued for the
        /// previous output are discarded rather than written ahead of the next global header.
        /// </summary>
        public void ResetGlobalHeaderFlag()
        {
            libpcapMutex.WaitOne();

            // Clear Queued Data
            libpcapThread.ClearQueueData();

            // Reset Send Global Header Flag
            sentGlobalHdr = false;

            libpcapMutex.ReleaseMutex();
        }

        /// <summary>
        /// Refreshes the link type from networkLayer before serialising, so the header reflects the
        /// current setting.
        /// </summary>
        private bool SendGlobalHeader()
        {
            bool success = true;

            // Update The Network Layer Value
            globalHdr.network = networkLayer;

            // Copy Header To Byte Array And Write It Out
            byte[] headerData = dataUtils.StructureToByteArray(globalHdr);
            success = SendPacketData(headerData);

            return success;
        }

        /// <summary>
        /// Both lengths are set to the full data length, so no packet is marked as truncated; a
        /// 40-byte packet gives inclLen = origLen = 40.
        /// </summary>
        private bool SendPacketHeader(InPacket inPacket)
        {
            bool success = true;

            PacketHdr packetHdr = new PacketHdr();

            // Setup The Packet Header
            packetHdr.tsSec = inPacket.tsSec;
            packetHdr.tsUsec = inPacket.tsUsec;
            int packetLength = inPacket.data.Length;
            packetHdr.inclLen = (uint)packetLength;
            packetHdr.origLen = (uint)packetLength;


            // Copy Header To Byte Array And Write It Out
            byte[] headerData = dataUtils.StructureToByteArray(packetHdr);
            success = SendPacketData(headerData);

            return success;
        }

        /// <summary>
        /// Null data returns false without writing.
        /// </summary>
        private bool SendPacketData(byte[] data)
        {
            // Write data to the selected output
            bool success = true;

            if (data != null)
            {
                switch (SharedAppObjs.dataOutType)
                {
                    case SharedAppObjs.DataOutType.Socket:
                        success = false;
                        break;
                    case SharedAppObjs.DataOutType.Pipe:
                        success = SharedAppObjs.pipe.ServerWrite(data);
                        break;
                    case SharedAppObjs.DataOutType.File:
                        success = SharedAppObjs.fileMgr.Write(data);
                        break;
                    default:
                        string msg = "SendPacketData DataOutType Is Invalid" + Environment.NewLine +
                            "DataOutType Value = " + SharedAppObjs.dataOutType.ToString() + Environment.NewLine;
                        msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, msg, moduleName);
                        success = false;
                        break;
                }
            }
            else
            {
                success = false;
            }
                
            return success;
        }

        /// <summary>
        /// Stops the queue thread and drops the reference; afterwards GetQueueLength reports 0 and
        /// Dispose skips the thread.
        /// </summary>
        public void Exit()
        {
            if (libpcapThread != null)
            {
                libpcapThread.Exit();
                libpcapThread = null;
            }
        }

        public int GetQueueLength()
        {
            int qLength = 0;
            if (libpcapThread != null)
            {
                qLength = libpcapThread.dataQ.GetQLength();
            }
            return qLength;
        }
    }
}
