using System;
using System.Windows.Forms;
using System.Diagnostics;
using Ossia.Osi.Cebal.Native;
using GaldaRo;

namespace MidaDor
{
    /// <summary>
    /// Exit codes: 0 for a normal finish or a refused second copy, 1 for every test run.
    /// </summary>
    static class Program
    {
        static GaldaRo.CmdLineArgs cmdLineArgs = new GaldaRo.CmdLineArgs();

        public static string cmdArgRunTest = "RunTest";
        public static string cmdArgAutoStart = "AutoStart";
        public static string cmdArgResetCfg = "ResetCfg";

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
           // These two calls must come before any window or message box is created.
           Application.EnableVisualStyles();
           Application.SetCompatibleTextRenderingDefault(false);

           // The switches are flags and may be combined, for example AutoStart with ResetCfg.
           SharedAppObjs.RunMode runMode= SharedAppObjs.RunMode.NORMAL;

           cmdLineArgs.Set(args);

           if (cmdLineArgs.FindArg(cmdArgRunTest))
           {
              runMode |= SharedAppObjs.RunMode.RUN_TEST;
           }

           if (cmdLineArgs.FindArg(cmdArgAutoStart))
           {
              runMode |= SharedAppObjs.RunMode.AUTO_START;
           }

           if (cmdLineArgs.FindArg(cmdArgResetCfg))
           {
              runMode |= SharedAppObjs.RunMode.RESET_CFG;
           }

           Process[] processCol = Process.GetProcessesByName("MidaDor");

           // The current process is itself in this list, so a count above one means another copy
           // is already running.
           if (processCol.Length > 1)
           {
              if ((runMode & SharedAppObjs.RunMode.RUN_TEST) == SharedAppObjs.RunMode.RUN_TEST)
              {
                  // when testing just return
                  return 1;
              }
              else
              {
                 MessageBox.Show("MidaDor Is Already Running");
                 return 0;
              }
           }
           else
           {
              // In test runs the main window never opens and the result is always 1.
              if ((runMode & SharedAppObjs.RunMode.RUN_TEST) == SharedAppObjs.RunMode.RUN_TEST)
              {
                  // when testing just return
                  return 1;
              }
              // std run mode
              Application.Run(new MidaDor(runMode, cmdLineArgs));
           }

           return 0;

        }
    }
}
