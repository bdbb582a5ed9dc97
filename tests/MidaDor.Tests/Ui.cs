using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using GaldaRo;
using MidaDor.Properties;
using Xunit;

namespace MidaDor.Tests
{
    [CollectionDefinition("Ui")]
    public class UiCollection : ICollectionFixture<UiFixture> { }

    /// <summary>
    /// Ends the libpcap worker after the last test; its foreground thread would keep the run alive.
    /// </summary>
    public class UiFixture : IDisposable
    {
        public void Dispose()
        {
            Ui.Run(() => { if (SharedAppObjs.libpcap != null) SharedAppObjs.libpcap.Exit(); });
        }
    }

    /// <summary>
    /// Runs every test body on one UI thread, closes the message boxes the program shows (noting
    /// their captions) and lets a test answer the dialogs it opens.
    /// </summary>
    public static class Ui
    {
        public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly List<string> Boxes = new List<string>();
        private static readonly Dictionary<Type, Action<Form>> dialogHandlers = new Dictionary<Type, Action<Form>>();
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static Ui()
        {
            Thread thread = new Thread(() =>
            {
                // One timer for dialogs and one for boxes, since a timer does not tick inside its
                // own handler and a dialog's answer may raise a box
                NewTimer(() => AnswerForms(false));
                NewTimer(() => AnswerForms(true));
                foreach (Action action in work.GetConsumingEnumerable())
                    action();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action body)
        {
            Exception error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            work.Add(() =>
            {
                try { body(); }
                catch (Exception e) { error = e; }
                finally { done.Set(); }
            });
            done.WaitOne();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        private static void NewTimer(Action tick)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) => tick();
            timer.Start();
        }

        private static void AnswerForms(bool boxes)
        {
            foreach (Form form in new List<Form>(OpenForms()))
            {
                Action<Form> handler;
                if (boxes && (form.GetType().Name == "MessageBoxForm"))
                {
                    Boxes.Add(form.Text);
                    form.Close();
                }
                else if (!boxes && dialogHandlers.TryGetValue(form.GetType(), out handler))
                {
                    dialogHandlers.Remove(form.GetType());
                    handler(form);
                }
            }
        }

        private static IEnumerable<Form> OpenForms()
        {
            foreach (Form form in Application.OpenForms)
                yield return form;
        }

        /// <summary>
        /// The next dialog of type T that opens is handed to the handler.
        /// </summary>
        public static void OnDialog<T>(Action<T> handler) where T : Form
        {
            dialogHandlers[typeof(T)] = f => handler((T)f);
        }

        public static bool Pump(Func<bool> condition, int timeoutMs = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!condition() && (DateTime.Now < end))
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return condition();
        }

        public static void Wait(int ms)
        {
            Pump(() => false, ms);
        }

        /// <summary>
        /// Writes a boards file for the stand-in: each board is "usbDid chipType", its packets a
        /// list of hex lines, or null for a packet file that is missing.
        /// </summary>
        public static string Boards(string name, params object[] boards)
        {
            string dir = Path.Combine(Dir, "boards-" + name);
            Directory.CreateDirectory(dir);
            List<string> lines = new List<string>();
            for (int i = 0; i < boards.Length; i += 2)
            {
                string[] ids = ((string)boards[i]).Split(' ');
                string packetFile = "packets" + i + ".txt";
                lines.Add(ids[0] + " 0001 " + ids[1] + " 0010 0100 Board" + i + " " + packetFile);
                string[] packets = (string[])boards[i + 1];
                if (packets != null)
                    File.WriteAllLines(Path.Combine(dir, packetFile), packets);
            }
            string file = Path.Combine(dir, "boards.txt");
            File.WriteAllLines(file, lines.ToArray());
            Environment.SetEnvironmentVariable("CEBAL_STUB_BOARDS", file);
            return file;
        }

        /// <summary>
        /// A raw packet line: timestamp, length byte, frame.
        /// </summary>
        public static string Raw(ulong time, string frameHex)
        {
            byte[] ts = BitConverter.GetBytes(time);
            int len = frameHex.Replace(" ", "").Length / 2;
            return BitConverter.ToString(ts).Replace("-", " ") + " " + len.ToString("X2") + " " + frameHex;
        }

        /// <summary>
        /// Default settings, with every address this machine's.
        /// </summary>
        public static void ResetSettings()
        {
            Settings.Default.Reset();
            for (int mode = 0; mode < 4; mode++)
            {
                Settings.Default.Sock_IpAddr1[mode] = "127";
                Settings.Default.Sock_IpAddr2[mode] = "0";
                Settings.Default.Sock_IpAddr3[mode] = "0";
                Settings.Default.Sock_IpAddr4[mode] = "1";
            }
            string[] ip = { "127", "0", "0", "1" };
            Settings.Default.Pipe_UdpIpAddr.Clear();
            Settings.Default.Pipe_UdpIpAddr.AddRange(ip);
            Settings.Default.Sock_TargetIpAddr.Clear();
            Settings.Default.Sock_TargetIpAddr.AddRange(ip);
        }

        /// <summary>
        /// Opens the main window as Program does, with default settings unless told otherwise.
        /// </summary>
        public static MidaDor NewWindow(SharedAppObjs.RunMode runMode = SharedAppObjs.RunMode.NORMAL, bool reset = true)
        {
            if (reset)
                ResetSettings();
            Boxes.Clear();
            MidaDor win = new MidaDor(runMode, new CmdLineArgs());
            win.Show();
            Application.DoEvents();
            return win;
        }

        /// <summary>
        /// Closes the window as the user would, then readies a fresh process state for the next one.
        /// </summary>
        public static void Close(MidaDor win)
        {
            win.Close();
            Application.DoEvents();
            SharedObjects.programExit = false;
            SharedAppObjs.libpcap = new LibpcapInterface();
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        public static void ClickMenu(Form form, string name)
        {
            ToolStripItem item = FindMenu(form.MainMenuStrip.Items, name);
            Assert.True(item.Enabled, name + " is disabled");
            item.PerformClick();
        }

        public static ToolStripItem FindMenu(ToolStripItemCollection items, string name)
        {
            foreach (ToolStripItem item in items)
            {
                if (item.Name == name)
                    return item;
                ToolStripMenuItem menu = item as ToolStripMenuItem;
                if (menu != null)
                {
                    ToolStripItem found = FindMenu(menu.DropDownItems, name);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }

        public static DevConfig Dev(MidaDor win)
        {
            return (DevConfig)typeof(MidaDor).GetField("devConfig", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(win);
        }

        /// <summary>
        /// The device configuration window's control in a device row.
        /// </summary>
        public static Control DevCell(MidaDor win, int column, int deviceNum)
        {
            return Find<TableLayoutPanel>(Dev(win), "tLPDeviceConfig").GetControlFromPosition(column, deviceNum + 1);
        }

        public static string LogText()
        {
            string log = Path.Combine(Dir, "MidaDor.log");
            if (!File.Exists(log))
                return string.Empty;
            using (FileStream fs = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader reader = new StreamReader(fs))
                return reader.ReadToEnd();
        }
    }
}
