// Stand-in for the design-links framework: the kind of target a word-processor region link names.
namespace Bentley.DesignLinks
{
    public enum WordRegionType
    {
        Heading = 0,
        Bookmark = 1,
    }
}
