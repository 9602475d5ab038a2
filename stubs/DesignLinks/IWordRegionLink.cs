// Stand-in for the design-links framework: a link to a heading or bookmark of a word-processor document.
namespace Bentley.DesignLinks
{
    public interface IWordRegionLink : ILink
    {
    }
}
