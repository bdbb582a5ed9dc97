/*
 * Reads an XML configuration file into static ConfigData settings and the shared chip dictionary.
 * Read loads the document and requires a version element that matches the fixed format string. It
 * then reads three global settings in turn, and each later stage runs only when the previous tag
 * exists. Finally it turns each chip_set_data element's parallel child lists into ChipData records
 * keyed by their hex id text. Missing, bad or out-of-range values are reported through
 * XmlDataReaderUtils and replaced by ConfigData defaults, and GetRadioDesc supplies the radio line
 * appended to every description.
 */
using GaldaRo;
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using LansaFen;

namespace MidaDor {
  public class XmlDataReader {
    private const string moduleName = "XmlDataReader";
    /// <summary>
    /// Compared as a plain string against the trimmed version text, so " 0.0.8 " passes but
    /// "0.0.08" fails.
    /// </summary>
    private const string xmlFormatVersion = "0.0.8";

    public DataUtils dataUtils = new DataUtils();
    private MsgBox msgBox = new MsgBox();
    /// <summary>
    /// Its report methods return the bool that Read stores in retVal, so they decide whether a bad
    /// value counts as a failure.
    /// </summary>
    private XmlDataReaderUtils xmlDataReaderUtils = new XmlDataReaderUtils();

    public XmlDataReader() {
    }

    /// <summary>
    /// The caller gets only a bool, since problems are shown to the user as they are found. Each
    /// report overwrites retVal, so the result follows the most recent assignment. Entries are
    /// added without clearing the dictionary, so a second Read over the same ids hits duplicate
    /// keys unless something else has cleared them.
    /// </summary>
    public bool Read(string xmlFileName) {
      bool retVal = true;

      try {
        XmlDocument xmlDoc = new XmlDocument();
        // A missing file or malformed XML throws here and is reported by the outer handler, which
        // returns false.
        xmlDoc.Load(xmlFileName);

        // All chip data stored relative to the document root
        // eliminates matching each node's grandparents.
        XmlNodeList chipsetNodeList = null;
        // Chip sets are searched from this root on the descendant axis, so chip_set_data elements
        // are found at any depth.
        XmlNode documentRoot = xmlDoc.DocumentElement;

        string tagName = "Version Number";
        // GetElementsByTagName searches the whole document, and only the first match is used, so
        // later duplicates are ignored.
        XmlNodeList versionNodeList = xmlDoc.GetElementsByTagName("version");
        if (versionNodeList.Count == 0) {
          // A missing version always fails the read whatever the helper returns, and nothing else
          // in the file is read.
          retVal = xmlDataReaderUtils.NoTagValueFound(tagName, xmlFileName, moduleName);
          retVal = false;
        }
        else {
          string value = versionNodeList[0].InnerText.Trim();
          if (xmlFormatVersion != value) {
            // A version mismatch likewise forces false and skips every later tag.
            retVal = xmlDataReaderUtils.FileVersionError(xmlFormatVersion,
                                                         value,
                                                         xmlFileName,
                                                         moduleName);
            retVal = false;
          }
          else {
            tagName = "Max Ota Packet Size";
            XmlNodeList maxOtaPacketSizeNodeList = xmlDoc.GetElementsByTagName("max_ota_packet_size");
            // Without this tag, the zep size, pipe time and all chip sets are left unread, because
            // every later stage sits in this else branch.
            if (maxOtaPacketSizeNodeList.Count == 0) {
              retVal = xmlDataReaderUtils.NoTagValueFound(tagName, xmlFileName, moduleName);
            }
            else {
              try {
                // Convert.ToInt32 throws on non-numeric or out-of-int text, such as "abc", and the
                // handler below then applies the default.
                int maxOtaPacketSizeTemp = Convert.ToInt32(maxOtaPacketSizeNodeList[0].InnerText.Trim());
                // The accepted range is 255 through 32767 inclusive, so 254 falls back to the
                // default and 255 is kept.
                if ((maxOtaPacketSizeTemp < 255) || (maxOtaPacketSizeTemp > 32767)) {
                  int defOtaPacketSize = ConfigData.DefaultMaxOtaPacketSize;
                  retVal = xmlDataReaderUtils.InvalidTagValueFound(tagName,
                                                                   xmlFileName,
                                                                   maxOtaPacketSizeNodeList[0].InnerText.Trim(),
                                                                   defOtaPacketSize.ToString(),
                                                                   null,
                                                                   moduleName);
                  // The default is stored whatever the helper returns, so the setting is never
                  // left unassigned once the tag is present.
                  ConfigData.maxOtaPacketSize = defOtaPacketSize;
                }
                else {
                  ConfigData.maxOtaPacketSize = maxOtaPacketSizeTemp;
                }
              }
              catch (Exception error) {
                int defOtaPacketSize = ConfigData.DefaultMaxOtaPacketSize;
                retVal = xmlDataReaderUtils.InvalidTagValueFound(tagName,
                                                                 xmlFileName,
                                                                 maxOtaPacketSizeNodeList[0].InnerText.Trim(),
                                                                 defOtaPacketSize.ToString(),
                                                                 error.Message,
                                                                 moduleName);
                ConfigData.maxOtaPacketSize = defOtaPacketSize;
              }

              tagName = "Max Zep Packet Size";
              XmlNodeList maxZepPacketSizeNodeList = xmlDoc.GetElementsByTagName("max_zep_packet_size");
              // A missing zep tag stops reading of the pipe time and of every chip set.
              if (maxZepPacketSizeNodeList.Count == 0) {
                retVal = xmlDataReaderUtils.NoTagValueFound(tagName, xmlFileName, moduleName);
              }
              else {
                try {
                  int maxZepPacketSizeTemp = Convert.ToInt32(maxZepPacketSizeNodeList[0].InnerText.Trim());
                  // Accepted range is 127 through 8192 inclusive; for example 100 is replaced by
                  // the default and 1500 is kept.
                  if ((maxZepPacketSizeTemp < 127) || (maxZepPacketSizeTemp > 8192)) {
                    int defZepPacketSize = ConfigData.DefaultMaxZepPacketSize;
                    retVal = xmlDataReaderUtils.InvalidTagValueFound(tagName,
                                                                     xmlFileName,
                                                                     maxZepPacketSizeNodeList[0].InnerText.Trim(),
                                                                     defZepPacketSize.ToString(),
                                                                     null,
                                                                     moduleName);
                    ConfigData.maxZepPacketSize = defZepPacketSize;
                  }
                  else {
                    ConfigData.maxZepPacketSize = maxZepPacketSizeTemp;
                  }
                }
                catch (Exception error) {
                  int defZepPacketSize = ConfigData.DefaultMaxZepPacketSize;
                  retVal = xmlDataReaderUtils.InvalidTagValueFound(tagName,
                                                                   xmlFileName,
                                                                   maxZepPacketSizeNodeList[0].InnerText.Trim(),
                                                                   defZepPacketSize.ToString(),
                                                                   error.Message,
                                                                   moduleName);
                  ConfigData.maxZepPacketSize = defZepPacketSize;
                }

                tagName = "Pipe File Device Time";
                XmlNodeList pipeFileDeviceTimeNodeList = xmlDoc.GetElementsByTagName("pipe_file_device_time");
                // A missing pipe tag means no chip data is loaded at all.
                if (pipeFileDeviceTimeNodeList.Count == 0) {
                  retVal = xmlDataReaderUtils.NoTagValueFound(tagName, xmlFileName, moduleName);
                }
                else {
                  try {
                    string val = pipeFileDeviceTimeNodeList[0].InnerText.Trim();
                    // The match is exact and case-sensitive, so "program" falls to the default
                    // branch.
                    switch (val) {
                      case "Program":
                        ConfigData.pipeFileDeviceTime = ConfigData.PipeFileDeviceTime.Program;
                        break;
                      case "Sniffer":
                        ConfigData.pipeFileDeviceTime = ConfigData.PipeFileDeviceTime.Sniffer;
                        break;
                      default:
                        retVal = xmlDataReaderUtils.InvalidTagValueFound(tagName,
                                                                         xmlFileName,
                                                                         pipeFileDeviceTimeNodeList[0].InnerText.Trim(),
                                                                         ConfigData.DefaultPipeFileDeviceTime.ToString(),
                                                                         null,
                                                                         moduleName);
                        ConfigData.pipeFileDeviceTime = ConfigData.DefaultPipeFileDeviceTime;
                        break;
                    }
                  }
                  catch (Exception error) {
                    retVal = xmlDataReaderUtils.InvalidTagValueFound(tagName,
                                                                     xmlFileName,
                                                                     pipeFileDeviceTimeNodeList[0].InnerText.Trim(),
                                                                     ConfigData.DefaultPipeFileDeviceTime.ToString(),
                                                                     error.Message,
                                                                     moduleName);
                    ConfigData.pipeFileDeviceTime = ConfigData.DefaultPipeFileDeviceTime;
                  }

                  // The child lists below are parallel: the i-th name pairs with the i-th id,
                  // radio and so on, and the name count drives the loop. When another list is
                  // shorter, its indexer gives null, the resulting exception reaches the per-chip
                  // handler, and that chip is not stored.
                  chipsetNodeList = documentRoot.SelectNodes("descendant::chip_set_data");
                  foreach (XmlNode chipsetNodeListItem in chipsetNodeList) {
                    XmlNodeList nameNodeList = chipsetNodeListItem.SelectNodes("name");
                    XmlNodeList idNodeList = chipsetNodeListItem.SelectNodes("id");
                    XmlNodeList radioNodeList = chipsetNodeListItem.SelectNodes("radio");
                    XmlNodeList timeNodeList = chipsetNodeListItem.SelectNodes("time");
                    XmlNodeList rbitNodeList = chipsetNodeListItem.SelectNodes("rbit");
                    XmlNodeList tbnrNodeList = chipsetNodeListItem.SelectNodes("tbnr");
                    XmlNodeList tlbNodeList = chipsetNodeListItem.SelectNodes("tlb");
                    XmlNodeList ttbNodeList = chipsetNodeListItem.SelectNodes("ttb");
                    XmlNodeList descNodeList = chipsetNodeListItem.SelectNodes("desc");

                    // Used only for its GetRadio lookup, and created afresh for each chip set.
                    ConfigData localConfigData = new ConfigData();

                    for (int i = 0; i < nameNodeList.Count; i++) {
                      // tagName is updated before every field, so the per-chip handler can name
                      // the field that was being read when it failed.
                      tagName = "Unknown";  // This defaults in case of an error
                      try {
                        ConfigData.ChipData chipData = new ConfigData.ChipData();

                        tagName = "Name";
                        chipData.name = nameNodeList[i].InnerText.Trim();

                        tagName = "Id";
                        // Declared outside the try so that the stripped text stays available as
                        // the dictionary key and in the duplicate message, even when parsing
                        // fails.
                        string idStr = "";
                        try {
                          // Every "0x" is removed before base-16 parsing: "0x1A2B" becomes "1A2B",
                          // which gives 6699. Text above FFFF overflows UInt16 and takes the
                          // default id. The key stays the text, so "1a2b" and "1A2B" are different
                          // keys.
                          idStr = idNodeList[i].InnerText.Replace("0x", "").Trim();
                          chipData.id = Convert.ToUInt16(idStr, 16);
                        }
                        catch (Exception error) {
                          int defId = ConfigData.DefaultId;
                          retVal = xmlDataReaderUtils.InvalidTagValueFound(tagName,
                                                                           xmlFileName,
                                                                           idNodeList[i].InnerText.Trim(),
                                                                           defId.ToString(),
                                                                           error.Message,
                                                                           moduleName);
                          chipData.id = ConfigData.DefaultId;
                        }

                        tagName = "Radio";
                        try {
                          // GetRadio writes through ref; a false result is treated like a parse
                          // failure and the default radio is stored.
                          if (!localConfigData.GetRadio(radioNodeList[i].InnerText.Trim(), ref chipData.radioType)) {
                            CebalShared.RadioType defRadioType = ConfigData.DefaultRadio;
                            retVal = xmlDataReaderUtils.InvalidTagValueFound(tagName,
                                                                             xmlFileName,
                                                                             radioNodeList[i].InnerText.Trim(),
                                                                             defRadioType.ToString(),
                                                                             null,
                                                                             moduleName);
                            // Radio must be settled here because the description built below
                            // appends a line derived from it.
                            chipData.radioType = ConfigData.DefaultRadio;
                          }
                        }
                        catch (Exception error) {
                          CebalShared.RadioType defRadioType = ConfigData.DefaultRadio;
                          retVal = xmlDataReaderUtils.InvalidTagValueFound(tagName,
                                                                           xmlFileName,
                                                                           radioNodeList[i].InnerText.Trim(),
                                                                           defRadioType.ToString(),
                                                                           error.Message,
                                                                           moduleName);
                          chipData.radioType = ConfigData.DefaultRadio;
                        }

                        tagName = "Time";
                        try {
                          // Parsed as decimal uint, so a negative value such as "-5", or hex text,
                          // falls back to the default time.
                          chipData.time = Convert.ToUInt32(timeNodeList[i].InnerText.Trim());
                        }
                        catch (Exception error) {
                          uint defTimeVal = ConfigData.DefaultTime;
                          retVal = xmlDataReaderUtils.InvalidTagValueFound(tagName,
                                                                           xmlFileName,
                                                                           timeNodeList[i].InnerText.Trim(),
                                                                           defTimeVal.ToString(),
                                                                           error.Message,
                                                                           moduleName);
                          chipData.time = ConfigData.DefaultTime;
                        }

                        tagName = "Reverse Data Byte Bits";
                        try {
                          string val = rbitNodeList[i].InnerText.Trim();
                          // Only exact "Yes" or "No" are accepted; "yes" or "1" take the default.
                          switch (val) {
                            case "Yes":
                              chipData.revBits = true;
                              break;
                            case "No":
                              chipData.revBits = false;
                              break;
                            default:
                              bool defRevBits = ConfigData.DefaultRevBits;
                              retVal = xmlDataReaderUtils.InvalidTagValueFound(tagName,
                                                                               xmlFileName,
                                                                               rbitNodeList[i].InnerText.Trim(),
                                                                               defRevBits.ToString(),
                                                                               null,
                                                                               moduleName);
                              chipData.revBits = ConfigData.DefaultRevBits;
                              break;
                          }
                        }
                        catch (Exception error) {
                          bool defRevBits = ConfigData.DefaultRevBits;
                          retVal = xmlDataReaderUtils.InvalidTagValueFound(tagName,
                                                                           xmlFileName,
                                                                           rbitNodeList[i].InnerText.Trim(),
                                                                           defRevBits.ToString(),
                                                                           error.Message,
                                                                           moduleName);
                          chipData.revBits = ConfigData.DefaultRevBits;
                        }

                        tagName = "Trailing Bytes Not To Reverse";
                        try {
                          // Convert.ToByte accepts 0 through 255, so "256" overflows and the
                          // default is used; the two Convert.ToByte fields below follow the same
                          // rule.
                          chipData.trailBytesNoRev = Convert.ToByte(tbnrNodeList[i].InnerText.Trim());
                        }
                        catch (Exception error) {
                          byte defTrailBytesNoRev = ConfigData.DefaultTrailBytesNoRev;
                          retVal = xmlDataReaderUtils.InvalidTagValueFound(tagName,
                                                                           xmlFileName,
                                                                           tbnrNodeList[i].InnerText.Trim(),
                                                                           defTrailBytesNoRev.ToString(),
                                                                           error.Message,
                                                                           moduleName);
                          chipData.trailBytesNoRev = ConfigData.DefaultTrailBytesNoRev;
                        }

                        tagName = "Leading Bytes";
                        try {
                          chipData.trimLeadBytes = Convert.ToByte(tlbNodeList[i].InnerText.Trim());
                        }
                        catch (Exception error) {
                          byte defTrimLeadBytes = ConfigData.DefaultLeadingBytes;
                          retVal = xmlDataReaderUtils.InvalidTagValueFound(tagName,
                                                                           xmlFileName,
                                                                           tlbNodeList[i].InnerText.Trim(),
                                                                           defTrimLeadBytes.ToString(),
                                                                           error.Message,
                                                                           moduleName);
                          chipData.trimLeadBytes = ConfigData.DefaultLeadingBytes;
                        }

                        tagName = "Trailing Bytes";
                        try {
                          chipData.trimTrailBytes = Convert.ToByte(ttbNodeList[i].InnerText.Trim());
                        }
                        catch (Exception error) {
                          byte defTrimTrailBytes = ConfigData.DefaultTrailingBytes;
                          retVal = xmlDataReaderUtils.InvalidTagValueFound(tagName,
                                                                           xmlFileName,
                                                                           ttbNodeList[i].InnerText.Trim(),
                                                                           defTrimTrailBytes.ToString(),
                                                                           error.Message,
                                                                           moduleName);
                          chipData.trimTrailBytes = ConfigData.DefaultTrailingBytes;
                        }

                        tagName = "Desc";
                        // There is no fallback for a missing desc; the exception goes straight to
                        // the per-chip handler and the chip is skipped.
                        chipData.desc = descNodeList[i].InnerText.Trim();
                        // Literal backslash-n pairs in the XML text become real line breaks, so
                        // "A\nB" shows on two lines.
                        chipData.desc = chipData.desc.Replace("\\n", Environment.NewLine);
                        // GetRadioDesc's result begins with a line break, so the radio line always
                        // appears under the description.
                        chipData.desc = chipData.desc + GetRadioDesc(chipData.radioType);

                        tagName = "Store Data Item";
                        // The shared mutex is held only around the Add. Every exception from Add
                        // is caught, so the release below is reached once WaitOne returns.
                        ConfigData.configDataAccess.WaitOne();
                        try {
                          // Add throws on a key that is already present, so a second chip with the
                          // same id text is reported and the first entry is kept.
                          ConfigData.chipDataDict.Add(idStr, chipData);
                        }
                        catch (Exception error) {
                          string msg = "XML File Data Error" + Environment.NewLine +
                                       error.Message + Environment.NewLine +
                                       "ID = 0x" + idStr + Environment.NewLine +
                                       "Tag Field = " + tagName + Environment.NewLine +
                                       xmlFileName + Environment.NewLine;
                          msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, msg, moduleName);
                          retVal = false;
                        }

                        ConfigData.configDataAccess.ReleaseMutex();
                      }
                      catch (Exception error) {
                        string msg = "Error Reading XML File" + Environment.NewLine +
                                     error.Message + Environment.NewLine +
                                     "Tag Name = " + tagName + Environment.NewLine +
                                     xmlFileName + Environment.NewLine;
                        msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, msg, moduleName);
                        retVal = false;
                      }
                    }
                    // Checked only after every chip in the current set, so a failure stops later
                    // chip sets but not the rest of this one. Any false still in retVal, including
                    // one left by the global settings, stops the loop here.
                    if (retVal == false) {
                      break;
                    }
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception error) {
        // Catches load errors and anything the inner handlers let through, so Read itself does not
        // throw.
        string msg = "Error Reading XML File" + Environment.NewLine + error.Message + Environment.NewLine + xmlFileName + Environment.NewLine;
        msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, msg, moduleName);
        retVal = false;
      }

      return (retVal);
    }

    /// <summary>
    /// Builds the text appended to a chip description. For example, BLE gives a line break followed
    /// by "[Radio Type = BLE]".
    /// </summary>
    private string GetRadioDesc(CebalShared.RadioType radioType) {
      string radioTypeDesc = "Unknown Radio Type";
      string startStr = Environment.NewLine + "[Radio Type = ";
      string endStr = "]";

      switch (radioType) {
        case CebalShared.RadioType.DisplayOnly:
          radioTypeDesc = startStr + "Display Only" + endStr;
          break;
        case CebalShared.RadioType.Registers8_8:
          radioTypeDesc = startStr + "Registers 8 Bit Address And 8 Bit Data" + endStr;
          break;
        case CebalShared.RadioType.Registers16_8:
          radioTypeDesc = startStr + "Registers 16 Bit Address And 8 Bit Data" + endStr;
          break;
        case CebalShared.RadioType.IE802_15_4__2_4GHz:
          radioTypeDesc = startStr + "IEEE 802.15.4 2.4Ghz" + endStr;
          break;
        case CebalShared.RadioType.BLE:
          radioTypeDesc = startStr + "BLE" + endStr;
          break;
        // Radio values outside the five listed cases still get a bracketed line, so every
        // description gains one.
        default:
          radioTypeDesc = startStr + "Unknown Radio Type" + endStr;
          break;
      }

      return (radioTypeDesc);
    }
  }
}
