// Stand-in for the design-links framework: a link to a region of a design file.
namespace Bentley.DesignLinks
{
    public interface IRegionLink : ILink
    {
    }
}
