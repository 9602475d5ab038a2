using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bentley.Civil.DTM;
using Bentley.Geometry;
using Xunit;

namespace TerrainModel.Tests
{
    public class DTMTests
    {
        /// <summary>A 10 x 10 square of points on the plane z = x / 10 + 100, with a breakline across it.</summary>
        static DTM Plane (double offset = 0)
        {
            DTM dtm = new DTM ();
            for (int i = 0; i <= 10; i += 5)
                for (int j = 0; j <= 10; j += 5)
                    dtm.AddPoint (new DPoint3d (i, j, i / 10.0 + 100 + offset));
            dtm.AddLinearFeature (new[] { new DPoint3d (0, 2, 100 + offset), new DPoint3d (10, 2, 101 + offset) }, DTMFeatureType.Breakline);
            dtm.SetTriangulationParameters (0.001, 0.001, DTMEdgeOption.RemoveSliver, 0);
            dtm.Triangulate ();
            return dtm;
        }

        [Fact]
        public void BuildTriangulatesPointsAndBreaklines ()
        {
            using (DTM dtm = Plane ())
            {
                Assert.True (dtm.CheckTriangulation ());
                // The breakline is split where it crosses x = 5; the split point takes its Z from the breakline.
                Assert.Equal (12, dtm.VerticesCount);
                Assert.Equal (100.5, dtm.DrapePoint (new DPoint3d (5, 2, 0)).Coordinates.z, 9);
                Assert.True (dtm.TrianglesCount >= 12);
                Assert.Equal (1, dtm.BreakLinesCount);
                // Every edge of the breakline lies along y = 2.
                int onLine = 0;
                dtm.BrowseTriangleEdges (new TriangleEdgesBrowsingCriteria (), (type, pts, arg) => { if (pts[0].y == 2 && pts[1].y == 2) onLine++; return true; }, null);
                Assert.True (onLine >= 2);
            }
        }

        [Fact]
        public void BuildErrorsComeAsDTMException ()
        {
            using (DTM dtm = new DTM ())
            {
                dtm.AddPoint (new DPoint3d (0, 0, 0));
                dtm.AddPoint (new DPoint3d (1, 0, 0));
                DTMException e = Assert.Throws<DTMException> (() => dtm.Triangulate ());
                Assert.Equal (1, e.ErrorStatus);
                Assert.Throws<DTMException> (() => dtm.DrapePoint (new DPoint3d (0, 0, 0)));
                Assert.Throws<DTMException> (() => dtm.AddLinearFeature (new[] { new DPoint3d (0, 0, 0), new DPoint3d (1, 1, 0) }, DTMFeatureType.Void));
                Assert.Throws<DTMException> (() => dtm.SetTriangulationParameters (-1, 0, DTMEdgeOption.NoRemove, 0));
            }
        }

        [Fact]
        public void VoidsAndIslandsTrimTheTin ()
        {
            using (DTM dtm = Plane ())
            {
                double full = dtm.TrianglesCount;
                dtm.AddLinearFeature (new[] { new DPoint3d (4, 4, 100.4), new DPoint3d (8, 4, 100.8), new DPoint3d (8, 8, 100.8), new DPoint3d (4, 8, 100.4) }, DTMFeatureType.Void);
                dtm.Triangulate ();
                Assert.Equal (1, dtm.VoidsCount);
                Assert.Equal (DTMDrapedPointCode.External, dtm.DrapePoint (new DPoint3d (6, 6, 0)).Code);
                dtm.AddLinearFeature (new[] { new DPoint3d (5, 5, 100.5), new DPoint3d (7, 5, 100.7), new DPoint3d (7, 7, 100.7), new DPoint3d (5, 7, 100.5) }, DTMFeatureType.Island);
                dtm.Triangulate ();
                Assert.Equal (DTMDrapedPointCode.Triangle, dtm.DrapePoint (new DPoint3d (6, 6, 0)).Code);
            }
        }

        [Fact]
        public void DrapeGivesElevationSlopeAndCrossings ()
        {
            using (DTM dtm = Plane ())
            {
                DTMDrapedPoint p = dtm.DrapePoint (new DPoint3d (3, 7, 0));
                Assert.Equal (DTMDrapedPointCode.Triangle, p.Code);
                Assert.Equal (100.3, p.Coordinates.z, 9);
                Assert.Equal (0.1, p.Slope, 9);
                Assert.Equal (Math.PI, Math.Abs (p.Aspect), 9);
                Assert.Equal (4, p.Triangle.Length);
                Assert.Equal (DTMDrapedPointCode.External, dtm.DrapePoint (new DPoint3d (20, 20, 0)).Code);

                List<DTMDrapedLinearElementPoint> line = dtm.DrapeLinearPoints (new[] { new DPoint3d (1, 1, 0), new DPoint3d (9, 9, 0) }).ToList ();
                Assert.True (line.Count > 2);
                Assert.Equal (DTMDrapedLinearElementPointCode.Triangle, line[0].Code);
                Assert.All (line.Skip (1).Take (line.Count - 2), x => Assert.Equal (DTMDrapedLinearElementPointCode.TriangleEdge, x.Code));
                Assert.All (line, x => Assert.Equal (x.Coordinates.x / 10 + 100, x.Coordinates.z, 9));
                Assert.Equal (Math.Sqrt (128), line.Last ().DistanceAlong, 9);
            }
        }

        [Fact]
        public void BrowseGivesPointsContoursTrianglesAndFeatures ()
        {
            using (DTM dtm = Plane ())
            {
                int points = 0;
                dtm.BrowsePoints (new PointsBrowsingCriteria { MaxPoints = 4 }, (pts, arg) => { points += pts.Length; return true; }, null);
                Assert.Equal (dtm.VerticesCount, points);

                List<double> levels = new List<double> ();
                dtm.BrowseContours (new ContoursBrowsingCriteria (0.25) { BaseElevation = 0 }, (pts, dir, arg) => { levels.Add (pts[0].z); return true; }, null);
                Assert.Equal (new[] { 100.0, 100.25, 100.5, 100.75, 101.0 }.Where (l => levels.Contains (l)).Count (), levels.Distinct ().Count ());
                Assert.Contains (100.5, levels);

                int triangles = 0;
                dtm.BrowseTriangles (new TrianglesBrowsingCriteria (), (type, pts, arg) => { triangles++; Assert.Equal (pts[0], pts[3]); return true; }, null);
                Assert.Equal (dtm.TrianglesCount, triangles);

                int stopped = 0;
                dtm.BrowseTriangles (new TrianglesBrowsingCriteria (), (type, pts, arg) => { stopped++; return false; }, null);
                Assert.Equal (1, stopped);

                List<DTMDynamicFeatureType> kinds = new List<DTMDynamicFeatureType> ();
                dtm.BrowseDynamicFeatures (new DynamicFeaturesBrowsingCriteria (), DTMDynamicFeatureType.BreakLine | DTMDynamicFeatureType.Island, (type, pts, arg) => { kinds.Add (type); return true; }, null);
                Assert.Equal (new[] { DTMDynamicFeatureType.BreakLine }, kinds.ToArray ());

                // A feature type's flag lies in the masks that name it.
                Assert.True (DTMFeatureTypeFlag.AnyLinear.HasFlag (DTMFeatureTypeFlag.Breakline));
                Assert.True (DTMFeatureTypeFlag.AnyPoints.HasFlag (DTMFeatureTypeFlag.Spot));
            }
        }

        [Fact]
        public unsafe void ADisposedFeatureReleasesItsNativeFeature ()
        {
            // No public call hands out a feature: one is made as the library's internal constructor makes it.
            object native = typeof (DTMFeature).GetMethod ("CreateNative", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke (null, new object[] { new[] { new DPoint3d (1, 2, 3) } });
            DTMFeature spot = (DTMFeature)typeof (DTMSpot).GetConstructors (System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)[0].Invoke (new object[] { (IntPtr)System.Reflection.Pointer.Unbox (native) });
            Assert.Single (spot.GetPoints ());
            spot.Dispose ();
            Assert.Empty (spot.GetPoints ());
        }

        [Fact]
        public void VolumesGiveCutAndFill ()
        {
            using (DTM low = Plane ())
            using (DTM high = Plane (2))
            {
                VolumeResult up = low.CalculatePrismoidalVolumeToSurface (high, null);
                Assert.Equal (200, up.FillVolume, 6);
                Assert.Equal (0, up.CutVolume, 6);
                VolumeResult down = high.CalculatePrismoidalVolumeToSurface (low, null);
                Assert.Equal (200, down.CutVolume, 6);
                Assert.Equal (100, down.AreaVolume, 6);
            }
        }

        [Fact]
        public void EditChangesTheModel ()
        {
            using (DTM dtm = Plane ())
            {
                DTM clone = dtm.Clone ();
                dtm.OffsetDeltaElevation (1);
                Assert.Equal (101.5, dtm.DrapePoint (new DPoint3d (5, 5, 0)).Coordinates.z, 9);
                Assert.Equal (100.5, clone.DrapePoint (new DPoint3d (5, 5, 0)).Coordinates.z, 9);

                dtm.ConvertUnits (2, 10);
                Assert.Equal (1015, dtm.DrapePoint (new DPoint3d (10, 10, 0)).Coordinates.z, 6);
                dtm.Transform (new DTransform3d (0.5));
                Assert.Equal (507.5, dtm.DrapePoint (new DPoint3d (5, 5, 0)).Coordinates.z, 6);

                DTM shared = DTM.FromHandle (clone.ExternalHandle);
                IntPtr saved = IntPtr.Zero;
                unsafe
                {
                    Bentley.DTM.unsafeNative.bcdtmObject_setSaveFunction ((Bentley.DTM.IBcDTM*)clone.ExternalHandle, h => { saved = h; return 0; });
                }
                shared.Commit ();
                Assert.Equal (clone.ExternalHandle, saved);
                shared.DeleteFeaturesByType (DTMFeatureType.Breakline);
                Assert.Equal (0, clone.BreakLinesCount);
                Assert.Throws<DTMException> (() => clone.DeleteFeatureByUserTag (77));
                clone.PurgeDTM (DTMPurgeFlags.RemoveDeletedFeatures);
                Assert.Equal (0, clone.FeaturesCount);
                clone.Dispose ();
            }
        }

        [Fact]
        public void MergeAndAppendJoinSurfaces ()
        {
            using (DTM dtm = Plane ())
            using (DTM patch = new DTM ())
            {
                foreach (var p in new[] { new DPoint3d (2, 2, 50), new DPoint3d (4, 2, 50), new DPoint3d (3, 4, 50) })
                    patch.AddPoint (p);
                patch.Triangulate ();
                dtm.Merge (patch);
                Assert.Equal (50, dtm.DrapePoint (new DPoint3d (3, 2.5, 0)).Coordinates.z, 9);
                Assert.NotEqual (50, dtm.DrapePoint (new DPoint3d (9, 9, 0)).Coordinates.z);

                int before = dtm.TrianglesCount, added;
                using (DTM other = Plane ())
                {
                    added = other.TrianglesCount;
                    dtm.Append (other);
                }
                Assert.Equal (before + added, dtm.TrianglesCount);
            }
        }

        [Fact]
        public void FilesReadBack ()
        {
            string dir = Path.Combine (Path.GetTempPath (), "k15dtm" + Guid.NewGuid ().ToString ("N"));
            Directory.CreateDirectory (dir);
            try
            {
                string xyz = Path.Combine (dir, "points.xyz");
                File.WriteAllLines (xyz, new[] { "0 0 10", "10,0,20", "10 10 30", "", "0\t10\t20" });
                using (DTM dtm = DTM.ImportFromXyzFile (xyz))
                {
                    Assert.Equal (4, dtm.VerticesCount);
                    dtm.Triangulate ();
                    string dtmFile = Path.Combine (dir, "s.dtm");
                    dtm.ExportToDtmFile (dtmFile);
                    using (DTM back = DTM.ImportFromInroadsDtmFile (dtmFile))
                    {
                        Assert.Equal (dtm.TrianglesCount, back.TrianglesCount);
                        Assert.Equal (20, back.DrapePoint (new DPoint3d (5, 5, 0)).Coordinates.z, 9);
                        back.OffsetDeltaElevation (5);
                        back.Commit ();
                    }
                    using (DTM back = DTM.ImportFromInroadsDtmFile (dtmFile))
                        Assert.Equal (25, back.DrapePoint (new DPoint3d (5, 5, 0)).Coordinates.z, 9);
                    string tin = Path.Combine (dir, "s.tin");
                    dtm.ExportToGeopakTinFile (tin);
                    using (DTM back = DTM.ImportFromGeopakTinFile (tin))
                        Assert.Equal (2, back.TrianglesCount);
                    Assert.Throws<DTMException> (() => DTM.ImportFromGeopakDatFile (tin));
                }
                File.WriteAllLines (xyz, new[] { "0 0 x" });
                Assert.Throws<DTMException> (() => DTM.ImportFromXyzFile (xyz));
            }
            finally
            {
                Directory.Delete (dir, true);
            }
        }

        [Fact]
        public void LasFileClassesAndImport ()
        {
            string las = Path.Combine (Path.GetTempPath (), "k15" + Guid.NewGuid ().ToString ("N") + ".las");
            try
            {
                // LAS 1.1 header (227 bytes) and three format-0 records (20 bytes): two ground, one building.
                using (BinaryWriter w = new BinaryWriter (File.Create (las)))
                {
                    byte[] header = new byte[227];
                    System.Text.Encoding.ASCII.GetBytes ("LASF").CopyTo (header, 0);
                    header[24] = 1; header[25] = 1;
                    BitConverter.GetBytes ((ushort)227).CopyTo (header, 94);
                    BitConverter.GetBytes (227u).CopyTo (header, 96);
                    header[104] = 0;
                    BitConverter.GetBytes ((ushort)20).CopyTo (header, 105);
                    BitConverter.GetBytes (3u).CopyTo (header, 107);
                    for (int k = 0; k < 3; k++)
                        BitConverter.GetBytes (0.01).CopyTo (header, 131 + 8 * k);
                    w.Write (header);
                    foreach (var r in new[] { (100, 200, 300, (byte)2), (500, 200, 400, (byte)2), (300, 900, 500, (byte)6) })
                    {
                        w.Write (r.Item1); w.Write (r.Item2); w.Write (r.Item3); w.Write ((ushort)0); w.Write ((byte)0); w.Write (r.Item4);
                        w.Write (new byte[4]);
                    }
                }
                LasFile file = new LasFile (las);
                LasFeature[] features = file.QueryLasFileFeatureTypes ();
                Assert.Equal (new[] { LasFeatureType.Ground, LasFeatureType.Building }, features.Select (f => f.FeatureType).ToArray ());
                Assert.Equal (new[] { 2, 1 }, features.Select (f => f.NumFeaturePts).ToArray ());
                using (DTM dtm = new DTM ())
                {
                    file.ImportLasFeatureToDTM (dtm, new[] { LasFeatureType.Ground });
                    Assert.Equal (2, dtm.VerticesCount);
                }
            }
            finally
            {
                File.Delete (las);
            }
        }
        delegate void FeatureDelegate (long featureId, string featureDefinitionName, string featureName, string description, int featureType, DPoint3d[] points, int numberOfPoints);

        [Fact]
        public void FeatureNamesTravelWithDtmFiles ()
        {
            string file = Path.Combine (Path.GetTempPath (), "k15" + Guid.NewGuid ().ToString ("N") + ".dtm");
            try
            {
                using (DTM dtm = Plane ())
                {
                    long id = 0;
                    dtm.BrowseLinearFeatures (new LinearFeaturesBrowsingCriteria (), DTMFeatureType.Breakline, (info, pts, arg) => { id = long.Parse (info.DtmFeatureId.ToString ()); return true; }, null);
                    Bentley.DTM.FeatureNames.dtmLink_clearFeatureNames ();
                    Bentley.DTM.FeatureNames.dtmLink_addFeature (id, "Edge", "Curb");
                    dtm.ExportToDtmFile (file);
                    Bentley.DTM.FeatureNames.dtmLink_clearFeatureNames ();
                }
                List<string> seen = new List<string> ();
                Bentley.DTM.FeatureNames.bcdtmInRoads_setFeatureCallbackFunction (new FeatureDelegate ((id, def, name, desc, type, pts, n) => seen.Add (def + "/" + name + "/" + type + "/" + n)));
                DTM.ImportFromInroadsDtmFile (file).Dispose ();
                Bentley.DTM.FeatureNames.bcdtmInRoads_releaseFeatureCallbackFunction ();
                DTM.ImportFromInroadsDtmFile (file).Dispose ();
                Assert.Equal (new[] { "Curb/Edge/" + (int)DTMFeatureType.Breakline + "/2" }, seen.ToArray ());
            }
            finally
            {
                File.Delete (file);
            }
        }
    }
}
