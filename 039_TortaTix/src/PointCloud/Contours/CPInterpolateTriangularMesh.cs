/*
 * Builds contour lines from a triangulated point cloud by one of two methods, picked by the
 * collection's InterpolationMethod. The normal method gathers, per level, every crossing of that
 * level with a triangle side, each tagged with the two triangles sharing the side. It then chains
 * crossings by hopping from triangle to triangle into open or closed lines. The fast method works
 * one triangle at a time and stores, per triangle, unconnected two-point segments in one line for
 * ordinary levels and one for master levels. Linear, used by both, finds where a level crosses the
 * segment between two vertices.
 */
using System.Collections.Generic;
using TortaTix.Point;
using TortaTix.General;
using SysaNix;

namespace TortaTix.PointCloud.Contours
{
    /// <summary>
    /// Class for contourn-line interpolation in triangular meshes
    /// </summary>
    internal class CPInterpolateTriangularMesh
    {
        private CPTriangularMesh triangularMesh;
        /// <summary>
        /// Supplies the interval and elevation range and receives the finished lines.
        /// </summary>
        private CPContourLineCollection contourCollection;

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="triangularMesh">Triangular mesh</param>
        /// <param name="contourCollection">Contour-lines</param>
        private CPInterpolateTriangularMesh(CPTriangularMesh triangularMesh, CPContourLineCollection contourCollection)
        {
            this.triangularMesh = triangularMesh;
            this.contourCollection = contourCollection;
        }

        /// <summary>
        /// Calculates and generates the contour-lines from a triangular mesh
        /// </summary>
        /// <param name="triangularMesh">Triangular mesh</param>
        /// <param name="contourCollection">Contour-lines</param>
        /// <returns>true if was successful, false if it failed</returns>
        public static bool Interpolate(CPTriangularMesh triangularMesh, CPContourLineCollection contourCollection)
        {
            CPInterpolateTriangularMesh contourInterpolator = new CPInterpolateTriangularMesh(triangularMesh, contourCollection);

            if(contourCollection.InterpolationMethod == ContoursInterpolationMethod.Normal)
                return contourInterpolator.InterpolateNormal();
            
            return contourInterpolator.InterpolateFast();
        }

        #region Levels curves
        private bool InterpolateNormal()
        {
            Dictionary<double, List<CPTriContourPoint>> points = CreateDictionary();
            FillDictionary(points);
            GenerateCurves(points);

            return true;
        }
        private Dictionary<double, List<CPTriContourPoint>> CreateDictionary()
        {
            double dAux = 0;
            // The highest level is the maximum minus its remainder over the interval, to 3
            // decimals; a remainder that comes out equal to the interval counts as 0, so the start
            // level is not pushed a whole interval down.
            dAux = CPMath.Fix(CPMath.Remainder(contourCollection.MaxElevation, contourCollection.Interval), 3);
            if(dAux == contourCollection.Interval)
                dAux = 0;

            double dCotaIni = CPMath.Fix(contourCollection.MaxElevation - dAux, 3);
            Dictionary<double, List<CPTriContourPoint>> points = new Dictionary<double, List<CPTriContourPoint>>();
            // Keys are taken to 3 decimals so that FillDictionary, which treats levels the same
            // way, finds the entry for a level.
            for(double j = dCotaIni; CPMath.Fix(j - contourCollection.MinElevation, 3) >= 0; j -= contourCollection.Interval)
                points.Add(SysaNix.CPMath.Fix(j, 3), new List<CPTriContourPoint>());

            return points;
        }
        private void FillDictionary(Dictionary<double, List<CPTriContourPoint>> points)
        {
            foreach(System.Collections.DictionaryEntry entry in triangularMesh.TriangleSides)
            {
                Dictionary<string, CPTriangleSide> dict = (Dictionary<string, CPTriangleSide>)entry.Value;
                foreach(CPTriangleSide side in dict.Values)
                {
                    CPPoint3D v1 = triangularMesh.PointCloud[(int)side.V1];
                    CPPoint3D v2 = triangularMesh.PointCloud[(int)side.V2];
                    // Orders the ends so v2 is the higher; the loop below walks levels from v2
                    // down to v1.
                    if(v1.Z > v2.Z)
                    {
                        CPPoint3D pAux = v1;
                        v1 = v2;
                        v2 = pAux;
                    }

                    double dElev = CPMath.Fix(v2.Z, 3); // Elevation of the highest vertex
                    // Highest level at or below the upper end, with the same full-interval guard
                    // as CreateDictionary.
                    double dAux = CPMath.Fix(CPMath.Remainder(dElev, contourCollection.Interval), 3);
                    if(dAux == contourCollection.Interval)
                        dAux = 0;

                    double dCota = dElev - dAux; // Contour-line to use
                    while(dCota >= v1.Z)
                    {
                        CPPoint3D cont = Linear(dCota, v2, v1);
                        if(cont != null)
                        {
                            // Each crossing keeps both triangles sharing its side; GenerateCurves
                            // links crossings through these numbers and treats -1 as no triangle.
                            CPTriContourPoint triContourPoint = new CPTriContourPoint(cont.X, cont.Y, side.T1, side.T2);
                            points[CPMath.Fix(dCota, 3)].Add(triContourPoint);
                        }
                        dCota -= contourCollection.Interval;
                    }
                }
            }
        }
        /// <summary>
        /// Returns the point at elevation z between min and max, or null if z lies outside them,
        /// the ends have equal elevation, or they are under 0.001 apart horizontally.
        /// </summary>
        private CPPoint3D Linear(double z, CPPoint3D max, CPPoint3D min)
        {
            double zMax = max.Z;
            double zMin = min.Z;

            // A level equal to an end elevation moves that end by 0.00001 in local copies only:
            // down when the next lower level would fall below the cloud's minimum Z, otherwise up.
            // Lowering the upper end or raising the lower one puts z outside and returns null; the
            // other way keeps a crossing right next to that end.
            if(z == zMax)
            {
                if(z - contourCollection.Interval < triangularMesh.PointCloud.PtMin.Z)
                    zMax -= 0.00001;
                else
                    zMax += 0.00001;
            }
            if(z == zMin)
            {
                if(z - contourCollection.Interval < triangularMesh.PointCloud.PtMin.Z)
                    zMin -= 0.00001;
                else
                    zMin += 0.00001;
            }

            if(((zMax < z) || (zMin > z)))
                return null;

            if(zMax != zMin)
            {
                double dDeltaX = max.X - min.X;
                double dDeltaY = max.Y - min.Y;
                double dSeno = System.Math.Sqrt(dDeltaX * dDeltaX + dDeltaY * dDeltaY);
                if(dSeno >= 1.0E-3)
                {
                    // Fraction of the way from min to max: min (0,0,100), max (10,0,110) and z 104
                    // give 0.4 and the point (4,0,104).
                    double dhmean = (z - zMin) / (zMax - zMin);

                    return new CPPoint3D
                    {
                        X = min.X + (dhmean * dDeltaX),
                        Y = min.Y + (dhmean * dDeltaY),
                        Z = z
                    };
                }
            }

            return null;
        }

        private void GenerateCurves(Dictionary<double, List<CPTriContourPoint>> allPoints)
        {
            foreach(var pair in allPoints)
            {
                double z = pair.Key;
                List<CPTriContourPoint> points = pair.Value;
                bool masterContour = CPContourLineCollection.IsMasterContour(z, contourCollection.Interval);
                
                // Each pass starts a line from the first remaining crossing and removes crossings
                // as they are used; one or two leftover crossings are never traced.
                while(points.Count > 2)
                {
                    CPContourLine line = new CPContourLine(z, masterContour, ContoursInterpolationMethod.Normal);

                    CPTriContourPoint tcp = points[0];
                    points.RemoveAt(0);
                    CPPoint3D p3d = new CPPoint3D(tcp.X, tcp.Y, z);
                    line.Points.Add(p3d);

                    // The walk goes through tEnd first; if it does not close back on tStart, the
                    // line is then extended backward through tStart from its first point.
                    int tStart = tcp.T1;
                    int tEnd = tcp.T2;

                    int triangle = tEnd;
                    if(triangle != -1)
                    {
                        while(SearchForPoint(ref triangle, points, ref p3d, z))
                        {
                            line.Points.Add(p3d);
                            if(triangle == -1)
                                break;

                            // Back at the starting triangle, so the ring is closed by repeating
                            // the first point.
                            if(triangle == tStart)
                            {
                                p3d = new CPPoint3D(line.Points[0]);
                                line.Points.Add(p3d);
                                break;
                            }
                        }
                    }
                    // Also reached when tEnd is -1 (a border crossing), so the backward walk still
                    // runs.
                    if((triangle != tStart) && (tStart != -1))
                    {
                        triangle = tStart;
                        p3d = line.Points[0];
                        while(SearchForPoint(ref triangle, points, ref p3d, z))
                        {
                            line.Points.Insert(0, p3d);
                            if(triangle == -1)
                                break;
                        }
                    }

                    if(line.Points.Count > 2)
                        contourCollection.Contours.AddGeomObject(line);
                }
            }
        }
        /// <summary>
        /// Finds a remaining crossing in triangle, removes it, moves pPt3D to it and triangle to
        /// the other triangle of its side, and returns true. The first crossing at exactly pPt3D's
        /// coordinates duplicates the current point and is only set aside.
        /// </summary>
        bool SearchForPoint(ref int triangle, List<CPTriContourPoint> points, ref CPPoint3D pPt3D, double z)
        {
            do
            {
                int idx = -1;
                for(int i = 0; i < points.Count; i++)
                {
                    CPTriContourPoint tcp = points[i];
                    if(tcp.T1 == triangle || tcp.T2 == triangle)
                    {
                        double dX = pPt3D.X - tcp.X;
                        double dY = pPt3D.Y - tcp.Y;
                        if((dX == 0) && (dY == 0) && (idx == -1))
                        {
                            idx = i;
                        }
                        else
                        {
                            if(tcp.T1 != triangle)
                                triangle = tcp.T1;
                            else
                                triangle = tcp.T2;

                            pPt3D = new CPPoint3D(tcp.X, tcp.Y, z);
                            points.RemoveAt(i);
                            return true;
                        }
                    }
                }
                // If only the duplicate touched the triangle, it is removed and the walk steps
                // across its side and searches again, giving up at -1 or when nothing touches the
                // triangle.
                if(idx == -1)
                    return false;

                CPTriContourPoint tcpAux = points[idx];
                points.RemoveAt(idx);
                if(tcpAux.T1 != triangle)
                    triangle = tcpAux.T1;
                else
                    triangle = tcpAux.T2;

            } while(triangle != -1);

            return false;
        }
        #endregion
        #region Levels curves (Fast)
        /// <summary>
        /// Triangles is read as a flat list of vertex indices, three per triangle.
        /// </summary>
        private bool InterpolateFast()
        {
            for(int i = 0; i < triangularMesh.TriangleCount; i++)
            {
                uint v1 = ((List<uint>)triangularMesh.Triangles)[3 * i];
                uint v2 = ((List<uint>)triangularMesh.Triangles)[3 * i + 1];
                uint v3 = ((List<uint>)triangularMesh.Triangles)[3 * i + 2];
                InterpolateTriangle(v1, v2, v3);
            }

            return true;
        }
        private void InterpolateTriangle(uint v1, uint v2, uint v3)
        {
            CPPoint3D p1 = triangularMesh.PointCloud[(int)v1];
            CPPoint3D p2 = triangularMesh.PointCloud[(int)v2];
            CPPoint3D p3 = triangularMesh.PointCloud[(int)v3];

            CPPoint3D pMax;
            CPPoint3D pMid0;
            CPPoint3D pMin;

            // Sorts the three vertices by Z into pMax, pMid0 and pMin.
            if(p1.Z > p2.Z)
            {
                if(p1.Z > p3.Z)
                {
                    pMax = p1;
                    if(p2.Z > p3.Z)
                    {
                        pMid0 = p2;
                        pMin = p3;
                    }
                    else
                    {
                        pMid0 = p3;
                        pMin = p2;
                    }
                }
                else
                {
                    pMax = p3;
                    if(p1.Z > p2.Z)
                    {
                        pMid0 = p1;
                        pMin = p2;
                    }
                    else
                    {
                        pMid0 = p2;
                        pMin = p1;
                    }
                }
            }
            else
            {
                if(p2.Z > p3.Z)
                {
                    pMax = p2;
                    if(p1.Z > p3.Z)
                    {
                        pMid0 = p1;
                        pMin = p3;
                    }
                    else
                    {
                        pMid0 = p3;
                        pMin = p1;
                    }
                }
                else
                {
                    pMax = p3;
                    if(p1.Z > p2.Z)
                    {
                        pMid0 = p1;
                        pMin = p2;
                    }
                    else
                    {
                        pMid0 = p2;
                        pMin = p1;
                    }
                }
            }

            double zMax = pMax.Z;
            double zMin = pMin.Z;

            // The remainder is taken on values scaled by 1000 and scaled back, then taken to 3
            // decimals; 0 means pMax lies on a level.
            double dAux = (CPMath.Remainder(1000 * pMax.Z, 1000 * contourCollection.Interval));
            double dAux2 = dAux / 1000;
            dAux = CPMath.Fix(dAux2, 3);
            bool changed = false;
            // For a flat top edge lying on a level in a non-flat triangle, both top vertices are
            // raised by 0.00001 so that level gives a segment just inside the triangle near that
            // edge; they are lowered again after the loop.
            if(zMax == pMid0.Z && zMin != zMax && dAux == 0)
            {
                pMax.Z += 0.00001;
                pMid0.Z += 0.00001;
                zMax = pMax.Z;
                changed = true;
            }

            // Each triangle gets its own pair of lines; their points come in consecutive pairs,
            // one pair per separate segment, and the 0 elevation leaves Z to the points.
            CPContourLine line = new CPContourLine(0, false, ContoursInterpolationMethod.Fast);
            CPContourLine lineMaster = new CPContourLine(0, false, ContoursInterpolationMethod.Fast);
            // Walks from the highest level at or below zMax down to zMin; each level gives p1 on
            // the long edge pMax–pMin and p2 on the edge above or below pMid0, whichever spans
            // that level.
            for(double zi = zMax - CPMath.Remainder(zMax, contourCollection.Interval); zi >= zMin; zi -= contourCollection.Interval)
            {
                zi = CPMath.Fix(zi, 3);
                p1 = Linear(zi, pMax, pMin);
                p2 = null;
                if(zi > pMid0.Z)
                    p2 = Linear(zi, pMax, pMid0);
                else
                    p2 = Linear(zi, pMid0, pMin);

                if(p1 != null && p2 != null)
                {
                    if(CPContourLineCollection.IsMasterContour(zi, contourCollection.Interval))
                    {
                        lineMaster.Points.Add(p1);
                        lineMaster.Points.Add(p2);
                    }
                    else
                    {
                        line.Points.Add(p1);
                        line.Points.Add(p2);
                    }
                }
            }
            if(changed)
            {
                pMax.Z -= 0.00001;
                pMid0.Z -= 0.00001;
            }

            if(line.Points.Count >= 2)
                contourCollection.Contours.Add(line);

            if(lineMaster.Points.Count >= 2)
            {
                lineMaster.IsMainLine = true;
                contourCollection.Contours.Add(lineMaster);
            }
        }
        #endregion
    }
}
