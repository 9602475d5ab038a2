// Stand-in for the design-links framework: a set of links (a folder).
namespace Bentley.DesignLinks
{
    public interface ILinkSet : ILink
    {
    }
}
