using System;
using System.Linq;
using CPControls;
using CPEngineControl.Drawable;
using CPGraphic.GraphObject;
using CPGraphic.Style;
using SysaNix;
using TortaTix.Point;
using CPGraphic.Document;
using CPGraphic.Font;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CPGraphic.Tests
{
    public class ProjectDocTests
    {
        [Fact]
        public void ProjectRoundTripThroughMemoryKeepsLicenceDaysAndTakesNameFromFile()
        {
            CPProjectDoc project = new CPProjectDoc("Road", "survey");
            int days = 30;
            project.SetHostnameToTgLicense("HostA", ref days);

            byte[] data = project.SaveToMemory();
            CPProjectDoc read = CPProjectDoc.ReadFromMemory(data, "/tmp/Other.tgp");

            Assert.Equal("Other", read.Name);
            int asked = 40;
            read.SetHostnameToTgLicense("hosta", ref asked);
            Assert.Equal(30, asked);
        }

        [Fact]
        public void LicenceCountdownKeepsTheSmallerValueAndRemoveForgetsTheHost()
        {
            CPProjectDoc project = new CPProjectDoc("Road", "survey");
            int days = 10;
            project.SetHostnameToTgLicense("HostA", ref days);
            int lower = 5;
            project.SetHostnameToTgLicense("HOSTA", ref lower);
            int higher = 20;
            project.SetHostnameToTgLicense("hosta", ref higher);
            Assert.Equal(5, higher);

            project.UpdateTgLicense();
            int again = 20;
            project.SetHostnameToTgLicense("hosta", ref again);
            Assert.Equal(5, again);

            project.RemoveTgLicense("HostA");
            int fresh = 20;
            project.SetHostnameToTgLicense("HostA", ref fresh);
            Assert.Equal(20, fresh);
        }

        [Fact]
        public void GridLayoutsAreStoredPerKey()
        {
            CPProjectDoc project = new CPProjectDoc("Road", "survey");
            CPGridExColumnPropertiesCollection columns = new CPGridExColumnPropertiesCollection();
            project.SaveGridExColumnsProperties("doc_gridStation", columns);

            Assert.Same(columns, project.LoadGridExColumnsProperties("doc_gridStation"));
            Assert.Null(project.LoadGridExColumnsProperties("doc_other"));
            Assert.Null(project.LoadGridExColumnsProperties(""));
        }

        [Fact]
        public void DrawingListsALineAsOneObjectInTheEnginesOpcodes()
        {
            CPGraphDoc drawing = new CPGraphDoc(null, "Plan");
            new CPGraphPolyline(drawing.LayerCollection.CurrentLayer, drawing.CurrentStyleCollection[StyleType.Line],
                new CPPoint3D(0, 0, 0), new CPPoint3D(10, 5, 0), true);

            CPDrawableCollection drawables = drawing.GetDrawableCollection(new CPObjectFilter(ObjectTypeFilter.All, drawing), false);
            Assert.Equal(1, drawables.Cast<CPDrawable>().Count(d => d.DrawableType == DrawableType.Begin));
            Assert.Equal(1, drawables.Cast<CPDrawable>().Count(d => d.DrawableType == DrawableType.End));
        }
    }

    public class CodesAndTextTests
    {
        [Theory]
        [InlineData(",IL,S3-WALL", "WALL")]
        [InlineData(",IL,S3", "")]
        [InlineData("WALL [A1-P]", "WALL")]
        [InlineData("FENCE", "FENCE")]
        public void ExtractDescriptionKeepsTheTextAfterTheCodes(string description, string expected)
        {
            Assert.Equal(expected, CPAutoConnectionDecoder.ExtractDescription(description));
        }

        [Fact]
        public void TextAlignmentConverterCombinesVerticalAndHorizontal()
        {
            CPTextAlignmentConverter converter = new CPTextAlignmentConverter();
            string text = (string)converter.ConvertTo(null, null, TextAlignment.BottomRight, typeof(string));
            Assert.Equal("Bottom, Right", text);
            Assert.Equal(TextAlignment.BottomRight, converter.ConvertFrom(null, null, text));
            Assert.Equal(TextAlignment.TopLeft, converter.ConvertFrom(null, null, ""));
        }
    }

    public class StyleTests
    {
        [Fact]
        public void TheWidthTextReadsBackAsTheSameWidth()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo("en-US");
            try
            {
                CPProjectDoc project = new CPProjectDoc("Road", "survey");
                CPStyleGraphicScaleStyle scale = new CPStyleGraphicScaleStyle("S", "", project.Settings.DrawingSettings);
                scale.Width = 2.5;
                scale.WidthStr = scale.WidthStr;
                Assert.Equal(2.5, scale.Width);
                CPStyleGraphicScale bar = new CPStyleGraphicScale("B", "", project.Settings.DrawingSettings);
                bar.Width = 2.5;
                bar.WidthStr = bar.WidthStr;
                Assert.Equal(2.5, bar.Width);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
