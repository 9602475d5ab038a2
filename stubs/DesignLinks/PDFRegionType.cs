// Stand-in for the design-links framework: what a PDF region link targets.
namespace Bentley.DesignLinks
{
    public enum PDFRegionType
    {
        BOOKMARK = 0,
    }
}
