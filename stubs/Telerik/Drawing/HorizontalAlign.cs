// Stand-in for the Telerik reporting library: text placed across its box.
namespace Telerik.Reporting.Drawing
{
    public enum HorizontalAlign
    {
        Left, Center, Right, Justify
    }
}
