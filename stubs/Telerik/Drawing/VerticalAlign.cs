// Stand-in for the Telerik reporting library: text placed down its box.
namespace Telerik.Reporting.Drawing
{
    public enum VerticalAlign
    {
        Top, Middle, Bottom
    }
}
