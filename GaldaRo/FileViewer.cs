/*
 * Shows one file in a dialog filled by a read-only rich text box. The public constructor sets the
 * title and, when one is given, the icon. LoadFile reports any load failure to the user and
 * returns false instead of throwing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GaldaRo {
    public partial class FileViewer : Form {
        /// <summary>
        /// Hidden so that callers must supply a title and an icon.
        /// </summary>
        private FileViewer() {
        }

        public FileViewer(string viewerTitle, Icon viewerIcon) {
            InitializeComponent();
            Text = viewerTitle;
            if (viewerIcon != null) {
                Icon = viewerIcon;
            }
        }

        public bool LoadFile(string filename) {
            bool success = true;
            try {
                rtbFileViewer.LoadFile(filename);

            } catch (Exception ex) {
                string errMsg = "Error Loading File Into The FileViewer" +
                    Environment.NewLine +
                    "Filename = " + filename +
                    Environment.NewLine + 
                    ex.Message +
                    Environment.NewLine;
                msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, errMsg, moduleName);
                success = false;
            }
            return success;
        }
    }
}
