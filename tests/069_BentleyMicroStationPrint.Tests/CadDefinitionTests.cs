using System;
using System.IO;
using System.Linq;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.Print;
using Bentley.Print;
using Xunit;

namespace Bentley.MicroStation.Print.Tests
{
    /// <summary>
    /// The print organizer's path for adding a design file: an uninitialized seed from the CAD factory, then the
    /// initialized definitions for the file's models.
    /// </summary>
    public class CadDefinitionTests
    {
        private static readonly string s_designDirectory = Path.Combine(Path.GetTempPath(), "cadprint-" + Guid.NewGuid().ToString("N"));

        static CadDefinitionTests()
        {
            Directory.CreateDirectory(s_designDirectory);
            File.WriteAllText(Path.Combine(s_designDirectory, "plan.dgn"), string.Empty);
            Environment.SetEnvironmentVariable("MS_DEF", s_designDirectory + Path.DirectorySeparatorChar);
            HostSession.DefineConfigurationVariable("MS_DEF", s_designDirectory + Path.DirectorySeparatorChar);
            ModelReference.Active = new ModelReference("Design");
            new ModelReference("Sheet A").ModelType = DgnModelType.Sheet;
            new ModelReference("Sheet B").ModelType = DgnModelType.Sheet;
        }

        [Fact]
        public void CreateInitializedPrintDefinitions_AllSheetModels_OneDefinitionPerSheet()
        {
            TestPrintSet printSet = new TestPrintSet();
            CadPrintDefinitionFactory factory = new CadPrintDefinitionFactory();
            IInternalPrintDefinition seed = factory.CreateUninitializedPrintDefinition(printSet);
            TestPrintStyle style = new TestPrintStyle();
            ((CadPrintStyleSection)style.AddSection(PrintStyleSectionType.CadPrintSettings)).PrintDefsCreationFromModelMode = PrintDefsCreationFromModelMode.AllSheetModels;

            IInternalPrintDefinition[] definitions = factory.CreateInitializedPrintDefinitions(seed, new FileSpec("plan.dgn"), style);

            Assert.Equal(new[] { "Sheet A", "Sheet B" }, definitions.Select(d => ((CadPrintDefinition)d).MasterModelName));
            Assert.All(definitions, d => Assert.EndsWith("plan.dgn", d.SourceFspec.Hfs));
        }

        // A new definition takes the raster settings its print style gives, the printer's otherwise, in the ranges of the
        // organizer's property sheet (quality factor 1 to 100, brightness and contrast 0 to 100); the sheet keeps an edit
        // only when the definition reports it.
        [Fact]
        public void CreateInitializedPrintDefinitions_RasterSettingsInSheetRanges_ChangeReported()
        {
            CadPrintDefinitionFactory factory = new CadPrintDefinitionFactory();
            TestPrintStyle style = new TestPrintStyle();
            ((CadPrintStyleSection)style.AddSection(PrintStyleSectionType.CadPrintSettings)).RasterQuality = 80;
            CadPrintDefinition definition = (CadPrintDefinition)factory.CreateInitializedPrintDefinitions(factory.CreateUninitializedPrintDefinition(new TestPrintSet()), new FileSpec("plan.dgn"), style)[0];
            Assert.Equal(new[] { 80.0, 240.0, 50.0, 50.0 }, new[] { definition.RasterQuality, definition.RasterDPI, definition.RasterBrightness, definition.RasterContrast });

            string changed = null;
            definition.EnablePropertyChangedEvent = true;
            definition.OnPropertyValueChanged += (item, accessString) => changed = accessString;
            definition.RasterQuality = 50;
            Assert.Equal("RasterQuality", changed);
        }

        [Fact]
        public void CreateInitializedPrintDefinitions_SourceNotOnSearchPath_NoneAndMessage()
        {
            TestPrintSet printSet = new TestPrintSet();
            CadPrintDefinitionFactory factory = new CadPrintDefinitionFactory();
            IInternalPrintDefinition seed = factory.CreateUninitializedPrintDefinition(printSet);

            IInternalPrintDefinition[] definitions = factory.CreateInitializedPrintDefinitions(seed, new FileSpec("missing.dgn"), null);

            Assert.Null(definitions);
            Assert.Contains(printSet.Messages, m => "CantFindFileInPath" == m.Key);
        }
    }
}
