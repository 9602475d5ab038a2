using System;
using System.Collections.Generic;
using Bentley.Civil.DTM;
using Bentley.Geometry;

/// <summary>
/// The drainage analysis the stream trace and watershed commands do on a terrain's triangles (002's BrowseTriangles):
/// the steepest path from a point, and the triangles that drain to the same low point.
/// </summary>
internal partial class Module1
{
    /// <summary>
    /// A terrain's triangles, their vertices shared by position, and the triangles on each side of an edge.
    /// </summary>
    internal sealed class DrainageTin
    {
        internal readonly List<DPoint3d> Vertices = new List<DPoint3d>();
        internal readonly List<int[]> Triangles = new List<int[]>();
        private readonly Dictionary<(double, double), int> m_index = new Dictionary<(double, double), int>();
        private readonly Dictionary<(int, int), List<int>> m_edges = new Dictionary<(int, int), List<int>>();
        private readonly Dictionary<int, List<int>> m_vertexTriangles = new Dictionary<int, List<int>>();
        private const double Tolerance = 1e-9;
        /// <summary>Each vertex's neighbours and the hull's vertices, made at the first pond (traces of a catchment share them).</summary>
        private Dictionary<int, HashSet<int>> m_neighbours;
        private HashSet<int> m_hull;

        /// <summary>
        /// The triangles of the terrain; up stream traces run on it with the elevations negated.
        /// </summary>
        internal DrainageTin(DTM dtm, bool downStream)
        {
            dtm.BrowseTriangles(new TrianglesBrowsingCriteria(), (type, points, arg) =>
            {
                int[] triangle = new int[3];
                for (int k = 0; k < 3; k++)
                    triangle[k] = Vertex(new DPoint3d(points[k].x, points[k].y, downStream ? points[k].z : -points[k].z));
                if (Cross(Vertices[triangle[0]], Vertices[triangle[1]], Vertices[triangle[2]]) < 0)
                {
                    int swap = triangle[1];
                    triangle[1] = triangle[2];
                    triangle[2] = swap;
                }
                for (int k = 0; k < 3; k++)
                {
                    (int, int) key = EdgeKey(triangle[k], triangle[(k + 1) % 3]);
                    if (!m_edges.TryGetValue(key, out List<int> sides))
                        m_edges[key] = sides = new List<int>();
                    sides.Add(Triangles.Count);
                    if (!m_vertexTriangles.TryGetValue(triangle[k], out List<int> around))
                        m_vertexTriangles[triangle[k]] = around = new List<int>();
                    around.Add(Triangles.Count);
                }
                Triangles.Add(triangle);
                return true;
            }, null);
        }

        private int Vertex(DPoint3d point)
        {
            if (!m_index.TryGetValue((point.x, point.y), out int index))
            {
                m_index[(point.x, point.y)] = index = Vertices.Count;
                Vertices.Add(point);
            }
            return index;
        }

        private static (int, int) EdgeKey(int a, int b)
        {
            return a < b ? (a, b) : (b, a);
        }

        private static double Cross(DPoint3d a, DPoint3d b, DPoint3d c)
        {
            return a.CrossProductToPointsXY(ref b, ref c);
        }

        /// <summary>
        /// The triangle across the edge a-b from triangle t; -1 on the terrain's hull.
        /// </summary>
        internal int Neighbour(int t, int a, int b)
        {
            foreach (int other in m_edges[EdgeKey(a, b)])
                if (other != t)
                    return other;
            return -1;
        }

        /// <summary>
        /// The triangle holding the point (on its edges too); -1 when it is off the terrain.
        /// </summary>
        internal int Find(DPoint3d point)
        {
            for (int t = 0; t < Triangles.Count; t++)
            {
                int[] v = Triangles[t];
                double area = Cross(Vertices[v[0]], Vertices[v[1]], Vertices[v[2]]);
                if (area <= 0)
                    continue;
                double eps = -Tolerance * area;
                if (Cross(Vertices[v[0]], Vertices[v[1]], point) >= eps && Cross(Vertices[v[1]], Vertices[v[2]], point) >= eps && Cross(Vertices[v[2]], Vertices[v[0]], point) >= eps)
                    return t;
            }
            return -1;
        }

        /// <summary>
        /// The gradient of triangle t's plane.
        /// </summary>
        private void Gradient(int t, out double gx, out double gy)
        {
            int[] v = Triangles[t];
            DPoint3d a = Vertices[v[0]], b = Vertices[v[1]], c = Vertices[v[2]];
            double det = Cross(a, b, c);
            gx = ((b.z - a.z) * (c.y - a.y) - (c.z - a.z) * (b.y - a.y)) / det;
            gy = ((c.z - a.z) * (b.x - a.x) - (b.z - a.z) * (c.x - a.x)) / det;
        }

        /// <summary>
        /// The direction of steepest descent over triangle t (x, y) and its slope; a flat triangle has slope 0.
        /// </summary>
        internal DPoint3d Descent(int t, out double slope)
        {
            Gradient(t, out double gx, out double gy);
            slope = Math.Sqrt(gx * gx + gy * gy);
            return new DPoint3d(-gx, -gy, 0);
        }

        internal double Elevation(int t, double x, double y)
        {
            Gradient(t, out double gx, out double gy);
            DPoint3d a = Vertices[Triangles[t][0]];
            return a.z + gx * (x - a.x) + gy * (y - a.y);
        }

        /// <summary>
        /// The steepest path down from the point: across triangles, along the valley edges they drain to, and from vertex
        /// to vertex, until a low point (or a flat) or the hull. Empty when the point is off the terrain.
        /// </summary>
        internal List<DPoint3d> Trace(DPoint3d start)
        {
            List<DPoint3d> path = new List<DPoint3d>();
            int t = Find(start);
            if (t < 0)
                return path;
            DPoint3d p = new DPoint3d(start.x, start.y, Elevation(t, start.x, start.y));
            path.Add(p);
            int vertex = -1;
            for (int step = 0; step < 4 * (Triangles.Count + Vertices.Count) + 8; step++)
            {
                if (vertex >= 0)
                {
                    t = LeaveVertex(vertex, out int next);
                    if (next >= 0)
                    {
                        path.Add(Vertices[next]);
                        vertex = next;
                        continue;
                    }
                    if (t < 0)
                    {
                        // A low point: a pond no deeper than the pond depth fills, and the water runs on from
                        // where it spills over.
                        if (!Spill(vertex, out int spill, out int outlet))
                            break;
                        if (spill != vertex)
                            path.Add(Vertices[spill]);
                        if (outlet < 0)
                            break;
                        path.Add(Vertices[outlet]);
                        vertex = outlet;
                        continue;
                    }
                    p = Vertices[vertex];
                }
                DPoint3d d = Descent(t, out double slope);
                if (slope <= Tolerance)
                    break;
                int[] v = Triangles[t];
                // The edge the ray leaves the triangle by: the nearest crossing of the edges it heads out of (0 when the
                // point is on such an edge: the water goes on from there).
                double best = double.MaxValue;
                int edge = -1;
                for (int k = 0; k < 3; k++)
                {
                    DPoint3d a = Vertices[v[k]], b = Vertices[v[(k + 1) % 3]];
                    double denom = d.x * (b.y - a.y) - d.y * (b.x - a.x);
                    if (denom <= Tolerance * slope)
                        continue;
                    double s = Math.Max(0, ((a.x - p.x) * (b.y - a.y) - (a.y - p.y) * (b.x - a.x)) / denom);
                    if (s < best)
                    {
                        best = s;
                        edge = k;
                    }
                }
                if (edge < 0)
                    break;
                int ea = v[edge], eb2 = v[(edge + 1) % 3];
                DPoint3d q = new DPoint3d(p.x + d.x * best, p.y + d.y * best, 0);
                q.z = Elevation(t, q.x, q.y);
                vertex = AtVertex(q, ea, eb2);
                if (vertex >= 0)
                {
                    if (best > 0)
                        path.Add(Vertices[vertex]);
                    continue;
                }
                if (best > 0)
                    path.Add(q);
                int n = Neighbour(t, ea, eb2);
                DPoint3d ra = Vertices[ea], rb = Vertices[eb2];
                // On the hull a level edge ends the path; a sloping one carries the water on, as from a hull vertex.
                if (n < 0 && Math.Abs(ra.z - rb.z) <= Tolerance * ra.DistanceXY(rb))
                    break;
                double slopeN = 0;
                DPoint3d dn = n < 0 ? d : Descent(n, out slopeN);
                // The next triangle drains back to the edge (or there is none): the water runs along it to its lower end.
                if (slopeN <= Tolerance || dn.x * (rb.y - ra.y) - dn.y * (rb.x - ra.x) <= 0)
                {
                    vertex = ra.z <= rb.z ? ea : eb2;
                    path.Add(Vertices[vertex]);
                    continue;
                }
                t = n;
                p = q;
            }
            return path;
        }

        private int AtVertex(DPoint3d q, int a, int b)
        {
            double length = Vertices[a].DistanceXY(Vertices[b]);
            if (q.DistanceXY(Vertices[a]) <= 1e-7 * length)
                return a;
            if (q.DistanceXY(Vertices[b]) <= 1e-7 * length)
                return b;
            return -1;
        }

        /// <summary>
        /// The depth of the ponds the water fills and runs on from (0: it stops in every low point).
        /// </summary>
        internal double PondDepth;

        /// <summary>
        /// Where the pond of a low point spills over, flooded from the low point up: the first vertex reached that has
        /// a lower neighbour outside the pond (the outlet), or that is on the hull (no outlet: the water leaves the
        /// terrain). False when the pond is deeper than the pond depth.
        /// </summary>
        private bool Spill(int low, out int spill, out int outlet)
        {
            spill = outlet = -1;
            if (PondDepth <= 0)
                return false;
            if (null == m_neighbours)
            {
                m_neighbours = new Dictionary<int, HashSet<int>>();
                m_hull = new HashSet<int>();
                foreach (KeyValuePair<(int, int), List<int>> edge in m_edges)
                {
                    foreach ((int a, int b) in new[] { (edge.Key.Item1, edge.Key.Item2), (edge.Key.Item2, edge.Key.Item1) })
                    {
                        if (!m_neighbours.TryGetValue(a, out HashSet<int> set))
                            m_neighbours[a] = set = new HashSet<int>();
                        set.Add(b);
                        if (edge.Value.Count == 1)
                            m_hull.Add(a);
                    }
                }
            }
            Dictionary<int, HashSet<int>> neighbours = m_neighbours;
            HashSet<int> hull = m_hull;
            HashSet<int> pond = new HashSet<int>();
            SortedSet<(double, int)> flood = new SortedSet<(double, int)> { (Vertices[low].z, low) };
            while (flood.Count > 0)
            {
                (double z, int v) = flood.Min;
                flood.Remove(flood.Min);
                if (z - Vertices[low].z > PondDepth)
                    return false;
                if (v != low)
                {
                    foreach (int u in neighbours[v])
                        if (!pond.Contains(u) && Vertices[u].z < z)
                        {
                            spill = v;
                            outlet = u;
                            return true;
                        }
                    if (hull.Contains(v))
                    {
                        spill = v;
                        return true;
                    }
                }
                pond.Add(v);
                foreach (int u in neighbours[v])
                    if (!pond.Contains(u))
                        flood.Add((Vertices[u].z, u));
            }
            return false;
        }

        /// <summary>
        /// The steepest way down from a vertex: a triangle around it whose descent points into it (returned), or a
        /// lower neighbour along an edge (next). Neither: the vertex is a low point (-1, -1).
        /// </summary>
        private int LeaveVertex(int vertex, out int next)
        {
            DPoint3d v0 = Vertices[vertex];
            double steepest = Tolerance;
            int triangle = -1;
            next = -1;
            foreach (int t in m_vertexTriangles[vertex])
            {
                int[] v = Triangles[t];
                int k = Array.IndexOf(v, vertex);
                DPoint3d u = Vertices[v[(k + 1) % 3]], w = Vertices[v[(k + 2) % 3]];
                foreach (int other in new[] { v[(k + 1) % 3], v[(k + 2) % 3] })
                {
                    DPoint3d o = Vertices[other];
                    double drop = (v0.z - o.z) / v0.DistanceXY(o);
                    if (drop > steepest)
                    {
                        steepest = drop;
                        triangle = -1;
                        next = other;
                    }
                }
                DPoint3d d = Descent(t, out double slope);
                bool inside = (u.x - v0.x) * d.y - (u.y - v0.y) * d.x > 0 && d.x * (w.y - v0.y) - d.y * (w.x - v0.x) > 0;
                if (inside && slope > steepest)
                {
                    steepest = slope;
                    triangle = t;
                    next = -1;
                }
            }
            return triangle;
        }

        /// <summary>
        /// The triangles whose water (from their centroid) ends where the trace from the point ends, the boundary of
        /// their union (closed, the longest loop) and its plan area.
        /// </summary>
        internal List<DPoint3d> Catchment(DPoint3d start, out double area)
        {
            area = 0;
            List<DPoint3d> trace = Trace(start);
            if (trace.Count == 0)
                return null;
            DPoint3d low = trace[trace.Count - 1];
            Dictionary<(int, int), int> count = new Dictionary<(int, int), int>();
            Dictionary<int, List<int>> boundaryFrom = new Dictionary<int, List<int>>();
            List<(int, int)> directed = new List<(int, int)>();
            for (int t = 0; t < Triangles.Count; t++)
            {
                int[] v = Triangles[t];
                DPoint3d centroid = new DPoint3d((Vertices[v[0]].x + Vertices[v[1]].x + Vertices[v[2]].x) / 3, (Vertices[v[0]].y + Vertices[v[1]].y + Vertices[v[2]].y) / 3, 0);
                List<DPoint3d> path = Trace(centroid);
                DPoint3d end = path[path.Count - 1];
                if (Math.Abs(end.x - low.x) > 1e-6 || Math.Abs(end.y - low.y) > 1e-6)
                    continue;
                area += Cross(Vertices[v[0]], Vertices[v[1]], Vertices[v[2]]) / 2;
                for (int k = 0; k < 3; k++)
                {
                    (int, int) key = EdgeKey(v[k], v[(k + 1) % 3]);
                    count[key] = count.TryGetValue(key, out int c) ? c + 1 : 1;
                    directed.Add((v[k], v[(k + 1) % 3]));
                }
            }
            foreach ((int a, int b) in directed)
            {
                if (count[EdgeKey(a, b)] != 1)
                    continue;
                if (!boundaryFrom.TryGetValue(a, out List<int> ends))
                    boundaryFrom[a] = ends = new List<int>();
                ends.Add(b);
            }
            List<DPoint3d> longest = null;
            while (boundaryFrom.Count > 0)
            {
                int first = -1;
                foreach (int key in boundaryFrom.Keys)
                {
                    first = key;
                    break;
                }
                List<DPoint3d> loop = new List<DPoint3d>();
                int at = first;
                while (boundaryFrom.TryGetValue(at, out List<int> ends))
                {
                    loop.Add(Vertices[at]);
                    int to = ends[ends.Count - 1];
                    ends.RemoveAt(ends.Count - 1);
                    if (ends.Count == 0)
                        boundaryFrom.Remove(at);
                    at = to;
                    if (at == first)
                        break;
                }
                loop.Add(Vertices[first]);
                if (null == longest || loop.Count > longest.Count)
                    longest = loop;
            }
            return longest;
        }
    }
}
