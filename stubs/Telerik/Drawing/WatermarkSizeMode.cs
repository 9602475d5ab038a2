// Stand-in for the Telerik reporting library: how a picture watermark is sized.
namespace Telerik.Reporting.Drawing
{
    public enum WatermarkSizeMode
    {
        Normal, Stretch, ScaleProportional
    }
}
