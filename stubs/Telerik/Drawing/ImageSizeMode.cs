// Stand-in for the Telerik reporting library: how a picture fills its box.
namespace Telerik.Reporting.Drawing
{
    public enum ImageSizeMode
    {
        AutoSize, Center, Normal, ScaleProportional, Stretch
    }
}
