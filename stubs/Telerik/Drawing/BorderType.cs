// Stand-in for the Telerik reporting library: the line drawn on a side of a box.
namespace Telerik.Reporting.Drawing
{
    public enum BorderType
    {
        None, Solid, Dashed, Dotted, Double
    }
}
