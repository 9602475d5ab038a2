using System;
using System.IO;
using Bentley.topoGRAPH.Tg98Converter;
using CPGraphic.Document;
using SysaNix;
using Xunit;

namespace Bentley.topoGRAPH.Tg98Converter.Tests
{
    /// <summary>
    /// The converters as the legacy-import dialogs call them. The legacy engine here reads no legacy
    /// format, so a file of each kind is tried and none converts.
    /// </summary>
    public class ConverterTests : IDisposable
    {
        private readonly string folder;

        public ConverterTests()
        {
            folder = Path.Combine(Path.GetTempPath(), "tg98conv-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private void Touch(params string[] names)
        {
            foreach (string name in names)
                File.WriteAllText(Path.Combine(folder, name), "legacy");
        }

        [Fact]
        public void FolderMissingOrEmptyGivesNull()
        {
            string missing = Path.Combine(folder, "none");
            Assert.Null(new ConvertRoad().ConvertFolder(missing));
            Assert.Null(new ConvertFieldBook().ConvertFolder(missing));
            Assert.Null(new ConvertEarthwork().ConvertFolder(missing));
            Assert.Null(new ConvertRoad().ConvertFolder(folder));
            Assert.Null(new ConvertFieldBook().ConvertFolder(folder));
            Assert.Null(new ConvertEarthwork().ConvertFolder(folder));
        }

        [Fact]
        public void FieldBookFolderTriesEachFieldBookAndLinksNothing()
        {
            Touch("north.geo", "north.pnt", "north.grd", "notes.txt");
            var results = new ConvertFieldBook().ConvertFolder(folder);
            Assert.Single(results);
            Assert.False(results[0].Succeed);
            Assert.Equal(Common.ConvertionType.FieldBook, results[0].Type);
            Assert.IsType<CPGraphDocSurveyFieldBook>(results[0].GraphDoc);
            Assert.Empty(results[0].AditionalInfo.Traverses);
            Assert.Empty(results[0].AditionalInfo.RadialShots);
        }

        [Fact]
        public void FieldBookFolderWithOnlyTraversesGivesEmptyList()
        {
            Touch("t1.pnt", "r1.grd");
            var results = new ConvertFieldBook().ConvertFolder(folder);
            Assert.NotNull(results);
            Assert.Empty(results);
        }

        [Fact]
        public void RoadFolderTriesEachHorizontalAlignment()
        {
            Touch("road1.pol", "road2.POL", "road1.stq", "road1.sec");
            var results = new ConvertRoad().ConvertFolder(folder);
            Assert.Equal(2, results.Count);
            Assert.All(results, r => Assert.False(r.Succeed));
            // Each result still holds its road document (empty, named after the file), as the
            // import dialog lists them all.
            Assert.All(results, r => Assert.IsType<CPGraphDocRoad>(r.GraphDoc));
            Assert.Contains(results, r => r.GraphDoc.Name == "road1");
        }

        [Fact]
        public void EarthworkFolderKeepsOnlyConvertedOnes()
        {
            Touch("cut.pol", "cut.sec");
            var results = new ConvertEarthwork().ConvertFolder(folder);
            Assert.NotNull(results);
            Assert.Empty(results);
        }

        [Fact]
        public void SingleFilesAreNotConverted()
        {
            Touch("points.pnt", "plan.dso");
            var coordinates = new ConvertCoordinates().ConvertFile(folder, Path.Combine(folder, "points.pnt"), Common.ConvertionType.Coordinates);
            Assert.False(coordinates.Succeed);
            Assert.Null(coordinates.GraphDoc);
            // As the import dialog calls it: the folder, the name without extension and the kind.
            Assert.False(new ConvertCoordinates().ConvertFile(folder, "points", Common.ConvertionType.Coordinates).Succeed);
            var drawing = new ConvertDrawings().ConvertFile(folder, "plan");
            Assert.False(drawing.Succeed);
            Assert.Equal(1000, drawing.AditionalInfo.drawingScale);
            var missing = new ConvertDrawings().ConvertFile(folder, "absent");
            Assert.False(missing.Succeed);
        }

        [Fact]
        public void LegacyValuesAndNames()
        {
            Assert.Equal(CPConstants.GetFARValue(), Common.GetValue(double.NaN));
            Assert.Equal(CPConstants.GetFARValue(), Common.GetValue(9.0E10));
            Assert.Equal(89999999999.9, Common.GetValue(89999999999.9));
            Assert.Null(Common.GetValueNullable(double.PositiveInfinity));
            Assert.Null(Common.GetValueNullable(89999999999.99996));
            Assert.Equal(12.5, Common.GetValueNullable(12.5));
            Assert.Equal("a.b", Common.RemoveExtension("a.b.pnt"));
            Assert.Equal(".pnt", Common.GetExtension("survey.pnt"));
            Assert.Equal(string.Empty, Common.GetExtension("survey"));
            Assert.Equal(".geo", Common.GetExtension(Common.ConvertionType.FieldBook));
            Assert.Equal(".dso", Common.GetExtension(Common.ConvertionType.Earthworks));
            Assert.Null(Common.CreateGrafDocInstance("x", "", "", Common.ConvertionType.Sections));
            Assert.IsType<CPGraphDocRoad>(Common.CreateGrafDocInstance("x", "", "", Common.ConvertionType.Roads));
        }
    }
}
