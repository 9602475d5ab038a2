// Stand-in for the design-links framework: a link that names another link set.
namespace Bentley.DesignLinks
{
    public interface ILinkLinkSet : ILink
    {
    }
}
