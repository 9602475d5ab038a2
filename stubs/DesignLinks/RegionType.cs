// Stand-in for the design-links framework: the kind of region a region link targets.
namespace Bentley.DesignLinks
{
    public enum RegionType
    {
        View = 1,
        NamedView = 2,
        RDSET_RT_SavedView = NamedView,
        DRAWING = 3,
        REFERENCE = 4,
    }
}
