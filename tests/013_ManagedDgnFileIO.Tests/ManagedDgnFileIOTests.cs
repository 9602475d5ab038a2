using System;
using Bentley.Internal.MicroStation;
using Bentley.ManagedDgnFileIO;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace ManagedDgnFileIO.Tests
{
    public class ManagedDgnFileIOTests
    {
        private class ReaderIO : IReadWriteFileIO
        {
            public ReaderIO (int format, string description) { Format = format; FileDescription = description; }
            public string FileExtension { get { return "*.tst"; } }
            public string FileDescription { get; private set; }
            public int Format { get; private set; }
            public bool ValidateFile (IFileInfo fileInfo) { return true; }
            public void PopulateCache (IntPtr dgnCache, IntPtr modelRef, IFileInfo fileInfo, IntPtr populateCacheContext, CacheSections sections, UpdateLoadProgressDelegate updateDelegate, string symbologyTemplate, double fileTime) { }
        }

        /// <summary>The host's calls: register, look up by format, build the file-type record, read a config value.</summary>
        [Fact]
        public unsafe void HostRegistersLooksUpAndReadsConfig ()
        {
            ReaderIO first = new ReaderIO (9101, "First"), second = new ReaderIO (9101, "Second");
            Bentley.ManagedDgnFileIO.ManagedDgnFileIO.RegisterFileIO (first);
            Assert.Same (first, Bentley.ManagedDgnFileIO.ManagedDgnFileIO.GetFileIO (9101));
            Bentley.ManagedDgnFileIO.ManagedDgnFileIO.RegisterFileIO (second);
            Assert.Same (second, Bentley.ManagedDgnFileIO.ManagedDgnFileIO.GetFileIO (9101));
            Assert.Null (Bentley.ManagedDgnFileIO.ManagedDgnFileIO.GetFileIO (9102));

            Bentley.DgnFileIO.DgnFileType* type = Bentley.ManagedDgnFileIO.ManagedDgnFileIO.GetDgnFileType (second, 0);
            Assert.Equal (9101, type->format);
            Bentley.Ustn.Toolsubs.delete (type);

            HostSession.DefineConfigurationVariable ("FILEIO_TEST_ROOT", "c:/data");
            HostSession.DefineConfigurationVariable ("FILEIO_TEST_VAR", "$(FILEIO_TEST_ROOT)/gis");
            Assert.Equal ("c:/data/gis", Bentley.ManagedDgnFileIO.ManagedDgnFileIO.GetConfigVariableValue ("FILEIO_TEST_VAR", 256));
            Assert.Equal ("c:/d", Bentley.ManagedDgnFileIO.ManagedDgnFileIO.GetConfigVariableValue ("FILEIO_TEST_VAR", 5));
            Assert.Equal ("", Bentley.ManagedDgnFileIO.ManagedDgnFileIO.GetConfigVariableValue ("FILEIO_TEST_UNDEFINED", 256));
        }

        /// <summary>A level per class: created once, numbered after the model's levels, symbology from the template.</summary>
        [Fact]
        public unsafe void CreateLevelMakesOneLevelPerNameFromTemplate ()
        {
            ModelReference model = new ModelReference ("Levels");
            Level template = model.AddLevel ("Template", (LevelID) 7);
            template.ElementWeight = 3;
            uint id = 0, again = 0;
            Assert.True (Bentley.ManagedDgnFileIO.ManagedDgnFileIO.CreateLevel (&id, model.Handle, "Template", "Roads"));
            Assert.Equal (65u, id);   // after the model's Default level, 64
            Assert.Equal (3, model.FindLevel ("Roads").ElementWeight);
            Assert.True (Bentley.ManagedDgnFileIO.ManagedDgnFileIO.CreateLevel (&again, model.Handle, null, "Roads"));
            Assert.Equal (id, again);
            Assert.False (Bentley.ManagedDgnFileIO.ManagedDgnFileIO.CreateLevel (&again, IntPtr.Zero, null, "Rivers"));

            string error = "";
            Assert.False (Bentley.ManagedDgnFileIO.ManagedDgnFileIO.CreateSpatialReference (model.Handle, "", ref error));
            Assert.NotEqual ("", error);
            Assert.True (Bentley.ManagedDgnFileIO.ManagedDgnFileIO.CreateSpatialReference (model.Handle, "GEOGCS[\"WGS 84\"]", ref error));
            Assert.Equal ("GEOGCS[\"WGS 84\"]", model.SpatialReference);
        }
    }
}
