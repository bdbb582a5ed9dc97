using System;
using System.IO;

namespace GaldaRo
{
    /// <summary>
    /// The pcap output file. One lock keeps open, write and close from overlapping; failures are
    /// shown through MsgBox, after the lock is released, and returned as false.
    /// </summary>
    public class FileMgr
    {
        private const string moduleName = "FileMgr";

        private FileStream fileStream = null;
        private object fileLock = new object();
        private MsgBox msgBox = new MsgBox();

        /// <summary>
        /// Creates the file, or overwrites it, replacing any file still open.
        /// </summary>
        public bool Open(string fileName)
        {
            string errMsg = null;
            lock (fileLock)
            {
                try
                {
                    if (fileStream != null)
                    {
                        fileStream.Close();
                    }
                    fileStream = null;
                    fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Read);
                }
                catch (Exception ex)
                {
                    errMsg = "Cannot Open File" + Environment.NewLine +
                        "Filename = " + fileName + Environment.NewLine +
                        ex.Message + Environment.NewLine;
                }
            }
            return ShowError(errMsg);
        }

        /// <summary>
        /// Flushed at once, so the file can be read while the capture goes on.
        /// </summary>
        public bool Write(byte[] data)
        {
            string errMsg = null;
            lock (fileLock)
            {
                try
                {
                    fileStream.Write(data, 0, data.Length);
                    fileStream.Flush();
                }
                catch (Exception ex)
                {
                    errMsg = "Cannot Write To File" + Environment.NewLine +
                        ex.Message + Environment.NewLine;
                }
            }
            return ShowError(errMsg);
        }

        public bool CheckFileOpen()
        {
            lock (fileLock)
            {
                return (fileStream != null);
            }
        }

        public bool Close()
        {
            string errMsg = null;
            lock (fileLock)
            {
                try
                {
                    if (fileStream != null)
                    {
                        fileStream.Close();
                    }
                }
                catch (Exception ex)
                {
                    errMsg = "Cannot Close File" + Environment.NewLine +
                        ex.Message + Environment.NewLine;
                }
                fileStream = null;
            }
            return ShowError(errMsg);
        }

        // True when there is no error to show.
        private bool ShowError(string errMsg)
        {
            if (errMsg != null)
            {
                msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, errMsg, moduleName);
            }
            return (errMsg == null);
        }
    }
}
