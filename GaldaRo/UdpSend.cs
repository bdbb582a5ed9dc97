/*
 * Sends byte arrays as UDP datagrams to one remote address and port. Setup must run first: it
 * replaces any earlier client and records the endpoint that Send uses for every datagram. Close
 * drops the client, after which GetConnected returns false. Setup, Send and Close each hold the
 * same mutex for their whole body, so calls from several threads run one at a time. Each of them
 * reports failures in a message box and returns false instead of throwing.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using GaldaRo;
using LansaFen;

namespace GaldaRo {
    public class UdpSend : IDisposable {
        private const string moduleName = "UdpSend";
        private int port = 17754;
        private IPAddress ipAddress;
        private IPEndPoint ipEndPoint;
        private UdpClient udpClient;
        private MsgBox msgBox = new MsgBox();
        /// <summary>
        /// Setup, Send and Close each take this mutex before their try block and release it after
        /// the catch, so every exception path still releases it.
        /// </summary>
        private Mutex sockMutex = new Mutex();

        /*
        * Constructor
        */
        public UdpSend() {
        }

        // Protected implementation of Dispose pattern.
        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                if (udpClient != null) {
                    udpClient.Close();
                }
                sockMutex.Dispose();
            }
        }

        // Invoke
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /*
        * Get Port
        */
        public int GetPort() {
            return (port);
        }

        /*
         * Return Conection Status
         */
        public bool GetConnected() {
            bool success = false;
            if (udpClient != null) {
                success = true;
            }
            return (success);
        }

        /*
        * Setup Udp Socket
        */
        public bool Setup(string address, int port) {
            bool success = true;

            sockMutex.WaitOne();
            try {
                // The port is stored before the address is parsed, so GetPort returns the new
                // value even when Setup fails.
                this.port = port;
                /*
                * Create a UDP client and the remote EndPoint
                */
                if (udpClient != null) {
                    // Closing the old client first lets Setup be called again to retarget without
                    // leaving the earlier socket open.
                    udpClient.Close();
                }
                udpClient = new UdpClient();
                // IPAddress.Parse throws FormatException on text that is not an address; the catch
                // below turns that into a message and a false result.
                ipAddress = IPAddress.Parse(address);
                ipEndPoint = new IPEndPoint(ipAddress, port);
            } catch (Exception ex) {
                string errMsg = "Cannot Setup Udp Socket" + Environment.NewLine +
                                ex.Message + Environment.NewLine;
                msgBox.UserMsgBox(GaldaRo.SharedObjects.mainWin, MsgBox.MsgTypes.Error, errMsg, moduleName);
                success = false;
            }
            sockMutex.ReleaseMutex();
            return (success);
        }

        /*
        * Send Data Via Udp Socket
        */
        public bool Send(Byte[] data) {
            sockMutex.WaitOne();
            bool success = true;
            try {
                // With no prior Setup, or after Close, udpClient is null and this line throws; the
                // outer catch reports it and returns false.
                udpClient.EnableBroadcast = false;

                /*
                 * Send Datagram And Check Result
                 */
                int bytesSent = 0;
                // Send errors are swallowed here so that bytesSent stays 0 and the length check
                // below reports them; for example, a failed 40-byte send shows Sent 40 and Actual
                // 0.
                try {
                    bytesSent = udpClient.Send(data, data.Length, ipEndPoint);
                } catch {
                }
                // An empty array sends 0 bytes, matches its length and counts as success.
                if (bytesSent != data.Length) {
                    string errMsg =
                        "Send Udp Message Data Error" + Environment.NewLine +
                        "Sent " + data.Length.ToString() + "Bytes" + Environment.NewLine +
                        "Actual Bytes Sent " + bytesSent + "Bytes" + Environment.NewLine;
                    msgBox.UserMsgBox(GaldaRo.SharedObjects.mainWin, MsgBox.MsgTypes.Error,
                        errMsg, moduleName);
                    success = false;
                }
            } catch (Exception ex) {
                success = false;
                string errMsg = "Cannot Send Udp Message Socket" +
                    Environment.NewLine +
                    ex.Message +
                    Environment.NewLine;
                msgBox.UserMsgBox(GaldaRo.SharedObjects.mainWin, MsgBox.MsgTypes.Error,
                    errMsg, moduleName);
            }
            sockMutex.ReleaseMutex();
            return (success);
        }

        /*
        * Close Udp Socket
        */
        public bool Close() {
            sockMutex.WaitOne();
            bool success = true;
            try {
                if (udpClient != null) {
                    udpClient.Close();
                }
                // Setting the field to null makes GetConnected return false and makes Send fail
                // until Setup runs again.
                udpClient = null;

            } catch (Exception ex) {
                success = false;
                string errMsg = "Cannot Close Udp Socket" + Environment.NewLine +
                                ex.Message + Environment.NewLine;
                msgBox.UserMsgBox(GaldaRo.SharedObjects.mainWin, MsgBox.MsgTypes.Error,
                    errMsg, moduleName);
            }
            sockMutex.ReleaseMutex();
            return (success);
        }
    }
}
