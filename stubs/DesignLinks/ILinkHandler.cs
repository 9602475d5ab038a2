// Stand-in for the design-links framework: the handler of a link or link set.
namespace Bentley.DesignLinks
{
    public interface ILinkHandler
    {
        ILink GetLink ();
        ILinkSet GetLinkSet ();
        ILinkHandler GetHandler ();
    }
}
