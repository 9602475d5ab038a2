// Stand-in for the Telerik reporting library: a position (from the top left of the container).
namespace Telerik.Reporting.Drawing
{
    public struct PointU
    {
        public PointU(Unit x, Unit y)
        {
            X = x;
            Y = y;
        }

        public Unit X { get; set; }

        public Unit Y { get; set; }
    }
}
