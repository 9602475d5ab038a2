/*
 * Gathers vertices and segment constraints, then triangulates them with NetTopologySuite's
 * conforming Delaunay builder only when a triangle or the face count is requested after a change.
 * GetFirstTriangle and GetNextTriangle then give out the cached faces one by one through a shared
 * cursor.
 */
using System.Collections.Generic;
using NetTopologySuite.Geometries;
using NetTopologySuite.Triangulate;

namespace TortaTix.PointCloud.Contours
{
    /// <summary>
    /// Constrained Delaunay triangulation in plan of the vertices added, with the segments added
    /// as constraints. Triangles give 1-based vertex numbers in insertion order; a point the
    /// triangulation had to add gets a number past the vertices, and 0, 0, 0 ends the list.
    /// </summary>
    public class CClassConstrainedTri
    {
        private readonly List<Coordinate> vertices = new List<Coordinate>();
        private readonly List<LineString> constraints = new List<LineString>();
        private readonly List<uint[]> faces = new List<uint[]>();
        /// <summary>
        /// Every add clears this flag, so the next request triangulates again, and later requests
        /// reuse the cached faces.
        /// </summary>
        private bool calculated;
        private int iterator;
        private uint facesCount;

        /// <summary>
        /// Reading the count may first run the triangulation. A value set here lasts only until the
        /// next triangulation overwrites it.
        /// </summary>
        public uint FacesCount
        {
            get { Triangulate(); return facesCount; }
            set { facesCount = value; }
        }

        public CClassConstrainedTri() { }
        
        public void AddVertex(double x, double y)
        {
            vertices.Add(new Coordinate(x, y));
            calculated = false;
        }

        public void AddConstraint(double xi, double yi, double xf, double yf)
        {
            constraints.Add(GeometryFactory.Default.CreateLineString(new[] { new Coordinate(xi, yi), new Coordinate(xf, yf) }));
            calculated = false;
        }

        private void Triangulate()
        {
            if (calculated)
                return;
            calculated = true;
            faces.Clear();
            facesCount = 0;
            // With fewer than three vertices no faces are made, so GetFirstTriangle returns 0, 0,
            // 0 at once.
            if (vertices.Count < 3)
                return;

            ConformingDelaunayTriangulationBuilder builder = new ConformingDelaunayTriangulationBuilder();
            builder.SetSites(GeometryFactory.Default.CreateMultiPointFromCoords(vertices.ToArray()));
            builder.Constraints = GeometryFactory.Default.CreateMultiLineString(constraints.ToArray());
            Geometry result = builder.GetTriangles(GeometryFactory.Default);
            for (int i = 0; i < result.NumGeometries; i++)
            {
                Coordinate[] c = result.GetGeometryN(i).Coordinates;
                faces.Add(new uint[] { Number(c[0]), Number(c[1]), Number(c[2]) });
            }
            facesCount = (uint)faces.Count;
        }

        private uint Number(Coordinate c)
        {
            // The search compares only X and Y and takes the first match, so duplicate vertices
            // share the earlier number. For example, with vertices (0,0), (1,0) and (0,1), the
            // corner (1,0) gets 2, and every point the builder added gets 4.
            int index = vertices.FindIndex(v => v.Equals2D(c));
            return index >= 0 ? (uint)(index + 1) : (uint)(vertices.Count + 1);
        }

        public void GetFirstTriangle(out uint v1, out uint v2, out uint v3) 
        {
            Triangulate();
            iterator = 0;
            // The cursor is reset to the first face; each GetNextTriangle call then moves it
            // forward one face.
            GetNextTriangle(out v1, out v2, out v3);
        }

        public void GetNextTriangle(out uint v1, out uint v2, out uint v3) 
        {
            v1 = v2 = v3 = 0;
            if (iterator >= faces.Count)
                return;
            uint[] f = faces[iterator++];
            v1 = f[0];
            v2 = f[1];
            v3 = f[2];
        }
    }
}
