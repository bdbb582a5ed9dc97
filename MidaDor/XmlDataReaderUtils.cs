using System;
using GaldaRo;

namespace MidaDor
{
    /// <summary>
    /// The messages XmlDataReader shows for a settings file. Missing tags and a wrong version are
    /// errors and return false; an invalid value is a warning that the default is used and returns
    /// true, so reading goes on.
    /// </summary>
    public class XmlDataReaderUtils
    {
        private const string moduleName = "XmlDataReaderUtils";

        private MsgBox msgBox = new MsgBox();

        public bool NoTagValueFound(string tagName, string fileName, string moduleName)
        {
            string msg = "XML Tag Not Found" + Environment.NewLine + Environment.NewLine +
                "Tag = " + tagName + Environment.NewLine +
                "Filename = " + fileName + Environment.NewLine;
            msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, msg, moduleName);
            return false;
        }

        public bool FileVersionError(string expectedVersion, string foundVersion, string fileName, string moduleName)
        {
            string msg = "XML File Version Error" + Environment.NewLine + Environment.NewLine +
                "Expected Version = " + expectedVersion + Environment.NewLine +
                "Found Version = " + foundVersion + Environment.NewLine +
                "Filename = " + fileName + Environment.NewLine;
            msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, msg, moduleName);
            return false;
        }

        /// <summary>
        /// errorText is the exception text when the value could not be converted, else null.
        /// </summary>
        public bool InvalidTagValueFound(string tagName, string fileName, string value, string defaultValue,
            string errorText, string moduleName)
        {
            string msg = "XML Tag Value Is Invalid" + Environment.NewLine + Environment.NewLine +
                "Tag = " + tagName + Environment.NewLine +
                "Value = " + value + Environment.NewLine +
                "Filename = " + fileName + Environment.NewLine;
            if (errorText != null)
            {
                msg += errorText + Environment.NewLine;
            }
            msg += Environment.NewLine + "The Default Value " + defaultValue + " Is Used" + Environment.NewLine;
            msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Warning, msg, moduleName);
            return true;
        }
    }
}
