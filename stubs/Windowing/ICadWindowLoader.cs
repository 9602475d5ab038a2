// Stand-in for the windowing/docking framework: what the host gives the framework: its CAD windows and floating forms.
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.Windowing.Docking
{
    public interface ICadWindowLoader
    {
        ZoneCadWindow GetCadWindow (WindowManager manager);

        /// <summary>The CAD window of a second host window; null when there is none.</summary>
        ZoneCadWindow GetExtraCadWindow (WindowManager manager);

        Form GetCadForm (Zone contentZone, Rectangle approxBounds, bool contentBounds, bool mustUseBounds);
    }
}
