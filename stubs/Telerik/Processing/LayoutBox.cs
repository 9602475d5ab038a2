// Stand-in for the Telerik reporting library: one drawn thing of a rendered page: a box (millimetres from the page's
// top left) with its resolved style and a text or picture.
using System;
using System.Drawing;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting.Processing
{
    internal class LayoutBox
    {
        public RectangleF Bounds;
        public Style Style;
        public string Text;
        public Image Image;
        public ImageSizeMode Sizing;
        /// <summary>The text of an expression that reads PageNumber/PageCount: worked out once pages are known.</summary>
        public Func<int, int, string> PageText;
        /// <summary>The table whose header row this box is part of (repeated on later pages).</summary>
        public Table HeaderOf;
        /// <summary>The table whose body this box is part of.</summary>
        public Table BodyOf;
        /// <summary>Boxes of one group that is kept on one page.</summary>
        public object KeepWith;

        public LayoutBox Moved(float dx, float dy)
        {
            var b = (LayoutBox)MemberwiseClone();
            b.Bounds.Offset(dx, dy);
            return b;
        }
    }
}
