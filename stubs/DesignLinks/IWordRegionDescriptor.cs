// Stand-in for the design-links framework: the target of a link into a word-processor document: a heading or a bookmark.
namespace Bentley.DesignLinks
{
    public interface IWordRegionDescriptor
    {
        WordRegionType GetTargetType ();
        string GetTargetName ();
    }
}
