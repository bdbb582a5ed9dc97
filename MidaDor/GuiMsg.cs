using System;
using System.Windows.Forms;
using GaldaRo;

namespace MidaDor.guiMsg
{
    /// <summary>
    /// Messages that worker threads post to the main window.
    /// </summary>
    public class GuiMsg
    {
        /// <summary>
        /// StopDevice must stay equal to SharedAppObjs.StopDeviceGuiMsg.
        /// </summary>
        public enum GuiMsgId
        {
            StopDevice = SharedAppObjs.StopDeviceGuiMsg,
            AutoStop
        }
    }

    /// <summary>
    /// Hands a message to the handler the main window registers. The handler always runs on the UI
    /// thread; the caller does not wait for it.
    /// </summary>
    public class GuiMsgCallback
    {
        public delegate void GuiMsgDelegate(GuiMsg.GuiMsgId msgId, object data);
        public static GuiMsgDelegate GuiMsgHandler = null;

        public static void Invoke(GuiMsg.GuiMsgId msgId, object data)
        {
            Form mainWin = SharedObjects.mainWin;
            GuiMsgDelegate handler = GuiMsgHandler;

            // Dropped when there is no window to run it on, as when the program is closing.
            if ((handler != null) && (mainWin != null) && mainWin.IsHandleCreated && !SharedObjects.programExit)
            {
                try
                {
                    mainWin.BeginInvoke(handler, new object[] { msgId, data });
                }
                catch { }
            }
        }
    }
}
