extern alias civildtm;
using System;
using System.Collections.Generic;
using System.Linq;
using civildtm::Bentley.Civil.DTM;
using Bentley.Geometry;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace Bentley.DTM.Commands.Tests
{
    /// <summary>The steepest paths and catchments the stream trace and watershed commands place.</summary>
    public class DrainageTests
    {
        /// <summary>A grid of points from 0 to 10 (step 0.5) on the surface z(x, y), all scaled.</summary>
        internal static civildtm::Bentley.Civil.DTM.DTM Terrain (Func<double, double, double> z, double scale = 1)
        {
            civildtm::Bentley.Civil.DTM.DTM dtm = new civildtm::Bentley.Civil.DTM.DTM ();
            for (int i = 0; i <= 20; i++)
                for (int j = 0; j <= 20; j++)
                    dtm.AddPoint (new DPoint3d (i / 2.0 * scale, j / 2.0 * scale, z (i / 2.0, j / 2.0) * scale));
            dtm.Triangulate ();
            return dtm;
        }

        private static List<DPoint3d> Trace (Func<double, double, double> z, bool downStream, double x, double y)
        {
            using (civildtm::Bentley.Civil.DTM.DTM dtm = Terrain (z))
                return new Module1.DrainageTin (dtm, downStream).Trace (new DPoint3d (x, y, 0));
        }

        [Fact]
        public void OnAPlaneTheTraceRunsStraightDownTheSlopeToTheHull ()
        {
            List<DPoint3d> path = Trace ((x, y) => x, true, 7.3, 4.6);
            Assert.Equal (7.3, path[0].z, 9);
            Assert.Equal (0, path.Last ().x, 9);
            Assert.All (path, p => Assert.Equal (4.6, p.y, 9));
        }

        [Fact]
        public void AcrossAValleyTheTraceReachesItsFloorAndFollowsItDown ()
        {
            List<DPoint3d> path = Trace ((x, y) => Math.Abs (y - 5) + 0.1 * x, true, 8.2, 7.3);
            Assert.Equal (new DPoint3d (0, 5, 0), path.Last ());
            Assert.Contains (path, p => p.y == 5 && p.x > 0);
            for (int i = 1; i < path.Count; i++)
                Assert.True (path[i].z < path[i - 1].z, "the path only goes down");
        }

        // Down a valley along x = 20 falling to (20, 0): from points on edges too, and its whole terrain drains there.
        [Fact]
        public void FromAPointOnAnEdgeTheTraceRunsDownTheValleyToItsOutlet ()
        {
            using (civildtm::Bentley.Civil.DTM.DTM dtm = new civildtm::Bentley.Civil.DTM.DTM ())
            {
                for (int x = 0; x <= 40; x += 10)
                    for (int y = 0; y <= 40; y += 10)
                        dtm.AddPoint (new DPoint3d (x, y, Math.Abs (x - 20) * 0.1 + 0.05 * y));
                dtm.Triangulate ();
                Module1.DrainageTin tin = new Module1.DrainageTin (dtm, true);
                foreach (DPoint3d start in new[] { new DPoint3d (35, 30, 0), new DPoint3d (25, 30, 0), new DPoint3d (12, 20, 0) })
                {
                    List<DPoint3d> path = tin.Trace (start);
                    Assert.Equal (new DPoint3d (20, 0, 0), path.Last ());
                    for (int i = 1; i < path.Count; i++)
                        Assert.True (path[i].z < path[i - 1].z, "the path only goes down");
                }
                tin.Catchment (new DPoint3d (20, 0, 0), out double area);
                Assert.Equal (1600, area, 6);
            }
        }

        internal static double Bowl (double x, double y)
        {
            return (x - 5) * (x - 5) + (y - 5) * (y - 5);
        }

        internal static double TwoBasins (double x, double y)
        {
            return Math.Min ((x - 2.5) * (x - 2.5), (x - 7.5) * (x - 7.5)) + (y - 5) * (y - 5);
        }

        [Fact]
        public void APondNoDeeperThanThePondDepthFillsAndTheWaterRunsOn ()
        {
            Func<double, double, double> dimple = (x, y) => x == 5 && y == 5 ? 4.2 : x;
            using (civildtm::Bentley.Civil.DTM.DTM dtm = Terrain (dimple))
            {
                Module1.DrainageTin tin = new Module1.DrainageTin (dtm, true);
                Assert.Equal (new DPoint3d (5, 5, 4.2), tin.Trace (new DPoint3d (7.3, 5.1, 0)).Last ());
                tin.PondDepth = 0.2;
                Assert.Equal (new DPoint3d (5, 5, 4.2), tin.Trace (new DPoint3d (7.3, 5.1, 0)).Last ());
                tin.PondDepth = 0.5;
                List<DPoint3d> path = tin.Trace (new DPoint3d (7.3, 5.1, 0));
                Assert.Contains (new DPoint3d (5, 5, 4.2), path);
                Assert.Equal (0, path.Last ().x);
            }
        }
    }
}
