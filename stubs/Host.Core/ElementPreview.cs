// Stand-in for the host program's WinForms controls: a control showing elements. There is no drawing engine: a
// displayed descriptor or handle is counted and the control repaints with its background only.
using System;
using System.Drawing;
using System.Windows.Forms;
using Bentley.Geometry;

namespace Bentley.MicroStation.WinForms.Controls
{
    public class ElementPreview : UserControl
    {
        /// <summary>The size of the hosted view; zero fits it to the control.</summary>
        public Size ChildSize { get; set; }

        /// <summary>How many elements were displayed since the control was made.</summary>
        public int DisplayedCount { get; private set; }

        public int DisplayElementDescr (IntPtr pDescrIn, ViewFlags viewFlags, Rectangle rectangle, object rotation, DPoint3d origin, DPoint3d range, bool freeDescr)
        {
            if (IntPtr.Zero == pDescrIn)
                return 32768;
            DisplayedCount++;
            return 0;
        }

        public int DisplayElemHandle (IntPtr pHandleIn, ViewFlags viewFlags, Rectangle rectangle, object rotation, DPoint3d origin, DPoint3d range)
        {
            if (IntPtr.Zero == pHandleIn)
                return 32768;
            DisplayedCount++;
            return 0;
        }
    }
}
