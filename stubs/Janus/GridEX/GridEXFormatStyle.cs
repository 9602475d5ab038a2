// Stand-in for the Janus controls: the look of a row or cell; the grid paints the row's colours and font.
using System.Drawing;

namespace Janus.Windows.GridEX
{
    public class GridEXFormatStyle
    {
        public Color BackColor { get; set; }

        public Color ForeColor { get; set; }

        public Font Font { get; set; }

        public TriState FontBold { get; set; }

        public Appearance Appearance { get; set; }
    }
}
