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
            HostSession.ProcessKeyin("rd=" + Path.Combine(s_designDirectory, "plan.dgn"));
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

        // A new definition prints its model's fit range (a 12 x 7 shape) through view 1 on the printer's default form (a
        // PDF printer's first, ANSI A), maximized on the form's printable area at the scale that maps the range onto it.
        [Fact]
        public void CreateInitializedPrintDefinitions_FitsTheModelOnTheDefaultForm()
        {
            Printer printer = new Printer();
            Assert.True(printer.InitializeFromPrncfgType(PrinterDriverConfigurationType.kPrintFile));
            Bentley.Internal.MicroStation.Elements.Element shape = new Bentley.Internal.MicroStation.Elements.Element(ModelReference.Active, Bentley.Internal.MicroStation.Elements.Element.ElementType.SHAPE);
            shape.Points.Add(new Bentley.Geometry.DPoint3d(0, 0, 0));
            shape.Points.Add(new Bentley.Geometry.DPoint3d(12000, 7000, 0));
            CadPrintDefinitionFactory factory = new CadPrintDefinitionFactory();
            try
            {
                CadPrintDefinition definition = (CadPrintDefinition)factory.CreateInitializedPrintDefinitions(factory.CreateUninitializedPrintDefinition(new TestPrintSet { Printer = printer }), new FileSpec("plan.dgn"), null)[0];
                Assert.Equal("ANSI A", definition.PrinterForm.Name);
                Assert.Equal(0, definition.ViewIndex);
                Assert.Equal(new[] { 215.9, 125.941667, 17.991667 }, new[] { definition.SizeX, definition.SizeY, definition.ScalePU / definition.ScaleMU }.Select(v => Math.Round(v, 6)));
            }
            finally
            {
                ModelReference.Active.Elements.Remove(shape);
            }
        }

        // A definition of a design other than the open one fits its own file's model (a 120 x 70 shape), not the open one's.
        [Fact]
        public void CreateInitializedPrintDefinitions_OtherDesignFitsItsOwnModel()
        {
            CadPrintDefinition definition = DefinitionOfShape("detail.dgn", 120, 70);
            Assert.Equal(new[] { 215.9, 125.941667, 1.799167 }, new[] { definition.SizeX, definition.SizeY, definition.ScalePU / definition.ScaleMU }.Select(v => Math.Round(v, 6)));
        }

        // Switched to inches, a definition prints as it did in millimetres: its size and the scale's paper units converted.
        [Fact]
        public void Units_ChangedToInches_PrintKeepsItsSizeAndScale()
        {
            CadPrintDefinition definition = DefinitionOfShape("units.dgn", 12, 7);
            definition.Units = Bentley.Print.Units.Inches;
            Assert.Equal(new[] { 8.5, 4.958333, 0.708333 }, new[] { definition.SizeX, definition.SizeY, definition.ScalePU / definition.ScaleMU }.Select(v => Math.Round(v, 6)));
        }

        // The definition, on a file printer, of a design of that name holding a shape of that width and height, made
        // while plan.dgn is the open design.
        private static CadPrintDefinition DefinitionOfShape(string name, int width, int height)
        {
            string design = Path.Combine(s_designDirectory, name);
            File.WriteAllText(design, string.Empty);
            Printer printer = new Printer();
            Assert.True(printer.InitializeFromPrncfgType(PrinterDriverConfigurationType.kPrintFile));
            foreach (string keyin in new[] { "rd=" + design, "place shape", "xy=0,0", "xy=" + width + ",0", "xy=" + width + "," + height, "reset", "rd=" + Path.Combine(s_designDirectory, "plan.dgn") })
                Assert.True(HostSession.ProcessKeyin(keyin), keyin);
            CadPrintDefinitionFactory factory = new CadPrintDefinitionFactory();
            return (CadPrintDefinition)factory.CreateInitializedPrintDefinitions(factory.CreateUninitializedPrintDefinition(new TestPrintSet { Printer = printer }), new FileSpec(name), null)[0];
        }

        // A print style's fence points, written to its XML and read back, keep their coordinates.
        [Fact]
        public void FencePoints_WrittenToXml_ReadBackUnchanged()
        {
            CadPrintStyleSection section = (CadPrintStyleSection)new TestPrintStyle().AddSection(PrintStyleSectionType.CadPrintSettings);
            section.FencePoints.Add(new PointMuSuPu(new CoordinateMuSuPu(1234.56789, 0, 0), new CoordinateMuSuPu(7654321.5, 0, 0), new CoordinateMuSuPu(0, 0, 0)));
            section.SetFencePointsModified();
            System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
            xml.LoadXml("<PrintStyle/>");
            Assert.True(section.WriteToXmlDocument(xml));

            CadPrintStyleSection read = (CadPrintStyleSection)new TestPrintStyle().AddSection(PrintStyleSectionType.CadPrintSettings);
            read.InitializeFromXmlDocument(xml);
            PointMuSuPu point = Assert.Single(read.FencePoints);
            Assert.Equal(new[] { 1234.56789, 7654321.5 }, new[] { point.X.MU, point.Y.MU });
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
