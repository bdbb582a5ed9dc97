using System;
using System.Collections.Generic;
using System.IO;
using GaldaRo;

namespace MidaDor
{
    /// <summary>
    /// This class organizes and parses a PKtRadio Setting File.  A Packet Radio Settings File is the
    /// set of CC1200 register values and other important paramters needed to inuitialize
    /// a CC1200 2.4GHz radio for a given RF and Zigbee test profile for the network processor.
    /// </summary>
    public class PrsFileParser
    {
        #region Constants and Local Constant Attributes

        // module name for display purpose in error messages
        private const string moduleName = "PrsFileParser";

        // value used to identify the start of a comment line
        private const char CommentLine = '#';

        #endregion

        #region Member Attributes

        // Toolbox object to facilitate using a common popup error mechanism throughout the program
        private MsgBox msgBox = new MsgBox();

        #endregion

        #region Private Data Structures

        /// <summary>
        /// This object is used to store a Packet Radio Setting data structure that
        /// during in the initialization phase contains register and value field of each
        /// line in the Contiki Profile Configuration file. 
        /// </summary>
        public struct PacketRadioSettings
        {
            /// <summary>
            /// One parsed settings line: parameter id, hex register address, hex register value and
            /// a free-text note.
            /// </summary>
            public string paramId;    //Parameter Id
            public UInt16 register;   //register address  
            public Byte value;        //register value
            public string info;       //User / Engineering comment field
        }

        #endregion

        #region Constructors and Destructor

        /// <summary>
        /// Constructor - initializes a Packet Radio Parser so it's abel to
        /// call the parse method on a Packet Radio Settings format file
        /// </summary>
        public PrsFileParser(){;}

        /// <summary>
        /// This method loads, parses and stores a Packet Radio Settings File from disk
        /// </summary>
        /// <param name="fileName">File To Parse</param>
        /// <param name="pktRadioSet">List that where each object is a parse PktRadioSettings object</param>
        /// <returns>Returns true on successful parse, otherwise false</returns>
        public bool Load(string fileName, ref List<PacketRadioSettings> pktRadioSet)
        {
            // Success of This method
            bool retVal = true;

            // File Line Count
            int fileLineCount = 0;

            // Last Line Read Test Buffer
            string lastLine = "";

            TextReader textFile = null;

            // Any exception in here ends loading with one popup and a false result. This covers
            // opening the file as well as a bad hex field. Records already added stay in the list.
            try
            {
                // Open File
                textFile = new StreamReader(fileName);

                // This is the Delimiter that Separates the parameters on a given line
                char[] delimArray = new char[] { '|' };

                // Parse Out One Line At A Time
                while ((lastLine = textFile.ReadLine()) != null)
                {
                    // Check For End Of File
                    if (lastLine == null)
                        break;

                    // Increment File Line Count (for error messages)
                    ++fileLineCount;

                    // Skip Blank Lines
                    if (lastLine.Length == 0) continue;

                    // Split By Delimiter
                    String[] splitString = lastLine.Split(delimArray, StringSplitOptions.RemoveEmptyEntries);

                    // Protect Against Blank Line, Or A Line Of Delimiters Only
                    if(splitString == null || splitString.Length == 0) continue;

                    // Skip comment lines
                    if (splitString[0].Length > 0 && splitString[0][0] == CommentLine) continue;

                    // Processed parameter count
                    int paramCount = 0;

                    // Processed all lines in the input file
                    bool doneProcThis = false;

                    // Create Temp Packet Settings Object
                    PacketRadioSettings pktDat;
               
                    // Clear Everything (Not Pernament)
                    pktDat.paramId = String.Empty;
                    // Reset for each line so that fields missing from a short line read as zero or
                    // empty.
                    pktDat.register = 0x0000;
                    pktDat.value = 0x00;
                    pktDat.info = String.Empty;

                    // Fields are taken in order: id, register, value, info. The split drops empty
                    // entries, so an empty field such as "a||05" shifts the later fields one slot
                    // left.
                    foreach (string parameter in splitString)
                    {
                        if (!retVal)
                        {
                            break;
                        }

                        if (parameter.Length > 0)
                        {
                            switch (paramCount)
                            {
                                case 0:
                                    pktDat.paramId = splitString[paramCount].Trim();
                                    break;
                                case 1:
                                    // Accepts hex with or without a 0x prefix. A value above
                                    // 0xFFFF or a non-hex field throws and reaches the catch.
                                    pktDat.register = Convert.ToUInt16(splitString[paramCount].Trim(), 16);
                                    break;
                                case 2:
                                    // A value above 0xFF throws, so the whole load stops at this
                                    // line.
                                    pktDat.value = Convert.ToByte(splitString[paramCount].Trim(), 16);
                                    break;
                                case 3:
                                    pktDat.info = splitString[paramCount].Trim();
                                    break;
                                default:
                                    // A fifth field on a line stops loading with this popup.
                                    String message = "File Load Error" + Environment.NewLine +
                                    "Block Number Outside Of Valid Range" + Environment.NewLine +
                                    "File Line #" + fileLineCount + Environment.NewLine + "Last Line Read Was:" + Environment.NewLine + lastLine +
                                    Environment.NewLine + "Filename:" + Environment.NewLine + fileName;

                                    // Show Error Popup
                                    msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, message, moduleName);
                                    retVal = false;
                                    break;
                            }
                        }

                        if (!retVal || doneProcThis)
                        {
                            break;
                        }

                        paramCount++;
                    }

                    // Add To Packet Settings List
                    pktRadioSet.Add(pktDat);

                    if (!retVal)
                    {
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                string message = "File Load Error" + Environment.NewLine +
                 e.Message + Environment.NewLine;

                // The line number counts blank and comment lines too, so it matches the line in
                // the file.
                message += "File Line #" + fileLineCount +
                    Environment.NewLine + "Last Line Read Was:" + Environment.NewLine + lastLine + 
                    Environment.NewLine + "Filename:" + Environment.NewLine + fileName;

                // Show Error Popup
                msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, message, moduleName);
                retVal = false;
            }
            finally
            {
                if (textFile != null)
                    textFile.Close();
            }

            return retVal;
        }
        #endregion
    }
}
