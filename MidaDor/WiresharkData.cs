using System;
using GaldaRo;
using System.Threading;
using System.Net;

namespace MidaDor
{
    /// <summary>
    /// Holds the packet counters shared across threads. Each counter has its own mutex, and Dispose
    /// releases both mutexes.
    /// </summary>
    public class WiresharkData : IDisposable
    {
        // Module name constant
        private const string moduleName = "WiresharkData";

        public uint totalPackets;
        public bool utcTime;
        public int port = SharedAppObjs.ZepPort;
        public bool udpPacketMode = true;
        public IPAddress udpAddr = IPAddress.Parse("192.168.1.3");
        public uint maxAutoStopPackets = 100000;      //default stop every 100000 packets
        public uint zbSeqNumber = 1;
        public Mutex zbSeqNumberMutex = new Mutex();
        public Mutex totalPacketsMutex = new Mutex();
        public int zbMaxZepPacketSize = ConfigData.DefaultMaxZepPacketSize;           //default maximum zigbee data to send in a zep packet; 127 is also a zigbee specification

        #region Disposal Methods

        /// <summary>
        /// This method is primarily used to dispose of the mutex objects on close
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (zbSeqNumberMutex != null)
                {
                    zbSeqNumberMutex.Dispose();
                }

                if (totalPacketsMutex != null)
                {
                    totalPacketsMutex.Dispose();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Both mutexes are disposed above, so no finalization is left to do.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Message Counter Methods

        /// <summary>
        /// This method is used to reset all the message counters used in the program.
        /// </summary>
        public void ResetMsgCounters()
        {
            // The two counters are locked one after the other. Another thread can briefly see the
            // sequence number reset while the packet total is not yet zero.
            zbSeqNumberMutex.WaitOne();
            zbSeqNumber = 1;
            zbSeqNumberMutex.ReleaseMutex();

            totalPacketsMutex.WaitOne();
            totalPackets = 0;
            totalPacketsMutex.ReleaseMutex();
        }

        #endregion
    }
}
