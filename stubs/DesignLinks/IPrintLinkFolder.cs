// Stand-in for the design-links framework: a folder of print links.
namespace Bentley.DesignLinks
{
    public interface IPrintLinkFolder : ILinkSet
    {
    }
}
