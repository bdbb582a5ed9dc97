/*
 * Drives the MidaDor window against fake boards and checks what reaches each output: a named pipe
 * read on its own thread, a UDP listener on loopback, and pcap files decoded back to ZEP frames
 * through Packets. Each test that opens a window builds boards with Ui.Boards, opens the window
 * with Ui.NewWindow and closes it again, mostly in a finally block. Dialogs are answered by
 * handlers registered with Ui.OnDialog before the click that opens them. Asynchronous results are
 * awaited with Ui.Pump, and shown message boxes and log text are read back through Ui.Boxes and
 * Ui.LogText.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using LansaFen;
using MidaDor.Properties;
using Xunit;

namespace MidaDor.Tests
{
    /// <summary>
    /// Sharing the Ui collection with CebalTests keeps xUnit from running these tests in parallel
    /// with each other or with CebalTests. This matters because deviceList, Settings.Default and
    /// SharedAppObjs are static, and the pipe name and UDP port are fixed.
    /// </summary>
    [Collection("Ui")]
    public class MainWindowTests
    {
        /// <summary>
        /// Hex frames that the decoded output is compared against byte for byte.
        /// </summary>
        public const string Beacon = "00 80 01 34 12 00 00 FF CF 00 00 A0 13";
        public const string Data = "61 88 02 34 12 00 00 01 00 00 01 02 03 04 57 6C";
        public const string Ack = "02 00 02 AA 96";
        // 129 bytes: more than the 127 a ZEP packet holds, less once four are trimmed
        public static readonly string Long = "41 88 03" + new string('x', 126).Replace("x", " 5A");

        private static string[] ThreePackets()
        {
            // A board given this list sends Beacon, Data and Ack in that order, so on a fresh
            // output they carry packet numbers 1, 2 and 3.
            return new string[] { Ui.Raw(1000000, Beacon), Ui.Raw(1000100, Data), Ui.Raw(1000200, Ack) };
        }

        private static void ShowDevices(MidaDor win)
        {
            // DoEvents handles the pending window messages so the device table is in place before
            // its cells are read.
            Ui.ClickMenu(win, "tsmiDeviceConfig");
            Application.DoEvents();
        }

        /// <summary>
        /// Column 0 of a device row is its selection check box.
        /// </summary>
        private static void Select(MidaDor win, int deviceNum)
        {
            ((CheckBox)Ui.DevCell(win, 0, deviceNum)).Checked = true;
        }

        /// <summary>
        /// Column 9 is the row's own start/stop button, which starts or stops that one device,
        /// unlike btnStartStop.
        /// </summary>
        private static void StartStop(MidaDor win, int deviceNum)
        {
            ((Button)Ui.DevCell(win, 9, deviceNum)).PerformClick();
        }

        private static string State(MidaDor win, string box)
        {
            return Ui.Find<TextBox>(win, box).Text;
        }

        /// <summary>
        /// The main button shows StartStr only when no capture is running, so its text serves as
        /// the stopped check.
        /// </summary>
        private static bool Stopped(MidaDor win)
        {
            return Ui.Find<Button>(win, "btnStartStop").Text == SharedAppObjs.StartStr;
        }

        /// <summary>
        /// Removes any earlier copy so that reads see only this run's output. File.Delete does not
        /// fail when the file is absent.
        /// </summary>
        private static string TempFile(string name)
        {
            string file = Path.Combine(Ui.Dir, name);
            File.Delete(file);
            return file;
        }

        [Fact]
        public void WindowListsTheBoardsWithTheirChips()
        {
            Ui.Run(() =>
            {
                Ui.Boards("list", "1001 0004", new string[0], "1002 0005", new string[0], "1003 0999", new string[0]);
                MidaDor win = Ui.NewWindow();
                try
                {
                    Assert.Equal(3, MidaDor.deviceList.Count);
                    Assert.Equal(0x1002u, MidaDor.deviceList[1].deviceId);
                    Assert.Equal("IEEE 802.15.4", MidaDor.deviceList[0].deviceChip);
                    Assert.Equal(CebalShared.RadioType.BLE, MidaDor.deviceList[1].chipData.radioType);
                    // A BLE board is listed on channel 37.
                    Assert.Equal(37, MidaDor.deviceList[1].channelNum);
                    Assert.True(MidaDor.deviceList[0].usableDevice);
                    // A chip missing from the table is listed but cannot be used
                    Assert.False(MidaDor.deviceList[2].usableDevice);
                    // Column 3 shows the board text found at discovery.
                    Assert.Equal("Board4", Ui.DevCell(win, 3, 2).Text);
                    // Start stays disabled while no device is selected.
                    Assert.False(Ui.Find<Button>(win, "btnStartStop").Enabled);

                    // Find Devices lists the boards there are now
                    Ui.Boards("list1", "1005 0004", new string[0]);
                    Ui.ClickMenu(win, "tsmiFindDevices");
                    // The list is rebuilt rather than appended to, so only the new board remains.
                    Assert.Single(MidaDor.deviceList);
                    Assert.Equal(0x1005u, MidaDor.deviceList[0].deviceId);
                }
                finally
                {
                    Ui.Close(win);
                }
            });
        }

        [Fact]
        public void PipeReaderGetsAPcapStreamOfZepPackets()
        {
            Ui.Run(() =>
            {
                Ui.Boards("pipe", "1001 0004", ThreePackets(), "1002 0004", ThreePackets());
                MidaDor win = Ui.NewWindow();
                try
                {
                    ShowDevices(win);
                    Select(win, 0);
                    Select(win, 1);
                    StartStop(win, 0);
                    // With pipe output, the state reads Connecting until a reader attaches to the
                    // pipe named MidaDor.
                    Assert.Equal("Connecting", State(win, "tbOutState"));

                    // The reader connects while board 0 runs; board 1 is started once board 0 has
                    // sent all its packets
                    MemoryStream received = new MemoryStream();
                    NamedPipeClientStream reader = new NamedPipeClientStream(".", "MidaDor", PipeDirection.In);
                    // Connect blocks, so it runs on its own thread. CopyTo returns only once the
                    // server end closes, which the Join below waits for.
                    Thread readThread = new Thread(() => { reader.Connect(5000); reader.CopyTo(received); });
                    readThread.Start();
                    Assert.True(Ui.Pump(() => State(win, "tbOutState") == "Open"));
                    // Board 1 starts only after board 0 has sent all three packets, so the two
                    // boards' records do not interleave.
                    Assert.True(Ui.Pump(() => MidaDor.deviceList[0].packets == 3));
                    StartStop(win, 1);
                    Assert.True(Ui.Pump(() => MidaDor.deviceList[1].packets == 3));

                    // The main button stops the running devices and closes the pipe, which ends
                    // the reader's CopyTo.
                    Ui.Find<Button>(win, "btnStartStop").PerformClick();
                    Assert.True(Stopped(win));
                    Assert.Equal("Closed", State(win, "tbOutState"));
                    Assert.True(readThread.Join(5000));

                    // Board 0's packets written before the reader connected are dropped, the rest
                    // arrive; board 1's all arrive, last and numbered after board 0's
                    List<byte[]> packets = Packets.Pcap(received.ToArray());
                    // At least three, not an exact count, because how many of board 0's packets
                    // were lost depends on when the reader connected.
                    Assert.True(packets.Count >= 3);
                    for (int i = 0; i < 3; i++)
                    {
                        // The last three records are board 1's, on channel 18 with id 0x1002 and
                        // packet numbers 4 to 6, following board 0's 1 to 3.
                        byte[] frame = Packets.Zep(Packets.Udp(packets[packets.Count - 3 + i]), 18, 0x1002, (uint)(4 + i));
                        Assert.Equal(Packets.Hex(new[] { Beacon, Data, Ack }[i]), frame);
                    }
                    // No message box may have been shown at any point in the run.
                    Assert.Empty(Ui.Boxes);
                }
                finally
                {
                    Ui.Close(win);
                }
            });
        }

        [Fact]
        public void FileAfterAPipeLeftOpenGetsItsOwnHeaderAndThePipeCloses()
        {
            Ui.Run(() =>
            {
                Ui.Boards("leftopen", "1001 0004", ThreePackets());
                MidaDor win = Ui.NewWindow();
                string file = TempFile("afterpipe.pcap");
                try
                {
                    // Keeps the pipe open across stops so that one reader receives several
                    // captures.
                    Settings.Default.Pipe_LeaveOpen = true;
                    ShowDevices(win);
                    Select(win, 0);
                    Ui.Find<Button>(win, "btnStartStop").PerformClick();
                    MemoryStream received = new MemoryStream();
                    NamedPipeClientStream reader = new NamedPipeClientStream(".", "MidaDor", PipeDirection.In);
                    Thread readThread = new Thread(() => { reader.Connect(5000); reader.CopyTo(received); });
                    readThread.Start();
                    Assert.True(Ui.Pump(() => State(win, "tbOutState") == "Open"));
                    Ui.Find<Button>(win, "btnStartStop").PerformClick();
                    // The packet counts posted by the stopped capture land before the next click
                    Application.DoEvents();

                    // A second capture reaches the reader through the pipe still open
                    Ui.Find<Button>(win, "btnStartStop").PerformClick();
                    Assert.True(Ui.Pump(() => MidaDor.deviceList[0].packets == 3));
                    Ui.Find<Button>(win, "btnStartStop").PerformClick();
                    Application.DoEvents();
                    // The pipe is still Open after the stop because of Pipe_LeaveOpen.
                    Assert.Equal("Open", State(win, "tbOutState"));

                    Settings.Default.File_FileName = file;
                    // Switching to file output closes the lingering pipe, which lets the reader
                    // thread finish.
                    Ui.ClickMenu(win, "tsmiOutFile");
                    Assert.Equal("Closed", State(win, "tbOutState"));
                    Assert.True(readThread.Join(5000));
                    Assert.True(Packets.Pcap(received.ToArray()).Count >= 3);

                    Ui.Find<Button>(win, "btnStartStop").PerformClick();
                    Assert.True(Ui.Pump(() => MidaDor.deviceList[0].packets == 3));
                    Ui.Find<Button>(win, "btnStartStop").PerformClick();
                    List<byte[]> packets = Packets.Pcap(File.ReadAllBytes(file));
                    // Exactly three records, with the first numbered 1. The file got its own
                    // header and numbering instead of continuing the pipe's.
                    Assert.Equal(3, packets.Count);
                    Assert.Equal(Packets.Hex(Beacon), Packets.Zep(Packets.Udp(packets[0]), 18, 0x1001, 1));
                }
                finally
                {
                    Ui.Close(win);
                }
            });
        }

        [Fact]
        public void SocketOutputSendsZepPacketsToTheAddress()
        {
            Ui.Run(() =>
            {
                Ui.Boards("socket", "1001 0004", ThreePackets());
                UdpClient listener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 17754));
                MidaDor win = Ui.NewWindow();
                try
                {
                    Ui.ClickMenu(win, "tsmiOutSocket");
                    // The output text names the socket mode and the address the listener is bound
                    // to.
                    Assert.StartsWith("Socket: Stand Alone 127.0.0.1:17754", State(win, "tbOutput"));
                    ShowDevices(win);
                    Select(win, 0);
                    Ui.Find<Button>(win, "btnStartStop").PerformClick();
                    // The input state reads Running as soon as the click returns, before any
                    // packet arrives.
                    Assert.Equal("Running", State(win, "tbInState"));
                    Assert.True(Ui.Pump(() => listener.Available > 0 && MidaDor.deviceList[0].packets == 3));
                    // The counter text is updated after the packets are counted, so it is waited
                    // on separately. The Assert reports a mismatch if the wait timed out.
                    Ui.Pump(() => State(win, "tbPackets") == "3");
                    Assert.Equal("3", State(win, "tbPackets"));

                    IPEndPoint from = null;
                    // A datagram is handed to Zep directly, while pcap records first pass through
                    // Packets.Udp.
                    Assert.Equal(Packets.Hex(Beacon), Packets.Zep(listener.Receive(ref from), 18, 0x1001, 1));
                    Assert.Equal(Packets.Hex(Data), Packets.Zep(listener.Receive(ref from), 18, 0x1001, 2));
                    Ui.Find<Button>(win, "btnStartStop").PerformClick();
                    Assert.True(Stopped(win));
                }
                finally
                {
                    Ui.Close(win);
                    listener.Close();
                }
            });
        }

        [Fact]
        public void FileOutputWritesAPcapFileOfZepPackets()
        {
            Ui.Run(() =>
            {
                Ui.Boards("file", "1001 0004", ThreePackets());
                MidaDor win = Ui.NewWindow();
                string file = TempFile("out.pcap");
                try
                {
                    Settings.Default.File_FileName = file;
                    Ui.ClickMenu(win, "tsmiOutFile");
                    ShowDevices(win);
                    Select(win, 0);
                    // Channel 15 for this board
                    ((ComboBox)Ui.DevCell(win, 6, 0)).SelectedIndex = 4;
                    Ui.Find<Button>(win, "btnStartStop").PerformClick();
                    // The output menu is locked while a capture runs.
                    Assert.False(Ui.FindMenu(win.MainMenuStrip.Items, "tsmiOutPipe").Enabled);
                    Assert.True(Ui.Pump(() => MidaDor.deviceList[0].packets == 3));
                    Ui.Find<Button>(win, "btnStartStop").PerformClick();
                    Assert.True(Stopped(win));

                    List<byte[]> packets = Packets.Pcap(File.ReadAllBytes(file));
                    Assert.Equal(3, packets.Count);
                    for (int i = 0; i < 3; i++)
                    {
                        // A fresh file numbers its packets from 1 and carries channel 15 for this
                        // board.
                        byte[] frame = Packets.Zep(Packets.Udp(packets[i]), 15, 0x1001, (uint)(i + 1));
                        Assert.Equal(Packets.Hex(new[] { Beacon, Data, Ack }[i]), frame);
                    }
                }
                finally
                {
                    Ui.Close(win);
                }
            });
        }

        [Fact]
        public void PacketLimitStopsCaptureByItself()
        {
            Ui.Run(() =>
            {
                Ui.Boards("limit", "1001 0004", ThreePackets());
                MidaDor win = Ui.NewWindow();
                string file = TempFile("limit.pcap");
                try
                {
                    Settings.Default.File_FileName = file;
                    // A limit of 2, below the board's 3 packets, must stop the capture with
                    // exactly two records written.
                    Settings.Default.Pipe_MaxAutoStopPackets = 2;
                    Ui.ClickMenu(win, "tsmiOutFile");
                    ShowDevices(win);
                    Select(win, 0);
                    Ui.Find<Button>(win, "btnStartStop").PerformClick();

                    Assert.True(Ui.Pump(() => Stopped(win)));
                    Assert.Equal(SharedAppObjs.InRunState.STOPPED, MidaDor.deviceList[0].inRunState);
                    Assert.Equal(2, Packets.Pcap(File.ReadAllBytes(file)).Count);
                }
                finally
                {
                    Ui.Close(win);
                }
            });
        }

        [Fact]
        public void OutputThatFailsToOpenLeavesTheDeviceStopped()
        {
            Ui.Run(() =>
            {
                Ui.Boards("nofile", "1001 0004", ThreePackets(), "1002 0004", ThreePackets());
                MidaDor win = Ui.NewWindow();
                try
                {
                    // The folder does not exist, so opening the output file fails.
                    Settings.Default.File_FileName = Path.Combine(Ui.Dir, "no-such-folder", "out.pcap");
                    Ui.ClickMenu(win, "tsmiOutFile");
                    ShowDevices(win);
                    Select(win, 0);
                    Select(win, 1);
                    Ui.Find<Button>(win, "btnStartStop").PerformClick();

                    // One error for the one Start, not one per device
                    Assert.Single(Ui.Boxes, "MidaDor Error - FileMgr");
                    Assert.True(Stopped(win));
                    // Both selected devices end STOPPED and the output stays Closed.
                    Assert.Equal(SharedAppObjs.InRunState.STOPPED, MidaDor.deviceList[0].inRunState);
                    Assert.Equal(SharedAppObjs.InRunState.STOPPED, MidaDor.deviceList[1].inRunState);
                    Assert.Equal("Closed", State(win, "tbOutState"));
                }
                finally
                {
                    Ui.Close(win);
                }
            });
        }

        [Fact]
        public void BoardProblemIsShownAndTheDeviceStopped()
        {
            Ui.Run(() =>
            {
                // With a null packet list the board fails after Start, which is what the asserts
                // below expect.
                Ui.Boards("problem", "1001 0004", null);
                Settings.Default.File_FileName = TempFile("problem.pcap");
                MidaDor win = Ui.NewWindow();
                try
                {
                    Settings.Default.File_FileName = TempFile("problem.pcap");
                    Ui.ClickMenu(win, "tsmiOutFile");
                    ShowDevices(win);
                    Select(win, 0);
                    StartStop(win, 0);

                    Assert.True(Ui.Pump(() => Ui.Boxes.Contains("MidaDor Error - MidaDor")));
                    Assert.True(Stopped(win));
                    // Column 8 of the row shows the device's state text.
                    Assert.Equal("Stop", Ui.DevCell(win, 8, 0).Text);
                    Assert.Contains("SnifferThreadAbort", Ui.LogText());
                }
                finally
                {
                    Ui.Close(win);
                }
            });
        }

        [Fact]
        public void RegisterFileIsLoadedBeforeTheStart()
        {
            Ui.Run(() =>
            {
                string[] packets = ThreePackets();
                // Four packets: the usual three plus Long as the fourth.
                Array.Resize(ref packets, 4);
                packets[3] = Ui.Raw(1000300, Long);
                // Chip 0003 opens RegOptions (see EveryDialogOpens), and Start first loads the
                // register file named in the device's settings.
                Ui.Boards("prs", "1003 0003", packets);
                MidaDor win = Ui.NewWindow();
                try
                {
                    Settings.Default.File_FileName = TempFile("prs.pcap");
                    Ui.ClickMenu(win, "tsmiOutFile");
                    ShowDevices(win);
                    Select(win, 0);

                    // A register file that is not there stops the start
                    MidaDor.deviceList[0].registers.fileName = Path.Combine(Ui.Dir, "missing.prs");
                    StartStop(win, 0);
                    Assert.Contains("MidaDor Error - PrsFileParser", Ui.Boxes);
                    Assert.Equal(SharedAppObjs.InRunState.STOPPED, MidaDor.deviceList[0].inRunState);

                    // With 15.4g autodetect on, two lead bytes of each packet are dropped, and the
                    // chip drops two trail bytes
                    string prs = Path.Combine(Ui.Dir, "test.prs");
                    // Each line reads id|register|value|info, and the # line adds no entry. The
                    // asserted regs put the register in the high byte and the value in the low:
                    // 0026 with 20 gives 0x2620, and 000C with 5A gives 0x0C5A.
                    File.WriteAllLines(prs, new[] { "# id|register|value|info", "PKT_CFG2|0026|20|15.4g on", "FREQ|000C|5A|" });
                    MidaDor.deviceList[0].registers.fileName = prs;
                    MidaDor.deviceList[0].registers.autoDetect15_4g = true;
                    MidaDor.deviceList[0].chipData.trimTrailBytes = 2;
                    StartStop(win, 0);
                    Assert.True(Ui.Pump(() => MidaDor.deviceList[0].packets == 4));
                    Assert.Equal(new uint[] { 0x2620, 0x0C5A }, MidaDor.deviceList[0].registers.regs);
                    // The two dropped lead bytes are counted in trimLeadBytesTotal.
                    Assert.Equal(2u, MidaDor.deviceList[0].trimLeadBytesTotal);
                    StartStop(win, 0);

                    List<byte[]> sent = Packets.Pcap(File.ReadAllBytes(Settings.Default.File_FileName));
                    // No output error is shown, not even for the 129-byte frame.
                    Assert.Empty(Ui.Boxes.FindAll(box => box.Contains("WiresharkInterface")));
                    // A frame longer than a ZEP packet holds is sent with its header once trimmed
                    // to fit
                    for (int i = 1; i < 4; i += 2)
                    {
                        // The loop checks i = 1 and 3, that is Data and Long, as packet numbers 2
                        // and 4. Each expected frame drops two lead and two trail bytes: Data's 16
                        // bytes become 12, and Long's 129 become 125, which fits within 127.
                        byte[] frame = Packets.Hex(i == 1 ? Data : Long);
                        byte[] trimmed = new byte[frame.Length - 4];
                        Array.Copy(frame, 2, trimmed, 0, trimmed.Length);
                        // This chip's packets are expected on channel 0.
                        Assert.Equal(trimmed, Packets.Zep(Packets.Udp(sent[i]), 0, 0x1003, (uint)(i + 1)));
                    }
                }
                finally
                {
                    Ui.Close(win);
                }
            });
        }

        /// <summary>
        /// A PSD record: info byte, packet number, timestamp, then the payload area (its 16-bit
        /// length, a length byte and the frame) and the FCS.
        /// </summary>
        private static byte[] PsdRecord(int payloadLength, ulong time, string frameHex)
        {
            byte[] frame = Packets.Hex(frameHex);
            // Layout: info byte, 4-byte packet number, 8-byte timestamp, the payload area and 2
            // FCS bytes. With payloadLength 30 that is 45 bytes, and the info byte, packet number
            // and FCS are left zero.
            byte[] record = new byte[1 + 4 + 8 + payloadLength + 2];
            Array.Copy(BitConverter.GetBytes(time), 0, record, 5, 8);
            // Only the first byte of the 16-bit length at offsets 13 and 14 is set, to the frame
            // length plus its length byte. For Data's 16 bytes this gives 17 at offset 13 and 16
            // at offset 15, with the frame filling offsets 16 to 31, inside the 30-byte area.
            record[13] = (byte)(frame.Length + 1);
            record[15] = (byte)frame.Length;
            Array.Copy(frame, 0, record, 16, frame.Length);
            return record;
        }

        [Fact]
        public void PsdFileIsSentToTheOutput()
        {
            Ui.Run(() =>
            {
                Ui.Boards("psd", "1001 0004", ThreePackets());
                MidaDor win = Ui.NewWindow();
                string psd = TempFile("capture.psd");
                string file = TempFile("psd.pcap");
                try
                {
                    MemoryStream psdData = new MemoryStream();
                    // Data comes before Beacon here, so the first pcap record must decode to Data.
                    foreach (byte[] record in new[] { PsdRecord(30, 5000000, Data), PsdRecord(30, 5000100, Beacon) })
                        psdData.Write(record, 0, record.Length);
                    File.WriteAllBytes(psd, psdData.ToArray());
                    // Another program has the file open for reading
                    FileStream other = new FileStream(psd, FileMode.Open, FileAccess.Read, FileShare.Read);
                    Settings.Default.File_FileName = file;
                    Ui.ClickMenu(win, "tsmiOutFile");

                    // Registered before the menu click so that it answers the modal dialog the
                    // click opens.
                    Ui.OnDialog<SendPsdFile>(dialog =>
                    {
                        Ui.Find<TextBox>(dialog, "tbPsdFilename").Text = psd;
                        // Payload length 30 matches the records built by PsdRecord.
                        Ui.Find<TextBox>(dialog, "tbPayloadLength").Text = "30";
                        Ui.Find<ComboBox>(dialog, "cbChipId").SelectedItem = "IEEE 802.15.4";
                        Ui.Find<Button>(dialog, "btnSendFile").PerformClick();
                    });
                    Ui.ClickMenu(win, "tsmiSendPsdFile");
                    Assert.True(Ui.Pump(() => Ui.Boxes.Contains("MidaDor Info - PsdFileParser")));
                    // The output closes by itself once the file has been sent.
                    Assert.True(Ui.Pump(() => State(win, "tbOutState") == "Closed"));
                    // The other reader's handle stays open until the send is over, so the send has
                    // to cope with a file open elsewhere for reading.
                    other.Dispose();

                    string log = Ui.LogText();
                    Assert.Contains("PSD File Sent Successfully", log);
                    Assert.Contains("Total Messages = 2", log);
                    List<byte[]> packets = Packets.Pcap(File.ReadAllBytes(file));
                    Assert.Equal(2, packets.Count);
                    // PSD packets carry device id 0 and the default channel 18.
                    Assert.Equal(Packets.Hex(Data), Packets.Zep(Packets.Udp(packets[0]), 18, 0, 1));
                    // After the send, input is back to Sniffer and the send menu is enabled again.
                    Assert.Equal(SharedAppObjs.DataInType.Sniffer, SharedAppObjs.dataInType);
                    Assert.True(Ui.FindMenu(win.MainMenuStrip.Items, "tsmiSendPsdFile").Enabled);
                }
                finally
                {
                    Ui.Close(win);
                }
            });
        }

        [Fact]
        public void PsdFileWithoutANameIsRefused()
        {
            Ui.Run(() =>
            {
                Ui.Boards("psdname", "1001 0004", ThreePackets());
                MidaDor win = Ui.NewWindow();
                try
                {
                    Ui.ClickMenu(win, "tsmiOutFile");
                    bool sent = true;
                    Ui.OnDialog<SendPsdFile>(dialog =>
                    {
                        Ui.Find<TextBox>(dialog, "tbPsdFilename").Text = "";
                        Ui.Find<Button>(dialog, "btnSendFile").PerformClick();
                        // Read before Cancel closes the dialog. A refused send leaves sendFileData
                        // false.
                        sent = dialog.sendFileData;
                        Ui.Find<Button>(dialog, "btnCancel").PerformClick();
                    });
                    Ui.ClickMenu(win, "tsmiSendPsdFile");

                    Assert.False(sent);
                    Assert.Contains("MidaDor Error - SendPsdFile", Ui.Boxes);
                    Assert.Contains("PSD Filename Is Not Selected", Ui.LogText());
                    // Nothing was sent, so the output never opened.
                    Assert.Equal("Closed", State(win, "tbOutState"));
                }
                finally
                {
                    Ui.Close(win);
                }
            });
        }

        [Fact]
        public void SettingsSurviveARestartAndResetCfgClearsThem()
        {
            Ui.Run(() =>
            {
                Ui.Boards("settings", "1001 0004", ThreePackets(), "1002 0005", ThreePackets());
                MidaDor win = Ui.NewWindow();
                ShowDevices(win);
                Select(win, 1);
                // Picks channel index 1 and an initiator address for device 1. The dialog is
                // opened by that row's options button, clicked next.
                Ui.OnDialog<BleOptions>(dialog =>
                {
                    Ui.Find<ComboBox>(dialog, "cbBleChannel").SelectedIndex = 1;
                    Ui.Find<CheckBox>(dialog, "cbUseInitAddr").Checked = true;
                    Ui.Find<TextBox>(dialog, "tbInitAddr").Text = "0A0B0C0D0E0F";
                    Ui.Find<Button>(dialog, "btnOk").PerformClick();
                });
                ((Button)Ui.DevCell(win, 6, 1)).PerformClick();
                Ui.ClickMenu(win, "tsmiOutSocket");
                // Closing the window saves the settings that Reload and the next window read back.
                Ui.Close(win);

                Settings.Default.Reload();
                win = Ui.NewWindow(SharedAppObjs.RunMode.NORMAL, false);
                Assert.False(MidaDor.deviceList[0].userSelected);
                Assert.True(MidaDor.deviceList[1].userSelected);
                // Channel index 1 is stored as channel 38.
                Assert.Equal(38, MidaDor.deviceList[1].channelNum);
                Assert.True(MidaDor.deviceList[1].ble.useInitAddr);
                Assert.Equal(Packets.Hex("0A0B0C0D0E0F"), MidaDor.deviceList[1].ble.initAddr);
                Assert.Equal(SharedAppObjs.DataOutType.Socket, SharedAppObjs.dataOutType);
                // tbSelected shows how many devices are selected.
                Assert.Equal("1", State(win, "tbSelected"));
                Ui.Close(win);

                Settings.Default.Reload();
                // RESET_CFG starts from defaults: nothing selected, channel 37 and pipe output.
                win = Ui.NewWindow(SharedAppObjs.RunMode.RESET_CFG, false);
                Assert.False(MidaDor.deviceList[1].userSelected);
                Assert.Equal(37, MidaDor.deviceList[1].channelNum);
                Assert.Equal(SharedAppObjs.DataOutType.Pipe, SharedAppObjs.dataOutType);
                Ui.Close(win);
            });
        }

        [Fact]
        public void AutoStartStartsTheSelectedDevices()
        {
            Ui.Run(() =>
            {
                Ui.Boards("auto", "1001 0004", ThreePackets());
                // Starts from cleared settings so that only the values set below apply.
                Ui.ResetSettings();
                // One stored device row for the board with id 1001, marked selected, so AUTO_START
                // has a device to start.
                Settings.Default.Dev_UserSettings = new System.Collections.Specialized.StringCollection { "1001|True|18||False|False|000000000000" };
                Settings.Default.Main_DataOutType = "File";
                Settings.Default.File_FileName = TempFile("auto.pcap");
                // There is no click: AUTO_START begins capture as the window opens.
                MidaDor win = Ui.NewWindow(SharedAppObjs.RunMode.AUTO_START, false);
                try
                {
                    Assert.True(Ui.Pump(() => MidaDor.deviceList[0].packets == 3));
                    Assert.Equal(SharedAppObjs.InRunState.RUNNING, MidaDor.deviceList[0].inRunState);
                }
                finally
                {
                    Ui.Close(win);
                }
            });
        }

        [Fact]
        public void SelectAllMenuOfTheDeviceTableChecksTheUsableDevices()
        {
            Ui.Run(() =>
            {
                Ui.Boards("selectall", "1001 0004", ThreePackets(), "1002 0005", ThreePackets(), "1003 0999", ThreePackets());
                MidaDor win = Ui.NewWindow();
                try
                {
                    ShowDevices(win);
                    DevConfig devConfig = Ui.Dev(win);
                    // Selecting and unselecting all are items of the table's context menu.
                    ContextMenuStrip menu = Ui.Find<TableLayoutPanel>(devConfig, "tLPDeviceConfig").ContextMenuStrip;
                    Assert.NotNull(menu);

                    menu.Items["tsmiSelectAllDevices"].PerformClick();
                    // Two of the three are selected, because the board with chip 0999 is not
                    // usable and is skipped.
                    Assert.Equal(2, devConfig.GetSelectedDevices());
                    Assert.True(((CheckBox)Ui.DevCell(win, 0, 1)).Checked);
                    Assert.False(MidaDor.deviceList[2].userSelected);
                    Assert.True(Ui.Find<Button>(win, "btnStartStop").Enabled);

                    menu.Items["tsmiUnselectAllDevices"].PerformClick();
                    // Unselecting all leaves none selected, which disables Start again.
                    Assert.Equal(0, devConfig.GetSelectedDevices());
                    Assert.False(Ui.Find<Button>(win, "btnStartStop").Enabled);
                }
                finally
                {
                    Ui.Close(win);
                }
            });
        }

        [Fact]
        public void EveryDialogOpens()
        {
            Ui.Run(() =>
            {
                Ui.Boards("dialogs", "1002 0005", ThreePackets(), "1003 0003", ThreePackets());
                MidaDor win = Ui.NewWindow();
                try
                {
                    List<string> opened = new List<string>();
                    // Each handler records the form's name, checks that it has an icon and closes
                    // it, so the asserted list also fixes the order of opening.
                    Action<Form> close = f => { opened.Add(f.Name); Assert.NotNull(f.Icon); f.Close(); };
                    Ui.OnDialog<PipeConfig>(close);
                    Ui.ClickMenu(win, "tsmiPipeConfig");
                    Ui.OnDialog<SocketConfig>(close);
                    Ui.ClickMenu(win, "tsmiSocketConfig");
                    Ui.OnDialog<SendPsdFile>(close);
                    Ui.ClickMenu(win, "tsmiSendPsdFile");
                    string readMe = null;
                    // The read-me viewer's text is kept before the form is closed.
                    Ui.OnDialog<GaldaRo.FileViewer>(f => { readMe = Ui.Find<RichTextBox>(f, "rtbFileViewer").Text; f.Close(); });
                    Ui.ClickMenu(win, "tsmiReadMe");

                    ShowDevices(win);
                    Select(win, 0);
                    Select(win, 1);
                    // Device 0 has chip 0005 and its options button opens BleOptions. Device 1 has
                    // chip 0003 and its button opens RegOptions.
                    Ui.OnDialog<BleOptions>(close);
                    ((Button)Ui.DevCell(win, 6, 0)).PerformClick();
                    Ui.OnDialog<RegOptions>(close);
                    ((Button)Ui.DevCell(win, 6, 1)).PerformClick();

                    Assert.Equal(new[] { "PipeConfig", "SocketConfig", "SendPsdFile", "BleOptions", "RegOptions" }, opened);
                    Assert.Contains("AutoStart", readMe);
                    Assert.Empty(Ui.Boxes);
                }
                finally
                {
                    Ui.Close(win);
                }
            });
        }

        [Fact]
        public void RunTestSwitchReturnsOneWithoutAWindow()
        {
            // Runs the built program under mono in the test folder with the RunTest switch. No Ui
            // helper drives a window here.
            Process process = Process.Start(new ProcessStartInfo("mono", "MidaDor.exe RunTest")
            {
                WorkingDirectory = Ui.Dir,
                UseShellExecute = false
            });
            Assert.True(process.WaitForExit(60000));
            // The RunTest switch must make the process exit with code 1 within the wait.
            Assert.Equal(1, process.ExitCode);
        }
    }
}
