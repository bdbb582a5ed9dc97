/*
 * Edits the socket output settings in Properties.Settings.Default: the destination IP and port
 * kept per service mode, the MAC and target IP used in Stand Alone mode, and the auto-stop packet
 * limit. On load the stored values are copied into the text boxes. The current service mode, read
 * from sharedAppObjs, chooses which destination entry is shown and whether the routing boxes are
 * enabled. Key press handlers filter what can be typed, and text-changed handlers refresh the port
 * type and limit labels as the user types. Pressing Ok runs ValidateData, which checks and writes
 * each group in turn and closes the dialog only if every group passes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using System.Resources;
using GaldaRo;

namespace MidaDor
{
   /// <summary>
   /// The dialog keeps no copy of the settings: each value goes straight from
   /// Properties.Settings.Default into a control on load, and straight back from the control on Ok.
   /// </summary>
   public class SocketConfig : Form
   {
      #region Module Data
      /// <summary>
      /// Passed as the last argument of every UserMsgBox call here, so each error raised by this
      /// dialog carries the same module name.
      /// </summary>
      private const string moduleName = "SocketConfig";

      /// <summary>
      /// Supplies the numeric and hex key press filters that every entry box on the form uses.
      /// </summary>
      private DisplayUtils displayUtils = new DisplayUtils();
      /// <summary>
      /// Shows the error messages raised by ValidateData, both for failed checks and for caught
      /// exceptions.
      /// </summary>
      private MsgBox msgBox = new MsgBox();
      /// <summary>
      /// Holds the current service mode, the next mode in the cycle and the display strings for
      /// mode and port type; SetPortAndIpAddress, ValidateData and both enable methods all read the
      /// mode from here.
      /// </summary>
      private SharedAppObjs sharedAppObjs = new SharedAppObjs();
      /// <summary>
      /// Provides the IP, port and packet limit checks, the IP text-changed rewrite and the limit
      /// label update, so the same rules can be applied outside this form.
      /// </summary>
      private SharedConfigForm sharedConfigForm = new SharedConfigForm();
      /// <summary>
      /// Used once, at the end of loading, to set the form's maximum size.
      /// </summary>
      private MonoUtils monoUtils = new MonoUtils();
      #endregion Module Data

      #region Main Entry Methods
      /// <summary>
      /// Only builds the controls; the stored settings are not read until the Load event runs
      /// SocketConfig_Load.
      /// </summary>
      public SocketConfig()
      {
         InitializeComponent();
      }

      /// <summary>
      /// Runs once when the form is first shown, and overwrites the texts set in
      /// InitializeComponent with the stored settings, so the saved values are what the user sees.
      /// </summary>
      private void SocketConfig_Load( object sender, EventArgs e )
      {
         LoadToolTips();

         // The six MAC parts are copied by index 0 to 5. The MAC boxes only have a KeyPress
         // handler, so these assignments raise no text-changed logic.
         tbMac1.Text = Properties.Settings.Default.Sock_MacAddr[0];
         tbMac2.Text = Properties.Settings.Default.Sock_MacAddr[1];
         tbMac3.Text = Properties.Settings.Default.Sock_MacAddr[2];
         tbMac4.Text = Properties.Settings.Default.Sock_MacAddr[3];
         tbMac5.Text = Properties.Settings.Default.Sock_MacAddr[4];
         tbMac6.Text = Properties.Settings.Default.Sock_MacAddr[5];

         // Each assignment raises tbIpx_TextChanged, so each stored target part passes through the
         // shared IP rewrite before it is shown.
         tbTargetIp1.Text = Properties.Settings.Default.Sock_TargetIpAddr[0];
         tbTargetIp2.Text = Properties.Settings.Default.Sock_TargetIpAddr[1];
         tbTargetIp3.Text = Properties.Settings.Default.Sock_TargetIpAddr[2];
         tbTargetIp4.Text = Properties.Settings.Default.Sock_TargetIpAddr[3];

         // Enable states come from the saved mode, so the MAC and target boxes start locked when
         // that mode is not Stand Alone.
         SetMacAddrEnable();
         SetTargetIpEnable();
         // This must run after the MAC and target fields are filled, since it reads the current
         // service mode and writes the destination IP, port and mode button text for that mode.
         SetPortAndIpAddress();

         // Filling the box raises tbMaxPackets_TextChanged, which already updates the label; the
         // next line sets the label again from the same stored number.
         tbMaxPackets.Text = Properties.Settings.Default.Sock_MaxAutoStopPackets.ToString();
         sharedConfigForm.UpdateLimitId( lblLimitId, Properties.Settings.Default.Sock_MaxAutoStopPackets );

         monoUtils.SetMaximumSize( this );
      }

      private void SocketConfig_FormClosing( object sender, FormClosingEventArgs e )
      {
      }

      #endregion Main Entry Methods

      #region Private Methods
      /***********************************************************************************************
       * NAME:  LoadToolTips
       *
       * DESCRIPTION:  Loads the tool tips for the various controls
       *
       * PARAMETERS:  None
       *
       * RETURN:  None
      ***********************************************************************************************/
      private void LoadToolTips()
      {
         // One ToolTip serves every control on the form, and each SetToolTip call below registers
         // one control's text with it.
         ToolTip toolTip = new ToolTip();
         string txt;

         // Not in a container, so it is disposed along with the form
         this.Disposed += delegate { toolTip.Dispose(); };

         // ShowAlways lets the tips appear even when the form is not the active window.
         toolTip.ShowAlways = true;

         // The "unused address" note is appended to the four destination IP tool tips only; txt is
         // reassigned further down for the MAC and target groups.
         txt = Environment.NewLine + "This IP Address Must Be An Unused IP Address";
         toolTip.SetToolTip( tbIp1, "Destination IP Address Byte 1" + Environment.NewLine + "Valid Range = 0 To 255" + Environment.NewLine + "(Default = 192)" + txt );
         toolTip.SetToolTip( tbIp2, "Destination IP Address Byte 2" + Environment.NewLine + "Valid Range = 0 To 255" + Environment.NewLine + "(Default = 168)" + txt );
         toolTip.SetToolTip( tbIp3, "Destination IP Address Byte 3" + Environment.NewLine + "Valid Range = 0 To 255" + Environment.NewLine + "(Default = 1)" + txt );
         toolTip.SetToolTip( tbIp4, "Destination IP Address Byte 4" + Environment.NewLine + "Valid Range = 0 To 255" + Environment.NewLine + "(Default = 3)" + txt );

         // The port box itself accepts at most 5 characters, through its MaxLength.
         toolTip.SetToolTip( tbPortNum, "Destination Port Number" + Environment.NewLine + "Valid Range = 0 To 655535" + Environment.NewLine + "(Default = 17754)" );

         // For the MAC boxes the shared text carries the range, default and note, so the six tips
         // differ only in the byte number.
         txt = Environment.NewLine + "Valid Range = 0 To 255" + Environment.NewLine + "(Default = 00)" + Environment.NewLine + "Left For Future Use - Best Left At Default Value";
         toolTip.SetToolTip( tbMac1, "MAC Address Byte 1" + txt );
         toolTip.SetToolTip( tbMac2, "MAC Address Byte 2" + txt );
         toolTip.SetToolTip( tbMac3, "MAC Address Byte 3" + txt );
         toolTip.SetToolTip( tbMac4, "MAC Address Byte 4" + txt );
         toolTip.SetToolTip( tbMac5, "MAC Address Byte 5" + txt );
         toolTip.SetToolTip( tbMac6, "MAC Address Byte 6" + txt );

         txt = Environment.NewLine + "Typically This Address Is The Target Adapter" + Environment.NewLine + "(i.e. Microsoft Loopback Adapter)";
         toolTip.SetToolTip( tbTargetIp1, "Target IP Address Byte 1" + Environment.NewLine + "Valid Range = 0 To 255" + Environment.NewLine + "(Default = 192)" + txt );
         toolTip.SetToolTip( tbTargetIp2, "Target IP Address Byte 2" + Environment.NewLine + "Valid Range = 0 To 255" + Environment.NewLine + "(Default = 168)" + txt );
         toolTip.SetToolTip( tbTargetIp3, "Target IP Address Byte 3" + Environment.NewLine + "Valid Range = 0 To 255" + Environment.NewLine + "(Default = 1)" + txt );
         toolTip.SetToolTip( tbTargetIp4, "Target IP Address Byte 4" + Environment.NewLine + "Valid Range = 0 To 255" + Environment.NewLine + "(Default = 2)" + txt );

         // A single button cycles between the modes, so one tip describes both of them.
         toolTip.SetToolTip( btnServiceMode, "Select The Desired Service Mode" + Environment.NewLine +
                                             "Stand Alone - Typically Wireshark Is Being Run On This Machine" + Environment.NewLine +
                                             "(i.e. Using The Loopback Adapter)" + Environment.NewLine +
                                             "Remote - Typically Wireshark Will Not Be Running On This Machine" + Environment.NewLine +
                                             "(i.e. Data Is Being Sent To Antoher Machine)" + Environment.NewLine + "(Default Mode = Stand Alone)" );
         toolTip.SetToolTip( tbMaxPackets, "Maximum Number Of Packets To Process Before Auto Stop" + Environment.NewLine + "Valid Range 0 to 999999999" + Environment.NewLine + "0 = Unlimited Packets" + Environment.NewLine + "(Default = 0)" );

         toolTip.SetToolTip( btnOk, "Press Ok To Validate And Store Data" );
      }

      /***********************************************************************************************
       * NAME:  tbPortNumber_KeyPress
       *
       * DESCRIPTION:  Checks the key press to only allow numeric input
       *
       * PARAMETERS:
       *		 object sender             -  Ref To Object
       *		 KeyPressEventArgs e       -  Event Data
       *
       * RETURN:  None
       ***********************************************************************************************/
      private void tbPortNumber_KeyPress( object sender, KeyPressEventArgs e )
      {
         // Uses the same numeric filter as the IP and packet limit boxes.
         displayUtils.CheckNumericKeyPress( sender, e );
      }

      /***********************************************************************************************
       * NAME:  tbPortNumber_TextChanged
       *
       * DESCRIPTION:  Checks port number content for validity
       *
       * PARAMETERS:
       *		 object sender             -  Ref To Object
       *		System.EventArgs e        -  Event Data
       *
       * RETURN:  None
      ***********************************************************************************************/
      private void tbPortNumber_TextChanged( object sender, System.EventArgs e )
      {
         // This handler is wired only to tbPortNum, so the direct cast holds.
         TextBox tb = (TextBox)sender;
         int value;

         try
         {
            // A partial or empty entry makes Convert throw, and the empty catch leaves the port
            // type label showing its previous value until the text parses again.
            value = Convert.ToInt32( tb.Text, 10 );
            // The label follows the text live. It switches to the Zigbee type as soon as the text
            // parses to SharedAppObjs.ZepPort, and to Other for any other number.
            UpdatePortId( value );
         }
         catch
         {
         }
      }

      /***********************************************************************************************
       * NAME:  tbMacx_Keypress
       *
       * DESCRIPTION:  Checks the key press to only allow hex input
       *
       * PARAMETERS:
       *		 object sender             -  Ref To Object
       *		 KeyPressEventArgs e       -  Event Data
       *
       * RETURN:  None
      ***********************************************************************************************/
      private void tbMacx_Keypress( object sender, KeyPressEventArgs e )
      {
         // Only the MAC boxes use the hex filter. With MaxLength 2, each box holds at most two
         // typed characters.
         displayUtils.CheckHexKeyPress( sender, e );
      }

      /***********************************************************************************************
       * NAME:  tbIpx_Keypress
       *
       * DESCRIPTION:  Checks the key press to only allow numeric input
       *
       * PARAMETERS:
       *		 object sender             -  Ref To Object
       *		 KeyPressEventArgs e       -  Event Data
       *
       * RETURN:  None
      ***********************************************************************************************/
      private void tbIpx_Keypress( object sender, KeyPressEventArgs e )
      {
         // Shared by the four destination IP boxes and the four target IP boxes, as wired in
         // InitializeComponent.
         displayUtils.CheckNumericKeyPress( sender, e );
      }

      /***********************************************************************************************
       * NAME:  tbIpx_TextChanged
       *
       * DESCRIPTION:  Checks IP address content for validity
       *
       * PARAMETERS:
       *		 object sender             -  Ref To Object
       *		 System.EventArgs e        -  Event Data
       *
       * RETURN:  None
      ***********************************************************************************************/
      private void tbIpx_TextChanged( object sender, System.EventArgs e )
      {
         // All eight destination and target IP boxes share this handler, so it works only on
         // sender and never on a named box.
         TextBox tb = sender as TextBox;
         // Surrounding blanks are removed before the helper sees the text, so the box is written
         // back in trimmed form.
         string text = tb.Text.Trim();

         // The helper may rewrite the text, and the result is assigned back to the box. Setting
         // Text to a different value raises TextChanged again, so the helper must return a stable
         // value to avoid repeated rewrites.
         sharedConfigForm.HandleIpxTextChanged( ref text );
         tb.Text = text;
      }

      private void btnServiceMode_Click( object sender, EventArgs e )
      {
         // The mode is advanced and stored in the shared object before any field is refreshed,
         // because SetPortAndIpAddress and both enable methods read the mode back from there
         // instead of taking it as a parameter.
         SharedAppObjs.SockSrvMode mode = sharedAppObjs.GetNextSockSrvMode();

         sharedAppObjs.SetSockSrvMode( mode );
         // The caption names the mode now in effect. SetPortAndIpAddress sets the same string
         // again from the stored mode.
         btnServiceMode.Text = sharedAppObjs.GetSockSrvModeStr( mode );

         // Switching mode replaces whatever the user typed into the destination IP and port boxes
         // with the saved values for the new mode; unsaved edits in the old mode are lost.
         SetPortAndIpAddress();
         // Enable states follow the new mode. Stand Alone unlocks the MAC and target boxes, and
         // any other mode locks them while keeping their contents.
         SetMacAddrEnable();
         SetTargetIpEnable();
      }

      private void btnOk_Click( object sender, EventArgs e )
      {
         if ( ValidateData() )
         {
            // The dialog only closes when every stage passes. On failure the form stays open with
            // the user's entries intact so they can be corrected.
            Close();
         }
      }

      /***********************************************************************************************
       * NAME:  ValidateData
       *
       * DESCRIPTION:  Validates the user input
       *
       * PARAMETERS:  None
       *
       * RETURN:  1 = Good, 0 = Error
      ***********************************************************************************************/
      private bool ValidateData()
      {
         // This starts true so that a path with no failing check returns success. Each stage
         // assigns it, and every later stage is guarded by it.
         bool validInputs = true;

         // Any exception thrown inside the stages, whether by a helper or by a settings index,
         // lands in the catch below and is reported as a failed validation.
         try
         {
            // The mode is read once and used for every per-mode slot written below.
            SharedAppObjs.SockSrvMode mode = sharedAppObjs.GetSockSrvMode();
            // The raw texts are copied into locals because CheckIpAddress takes them by ref; the
            // values it hands back, not the box texts, are what get stored.
            string ipByte1 = tbIp1.Text;
            string ipByte2 = tbIp2.Text;
            string ipByte3 = tbIp3.Text;
            string ipByte4 = tbIp4.Text;

            validInputs = sharedConfigForm.CheckIpAddress( ref ipByte1, ref ipByte2, ref ipByte3, ref ipByte4 );

            // For example, with mode 0 and parts 192, 168, 1 and 3 accepted, entry 0 of each of
            // the four arrays gets one part, and the entries of the other modes are left alone.
            if ( validInputs )
            {
               // The destination IP and port are kept per mode. Each setting is an array indexed
               // by the mode's integer value, so the enum order must match the order of the
               // entries in these saved arrays.
               Properties.Settings.Default.Sock_IpAddr1[(int)mode] = ipByte1;
               Properties.Settings.Default.Sock_IpAddr2[(int)mode] = ipByte2;
               Properties.Settings.Default.Sock_IpAddr3[(int)mode] = ipByte3;
               Properties.Settings.Default.Sock_IpAddr4[(int)mode] = ipByte4;
            }

            // Each stage only runs if all earlier stages passed, so the first failing check is the
            // one the user is told about. Settings written by an earlier stage stay changed even
            // when a later stage fails.
            if ( validInputs )
            {
               // The port text is stored as typed once it passes. Only portId, filled in through
               // ref by the check, is used as a number.
               string portNum = tbPortNum.Text;
               int portId = -1;

               // For example, the text 17754 that passes is stored in the mode's slot, and the
               // label is then set from the parsed number.
               validInputs = sharedConfigForm.CheckPortNumber( portNum, ref portId );

               if ( validInputs )
               {
                  Properties.Settings.Default.Sock_PortNum[(int)mode] = portNum;
                  // The port type label is refreshed from the parsed value returned by the check,
                  // not from the raw text.
                  UpdatePortId( portId );

                  // The MAC and target IP fields are only checked and saved in Stand Alone mode,
                  // matching the enable state set by SetMacAddrEnable and SetTargetIpEnable. In
                  // any other mode the stored values are left as they were.
                  if ( mode == SharedAppObjs.SockSrvMode.STAND_ALONE )
                  {
                     string macAddrByte1;
                     string macAddrByte2;
                     string macAddrByte3;
                     string macAddrByte4;
                     string macAddrByte5;
                     string macAddrByte6;

                     // These texts are trimmed here, unlike the destination IP texts, which go to
                     // CheckIpAddress untrimmed.
                     macAddrByte1 = tbMac1.Text.Trim();
                     macAddrByte2 = tbMac2.Text.Trim();
                     macAddrByte3 = tbMac3.Text.Trim();
                     macAddrByte4 = tbMac4.Text.Trim();
                     macAddrByte5 = tbMac5.Text.Trim();
                     macAddrByte6 = tbMac6.Text.Trim();

                     // The MAC check covers length only. Trim removes surrounding blanks, so " A"
                     // counts as one character and fails, while "0A" passes. Which characters can
                     // be typed is limited by the hex key filter.
                     if ( (macAddrByte1.Length != 2) || (macAddrByte3.Length != 2) || (macAddrByte5.Length != 2) ||
                          (macAddrByte2.Length != 2) || (macAddrByte4.Length != 2) || (macAddrByte6.Length != 2) )
                     {
                        // One message covers all six parts, so the user is not told which part
                        // failed.
                        string msg = "Each Of The MAC Address Values Must Be 2 Bytes In Length" + Environment.NewLine;
                        msgBox.UserMsgBox( this, MsgBox.MsgTypes.Error, msg, moduleName );
                        // Clearing validInputs skips both the target IP stage and the packet limit
                        // stage.
                        validInputs = false;
                     }
                     else
                     {
                        // The MAC parts are saved before the target IP is checked, so a target IP
                        // failure still leaves the new MAC stored.
                        Properties.Settings.Default.Sock_MacAddr[0] = macAddrByte1;
                        Properties.Settings.Default.Sock_MacAddr[1] = macAddrByte2;
                        Properties.Settings.Default.Sock_MacAddr[2] = macAddrByte3;
                        Properties.Settings.Default.Sock_MacAddr[3] = macAddrByte4;
                        Properties.Settings.Default.Sock_MacAddr[4] = macAddrByte5;
                        Properties.Settings.Default.Sock_MacAddr[5] = macAddrByte6;

                        string targetByte1;
                        string targetByte2;
                        string targetByte3;
                        string targetByte4;

                        // These texts are trimmed before the emptiness test, so a part made only
                        // of blanks counts as empty.
                        targetByte1 = tbTargetIp1.Text.Trim();
                        targetByte2 = tbTargetIp2.Text.Trim();
                        targetByte3 = tbTargetIp3.Text.Trim();
                        targetByte4 = tbTargetIp4.Text.Trim();

                        // The target IP check only requires each part to be non-empty. The range
                        // of each part is left to the text-changed helper, so "999" would be
                        // stored if that helper let it through.
                        if ( (targetByte1.Length == 0) || (targetByte3.Length == 0) ||
                             (targetByte2.Length == 0) || (targetByte4.Length == 0) )
                        {
                           string msg = "Each Of The Target IP Address Values Must Be At Least 1 Byte In Length" + Environment.NewLine;
                           msgBox.UserMsgBox( this, MsgBox.MsgTypes.Error, msg, moduleName );
                           // As with the MAC stage, this failure skips the packet limit stage that
                           // follows.
                           validInputs = false;
                        }
                        else
                        {
                           Properties.Settings.Default.Sock_TargetIpAddr[0] = targetByte1;
                           Properties.Settings.Default.Sock_TargetIpAddr[1] = targetByte2;
                           Properties.Settings.Default.Sock_TargetIpAddr[2] = targetByte3;
                           Properties.Settings.Default.Sock_TargetIpAddr[3] = targetByte4;
                        }
                     }
                  }

                  // A Remote mode entry skips the MAC and target stage, so validInputs is still
                  // true from the port check when it reaches this packet limit stage.
                  if ( validInputs )
                  {
                     // The raw, untrimmed text goes to CheckMaxPacketsNumber, which hands the
                     // parsed count back through maxPacketsNum.
                     string maxPackets = tbMaxPackets.Text;
                     // Zero means unlimited packets, according to the tool tip. The text box
                     // MaxLength of 9 keeps typed input within the stated maximum of 999999999,
                     // which fits in UInt32.
                     System.UInt32 maxPacketsNum = 0;

                     validInputs = sharedConfigForm.CheckMaxPacketsNumber( maxPackets, ref maxPacketsNum );

                     if ( validInputs )
                     {
                        // The count is stored and the label refreshed only after the check passes,
                        // so a rejected entry leaves the stored limit unchanged.
                        Properties.Settings.Default.Sock_MaxAutoStopPackets = maxPacketsNum;
                        sharedConfigForm.UpdateLimitId( lblLimitId, maxPacketsNum );
                     }
                  }
               }
            }
         }
         catch ( Exception ex )
         {
            // ex.Message is shown under a general heading. The exception is not rethrown, so
            // btnOk_Click sees false and the dialog stays open.
            string msg = "Cannot Process User Input" + Environment.NewLine + ex.Message + Environment.NewLine;
            msgBox.UserMsgBox( this, MsgBox.MsgTypes.Error, msg, moduleName );
            validInputs = false;
         }

         // True only when every stage that ran passed. In Remote mode those stages are the IP,
         // port and limit checks.
         return validInputs;
      }

      /***********************************************************************************************
       * NAME:  UpdatePortId
       *
       * DESCRIPTION:  Shows the port type for the given port number
       *
       * PARAMETERS:
       *		 int portNumber            -  Port Number
       *
       * RETURN:  None
      ***********************************************************************************************/
      private void UpdatePortId( int portNumber )
      {
         // 17754 is the default port shown in the tool tip. Only that exact number is labelled as
         // the Zigbee type; every other value, including ones out of range, is labelled Other.
         if ( portNumber == SharedAppObjs.ZepPort )
         {
            // Both branches fill the same label; only the PortType passed differs, and the wording
            // comes from sharedAppObjs.
            lblPortId.Text = sharedAppObjs.GetPortTypeStr( SharedAppObjs.PortType.Zigbee );
         }
         else
         {
            lblPortId.Text = sharedAppObjs.GetPortTypeStr( SharedAppObjs.PortType.Other );
         }
      }

      /***********************************************************************************************
       * NAME:  SetPortAndIpAddress
       *
       * DESCRIPTION:  Handles setting the port and IP address for the new mode
       *
       * PARAMETERS:  None
       *
       * RETURN:  None
      ***********************************************************************************************/
      private void SetPortAndIpAddress()
      {
         // For example, with mode value 1, entry 1 of each of the five per-mode arrays fills the
         // four IP boxes and the port box.
         SharedAppObjs.SockSrvMode mode = sharedAppObjs.GetSockSrvMode();

         // Each assignment raises tbIpx_TextChanged, so the stored text passes through the shared
         // rewrite as it is shown.
         tbIp1.Text = Properties.Settings.Default.Sock_IpAddr1[(int)mode];
         tbIp2.Text = Properties.Settings.Default.Sock_IpAddr2[(int)mode];
         tbIp3.Text = Properties.Settings.Default.Sock_IpAddr3[(int)mode];
         tbIp4.Text = Properties.Settings.Default.Sock_IpAddr4[(int)mode];

         // This assignment raises tbPortNumber_TextChanged, which updates the label when the text
         // parses. The next line updates it again from the stored text.
         tbPortNum.Text = Properties.Settings.Default.Sock_PortNum[(int)mode];
         // Convert.ToInt32 throws here if the stored port text for this mode is empty or not
         // numeric, and nothing in this method catches it, so a bad saved port stops the form from
         // loading.
         UpdatePortId( Convert.ToInt32( Properties.Settings.Default.Sock_PortNum[(int)sharedAppObjs.GetSockSrvMode()], 10 ) );

         // The caption is set here as well, so on load the button shows the saved mode instead of
         // its designer text.
         btnServiceMode.Text = sharedAppObjs.GetSockSrvModeStr( mode );
      }

      /***********************************************************************************************
       * NAME:  SetMacAddrEnable
       *
       * DESCRIPTION:  Sets the enable states for the MAC addr controls
       *
       * PARAMETERS:  None
       *
       * RETURN:  None
      ***********************************************************************************************/
      private void SetMacAddrEnable()
      {
         // Enabling the MAC fields only in Stand Alone mode matches ValidateData, which only reads
         // them in that mode.
         SharedAppObjs.SockSrvMode mode = sharedAppObjs.GetSockSrvMode();

         // Any mode other than STAND_ALONE disables the boxes. Their text is left as it is, so the
         // saved MAC stays visible while locked.
         if ( mode == SharedAppObjs.SockSrvMode.STAND_ALONE )
         {
            tbMac1.Enabled = true;
            tbMac2.Enabled = true;
            tbMac3.Enabled = true;
            tbMac4.Enabled = true;
            tbMac5.Enabled = true;
            tbMac6.Enabled = true;
         }
         else
         {
            tbMac1.Enabled = false;
            tbMac2.Enabled = false;
            tbMac3.Enabled = false;
            tbMac4.Enabled = false;
            tbMac5.Enabled = false;
            tbMac6.Enabled = false;
         }
      }

      /***********************************************************************************************
       * NAME:  SetTargetIpEnable
       *
       * DESCRIPTION:  Sets the enable states for the Targer IP addr controls
       *
       * PARAMETERS:  None
       *
       * RETURN:  None
      ***********************************************************************************************/
      private void SetTargetIpEnable()
      {
         // Applies the same rule as SetMacAddrEnable to the four target IP boxes. Both call sites
         // invoke the two methods as a pair.
         SharedAppObjs.SockSrvMode mode = sharedAppObjs.GetSockSrvMode();

         if ( mode == SharedAppObjs.SockSrvMode.STAND_ALONE )
         {
            tbTargetIp1.Enabled = true;
            tbTargetIp2.Enabled = true;
            tbTargetIp3.Enabled = true;
            tbTargetIp4.Enabled = true;
         }
         else
         {
            tbTargetIp1.Enabled = false;
            tbTargetIp2.Enabled = false;
            tbTargetIp3.Enabled = false;
            tbTargetIp4.Enabled = false;
         }
      }

      /***********************************************************************************************
       * NAME:  tbMaxPackets_KeyPress
       *
       * DESCRIPTION:  Checks the key press to only allow numeric input
       *
       * PARAMETERS:
       *		 object sender             -  Ref To Object
       *		 KeyPressEventArgs e       -  Event Data
       *
       * RETURN:  None
      ***********************************************************************************************/
      private void tbMaxPackets_KeyPress( object sender, KeyPressEventArgs e )
      {
         // Digits only. With MaxLength 9, the largest number that can be typed is 999999999.
         displayUtils.CheckNumericKeyPress( sender, e );
      }

      /***********************************************************************************************
       * NAME:  tbMaxPackets_TextChanged
       *
       * DESCRIPTION:  Checks max packets content for validity
       *
       * PARAMETERS:
       *		 object sender             -  Ref To Object
       *		System.EventArgs e        -  Event Data
       *
       * RETURN:  None
      ***********************************************************************************************/
      private void tbMaxPackets_TextChanged( object sender, System.EventArgs e )
      {
         // This handler is wired only to tbMaxPackets, so the direct cast holds.
         TextBox tb = (TextBox)sender;
         System.UInt32 value;

         try
         {
            // Convert.ToUInt32 throws on empty text or text that does not parse, and the exception
            // is swallowed so the limit label keeps its last value while the user is still typing.
            value = Convert.ToUInt32( tb.Text, 10 );
            // Every parsed number, including 0, is passed on; how 0 and other counts are worded is
            // left to UpdateLimitId.
            sharedConfigForm.UpdateLimitId( lblLimitId, value );
         }
         catch
         {
         }
      }
      #endregion Private Methods

      #region Windows Form Designer generated code
      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         if ( disposing && (components != null) )
         {
            components.Dispose();
         }
         // base.Dispose releases the child controls and raises Disposed, which disposes the tool
         // tip created in LoadToolTips.
         base.Dispose( disposing );
      }

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( SocketConfig ) );
         this.gbPktDestInfo = new System.Windows.Forms.GroupBox();
         this.lblPortId = new System.Windows.Forms.Label();
         this.lblIpDot3 = new System.Windows.Forms.Label();
         this.lblPktDestInfo = new System.Windows.Forms.Label();
         this.lblIpDot2 = new System.Windows.Forms.Label();
         this.lblIpDot1 = new System.Windows.Forms.Label();
         this.tbIp4 = new System.Windows.Forms.TextBox();
         this.tbIp3 = new System.Windows.Forms.TextBox();
         this.tbIp2 = new System.Windows.Forms.TextBox();
         this.tbIp1 = new System.Windows.Forms.TextBox();
         this.tbPortNum = new System.Windows.Forms.TextBox();
         this.lblPortNum = new System.Windows.Forms.Label();
         this.lblIpAddr = new System.Windows.Forms.Label();
         this.gbPacketRouting = new System.Windows.Forms.GroupBox();
         this.lblTargetIpDot3 = new System.Windows.Forms.Label();
         this.lblTargetIpDot2 = new System.Windows.Forms.Label();
         this.lblTargetIpDot1 = new System.Windows.Forms.Label();
         this.tbTargetIp4 = new System.Windows.Forms.TextBox();
         this.tbTargetIp3 = new System.Windows.Forms.TextBox();
         this.tbTargetIp2 = new System.Windows.Forms.TextBox();
         this.tbTargetIp1 = new System.Windows.Forms.TextBox();
         this.lblTargetIpAddr = new System.Windows.Forms.Label();
         this.lblPacketRouting = new System.Windows.Forms.Label();
         this.lblDash5 = new System.Windows.Forms.Label();
         this.lblDash4 = new System.Windows.Forms.Label();
         this.lblDash3 = new System.Windows.Forms.Label();
         this.lblDash2 = new System.Windows.Forms.Label();
         this.lblDash1 = new System.Windows.Forms.Label();
         this.tbMac6 = new System.Windows.Forms.TextBox();
         this.tbMac5 = new System.Windows.Forms.TextBox();
         this.tbMac4 = new System.Windows.Forms.TextBox();
         this.tbMac3 = new System.Windows.Forms.TextBox();
         this.tbMac2 = new System.Windows.Forms.TextBox();
         this.tbMac1 = new System.Windows.Forms.TextBox();
         this.lblMacAddr = new System.Windows.Forms.Label();
         this.lblServiceMode = new System.Windows.Forms.Label();
         this.btnServiceMode = new System.Windows.Forms.Button();
         this.btnOk = new System.Windows.Forms.Button();
         this.groupBox1 = new System.Windows.Forms.GroupBox();
         this.lblSocketMode = new System.Windows.Forms.Label();
         this.gbPacketLimit = new System.Windows.Forms.GroupBox();
         this.lblLimitId = new System.Windows.Forms.Label();
         this.tbMaxPackets = new System.Windows.Forms.TextBox();
         this.lblMaxPackets = new System.Windows.Forms.Label();
         this.lblPacketLimit = new System.Windows.Forms.Label();
         this.gbPktDestInfo.SuspendLayout();
         this.gbPacketRouting.SuspendLayout();
         this.groupBox1.SuspendLayout();
         this.gbPacketLimit.SuspendLayout();
         this.SuspendLayout();
         // 
         // gbPktDestInfo
         // 
         this.gbPktDestInfo.Controls.Add( this.lblPortId );
         this.gbPktDestInfo.Controls.Add( this.lblIpDot3 );
         this.gbPktDestInfo.Controls.Add( this.lblPktDestInfo );
         this.gbPktDestInfo.Controls.Add( this.lblIpDot2 );
         this.gbPktDestInfo.Controls.Add( this.lblIpDot1 );
         this.gbPktDestInfo.Controls.Add( this.tbIp4 );
         this.gbPktDestInfo.Controls.Add( this.tbIp3 );
         this.gbPktDestInfo.Controls.Add( this.tbIp2 );
         this.gbPktDestInfo.Controls.Add( this.tbIp1 );
         this.gbPktDestInfo.Controls.Add( this.tbPortNum );
         this.gbPktDestInfo.Controls.Add( this.lblPortNum );
         this.gbPktDestInfo.Controls.Add( this.lblIpAddr );
         this.gbPktDestInfo.Location = new System.Drawing.Point( 13, 94 );
         this.gbPktDestInfo.Margin = new System.Windows.Forms.Padding( 4 );
         this.gbPktDestInfo.Name = "gbPktDestInfo";
         this.gbPktDestInfo.Padding = new System.Windows.Forms.Padding( 4 );
         this.gbPktDestInfo.Size = new System.Drawing.Size( 440, 114 );
         this.gbPktDestInfo.TabIndex = 1;
         this.gbPktDestInfo.TabStop = false;
         // 
         // lblPortId
         // 
         this.lblPortId.AutoSize = true;
         this.lblPortId.Location = new System.Drawing.Point( 242, 72 );
         this.lblPortId.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
         this.lblPortId.Name = "lblPortId";
         this.lblPortId.Size = new System.Drawing.Size( 52, 16 );
         this.lblPortId.TabIndex = 22;
         this.lblPortId.Text = "Zigbee";

         // 
         // lblIpDot3
         // 
         this.lblIpDot3.AutoSize = true;
         this.lblIpDot3.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)(0) ) );
         this.lblIpDot3.Location = new System.Drawing.Point( 322, 37 );
         this.lblIpDot3.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
         this.lblIpDot3.Name = "lblIpDot3";
         this.lblIpDot3.Size = new System.Drawing.Size( 11, 13 );
         this.lblIpDot3.TabIndex = 20;
         this.lblIpDot3.Text = ".";
         // 
         // lblPktDestInfo
         // 
         this.lblPktDestInfo.AutoSize = true;
         this.lblPktDestInfo.Location = new System.Drawing.Point( 139, 0 );
         this.lblPktDestInfo.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
         this.lblPktDestInfo.Name = "lblPktDestInfo";
         this.lblPktDestInfo.Size = new System.Drawing.Size( 163, 16 );
         this.lblPktDestInfo.TabIndex = 21;
         this.lblPktDestInfo.Text = "Packet Destination Info";
         // 
         // lblIpDot2
         // 
         this.lblIpDot2.AutoSize = true;
         this.lblIpDot2.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)(0) ) );
         this.lblIpDot2.Location = new System.Drawing.Point( 266, 37 );
         this.lblIpDot2.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
         this.lblIpDot2.Name = "lblIpDot2";
         this.lblIpDot2.Size = new System.Drawing.Size( 11, 13 );
         this.lblIpDot2.TabIndex = 19;
         this.lblIpDot2.Text = ".";
         // 
         // lblIpDot1
         // 
         this.lblIpDot1.AutoSize = true;
         this.lblIpDot1.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)(0) ) );
         this.lblIpDot1.Location = new System.Drawing.Point( 210, 37 );
         this.lblIpDot1.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
         this.lblIpDot1.Name = "lblIpDot1";
         this.lblIpDot1.Size = new System.Drawing.Size( 11, 13 );
         this.lblIpDot1.TabIndex = 15;
         this.lblIpDot1.Text = ".";
         // 
         // tbIp4
         // 
         this.tbIp4.AcceptsReturn = true;
         this.tbIp4.Location = new System.Drawing.Point( 337, 31 );
         this.tbIp4.Margin = new System.Windows.Forms.Padding( 4 );
         this.tbIp4.MaxLength = 3;
         this.tbIp4.Name = "tbIp4";
         this.tbIp4.Size = new System.Drawing.Size( 39, 23 );
         this.tbIp4.TabIndex = 8;
         this.tbIp4.Text = "3";
         this.tbIp4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
         this.tbIp4.TextChanged += new System.EventHandler( this.tbIpx_TextChanged );
         this.tbIp4.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.tbIpx_Keypress );
         // 
         // tbIp3
         // 
         this.tbIp3.Location = new System.Drawing.Point( 280, 31 );
         this.tbIp3.Margin = new System.Windows.Forms.Padding( 4 );
         this.tbIp3.MaxLength = 3;
         this.tbIp3.Name = "tbIp3";
         this.tbIp3.Size = new System.Drawing.Size( 39, 23 );
         this.tbIp3.TabIndex = 7;
         this.tbIp3.Text = "1";
         this.tbIp3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
         this.tbIp3.TextChanged += new System.EventHandler( this.tbIpx_TextChanged );
         this.tbIp3.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.tbIpx_Keypress );
         // 
         // tbIp2
         // 
         this.tbIp2.Location = new System.Drawing.Point( 224, 31 );
         this.tbIp2.Margin = new System.Windows.Forms.Padding( 4 );
         this.tbIp2.MaxLength = 3;
         this.tbIp2.Name = "tbIp2";
         this.tbIp2.Size = new System.Drawing.Size( 39, 23 );
         this.tbIp2.TabIndex = 6;
         this.tbIp2.Text = "168";
         this.tbIp2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
         this.tbIp2.TextChanged += new System.EventHandler( this.tbIpx_TextChanged );
         this.tbIp2.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.tbIpx_Keypress );
         // 
         // tbIp1
         // 
         this.tbIp1.Location = new System.Drawing.Point( 170, 31 );
         this.tbIp1.Margin = new System.Windows.Forms.Padding( 4 );
         this.tbIp1.MaxLength = 3;
         this.tbIp1.Name = "tbIp1";
         this.tbIp1.Size = new System.Drawing.Size( 39, 23 );
         this.tbIp1.TabIndex = 5;
         this.tbIp1.Text = "192";
         this.tbIp1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
         this.tbIp1.TextChanged += new System.EventHandler( this.tbIpx_TextChanged );
         this.tbIp1.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.tbIpx_Keypress );
         // 
         // tbPortNum
         // 
         this.tbPortNum.Location = new System.Drawing.Point( 170, 69 );
         this.tbPortNum.Margin = new System.Windows.Forms.Padding( 4 );
         this.tbPortNum.MaxLength = 5;
         this.tbPortNum.Name = "tbPortNum";
         this.tbPortNum.Size = new System.Drawing.Size( 68, 23 );
         this.tbPortNum.TabIndex = 9;
         this.tbPortNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
         this.tbPortNum.TextChanged += new System.EventHandler( this.tbPortNumber_TextChanged );
         this.tbPortNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.tbPortNumber_KeyPress );
         // 
         // lblPortNum
         // 
         this.lblPortNum.AutoSize = true;
         this.lblPortNum.Location = new System.Drawing.Point( 114, 72 );
         this.lblPortNum.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
         this.lblPortNum.Name = "lblPortNum";
         this.lblPortNum.Size = new System.Drawing.Size( 41, 16 );
         this.lblPortNum.TabIndex = 0;
         this.lblPortNum.Text = "Port:";
         // 
         // lblIpAddr
         // 
         this.lblIpAddr.AutoSize = true;
         this.lblIpAddr.Location = new System.Drawing.Point( 71, 35 );
         this.lblIpAddr.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
         this.lblIpAddr.Name = "lblIpAddr";
         this.lblIpAddr.Size = new System.Drawing.Size( 84, 16 );
         this.lblIpAddr.TabIndex = 0;
         this.lblIpAddr.Text = "IP Address:";
         // 
         // gbPacketRouting
         // 
         this.gbPacketRouting.Controls.Add( this.lblTargetIpDot3 );
         this.gbPacketRouting.Controls.Add( this.lblTargetIpDot2 );
         this.gbPacketRouting.Controls.Add( this.lblTargetIpDot1 );
         this.gbPacketRouting.Controls.Add( this.tbTargetIp4 );
         this.gbPacketRouting.Controls.Add( this.tbTargetIp3 );
         this.gbPacketRouting.Controls.Add( this.tbTargetIp2 );
         this.gbPacketRouting.Controls.Add( this.tbTargetIp1 );
         this.gbPacketRouting.Controls.Add( this.lblTargetIpAddr );
         this.gbPacketRouting.Controls.Add( this.lblPacketRouting );
         this.gbPacketRouting.Controls.Add( this.lblDash5 );
         this.gbPacketRouting.Controls.Add( this.lblDash4 );
         this.gbPacketRouting.Controls.Add( this.lblDash3 );
         this.gbPacketRouting.Controls.Add( this.lblDash2 );
         this.gbPacketRouting.Controls.Add( this.lblDash1 );
         this.gbPacketRouting.Controls.Add( this.tbMac6 );
         this.gbPacketRouting.Controls.Add( this.tbMac5 );
         this.gbPacketRouting.Controls.Add( this.tbMac4 );
         this.gbPacketRouting.Controls.Add( this.tbMac3 );
         this.gbPacketRouting.Controls.Add( this.tbMac2 );
         this.gbPacketRouting.Controls.Add( this.tbMac1 );
         this.gbPacketRouting.Controls.Add( this.lblMacAddr );
         this.gbPacketRouting.Location = new System.Drawing.Point( 13, 216 );
         this.gbPacketRouting.Margin = new System.Windows.Forms.Padding( 4 );
         this.gbPacketRouting.Name = "gbPacketRouting";
         this.gbPacketRouting.Padding = new System.Windows.Forms.Padding( 4 );
         this.gbPacketRouting.Size = new System.Drawing.Size( 440, 119 );
         this.gbPacketRouting.TabIndex = 2;
         this.gbPacketRouting.TabStop = false;
         // 
         // lblTargetIpDot3
         // 
         this.lblTargetIpDot3.AutoSize = true;
         this.lblTargetIpDot3.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)(0) ) );
         this.lblTargetIpDot3.Location = new System.Drawing.Point( 322, 80 );
         this.lblTargetIpDot3.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
         this.lblTargetIpDot3.Name = "lblTargetIpDot3";
         this.lblTargetIpDot3.Size = new System.Drawing.Size( 11, 13 );
         this.lblTargetIpDot3.TabIndex = 23;
         this.lblTargetIpDot3.Text = ".";
         // 
         // lblTargetIpDot2
         // 
         this.lblTargetIpDot2.AutoSize = true;
         this.lblTargetIpDot2.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)(0) ) );
         this.lblTargetIpDot2.Location = new System.Drawing.Point( 267, 80 );
         this.lblTargetIpDot2.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
         this.lblTargetIpDot2.Name = "lblTargetIpDot2";
         this.lblTargetIpDot2.Size = new System.Drawing.Size( 11, 13 );
         this.lblTargetIpDot2.TabIndex = 23;
         this.lblTargetIpDot2.Text = ".";
         // 
         // lblTargetIpDot1
         // 
         this.lblTargetIpDot1.AutoSize = true;
         this.lblTargetIpDot1.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)(0) ) );
         this.lblTargetIpDot1.Location = new System.Drawing.Point( 212, 80 );
         this.lblTargetIpDot1.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
         this.lblTargetIpDot1.Name = "lblTargetIpDot1";
         this.lblTargetIpDot1.Size = new System.Drawing.Size( 11, 13 );
         this.lblTargetIpDot1.TabIndex = 23;
         this.lblTargetIpDot1.Text = ".";
         // 
         // tbTargetIp4
         // 
         this.tbTargetIp4.AcceptsReturn = true;
         this.tbTargetIp4.Location = new System.Drawing.Point( 336, 73 );
         this.tbTargetIp4.Margin = new System.Windows.Forms.Padding( 4 );
         this.tbTargetIp4.MaxLength = 3;
         this.tbTargetIp4.Name = "tbTargetIp4";
         this.tbTargetIp4.Size = new System.Drawing.Size( 39, 23 );
         this.tbTargetIp4.TabIndex = 23;
         this.tbTargetIp4.Text = "2";
         this.tbTargetIp4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
         this.tbTargetIp4.TextChanged += new System.EventHandler( this.tbIpx_TextChanged );
         this.tbTargetIp4.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.tbIpx_Keypress );
         // 
         // tbTargetIp3
         // 
         this.tbTargetIp3.Location = new System.Drawing.Point( 282, 73 );
         this.tbTargetIp3.Margin = new System.Windows.Forms.Padding( 4 );
         this.tbTargetIp3.MaxLength = 3;
         this.tbTargetIp3.Name = "tbTargetIp3";
         this.tbTargetIp3.Size = new System.Drawing.Size( 39, 23 );
         this.tbTargetIp3.TabIndex = 23;
         this.tbTargetIp3.Text = "1";
         this.tbTargetIp3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
         this.tbTargetIp3.TextChanged += new System.EventHandler( this.tbIpx_TextChanged );
         this.tbTargetIp3.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.tbIpx_Keypress );
         // 
         // tbTargetIp2
         // 
         this.tbTargetIp2.Location = new System.Drawing.Point( 226, 73 );
         this.tbTargetIp2.Margin = new System.Windows.Forms.Padding( 4 );
         this.tbTargetIp2.MaxLength = 3;
         this.tbTargetIp2.Name = "tbTargetIp2";
         this.tbTargetIp2.Size = new System.Drawing.Size( 39, 23 );
         this.tbTargetIp2.TabIndex = 24;
         this.tbTargetIp2.Text = "168";
         this.tbTargetIp2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
         this.tbTargetIp2.TextChanged += new System.EventHandler( this.tbIpx_TextChanged );
         this.tbTargetIp2.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.tbIpx_Keypress );
         // 
         // tbTargetIp1
         // 
         this.tbTargetIp1.Location = new System.Drawing.Point( 170, 73 );
         this.tbTargetIp1.Margin = new System.Windows.Forms.Padding( 4 );
         this.tbTargetIp1.MaxLength = 3;
         this.tbTargetIp1.Name = "tbTargetIp1";
         this.tbTargetIp1.Size = new System.Drawing.Size( 39, 23 );
         this.tbTargetIp1.TabIndex = 23;
         this.tbTargetIp1.Text = "192";
         this.tbTargetIp1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
         this.tbTargetIp1.TextChanged += new System.EventHandler( this.tbIpx_TextChanged );
         this.tbTargetIp1.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.tbIpx_Keypress );
         // 
         // lblTargetIpAddr
         // 
         this.lblTargetIpAddr.AutoSize = true;
         this.lblTargetIpAddr.Location = new System.Drawing.Point( 22, 74 );
         this.lblTargetIpAddr.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
         this.lblTargetIpAddr.Name = "lblTargetIpAddr";
         this.lblTargetIpAddr.Size = new System.Drawing.Size( 133, 16 );
         this.lblTargetIpAddr.TabIndex = 23;
         this.lblTargetIpAddr.Text = "Target IP Address:";
         // 
         // lblPacketRouting
         // 
         this.lblPacketRouting.AutoSize = true;
         this.lblPacketRouting.Location = new System.Drawing.Point( 167, 0 );
         this.lblPacketRouting.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
         this.lblPacketRouting.Name = "lblPacketRouting";
         this.lblPacketRouting.Size = new System.Drawing.Size( 107, 16 );
         this.lblPacketRouting.TabIndex = 15;
         this.lblPacketRouting.Text = "Packet Routing";
         // 
         // lblDash5
         // 
         this.lblDash5.AutoSize = true;
         this.lblDash5.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)(0) ) );
         this.lblDash5.Location = new System.Drawing.Point( 379, 34 );
         this.lblDash5.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
         this.lblDash5.Name = "lblDash5";
         this.lblDash5.Size = new System.Drawing.Size( 11, 13 );
         this.lblDash5.TabIndex = 14;
         this.lblDash5.Text = "-";
         // 
         // lblDash4
         // 
         this.lblDash4.AutoSize = true;
         this.lblDash4.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)(0) ) );
         this.lblDash4.Location = new System.Drawing.Point( 334, 34 );
         this.lblDash4.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
         this.lblDash4.Name = "lblDash4";
         this.lblDash4.Size = new System.Drawing.Size( 11, 13 );
         this.lblDash4.TabIndex = 13;
         this.lblDash4.Text = "-";
         // 
         // lblDash3
         // 
         this.lblDash3.AutoSize = true;
         this.lblDash3.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)(0) ) );
         this.lblDash3.Location = new System.Drawing.Point( 289, 34 );
         this.lblDash3.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
         this.lblDash3.Name = "lblDash3";
         this.lblDash3.Size = new System.Drawing.Size( 11, 13 );
         this.lblDash3.TabIndex = 12;
         this.lblDash3.Text = "-";
         // 
         // lblDash2
         // 
         this.lblDash2.AutoSize = true;
         this.lblDash2.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)(0) ) );
         this.lblDash2.Location = new System.Drawing.Point( 244, 34 );
         this.lblDash2.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
         this.lblDash2.Name = "lblDash2";
         this.lblDash2.Size = new System.Drawing.Size( 11, 13 );
         this.lblDash2.TabIndex = 11;
         this.lblDash2.Text = "-";
         // 
         // lblDash1
         // 
         this.lblDash1.AutoSize = true;
         this.lblDash1.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)(0) ) );
         this.lblDash1.Location = new System.Drawing.Point( 200, 34 );
         this.lblDash1.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
         this.lblDash1.Name = "lblDash1";
         this.lblDash1.Size = new System.Drawing.Size( 11, 13 );
         this.lblDash1.TabIndex = 10;
         this.lblDash1.Text = "-";
         // 
         // tbMac6
         // 
         this.tbMac6.Location = new System.Drawing.Point( 393, 30 );
         this.tbMac6.Margin = new System.Windows.Forms.Padding( 4 );
         this.tbMac6.MaxLength = 2;
         this.tbMac6.Name = "tbMac6";
         this.tbMac6.Size = new System.Drawing.Size( 27, 23 );
         this.tbMac6.TabIndex = 15;
         this.tbMac6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
         this.tbMac6.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.tbMacx_Keypress );
         // 
         // tbMac5
         // 
         this.tbMac5.Location = new System.Drawing.Point( 349, 30 );
         this.tbMac5.Margin = new System.Windows.Forms.Padding( 4 );
         this.tbMac5.MaxLength = 2;
         this.tbMac5.Name = "tbMac5";
         this.tbMac5.Size = new System.Drawing.Size( 27, 23 );
         this.tbMac5.TabIndex = 14;
         this.tbMac5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
         this.tbMac5.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.tbMacx_Keypress );
         // 
         // tbMac4
         // 
         this.tbMac4.Location = new System.Drawing.Point( 304, 30 );
         this.tbMac4.Margin = new System.Windows.Forms.Padding( 4 );
         this.tbMac4.MaxLength = 2;
         this.tbMac4.Name = "tbMac4";
         this.tbMac4.Size = new System.Drawing.Size( 27, 23 );
         this.tbMac4.TabIndex = 13;
         this.tbMac4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
         this.tbMac4.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.tbMacx_Keypress );
         // 
         // tbMac3
         // 
         this.tbMac3.Location = new System.Drawing.Point( 259, 30 );
         this.tbMac3.Margin = new System.Windows.Forms.Padding( 4 );
         this.tbMac3.MaxLength = 2;
         this.tbMac3.Name = "tbMac3";
         this.tbMac3.Size = new System.Drawing.Size( 27, 23 );
         this.tbMac3.TabIndex = 12;
         this.tbMac3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
         this.tbMac3.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.tbMacx_Keypress );
         // 
         // tbMac2
         // 
         this.tbMac2.Location = new System.Drawing.Point( 214, 30 );
         this.tbMac2.Margin = new System.Windows.Forms.Padding( 4 );
         this.tbMac2.MaxLength = 2;
         this.tbMac2.Name = "tbMac2";
         this.tbMac2.Size = new System.Drawing.Size( 27, 23 );
         this.tbMac2.TabIndex = 11;
         this.tbMac2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
         this.tbMac2.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.tbMacx_Keypress );
         // 
         // tbMac1
         // 
         this.tbMac1.Location = new System.Drawing.Point( 170, 30 );
         this.tbMac1.Margin = new System.Windows.Forms.Padding( 4 );
         this.tbMac1.MaxLength = 2;
         this.tbMac1.Name = "tbMac1";
         this.tbMac1.Size = new System.Drawing.Size( 27, 23 );
         this.tbMac1.TabIndex = 10;
         this.tbMac1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
         this.tbMac1.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.tbMacx_Keypress );
         // 
         // lblMacAddr
         // 
         this.lblMacAddr.AutoSize = true;
         this.lblMacAddr.Location = new System.Drawing.Point( 55, 34 );
         this.lblMacAddr.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
         this.lblMacAddr.Name = "lblMacAddr";
         this.lblMacAddr.Size = new System.Drawing.Size( 100, 16 );
         this.lblMacAddr.TabIndex = 0;
         this.lblMacAddr.Text = "MAC Address:";
         // 
         // lblServiceMode
         // 
         this.lblServiceMode.AutoSize = true;
         this.lblServiceMode.Location = new System.Drawing.Point( 52, 34 );
         this.lblServiceMode.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
         this.lblServiceMode.Name = "lblServiceMode";
         this.lblServiceMode.Size = new System.Drawing.Size( 103, 16 );
         this.lblServiceMode.TabIndex = 25;
         this.lblServiceMode.Text = "Service Mode:";
         // 
         // btnServiceMode
         // 
         this.btnServiceMode.Location = new System.Drawing.Point( 170, 29 );
         this.btnServiceMode.Margin = new System.Windows.Forms.Padding( 4 );
         this.btnServiceMode.Name = "btnServiceMode";
         this.btnServiceMode.Size = new System.Drawing.Size( 133, 26 );
         this.btnServiceMode.TabIndex = 16;
         this.btnServiceMode.Text = "Stand Alone";
         this.btnServiceMode.UseVisualStyleBackColor = true;
         this.btnServiceMode.Click += new System.EventHandler( this.btnServiceMode_Click );
         // 
         // btnOk
         // 
         this.btnOk.Location = new System.Drawing.Point( 161, 429 );
         this.btnOk.Margin = new System.Windows.Forms.Padding( 4 );
         this.btnOk.Name = "btnOk";
         this.btnOk.Size = new System.Drawing.Size( 145, 28 );
         this.btnOk.TabIndex = 3;
         this.btnOk.Text = "Ok";
         this.btnOk.UseVisualStyleBackColor = true;
         this.btnOk.Click += new System.EventHandler( this.btnOk_Click );
         // 
         // groupBox1
         // 
         this.groupBox1.Controls.Add( this.lblServiceMode );
         this.groupBox1.Controls.Add( this.lblSocketMode );
         this.groupBox1.Controls.Add( this.btnServiceMode );
         this.groupBox1.Location = new System.Drawing.Point( 12, 13 );
         this.groupBox1.Name = "groupBox1";
         this.groupBox1.Size = new System.Drawing.Size( 441, 71 );
         this.groupBox1.TabIndex = 4;
         this.groupBox1.TabStop = false;
         // 
         // lblSocketMode
         // 
         this.lblSocketMode.AutoSize = true;
         this.lblSocketMode.Location = new System.Drawing.Point( 126, 0 );
         this.lblSocketMode.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
         this.lblSocketMode.Name = "lblSocketMode";
         this.lblSocketMode.Size = new System.Drawing.Size( 189, 16 );
         this.lblSocketMode.TabIndex = 16;
         this.lblSocketMode.Text = "Socket Data Send Methods";
         // 
         // gbPacketLimit
         // 
         this.gbPacketLimit.Controls.Add( this.lblLimitId );
         this.gbPacketLimit.Controls.Add( this.tbMaxPackets );
         this.gbPacketLimit.Controls.Add( this.lblMaxPackets );
         this.gbPacketLimit.Controls.Add( this.lblPacketLimit );
         this.gbPacketLimit.Location = new System.Drawing.Point( 13, 344 );
         this.gbPacketLimit.Name = "gbPacketLimit";
         this.gbPacketLimit.Size = new System.Drawing.Size( 441, 71 );
         this.gbPacketLimit.TabIndex = 5;
         this.gbPacketLimit.TabStop = false;
         // 
         // lblLimitId
         // 
         this.lblLimitId.AutoSize = true;
         this.lblLimitId.Location = new System.Drawing.Point( 271, 31 );
         this.lblLimitId.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
         this.lblLimitId.Name = "lblLimitId";
         this.lblLimitId.Size = new System.Drawing.Size( 67, 16 );
         this.lblLimitId.TabIndex = 27;
         this.lblLimitId.Text = "Unlimited";
         // 
         // tbMaxPackets
         // 
         this.tbMaxPackets.Location = new System.Drawing.Point( 170, 28 );
         this.tbMaxPackets.Margin = new System.Windows.Forms.Padding( 4 );
         this.tbMaxPackets.MaxLength = 9;
         this.tbMaxPackets.Name = "tbMaxPackets";
         this.tbMaxPackets.Size = new System.Drawing.Size( 97, 23 );
         this.tbMaxPackets.TabIndex = 26;
         this.tbMaxPackets.Text = "999999999";
         this.tbMaxPackets.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
         this.tbMaxPackets.TextChanged += new System.EventHandler( this.tbMaxPackets_TextChanged );
         this.tbMaxPackets.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.tbMaxPackets_KeyPress );
         // 
         // lblMaxPackets
         // 
         this.lblMaxPackets.AutoSize = true;
         this.lblMaxPackets.Location = new System.Drawing.Point( 58, 31 );
         this.lblMaxPackets.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
         this.lblMaxPackets.Name = "lblMaxPackets";
         this.lblMaxPackets.Size = new System.Drawing.Size( 97, 16 );
         this.lblMaxPackets.TabIndex = 25;
         this.lblMaxPackets.Text = "Max Packets:";
         // 
         // lblPacketLimit
         // 
         this.lblPacketLimit.AutoSize = true;
         this.lblPacketLimit.Location = new System.Drawing.Point( 176, 0 );
         this.lblPacketLimit.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
         this.lblPacketLimit.Name = "lblPacketLimit";
         this.lblPacketLimit.Size = new System.Drawing.Size( 88, 16 );
         this.lblPacketLimit.TabIndex = 16;
         this.lblPacketLimit.Text = "Packet Limit";
         // 
         // SocketConfig
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF( 8F, 16F );
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size( 467, 471 );
         this.Controls.Add( this.gbPacketLimit );
         this.Controls.Add( this.groupBox1 );
         this.Controls.Add( this.btnOk );
         this.Controls.Add( this.gbPacketRouting );
         this.Controls.Add( this.gbPktDestInfo );
         this.Font = new System.Drawing.Font( "Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( (byte)(0) ) );
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
         this.Margin = new System.Windows.Forms.Padding( 4 );
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "SocketConfig";
         this.ShowInTaskbar = false;
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.Text = "Socket Configuration";
         this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.SocketConfig_FormClosing );
         this.Load += new System.EventHandler( this.SocketConfig_Load );
         this.gbPktDestInfo.ResumeLayout( false );
         this.gbPktDestInfo.PerformLayout();
         this.gbPacketRouting.ResumeLayout( false );
         this.gbPacketRouting.PerformLayout();
         this.groupBox1.ResumeLayout( false );
         this.groupBox1.PerformLayout();
         this.gbPacketLimit.ResumeLayout( false );
         this.gbPacketLimit.PerformLayout();
         this.ResumeLayout( false );

      }
      #endregion Windows Form Designer generated code

      #region Control Declarations
      private System.ComponentModel.IContainer components;

      /// <summary>
      /// The dot labels only separate the destination IP parts on screen.
      /// </summary>
      private Label lblIpDot3;
      private Label lblIpDot2;
      private Label lblIpDot1;
      private Label lblPktDestInfo;
      /// <summary>
      /// Groups the destination IP parts, the port box and the port type label, all of which are
      /// reloaded on each mode change.
      /// </summary>
      private GroupBox gbPktDestInfo;
      private TextBox tbIp4;
      private TextBox tbIp2;
      private TextBox tbIp1;
      private TextBox tbIp3;
      private TextBox tbPortNum;
      private Label lblPortNum;
      private Label lblIpAddr;

      private Label lblPacketRouting;
      /// <summary>
      /// Groups the MAC and target IP boxes, which only Stand Alone mode enables and ValidateData
      /// reads.
      /// </summary>
      private GroupBox gbPacketRouting;
      /// <summary>
      /// Advances the service mode on each click; its caption names the mode in effect.
      /// </summary>
      private Button btnServiceMode;
      /// <summary>
      /// Shows the port type chosen by UpdatePortId from the parsed port number.
      /// </summary>
      private Label lblPortId;
      private Label lblDash5;
      private Label lblDash4;
      private Label lblDash3;
      private Label lblDash2;
      private Label lblDash1;
      private TextBox tbMac6;
      private TextBox tbMac5;
      private TextBox tbMac4;
      private TextBox tbMac3;
      private TextBox tbMac2;
      private TextBox tbMac1;
      private Label lblMacAddr;
      /// <summary>
      /// Runs ValidateData and closes the form only on success.
      /// </summary>
      private Button btnOk;
      private System.Windows.Forms.Label lblTargetIpDot3;
      private System.Windows.Forms.Label lblTargetIpDot2;
      private System.Windows.Forms.Label lblTargetIpDot1;
      private System.Windows.Forms.TextBox tbTargetIp4;
      private System.Windows.Forms.TextBox tbTargetIp3;
      private System.Windows.Forms.TextBox tbTargetIp2;
      private System.Windows.Forms.TextBox tbTargetIp1;
      private System.Windows.Forms.Label lblTargetIpAddr;
      private System.Windows.Forms.Label lblServiceMode;
      private System.Windows.Forms.GroupBox groupBox1;
      private System.Windows.Forms.Label lblSocketMode;
      private System.Windows.Forms.GroupBox gbPacketLimit;
      /// <summary>
      /// Shows the packet limit wording set by UpdateLimitId.
      /// </summary>
      private System.Windows.Forms.Label lblLimitId;
      /// <summary>
      /// Holds the auto-stop packet count as text of at most 9 digits.
      /// </summary>
      private System.Windows.Forms.TextBox tbMaxPackets;
      private System.Windows.Forms.Label lblMaxPackets;
      private System.Windows.Forms.Label lblPacketLimit;
      #endregion Control Declarations
   }
}
