extern alias civildtm;
using System;
using System.IO;
using System.Linq;
using Bentley.DTM.Element;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using HostElement = Bentley.Internal.MicroStation.Elements.Element;
using Bentley.Ustn.Element;
using Xunit;

namespace Bentley.DTM.Commands.Tests
{
    /// <summary>The terrainmodel keyins run through the host on a terrain element of the active model, fed data points.</summary>
    public unsafe class CommandTests
    {
        static CommandTests ()
        {
            HostSession.LoadAddIn (typeof (AddIn).Assembly.Location);
        }

        /// <summary>A new active model holding one terrain element: the grid of DrainageTests in master units (UORs here).</summary>
        private static ModelReference ModelWithTerrain (Func<double, double, double> z)
        {
            ModelReference model = ModelReference.Active = new ModelReference ("Terrain");
            EditElemHandle handle = new EditElemHandle ();
            DTMElementManager.ScheduleFromDtm (&handle, DrainageTests.Terrain (z, model.UorPerMaster), true);
            return model;
        }

        /// <summary>Runs the keyins and returns what the host printed.</summary>
        private static string Keyins (params string[] keyins)
        {
            TextWriter saved = Console.Out;
            StringWriter output = new StringWriter ();
            Console.SetOut (output);
            try
            {
                foreach (string keyin in keyins)
                    Assert.True (HostSession.ProcessKeyin (keyin), keyin);
            }
            finally
            {
                Console.SetOut (saved);
            }
            return output.ToString ();
        }

        private static HostElement[] Placed (ModelReference model, HostElement.ElementType type)
        {
            return model.Elements.Where (e => e.Type == type).ToArray ();
        }

        [Fact]
        public void PointAnalysisShowsTheDrapedPointAndItsSlope ()
        {
            ModelWithTerrain ((x, y) => 0.5 * x + 2);
            string output = Keyins ("terrainmodel pointanalysis", "xy=3.3,4.1");
            PointAnalysisForm form = Module1.GetPointAnalysisForm ((PointAnalysisFormRoot*)&((sbyte*)Module1.s_pointAnalysisForm)[4]);
            Assert.Equal (new[] { "3.3000", "4.1000", "3.6500", "50.00%" }, new[] { form.XCoordinate, form.YCoordinate, form.ZCoordinate, form.Slope });
            Assert.Contains ("Info: X 3.3000, Y 4.1000, Z 3.6500, slope 50.00%", output);
        }

        [Fact]
        public void APointOffTheTerrainIsRefusedAndNothingIsPlaced ()
        {
            ModelReference model = ModelWithTerrain (DrainageTests.Bowl);
            string output = Keyins ("terrainmodel streamtrace", "xy=12,4");
            Assert.Contains ("Error: No terrain model at this point", output);
            Assert.Empty (Placed (model, HostElement.ElementType.LINE_STRING));
        }

        [Fact]
        public void StreamTracePlacesTheWayDownThenWithDownStreamOffTheWayUp ()
        {
            ModelReference model = ModelWithTerrain (DrainageTests.Bowl);
            Keyins ("terrainmodel streamtrace", "xy=8.3,6.7");
            Module1.ToggleDownStream (Module1.s_streamTraceForm);
            Keyins ("xy=5.6,5.3");
            Module1.ToggleDownStream (Module1.s_streamTraceForm);
            HostElement[] lines = Placed (model, HostElement.ElementType.LINE_STRING);
            Assert.Equal (2, lines.Length);
            Assert.Equal (new DPoint3d (5000, 5000, 0), lines[0].Points.Last ());
            Assert.True (lines[1].Points.Last ().z > 25000, "the trace up climbs to the rim");
            Assert.True (lines[1].Points.Zip (lines[1].Points.Skip (1), (a, b) => b.z > a.z).All (up => up));
        }

        [Fact]
        public void WaterShedPlacesTheBasinAsAShapeAndShowsItsArea ()
        {
            ModelReference model = ModelWithTerrain (DrainageTests.TwoBasins);
            string output = Keyins ("terrainmodel watershed", "xy=8.7,3.1");
            HostElement shape = Assert.Single (Placed (model, HostElement.ElementType.SHAPE));
            Assert.All (shape.Points, p => Assert.InRange (p.x, 5000, 10000));
            Assert.Equal ("50.0000", Module1.GetWaterShedForm ((WaterShedFormRoot*)&((sbyte*)Module1.s_waterShedForm)[4]).DisplayArea);
            Assert.Contains ("Info: Watershed placed, area 50.0000", output);
        }

        [Fact]
        public void AnnotateContoursLabelsEachContourOfTheIdentifiedTerrain ()
        {
            ModelReference model = ModelWithTerrain ((x, y) => x + 0.25);
            Keyins ("terrainmodel annotatecontours", "xy=2.2,7.1");
            HostElement[] texts = Placed (model, HostElement.ElementType.TEXT);
            Assert.Equal (Enumerable.Range (1, 10).Select (i => i.ToString ("0.0000")), texts.Select (t => t.Text));
            Assert.All (texts, t => Assert.Equal (t.Points[0].x + 250, t.Points[0].z, 6));
        }

        [Fact]
        public void AnnotateSpotsLabelsEachPointAfterTheOneThatIdentifiesTheTerrain ()
        {
            ModelReference model = ModelWithTerrain ((x, y) => x + y);
            Keyins ("terrainmodel annotatespots", "xy=1.2,1.1", "xy=2.3,4.1", "xy=6.2,0.7");
            HostElement[] texts = Placed (model, HostElement.ElementType.TEXT);
            Assert.Equal (new[] { "6.4000", "6.9000" }, texts.Select (t => t.Text));
            Assert.Equal (new DPoint3d (2300, 4100, 6400), texts[0].Points[0]);
        }
    }
}
