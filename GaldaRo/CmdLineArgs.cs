using System;

namespace GaldaRo
{
    /// <summary>
    /// The program's command line arguments.
    /// </summary>
    public class CmdLineArgs
    {
        private const string moduleName = "CmdLineArgs";

        private string[] args = new string[0];

        public void Set(string[] args)
        {
            this.args = args;
        }

        /// <summary>
        /// True when an argument equals name, ignoring case and one leading '-' or '/'. Example:
        /// "/autostart" and "-AutoStart" both match "AutoStart".
        /// </summary>
        public bool FindArg(string name)
        {
            foreach (string arg in args)
            {
                string argName = arg;
                if (argName.StartsWith("-") || argName.StartsWith("/"))
                {
                    argName = argName.Substring(1);
                }
                if (string.Equals(argName, name, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
