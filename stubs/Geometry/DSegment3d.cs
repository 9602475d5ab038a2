// Stand-in for the geometry library: a line segment between two points.
using System;

namespace Bentley.Geometry
{
    public struct DSegment3d
    {
        public DPoint3d StartPoint;
        public DPoint3d EndPoint;

        public DSegment3d (ref DPoint3d start, ref DPoint3d end)
        {
            StartPoint = start;
            EndPoint = end;
        }

        /// <summary>The point of the segment (or of its line, when extend is true) nearest spacePoint, and its fraction along the segment.</summary>
        public void ClosestFractionAndPoint (ref DPoint3d spacePoint, bool extend, out double fraction, out DPoint3d closestPoint)
        {
            DPoint3d direction = EndPoint - StartPoint;
            DPoint3d offset = spacePoint - StartPoint;
            double lengthSquared = direction.x * direction.x + direction.y * direction.y + direction.z * direction.z;
            fraction = lengthSquared == 0.0 ? 0.0 : (offset.x * direction.x + offset.y * direction.y + offset.z * direction.z) / lengthSquared;
            if (!extend)
                fraction = Math.Max (0.0, Math.Min (1.0, fraction));
            closestPoint = StartPoint + direction * fraction;
        }
    }
}
