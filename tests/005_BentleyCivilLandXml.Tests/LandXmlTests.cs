using System;
using System.IO;
using System.Linq;
using Bentley.Civil.DTM;
using Bentley.Civil.LandXml;
using Bentley.Geometry;
using Xunit;

namespace LandXmlExchange.Tests
{
    public class LandXmlTests : IDisposable
    {
        readonly string m_dir = Path.Combine (Path.GetTempPath (), "k15lx" + Guid.NewGuid ().ToString ("N"));

        public LandXmlTests ()
        {
            Directory.CreateDirectory (m_dir);
        }

        public void Dispose ()
        {
            Directory.Delete (m_dir, true);
        }

        static DTM Surface (double z)
        {
            DTM dtm = new DTM ();
            dtm.AddPoints (new[] { new DPoint3d (0, 0, z), new DPoint3d (10, 0, z + 1), new DPoint3d (10, 10, z + 2), new DPoint3d (0, 10, z + 1) });
            dtm.AddLinearFeature (new[] { new DPoint3d (0, 0, z), new DPoint3d (10, 10, z + 2) }, DTMFeatureType.Breakline);
            dtm.Triangulate ();
            return dtm;
        }

        [Fact]
        public void ExportedSurfacesImportListAndSaveBack ()
        {
            LandXml landXml = LandXml.GetInstance ();
            string xml = Path.Combine (m_dir, "ground.xml");
            using (DTM dtm = Surface (100))
                landXml.ExportDTM (dtm, "Ground", xml, "Project", "Test", "1.0", true);
            Assert.Equal (new[] { "Ground" }, landXml.ListSurfaces (xml));

            DTM[] surfaces = landXml.ImportSurfaces (xml);
            Assert.Single (surfaces);
            Assert.Equal (2, surfaces[0].TrianglesCount);
            Assert.Equal (1, surfaces[0].BreakLinesCount);
            Assert.Equal (101, surfaces[0].DrapePoint (new DPoint3d (5, 5, 0)).Coordinates.z, 9);

            bool isMetric;
            string unit;
            Assert.Empty (landXml.ImportNamedSurfaces (xml, new[] { "Other" }, out isMetric, out unit));
            Assert.Single (landXml.ImportNamedSurfaces (xml, new[] { "Ground" }, out isMetric, out unit));
            Assert.True (isMetric);
            Assert.Equal (LandXml.UnitMetricMeter, unit);

            string[] tin = landXml.ExportSurfacesToTin (xml, m_dir);
            Assert.Equal (new[] { Path.Combine (m_dir, "Ground.tin") }, tin);
            using (DTM back = DTM.ImportFromGeopakTinFile (tin[0]))
                Assert.Equal (2, back.TrianglesCount);
            string[] dat = landXml.ExportSurfacesToDat (xml, m_dir);
            using (DTM back = DTM.ImportFromGeopakDatFile (dat[0]))
            {
                Assert.False (back.CheckTriangulation ());
                back.Triangulate ();
                Assert.Equal (1, back.BreakLinesCount);
            }
        }

        [Fact]
        public void ErrorCodesBecomeExceptions ()
        {
            LandXml landXml = LandXml.GetInstance ();
            string missing = Path.Combine (m_dir, "missing.xml");
            InvalidOperationException e = Assert.Throws<InvalidOperationException> (() => landXml.ImportSurfaces (missing));
            Assert.Equal ("Unable to load the file:" + missing, e.Message);

            string bad = Path.Combine (m_dir, "bad.xml");
            File.WriteAllText (bad, "<LandXML><Surfaces><Surface name='S'><Definition><Pnts><P id='1'>0 0 1</P></Pnts></Definition></Surface></Surfaces></LandXML>");
            Assert.Equal ("Add feature failed", Assert.Throws<InvalidOperationException> (() => landXml.ImportSurfaces (bad)).Message);

            string noDir = Path.Combine (m_dir, "no", "such", "out.xml");
            using (DTM dtm = Surface (0))
                Assert.Equal ("Unable to create the file:" + noDir, Assert.Throws<InvalidOperationException> (() => landXml.ExportDTM (dtm, noDir, "P", "D", "1", false)).Message);
        }
        delegate void FeatureDelegate (long featureId, string featureDefinitionName, string featureName, string description, int featureType, DPoint3d[] points, int numberOfPoints);

        [Fact]
        public void FeatureNamesNameExportedBreaklines ()
        {
            string xml = Path.Combine (m_dir, "named.xml");
            using (DTM dtm = Surface (0))
            {
                long id = 0;
                dtm.BrowseLinearFeatures (new LinearFeaturesBrowsingCriteria (), DTMFeatureType.Breakline, (info, pts, arg) => { id = long.Parse (info.DtmFeatureId.ToString ()); return true; }, null);
                Bentley.Civil.LandXml.Unmanaged.FeatureNames.ClearFeatureNames ();
                Bentley.Civil.LandXml.Unmanaged.FeatureNames.AddFeatureName (id, "Ridge", "Crest");
                LandXml.GetInstance ().ExportDTM (dtm, xml, "P", "D", "1", true);
                Bentley.Civil.LandXml.Unmanaged.FeatureNames.ClearFeatureNames ();
            }
            string seen = null;
            Bentley.Civil.LandXml.Unmanaged.FeatureNames.SetFeatureNameCallbackFunction (new FeatureDelegate ((id, def, name, desc, type, pts, n) => seen = def + "/" + name + "/" + n));
            LandXml.GetInstance ().ImportSurfaces (xml);
            Bentley.Civil.LandXml.Unmanaged.FeatureNames.ReleaseFeatureNameCallbackFunction ();
            Assert.Equal ("Crest/Ridge/2", seen);
        }
    }
}
