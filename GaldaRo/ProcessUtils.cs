using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace GaldaRo {
  public class ProcessUtils {
    private const string moduleName = "ProcessUtils";

    private MsgBox msgBox = new MsgBox();
    private SharedObjects sharedObjs = new SharedObjects();

    public ProcessUtils() {
    }

    /// <summary>
    /// Runs the text through "cmd /c" and blocks until it exits. It returns false only if starting
    /// or waiting throws; the command's exit code is not checked.
    /// </summary>
    public bool RunConsoleCommand(string command, bool debugFile) {
      bool retVal = true;
      try {
        string arg = "/c " + command;
        if (debugFile) {
          // cmd applies this redirection to the whole command line, appending output to a file in
          // the working directory.
          arg += " >> console_cmd_debug.txt";
        }
        ProcessStartInfo processStartInfo = new ProcessStartInfo("cmd", arg);
        processStartInfo.RedirectStandardOutput = true;
        // Redirecting output requires UseShellExecute to be false, otherwise Start throws.
        processStartInfo.UseShellExecute = false;
        processStartInfo.CreateNoWindow = true;
        processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;

        Process cmdExe = new Process();
        cmdExe.StartInfo = processStartInfo;
        if (sharedObjs.IsVistaOrHigherOs()) {
          cmdExe.StartInfo.Verb = "runas";   // Run As Admin Vista OS or Higher
          // A verb takes effect only through the shell, which cannot redirect the output.
          cmdExe.StartInfo.UseShellExecute = true;
          cmdExe.StartInfo.RedirectStandardOutput = false;
        }
        cmdExe.Start();
        // Read to its end, so that a command writing more than the pipe holds does not block.
        if (cmdExe.StartInfo.RedirectStandardOutput) {
          cmdExe.StandardOutput.ReadToEnd();
        }
        cmdExe.WaitForExit();
        cmdExe.Dispose();
      }
      catch (Exception error) {
        string msg = "Run Console Command Failed" + Environment.NewLine + error.Message + Environment.NewLine;
        msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, msg, moduleName);
        retVal = false;
      }

      return (retVal);
    }
  }
}
