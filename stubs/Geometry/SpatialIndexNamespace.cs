// Stand-in for the geometry library: part 008 imports the namespace Bentley.Geometry.SpatialIndex and calls none of its members here; this type only
// makes the namespace exist.
namespace Bentley.Geometry.SpatialIndex
{
    public static class SpatialIndexNamespace
    {
    }
}
