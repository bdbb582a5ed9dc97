using System;
using System.Windows.Forms;

namespace GaldaRo
{
    /// <summary>
    /// Key filters and small display helpers for the settings dialogs. Managed code only, so they
    /// also run under Mono.
    /// </summary>
    public class DisplayUtils
    {
        private const string moduleName = "DisplayUtils";

        // Digits and control keys (backspace, copy, paste) pass; anything else is dropped.
        public void CheckNumericKeyPress(object sender, KeyPressEventArgs e)
        {
            if (!(((e.KeyChar >= '0') && (e.KeyChar <= '9')) || char.IsControl(e.KeyChar)))
            {
                e.Handled = true;
            }
        }

        // 0-9, a-f, A-F and control keys pass; anything else is dropped.
        public void CheckHexKeyPress(object sender, KeyPressEventArgs e)
        {
            if (!(Uri.IsHexDigit(e.KeyChar) || char.IsControl(e.KeyChar)))
            {
                e.Handled = true;
            }
        }

        public void TextBoxHideCursor(object sender, EventArgs e)
        {
            HideCursor(sender as TextBox);
        }

        public void ComboBoxHideCursor(object sender, EventArgs e)
        {
            HideCursor(sender as ComboBox);
        }

        /// <summary>
        /// Without a call to hide the caret itself, the text is deselected and focus moves on to
        /// the next control, which takes the caret with it.
        /// </summary>
        private void HideCursor(Control box)
        {
            if (box == null)
            {
                return;
            }
            if (box is TextBox)
            {
                ((TextBox)box).SelectionLength = 0;
            }
            else if (((ComboBox)box).DropDownStyle != ComboBoxStyle.DropDownList)
            {
                ((ComboBox)box).SelectionLength = 0;
            }
            Form form = box.FindForm();
            if (box.Focused && (form != null))
            {
                form.SelectNextControl(box, true, true, true, true);
            }
        }

        /// <summary>
        /// The file name without its folder, split at either slash; whenEmpty when there is no
        /// file name at all.
        /// </summary>
        public void RemovePathFromFilename(string fullFileName, ref string fileName, string whenEmpty)
        {
            if (string.IsNullOrEmpty(fullFileName))
            {
                fileName = whenEmpty;
            }
            else
            {
                fileName = fullFileName.Substring(fullFileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
            }
        }
    }
}
