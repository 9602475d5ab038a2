// Stand-in for the windowing/docking framework: what the host gives the framework: its CAD zones and floating forms.
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.Windowing.Docking
{
    public interface ICadLoader
    {
        ZoneCadBase GetCadZone (WindowManager manager, CadZoneLocation dockLocation);

        /// <summary>The zones of a second host window; null when there is none.</summary>
        ZoneCollection GetExtraZones (WindowManager manager);

        Form GetCadForm (Zone contentZone, Rectangle approxBounds, bool contentBounds, bool mustUseBounds);
    }
}
