// Stand-in for the Telerik reporting library: a width and a height.
namespace Telerik.Reporting.Drawing
{
    public struct SizeU
    {
        public SizeU(Unit width, Unit height)
        {
            Width = width;
            Height = height;
        }

        public Unit Width { get; set; }

        public Unit Height { get; set; }
    }
}
