// Stand-in for the Telerik reporting library: what text and picture watermarks share.
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    public abstract class Watermark
    {
        protected Watermark()
        {
            PrintOnFirstPage = true;
            PrintOnLastPage = true;
            Opacity = 1;
        }

        public WatermarkPosition Position { get; set; }

        public bool PrintOnFirstPage { get; set; }

        public bool PrintOnLastPage { get; set; }

        public double Opacity { get; set; }
    }
}
