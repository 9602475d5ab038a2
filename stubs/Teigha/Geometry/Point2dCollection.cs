// Stand-in for the DWG library: a growable list of plane points.
namespace Teigha.Geometry
{
    public class Point2dCollection : System.Collections.ObjectModel.Collection<Point2d>
    {
        public Point2dCollection() { }

        public Point2dCollection(Point2d[] values) { foreach (Point2d v in values) Add(v); }
    }
}
