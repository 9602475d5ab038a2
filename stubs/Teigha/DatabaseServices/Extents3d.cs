// Stand-in for the DWG library: a box in space given by its lowest and highest corners.
namespace Teigha.DatabaseServices
{
    public struct Extents3d
    {
        public Extents3d(Geometry.Point3d min, Geometry.Point3d max) { MinPoint = min; MaxPoint = max; }

        public Geometry.Point3d MinPoint { get; }
        public Geometry.Point3d MaxPoint { get; }
    }
}
