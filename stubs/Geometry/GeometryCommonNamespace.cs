// Stand-in for the geometry library: the parts import the namespace Bentley.Geometry.Common and call none of its members
// here; this type only makes the namespace exist.
namespace Bentley.Geometry.Common
{
    public static class GeometryCommonNamespace
    {
    }
}
