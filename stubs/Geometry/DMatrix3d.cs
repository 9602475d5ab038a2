// Stand-in for the geometry library: a 3 x 3 matrix.
namespace Bentley.Geometry
{
    public struct DMatrix3d
    {
    }
}
