using System;
using System.Windows.Forms;
using GaldaRo.Logging;
using LansaFen;

namespace GaldaRo
{
    /// <summary>
    /// Logs a message, then shows it in a modal box owned by the given window. Callable from any
    /// thread: off the UI thread the box is shown through the main window. A Fatal message ends
    /// the program once its box is dismissed.
    /// </summary>
    public class MsgBox
    {
        private const string moduleName = "MsgBox";
        private const string programName = "MidaDor";

        public enum MsgTypes
        {
            Fatal,
            Error,
            Warning,
            Info,
            Debug
        }

        /// <summary>
        /// The wrapper's message types have the same names and values as MsgTypes.
        /// </summary>
        public void UserMsgBox(IWin32Window owner, CebalShared.MsgTypes msgType, string msg, string moduleName)
        {
            UserMsgBox(owner, (MsgTypes)msgType, msg, moduleName);
        }

        public void UserMsgBox(IWin32Window owner, MsgTypes msgType, string msg, string moduleName)
        {
            MsgType logType;
            MessageBoxIcon icon;

            switch (msgType)
            {
                case MsgTypes.Fatal:
                    logType = MsgType.Fatal;
                    icon = MessageBoxIcon.Stop;
                    break;
                case MsgTypes.Error:
                    logType = MsgType.Error;
                    icon = MessageBoxIcon.Error;
                    break;
                case MsgTypes.Warning:
                    logType = MsgType.Warning;
                    icon = MessageBoxIcon.Warning;
                    break;
                case MsgTypes.Info:
                    logType = MsgType.Info;
                    icon = MessageBoxIcon.Information;
                    break;
                default:
                    logType = MsgType.Debug;
                    icon = MessageBoxIcon.Information;
                    break;
            }

            SharedObjects.log.Write(logType, moduleName, msg);

            string caption = programName + " " + msgType.ToString() + " - " + moduleName;
            Form mainWin = SharedObjects.mainWin;

            if ((mainWin != null) && mainWin.IsHandleCreated && mainWin.InvokeRequired)
            {
                // Worker thread: the box runs on the UI thread and this call waits for it.
                mainWin.Invoke((MethodInvoker)delegate
                {
                    MessageBox.Show(owner, msg, caption, MessageBoxButtons.OK, icon);
                });
            }
            else
            {
                // A window from another thread, or one without a handle yet, cannot own the box.
                Control ownerCtrl = owner as Control;
                if ((ownerCtrl != null) && (!ownerCtrl.IsHandleCreated || ownerCtrl.InvokeRequired))
                {
                    owner = null;
                }
                MessageBox.Show(owner, msg, caption, MessageBoxButtons.OK, icon);
            }

            // Fatal texts tell the user to restart, so the program ends here.
            if (msgType == MsgTypes.Fatal)
            {
                Environment.Exit(1);
            }
        }
    }
}
