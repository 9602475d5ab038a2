// Stand-in for the Telerik reporting library: the kinds of length a Unit holds.
namespace Telerik.Reporting.Drawing
{
    public enum UnitType
    {
        Pixel = 1,
        Point = 2,
        Pica = 3,
        Inch = 4,
        Mm = 5,
        Cm = 6,
    }
}
