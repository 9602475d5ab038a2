// Stand-in for the design-links framework: the target of a link into a PDF document: a bookmark.
namespace Bentley.DesignLinks
{
    public interface IPDFRegionDescriptor
    {
        string GetTargetName ();
    }
}
