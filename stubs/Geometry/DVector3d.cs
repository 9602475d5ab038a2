// Stand-in for the geometry library: a vector in 3D.
namespace Bentley.Geometry
{
    public struct DVector3d
    {
    }
}
