// Stand-in for the Telerik reporting library: a text drawn across the pages.
using System.Drawing;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    public class TextWatermark : Watermark
    {
        public TextWatermark()
        {
            Font = new Telerik.Reporting.Drawing.Font();
            Color = Color.Black;
        }

        public string Text { get; set; }

        public Color Color { get; set; }

        public Telerik.Reporting.Drawing.Font Font { get; private set; }

        public WatermarkOrientation Orientation { get; set; }
    }
}
