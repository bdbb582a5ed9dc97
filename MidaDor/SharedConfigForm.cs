/*
 * Holds the input helpers that configuration screens call to fill and read a link-layer drop-down
 * list and to check the address, port and packet-limit text that users type. LoadLinkLayerCombo
 * fills a ComboBox with 64 names, and the two switch methods turn a selected index into a
 * link-layer number and back, so a saved number can reselect the same entry. The Check methods
 * trim and parse text, send errors through one shared MsgBox owned by SharedObjects.mainWin, and
 * return results through ref parameters, so callers have to read those values back after each
 * call. The only state is that MsgBox instance, so calls can be made in any order.
 */
using System;
using System.Collections.Generic;
using GaldaRo;
using System.Windows.Forms;


namespace MidaDor
{
    /// <summary>
    /// Every method works from its arguments alone and writes results back through return values,
    /// ref parameters or the control passed in, so one instance can serve any number of forms.
    /// </summary>
    public class SharedConfigForm
    {
        /// <summary>
        /// Every validation failure is shown through this instance, with SharedObjects.mainWin as
        /// the owner window.
        /// </summary>
        MsgBox msgBox = new MsgBox();
        /// <summary>
        /// Passed with each message so the user can see which part of the program raised it.
        /// </summary>
        const string moduleName = "SharedConfigForm";
        /// <summary>
        /// The constructor does no work of its own; creating an instance only runs the field
        /// initializers, which create the MsgBox used by the validation methods.
        /// </summary>
        public SharedConfigForm()
        {

        }
        /// <summary>
        /// Fills the list with 64 names in a fixed order. GetLinkLayerByPosition and
        /// GetPositionByLinkLayer rely on that order, so inserting, removing or reordering a name
        /// here means changing both switch tables the same way. The items are appended, so calling
        /// this twice on one list doubles the entries and shifts nothing back into line.
        /// </summary>
        public void LoadLinkLayerCombo(ref ComboBox comboBox)
        {
            // AddRange keeps array order, so each name's index in this array becomes its ComboBox
            // index. That index is the position that GetLinkLayerByPosition and
            // GetPositionByLinkLayer switch on. The method only changes the Items collection of
            // the ComboBox it is given and never reassigns the caller's variable.
            comboBox.Items.AddRange(new object[] {
            "LINKTYPE_NULL",
            "LINKTYPE_ETHERNET",
            "LINKTYPE_TOKEN_RING",
            "LINKTYPE_ARCNET_BSD",
            "LINKTYPE_SLIP",
            "LINKTYPE_PPP",
            "LINKTYPE_FDDI",
            "LINKTYPE_PPP_HDLC",
            "LINKTYPE_PPP_ETHER",
            "LINKTYPE_ATM_RFC1483",
            "LINKTYPE_RAW",
            "LINKTYPE_C_HDLC",
            "LINKTYPE_IEEE802_11",
            "LINKTYPE_FRELAY",
            "LINKTYPE_LOOP",
            "LINKTYPE_LINUX_SLL",
            "LINKTYPE_LTALK",
            "LINKTYPE_PFLOG",
            "LINKTYPE_PRISM_HEADER",
            "LINKTYPE_IP_OVER_FC",
            "LINKTYPE_SUNATM",
            "LINKTYPE_IEEE802_11_RADIO",
            "LINKTYPE_ARCNET_LINUX",
            "LINKTYPE_APPLE_IP_OVER_IEEE1394",
            "LINKTYPE_MTP2_WITH_PHDR",
            "LINKTYPE_MTP2",
            "LINKTYPE_MTP3",
            "LINKTYPE_SCCP",
            "LINKTYPE_DOCSIS",
            "LINKTYPE_LINUX_IRDA",
            "LINKTYPE_IEEE802_11_RADIO_AVS",
            "LINKTYPE_PPP_PPPD",
            "LINKTYPE_GPRS_LLC",
            "LINKTYPE_LINUX_LAPD",
            "LINKTYPE_BLUETOOTH_HCI_H4",
            "LINKTYPE_USB_LINUX",
            "LINKTYPE_PPI",
            "LINKTYPE_IEEE802_15_4",
            "LINKTYPE_SITA",
            "LINKTYPE_ERF",
            "LINKTYPE_BLUETOOTH_HCI_H4_WITH_PHDR",
            "LINKTYPE_AX25_KISS",
            "LINKTYPE_LAPD",
            "LINKTYPE_PPP_WITH_DIR",
            "LINKTYPE_C_HDLC_WITH_DIR",
            "LINKTYPE_FRELAY_WITH_DIR",
            "LINKTYPE_IPMB_LINUX",
            "LINKTYPE_IEEE802_15_4_NONASK_PHY",
            "LINKTYPE_USB_LINUX_MMAPPED",
            "LINKTYPE_FC_2",
            "LINKTYPE_FC_2_WITH_FRAME_DELIMS",
            "LINKTYPE_IPNET",
            "LINKTYPE_CAN_SOCKETCAN",
            "LINKTYPE_IPV4",
            "LINKTYPE_IPV6",
            "LINKTYPE_IEEE802_15_4_NOFCS",
            "LINKTYPE_DBUS",
            "LINKTYPE_DVB_CI",
            "LINKTYPE_MUX27010",
            "LINKTYPE_STANAG_5066_D_PDU",
            "LINKTYPE_NFLOG",
            "LINKTYPE_NETANALYZER",
            "LINKTYPE_NETANALYZER_TRANSPARENT",
            "LINKTYPE_IPOIB"});
        }
        /// <summary>
        /// Maps a list position from LoadLinkLayerCombo to its link-layer number. Positions 0 to 63
        /// follow the list order there, so 2 gives 6 and 9 gives 100. Any other position, including
        /// -1 for no selection, gives 0, which cannot be told apart from a real selection of
        /// position 0.
        /// </summary>
        public int GetLinkLayerByPosition(int position)
        {
            // Starts at 0, the same value the default branch assigns, so an unmatched position
            // returns 0 either way.
            int link_layer = 0;
            // Each case casts a SharedAppObjs.LinkLayerNum member to int, so the numbers returned
            // come from that enum and not from this file. Case n has to name the same link type as
            // the n-th string in LoadLinkLayerCombo, counting from 0.
            switch (position)
            {
                // Position 0 is the first list entry and pairs with case 0 in
                // GetPositionByLinkLayer, which makes it the round-trip partner of the fallback
                // there.
                case 0:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_NULL;
                    break;
                case 1:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_ETHERNET;
                    break;
                case 2:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_TOKEN_RING;
                    break;
                case 3:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_ARCNET_BSD;
                    break;
                case 4:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_SLIP;
                    break;
                case 5:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_PPP;
                    break;
                case 6:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_FDDI;
                    break;
                case 7:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_PPP_HDLC;
                    break;
                case 8:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_PPP_ETHER;
                    break;
                case 9:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_ATM_RFC1483;
                    break;
                case 10:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_RAW;
                    break;
                case 11:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_C_HDLC;
                    break;
                case 12:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_IEEE802_11;
                    break;
                case 13:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_FRELAY;
                    break;
                case 14:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_LOOP;
                    break;
                case 15:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_LINUX_SLL;
                    break;
                case 16:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_LTALK;
                    break;
                case 17:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_PFLOG;
                    break;
                case 18:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_PRISM_HEADER;
                    break;
                case 19:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_IP_OVER_FC;
                    break;
                case 20:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_SUNATM;
                    break;
                case 21:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_IEEE802_11_RADIO;
                    break;
                case 22:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_ARCNET_LINUX;
                    break;
                case 23:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_APPLE_IP_OVER_IEEE1394;
                    break;
                case 24:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_MTP2_WITH_PHDR;
                    break;
                case 25:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_MTP2;
                    break;
                case 26:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_MTP3;
                    break;
                case 27:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_SCCP;
                    break;
                case 28:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_DOCSIS;
                    break;
                case 29:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_LINUX_IRDA;
                    break;
                case 30:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_IEEE802_11_RADIO_AVS;
                    break;
                case 31:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_PPP_PPPD;
                    break;
                case 32:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_GPRS_LLC;
                    break;
                case 33:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_LINUX_LAPD;
                    break;
                case 34:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_BLUETOOTH_HCI_H4;
                    break;
                case 35:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_USB_LINUX;
                    break;
                case 36:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_PPI;
                    break;
                case 37:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_IEEE802_15_4;
                    break;
                case 38:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_SITA;
                    break;
                case 39:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_ERF;
                    break;
                case 40:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_BLUETOOTH_HCI_H4_WITH_PHDR;
                    break;
                case 41:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_AX25_KISS;
                    break;
                case 42:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_LAPD;
                    break;
                case 43:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_PPP_WITH_DIR;
                    break;
                case 44:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_C_HDLC_WITH_DIR;
                    break;
                case 45:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_FRELAY_WITH_DIR;
                    break;
                case 46:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_IPMB_LINUX;
                    break;
                case 47:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_IEEE802_15_4_NONASK_PHY;
                    break;
                case 48:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_USB_LINUX_MMAPPED;
                    break;
                case 49:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_FC_2;
                    break;
                case 50:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_FC_2_WITH_FRAME_DELIMS;
                    break;
                case 51:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_IPNET;
                    break;
                case 52:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_CAN_SOCKETCAN;
                    break;
                case 53:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_IPV4;
                    break;
                case 54:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_IPV6;
                    break;
                case 55:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_IEEE802_15_4_NOFCS;
                    break;
                case 56:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_DBUS;
                    break;
                case 57:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_DVB_CI;
                    break;
                case 58:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_MUX27010;
                    break;
                case 59:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_STANAG_5066_D_PDU;
                    break;
                case 60:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_NFLOG;
                    break;
                case 61:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_NETANALYZER;
                    break;
                case 62:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_NETANALYZER_TRANSPARENT;
                    break;
                // Position 63 is the last of the 64 list entries. Appending a name to the list
                // also needs a case 64 here and a matching case in GetPositionByLinkLayer.
                case 63:
                    link_layer = (int)SharedAppObjs.LinkLayerNum.LINKTYPE_IPOIB;
                    break;
                // Out-of-range positions fall back to the same number as position 0.
                default:
                    // This assignment gives the same result as the initial value; only positions
                    // outside 0 to 63 reach it.
                    link_layer = 0;
                    break;

            }
            // The result is a plain int, so callers get the enum's numeric value and not the enum
            // type.
            return link_layer;
        }
        /// <summary>
        /// The inverse of GetLinkLayerByPosition: each number mapped there returns its position
        /// here, so 6 gives 2 and 100 gives 9. A number not in the table gives position 0, so an
        /// unknown stored value selects the first list entry with no error.
        /// </summary>
        public int GetPositionByLinkLayer(int linkLayer)
        {
            // Begins at the first list position, which is also what the default branch gives, so
            // an unmatched number selects entry 0.
            int position = 0;
            // The case labels are constant expressions cast from the enum. C# rejects duplicate
            // constant labels at compile time, so two members with the same numeric value could
            // not both be listed here.
            switch (linkLayer)
            {
                // Maps to position 0, which is also the fallback for every unknown number, so it
                // and an unknown value select the same entry.
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_NULL:
                    position = 0;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_ETHERNET:
                    position = 1;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_TOKEN_RING:
                    position = 2;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_ARCNET_BSD:
                    position = 3;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_SLIP:
                    position = 4;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_PPP:
                    position = 5;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_FDDI:
                    position = 6;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_PPP_HDLC:
                    position = 7;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_PPP_ETHER:
                    position = 8;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_ATM_RFC1483:
                    position = 9;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_RAW:
                    position = 10;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_C_HDLC:
                    position = 11;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_IEEE802_11:
                    position = 12;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_FRELAY:
                    position = 13;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_LOOP:
                    position = 14;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_LINUX_SLL:
                    position = 15;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_LTALK:
                    position = 16;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_PFLOG:
                    position = 17;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_PRISM_HEADER:
                    position = 18;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_IP_OVER_FC:
                    position = 19;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_SUNATM:
                    position = 20;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_IEEE802_11_RADIO:
                    position = 21;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_ARCNET_LINUX:
                    position = 22;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_APPLE_IP_OVER_IEEE1394:
                    position = 23;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_MTP2_WITH_PHDR:
                    position = 24;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_MTP2:
                    position = 25;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_MTP3:
                    position = 26;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_SCCP:
                    position = 27;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_DOCSIS:
                    position = 28;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_LINUX_IRDA:
                    position = 29;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_IEEE802_11_RADIO_AVS:
                    position = 30;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_PPP_PPPD:
                    position = 31;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_GPRS_LLC:
                    position = 32;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_LINUX_LAPD:
                    position = 33;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_BLUETOOTH_HCI_H4:
                    position = 34;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_USB_LINUX:
                    position = 35;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_PPI:
                    position = 36;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_IEEE802_15_4:
                    position = 37;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_SITA:
                    position = 38;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_ERF:
                    position = 39;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_BLUETOOTH_HCI_H4_WITH_PHDR:
                    position = 40;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_AX25_KISS:
                    position = 41;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_LAPD:
                    position = 42;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_PPP_WITH_DIR:
                    position = 43;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_C_HDLC_WITH_DIR:
                    position = 44;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_FRELAY_WITH_DIR:
                    position = 45;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_IPMB_LINUX:
                    position = 46;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_IEEE802_15_4_NONASK_PHY:
                    position = 47;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_USB_LINUX_MMAPPED:
                    position = 48;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_FC_2:
                    position = 49;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_FC_2_WITH_FRAME_DELIMS:
                    position = 50;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_IPNET:
                    position = 51;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_CAN_SOCKETCAN:
                    position = 52;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_IPV4:
                    position = 53;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_IPV6:
                    position = 54;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_IEEE802_15_4_NOFCS:
                    position = 55;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_DBUS:
                    position = 56;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_DVB_CI:
                    position = 57;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_MUX27010:
                    position = 58;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_STANAG_5066_D_PDU:
                    position = 59;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_NFLOG:
                    position = 60;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_NETANALYZER:
                    position = 61;
                    break;
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_NETANALYZER_TRANSPARENT:
                    position = 62;
                    break;
                // The last case pairs with the last list entry. Together with case 0, it marks the
                // 0 to 63 range that GetLinkLayerByPosition accepts.
                case (int)SharedAppObjs.LinkLayerNum.LINKTYPE_IPOIB:
                    position = 63;
                    break;
                // Unknown link-layer numbers fall back to the first list entry.
                default:
                    // Redundant with the starting value of position, but it states the fallback in
                    // one place.
                    position = 0;
                    break;
            }
            // Passing the returned position to GetLinkLayerByPosition gives back the number that
            // came in, for every number listed above.
            return position;
        }
        /// <summary>
        /// Checks one typed part of an IP address as it is edited. It expects only decimal digits,
        /// because Convert.ToInt32 throws on any other text and nothing here catches that. Only the
        /// upper bound is enforced: after the message the text is clamped to "255", so a caller
        /// that writes ip back to its text box shows the clamped value.
        /// </summary>
        public void HandleIpxTextChanged(ref string ip)
        {
            // Empty text is allowed, so the user can clear the box while editing.
            if (ip.Length > 0)
            {
                // Parsed in base 10 on each change. For example, "19" gives 19 and passes, while
                // "300" gives 300 and fails the check below.
                int value = Convert.ToInt32(ip, 10);
                // Only values above 255 are caught. A value that parses and is 255 or less leaves
                // ip exactly as typed, leading zeros included.
                if (value > 255)
                {
                    // The message ends in a newline, the same shape used by every message in this
                    // class.
                    string errMsg = "Ip Number Is Out Of Valid Range Of 0 to 255" + System.Environment.NewLine;
                    // The error is reported before ip is changed, so the user sees the message
                    // first and the clamped text after it.
                    msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, errMsg, moduleName);
                    // Assigning to the ref parameter changes the caller's string variable and not
                    // the text box. The caller has to copy ip back into the control for the "255"
                    // to appear.
                    ip = "255";
                }
            }
        }
        /// <summary>
        /// Checks that all four address parts hold text after trimming. It does not check their
        /// numeric range; that is left to HandleIpxTextChanged. The ref values are replaced by
        /// their trimmed forms only when all four pass. On failure all four keep their original,
        /// untrimmed text.
        /// </summary>
        public bool CheckIpAddress(ref string ip1, ref string ip2, ref string ip3, ref string ip4)
        {
            // Starts true and is set to false in the single failure branch, so the method returns
            // false at most once, on that path.
            bool retVal = true;
            // Trimmed copies are kept apart from the ref parameters so that a failed check can
            // leave the caller's four strings unchanged.
            string temp1, temp2, temp3, temp4;

            // Trim removes leading and trailing white space only. For example, " 10 " becomes
            // "10", while "1 0" keeps its inner space and still passes the length test.
            temp1 = ip1.Trim();
            temp2 = ip2.Trim();
            temp3 = ip3.Trim();
            temp4 = ip4.Trim();

            // The four parts are tested in the order 1, 3, 2, 4. The outcome does not depend on
            // that order, and one empty part is enough to fail. A part made only of spaces trims
            // to "" and fails here.
            if ((temp1.Length == 0) || (temp3.Length == 0) || (temp2.Length == 0) || (temp4.Length == 0))
            {
                // One message is shown however many parts are empty, and it does not say which
                // part failed.
                string errMsg = "Each Of The IP Address Values Must Be At Least 1 Byte In Length" + System.Environment.NewLine;
                // On this path retVal turns false and no ref parameter is written.
                msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, errMsg, moduleName);
                retVal = false;
            }
            else
            {
                // These four writes happen only when every part is non-empty after trimming, so
                // the caller sees either all four trimmed or none of them.
                ip1 = temp1;
                ip2 = temp2;
                ip3 = temp3;
                ip4 = temp4;
            }

            // Callers should test the result before using the four values, because on failure they
            // may still hold padding or be empty.
            return retVal;
        }
        /// <summary>
        /// Parses a port typed as base-10 text and sets port to it. Returns true only for 0 to
        /// 65535. port is set to -1 first, so after an empty or unparsable value it stays -1. A
        /// value that parses but is out of range is left in port, even though the method returns
        /// false. Blank input returns false without showing a message, while the other failures
        /// show one.
        /// </summary>
        public bool CheckPortNumber(string portNum, ref int port)
        {
            // Stays true unless the conversion, blank-input or range check below sets it to false.
            bool retVal = true;
            // Trimming first lets " 8080 " parse as 8080 and makes a blank entry count as empty.
            string tempPortNum = portNum.Trim();
            // The -1 sentinel is outside the valid range, so a caller that reads port after a
            // false result cannot mistake it for a valid port.
            port = -1;
            // An empty trimmed string goes straight to the else branch and returns false with no
            // message.
            if ((tempPortNum != null) && (tempPortNum != ""))
            {
                // Only the conversion sits inside the try, so a message shown from the range check
                // below cannot be caught here.
                try
                {
                    // Text that is not a number, or that does not fit in an int, throws here and
                    // is reported through the catch below.
                    port = Convert.ToInt32(tempPortNum, 10);
                }
                catch (Exception ex)
                {
                    // The exception text is put into the message so the user sees why the
                    // conversion failed, on a line of its own.
                    string errMsg = "Cannot Convert The Value" + System.Environment.NewLine + ex.Message + System.Environment.NewLine;
                    // The message goes to the same owner window as every other message in this
                    // class.
                    msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, errMsg, moduleName);
                    retVal = false;
                    // Returning here skips the range check. Since the conversion threw, port was
                    // never assigned and still holds -1.
                    return retVal;
                }
            }
            else
            {
                // Blank input is rejected without a message. The caller decides whether to tell
                // the user.
                retVal = false;
                // port is still -1 on this path, set before the test.
                return retVal;
            }

            // Values that parse but lie outside the 16-bit port range are rejected here, such as
            // 70000 or -5.
            if ((port < 0) || (port > 65535))
            {
                // For "70000", port ends up as 70000 and the method returns false.
                string errMsg = "Port Number Is Out Of Valid Range Of 0 to 65535" + System.Environment.NewLine;
                // This is the third kind of failure message; which one the user sees depends on
                // which check failed first.
                msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, errMsg, moduleName);
                // No early return here, so execution falls through to the single return below with
                // port still holding the parsed value.
                retVal = false;
            }

            // A true result always comes with port between 0 and 65535. For example, "443" returns
            // true with port set to 443.
            return retVal;

        }
        /// <summary>
        /// Parses a packet limit as base-10 text into an unsigned value. Returns true only for 0 to
        /// 999999999. max is set to 0 first, so blank or unparsable input leaves it at 0. Blank
        /// input returns false without showing a message.
        /// </summary>
        public bool CheckMaxPacketsNumber(string maxPackets, ref uint max)
        {
            // Changed to false only by the three failure paths, in the same way as
            // CheckPortNumber.
            bool retVal = true;
            // Leading and trailing spaces are dropped before parsing, so " 500 " gives 500.
            string tempMaxPackets = maxPackets.Trim();
            // Setting max to 0 first means a failed parse leaves 0, the value UpdateLimitId shows
            // as "Unlimited". Callers should check the return value before using max.
            max = 0;
            // Blank or all-space input fails here and takes the silent else branch.
            if ((tempMaxPackets != null) && (tempMaxPackets != ""))
            {
                try
                {
                    // A leading minus sign or a value above uint.MaxValue throws here. Negative
                    // input is therefore reported as a conversion failure, not as out of range.
                    max = Convert.ToUInt32(tempMaxPackets, 10);
                }
                catch (Exception ex)
                {
                    // Shows the conversion exception's own message, in the same format as the port
                    // conversion error.
                    string errMsg = "Cannot Convert The Value" + System.Environment.NewLine + ex.Message + System.Environment.NewLine;
                    msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, errMsg, moduleName);
                    // Nothing assigns max when the conversion throws, so it stays 0 from the reset
                    // above.
                    retVal = false;
                    return retVal;
                }
            }
            else
            {
                // Returns false without a message, as in CheckPortNumber.
                retVal = false;
                return retVal;
            }

            // 1000000000 parses as a uint but is rejected here by the 999999999 cap.
            if ((max < 0) || (max > 999999999))
            {
                // For "1000000000", max keeps that parsed value and the method returns false.
                string errMsg = "Max Packets Is Out Of Valid Range Of 0 to 999999999" + System.Environment.NewLine;
                msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, errMsg, moduleName);
                // Falls through to the common return, so max still holds the rejected value on
                // this path.
                retVal = false;
            }

            // For example, "0" returns true with max 0, which a caller can pass to UpdateLimitId
            // to show "Unlimited".
            return retVal;
        }

        /// <summary>
        /// A limit of 0 means no packet limit, so the label reads "Unlimited". Any other limit
        /// clears the label text.
        /// </summary>
        public void UpdateLimitId(Label label, uint maxPackets)
        {
            // Only an exact 0 shows the word. Every nonzero limit, 1 included, leaves the label
            // empty and does not show the number.
            if (maxPackets == 0)
            {
                // The label is a reference to a control, so setting Text changes what is on screen
                // without any ref parameter.
                label.Text = "Unlimited";
            }
            else
            {
                // Clearing the text removes an "Unlimited" left over from an earlier call with 0.
                label.Text = "";
            }
        }

    }
}
