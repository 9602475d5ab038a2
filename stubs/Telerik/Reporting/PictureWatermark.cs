// Stand-in for the Telerik reporting library: a picture drawn on the pages.
using System.Drawing;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    public class PictureWatermark : Watermark
    {
        public Image Image { get; set; }

        public WatermarkSizeMode Sizing { get; set; }
    }
}
