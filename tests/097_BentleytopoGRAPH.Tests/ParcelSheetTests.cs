using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bentley.Internal.MicroStation.Elements;
using Bentley.topoGRAPH.Core;
using CPGraphic.Style;
using Xunit;
using ModelReference = Bentley.Internal.MicroStation.ModelReference;

namespace Bentley.topoGRAPH.Tests
{
    /// <summary>The parcel's sheet content and spreadsheet, the divided lots' metes and bounds, and the drawing's sheet and ramp: the keyins through the host, checked by hand.</summary>
    public class ParcelSheetTests
    {
        /// <summary>ParcelTests' 100 x 100 square (west side on E 500000) made a georeferenced parcel, central meridian 51° W; its folder.</summary>
        private static string GeoreferencedParcel ()
        {
            TopoGraphSession.OpenNewModel ();
            ParcelTests.DrawSquare ();
            string folder = Path.Combine (Path.GetTempPath (), "tg-tests-" + Guid.NewGuid ().ToString ("N"));
            ParcelTests.CreateParcel (f => ParcelTests.FillGeoreferencedParcel (f, folder));
            return folder;
        }

        /// <summary>The parts of the one cell the keyins place at 500300, 7400300.</summary>
        private static Element[] PlacedCell (string keyin)
        {
            int before = ModelReference.Active.Elements.Count;
            TopoGraphSession.Keyins (keyin, "xy=500300,7400300");
            return ModelReference.Active.Elements.Skip (before).OfType<Cell> ().Single ().Components.ToArray ();
        }

        [Fact]
        public void AzimuthDistanceTableHeaderStandsOnItsRows ()
        {
            GeoreferencedParcel ();
            Element[] parts = PlacedCell ("tg azdisttable");
            Assert.All (parts.SelectMany (e => e.Points), p => Assert.False (double.IsInfinity (p.Y) || double.IsNaN (p.Y)));
            // The header's texts above the four sides' rows.
            string[] header = { "TableTitle", "Sides", "AzimuthGeodetic", "DistanceLocal", "LinearUnit", "CoordinatesLocal", "Vertices", "Emeters", "Nmeters" };
            Text[] texts = parts.OfType<Text> ().ToArray ();
            Assert.True (texts.Where (t => header.Contains (t.TextString)).Min (t => t.Points[0].Y) > texts.Where (t => !header.Contains (t.TextString)).Max (t => t.Points[0].Y));
        }

        [Fact]
        public void OrientationFrameOnTheCentralMeridianHasNoConvergenceAndKIsK0 ()
        {
            GeoreferencedParcel ();
            string[] texts = PlacedCell ("tg orientation").OfType<Text> ().Select (t => t.TextString).ToArray ();
            // The parcel's reference vertex (its first, on the west side) is on the meridian: grid north is true north, and K is UTM's K0.
            Assert.Contains ("NQ=NG", texts);
            Assert.Contains ("CM 0°00'00.00\"", texts);
            Assert.Contains ("K: 0.99960000", texts);
        }

        [Fact]
        public void OdsSheetHoldsAccentedTextAsTyped ()
        {
            string folder = GeoreferencedParcel ();
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (Form box in Application.OpenForms.Cast<Form> ().Where (f => f.Visible && f.GetType ().Name == "MessageBoxForm" && f.DialogResult == DialogResult.None).ToList ())
                        box.DialogResult = DialogResult.OK;
                };
                timer.Start ();
                TopoGraphSession.Keyins ("tg createodssheet");
            }
            // The municipality the parcel dialog offers first.
            Assert.Contains ("<text:p>Abadia de Goiás-GO</text:p>", File.ReadAllText (Path.Combine (folder, "Lot1.fods")));
        }

        [Fact]
        public void MetesAndBoundsOfEachPartOfADividedLotWalkItsOwnBoundary ()
        {
            TopoGraphSession.Load ();
            File.WriteAllText (Path.Combine (AppCfg.Instance.ConfigPath.Replace ('\\', '/'), "Lots.rtf"), "{\\rtf1 &:from &L&, &;}\n");
            string folder = Path.Combine (Path.GetTempPath (), "tg-tests-" + Guid.NewGuid ().ToString ("N"));
            LotTests.CreateSquareLot ("Lots", folder);
            // LotTests' 100 x 100 lot (P1 to P4) cut parallel to its south side at y = 30; then both lots' texts.
            TopoGraphSession.Answer ("DlgDivideAzimuth", f => TopoGraphSession.Find<Button> (f, "btOk").PerformClick (), DialogResult.None,
                () => TopoGraphSession.Keyins ("tg dividebyparallel", "xy=30,60", "xy=50,0", "xy=50,30"));
            TopoGraphSession.Answer ("DlgLotSelection", delegate (Form form)
            {
                ListBox lots = TopoGraphSession.Find<ListBox> (form, "listBoxLots");
                lots.SetSelected (0, true);
                lots.SetSelected (1, true);
                TopoGraphSession.Answer ("MessageBoxForm", null, DialogResult.OK, () => TopoGraphSession.Find<Button> (form, "btOk").PerformClick ());
            }, DialogResult.OK, () => TopoGraphSession.Keyins ("tg createlotsmetesandbounds"));
            // Clockwise, each vertex once: the south part from the cut's east end (2), the north part from its west end (1).
            Assert.Equal ("{\\rtf1 from 2, from P2, from P1, from 1, }", File.ReadAllText (Path.Combine (folder, "1.rtf")));
            Assert.Equal ("{\\rtf1 from 1, from P4, from P3, from 2, }", File.ReadAllText (Path.Combine (folder, "2.rtf")));
            LotTests.DeletePlan ();
        }

        [Fact]
        public void SheetLabelsAtTheTopStandInsideTheSheet ()
        {
            ITGModel model = TopoGraphSession.OpenNewModel ();
            CPStyleSheetStyle style = (CPStyleSheetStyle)AppCfg.Instance.CurrentProjectDoc.GetDrawing (model.GetModelReference ().ID).Settings.DrawingSettings.StyleCollection.GetCurrentStyle (StyleType.SheetStyle);
            style.ShowTop = true;
            // The sheet from its corner at (1000, 1000), turned by a second point west of it: its border, then its grid and labels.
            int before = ModelReference.Active.Elements.Count;
            TopoGraphSession.Keyins ("tg sheet", "xy=1000,1000", "xy=500,1000", "reset");
            style.ShowTop = false;
            Element[] parts = ModelReference.Active.Elements.Skip (before).OfType<Cell> ().Single ().Components.ToArray ();
            double bottom = parts[0].Points.Min (p => p.Y), top = parts[0].Points.Max (p => p.Y);
            // The vertical lines' labels at the top read upward from below the border: inside the sheet, as every label is.
            Assert.Contains (parts.OfType<Text> (), t => t.TextString.StartsWith ("E=") && t.Points[0].Y > (bottom + top) / 2);
            Assert.All (parts.OfType<Text> (), t => Assert.InRange (t.Points[0].Y, bottom, top));
        }

        [Fact]
        public void ASheetWhoseLabelStyleIsNotInTheFileTakesItsLineTemplate ()
        {
            ITGModel model = TopoGraphSession.OpenNewModel ();
            CPStyleSheetStyle style = (CPStyleSheetStyle)AppCfg.Instance.CurrentProjectDoc.GetDrawing (model.GetModelReference ().ID).Settings.DrawingSettings.StyleCollection.GetCurrentStyle (StyleType.SheetStyle);
            string template = style.LineElementTemplate, textStyle = style.LabelTextStyleName;
            // A template of the data file, and a label text style that the design file does not hold: the cell takes the template.
            style.LineElementTemplate = "Survey\\Boundary";
            style.LabelTextStyleName = "No such style";
            int before = ModelReference.Active.Elements.Count;
            TopoGraphSession.Keyins ("tg sheet", "xy=1000,1000", "xy=500,1000", "reset");
            style.LineElementTemplate = template;
            style.LabelTextStyleName = textStyle;
            Assert.True (TGTemplateHelper.RemoveAnyFromElement ("Survey\\Boundary", ModelReference.Active.Elements.Skip (before).OfType<Cell> ().Single ()));
        }

        [Fact]
        public void AParcelAreaBoundedByASplineIsRefusedAtEachPick ()
        {
            TopoGraphSession.OpenNewModel ();
            TopoGraphSession.Keyins ("tg command linec 0 0 100 0", "tg command linec 100 0 100 100", "tg command splinec 100 100 70 110 30 110 0 100",
                "tg command linec 0 100 0 0", "tg createparcel");
            // The area's boundary runs up the east side, then along the spline, which is no line or arc: told so, and the
            // next pick in the area is flooded afresh rather than chained to the east side.
            for (int pick = 0; pick < 2; pick++)
                TopoGraphSession.Answer ("MessageBoxForm", null, DialogResult.OK, () => TopoGraphSession.Keyins ("xy=50,50"));
            TopoGraphSession.Keyins ("reset");
        }

        [Fact]
        public void RampIgnoresAShapePickedForItsCrest ()
        {
            TopoGraphSession.OpenNewModel ();
            TopoGraphSession.PlaceShape (0, 0, 100, 0, 100, 100);
            // A shape does not chain: the pick takes nothing, and the reset with no crest ends the command.
            Assert.DoesNotContain ("Exception", TopoGraphSession.Keyins ("tg ramp", "xy=50,0", "reset"));
        }
    }
}
