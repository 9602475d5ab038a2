/*
 * Keeps a triangulation over point cloud indices in three structures that AddTriangle and
 * RemoveTriangle update together. These are a flat list with three vertex indices per triangle, a
 * side table recording the triangles on each edge, and a symmetric map of vertices joined by an
 * edge. Building the mesh is delegated to CPCalculateTriangularMesh after Clear. Clear also resets
 * the rectangular mesh and triangle-based contours, which depend on this mesh. InterpolateZ gives
 * an elevation at a plane position, either through the cloud's DTM references or by finding the
 * containing triangle and using its plane.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using SysaNix;
using TortaTix.General;
using TortaTix.Point;


namespace TortaTix.PointCloud.Contours
{
    /// <summary>
    /// Class that holds information about TriangularMesh in the uv coordinate plane
    /// </summary>
    public class CPTriangularMesh : CPObject
    {
        public CPPointsCloud PointCloud { get; private set; }

        public CPCGALTriMethod MeshType { get; private set; }

        /// <summary>
        /// Triangle i occupies slots 3i to 3i+2. RemoveTriangle zeroes the slots instead of
        /// deleting them, so the indices of the other triangles stay valid.
        /// </summary>
        public CPMultiList<uint> Triangles { get; private set; }  //Only when doing not modifications

        public CPTriangleSideCollection TriangleSides { get; private set; }

        /// <summary>
        /// Counts slots, so removed, zeroed triangles are still included.
        /// </summary>
        public int TriangleCount
        {
            get { return Triangles.Count / 3; }
        }

        public bool Calculated
        {
            get { return Triangles.Count > 0; }
        }

        /// <summary>
        /// Vertex to the vertices sharing an edge with it. Each link is kept in both directions.
        /// </summary>
        private Dictionary<uint, List<uint>> neighbors;

        #region constructors

        public CPTriangularMesh(CPPointsCloud pointCloud)
            : base(ObjectType.Undefined)
        {
            if (pointCloud is null) throw new ArgumentNullException(TortaTixStringTable.pointCloudParameterCannotBeNull);

            PointCloud = pointCloud;
            MeshType = CPCGALTriMethod.CPCGALTRI_2D;
            Triangles = new CPMultiList<uint>();
            TriangleSides = new CPTriangleSideCollection();
            neighbors = new Dictionary<uint, List<uint>>();
        }

        #endregion constructors

        /// <summary>
        /// In 2D mode, v2 and v3 are swapped when v3 lies Left of v1 to v2. This gives every stored
        /// triangle the same winding that InterpolateZ relies on for its inside test.
        /// </summary>
        public void AddTriangle(uint v1, uint v2, uint v3)
        {
            if (MeshType == CPCGALTriMethod.CPCGALTRI_2D)
            {
                double x1 = PointCloud.GetX((int)v1);
                double y1 = PointCloud.GetY((int)v1);
                double x2 = PointCloud.GetX((int)v2);
                double y2 = PointCloud.GetY((int)v2);
                double x3 = PointCloud.GetX((int)v3);
                double y3 = PointCloud.GetY((int)v3);
                PointPosition side = CPGeomUtil.SideAz(x1, y1, x2, y2, x3, y3);
                if (side == PointPosition.Left)
                {
                    uint tmp = v2;
                    v2 = v3;
                    v3 = tmp;
                }

            }
            Triangles.Add(v1);
            Triangles.Add(v2);
            Triangles.Add(v3);
            // Index of the triangle just added: after the fourth triangle, 12 / 3 - 1 = 3.
            int triangle = Triangles.Count / 3 - 1;

            TriangleSides.AddSide(v1, v2, triangle);
            TriangleSides.AddSide(v2, v3, triangle);
            TriangleSides.AddSide(v3, v1, triangle);

            AddNeighbor(v1, v2);
            AddNeighbor(v1, v3);
            AddNeighbor(v2, v3);

        }

        /// <summary>
        /// Returns null when the mesh is empty or the index is not below TriangleCount.
        /// </summary>
        public List<uint> GetTriangleVertices(int triangleIndex)
        {
            List<uint> tri = null;
            int size = TriangleCount;
            if (size > 0)
            {
                if (size > triangleIndex)
                {
                    tri = new List<uint>();
                    int index = triangleIndex * 3;
                    tri.Add(Triangles[index]);
                    tri.Add(Triangles[index + 1]);
                    tri.Add(Triangles[index + 2]);
                }
            }
            return tri;
        }

        public CPTriangle GetTriangle(int triangleIndex)
        {
            GetTriangle(triangleIndex, out uint v1, out uint v2, out uint v3);
            // Out-of-range and removed triangles both come back as zeros, and both give null here.
            if (v1 == 0 && v2 == 0) return null;
            return new CPTriangle(v1, v2, v3);
        }

        public void GetTriangle(int triangleIndex, out uint v1, out uint v2, out uint v3)
        {
            v1 = v2 = v3 = 0;
            if (triangleIndex >= TriangleCount) return;
            v1 = Triangles[3 * triangleIndex];
            v2 = Triangles[3 * triangleIndex + 1];
            v3 = Triangles[3 * triangleIndex + 2];
        }

        public void RemoveTriangle(int triangle)
        {
            uint v0 = Triangles[3 * triangle];
            uint v1 = Triangles[3 * triangle + 1];
            uint v2 = Triangles[3 * triangle + 2];
            Triangles[3 * triangle] = 0;
            Triangles[3 * triangle + 1] = 0;
            Triangles[3 * triangle + 2] = 0;

            // The side table must be updated before the SharesEdge checks below. A neighbor link
            // is dropped only when no remaining triangle still has that edge.
            TriangleSides.Remove(v0, v1, triangle);
            TriangleSides.Remove(v0, v2, triangle);
            TriangleSides.Remove(v1, v2, triangle);

            if (!SharesEdge(v0, v1)) RemoveNeighbors(v0, v1);
            if (!SharesEdge(v0, v2)) RemoveNeighbors(v0, v2);
            if (!SharesEdge(v1, v2)) RemoveNeighbors(v1, v2);
        }

        /// <summary>
        /// Linear search comparing X and Y after CPMath.Fix to 3 decimals, ignoring Z. It returns
        /// the first matching cloud index, or -1.
        /// </summary>
        public int GetVertexIndex(CPPoint3D vertex)
        {
            double x = CPMath.Fix(vertex.X, 3);
            double y = CPMath.Fix(vertex.Y, 3);
            for (int i = 0; i < PointCloud.Count; i++)
            {
                CPPoint3D pt = PointCloud[i];
                if (CPMath.Fix(pt.X, 3) == x && CPMath.Fix(pt.Y, 3) == y) return i;
            }
            return -1;
        }

        /// <summary>
        /// Returns the vertex of the triangle that is neither v1 nor v2, and throws if all three
        /// slots match them.
        /// </summary>
        public uint GetVertex3(int triangle, uint v1, uint v2)
        {
            uint v10 = Triangles[3 * triangle];
            uint v11 = Triangles[3 * triangle + 1];
            uint v12 = Triangles[3 * triangle + 2];

            if (v10 != v1 && v10 != v2) return v10;
            if (v11 != v1 && v11 != v2) return v11;
            if (v12 != v1 && v12 != v2) return v12;

            throw new ArgumentOutOfRangeException(TortaTixStringTable.triangleNotFound);
        }

        /// <summary>
        /// Returns the stored list itself, so changes made by a caller change the mesh's neighbor
        /// map.
        /// </summary>
        public List<uint> GetNeighbors(uint vertex)
        {
            if (!neighbors.ContainsKey(vertex)) return null;
            return neighbors[vertex];
        }

        /// <summary>
        /// Inside this method the int parameter neighbors hides the field of the same name. Clear
        /// runs before the delegated calculation, so old triangles and dependent results are gone
        /// first.
        /// </summary>
        public bool Calculate(CPCGALTriMethod method, double maxSideLength,
                              double alpha, int neighbors,
                              CPTriangularMeshVertexFilter filter)
        {
            MeshType = method;
            this.Clear();
            return CPCalculateTriangularMesh.Calculate(this,
                                                       method,
                                                       maxSideLength,
                                                       alpha,
                                                       neighbors,
                                                       filter);
        }

        public bool Interpolate(CPContourLineCollection contourCollection)
        {
            return CPInterpolateTriangularMesh.Interpolate(this, contourCollection);
        }

        /// <summary>
        /// Triangles and TriangleSides get new instances, so references taken earlier keep the old
        /// data, while neighbors is emptied in place. The rectangular mesh is derived from this
        /// mesh and is cleared too.
        /// </summary>
        public void Clear()
        {
            Triangles = new CPMultiList<uint>();
            TriangleSides = new CPTriangleSideCollection();
            neighbors.Clear();
            if (PointCloud.RectangularMesh.Calculated)
                PointCloud.RectangularMesh.Clear();
            if (PointCloud.ContourLines.Count > 0)
                if (PointCloud.ContourLines.BaseMeshType == ContoursBaseMesh.Triangular)
                    PointCloud.ContourLines.Clear();
        }

        public void Dump(bool vertices, bool triangles, bool edges)
        {
            if (vertices)
            {
                for (int i = 0; i < PointCloud.Count; i++)
                {
                    var pt = PointCloud[i];
                }
            }
            if (triangles)
            {
                for (int i = 0; i < Triangles.Count; i += 3)
                {
                }
            }
            if (edges)
            {
                foreach (DictionaryEntry entry in TriangleSides)
                {
                    var sides = (Dictionary<string, CPTriangleSide>)entry.Value;
                    foreach (var side in sides.Values)
                    {
                    }
                }
            }
        }



        /// <summary>
        /// Twice the signed area of triangle i, j, k. It is positive when k is counterclockwise
        /// from i to j: for i = (0,0), j = (1,0), k = (0,1) it gives 1.
        /// </summary>
        public static double Side(CPPoint3D pVi, CPPoint3D pVj, CPPoint3D pVk)
        {
            return (pVk.Y - pVi.Y) * (pVj.X - pVi.X) - (pVk.X - pVi.X) * (pVj.Y - pVi.Y);
        }

        private void AddNeighbor(uint vertex1, uint vertex2)
        {
            if (!neighbors.ContainsKey(vertex1)) neighbors.Add(vertex1, new List<uint>());
            if (!neighbors[vertex1].Contains(vertex2)) neighbors[vertex1].Add(vertex2);
            if (!neighbors.ContainsKey(vertex2)) neighbors.Add(vertex2, new List<uint>());
            if (!neighbors[vertex2].Contains(vertex1)) neighbors[vertex2].Add(vertex1);
        }

        /// <summary>
        /// Vertex entries are kept even when their lists become empty.
        /// </summary>
        private void RemoveNeighbors(uint vertex1, uint vertex2)
        {
            if (neighbors.ContainsKey(vertex1))
                if (neighbors[vertex1].Contains(vertex2)) neighbors[vertex1].Remove(vertex2);
            if (neighbors.ContainsKey(vertex2))
                if (neighbors[vertex2].Contains(vertex1)) neighbors[vertex2].Remove(vertex1);
        }

        /// <summary>
        /// True while a triangle still has the side a-b, which TriangleSides drops with its last
        /// triangle.
        /// </summary>
        private bool SharesEdge(uint a, uint b)
        {
            return TriangleSides.Find(a, b) != null;
        }

        public double InterpolateZWithDelegate(double x, double y, CPPointsCloud.InterpolateElevationDelegate interpolateDelegate)
        {
            double z = double.PositiveInfinity;
            if (PointCloud.HasDTMReferences)
            {

                // The handler is attached for this call only and removed afterwards.
                PointCloud.InterpolateElevationHandler += interpolateDelegate;
                PointCloud.InterpolateZ(x, y, out z);
                PointCloud.InterpolateElevationHandler -= interpolateDelegate;
                return z;
            }
            return z;
        }

        /// <summary>
        /// Without DTM references, triangles are scanned in order. Ones whose bounding box misses
        /// the point are skipped, and the first triangle that has the point not Left of any of its
        /// directed sides is used. Positive infinity means no triangle contains the point.
        /// </summary>
        public double InterpolateZ(double x, double y)
        {
            if (PointCloud.HasDTMReferences)
            {
                double z = double.PositiveInfinity;
                PointCloud.InterpolateZ(x, y, out z);
                return z;
            }
            for (int i = 0; i < TriangleCount; i++)
            {
                uint v1 = Triangles[3 * i];
                uint v2 = Triangles[3 * i + 1];
                uint v3 = Triangles[3 * i + 2];
                double x1 = PointCloud.GetX((int)v1);
                double y1 = PointCloud.GetY((int)v1);
                double x2 = PointCloud.GetX((int)v2);
                double y2 = PointCloud.GetY((int)v2);
                double x3 = PointCloud.GetX((int)v3);
                double y3 = PointCloud.GetY((int)v3);
                if (x1 < x && x2 < x && x3 < x) continue;
                if (x1 > x && x2 > x && x3 > x) continue;
                if (y1 < y && y2 < y && y3 < y) continue;
                if (y1 > y && y2 > y && y3 > y) continue;
                if (CPGeomUtil.SideAz(x1, y1, x2, y2, x, y) != PointPosition.Left &&
                    CPGeomUtil.SideAz(x2, y2, x3, y3, x, y) != PointPosition.Left &&
                    CPGeomUtil.SideAz(x3, y3, x1, y1, x, y) != PointPosition.Left)
                {
                    return InterpolateZ(x, y,
                                        x1, y1, PointCloud.GetZ((int)v1),
                                        x2, y2, PointCloud.GetZ((int)v2),
                                        x3, y3, PointCloud.GetZ((int)v3));
                }
            }
            return double.PositiveInfinity;
        }

        /// <summary>
        /// Evaluates the plane through the three points. For (0,0,0), (1,0,10) and (0,1,20) at
        /// (0.5, 0.5), a = -5, b = -10 and c = 1, giving 15. A c of 0 means the points are
        /// collinear, and positive infinity is returned.
        /// </summary>
        public static double InterpolateZ(double x, double y,
                                          double x1, double y1, double z1,
                                          double x2, double y2, double z2,
                                          double x3, double y3, double z3)
        {
            double x2D = CPMath.Fix(x, 4);
            double y2D = CPMath.Fix(y, 4);
            double a = (z1 - z2) * ((x1 - x3) * (y2D - y1) - (x2D - x1) * (y1 - y3));
            double b = (z1 - z3) * ((x2D - x1) * (y1 - y2) - (x1 - x2) * (y2D - y1));
            double c = (x1 - x2) * (y1 - y3) - (x1 - x3) * (y1 - y2);
            if (c == 0) return double.PositiveInfinity;
            return z1 - (a + b) / c;
        }


        /// <summary>
        /// Text layout: point count, triangle count, a separator, one tab-separated line per point,
        /// another separator, then the three vertex indices of each triangle slot, including zeroed
        /// ones.
        /// </summary>
        public void Export(string filename)
        {
            StreamWriter stream = new StreamWriter(filename);
            stream.WriteLine(String.Format("{0}", PointCloud.Count));
            stream.WriteLine(String.Format("{0}", TriangleCount));
            stream.WriteLine("----------------------");
            for (int i = 0; i < PointCloud.Count; ++i)
            {
                CPPoint3D p = PointCloud[i];
                stream.WriteLine("{0:F4}\t{1:F4}\t{2:F3}", p.X, p.Y, p.Z);
            }
            stream.WriteLine("----------------------");
            for (int i = 0; i < TriangleCount; ++i)
                stream.WriteLine("{0}\t{1}\t{2}", Triangles[3 * i], Triangles[3 * i + 1], Triangles[3 * i + 2]);
            stream.Flush();
            stream.Close();
        }

        #region serialization

        /// <summary>
        /// Reads in the order SerializeOut writes: mesh type, slot count and slots, the side table,
        /// then the neighbor map.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            MeshType = (CPCGALTriMethod)binStream.ReadInt32();
            int count = binStream.ReadInt32();

            // The neighbor map is cleared before reading, so loading replaces any existing
            // neighbors.
            Triangles.Clear();
            neighbors.Clear();
            for (int i = 0; i < count; i++)
                Triangles.Add(binStream.ReadUInt32());

            TriangleSides.SerializeIn(binStream);

            count=binStream.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                uint vertex = binStream.ReadUInt32();
                List<uint> vertexNeighbors = new List<uint>();
                int neighborCount = binStream.ReadInt32();
                for (int j = 0; j < neighborCount; ++j)
                    vertexNeighbors.Add(binStream.ReadUInt32());
                neighbors.Add(vertex, vertexNeighbors);
            }
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            binStream.Write((int)MeshType);

            // This is the slot count, three per triangle, not TriangleCount.
            binStream.Write(Triangles.Count);
            for (int i = 0; i < Triangles.Count; i++)
                binStream.Write(Triangles[i]);

            TriangleSides.SerializeOut(binStream);

            binStream.Write(neighbors.Count);
            foreach (KeyValuePair<uint, List<uint>> entry in neighbors)
            {
                binStream.Write(entry.Key);
                binStream.Write(entry.Value.Count);
                foreach (var v2 in entry.Value)
                    binStream.Write(v2);
            }
        }
        #endregion serialization
    }
}
