using System;
using System.Windows.Forms;
using GaldaRo.Logging;

namespace GaldaRo
{
    /// <summary>
    /// Objects shared by the whole program: the main window that owns every message box, the log
    /// and the exit flag that threads and timers check.
    /// </summary>
    public class SharedObjects
    {
        private const string moduleName = "SharedObjects";

        /// <summary>
        /// Set by the main window as it is created, so it may still be null early on.
        /// </summary>
        public static Form mainWin = null;
        public static Log log = new Log();
        public static bool programExit = false;

        /// <summary>
        /// Windows Vista is NT 6.0; any other platform is not Vista or higher.
        /// </summary>
        public bool IsVistaOrHigherOs()
        {
            OperatingSystem os = Environment.OSVersion;
            return ((os.Platform == PlatformID.Win32NT) && (os.Version.Major >= 6));
        }
    }
}
