using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Bentley.Civil.DTM;
using Bentley.Civil.DTM.ImportExport;
using Bentley.ECObjects.Instance;
using Bentley.Geometry;
using Xunit;

namespace TerrainFiles.Tests
{
    /// <summary>A provider in a DLL beside the library, found by its attribute; it registers itself as plug-ins do.</summary>
    [DTMImportExportProvider (Name = "Sample", CanImport = true, FileFilter = "*.smp")]
    public class SampleProvider : DTMImportExportProvider
    {
        public SampleProvider () : base ("Sample", "Sample points", "*.smp")
        {
            DTMImportExportManager.Instance.RegisterProvider (this);
        }

        public override bool CanImport
        {
            get { return true; }
        }

        public override DTM ImportDTM (DTMImportExportDescription description)
        {
            return DTM.ImportFromXyzFile (description.Filename);
        }

        public override void ExportDTM (DTM exportedDtm, string fileName, string surfaceName, bool isMetric, FileUnits fileUnits)
        {
        }
    }

    /// <summary>A second provider under a built-in's name: the first registered keeps the name.</summary>
    class OtherXyz : SampleProvider
    {
        public OtherXyz () { }
    }

    // The manager is one per process: its tests share it, so they do not run in parallel.
    [CollectionDefinition ("manager", DisableParallelization = true)]
    public class ManagerCollection { }

    [Collection ("manager")]
    public class ImportExportTests : IDisposable
    {
        readonly string m_dir = Path.Combine (Path.GetTempPath (), "k16ie" + Guid.NewGuid ().ToString ("N"));
        static DTMImportExportManager Manager { get { return DTMImportExportManager.Instance; } }

        public ImportExportTests ()
        {
            Directory.CreateDirectory (m_dir);
        }

        public void Dispose ()
        {
            Directory.Delete (m_dir, true);
        }

        string Write (string name, params string[] lines)
        {
            string path = Path.Combine (m_dir, name);
            File.WriteAllLines (path, lines);
            return path;
        }

        static DTM Square ()
        {
            DTM dtm = new DTM ();
            dtm.AddPoints (new[] { new DPoint3d (0, 0, 10), new DPoint3d (10, 0, 11), new DPoint3d (10, 10, 12), new DPoint3d (0, 10, 11) });
            dtm.AddLinearFeature (new[] { new DPoint3d (0, 0, 10), new DPoint3d (10, 10, 12) }, DTMFeatureType.Breakline);
            dtm.Triangulate ();
            return dtm;
        }

        static long BreaklineId (DTM dtm)
        {
            long id = 0;
            dtm.BrowseLinearFeatures (new LinearFeaturesBrowsingCriteria (), DTMFeatureType.Breakline, (info, pts, arg) => { id = long.Parse (info.DtmFeatureId.ToString ()); return true; }, null);
            return id;
        }

        /// <summary>LAS header of the given version and three format-0 records: two ground, one building.</summary>
        string WriteLas (string name, byte minor)
        {
            string las = Path.Combine (m_dir, name);
            using (BinaryWriter w = new BinaryWriter (File.Create (las)))
            {
                byte[] header = new byte[227];
                System.Text.Encoding.ASCII.GetBytes ("LASF").CopyTo (header, 0);
                header[24] = 1; header[25] = minor;
                BitConverter.GetBytes ((ushort)227).CopyTo (header, 94);
                BitConverter.GetBytes (227u).CopyTo (header, 96);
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
            return las;
        }

        [Fact]
        public void ProvidersAreTheBuiltInsAndThePlugInsBesideTheLibrary ()
        {
            Dictionary<string, DTMImportExportProvider> providers = Manager.GetProviders ();
            Assert.Equal (new[] { "GeopakDat", "GeopakTin", "InRoadsDTM", "LandXML", "Lidar11", "Sample", "XYZ" }, providers.Keys.OrderBy (k => k));
            Assert.IsType<SampleProvider> (providers["Sample"]);

            DTMImportExportProvider xyz = providers["XYZ"];
            Manager.RegisterProvider (new OtherXyz ());
            Assert.Same (xyz, providers["XYZ"]);
            Manager.UnRegisterProvider ("Sample");
            Manager.UnRegisterProvider ("NoSuchProvider");
            Assert.False (Manager.ProviderExists ("Sample"));
            Manager.RegisterProvider (new SampleProvider ());
            Assert.True (Manager.ProviderExists ("Sample"));
        }

        [Fact]
        public void EachSurfaceOfAFileImportsAsADtm ()
        {
            string xml = Path.Combine (m_dir, "two.xml");
            Bentley.Civil.LandXml.LandXml landXml = Bentley.Civil.LandXml.LandXml.GetInstance ();
            using (DTM dtm = Square ())
                landXml.ExportDTM (dtm, "Ground", xml, "P", "D", "1.0", true, "meter");
            string text = File.ReadAllText (xml);
            int start = text.IndexOf ("<Surface ");
            int end = text.IndexOf ("</Surface>") + "</Surface>".Length;
            File.WriteAllText (xml, text.Insert (end, text.Substring (start, end - start).Replace ("\"Ground\"", "\"Top\"")));

            List<DTMImportExportDescription> surfaces = Manager.GetSurfaceNames (xml).ToList ();
            Assert.Equal (new[] { "Ground", "Top" }, surfaces.Select (s => s.Name));
            foreach (DTMImportExportDescription desc in surfaces)
                using (DTM dtm = desc.Provider.ImportDTM (desc))
                    Assert.Equal (2, dtm.TrianglesCount);

            Assert.Empty (Manager.GetSurfaceNames (Write ("notes.txt", "x")));
            Assert.Null (Manager.GetSurfaceNames (Path.Combine (m_dir, "missing.xyz")));
        }

        [Fact]
        public void FilterStringAndExportDescriptions ()
        {
            string import = Manager.GetFileDialogFilterString (true, "All");
            string[] parts = import.Split (',');
            Assert.Equal ("All", parts[1]);
            Assert.Equal (new[] { "*.dat", "*.dtm", "*.las", "*.smp", "*.tin", "*.xml", "*.xyz" }, parts[0].Split (';').OrderBy (f => f));
            Assert.Contains ("*.xyz,XYZ (*.xyz)", import);

            string export = Manager.GetFileDialogFilterString (false, null);
            Assert.Equal (new[] { "*.dtm", "*.tin", "*.xml" }, export.Split (',').Where ((p, i) => i % 2 == 0).OrderBy (f => f));

            DTMImportExportDescription tin = Assert.Single (Manager.SetSurfaceNames ("Design", Path.Combine (m_dir, "out.tin")));
            Assert.Equal ("GeopakTin", tin.Provider.Name);
            Assert.Equal ("Design", tin.Name);
            Assert.Null (Manager.SetSurfaceNames ("Design", Path.Combine (m_dir, "out.xyz")));
            Assert.Equal (new[] { "GeopakTin", "InRoadsDTM", "LandXML" }, Manager.SetAllSurfaceNames ("Design", Path.Combine (m_dir, "out.xyz")).Select (d => d.Provider.Name).OrderBy (n => n));
        }

        [Fact]
        public void XyzTinAndDatFilesImport ()
        {
            Dictionary<string, DTMImportExportProvider> providers = Manager.GetProviders ();
            string xyz = Write ("pts.xyz", "0 0 10", "10 0 20", "10 10 30", "0 10 20");
            DTMImportExportDescription desc = Assert.Single (providers["XYZ"].GetDTMNames (xyz));
            Assert.Equal (DTMImportExportDescription.DTMDataState.SourceData, desc.DataState);
            using (DTM dtm = desc.Provider.ImportDTM (desc))
            {
                Assert.Equal (4, dtm.VerticesCount);
                dtm.Triangulate ();
                string tin = Path.Combine (m_dir, "s.tin");
                providers["GeopakTin"].ExportDTM (dtm, tin, "s", true, FileUnits.Meters);
                DTMImportExportDescription tinDesc = Assert.Single (Manager.GetSurfaceNames (tin));
                Assert.Equal (DTMImportExportDescription.DTMDataState.Triangulation, tinDesc.DataState);
                using (DTM back = tinDesc.Provider.ImportDTM (tinDesc))
                    Assert.Equal (2, back.TrianglesCount);
            }
            string dat = Bentley.Civil.LandXml.LandXml.GetInstance ().ExportSurfacesToDat (WriteLandXml ("g.xml"), m_dir)[0];
            DTMImportExportDescription datDesc = Assert.Single (Manager.GetSurfaceNames (dat));
            Assert.Equal (DTMImportExportDescription.DTMDataState.SourceData, datDesc.DataState);
            using (DTM back = datDesc.Provider.ImportDTM (datDesc))
                Assert.Equal (1, back.BreakLinesCount);
            Assert.Throws<Exception> (() => providers["GeopakDat"].ExportDTM (null, dat, "s", true, FileUnits.Meters));
            Assert.Null (providers["XYZ"].GetDTMNames (dat));
        }

        string WriteLandXml (string name)
        {
            string xml = Path.Combine (m_dir, name);
            using (DTM dtm = Square ())
                Bentley.Civil.LandXml.LandXml.GetInstance ().ExportDTM (dtm, "Ground", xml, "P", "D", "1.0", false, "USSurveyFoot");
            return xml;
        }

        [Fact]
        public void LasClassesWithPointsAreListedAndTheChosenImported ()
        {
            DTMImportExportProvider lidar = Manager.GetProviders ()["Lidar11"];
            string las = WriteLas ("cloud.las", 1);
            DTMImportExportDescription desc = Assert.Single (lidar.GetDTMNames (las));
            Assert.Equal (new[] { "Ground", "Building" }, desc.Categories);
            Assert.Same (desc.Categories, desc.UseCategories);

            desc.UseCategories = new List<string> { "Ground" };
            using (DTM dtm = lidar.ImportDTM (desc))
                Assert.Equal (2, dtm.VerticesCount);
            desc.UseCategories = new List<string> ();
            Assert.Null (lidar.ImportDTM (desc));

            Assert.True (lidar.IsFileSupported (WriteLas ("v10.las", 0)));
            Assert.False (lidar.IsFileSupported (WriteLas ("v12.las", 2)));
            Assert.False (lidar.IsFileSupported (Write ("text.las", "LASX and more text than twenty-six characters")));
            Assert.False (lidar.IsFileSupported (Write ("short.las", "LASF")));
        }

        [Fact]
        public void LasHeaderIsCheckedByteForByte ()
        {
            // A project GUID whose bytes read as one multi-byte character must not move the version bytes.
            string las = WriteLas ("guid.las", 1);
            using (FileStream f = File.OpenWrite (las))
            {
                f.Position = 8;
                f.Write (new byte[] { 0xE2, 0x82, 0xAC }, 0, 3);
            }
            Assert.Equal ("Lidar11", Assert.Single (Manager.GetSurfaceNames (las)).Provider.Name);
        }

        [Fact]
        public void DtmFilesCarryFeatureNames ()
        {
            DTMImportExportProvider inRoads = Manager.GetProviders ()["InRoadsDTM"];
            string file = Path.Combine (m_dir, "named.dtm");
            using (DTM dtm = Square ())
            {
                inRoads.SetExportFeatureNames (new[] { new DTMExportFeatureInfo { DTMFeatureID = BreaklineId (dtm), FeatureName = "Edge", FeatureDefinition = "Curb" } });
                inRoads.ExportDTM (dtm, file, "named", true, FileUnits.Meters);
            }
            List<string> seen = new List<string> ();
            inRoads.SetFeatureCallback ((id, def, name, desc, type, pts, n) => seen.Add (def + "/" + name + "/" + n));
            DTMImportExportDescription d = Assert.Single (Manager.GetSurfaceNames (file));
            using (DTM back = d.Provider.ImportDTM (d))
                Assert.Equal (2, back.TrianglesCount);
            Assert.Equal (new[] { "Curb/Edge/2" }, seen);
            Assert.Null (inRoads.FeatureCallback);

            // Names apply to one export: the next file's breakline has none.
            using (DTM dtm = Square ())
                inRoads.ExportDTM (dtm, file, "named", true, FileUnits.Meters);
            seen.Clear ();
            inRoads.SetFeatureCallback ((id, def, name, desc, type, pts, n) => seen.Add (def + "/" + name + "/" + n));
            inRoads.ImportDTM (d).Dispose ();
            Assert.Equal (new[] { "//2" }, seen);
        }

        [Fact]
        public void LandXmlUnitsSurfacesPropertiesAndNames ()
        {
            DTMImportExportProvider landXml = Manager.GetProviders ()["LandXML"];
            string xml = WriteLandXml ("feet.xml");
            Assert.True (landXml.IsFileSupported (xml));
            Assert.Equal (FileUnits.SurveyFeet, landXml.GetFileUnits (xml));
            Assert.Equal (new[] { FileUnits.SurveyFeet }, landXml.GetValidFileUnits (xml).ValidUnits);
            IEnumerable<DTMImportExportDescription> names = landXml.GetDTMNames (xml);
            Assert.Same (names, landXml.GetDTMNames (xml));
            DTMImportExportDescription desc = Assert.Single (names);
            Assert.Equal (DTMImportExportDescription.DTMDataState.SourceData, desc.DataState);
            Assert.False (landXml.IsFileSupported (Write ("empty.xml", "<LandXML><Units><Metric linearUnit=\"meter\"/></Units></LandXML>")));

            IECInstance settings = landXml.GetExportProperties (null);
            settings["PROP_LandXMLExport_ProjectName"].StringValue = "Highway";
            Assert.Equal ("Highway", settings.GetPropertyValue ("PROP_LandXMLExport_ProjectName").StringValue);
            Assert.Equal (new[] { "ProjectName", "ProjectDescription", "Version" }, settings.Select (v => v.Property.DisplayLabel));

            List<string> seen = new List<string> ();
            landXml.SetFeatureCallback ((id, def, name, d, type, pts, n) => seen.Add (name));
            string outFile = Path.Combine (m_dir, "out.xml");
            using (DTM dtm = landXml.ImportDTM (desc))
            {
                landXml.SetExportFeatureNames (new[] { new DTMExportFeatureInfo { DTMFeatureID = BreaklineId (dtm), FeatureName = "Ridge", FeatureDefinition = "Top" } });
                landXml.ExportDTM (dtm, outFile, "Design", true, FileUnits.Kilometers);
            }
            string written = File.ReadAllText (outFile);
            Assert.Contains ("Highway", written);
            Assert.Contains ("Ridge", written);
            Assert.Contains ("kilometer", written);
            Assert.Null (landXml.FeatureCallback);
            Assert.Equal ("Design", Assert.Single (landXml.GetDTMNames (outFile)).Name);
            Assert.Equal (FileUnits.Kilometers, landXml.GetFileUnits (outFile));
        }

        [Fact]
        public void LandXmlUnitsAreThoseOfTheFileReadLast ()
        {
            DTMImportExportProvider landXml = Manager.GetProviders ()["LandXML"];
            string feet = WriteLandXml ("feet2.xml");
            string text = File.ReadAllText (feet);
            string noLinear = Path.Combine (m_dir, "nolinear.xml");
            File.WriteAllText (noLinear, text.Replace ("linearUnit=\"USSurveyFoot\"", ""));
            string noUnits = Path.Combine (m_dir, "nounits.xml");
            File.WriteAllText (noUnits, text.Remove (text.IndexOf ("<Units>"), text.IndexOf ("</Units>") + "</Units>".Length - text.IndexOf ("<Units>")));

            Assert.True (landXml.IsFileSupported (noLinear));
            Assert.Equal (FileUnits.Unknown, landXml.GetFileUnits (noLinear));
            Assert.True (landXml.IsFileSupported (feet));
            Assert.Equal (FileUnits.SurveyFeet, landXml.GetFileUnits (feet));
            Assert.True (landXml.IsFileSupported (noUnits));
            Assert.Equal (FileUnits.Unknown, landXml.GetFileUnits (noUnits));
        }

        [Fact]
        public void SettingsDefaultsAndStringPlaceholders ()
        {
            DTMImportExportTriangulationSettings settings = Manager.GetProviders ()["XYZ"].GetTriangulationSettings ();
            Assert.Equal (0.0001, settings.PointTolerance);
            Assert.Equal (0.0001, settings.LineTolerance);
            Assert.Equal (DTMEdgeOption.UseAt2dProximity, settings.EdgeOption);
            Assert.Equal (100.0, settings.MaxSideLength);

            // The localizer is internal: reached as the providers reach it.
            Type localizer = typeof (DTMImportExportManager).Assembly.GetType ("Bentley.Civil.DTM.ImportExport.StringLocalizer");
            object instance = localizer.GetProperty ("Instance").GetValue (null);
            MethodInfo fill = localizer.GetMethod ("GetLocalizedString", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof (string), typeof (string[]) }, null);
            Assert.Equal ("3 of 5", fill.Invoke (instance, new object[] { "#1 of #2", new[] { "3", "5", "7" } }));
            Assert.Equal ("CreatedFromTerrainModel", fill.Invoke (instance, new object[] { "CreatedFromTerrainModel", new string[0] }));
        }
    }
}
