// Stand-in for the design-links framework's native layer: a reference to a region link stored on an element.
namespace Bentley.DesignLinks.Native
{
    public struct IRegionLinkRef
    {
    }
}
