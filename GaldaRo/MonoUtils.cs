using System;
using System.Windows.Forms;

namespace GaldaRo
{
    /// <summary>
    /// Work-arounds for Windows Forms under Mono.
    /// </summary>
    public class MonoUtils
    {
        private const string moduleName = "MonoUtils";

        /// <summary>
        /// Mono does not honour fixed dialog borders, so there the form cannot grow past its size.
        /// Does nothing under .NET.
        /// </summary>
        public void SetMaximumSize(Form form)
        {
            if (Type.GetType("Mono.Runtime") != null)
            {
                form.MaximumSize = form.Size;
            }
        }
    }
}
