// Stand-in for the DWG library: a growable list of points in space.
namespace Teigha.Geometry
{
    public class Point3dCollection : System.Collections.ObjectModel.Collection<Point3d>
    {
        public Point3dCollection() { }

        public Point3dCollection(Point3d[] values) { foreach (Point3d v in values) Add(v); }

        /// <summary>Same count and each pair of points equal within the tolerance; two nulls are equal.</summary>
        public static bool IsEqualTo(Point3dCollection a, Point3dCollection b, Tolerance tolerance)
        {
            if (a == null || b == null)
                return a == b;
            if (a.Count != b.Count)
                return false;
            for (int i = 0; i < a.Count; i++)
                if (!a[i].IsEqualTo(b[i], tolerance))
                    return false;
            return true;
        }
    }
}
