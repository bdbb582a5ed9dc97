/*
 * Checks helper classes one at a time: running console commands, a named-pipe server, a UDP
 * sender, byte packing and hex conversion, a signalling queue, the libpcap worker's pause and
 * exit, pseudo IPv4/UDP packet building, the chip-table XML reader and command-line switch lookup.
 * Each test builds its own object and checks it with xunit asserts, using the packet checks in
 * Packets to verify built headers. The chip-table test runs its body through Ui.Run, so the
 * message boxes raised by bad values are closed on the shared UI thread and their captions counted
 * in Ui.Boxes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using GaldaRo;
using LansaFen;
using Xunit;

namespace MidaDor.Tests
{
    /// <summary>
    /// Being in the "Ui" collection keeps these tests from running in parallel with the window
    /// tests and ties them to UiFixture, whose disposal ends the libpcap worker after the last
    /// test.
    /// </summary>
    [Collection("Ui")]
    public class ToolboxTests
    {
        [Fact]
        public void ConsoleCommandOutputGoesToTheDebugFile()
        {
            string debugFile = Path.Combine(Environment.CurrentDirectory, "console_cmd_debug.txt");
            // Deleting first means a file left by an earlier run cannot satisfy the check below.
            File.Delete(debugFile);

            // Passing true is what sends the command's output to the debug file checked next.
            Assert.True(new ProcessUtils().RunConsoleCommand("echo hello", true));

            Assert.Equal("hello", File.ReadAllText(debugFile).Trim());

            // More output than a pipe holds, with no debug file, does not stall the command
            bool done = false;
            // seq prints 588,895 bytes here; running it on a background thread lets the test fail
            // on the join instead of hanging if the command stalls.
            Thread run = new Thread(() => done = new ProcessUtils().RunConsoleCommand("seq 1 100000", false));
            run.IsBackground = true;
            run.Start();
            Assert.True(run.Join(20000));
            Assert.True(done);
        }

        /// <summary>
        /// Byte mode, outbound only, one instance; error dialogs are switched off on the returned
        /// pipe before any test uses it.
        /// </summary>
        private static PipeInterface OpenPipe(string name, PipeOptions options)
        {
            PipeInterface pipe = new PipeInterface();
            Assert.True(pipe.ServerOpen(name, PipeDirection.Out, 1, PipeTransmissionMode.Byte, options));
            pipe.supressErrorDialogs = true;
            return pipe;
        }

        [Fact]
        public void StalledPipeWriteTimesOutThoughAnotherPipeWasMadeAndDisposed()
        {
            PipeInterface pipe = OpenPipe("stall", PipeOptions.Asynchronous);
            Assert.True(pipe.ServerConnect());
            NamedPipeClientStream reader = new NamedPipeClientStream(".", "stall", PipeDirection.In);
            reader.Connect(5000);
            // The client can finish connecting before the server notices, so this waits for the
            // server's own view.
            Assert.True(SpinWait.SpinUntil(pipe.GetPipeConnected, 5000));
            // Creating and disposing a separate instance must not affect the first pipe, whose
            // write below still has to time out.
            new PipeInterface().Dispose();

            // Nobody reads, so the write stalls until its timeout
            bool written = true;
            // A 1 MiB write on a background thread, so a write that never returns fails the join
            // rather than the run.
            Thread writer = new Thread(() => written = pipe.ServerWrite(new byte[1 << 20]));
            writer.IsBackground = true;
            writer.Start();
            Assert.True(writer.Join(20000));
            Assert.False(written);
            // A timed-out write also leaves the pipe reported as disconnected.
            Assert.False(pipe.GetPipeConnected());
            reader.Dispose();
            pipe.ServerClose();
        }

        [Fact]
        public void SynchronousPipeSendsOnceConnectedAndClosesWhileWaiting()
        {
            PipeInterface pipe = OpenPipe("sync", PipeOptions.None);
            NamedPipeClientStream reader = new NamedPipeClientStream(".", "sync", PipeDirection.In);
            // With PipeOptions.None the server's connect blocks until a client arrives, so the
            // client connects from another thread.
            new Thread(() => reader.Connect(5000)).Start();
            Assert.True(pipe.ServerConnect());
            Assert.True(pipe.GetPipeConnected());
            Assert.True(pipe.ServerWrite(new byte[] { 1, 2, 3 }));
            byte[] got = new byte[3];
            Assert.Equal(3, reader.Read(got, 0, 3));
            Assert.Equal(new byte[] { 1, 2, 3 }, got);
            reader.Dispose();

            // A close ends a wait for a client that does not come
            pipe.ServerOpen("sync", PipeDirection.Out, 1, PipeTransmissionMode.Byte, PipeOptions.None);
            pipe.supressErrorDialogs = true;
            bool connected = true;
            Thread connecting = new Thread(() => connected = pipe.ServerConnect());
            connecting.IsBackground = true;
            connecting.Start();
            // Time for the connect to start waiting
            Thread.Sleep(200);
            // The close comes from a third thread because the connecting thread is blocked in
            // ServerConnect.
            Thread closing = new Thread(() => pipe.ServerClose());
            closing.IsBackground = true;
            closing.Start();
            Assert.True(closing.Join(5000));
            Assert.True(connecting.Join(5000));
            Assert.False(connected);

            // A connect that fails leaves writes failing, not seeming to succeed
            Assert.False(pipe.ServerConnect());
            Assert.False(pipe.ServerWrite(new byte[] { 1 }));
        }

        [Fact]
        public void UdpSenderReportsItsPortAndClosesItsSockets()
        {
            UdpSend send = new UdpSend();
            // The socket is private, so reflection reads it to check that each replaced UdpClient
            // is closed, which the asserts detect as a null Client.
            FieldInfo clientField = typeof(UdpSend).GetField("udpClient", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.True(send.Setup("127.0.0.1", 17755));
            Assert.Equal(17755, send.GetPort());
            UdpClient first = (UdpClient)clientField.GetValue(send);

            // A second setup and a close each close the socket that was in use
            Assert.True(send.Setup("127.0.0.1", 17756));
            Assert.Null(first.Client);
            UdpClient second = (UdpClient)clientField.GetValue(send);
            Assert.True(send.Close());
            Assert.Null(second.Client);
            send.Dispose();
        }

        [Fact]
        public void DataUtilsKeepsByteOrderAndFlagsWhatDoesNotFit()
        {
            DataUtils dataUtils = new DataUtils();
            byte[] buf = new byte[6];
            int index = 0;
            bool missed = false;

            // true writes most significant byte first (12 34) and false least first (EF CD AB 89);
            // index moves to 2, then 6.
            dataUtils.Load16Bits(ref buf, ref index, 0x1234, ref missed, true);
            dataUtils.Load32Bits(ref buf, ref index, 0x89ABCDEF, ref missed, false);
            Assert.False(missed);
            Assert.Equal(new byte[] { 0x12, 0x34, 0xEF, 0xCD, 0xAB, 0x89 }, buf);

            // No room: nothing written, the flag set
            dataUtils.Load16Bits(ref buf, ref index, 0xFFFF, ref missed, true);
            Assert.True(missed);
            Assert.Equal(6, index);
            // Index and the last byte are unchanged.
            Assert.Equal(0x89, buf[5]);

            index = 2;
            missed = false;
            // From index 2 the little-endian read of EF CD gives 0xCDEF and leaves index at 4.
            Assert.Equal(0xCDEFu, dataUtils.Unload16Bits(buf, ref index, ref missed, false));
            // Only two bytes remain, so the 8-byte read gives 0 and sets the flag.
            Assert.Equal(0UL, dataUtils.Unload64Bits(buf, ref index, ref missed, false));
            Assert.True(missed);

            List<byte> list = new List<byte>();
            index = 0;
            missed = false;
            // The list overload appends, here least significant byte first.
            dataUtils.Load64Bits(ref list, ref index, 0x0102030405060708, ref missed, false);
            Assert.Equal(new byte[] { 8, 7, 6, 5, 4, 3, 2, 1 }, list.ToArray());

            Assert.Equal("0AFF10", dataUtils.GetStringFromBytes(new byte[] { 0x0A, 0xFF, 0x10 }));
            Assert.Equal(new byte[] { 0x0A, 0xFF }, dataUtils.GetBytesFromString("0aFF"));
            // An odd-length string gives an empty array.
            Assert.Empty(dataUtils.GetBytesFromString("ABC"));
            byte[] bits = { 0x01, 0x80, 0xF0 };
            dataUtils.ReverseByteBits(ref bits, 1, 5);
            // Byte 0 is left alone; bytes 1 and 2 are bit-mirrored, 0x80 to 0x01 and 0xF0 to 0x0F.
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
            // Item 2 is still queued, so the take sets the event again.
            Assert.True(queue.qDataReadyEvent.WaitOne(0));

            queue.qDataReadyEvent.Reset();
            Assert.True(queue.RemoveQHead(ref item));
            // After the last item is taken the event stays reset, and a take from the empty queue
            // returns false.
            Assert.False(queue.qDataReadyEvent.WaitOne(0));
            Assert.False(queue.RemoveQHead(ref item));

            queue.AddQTail(3);
            queue.ClearQ();
            Assert.Equal(0, queue.GetQLength());
            // Clearing empties the queue without leaving the event set.
            Assert.False(queue.qDataReadyEvent.WaitOne(0));
        }

        [Fact]
        public void LibpcapWorkerPausesResumesAndExits()
        {
            LibpcapThread worker = new LibpcapThread();
            // The constructor starts the worker; wait until it reports running.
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

            // Destination port 17754 is the port Packets.Udp requires.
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

        private static string ChipTable(string version, string time, string radio = "BLE")
        {
            // Version, time and radio go into the name so each variant gets its own file.
            string file = Path.Combine(Ui.Dir, "chips-" + version + "-" + time + "-" + radio + ".xml");
            // Chip A takes the given radio and time with reversed bits off and one lead byte
            // trimmed; chip B is fixed BLE, time 1, bits reversed.
            File.WriteAllText(file,
                "<midador><version>" + version + "</version><max_ota_packet_size>4096</max_ota_packet_size>" +
                "<max_zep_packet_size>127</max_zep_packet_size><pipe_file_device_time>Sniffer</pipe_file_device_time>" +
                "<chip_set_data><name>A</name><id>0x0A01</id><radio>" + radio + "</radio><time>" + time + "</time><rbit>No</rbit>" +
                "<tbnr>0</tbnr><tlb>1</tlb><ttb>0</ttb><desc>a</desc>" +
                "<name>B</name><id>0x0A02</id><radio>BLE</radio><time>1</time><rbit>Yes</rbit>" +
                "<tbnr>0</tbnr><tlb>0</tlb><ttb>0</ttb><desc>b</desc></chip_set_data></midador>");
            return file;
        }

        [Fact]
        public void ChipTableReaderUsesDefaultsForBadValuesAndStopsOnAWrongVersion()
        {
            // On the UI thread the reader's message boxes are closed and their captions collected
            // instead of blocking.
            Ui.Run(() =>
            {
                Ui.Boxes.Clear();
                ConfigData.chipDataDict.Clear();

                Assert.True(new XmlDataReader().Read(ChipTable("0.0.8", "soon")));
                // "soon" is not a number, so time falls back to 32 and one warning box is shown.
                Assert.Equal(32u, ConfigData.chipDataDict["0A01"].time);
                Assert.Equal(1, ConfigData.chipDataDict["0A01"].trimLeadBytes);
                Assert.True(ConfigData.chipDataDict["0A02"].revBits);
                Assert.Equal(new[] { "MidaDor Warning - XmlDataReader" }, Ui.Boxes);

                // A radio it does not know gets the default, and the chips after it are read
                ConfigData.chipDataDict.Clear();
                Assert.True(new XmlDataReader().Read(ChipTable("0.0.8", "1", "Morse")));
                // An unknown radio falls back to Registers16_8.
                Assert.Equal(CebalShared.RadioType.Registers16_8, ConfigData.chipDataDict["0A01"].radioType);
                Assert.True(ConfigData.chipDataDict["0A02"].revBits);

                ConfigData.chipDataDict.Clear();
                // A different version fails the read and stores no chips.
                Assert.False(new XmlDataReader().Read(ChipTable("0.0.9", "1")));
                Assert.Empty(ConfigData.chipDataDict);
                Assert.False(new XmlDataReader().Read(Path.Combine(Ui.Dir, "no-such-table.xml")));
                // Boxes is cleared only at the start, so this counts boxes from all four reads.
                Assert.Equal(5, Ui.Boxes.Count);
            });
        }

        [Fact]
        public void CommandLineSwitchesIgnoreCaseAndOneLeadingMark()
        {
            CmdLineArgs args = new CmdLineArgs();
            // One leading '-' or '/' is stripped and case is ignored when switches are matched.
            args.Set(new[] { "-autostart", "/RESETCFG" });
            Assert.True(args.FindArg("AutoStart"));
            Assert.True(args.FindArg("ResetCfg"));
            Assert.False(args.FindArg("RunTest"));
        }
    }
}
