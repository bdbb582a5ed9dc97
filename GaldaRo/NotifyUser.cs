using System;
using System.Windows.Forms;

namespace GaldaRo
{
    /// <summary>
    /// A small modeless window, owned by the main window, that tells the user work is going on.
    /// Both calls may come from a worker thread: the window lives on the UI thread, reached through
    /// BeginInvoke on the main window, so the caller never waits for it. Without a main window
    /// nothing is shown.
    /// </summary>
    public class NotifyUser
    {
        private const string moduleName = "NotifyUser";

        private string title;
        // Only touched on the UI thread.
        private Form notifyForm = null;

        public NotifyUser(string title)
        {
            this.title = title;
        }

        public void ShowForm(string text)
        {
            RunOnMainWin(delegate
            {
                Label label = new Label();
                label.Text = text;
                label.AutoSize = true;
                label.Padding = new Padding(20);

                notifyForm = new Form();
                notifyForm.Text = title;
                notifyForm.FormBorderStyle = FormBorderStyle.FixedDialog;
                notifyForm.ControlBox = false;
                notifyForm.ShowInTaskbar = false;
                notifyForm.StartPosition = FormStartPosition.CenterScreen;
                notifyForm.AutoSize = true;
                notifyForm.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                notifyForm.Controls.Add(label);
                notifyForm.Show(SharedObjects.mainWin);
            });
        }

        /// <summary>
        /// Closes the window; later calls do nothing.
        /// </summary>
        public void HideForm()
        {
            RunOnMainWin(delegate
            {
                if (notifyForm != null)
                {
                    notifyForm.Close();
                    notifyForm = null;
                }
            });
        }

        private void RunOnMainWin(MethodInvoker action)
        {
            Form mainWin = SharedObjects.mainWin;
            if ((mainWin != null) && mainWin.IsHandleCreated)
            {
                // The main window may be closing at the same moment.
                try
                {
                    mainWin.BeginInvoke(action);
                }
                catch { }
            }
        }
    }
}
