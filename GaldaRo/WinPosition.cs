using System.Windows.Forms;
using System.Drawing;

namespace GaldaRo
{
    /// <summary>
    /// Chooses which window size, location and state to restore on load and which to save on close.
    /// </summary>
    public class WinPosition
    {
        #region Variables

        public const string moduleName = "WinPosition";

        #endregion

        #region Load Window Size, Location and State

        // Load Current Values
        public void LoadWinPosition(bool firstTimeStart,
            System.Drawing.Size newSize, Point newLocation, System.Windows.Forms.FormWindowState newState,
            ref System.Drawing.Size winSize, ref Point winLocation, ref System.Windows.Forms.FormWindowState winState)
        {
            // Setup Normal Size, Location and State
            if (!firstTimeStart)
            {
                // Check Size
                // A size is restored only if both dimensions are positive; otherwise winSize keeps
                // the caller's value.
                if ((newSize.Height > 0) && (newSize.Width > 0))
                    winSize = newSize;

                // Check Location
                // Both X and Y must be above zero, so a window saved at X = 0 keeps the caller's
                // location.
                if ((newLocation.X > 0) && (newLocation.Y > 0))
                    winLocation = newLocation;

                // Check State
                // Only Normal is restored; a saved Maximized or Minimized window reopens as
                // Normal.
                if (!firstTimeStart && (newState == FormWindowState.Normal))
                    winState = newState;
                else
                    winState = FormWindowState.Normal;
           }
            else
                winState = FormWindowState.Normal;

            return;
        }

        #endregion

        #region Save Window Size, Location and State

        public void SaveWinPosition(
            System.Drawing.Size winSize, Point winLocation, FormWindowState winState,
            System.Drawing.Size savRestoreSize, Point savRestoreLocation,
            ref System.Drawing.Size savSize, ref Point savLocation, ref FormWindowState savState)
        {

            savState = winState;            
            // A maximized or minimized window's current bounds are not its normal ones, so its
            // restore size and location are saved instead; the state itself is still saved as it
            // is.
            if (winState == FormWindowState.Normal)
            {
                savSize = winSize;
                savLocation = winLocation;
            }
            else
            {
                savSize = savRestoreSize;
                savLocation = savRestoreLocation;
            }
            
            return;
        }

        #endregion
    }
}
