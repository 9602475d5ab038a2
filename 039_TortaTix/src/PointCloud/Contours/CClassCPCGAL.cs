using System;
using System.Collections.Generic;
using NetTopologySuite.Geometries;
using NetTopologySuite.Triangulate;

namespace TortaTix.PointCloud.Contours
{
    /// <summary>
    /// Triangulation wrapper: a Delaunay triangulation in plan of the points added, whose
    /// triangles are given back as the ids the points were added with. A positive alpha drops
    /// the triangles whose circumscribed circle is larger than alpha.
    /// </summary>
    public class CClassCPCGAL
    {
        private readonly List<Coordinate> points = new List<Coordinate>();
        private readonly Dictionary<Coordinate, uint> ids = new Dictionary<Coordinate, uint>();
        private readonly List<uint[]> triangles = new List<uint[]>();
        private int iterator;
        private double alpha;
        private int neighbors;

        public CPCGALTriMethod TriangulationMethod { get; set; }
        public uint TrianglesCount { get; set; }
        
        public CClassCPCGAL() { }

        public void ClearPoints3D()
        {
            points.Clear();
            ids.Clear();
            triangles.Clear();
            TrianglesCount = 0;
        }

        public void SetParam(CPTriangParam paramType, float value) 
        {
            if (paramType == CPTriangParam.CPTRIANGPARAM_ALPHA)
                alpha = value;
            else
                neighbors = (int)value;
        }

        /// <summary>
        /// Triangulates the points added; Invalid_parameter when fewer than three distinct points
        /// were given or no triangle results.
        /// </summary>
        public CPGDSt RunTriangulation()
        {
            triangles.Clear();
            TrianglesCount = 0;
            if (points.Count < 3)
                return CPGDSt.Invalid_parameter;

            DelaunayTriangulationBuilder builder = new DelaunayTriangulationBuilder();
            builder.SetSites(points);
            Geometry result = builder.GetTriangles(GeometryFactory.Default);
            for (int i = 0; i < result.NumGeometries; i++)
            {
                Coordinate[] c = result.GetGeometryN(i).Coordinates;
                uint a, b, d;
                if (!ids.TryGetValue(c[0], out a) || !ids.TryGetValue(c[1], out b) || !ids.TryGetValue(c[2], out d))
                    continue;
                if (alpha > 0 && CircumRadius(c[0], c[1], c[2]) > alpha)
                    continue;
                triangles.Add(new uint[] { a, b, d });
            }
            TrianglesCount = (uint)triangles.Count;
            return triangles.Count > 0 ? CPGDSt.OK : CPGDSt.Invalid_parameter;
        }

        private static double CircumRadius(Coordinate a, Coordinate b, Coordinate c)
        {
            double ab = a.Distance(b), bc = b.Distance(c), ca = c.Distance(a);
            double area2 = Math.Abs((b.X - a.X) * (c.Y - a.Y) - (c.X - a.X) * (b.Y - a.Y));
            return area2 == 0 ? double.PositiveInfinity : ab * bc * ca / (2 * area2);
        }

        /// <summary>
        /// Adds a point with its id; a second point on the same plan position is left out.
        /// </summary>
        public CPGDSt AddPoint3D(uint i, double x, double y, double z)
        {
            Coordinate c = new Coordinate(x, y);
            if (ids.ContainsKey(c))
                return CPGDSt.Generic_warning;
            ids.Add(c, i);
            points.Add(c);
            return CPGDSt.OK;
        }

        // Triang struct functions
        public CPGDSt GetFirstTriangleFromIterator(out uint iVa, out uint iVb, out uint iVc)
        {
            iterator = 0;
            return GetNextTriangleFromIterator(out iVa, out iVb, out iVc);
        }

        public CPGDSt GetNextTriangleFromIterator(out uint iVa, out uint iVb, out uint iVc)
        {
            iVc = 0;
            iVa = iVb = 0;
            if (iterator >= triangles.Count)
                return CPGDSt.Generic_warning;
            uint[] t = triangles[iterator++];
            iVa = t[0];
            iVb = t[1];
            iVc = t[2];
            return CPGDSt.OK;
        }
    }
}
