using System;
using System.IO;

namespace GaldaRo.Logging
{
    public enum MsgType { Debug, Info, Warning, Error, Fatal }

    /// <summary>
    /// Appends one line a message (time, type, module, message) to MidaDor.log beside the program.
    /// One lock serialises writers from every thread, and a failed write is dropped, so Write
    /// never throws to its caller.
    /// </summary>
    public class Log
    {
        private const string moduleName = "Log";

        private static readonly object logLock = new object();
        private static readonly string logFileName =
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MidaDor.log");

        public void Write(MsgType msgType, string moduleName, string msg)
        {
            try
            {
                // Line breaks inside the message are flattened so each entry stays on one line.
                string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + msgType.ToString() +
                    " " + moduleName + " " + ("" + msg).Replace(Environment.NewLine, " ") + Environment.NewLine;

                lock (logLock)
                {
                    File.AppendAllText(logFileName, line);
                }
            }
            catch
            {
            }
        }
    }
}
