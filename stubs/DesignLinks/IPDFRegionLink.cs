// Stand-in for the design-links framework: a link to a bookmark of a PDF document.
namespace Bentley.DesignLinks
{
    public interface IPDFRegionLink : ILink, IPDFRegionDescriptor
    {
        void SetMonikerString (string moniker);
        void SetTarget (PDFRegionType regionType, string targetName, int match);
    }
}
