using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Sockets;

namespace GaldaRo
{
    /// <summary>
    /// Base for headers that wrap a payload. A subclass returns its own header bytes followed by
    /// the payload it was given.
    /// </summary>
    abstract class ProtocolHdr
    {
        private const string moduleName = "SocketUtils";

        /// <summary>
        /// This abstract method returns the bytes that are a part of a given protocol
        /// header.  The payload data is passed in so the header and data can be represented
        /// as a complete packet and the full packet is returned completely in a byte array for
        /// transport.
        /// </summary>
        public abstract byte[] GetProtocolPktBytes(byte[] payLoad);

        /// <summary>
        /// This method takes in a list of protocol headers and a base data array.
        /// It iterates through the headers, starting at the inner headers and working out,
        /// to generate a complete protocol data packet array.
        /// </summary>
        public byte[] BuildPkt(List<ProtocolHdr> headerList, byte[] data)
        {
            // Runs from the last entry to the first, so the last header is the innermost. For
            // [IPv4, UDP] the UDP header wraps data first and IPv4 wraps that result. An empty
            // list returns data unchanged.
            for (int i = (headerList.Count - 1); i >= 0; i--)
            {
                data = headerList[i].GetProtocolPktBytes(data);
            }

            return data;
        }

        /// <summary>
        /// This method is used to calculate the checksum we use to verify that packet data hasn't been corrupted.
        /// </summary>
        public static UInt16 ComputeChksum(byte[] data)
        {
            // One's-complement sum of big-endian 16-bit words, inverted. The UInt32 sum cannot
            // wrap for inputs up to 131074 bytes.
            UInt16 chkSum = 0;
            UInt32 sum = 0;

            UInt16 hByte;
            UInt16 lByte;

            for (int i = 0; i < (data.Length / 2); i++)
            {
                hByte = (UInt16)(data[i * 2] << 8);
                lByte = data[(i * 2) + 1];
                chkSum = (UInt16)(hByte | lByte);
                sum += chkSum;
            }

            // An odd last byte is the high byte of a word padded with zero.
            if ((data.Length % 2) != 0)
            {
                sum += (UInt32)(data[data.Length - 1] << 8);
            }

            // Folds the carries back in, and two folds are enough. Example: 0x2FFFE becomes 0x2 +
            // 0xFFFE = 0x10000, then 0x10001. Its low 16 bits, 0x0001, invert to 0xFFFE.
            sum = (sum >> 16) + (sum & 0xFFFF);

            sum += (sum >> 16);

            chkSum = (UInt16)~sum;

            return chkSum;
        }

        /// <summary>
        /// This method is used to calculate the checksum we use to verify that packet data hasn't been corrupted.
        /// The method is capable to calculating it for a given start address in a byte[] and a give length
        /// </summary>
        public static UInt16 ComputeChksum(byte[] data, int start, int length)
        {
            long chksum = 0;
            UInt16 tmpChksum = 0;

            // length = number of 16 bit elements
            for (int i = start; i < length + start; i += 2)
            {
                // Reads bytes i and i + 1 as one big-endian word, so length counts bytes and must
                // be even to keep i + 1 in range.
                tmpChksum = (UInt16)(((data[i] << 8) & 0XFF00) + (data[i + 1] & 0xFF));
                chksum += tmpChksum;
            }

            // Repeats the fold until no carry is left. The long accumulator keeps large sums from
            // wrapping.
            while ((chksum >> 16) != 0)
            {
                chksum = (chksum & 0xFFFF) + (chksum >> 16);
            }

            // Inverting a long also sets the upper bits, and the cast keeps only the low 16.
            chksum = ~chksum;
            return (UInt16)chksum;
        }

    }  //ProtocolHdr

    /// <summary>
    /// Header fields are stored in network byte order. The properties convert to and from host
    /// order.
    /// </summary>
    class UdpHdr : ProtocolHdr
    {
        #region Private member attributes

        // the udp header
        private UInt16 srcPort;
        private UInt16 destPort;
        private UInt16 udpLen;
        private UInt16 udpChksum;

        // the udp can be ran over either ipv4 or ipv6 so we need to handle both
        public Ipv6Hdr ipv6PktHdr;
        public Ipv4Hdr ipv4PktHdr;

        #endregion

        public UdpHdr()
        {
            srcPort = 0;
            destPort = 0;
            udpLen = 0;
            udpChksum = 0;
            ipv6PktHdr = null;
            ipv4PktHdr = null;
        }

        #region Get Accessors and Set Mutators

        // bytes need to be flipped when retrieving and setting based on endian mode for the machine's CPU
        public UInt16 SrcPort
        {
            // The stored value is already swapped, so BitConverter.GetBytes emits big-endian bytes
            // whatever the CPU order.
            get { return (UInt16)IPAddress.NetworkToHostOrder((Int16)this.srcPort); }
            set { srcPort = (UInt16)IPAddress.HostToNetworkOrder((Int16)value); }
        }

        // bytes need to be flipped when retrieving and setting based on endian mode for the machine's CPU
        public UInt16 DestPort
        {
            get { return (UInt16)IPAddress.NetworkToHostOrder((Int16)this.destPort); }
            set { destPort = (UInt16)IPAddress.HostToNetworkOrder((Int16)value); }
        }

        // bytes need to be flipped when retrieving and setting based on endian mode for the machine's CPU
        public UInt16 Len
        {
            get { return (UInt16)IPAddress.NetworkToHostOrder((Int16)this.udpLen); }
            set { udpLen = (UInt16)IPAddress.HostToNetworkOrder((Int16)value); }
        }
        // bytes need to be flipped when retrieving and setting based on endian mode for the machine's CPU
        public UInt16 Chksum
        {
            get { return (UInt16)IPAddress.NetworkToHostOrder((Int16)this.udpChksum); }
            set { udpChksum = (UInt16)IPAddress.HostToNetworkOrder((Int16)value); }
        }

        #endregion

        #region Public UDP Methods

        /// <summary>
        /// This method is used to create a UDP object from a byte array
        /// </summary>
        public static UdpHdr Create(byte[] udpData, ref int bytesCopied)
        {
            UdpHdr udpPktHdr = new UdpHdr();
            // Copies the raw bytes without swapping, which matches the network-order storage.
            // udpData needs at least 8 bytes.
            udpPktHdr.srcPort = BitConverter.ToUInt16(udpData, 0);
            udpPktHdr.destPort = BitConverter.ToUInt16(udpData, 2);
            udpPktHdr.udpLen = BitConverter.ToUInt16(udpData, 4);
            udpPktHdr.udpChksum = BitConverter.ToUInt16(udpData, 6);

            return udpPktHdr;
        }

        /// <summary>
        /// This method takes in a payload byte array, and creates the UDP 
        /// header, that we need and embed it in a byte array and return that array.
        /// </summary>
        public override byte[] GetProtocolPktBytes(byte[] data)
        {
            // create and initialize our byte array assuming an 8-byte UDP header
            byte[] udpData = new byte[UdpHdrLen + data.Length];
            // udpData holds the 8-byte header plus the payload. The length field is written from
            // Len as the caller set it, not from data.Length.
            byte[] ipv4ChksumData = null;
            byte[] ipv6ChksumData = null;

            // temporay relative data buffer we will use for copying
            byte[] tmpData = null;

            int udpIdx = 0;

            /////////////////////////////////////////////////////////////
            // construct the udp header
            /////////////////////////////////////////////////////////////

            // construct the source port
            tmpData = BitConverter.GetBytes(srcPort);
            Array.Copy(tmpData, 0, udpData, udpIdx, tmpData.Length);
            udpIdx += tmpData.Length;

            // construct the destination port
            tmpData = BitConverter.GetBytes(destPort);
            Array.Copy(tmpData, 0, udpData, udpIdx, tmpData.Length);
            udpIdx += tmpData.Length;

            // construct the udp header length field
            tmpData = BitConverter.GetBytes(udpLen);
            Array.Copy(tmpData, 0, udpData, udpIdx, tmpData.Length);
            udpIdx += tmpData.Length;

            // construct the udp checkum field
            udpData[udpIdx++] = 0;
            // The checksum field stays zero here so the sum below covers it as zero.
            udpData[udpIdx++] = 0;

            // copy the remaining bytes into our packet
            Array.Copy(data, 0, udpData, udpIdx, data.Length);

            ///////////////////////////////////////////////////////
            // construct the checksum if we're running over IPv4
            ///////////////////////////////////////////////////////
            if (ipv4PktHdr != null)
            {
                // construct a new array to generate our checksum for IPv4 UDP
                ipv4ChksumData = new byte[UdpHdrLen + 12 + data.Length];
                // The IPv4 pseudo-header is 12 bytes: source 4, destination 4, zero 1, protocol 1
                // and UDP length 2. A 10-byte payload gives 8 + 12 + 10 = 30 bytes to sum.
                udpIdx = 0;

                // IPv4 source address
                tmpData = ipv4PktHdr.SrcAddr.GetAddressBytes();
                Array.Copy(tmpData, 0, ipv4ChksumData, udpIdx, tmpData.Length);
                udpIdx += tmpData.Length;

                // IPv4 destination address
                tmpData = ipv4PktHdr.DestAddr.GetAddressBytes();
                Array.Copy(tmpData, 0, ipv4ChksumData, udpIdx, tmpData.Length);
                udpIdx += tmpData.Length;

                // reserved / placeholder zero value
                ipv4ChksumData[udpIdx++] = 0;

                // protocol
                ipv4ChksumData[udpIdx++] = ipv4PktHdr.Protocol;

                // UDP length
                tmpData = BitConverter.GetBytes(udpLen);
                // Copies the stored network-order value, so these bytes are already big-endian.
                Array.Copy(tmpData, 0, ipv4ChksumData, udpIdx, tmpData.Length);
                udpIdx += tmpData.Length;

                // construct remaining content we will process
                Array.Copy(udpData, 0, ipv4ChksumData, udpIdx, udpData.Length);
            }
            ///////////////////////////////////////////////////////
            // construct the checksum if we're running over IPv6
            ///////////////////////////////////////////////////////
            else if (ipv6PktHdr != null)
            {
                // construct a new array to generate our checksum for IPv6 UDP
                ipv6ChksumData = new byte[UdpHdrLen + 40 + data.Length];
                // The IPv6 pseudo-header is 40 bytes: source 16, destination 16, a 32-bit length,
                // three zero bytes and the next-header value.
                udpIdx = 0;

                // IPv6 source address
                tmpData = ipv6PktHdr.SrcAddr.GetAddressBytes();
                Array.Copy(tmpData, 0, ipv6ChksumData, udpIdx, tmpData.Length);
                udpIdx += tmpData.Length;

                // IPv6 destination address
                tmpData = ipv6PktHdr.DestAddr.GetAddressBytes();
                Array.Copy(tmpData, 0, ipv6ChksumData, udpIdx, tmpData.Length);
                udpIdx += tmpData.Length;

                // packet length
                UInt32 tmpPktLen = (UInt32)IPAddress.HostToNetworkOrder(data.Length + UdpHdrLen);
                // This length is computed from the payload, not taken from Len. A 10-byte payload
                // gives 18, written as 00 00 00 12.
                tmpData = BitConverter.GetBytes(tmpPktLen);
                Array.Copy(tmpData, 0, ipv6ChksumData, udpIdx, tmpData.Length);
                udpIdx += tmpData.Length;

                // reserved bytes - set to 0
                ipv6ChksumData[udpIdx++] = 0;
                ipv6ChksumData[udpIdx++] = 0;
                ipv6ChksumData[udpIdx++] = 0;

                // next header
                ipv6ChksumData[udpIdx++] = ipv6PktHdr.NextHdr;

                // construct remaining content we will process
                Array.Copy(udpData, 0, ipv6ChksumData, udpIdx, udpData.Length);
            }

            // IPv4 wins when both headers are set. With neither, the field keeps the current
            // Chksum, which is 0 unless the caller set it.
            if (null != ipv4ChksumData)
            {
                this.Chksum = ComputeChksum(ipv4ChksumData);
            }
            else if (null != ipv6ChksumData)
            {
                this.Chksum = ComputeChksum(ipv6ChksumData);
            }

            // construct the udp checksum field - thid must be the last operation or it
            // will get overwritted
            tmpData = BitConverter.GetBytes(this.udpChksum);
            // Written last because the checksum was computed with this field zeroed. Offset 6 is
            // the UDP checksum position.
            Array.Copy(tmpData, 0, udpData, 6, tmpData.Length);

            return udpData;
        }

        #endregion

        // member attributes
        public static int UdpHdrLen = 8;

    }  //UdpHdr

    /// <summary>
    /// Header fields are stored in network byte order. The properties convert to and from host
    /// order.
    /// </summary>
    class Ipv4Hdr : ProtocolHdr
    {
        #region Private member attributes

        // the ipv4 header
        private Byte ipVersion;
        private Byte ipLen;             // header length in bytes
        private Byte ipTtl;
        private Byte ipProtocol;
        private UInt16 ipOffset;        // flags and fragment offset
        private UInt16 ipTotalLen;
        private IPAddress ipSrcAddr;
        private IPAddress ipDestAddr;

        #endregion

        public Ipv4Hdr()
        {
            ipVersion = 4;
            ipLen = (Byte)Ipv4HdrLen;
            ipTtl = 0;
            ipProtocol = 0;
            ipOffset = 0;
            ipTotalLen = 0;
            ipSrcAddr = IPAddress.Any;
            ipDestAddr = IPAddress.Any;
        }

        #region Get Accessors and Set Mutators

        public Byte Version
        {
            get { return ipVersion; }
            set { ipVersion = value; }
        }

        // the header length in bytes, a multiple of 4
        public Byte Len
        {
            get { return ipLen; }
            set { ipLen = value; }
        }

        public Byte Ttl
        {
            get { return ipTtl; }
            set { ipTtl = value; }
        }

        public Byte Protocol
        {
            get { return ipProtocol; }
            set { ipProtocol = value; }
        }

        // bytes need to be flipped when retrieving and setting based on endian mode for the machine's CPU
        public UInt16 Offset
        {
            get { return (UInt16)IPAddress.NetworkToHostOrder((Int16)this.ipOffset); }
            set { ipOffset = (UInt16)IPAddress.HostToNetworkOrder((Int16)value); }
        }

        // bytes need to be flipped when retrieving and setting based on endian mode for the machine's CPU
        public UInt16 TotalLen
        {
            get { return (UInt16)IPAddress.NetworkToHostOrder((Int16)this.ipTotalLen); }
            set { ipTotalLen = (UInt16)IPAddress.HostToNetworkOrder((Int16)value); }
        }

        public IPAddress SrcAddr
        {
            get { return ipSrcAddr; }
            set { ipSrcAddr = value; }
        }

        public IPAddress DestAddr
        {
            get { return ipDestAddr; }
            set { ipDestAddr = value; }
        }

        #endregion

        #region Public IPv4 Methods

        /// <summary>
        /// This method takes in a payload byte array, and creates the IPv4
        /// header, with its header checksum, followed by the payload.
        /// </summary>
        public override byte[] GetProtocolPktBytes(byte[] data)
        {
            // Len header bytes; any past the 20 fixed ones stay zero
            byte[] ipv4Data = new byte[ipLen + data.Length];

            // temporay relative data buffer we will use for copying
            byte[] tmpData = null;

            // version in the high nibble, header length in 32-bit words in the low one
            ipv4Data[0] = (Byte)((ipVersion << 4) | (ipLen / 4));

            // type of service
            ipv4Data[1] = 0;

            // total length
            tmpData = BitConverter.GetBytes(ipTotalLen);
            Array.Copy(tmpData, 0, ipv4Data, 2, tmpData.Length);

            // identification - bytes 4 and 5 stay 0

            // flags and fragment offset
            tmpData = BitConverter.GetBytes(ipOffset);
            Array.Copy(tmpData, 0, ipv4Data, 6, tmpData.Length);

            ipv4Data[8] = ipTtl;
            ipv4Data[9] = ipProtocol;

            // header checksum - bytes 10 and 11 stay 0 until it is computed

            tmpData = ipSrcAddr.GetAddressBytes();
            Array.Copy(tmpData, 0, ipv4Data, 12, tmpData.Length);

            tmpData = ipDestAddr.GetAddressBytes();
            Array.Copy(tmpData, 0, ipv4Data, 16, tmpData.Length);

            // The checksum covers the header only, with its own field zero. ComputeChksum
            // returns the big-endian word as a host value, so it is written high byte first.
            UInt16 chkSum = ComputeChksum(ipv4Data, 0, ipLen);
            ipv4Data[10] = (Byte)(chkSum >> 8);
            ipv4Data[11] = (Byte)(chkSum & 0xFF);

            // copy the payload after the header
            Array.Copy(data, 0, ipv4Data, ipLen, data.Length);

            return ipv4Data;
        }

        #endregion

        // member attributes
        public static int Ipv4HdrLen = 20;

    }  //Ipv4Hdr

    /// <summary>
    /// Header fields are stored in network byte order. The properties convert to and from host
    /// order.
    /// </summary>
    class Ipv6Hdr : ProtocolHdr
    {
        #region Private member attributes

        // the ipv6 header
        private Byte ipVersion;
        private Byte ipTrafficClass;
        private UInt32 ipFlow;          // 20-bit flow label
        private UInt16 ipPayloadLen;
        private Byte ipNextHdr;
        private Byte ipHopLimit;
        private IPAddress ipSrcAddr;
        private IPAddress ipDestAddr;

        #endregion

        public Ipv6Hdr()
        {
            ipVersion = 6;
            ipTrafficClass = 0;
            ipFlow = 0;
            ipPayloadLen = 0;
            ipNextHdr = 0;
            ipHopLimit = 0;
            ipSrcAddr = IPAddress.IPv6Any;
            ipDestAddr = IPAddress.IPv6Any;
        }

        #region Get Accessors and Set Mutators

        public Byte Version
        {
            get { return ipVersion; }
            set { ipVersion = value; }
        }

        public Byte TrafficClass
        {
            get { return ipTrafficClass; }
            set { ipTrafficClass = value; }
        }

        public UInt32 Flow
        {
            get { return ipFlow; }
            set { ipFlow = value; }
        }

        // bytes need to be flipped when retrieving and setting based on endian mode for the machine's CPU
        public UInt16 PayloadLen
        {
            get { return (UInt16)IPAddress.NetworkToHostOrder((Int16)this.ipPayloadLen); }
            set { ipPayloadLen = (UInt16)IPAddress.HostToNetworkOrder((Int16)value); }
        }

        public Byte NextHdr
        {
            get { return ipNextHdr; }
            set { ipNextHdr = value; }
        }

        public Byte HopLimit
        {
            get { return ipHopLimit; }
            set { ipHopLimit = value; }
        }

        public IPAddress SrcAddr
        {
            get { return ipSrcAddr; }
            set { ipSrcAddr = value; }
        }

        public IPAddress DestAddr
        {
            get { return ipDestAddr; }
            set { ipDestAddr = value; }
        }

        #endregion

        #region Public IPv6 Methods

        /// <summary>
        /// This method takes in a payload byte array, and creates the IPv6
        /// header followed by the payload. IPv6 has no header checksum.
        /// </summary>
        public override byte[] GetProtocolPktBytes(byte[] data)
        {
            byte[] ipv6Data = new byte[Ipv6HdrLen + data.Length];

            // temporay relative data buffer we will use for copying
            byte[] tmpData = null;

            // version 4 bits, traffic class 8 bits and flow label 20 bits, in network order
            UInt32 verClassFlow = ((UInt32)ipVersion << 28) | ((UInt32)ipTrafficClass << 20) | (ipFlow & 0xFFFFF);
            tmpData = BitConverter.GetBytes(IPAddress.HostToNetworkOrder((Int32)verClassFlow));
            Array.Copy(tmpData, 0, ipv6Data, 0, tmpData.Length);

            // payload length
            tmpData = BitConverter.GetBytes(ipPayloadLen);
            Array.Copy(tmpData, 0, ipv6Data, 4, tmpData.Length);

            ipv6Data[6] = ipNextHdr;
            ipv6Data[7] = ipHopLimit;

            tmpData = ipSrcAddr.GetAddressBytes();
            Array.Copy(tmpData, 0, ipv6Data, 8, tmpData.Length);

            tmpData = ipDestAddr.GetAddressBytes();
            Array.Copy(tmpData, 0, ipv6Data, 24, tmpData.Length);

            // copy the payload after the header
            Array.Copy(data, 0, ipv6Data, Ipv6HdrLen, data.Length);

            return ipv6Data;
        }

        #endregion

        // member attributes
        private static int Ipv6HdrLen = 40;

    }  //Ipv6Hdr
}
