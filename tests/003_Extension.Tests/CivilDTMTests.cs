using System;
using System.Collections.Generic;
using System.IO;
using Bentley.Civil.DTM;
using Bentley.Civil.DTM.Extension;
using Bentley.Geometry;
using Xunit;

namespace TerrainExtension.Tests
{
    public class CivilDTMTests
    {
        static DPoint3d[] Square (double x0, double y0, double size, double z)
        {
            return new[] { new DPoint3d (x0, y0, z), new DPoint3d (x0 + size, y0, z), new DPoint3d (x0 + size, y0 + size, z), new DPoint3d (x0, y0 + size, z) };
        }

        static DTM Ground ()
        {
            DTM dtm = new DTM ();
            dtm.AddPoints (Square (0, 0, 10, 100));
            dtm.AddPoint (new DPoint3d (5, 5, 100));
            return dtm;
        }

        static List<(DTMFeatureType type, long tag, string id)> Features (DTM dtm)
        {
            var list = new List<(DTMFeatureType, long, string)> ();
            CivilDTM.BrowseAllSourceFeatures (dtm, (info, arg) => { list.Add ((info.DtmFeatureType, info.DtmUserTag, info.DtmFeatureId.ToString ())); return true; }, null);
            return list;
        }

        [Fact]
        public void FeatureUpkeepTagsIdsPointFeaturesDeleteAndJoin ()
        {
            using (DTM dtm = Ground ())
            {
                dtm.AddLinearFeature (new[] { new DPoint3d (1, 1, 100), new DPoint3d (4, 4, 100) }, DTMFeatureType.Breakline, 7);
                dtm.AddLinearFeature (new[] { new DPoint3d (4, 4, 100), new DPoint3d (8, 2, 100) }, DTMFeatureType.Breakline, 8);
                CivilDTM.JoinFeatures (dtm, DTMFeatureType.Breakline, 0.01);
                Assert.Equal (1, dtm.BreakLinesCount);

                CivilDTM.SetUserTagForAllFeatures (dtm, 42);
                CivilDTM.ConvertPointsToPointFeatures (dtm, 9, 2);
                var features = Features (dtm);
                Assert.Equal (new[] { (DTMFeatureType.Breakline, 42L), (DTMFeatureType.PointFeature, 9L), (DTMFeatureType.PointFeature, 9L), (DTMFeatureType.PointFeature, 9L) },
                              features.ConvertAll (f => (f.type, f.tag)).ToArray ());

                CivilDTM.AssignFeatureIdForFeatures (dtm);
                Assert.Equal (new[] { "1", "2", "3", "4" }, Features (dtm).ConvertAll (f => f.id).ToArray ());

                CivilDTM.DeleteFeaturesByUserTag (dtm, 9);
                CivilDTM.DeleteAllDtmFeatureTypeOccurrences (dtm, DTMFeatureType.Breakline);
                Assert.Empty (Features (dtm));

                int stopped = 0;
                dtm.AddPoint (new DPoint3d (5, 5, 100));
                CivilDTM.BrowseAllSourceFeatures (dtm, true, (info, arg) => { stopped++; return false; }, null);
                Assert.Equal (1, stopped);
                Assert.Throws<DTMException> (() => CivilDTM.JoinFeatures (dtm, DTMFeatureType.Breakline, -1));
            }
        }

        [Fact]
        public void VoidsAndIslandsResolveCleanAndClip ()
        {
            using (DTM dtm = Ground ())
            using (DTM bndy = new DTM ())
            {
                bndy.AddLinearFeature (Square (2, 2, 6, 100), DTMFeatureType.Void);
                bndy.AddLinearFeature (Square (4, 4, 2, 100), DTMFeatureType.Island);
                Assert.Throws<DTMException> (() => CivilDTM.VoidIslandClip (dtm, new DTM ()));
                dtm.Triangulate ();
                CivilDTM.VoidIslandClip (dtm, bndy);
                Assert.Equal (DTMDrapedPointCode.External, dtm.DrapePoint (new DPoint3d (3, 3, 0)).Code);
                Assert.Equal (DTMDrapedPointCode.Triangle, dtm.DrapePoint (new DPoint3d (5, 5, 0)).Code);

                // An island in no void and a void inside another void go.
                dtm.AddLinearFeature (Square (0.5, 0.5, 1, 100), DTMFeatureType.Island);
                dtm.AddLinearFeature (Square (2.5, 2.5, 1, 100), DTMFeatureType.Void);
                CivilDTM.ResolveVoidsAndIslands (dtm);
                Assert.Equal (1, dtm.VoidsCount);
                Assert.Equal (1, dtm.IslandsCount);

                dtm.AddPoint (new DPoint3d (1, 9, 100));
                dtm.AddPoint (new DPoint3d (1, 9, 100));
                dtm.ConvertToDataState ();
                int before = dtm.VerticesCount;
                CivilDTM.Clean (dtm);
                Assert.Equal (before - 1, dtm.VerticesCount);
            }
        }

        [Fact]
        public void AppendMergeOffsetAndExport ()
        {
            using (DTM dtm = Ground ())
            using (DTM other = new DTM ())
            {
                dtm.Triangulate ();
                other.AddPoints (Square (10, 0, 10, 110));
                other.Triangulate ();
                CivilDTM.Append (dtm, other);
                Assert.Equal (4 + 2, dtm.TrianglesCount);

                using (DTM patch = new DTM ())
                {
                    patch.AddPoints (new[] { new DPoint3d (1, 1, 50), new DPoint3d (3, 1, 50), new DPoint3d (2, 3, 50) });
                    patch.Triangulate ();
                    CivilDTM.Merge (dtm, patch);
                }
                Assert.Equal (50, dtm.DrapePoint (new DPoint3d (2, 1.5, 0)).Coordinates.z, 9);

                CivilDTM.OffsetDeltaElevation (dtm, -10);
                Assert.Equal (40, dtm.DrapePoint (new DPoint3d (2, 1.5, 0)).Coordinates.z, 9);

                string file = Path.Combine (Path.GetTempPath (), "k15" + Guid.NewGuid ().ToString ("N") + ".dtm");
                try
                {
                    CivilDTM.ExportToInroadsDtmFile (dtm, file, "Ground", "Created from terrain model");
                    using (DTM back = DTM.ImportFromInroadsDtmFile (file))
                    {
                        Assert.Equal (dtm.TrianglesCount, back.TrianglesCount);
                        Assert.Equal (40, back.DrapePoint (new DPoint3d (2, 1.5, 0)).Coordinates.z, 9);
                    }
                }
                finally
                {
                    File.Delete (file);
                }
            }
        }
    }
}
