/*
 * Colour preferences for AccuDraw, exposed through IAccuDrawManager.AccuDrawPrefs; all five
 * members are get-only TransparentColor values, so this interface reads preferences but offers no
 * way to change them.
 */
using Bentley.Geometry;
using Bentley.Civil.Graphics;

namespace Bentley.Civil.CadSystem
    {
    public interface IAccuDrawPrefs
        {
        // Data from GetPreferencesData

        TransparentColor XColor
            {
            get;
            }

        TransparentColor YColor
            {
            get;
            }

        TransparentColor HiliteColor
            {
            get;
            }

        TransparentColor FrameColor
            {
            get;
            }

        TransparentColor BackgroundColor
            {
            get;
            }
        }
    }
