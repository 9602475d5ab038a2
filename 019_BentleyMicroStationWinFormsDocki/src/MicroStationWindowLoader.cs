using System.Drawing;
using System.Windows.Forms;
using Bentley.Windowing;
using Bentley.Windowing.Docking;

namespace Bentley.MicroStation.WinForms.Docking
{    
    /// <summary>
    /// Loads the CAD windows of MicroStation.
    /// </summary>
    public class MicroStationWindowLoader : ICadWindowLoader
    {
        /// <summary>
        /// Constructs a new instance.
        /// </summary>
        public MicroStationWindowLoader ()
        {
            // Temp fix to deal with the MicroStation's gui not having an assembly name that contains ustation.
            MicrostationNativeWindow.mdlNativeWindow_initialize ("Bentley.MicroStation.WinForms.Docking");
        }

        #region ICadWindowLoader Members

        public ZoneCadWindow GetCadWindow (WindowManager manager)
        {
            // An empty extra name gives the main CAD window.
            return new MicroStationZoneCadWindow (manager, "");
        }

        public ZoneCadWindow GetExtraCadWindow (WindowManager manager)
        {
            ZoneCadWindow secondWindow = null;
            // A nonzero result means two application windows are open; otherwise null is returned
            // and no second window is made.
            if (0 != MicrostationNativeWindow.mdlNativeWindow_isTwoApplicationWindows ())
            {
                secondWindow = new MicroStationZoneCadWindow (manager, "AppWindow2");
            }
            return secondWindow;
        }

        public Form GetCadForm (Zone contentZone, Rectangle approxBounds, bool contentBounds, bool mustUseBounds)
        {
            // The bounds flags are passed through unchanged to the floating host.
            return new MicroStationFloatingHost (contentZone, approxBounds, contentBounds, mustUseBounds);
        }

        #endregion
    }
}
