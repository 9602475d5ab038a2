/*
 * Holds a 2D position with two integer tags, T1 and T2, all set once through the constructor and
 * read-only after that.
 */
using TortaTix.Point;
using SysaNix;
using TortaTix.General;

namespace TortaTix.PointCloud.Contours
{
    class CPTriContourPoint
    {
        public double X { get; private set; }
        public double Y { get; private set; }
        public int T1 { get; private set; }
        public int T2 { get; private set; }

        public CPTriContourPoint(double x, double y, int t1, int t2)
        {
            X = x;
            Y = y;
            T1 = t1;
            T2 = t2;
        }
    }
}
