// Stand-in for the Telerik reporting library: a picture (an Image, or a file path) or, without one, a filled box.
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    public class PictureBox : ReportItem
    {
        public object Value { get; set; }

        public string MimeType { get; set; }

        public ImageSizeMode Sizing { get; set; }
    }
}
