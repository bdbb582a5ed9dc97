/*
 * Builds the bytes of a UDP datagram wrapped in an IPv4 header around a given payload. Make checks
 * the address families, fills a UdpHdr and an Ipv4Hdr, and links the IP header to the UDP header.
 * It then passes the headers, outermost first, together with the payload to UdpHdr.BuildPkt and
 * returns that result.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections;
using System.Windows.Forms;
using GaldaRo;
using LansaFen;

namespace GaldaRo {
    public class PsuedoUdpPacket {
        private const string moduleName = "PsuedoUdpPacket";

        public byte[] Make(IPAddress srcAddr, UInt16 srcPort,
            IPAddress destAddr, UInt16 destPort, Byte[] data) {

            // Both addresses must belong to IPAddress.Any's family, which is IPv4; any other pair
            // yields null instead of a packet.
            if ((srcAddr.AddressFamily != destAddr.AddressFamily) ||
                (srcAddr.AddressFamily != IPAddress.Any.AddressFamily)) {
                return null;
            }

            UdpHdr udpHdr = new UdpHdr();
            System.Collections.Generic.List<ProtocolHdr> protoHdrs
                = new System.Collections.Generic.List<ProtocolHdr>();
            udpHdr.SrcPort = srcPort;
            udpHdr.DestPort = destPort;
            udpHdr.Len = (UInt16)(UdpHdr.UdpHdrLen + data.Length);
            udpHdr.Chksum = 0;

            if (srcAddr.AddressFamily == AddressFamily.InterNetwork) {
                Ipv4Hdr ipv4Hdr = new Ipv4Hdr();
                ipv4Hdr.Version = 4;
                ipv4Hdr.Protocol = (Byte)ProtocolType.Udp;
                ipv4Hdr.Ttl = 128;
                ipv4Hdr.Offset = 0;
                ipv4Hdr.Len = (Byte)Ipv4Hdr.Ipv4HdrLen;
                // Convert.ToUInt16 throws OverflowException when both header lengths plus the
                // payload exceed 65535.
                ipv4Hdr.TotalLen = Convert.ToUInt16(Ipv4Hdr.Ipv4HdrLen +
                    UdpHdr.UdpHdrLen + data.Length);
                ipv4Hdr.SrcAddr = srcAddr;
                ipv4Hdr.DestAddr = destAddr;
                udpHdr.ipv4PktHdr = ipv4Hdr;
                // The IP header goes into the list before the UDP header, so the list runs from
                // the outermost header inward.
                protoHdrs.Add(ipv4Hdr);
            } else if (srcAddr.AddressFamily == AddressFamily.InterNetworkV6) {
                Ipv6Hdr ipv6Hdr = new Ipv6Hdr();
                ipv6Hdr.Version = 6;
                ipv6Hdr.TrafficClass = 1;
                ipv6Hdr.Flow = 2;
                ipv6Hdr.HopLimit = 2;
                ipv6Hdr.NextHdr = (Byte)ProtocolType.Udp;
                ipv6Hdr.PayloadLen = (UInt16)(UdpHdr.UdpHdrLen + data.Length);
                ipv6Hdr.SrcAddr = srcAddr;
                ipv6Hdr.DestAddr = destAddr;
                udpHdr.ipv6PktHdr = ipv6Hdr;
                protoHdrs.Add(ipv6Hdr);
            }

            /*
             * Build Protocol Stack [List] And Create A Packet
             */
            protoHdrs.Add(udpHdr);
            return udpHdr.BuildPkt(protoHdrs, data);
        }
    }
}
