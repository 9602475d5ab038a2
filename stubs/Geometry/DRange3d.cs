// Stand-in for the geometry library: an axis-aligned box given by its low and high corners.
using System;

namespace Bentley.Geometry
{
    public struct DRange3d
    {
        public DPoint3d low;
        public DPoint3d high;

        public DRange3d (DPoint3d low, DPoint3d high) { this.low = low; this.high = high; }

        public DPoint3d Low { get { return low; } set { low = value; } }
        public DPoint3d High { get { return high; } set { high = value; } }

        /// <summary>Smallest range holding all the points; an empty array gives the null range (low above high).</summary>
        public static DRange3d FromPoints (DPoint3d[] points)
        {
            DRange3d r = new DRange3d (new DPoint3d (double.MaxValue, double.MaxValue, double.MaxValue), new DPoint3d (-double.MaxValue, -double.MaxValue, -double.MaxValue));
            foreach (DPoint3d p in points)
            {
                r.low = new DPoint3d (Math.Min (r.low.x, p.x), Math.Min (r.low.y, p.y), Math.Min (r.low.z, p.z));
                r.high = new DPoint3d (Math.Max (r.high.x, p.x), Math.Max (r.high.y, p.y), Math.Max (r.high.z, p.z));
            }
            return r;
        }
    }
}
