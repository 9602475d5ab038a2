// Stand-in for the design-links framework: the kind of region a region link targets.
namespace Bentley.DesignLinks
{
    public enum RegionType
    {
        View = 0,
        NamedView = 1,
        RDSET_RT_SavedView = NamedView,
        DRAWING = 2,
        REFERENCE = 3,
    }
}
