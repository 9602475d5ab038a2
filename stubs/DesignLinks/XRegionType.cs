// Stand-in for the design-links framework's native layer: the kinds of region a link can point at.
namespace Bentley.DesignLinks.Native
{
    public enum XRegionType
    {
        Drawing = 0,
        Sheet = 1,
    }
}
