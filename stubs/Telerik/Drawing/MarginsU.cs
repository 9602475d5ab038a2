// Stand-in for the Telerik reporting library: the four page margins.
namespace Telerik.Reporting.Drawing
{
    public class MarginsU
    {
        public MarginsU() : this(Unit.Mm(25.4), Unit.Mm(25.4), Unit.Mm(25.4), Unit.Mm(25.4)) { }

        public MarginsU(Unit left, Unit right, Unit top, Unit bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public Unit Left { get; set; }
        public Unit Right { get; set; }
        public Unit Top { get; set; }
        public Unit Bottom { get; set; }
    }
}
