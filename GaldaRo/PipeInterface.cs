using System;
using System.Windows.Forms;
using System.Threading;
using System.IO.Pipes;

using GaldaRo.Logging;

namespace GaldaRo
    {
    /// <summary>
    /// Server end of one named pipe. A single mutex keeps open, connect, write and close from
    /// overlapping; only a synchronous connect's wait for its client is outside it. Connection
    /// changes reach the owner only through PipeConnectionCallback.
    /// </summary>
    public class PipeInterface : IDisposable
        {
        private const string moduleName = "PipeInterface";  // for msgbox and log

        // Pipe connection states callback
        public delegate void PipeConnectionDelegate(bool pipeConnected, bool pipeError);
        /// <summary>
        /// Can be called on a thread-pool thread, from the timer's Elapsed handler or from the
        /// async connect completion, so handlers must not assume the UI thread.
        /// </summary>
        public PipeInterface.PipeConnectionDelegate PipeConnectionCallback;

        NamedPipeServerStream pipeServer;
        AsyncCallback pipeConnectCb;

        PipeOptions pipeOptions = PipeOptions.None;

        bool pipeConnectWaiting;    // Connect busy
        bool pipeConnected;         // Connected and open
        bool pipeOpen;              // open but not connect
        bool pipeError;             // last pipe transaction faulted

        // Supress consecutive, asynchronous fault displays
        // Set by this class on a fault caused message. Expectation is
        // that the fault conditions of all instances are related.
        // Clear by parent app callers on a user action that might fix the problem
        // (like press start button to initialize the pipes), or on last close possibility.
        bool _supressErrorDialogs;
        /// <summary>
        /// Once true, later faults on this instance set pipeError but show no dialog. ServerOpen
        /// clears it again.
        /// </summary>
        public bool supressErrorDialogs
            {
            set { _supressErrorDialogs = value; }
            get { return _supressErrorDialogs; }
            }

        MsgBox msgBox = new MsgBox();

        // Pipe timer, one an instance, so each write's timeout reaches its own instance
        System.Timers.Timer pipeWriteTimer;
        /// <summary>
        /// The write in progress on this instance's pipe.
        /// </summary>
        IAsyncResult pipeWriteResult;

        // Serialize pipe transactions
        Mutex pipeMutex = new Mutex();

        // Signal pipe events
        // Writes use a waitany for either / or conditions
        // Manual reset
        public ManualResetEvent eventWriteOk = new ManualResetEvent(false);
        /// <summary>
        /// Array order in ServerWrite gives ok index 0 and timeout index 1. If both are set,
        /// WaitAny returns the lower index, so ok wins.
        /// </summary>
        public ManualResetEvent eventWriteTimeout = new ManualResetEvent(false);

        // private events
        static ManualResetEvent eventChangeOk = new ManualResetEvent(true);


        public PipeInterface()
            {
            pipeConnected = false;
            pipeConnectWaiting = false;
            InitializeTimers();
            }


        protected virtual void Dispose(bool disposing)
            {
            if (disposing)
                {
                // dispose managed resources
                pipeMutex.Dispose();
                if (pipeServer != null)
                    pipeServer.Dispose();
                eventWriteOk.Dispose();
                eventWriteTimeout.Dispose();
                pipeWriteTimer.Dispose();
                }
            }

        public void Dispose()
            {
            Dispose(true);
            GC.SuppressFinalize(this);
            }


        // Pipe write interval timer
        private void InitializeTimers()
            {
            // 5000 ms, so a write that has not completed after 5 s is treated as failed.
            pipeWriteTimer = new System.Timers.Timer(5000);
            pipeWriteTimer.Elapsed += new System.Timers.ElapsedEventHandler(WriteTimeoutEvent);
            // WriteTimeoutEvent stops the timer itself, so it fires at most once per timed write.
            pipeWriteTimer.AutoReset = true;                                // keep calling the elapsed routine
            pipeWriteTimer.Enabled = false;

            GC.KeepAlive(pipeWriteTimer);
            }


        public bool GetPipeConnected()
            {
            return pipeConnected;
            }


        /// <summary>
        /// A connected pipe also counts as open.
        /// </summary>
        public bool GetPipeOpen()
            {
            bool pipeOpenState = false;

            if (pipeOpen || pipeConnected)
                pipeOpenState = true;

            return pipeOpenState;
            }

        public bool GetPipeError()
            {
            return pipeError;
            }


        // Open the server pipe and prepare to connect
        public bool ServerOpen(string pipeName,
                               PipeDirection direction,
                               int maxInstances,
                               PipeTransmissionMode mode,
                               PipeOptions options)
            {
            // Mutex is re-entrant for its owning thread, so the nested ServerClose call below can
            // take it again without deadlocking.
            pipeMutex.WaitOne();

            bool retState = true;

            pipeOptions = options;
            pipeError = false;
            // Opening is a user retry point, so dialog suppression is cleared here.
            supressErrorDialogs = false;

            try
                {
                ServerClose();      // close any pre-existing pipe server

                if (pipeServer != null)
                    pipeServer = null;

                // open the new pipe server
                pipeServer = new NamedPipeServerStream(pipeName,
                                                        direction,
                                                        maxInstances,
                                                        mode,
                                                        options);

                pipeConnectCb = new AsyncCallback(ConnectCallback);

                pipeOpen = true;
                }

            catch (Exception except)
                {
                // Suppression is set before the dialog so that faults raised while it is open do
                // not stack further dialogs.
                supressErrorDialogs = true;
                pipeError = true; retState = false;
                // eventChangeOk is held reset while the modal dialog is up, so ConnectionChange on
                // any instance waits until the user dismisses it.
                eventChangeOk.Reset();
                string str = "Cannot Open The Server Pipe" + Environment.NewLine + except.Message + Environment.NewLine;
                msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, str, moduleName);
                eventChangeOk.Set();
                }

            pipeMutex.ReleaseMutex();

            return retState;
            }


        // Connect the server pipe to a client
        public bool ServerConnect()
            {
            pipeMutex.WaitOne();

            bool retState = true;

            try
                {
                pipeConnectWaiting = true;

                // will return when the client has connected, or when the pipe handle is closed
                if (pipeOptions == PipeOptions.Asynchronous)
                    pipeServer.BeginWaitForConnection(pipeConnectCb, null);
                else
                    {
                    // The mutex is not held through the wait, so ServerClose can end it.
                    pipeMutex.ReleaseMutex();
                    try
                        {
                        pipeServer.WaitForConnection();
                        }
                    finally
                        {
                        pipeMutex.WaitOne();
                        }
                    pipeConnected = true;
                    pipeConnectWaiting = false;
                    ConnectionChange(true, false);
                    }
                }

            catch (Exception except)
                {
                pipeConnectWaiting = false;

                pipeError = true;
                retState = false;
                if (!supressErrorDialogs)
                    {
                    supressErrorDialogs = true;
                    eventChangeOk.Reset();
                    string str = "Server Connect Failed" + Environment.NewLine + except.Message + Environment.NewLine;
                    msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, str, moduleName);
                    eventChangeOk.Set();
                    }
                }

            pipeMutex.ReleaseMutex();

            return retState;
            }


        // Callback when there is a pipe connection
        private void ConnectCallback(IAsyncResult result)
            {
            // test if closing?
            if (pipeServer != null)
                {
                // Throws when the pipe was closed while a connect was pending. That is reported
                // below as a disconnect with an error.
                try
                    {
                    // will return when the pipe has async'd a connection, or when the pipe handle is closed
                    pipeServer.EndWaitForConnection(result);
                    }

                catch
                    {
                    pipeConnected = false;
                    pipeConnectWaiting = false;

                    pipeError = true;
                    ConnectionChange(false, true);

                    return;
                    }

                pipeConnected = true;
                pipeConnectWaiting = false;
                ConnectionChange(true, false);
                }
            }


        // Write data to the server pipe
        public bool ServerWrite(byte[] data)
            {
            bool retState = true;

            // A write while a connection is still pending returns true without sending, so callers
            // do not treat the wait as a failure.
            if (pipeConnected)
                {
                pipeMutex.WaitOne();

                int waitAnyRet;

                try
                    {
                    // Wait for write ok or timeout
                    pipeWriteTimer.Start();     // start the write timeout timer
                    // Both events are manual reset and keep their state from the previous write,
                    // so they must be cleared before this one starts.
                    eventWriteOk.Reset();
                    eventWriteTimeout.Reset();

                    // unnecessary, left for pattern of async/callback with events
                    pipeWriteResult = pipeServer.BeginWrite(data, 0, data.Length, new AsyncCallback(WriteCallback), 0);
                    // Blocks the calling thread until WriteCallback or WriteTimeoutEvent signals.
                    waitAnyRet = (WaitHandle.WaitAny(new ManualResetEvent[] { eventWriteOk, eventWriteTimeout }));

                    switch (waitAnyRet)
                        {
                        case 0:     retState = true; break;    // callback manually set its event, end the write?

                        case 1:     retState = false; break;    // Timeout

                        default:
                            SharedObjects.log.Write(MsgType.Error, moduleName,
                                "Server Write Unexpected Event = " + waitAnyRet.ToString());
                            retState = false;
                            break;
                        }

                    pipeWriteTimer.Stop();

                    // EndWrite runs only when the callback signalled completion.
                    if (retState)
                        pipeServer.EndWrite(pipeWriteResult);
                    }

                catch (Exception except)
                    {
                    pipeWriteTimer.Stop();

                    pipeConnected = false;

                    pipeError = true;
                    if (!supressErrorDialogs)
                        {
                        supressErrorDialogs = true;
                        eventChangeOk.Reset();
                        string str = "Server Write Failed" + Environment.NewLine + except.Message + Environment.NewLine;
                        msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, str, moduleName);
                        eventChangeOk.Set();
                        }

                    // ServerClose takes the mutex again on this thread, which the re-entrant mutex
                    // allows.
                    ServerClose();
                    ConnectionChange(false, true);

                    retState = false;
                    }

                // Reached on every path because the catch does not rethrow, so the mutex is always
                // released.
                pipeMutex.ReleaseMutex();
                }

            else if (pipeConnectWaiting)
                retState = true;
            else
                retState = false;

            return retState;
            }


        private void WriteCallback(System.IAsyncResult result)
            {
            eventWriteOk.Set();
            }


        private void WriteTimeoutEvent(object source, System.Timers.ElapsedEventArgs e)
            {
            pipeWriteTimer.Stop();

            // No dialog or callback during shutdown, but the writer is still released.
            if (SharedObjects.programExit)
                {
                eventWriteTimeout.Set();
                return;
                }

            pipeConnected = false;

            pipeError = true;

            if (!supressErrorDialogs)
                {
                supressErrorDialogs = true;
                eventChangeOk.Reset();
                string str = "Pipe Server Write Failed" + Environment.NewLine + "Write Timeout" + Environment.NewLine;
                msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, str, moduleName);
                eventChangeOk.Set();
                }

            // The writer stays blocked in WaitAny until the dialog and this callback have
            // finished.
            ConnectionChange(false, true);

            // the write timed out, announce to write routine
            eventWriteTimeout.Set();
            }


        // close the server pipe.
        public bool ServerClose()
            {
            bool retState = true;

            // Cleared first so GetPipeOpen reports closed even if Close throws.
            pipeOpen = false;

            // Skips the mutex entirely when no pipe exists.
            if (pipeServer != null)
                {
                pipeMutex.WaitOne();

                try
                    {
                    if (pipeServer != null)
                        pipeServer.Close();
                    }

                catch (Exception except)
                    {
                    pipeError = true;
                    retState = false;

                    if (!supressErrorDialogs)
                        {
                        supressErrorDialogs = true;
                        eventChangeOk.Reset();
                        string str = "Cannot Close The Server Pipe" + Environment.NewLine + except.Message + Environment.NewLine;
                        msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, str, moduleName);
                        eventChangeOk.Set();
                        }
                    }

                pipeMutex.ReleaseMutex();
                }

            pipeConnected = false;
            // After a close, ServerWrite returns true without writing until a new connection
            // completes.
            pipeConnectWaiting = true;

            return retState;
            }


        // Post to main window via a callback
        private void ConnectionChange(bool pipeConnected, bool pipeError)
            {
            int waitAnyRet;

            // With one handle, this simply waits for eventChangeOk. Because that event is static,
            // an error dialog from any instance holds back every instance's callback.
            waitAnyRet = (WaitHandle.WaitAny(new ManualResetEvent[] { eventChangeOk }));

            switch (waitAnyRet)
                {
                // event is set and we've gotten ownership of the lock
                case 0:
                    // The callback is optional and runs on whichever thread raised the change.
                    if (PipeConnectionCallback != null)
                        PipeConnectionCallback(pipeConnected, pipeError);
                    break;

                default:
                    SharedObjects.log.Write(MsgType.Error, moduleName,
                        "ConnectionChange Unexpected Event = " + waitAnyRet.ToString());
                    break;
                }
            }
        }
    }
