using System;
using System.Collections.Generic;
using GaldaRo;
using Xunit;

namespace MidaDor.Tests
{
    /// <summary>
    /// Reads what the outputs write: a libpcap stream of IPv4/UDP/ZEP packets, or bare ZEP.
    /// </summary>
    public static class Packets
    {
        public static byte[] Hex(string hex)
        {
            hex = hex.Replace(" ", "");
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return bytes;
        }

        /// <summary>
        /// The packets of a pcap stream, after checking its header names the link layer.
        /// </summary>
        public static List<byte[]> Pcap(byte[] stream, uint linkLayer = 228)
        {
            Assert.True(stream.Length >= 24, "no pcap header");
            Assert.Equal(0xA1B2C3D4u, BitConverter.ToUInt32(stream, 0));
            Assert.Equal(linkLayer, BitConverter.ToUInt32(stream, 20));
            List<byte[]> packets = new List<byte[]>();
            int i = 24;
            while (i + 16 <= stream.Length)
            {
                int len = (int)BitConverter.ToUInt32(stream, i + 8);
                Assert.Equal((uint)len, BitConverter.ToUInt32(stream, i + 12));
                byte[] packet = new byte[len];
                Array.Copy(stream, i + 16, packet, 0, len);
                packets.Add(packet);
                i += 16 + len;
            }
            Assert.Equal(stream.Length, i);
            return packets;
        }

        /// <summary>
        /// Checks the IPv4 and UDP headers around a payload and returns the payload.
        /// </summary>
        public static byte[] Udp(byte[] ip)
        {
            Assert.Equal(0x45, ip[0]);
            Assert.Equal(ip.Length, (ip[2] << 8) | ip[3]);
            Assert.Equal(17, ip[9]);
            byte[] header = new byte[20];
            Array.Copy(ip, header, 20);
            Assert.Equal(0, ProtocolHdrSum(header));
            Assert.Equal(17754, (ip[22] << 8) | ip[23]);
            Assert.Equal(ip.Length - 20, (ip[24] << 8) | ip[25]);
            byte[] payload = new byte[ip.Length - 28];
            Array.Copy(ip, 28, payload, 0, payload.Length);
            return payload;
        }

        /// <summary>
        /// The one's-complement sum of a header that holds its own checksum is all ones.
        /// </summary>
        public static int ProtocolHdrSum(byte[] data)
        {
            uint sum = 0;
            for (int i = 0; i < data.Length; i += 2)
                sum += (uint)((data[i] << 8) | (i + 1 < data.Length ? data[i + 1] : 0));
            while ((sum >> 16) != 0)
                sum = (sum & 0xFFFF) + (sum >> 16);
            return (int)(~sum & 0xFFFF);
        }

        /// <summary>
        /// Checks a ZEP v2 data header and returns the frame after it.
        /// </summary>
        public static byte[] Zep(byte[] zep, int channel, int deviceId, uint seqNo)
        {
            Assert.Equal((byte)'E', zep[0]);
            Assert.Equal((byte)'X', zep[1]);
            Assert.Equal(2, zep[2]);
            Assert.Equal(1, zep[3]);
            Assert.Equal(channel, zep[4]);
            Assert.Equal(deviceId, (zep[5] << 8) | zep[6]);
            Assert.Equal(seqNo, (uint)((zep[17] << 24) | (zep[18] << 16) | (zep[19] << 8) | zep[20]));
            Assert.Equal(zep.Length - 32, zep[31]);
            byte[] frame = new byte[zep.Length - 32];
            Array.Copy(zep, 32, frame, 0, frame.Length);
            return frame;
        }
    }
}
