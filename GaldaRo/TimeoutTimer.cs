using System;
using System.Timers;

namespace GaldaRo
{
    /// <summary>
    /// One-shot timeout. Start arms it for the Init() time, Stop disarms it; if it runs out the
    /// callback is called on a thread-pool thread.
    /// </summary>
    public class TimeoutTimer : IDisposable
    {
        private const string moduleName = "TimeoutTimer";

        public delegate void TimerTimedOutDelegate();
        public TimerTimedOutDelegate TimerTimedOutCallback;

        public enum RunCtrl { Start, Stop }

        private Timer timer = new Timer();

        public TimeoutTimer()
        {
            timer.AutoReset = false;
            timer.Elapsed += new ElapsedEventHandler(TimerElapsed);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                timer.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Init(int timeoutMs)
        {
            timer.Interval = timeoutMs;
        }

        public void Control(RunCtrl runCtrl)
        {
            // Stop first, so a Start always times a full period.
            timer.Stop();
            if (runCtrl == RunCtrl.Start)
            {
                timer.Start();
            }
        }

        private void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            if ((TimerTimedOutCallback != null) && !SharedObjects.programExit)
            {
                TimerTimedOutCallback();
            }
        }
    }
}
