using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using GaldaRo;
using LansaFen;
using Xunit;

namespace MidaDor.Tests
{
    [Collection("Ui")]
    public class ToolboxTests
    {
        [Fact]
        public void ConsoleCommandOutputGoesToTheDebugFile()
        {
            string debugFile = Path.Combine(Environment.CurrentDirectory, "console_cmd_debug.txt");
            File.Delete(debugFile);

            Assert.True(new ProcessUtils().RunConsoleCommand("echo hello", true));

            Assert.Equal("hello", File.ReadAllText(debugFile).Trim());
        }

        [Fact]
        public void DataUtilsKeepsByteOrderAndFlagsWhatDoesNotFit()
        {
            DataUtils dataUtils = new DataUtils();
            byte[] buf = new byte[6];
            int index = 0;
            bool missed = false;

            dataUtils.Load16Bits(ref buf, ref index, 0x1234, ref missed, true);
            dataUtils.Load32Bits(ref buf, ref index, 0x89ABCDEF, ref missed, false);
            Assert.False(missed);
            Assert.Equal(new byte[] { 0x12, 0x34, 0xEF, 0xCD, 0xAB, 0x89 }, buf);

            // No room: nothing written, the flag set
            dataUtils.Load16Bits(ref buf, ref index, 0xFFFF, ref missed, true);
            Assert.True(missed);
            Assert.Equal(6, index);
            Assert.Equal(0x89, buf[5]);

            index = 2;
            missed = false;
            Assert.Equal(0xCDEFu, dataUtils.Unload16Bits(buf, ref index, ref missed, false));
            Assert.Equal(0UL, dataUtils.Unload64Bits(buf, ref index, ref missed, false));
            Assert.True(missed);

            List<byte> list = new List<byte>();
            index = 0;
            missed = false;
            dataUtils.Load64Bits(ref list, ref index, 0x0102030405060708, ref missed, false);
            Assert.Equal(new byte[] { 8, 7, 6, 5, 4, 3, 2, 1 }, list.ToArray());

            Assert.Equal("0AFF10", dataUtils.GetStringFromBytes(new byte[] { 0x0A, 0xFF, 0x10 }));
            Assert.Equal(new byte[] { 0x0A, 0xFF }, dataUtils.GetBytesFromString("0aFF"));
            Assert.Empty(dataUtils.GetBytesFromString("ABC"));
            byte[] bits = { 0x01, 0x80, 0xF0 };
            dataUtils.ReverseByteBits(ref bits, 1, 5);
            Assert.Equal(new byte[] { 0x01, 0x01, 0x0F }, bits);
        }

        [Fact]
        public void QueueSignalsWhileItemsRemain()
        {
            QueueMgr queue = new QueueMgr("test");
            object item = null;
            queue.AddQTail(1);
            queue.AddQTail(2);

            // The reader resets the event before each take, as LibpcapThread does
            queue.qDataReadyEvent.Reset();
            Assert.True(queue.RemoveQHead(ref item));
            Assert.Equal(1, item);
            Assert.True(queue.qDataReadyEvent.WaitOne(0));

            queue.qDataReadyEvent.Reset();
            Assert.True(queue.RemoveQHead(ref item));
            Assert.False(queue.qDataReadyEvent.WaitOne(0));
            Assert.False(queue.RemoveQHead(ref item));

            queue.AddQTail(3);
            queue.ClearQ();
            Assert.Equal(0, queue.GetQLength());
            Assert.False(queue.qDataReadyEvent.WaitOne(0));
        }

        [Fact]
        public void LibpcapWorkerPausesResumesAndExits()
        {
            LibpcapThread worker = new LibpcapThread();
            Assert.True(SpinWait.SpinUntil(() => worker.threadCtrl.runningThread, 5000));

            // Exit pauses the worker, waits until it is parked, then resumes it into its exit
            Thread exit = new Thread(worker.Exit);
            exit.Start();
            Assert.True(exit.Join(5000));
            Assert.True(SpinWait.SpinUntil(() => !worker.threadCtrl.runningThread, 5000));
            Assert.True(worker.threadCtrl.CheckForThreadIdle(ThreadControl.CheckIdleModes.Paused));
        }

        [Fact]
        public void PseudoUdpPacketHasValidHeaders()
        {
            byte[] payload = { 1, 2, 3, 4, 5 };
            IPAddress addr = IPAddress.Parse("127.0.0.1");

            byte[] packet = new PsuedoUdpPacket().Make(addr, 17754, addr, 17754, payload);

            Assert.Equal(payload, Packets.Udp(packet));
            // The UDP checksum over the pseudo header and the odd-length datagram verifies too
            byte[] sum = new byte[12 + packet.Length - 20];
            Array.Copy(packet, 12, sum, 0, 8);
            sum[9] = 17;
            sum[10] = packet[24];
            sum[11] = packet[25];
            Array.Copy(packet, 20, sum, 12, packet.Length - 20);
            Assert.Equal(0, Packets.ProtocolHdrSum(sum));
        }

        private static string ChipTable(string version, string time)
        {
            string file = Path.Combine(Ui.Dir, "chips-" + version + "-" + time + ".xml");
            File.WriteAllText(file,
                "<midador><version>" + version + "</version><max_ota_packet_size>4096</max_ota_packet_size>" +
                "<max_zep_packet_size>127</max_zep_packet_size><pipe_file_device_time>Sniffer</pipe_file_device_time>" +
                "<chip_set_data><name>A</name><id>0x0A01</id><radio>BLE</radio><time>" + time + "</time><rbit>No</rbit>" +
                "<tbnr>0</tbnr><tlb>1</tlb><ttb>0</ttb><desc>a</desc>" +
                "<name>B</name><id>0x0A02</id><radio>BLE</radio><time>1</time><rbit>Yes</rbit>" +
                "<tbnr>0</tbnr><tlb>0</tlb><ttb>0</ttb><desc>b</desc></chip_set_data></midador>");
            return file;
        }

        [Fact]
        public void ChipTableReaderUsesDefaultsForBadValuesAndStopsOnAWrongVersion()
        {
            Ui.Run(() =>
            {
                Ui.Boxes.Clear();
                ConfigData.chipDataDict.Clear();

                Assert.True(new XmlDataReader().Read(ChipTable("0.0.8", "soon")));
                Assert.Equal(32u, ConfigData.chipDataDict["0A01"].time);
                Assert.Equal(1, ConfigData.chipDataDict["0A01"].trimLeadBytes);
                Assert.True(ConfigData.chipDataDict["0A02"].revBits);
                Assert.Equal(new[] { "MidaDor Warning - XmlDataReader" }, Ui.Boxes);

                ConfigData.chipDataDict.Clear();
                Assert.False(new XmlDataReader().Read(ChipTable("0.0.9", "1")));
                Assert.Empty(ConfigData.chipDataDict);
                Assert.False(new XmlDataReader().Read(Path.Combine(Ui.Dir, "no-such-table.xml")));
                Assert.Equal(3, Ui.Boxes.Count);
            });
        }

        [Fact]
        public void CommandLineSwitchesIgnoreCaseAndOneLeadingMark()
        {
            CmdLineArgs args = new CmdLineArgs();
            args.Set(new[] { "-autostart", "/RESETCFG" });
            Assert.True(args.FindArg("AutoStart"));
            Assert.True(args.FindArg("ResetCfg"));
            Assert.False(args.FindArg("RunTest"));
        }
    }
}
