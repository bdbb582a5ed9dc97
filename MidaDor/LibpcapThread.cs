/*
 * Runs a background worker that takes queued InPacket items from dataQ and sends each through
 * SharedAppObjs.libpcap. The constructor starts the worker and blocks until it is alive, and the
 * worker then loops on WaitAny over the exit, pause and data-ready events held by threadCtrl and
 * dataQ. Exit pauses the worker, waits for it to go idle, empties the queue and then asks it to
 * stop; Dispose releases threadCtrl and dataQ.
 */
using System;
using System.Threading;
using GaldaRo;
using GaldaRo.Logging;
using static MidaDor.LibpcapInterface;

namespace MidaDor
{
    public class LibpcapThread : IDisposable
    {
        private const string moduleName = "LibpcapThread";

        private Thread taskThread;

        public QueueMgr dataQ = new QueueMgr(moduleName);
        private ThreadData threadData = new ThreadData();
        
        public ThreadControl threadCtrl = new ThreadControl();
        
        private MsgBox msgBox = new MsgBox();

        public LibpcapThread()
        {
            taskThread = new Thread(new ParameterizedThreadStart(TaskThread));
            taskThread.Start(threadData);
            taskThread.Name = moduleName;
            // Sleep(0) yields the time slice, and the spin that follows keeps the constructor from
            // returning before the new thread reports IsAlive.
            Thread.Sleep(0);
            while (!taskThread.IsAlive) ;
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (threadCtrl != null) { threadCtrl.Dispose(); }
                if (dataQ != null) { dataQ.Dispose(); }
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        private class ThreadData
        {
        }
        [STAThread]
        private void TaskThread(object threadData)
        {
            bool errorExit;
            int eventNum;

            try
            {
                errorExit = false;

                threadCtrl.Init();
                threadCtrl.runningThread = true;

                SharedObjects.log.Write(MsgType.Debug, moduleName, "Starting Thread");

                while (!errorExit && !threadCtrl.exitThread)
                {
                    // Exit waits, through CheckForThreadIdle, for this paused state to take hold
                    // before it clears the queue.
                    if (threadCtrl.pauseThread)
                    {
                        threadCtrl.idleThread = true;
                        SharedObjects.log.Write(MsgType.Debug, moduleName, "Pausing Thread");
                        // The event is reset before waiting so an earlier signal cannot release
                        // the worker; the exitThread check after waking lets a stop request end
                        // the loop without another WaitAny.
                        threadCtrl.eventPause.Reset();
                        threadCtrl.eventPause.WaitOne();
                        threadCtrl.idleThread = false;
                        SharedObjects.log.Write(MsgType.Debug, moduleName, "Resuming Thread");

                        if (threadCtrl.exitThread)
                        { break; }
                    }

                    // The array order fixes the result: 0 is exit, 1 is pause, 2 is data ready;
                    // WaitAny returns the lowest index when several are signalled, so an exit
                    // request wins over pending data.
                    eventNum = WaitHandle.WaitAny(new WaitHandle[] {
						threadCtrl.eventExit, threadCtrl.eventPause, dataQ.qDataReadyEvent });

                    switch (eventNum)
                    {
                        case 0:
                            errorExit = true;
                            break;

                        case 2:
                            // Because the reset comes before the packet is taken, a signal raised
                            // during the send stays set and wakes the loop again.
                            dataQ.qDataReadyEvent.Reset();
                            QueueDataReady();
                            break;

                        case 1:
                            break;

                        default:
                            errorExit = true;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the loop and is shown to the user; the worker still logs its
                // exit and calls threadCtrl.Exit below.
                string msg = "Task Thread Problem" + Environment.NewLine
                                + "Thread Name = " + taskThread.Name + Environment.NewLine
                                + ex.Message + Environment.NewLine;
                msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, msg, moduleName);
            }

            SharedObjects.log.Write(MsgType.Debug, moduleName, "Exiting Thread");

            threadCtrl.Exit();
        }
        /// <summary>
        /// Removes one item; qData is seeded with a boxed default InPacket because RemoveQHead
        /// takes it by ref, and the result is cast back before SendPacket. TaskThread ignores the
        /// returned success.
        /// </summary>
        private bool QueueDataReady()
        {
            bool success = true;
            Object qData;
            InPacket packetData;

            packetData = default(InPacket);
            qData = packetData;

            success = dataQ.RemoveQHead(ref qData);
            if (success)
            {
                packetData = (InPacket)qData;
                success = SharedAppObjs.libpcap.SendPacket(packetData);
            }

            return success;
        }
        public void ClearQueueData()
        {
            dataQ.ClearQ();
        }
        public void Exit()
        {
            // Polls every 100 ms until the worker is paused, clears the queue while nothing is
            // taking from it, then resumes the worker and requests exit.
            threadCtrl.ControlThread(ThreadControl.ThreadCtrl.Pause);
            do
            {
                System.Threading.Thread.Sleep(100);
            } while (!threadCtrl.CheckForThreadIdle(ThreadControl.CheckIdleModes.Paused));

            dataQ.ClearQ();

            threadCtrl.ControlThread(ThreadControl.ThreadCtrl.Resume);
            threadCtrl.ControlThread(ThreadControl.ThreadCtrl.Exit);
        }
    }
}
