using System;
using System.Collections.Generic;
using System.Linq;
using Bentley.Geometry;
using NetTopologySuite.Geometries;
using NetTopologySuite.Triangulate;

namespace Bentley.DTM
{
    /// <summary>
    /// The terrain engine's model, held in managed memory: random points, features (id, type, user tag, points)
    /// and, once triangulated, the TIN's vertices and triangles. An IBcDTM block holds a GCHandle to one of these.
    /// Feature types are the numbers of Bentley.Civil.DTM.DTMFeatureType.
    /// </summary>
    internal sealed class TinModel
    {
        internal const int StateData = 1;
        internal const int StateTin = 3;

        internal const int Point = 0, PointFeature = 1, Breakline = 10, SoftBreakline = 11, GraphicBreak = 13, Contour = 14,
                           Void = 20, Island = 21, Hole = 22, Hull = 23, DrapeHull = 28, Spot = 2, InsertPoint = 3, RandomSpots = 4, GroupSpots = 5;

        internal sealed class Feature
        {
            public long Id;
            public int Type;
            public long UserTag;
            public DPoint3d[] Points;
            public bool Deleted;
        }

        internal readonly List<DPoint3d> RandomPoints = new List<DPoint3d> ();
        internal readonly List<Feature> Features = new List<Feature> ();
        internal long NextFeatureId = 1;
        internal int State = StateData;
        internal double PointTolerance = 0.0001, LineTolerance = 0.0001, MaxSide;
        internal int EdgeOption = 1;
        internal int InitialPoints = 1000, IncrementPoints = 1000;
        internal string FileName;
        internal Func<IntPtr, int> SaveFunction;

        // The TIN.
        internal List<DPoint3d> Vertices = new List<DPoint3d> ();
        internal List<int[]> Triangles = new List<int[]> ();

        // The engine's last error, as bcdtmUtility_getLastDtmErrorMessage reports it.
        [ThreadStatic] internal static int LastStatus;
        [ThreadStatic] internal static int LastErrorNumber;
        [ThreadStatic] internal static string LastMessage;

        /// <summary>Records an error and returns the failure status (1) the engine's calls return.</summary>
        internal static int Fail (int errorNumber, string message)
        {
            LastStatus = 1;
            LastErrorNumber = errorNumber;
            LastMessage = message;
            return 1;
        }

        internal static int Ok ()
        {
            LastStatus = 0;
            LastErrorNumber = 0;
            LastMessage = null;
            return 0;
        }

        internal static bool IsLinear (int type)
        {
            return type != Point && type != PointFeature && type != Spot && type != InsertPoint && type != RandomSpots && type != GroupSpots;
        }

        internal static bool IsClosedType (int type)
        {
            return type == Void || type == Island || type == Hole || type == Hull || type == DrapeHull;
        }

        internal IEnumerable<Feature> LiveFeatures { get { return Features.Where (f => !f.Deleted); } }

        internal long AddFeature (int type, long userTag, DPoint3d[] points, long id = 0)
        {
            if (id == 0)
                id = NextFeatureId++;
            else
                NextFeatureId = Math.Max (NextFeatureId, id + 1);
            Features.Add (new Feature { Id = id, Type = type, UserTag = userTag, Points = (DPoint3d[])points.Clone () });
            State = StateData;
            return id;
        }

        internal TinModel Clone ()
        {
            TinModel c = new TinModel ();
            c.RandomPoints.AddRange (RandomPoints);
            foreach (Feature f in Features)
                c.Features.Add (new Feature { Id = f.Id, Type = f.Type, UserTag = f.UserTag, Points = (DPoint3d[])f.Points.Clone (), Deleted = f.Deleted });
            c.NextFeatureId = NextFeatureId;
            c.State = State;
            c.PointTolerance = PointTolerance; c.LineTolerance = LineTolerance; c.MaxSide = MaxSide; c.EdgeOption = EdgeOption;
            c.Vertices = new List<DPoint3d> (Vertices);
            c.Triangles = Triangles.Select (t => (int[])t.Clone ()).ToList ();
            return c;
        }

        internal int PointCount
        {
            get { return State == StateTin ? Vertices.Count : RandomPoints.Count + LiveFeatures.Sum (f => f.Points.Length); }
        }

        internal int LineCount
        {
            get
            {
                if (State != StateTin)
                    return 0;
                HashSet<long> edges = new HashSet<long> ();
                foreach (int[] t in Triangles)
                    for (int k = 0; k < 3; k++)
                        edges.Add (EdgeKey (t[k], t[(k + 1) % 3]));
                return edges.Count;
            }
        }

        internal static long EdgeKey (int a, int b)
        {
            return a < b ? ((long)a << 32) | (uint)b : ((long)b << 32) | (uint)a;
        }

        internal void ApplyToAllPoints (Func<DPoint3d, DPoint3d> f)
        {
            for (int i = 0; i < RandomPoints.Count; i++)
                RandomPoints[i] = f (RandomPoints[i]);
            foreach (Feature ft in Features)
                for (int i = 0; i < ft.Points.Length; i++)
                    ft.Points[i] = f (ft.Points[i]);
            for (int i = 0; i < Vertices.Count; i++)
                Vertices[i] = f (Vertices[i]);
        }

        /// <summary>
        /// Conforming Delaunay triangulation of the points and feature vertices, linear features as constraints;
        /// the hull, voids, holes, islands and the maximum side then trim it.
        /// </summary>
        internal int Triangulate ()
        {
            // A drape hull takes its elevations from the surface without it: its vertices and its crossings of the triangles.
            List<Feature> drapeHulls = LiveFeatures.Where (f => f.Type == DrapeHull).ToList ();
            if (drapeHulls.Count > 0)
            {
                TinModel bare = Clone ();
                bare.Features.RemoveAll (f => f.Type == DrapeHull);
                if (bare.Triangulate () == 0)
                    foreach (Feature f in drapeHulls)
                        f.Points = bare.DrapeLine (f.Points.Concat (f.Points[0].DistanceXY (f.Points[f.Points.Length - 1]) == 0 ? new DPoint3d[0] : new[] { f.Points[0] }).ToArray ()).Select (r => r.point).ToArray ();
            }
            GeometryFactory gf = new GeometryFactory ();
            List<Coordinate> sites = new List<Coordinate> ();
            foreach (DPoint3d p in RandomPoints)
                sites.Add (new CoordinateZ (p.x, p.y, p.z));
            List<LineString> constraints = new List<LineString> ();
            foreach (Feature f in LiveFeatures)
            {
                foreach (DPoint3d p in f.Points)
                    sites.Add (new CoordinateZ (p.x, p.y, p.z));
                if (IsLinear (f.Type) && f.Points.Length >= 2)
                {
                    Coordinate[] cs = f.Points.Select (p => (Coordinate)new CoordinateZ (p.x, p.y, p.z)).ToArray ();
                    if (IsClosedType (f.Type) && !cs[0].Equals2D (cs[cs.Length - 1]))
                        cs = cs.Concat (new[] { cs[0].Copy () }).ToArray ();
                    constraints.Add (gf.CreateLineString (cs));
                }
            }
            // Duplicate points within the point tolerance count once.
            Dictionary<(long, long), Coordinate> unique = new Dictionary<(long, long), Coordinate> ();
            double tol = PointTolerance > 0 ? PointTolerance : 1e-9;
            foreach (Coordinate c in sites)
            {
                var key = ((long)Math.Round (c.X / tol), (long)Math.Round (c.Y / tol));
                if (!unique.ContainsKey (key))
                    unique[key] = c;
            }
            if (unique.Count < 3)
                return Fail (1, "Less Than 3 Data Points In DTM");

            ConformingDelaunayTriangulationBuilder builder = new ConformingDelaunayTriangulationBuilder ();
            builder.SetSites (gf.CreateMultiPointFromCoords (unique.Values.ToArray ()));
            if (constraints.Count > 0)
                builder.Constraints = gf.CreateMultiLineString (constraints.ToArray ());
            builder.Tolerance = tol;
            NetTopologySuite.Geometries.Geometry triangles;
            try
            {
                triangles = builder.GetTriangles (gf);
            }
            catch (Exception e)
            {
                return Fail (2, "Triangulation Failed: " + e.Message);
            }

            List<DPoint3d> vertices = new List<DPoint3d> ();
            Dictionary<(long, long), int> index = new Dictionary<(long, long), int> ();
            List<int[]> tris = new List<int[]> ();
            for (int i = 0; i < triangles.NumGeometries; i++)
            {
                Coordinate[] cs = triangles.GetGeometryN (i).Coordinates;
                int[] t = new int[3];
                for (int k = 0; k < 3; k++)
                {
                    Coordinate c = cs[k];
                    var key = ((long)Math.Round (c.X / tol), (long)Math.Round (c.Y / tol));
                    if (!index.TryGetValue (key, out int vi))
                    {
                        vi = vertices.Count;
                        index[key] = vi;
                        double z = double.IsNaN (c.Z) ? InterpolateSplitZ (c.X, c.Y, unique.Values) : c.Z;
                        vertices.Add (new DPoint3d (c.X, c.Y, z));
                    }
                    t[k] = vi;
                }
                if (SignedArea (vertices[t[0]], vertices[t[1]], vertices[t[2]]) < 0)
                {
                    int s = t[1]; t[1] = t[2]; t[2] = s;
                }
                tris.Add (t);
            }

            // Trim by hull, voids, holes and islands: a triangle is kept by where its centroid lies.
            List<DPoint3d[]> hulls = LiveFeatures.Where (f => f.Type == Hull || f.Type == DrapeHull).Select (f => f.Points).ToList ();
            List<DPoint3d[]> voids = LiveFeatures.Where (f => f.Type == Void || f.Type == Hole).Select (f => f.Points).ToList ();
            List<DPoint3d[]> islands = LiveFeatures.Where (f => f.Type == Island).Select (f => f.Points).ToList ();
            tris = tris.Where (t =>
            {
                DPoint3d a = vertices[t[0]], b = vertices[t[1]], c = vertices[t[2]];
                double cx = (a.x + b.x + c.x) / 3, cy = (a.y + b.y + c.y) / 3;
                if (hulls.Count > 0 && !hulls.Any (h => InPolygon (h, cx, cy)))
                    return false;
                if (voids.Any (v => InPolygon (v, cx, cy)) && !islands.Any (i => InPolygon (i, cx, cy)))
                    return false;
                return true;
            }).ToList ();

            // Maximum side: outer triangles with an external edge longer than it are peeled off, over and over.
            if (MaxSide > 0 && hulls.Count == 0 && EdgeOption != 1)
            {
                bool removed = true;
                while (removed)
                {
                    removed = false;
                    Dictionary<long, int> uses = new Dictionary<long, int> ();
                    foreach (int[] t in tris)
                        for (int k = 0; k < 3; k++)
                        {
                            long key = EdgeKey (t[k], t[(k + 1) % 3]);
                            uses[key] = uses.TryGetValue (key, out int n) ? n + 1 : 1;
                        }
                    List<int[]> kept = new List<int[]> ();
                    foreach (int[] t in tris)
                    {
                        bool drop = false;
                        for (int k = 0; k < 3 && !drop; k++)
                            if (uses[EdgeKey (t[k], t[(k + 1) % 3])] == 1 && vertices[t[k]].DistanceXY (vertices[t[(k + 1) % 3]]) > MaxSide)
                                drop = true;
                        if (drop) removed = true; else kept.Add (t);
                    }
                    tris = kept;
                }
            }

            // Vertices used by no triangle are dropped.
            int[] map = Enumerable.Repeat (-1, vertices.Count).ToArray ();
            List<DPoint3d> used = new List<DPoint3d> ();
            foreach (int[] t in tris)
                for (int k = 0; k < 3; k++)
                {
                    if (map[t[k]] < 0) { map[t[k]] = used.Count; used.Add (vertices[t[k]]); }
                    t[k] = map[t[k]];
                }
            if (tris.Count == 0)
                return Fail (3, "No Triangles Created");
            Vertices = used;
            Triangles = tris;
            State = StateTin;
            return Ok ();
        }

        /// <summary>Z of a point the triangulation added on a constraint: from the feature segment it lies on, else the nearest site.</summary>
        double InterpolateSplitZ (double x, double y, IEnumerable<Coordinate> sites)
        {
            foreach (Feature f in LiveFeatures)
                for (int i = 0; i + 1 < f.Points.Length; i++)
                {
                    DPoint3d a = f.Points[i], b = f.Points[i + 1];
                    double len = a.DistanceXY (b);
                    if (len == 0) continue;
                    double t = ((x - a.x) * (b.x - a.x) + (y - a.y) * (b.y - a.y)) / (len * len);
                    double px = a.x + t * (b.x - a.x), py = a.y + t * (b.y - a.y);
                    if (t >= 0 && t <= 1 && Math.Abs (px - x) + Math.Abs (py - y) < 1e-6 * Math.Max (1, len))
                        return a.z + t * (b.z - a.z);
                }
            Coordinate near = sites.OrderBy (c => (c.X - x) * (c.X - x) + (c.Y - y) * (c.Y - y)).First ();
            return near.Z;
        }

        internal static double SignedArea (DPoint3d a, DPoint3d b, DPoint3d c)
        {
            return ((b.x - a.x) * (c.y - a.y) - (c.x - a.x) * (b.y - a.y)) / 2;
        }

        internal static bool InPolygon (DPoint3d[] poly, double x, double y)
        {
            bool inside = false;
            for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
                if ((poly[i].y > y) != (poly[j].y > y) && x < (poly[j].x - poly[i].x) * (y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x)
                    inside = !inside;
            return inside;
        }

        /// <summary>Index of the triangle holding (x, y), or -1; barycentric weights out.</summary>
        internal int FindTriangle (double x, double y, out double w0, out double w1, out double w2)
        {
            w0 = w1 = w2 = 0;
            for (int i = 0; i < Triangles.Count; i++)
            {
                int[] t = Triangles[i];
                DPoint3d a = Vertices[t[0]], b = Vertices[t[1]], c = Vertices[t[2]];
                double area = SignedArea (a, b, c);
                if (area == 0) continue;
                DPoint3d p = new DPoint3d (x, y, 0);
                double u = SignedArea (p, b, c) / area, v = SignedArea (a, p, c) / area, w = SignedArea (a, b, p) / area;
                const double eps = -1e-12;
                if (u >= eps && v >= eps && w >= eps)
                {
                    w0 = u; w1 = v; w2 = w;
                    return i;
                }
            }
            return -1;
        }

        /// <summary>Drapes a point: 0 external, 1 in a triangle (slope as rise over run, aspect in radians of the downhill direction from the x axis).</summary>
        internal int DrapePoint (double x, double y, out double z, out double slope, out double aspect, DPoint3d[] triangle)
        {
            z = slope = aspect = 0;
            int ti = FindTriangle (x, y, out double w0, out double w1, out double w2);
            if (ti < 0)
                return 0;
            int[] t = Triangles[ti];
            DPoint3d a = Vertices[t[0]], b = Vertices[t[1]], c = Vertices[t[2]];
            z = w0 * a.z + w1 * b.z + w2 * c.z;
            // Plane z = p x + q y + r.
            double det = (b.x - a.x) * (c.y - a.y) - (c.x - a.x) * (b.y - a.y);
            double p = ((b.z - a.z) * (c.y - a.y) - (c.z - a.z) * (b.y - a.y)) / det;
            double q = ((b.x - a.x) * (c.z - a.z) - (c.x - a.x) * (b.z - a.z)) / det;
            slope = Math.Sqrt (p * p + q * q);
            aspect = slope == 0 ? 0 : Math.Atan2 (-q, -p);
            if (triangle != null)
            {
                triangle[0] = a; triangle[1] = b; triangle[2] = c; triangle[3] = a;
            }
            return 1;
        }

        /// <summary>A line's draped points: its vertices and its crossings of triangle edges, in order along it.</summary>
        internal List<(DPoint3d point, double distance, int code)> DrapeLine (DPoint3d[] line)
        {
            var result = new List<(DPoint3d, double, int)> ();
            double along = 0;
            for (int i = 0; i < line.Length; i++)
            {
                DPoint3d p = line[i];
                int code = DrapePoint (p.x, p.y, out double z, out _, out _, null) == 1 ? 1 : 0;
                result.Add ((new DPoint3d (p.x, p.y, code == 1 ? z : p.z), along, code));
                if (i + 1 == line.Length)
                    break;
                DPoint3d q = line[i + 1];
                double segLen = p.DistanceXY (q);
                var crossings = new List<(double t, double z)> ();
                HashSet<long> seen = new HashSet<long> ();
                foreach (int[] t in Triangles)
                    for (int k = 0; k < 3; k++)
                    {
                        int ia = t[k], ib = t[(k + 1) % 3];
                        if (!seen.Add (EdgeKey (ia, ib))) continue;
                        DPoint3d a = Vertices[ia], b = Vertices[ib];
                        double d = (q.x - p.x) * (b.y - a.y) - (q.y - p.y) * (b.x - a.x);
                        if (d == 0) continue;
                        double s = ((a.x - p.x) * (b.y - a.y) - (a.y - p.y) * (b.x - a.x)) / d;
                        double u = ((a.x - p.x) * (q.y - p.y) - (a.y - p.y) * (q.x - p.x)) / d;
                        if (s > 1e-12 && s < 1 - 1e-12 && u >= 0 && u <= 1)
                            crossings.Add ((s, a.z + u * (b.z - a.z)));
                    }
                foreach (var cr in crossings.OrderBy (c => c.t))
                    result.Add ((new DPoint3d (p.x + cr.t * (q.x - p.x), p.y + cr.t * (q.y - p.y), cr.z), along + cr.t * segLen, 6));
                along += segLen;
            }
            return result;
        }

        /// <summary>Contour lines at each level from the base elevation by the interval, within [zLow, zHigh] when set.</summary>
        internal List<DPoint3d[]> Contours (double interval, double baseElevation, double zLow, double zHigh)
        {
            List<DPoint3d[]> lines = new List<DPoint3d[]> ();
            if (interval <= 0 || Vertices.Count == 0)
                return lines;
            double min = Vertices.Min (v => v.z), max = Vertices.Max (v => v.z);
            if (zHigh > zLow) { min = Math.Max (min, zLow); max = Math.Min (max, zHigh); }
            double first = baseElevation + Math.Ceiling ((min - baseElevation) / interval) * interval;
            for (double level = first; level <= max + 1e-9; level += interval)
            {
                List<(DPoint3d, DPoint3d)> segs = new List<(DPoint3d, DPoint3d)> ();
                foreach (int[] t in Triangles)
                {
                    List<DPoint3d> cut = new List<DPoint3d> ();
                    for (int k = 0; k < 3; k++)
                    {
                        DPoint3d a = Vertices[t[k]], b = Vertices[t[(k + 1) % 3]];
                        if ((a.z < level && b.z >= level) || (b.z < level && a.z >= level))
                        {
                            double s = (level - a.z) / (b.z - a.z);
                            cut.Add (new DPoint3d (a.x + s * (b.x - a.x), a.y + s * (b.y - a.y), level));
                        }
                    }
                    if (cut.Count == 2)
                        segs.Add ((cut[0], cut[1]));
                }
                lines.AddRange (Chain (segs));
            }
            return lines;
        }

        static IEnumerable<DPoint3d[]> Chain (List<(DPoint3d a, DPoint3d b)> segs)
        {
            Func<DPoint3d, DPoint3d, bool> same = (p, q) => Math.Abs (p.x - q.x) < 1e-9 && Math.Abs (p.y - q.y) < 1e-9;
            while (segs.Count > 0)
            {
                LinkedList<DPoint3d> line = new LinkedList<DPoint3d> (new[] { segs[0].a, segs[0].b });
                segs.RemoveAt (0);
                bool grown = true;
                while (grown)
                {
                    grown = false;
                    for (int i = 0; i < segs.Count; i++)
                    {
                        var s = segs[i];
                        if (same (s.a, line.Last.Value)) line.AddLast (s.b);
                        else if (same (s.b, line.Last.Value)) line.AddLast (s.a);
                        else if (same (s.a, line.First.Value)) line.AddFirst (s.b);
                        else if (same (s.b, line.First.Value)) line.AddFirst (s.a);
                        else continue;
                        segs.RemoveAt (i);
                        grown = true;
                        break;
                    }
                }
                yield return line.ToArray ();
            }
        }

        internal double Area
        {
            get { return Triangles.Sum (t => Math.Abs (SignedArea (Vertices[t[0]], Vertices[t[1]], Vertices[t[2]]))); }
        }

        /// <summary>
        /// Prismoidal volume between this TIN and another over their common area: each pair of overlapping
        /// triangles is clipped to its common polygon, split where the surfaces cross; cut where the other lies
        /// below this one, fill where it lies above. An optional polygon limits the area.
        /// </summary>
        internal void VolumeTo (TinModel other, DPoint3d[] polygon, out double cut, out double fill, out double area)
        {
            cut = fill = area = 0;
            foreach (int[] ta in Triangles)
            {
                DPoint3d[] a = { Vertices[ta[0]], Vertices[ta[1]], Vertices[ta[2]] };
                double aminx = a.Min (p => p.x), amaxx = a.Max (p => p.x), aminy = a.Min (p => p.y), amaxy = a.Max (p => p.y);
                foreach (int[] tb in other.Triangles)
                {
                    DPoint3d[] b = { other.Vertices[tb[0]], other.Vertices[tb[1]], other.Vertices[tb[2]] };
                    if (b.Max (p => p.x) < aminx || b.Min (p => p.x) > amaxx || b.Max (p => p.y) < aminy || b.Min (p => p.y) > amaxy)
                        continue;
                    List<DPoint3d> poly = ClipConvex (a.ToList (), b);
                    if (polygon != null && polygon.Length >= 3 && poly.Count >= 3)
                    {
                        // The limiting polygon is taken as convex when clipping.
                        poly = ClipConvex (poly, polygon.Take (polygon[0].DistanceXY (polygon[polygon.Length - 1]) == 0 ? polygon.Length - 1 : polygon.Length).ToArray ());
                    }
                    if (poly.Count < 3)
                        continue;
                    Func<DPoint3d, double> d = p => PlaneZ (b, p.x, p.y) - PlaneZ (a, p.x, p.y);
                    area += Math.Abs (PolygonArea (poly));
                    fill += Integrate (ClipHalf (poly, d, 1), d);
                    cut -= Integrate (ClipHalf (poly, d, -1), d);
                }
            }
        }

        static double PlaneZ (DPoint3d[] t, double x, double y)
        {
            double area = SignedArea (t[0], t[1], t[2]);
            DPoint3d p = new DPoint3d (x, y, 0);
            return (SignedArea (p, t[1], t[2]) * t[0].z + SignedArea (t[0], p, t[2]) * t[1].z + SignedArea (t[0], t[1], p) * t[2].z) / area;
        }

        static double PolygonArea (List<DPoint3d> poly)
        {
            double s = 0;
            for (int i = 0; i < poly.Count; i++)
            {
                DPoint3d p = poly[i], q = poly[(i + 1) % poly.Count];
                s += p.x * q.y - q.x * p.y;
            }
            return s / 2;
        }

        /// <summary>The integral of a linear function over a polygon: its area times its value at the centroid.</summary>
        static double Integrate (List<DPoint3d> poly, Func<DPoint3d, double> f)
        {
            if (poly.Count < 3) return 0;
            double total = 0;
            for (int i = 1; i + 1 < poly.Count; i++)
            {
                double ar = Math.Abs (SignedArea (poly[0], poly[i], poly[i + 1]));
                DPoint3d c = new DPoint3d ((poly[0].x + poly[i].x + poly[i + 1].x) / 3, (poly[0].y + poly[i].y + poly[i + 1].y) / 3, 0);
                total += ar * f (c);
            }
            return total;
        }

        /// <summary>The part of a polygon where sign * f is not negative.</summary>
        static List<DPoint3d> ClipHalf (List<DPoint3d> poly, Func<DPoint3d, double> f, int sign)
        {
            List<DPoint3d> result = new List<DPoint3d> ();
            for (int i = 0; i < poly.Count; i++)
            {
                DPoint3d p = poly[i], q = poly[(i + 1) % poly.Count];
                double fp = sign * f (p), fq = sign * f (q);
                if (fp >= 0) result.Add (p);
                if ((fp >= 0) != (fq >= 0))
                {
                    double s = fp / (fp - fq);
                    result.Add (new DPoint3d (p.x + s * (q.x - p.x), p.y + s * (q.y - p.y), 0));
                }
            }
            return result;
        }

        /// <summary>Sutherland-Hodgman: the polygon clipped by a convex polygon.</summary>
        static List<DPoint3d> ClipConvex (List<DPoint3d> subject, DPoint3d[] clip)
        {
            double orient = 0;
            for (int i = 0; i < clip.Length; i++)
                orient += clip[i].x * clip[(i + 1) % clip.Length].y - clip[(i + 1) % clip.Length].x * clip[i].y;
            List<DPoint3d> output = subject;
            for (int i = 0; i < clip.Length && output.Count > 0; i++)
            {
                DPoint3d e0 = clip[i], e1 = clip[(i + 1) % clip.Length];
                Func<DPoint3d, double> side = p => Math.Sign (orient) * ((e1.x - e0.x) * (p.y - e0.y) - (e1.y - e0.y) * (p.x - e0.x));
                output = ClipHalf (output, side, 1);
            }
            return output;
        }
    }
}
