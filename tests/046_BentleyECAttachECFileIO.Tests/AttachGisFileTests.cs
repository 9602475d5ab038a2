using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bentley.ECObjects.Instance;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.ManagedDgnFileIO;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace ECAttachECFileIO.Tests
{
    public class AttachGisFileTests : IDisposable
    {
        private class HostFileInfo : IFileInfo
        {
            public string FileName { get; set; }
            public int MajorVersion { get; set; }
            public int MinorVersion { get; set; }
            public byte[] Thumbnail { get; set; }
            public string FileTypeOptionCommand { get; set; }
        }

        private readonly string m_folder = Path.Combine (Path.GetTempPath (), "attach" + Guid.NewGuid ().ToString ("N"));

        public AttachGisFileTests ()
        {
            Directory.CreateDirectory (m_folder);
            // The host loads the add-in; its [InstanceOnLoad] registration reads 044's config.
            HostSession.LoadAddIn (typeof (Bentley.ECAttach.ECFileIO.ECPluginFileIO).Assembly.Location);
        }

        public void Dispose ()
        {
            Directory.Delete (m_folder, true);
        }

        /// <summary>A shapefile "roads" of two records: a three-point and a two-point line, fields NAME and LANES.</summary>
        private string MakeShapefile ()
        {
            string path = Path.Combine (m_folder, "roads.shp");
            GeometryFactory factory = new GeometryFactory ();
            List<IFeature> features = new List<IFeature> ();
            AttributesTable main = new AttributesTable ();
            main.Add ("NAME", "Main");
            main.Add ("LANES", 4);
            features.Add (new Feature (factory.CreateLineString (new[] { new Coordinate (0, 0), new Coordinate (10, 0), new Coordinate (10, 5) }), main));
            AttributesTable stop = new AttributesTable ();
            stop.Add ("NAME", "Stop");
            stop.Add ("LANES", 1);
            features.Add (new Feature (factory.CreateLineString (new[] { new Coordinate (3, 4), new Coordinate (3, 8) }), stop));
            NetTopologySuite.IO.Esri.Shapefile.WriteAllFeatures (features, path);
            return path;
        }

        /// <summary>The host's reference loader: the registered reader validates the file, then fills the model.</summary>
        [Fact]
        public void AttachingAShapefileMakesAnElementPerRecordOnItsClassLevel ()
        {
            IReadOnlyFileIO reader = Bentley.ManagedDgnFileIO.ManagedDgnFileIO.GetFileIO (100);
            Assert.Equal ("*.shp", reader.FileExtension);
            ModelReference model = ModelReference.Active = new ModelReference ("Roads");
            HostFileInfo file = new HostFileInfo { FileName = MakeShapefile () };
            List<double> progress = new List<double> ();

            Assert.True (reader.ValidateFile (file));
            reader.PopulateCache (model.Handle, model.Handle, file, model.Handle, CacheSections.CACHE_SECTION_ALL, progress.Add, null, 0.0);

            Level level = model.FindLevel ("roads");
            Assert.NotNull (level);
            Assert.Equal (2, model.Elements.Count);
            Assert.All (model.Elements, e => Assert.Equal (level.Number, e.LevelID));
            Assert.Equal (Element.ElementType.LINE_STRING, model.Elements[0].Type);
            Assert.Equal (3, model.Elements[0].Points.Count);
            Assert.Equal (Element.ElementType.LINE, model.Elements[1].Type);
            IECInstance stop = Bentley.ECXAttributes.ECXAttributes.ReadInstances (model.Elements[1]).Single ().Key;
            Assert.Equal ("Stop", stop["NAME"].StringValue);
            Assert.Equal (1, stop["LANES"].IntValue);
            Assert.Equal (1.0, progress.Last ());
        }

        /// <summary>A shapefile without its .dbf/.shx companions, or a file of another type, is not taken.</summary>
        [Fact]
        public void ValidationRefusesOtherTypesAndShapefilesWithoutCompanions ()
        {
            IReadOnlyFileIO reader = Bentley.ManagedDgnFileIO.ManagedDgnFileIO.GetFileIO (100);
            string shp = MakeShapefile ();
            Assert.False (reader.ValidateFile (new HostFileInfo { FileName = Path.ChangeExtension (shp, ".dbf") }));
            File.Delete (Path.ChangeExtension (shp, ".shx"));
            Assert.False (reader.ValidateFile (new HostFileInfo { FileName = shp }));
        }
    }
}
