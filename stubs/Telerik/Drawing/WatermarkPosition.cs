// Stand-in for the Telerik reporting library: where a watermark is drawn.
namespace Telerik.Reporting.Drawing
{
    public enum WatermarkPosition
    {
        Behind, InFront, RepeatRowsAndColumns
    }
}
