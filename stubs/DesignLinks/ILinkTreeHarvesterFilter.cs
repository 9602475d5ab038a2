// Stand-in for the design-links framework: decides which bookmark providers a harvester looks into.
namespace Bentley.DesignLinks
{
    public interface ILinkTreeHarvesterFilter
    {
        bool DoExplore (IBookmarkProvider provider);
    }
}
