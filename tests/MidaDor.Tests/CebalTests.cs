/*
 * Checks board discovery and one capture through CebalInterface, driven the way the main window
 * drives it, against boards faked by Ui.Boards. Each test runs inside Ui.Run and disposes the
 * CebalInterface it creates. The capture test also sets up the shared UDP sender for socket output
 * and closes it afterwards.
 */
using System;
using System.Collections.Generic;
using LansaFen;
using Xunit;

namespace MidaDor.Tests
{
    /// <summary>
    /// The sniffer wrapper through MidaDor's CebalInterface, as the main window uses it.
    /// </summary>
    [Collection("Ui")]
    public class CebalTests
    {
        /// <summary>
        /// Builds the Device that RunSniffer takes. Init runs first, and the number, id and BLE
        /// radio type are set after it.
        /// </summary>
        private static Device NewDevice(int deviceNum, uint deviceId)
        {
            Device device = new Device();
            device.Init(ref device);
            device.deviceNum = deviceNum;
            device.deviceId = deviceId;
            device.chipData.radioType = CebalShared.RadioType.BLE;
            return device;
        }

        [Fact]
        public void DiscoveryFindsEveryBoardWithItsId()
        {
            Ui.Run(() =>
            {
                // Each board is a text pair of id and chip plus a packet list. The asserts below
                // show "1002 0005" read back as usbDid 0x1002 and chipType 0x0005.
                Ui.Boards("two", "1001 0004", new string[0], "1002 0005", new string[0]);
                CebalShared.SharedEbInfo[] info = null;
                CebalInterface cebal = new CebalInterface();

                Assert.True(cebal.GetSharedEbInfo(true, ref info));

                Assert.Equal(0x1001, info[0].usbDid);
                Assert.Equal(0x0005, info[1].chipType);
                Assert.Equal("Board2", info[1].ebStr);
                // The array has a slot after the last board, and that slot stays null.
                Assert.Null(info[2]);
                Assert.Equal(0x1002u, cebal.GetDeviceId(1));
                cebal.Dispose();
            });
        }

        [Fact]
        public void StartedBoardDeliversItsPacketsThenPausesAndStops()
        {
            Ui.Run(() =>
            {
                Ui.Boards("run", "1001 0005", new[] { Ui.Raw(1, "AA"), Ui.Raw(2, "BB BB"), Ui.Raw(3, "CC CC CC") });
                SharedAppObjs.dataOutType = SharedAppObjs.DataOutType.Socket;
                SharedAppObjs.wsData.maxAutoStopPackets = 0;
                SharedAppObjs.udpSend.Setup("127.0.0.1", 17754);
                List<int> delivered = new List<int>();
                CebalInterface cebal = new CebalInterface();
                // The list is locked here and in the count check because the check polls it while
                // packets may still be arriving.
                cebal.ChannelPacketCallback = n => { lock (delivered) delivered.Add(n); };

                Assert.True(cebal.RunSniffer(NewDevice(0, 0x1001)));
                Assert.True(Ui.Pump(() => { lock (delivered) return delivered.Count == 3; }));

                cebal.PauseDevice();
                Assert.True(Ui.Pump(() => cebal.CheckForDevicePaused()));
                cebal.StopDevice();
                // A second stop on a stopped device must neither throw nor undo the paused state
                // checked next.
                cebal.StopDevice();
                Assert.True(cebal.CheckForDevicePaused());
                cebal.Dispose();
                SharedAppObjs.udpSend.Close();
            });
        }
    }
}
