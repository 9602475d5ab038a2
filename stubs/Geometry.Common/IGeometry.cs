// Stand-in for the common geometry library: a geometry value (point, line string, polygon, collection) held by an
// EC geometry property; its text is the geometry's well-known text.
namespace Bentley.Geometry.Common
{
    public interface IGeometry
    {
    }
}
