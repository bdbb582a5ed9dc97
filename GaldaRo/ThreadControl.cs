using System;
using System.Threading;

namespace GaldaRo
{
    /// <summary>
    /// Flags and events an owner uses to pause, resume and stop one worker thread. The worker
    /// calls Init() as it starts and Exit() as it ends; in between it parks on eventPause, marked
    /// idle, while pauseThread is set, and leaves its loop once exitThread is set.
    /// </summary>
    public class ThreadControl : IDisposable
    {
        private const string moduleName = "ThreadControl";

        public enum ThreadCtrl { Pause, Resume, Exit }
        public enum CheckIdleModes { Paused }

        public volatile bool runningThread = false;
        public volatile bool exitThread = false;
        public volatile bool pauseThread = false;
        public volatile bool idleThread = false;

        public ManualResetEvent eventPause = new ManualResetEvent(false);
        public ManualResetEvent eventExit = new ManualResetEvent(false);

        // Set by Pause and cleared by Resume. A pause asked for before the worker ran Init() is
        // cleared by it, and this lets CheckForThreadIdle ask again.
        private volatile bool pauseRequested = false;

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                eventPause.Close();
                eventExit.Close();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Init()
        {
            runningThread = false;
            exitThread = false;
            pauseThread = false;
            idleThread = false;
            eventPause.Reset();
            eventExit.Reset();
        }

        /// <summary>
        /// Pause also sets eventPause, to wake a worker waiting in WaitAny; the worker resets it
        /// before it parks. Resume and Exit set it to let a parked worker go.
        /// </summary>
        public void ControlThread(ThreadCtrl threadCtrl)
        {
            switch (threadCtrl)
            {
                case ThreadCtrl.Pause:
                    pauseRequested = true;
                    pauseThread = true;
                    eventPause.Set();
                    break;

                case ThreadCtrl.Resume:
                    pauseRequested = false;
                    pauseThread = false;
                    eventPause.Set();
                    break;

                case ThreadCtrl.Exit:
                    exitThread = true;
                    eventExit.Set();
                    eventPause.Set();
                    // A worker marks itself idle before it resets eventPause, so a set that came
                    // in between is lost. The event is set again until the worker has left its
                    // wait or finished.
                    while (runningThread && idleThread)
                    {
                        Thread.Sleep(1);
                        eventPause.Set();
                    }
                    break;
            }
        }

        /// <summary>
        /// True while the worker is parked, and once it has finished (or before it has started).
        /// </summary>
        public bool CheckForThreadIdle(CheckIdleModes checkIdleMode)
        {
            if (pauseRequested && !pauseThread && runningThread)
            {
                ControlThread(ThreadCtrl.Pause);
            }
            return (idleThread || !runningThread);
        }

        /// <summary>
        /// Called by the worker as it ends, so an owner polling CheckForThreadIdle never waits for
        /// a thread that is gone.
        /// </summary>
        public void Exit()
        {
            runningThread = false;
            idleThread = true;
        }
    }
}
