// Stand-in for the Telerik reporting library: an item placed in a section or container at a location and size.
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    public abstract class ReportItem : ReportItemBase
    {
        protected ReportItem()
        {
            Size = new SizeU(Unit.Cm(3), Unit.Cm(0.6));
        }

        public PointU Location { get; set; }

        public SizeU Size { get; set; }

        public AnchoringStyles Anchoring { get; set; }

        public Unit Width { get { return Size.Width; } set { Size = new SizeU(value, Size.Height); } }

        public Unit Height { get { return Size.Height; } set { Size = new SizeU(Size.Width, value); } }
    }
}
