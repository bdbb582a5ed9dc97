using System;
using System.Collections.Generic;
using System.Threading;

namespace GaldaRo
{
    /// <summary>
    /// Thread-safe first-in first-out queue. qDataReadyEvent is set whenever items remain, so a
    /// consumer that takes one item per wake still sees the rest.
    /// </summary>
    public class QueueMgr : IDisposable
    {
        private const string moduleName = "QueueMgr";

        private string qName;
        private Queue<object> queue = new Queue<object>();

        public ManualResetEvent qDataReadyEvent = new ManualResetEvent(false);

        public QueueMgr(string name)
        {
            qName = name;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                qDataReadyEvent.Close();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void AddQTail(object data)
        {
            lock (queue)
            {
                queue.Enqueue(data);
                qDataReadyEvent.Set();
            }
        }

        /// <summary>
        /// True when an item was taken. The event is set again if items are left.
        /// </summary>
        public bool RemoveQHead(ref object data)
        {
            lock (queue)
            {
                if (queue.Count == 0)
                {
                    return false;
                }
                data = queue.Dequeue();
                if (queue.Count > 0)
                {
                    qDataReadyEvent.Set();
                }
                return true;
            }
        }

        public int GetQLength()
        {
            lock (queue)
            {
                return queue.Count;
            }
        }

        public void ClearQ()
        {
            lock (queue)
            {
                queue.Clear();
                qDataReadyEvent.Reset();
            }
        }
    }
}
