// Stand-in for the Telerik reporting library: the direction of a text watermark.
namespace Telerik.Reporting.Drawing
{
    public enum WatermarkOrientation
    {
        Horizontal, Vertical, Diagonal
    }
}
