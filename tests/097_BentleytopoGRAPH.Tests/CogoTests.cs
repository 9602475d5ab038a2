using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bentley.Internal.MicroStation;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.ObjectCreation;
using Xunit;
using HostElement = Bentley.Internal.MicroStation.Elements.Element;

namespace Bentley.topoGRAPH.Tests
{
    /// <summary>
    /// The COGO jobs as a user runs them on a new design file's project: the TG COMMAND text keyins (points by name or
    /// coordinates, ranges like P1 - P3, a status warning for bad input) and the locate, divide and placement commands.
    /// </summary>
    public class CogoTests
    {
        /// <summary>Opens a new design file (its project gets the default drawing) with the point symbols' cell list.</summary>
        private static void NewDesignFile ()
        {
            TopoGraphSession.Load ();
            TopoGraphSession.DefinePointCells ();
            // As at the host's start, the design file's default model exists (and is the active one) before the project.
            Assert.NotNull (ModelReference.Active);
            TopoGraphSession.OpenNewDesignFile ("cogo.dgn");
        }

        private static IList<CPTGPoint> Points
        {
            get { return CPTGPoint.GetAllPoints (TGApplicationBase.Instance.ModelManager.GenerateFromModelReference (ModelReference.Active)); }
        }

        private static void AssertPoint (string name, double x, double y)
        {
            CPTGPoint point = Points.SingleOrDefault (p => p.NameText == name);
            Assert.True (null != point, name + " not among " + string.Join (", ", Points.Select (p => p.NameText)));
            Assert.Equal (x, point.Origin.X, 6);
            Assert.Equal (y, point.Origin.Y, 6);
        }

        /// <summary>The element's points in master units.</summary>
        private static double[][] Vertices (HostElement element)
        {
            double uor = ModelReference.Active.UORsPerMasterUnit > 0 ? ModelReference.Active.UORsPerMasterUnit : 1;
            return element.Points.Select (p => new[] { Math.Round (p.X / uor, 6), Math.Round (p.Y / uor, 6) }).ToArray ();
        }

        /// <summary>Runs the keyins and returns the elements they added to the active model.</summary>
        private static List<HostElement> Added (out string output, params string[] keyins)
        {
            int before = ModelReference.Active.Elements.Count;
            output = TopoGraphSession.Keyins (keyins);
            return ModelReference.Active.Elements.Skip (before).ToList ();
        }

        [Fact]
        public void TextCommandsPlaceNamedPointsAndJoinARangeOfThem ()
        {
            NewDesignFile ();
            string output;
            Added (out output, "tg command ponto 0 0 P1", "tg command ponto 10 0 P2 0 corner stake", "tg command ponto 10 10 P3");
            Assert.DoesNotContain ("Error", output);
            AssertPoint ("P1", 0, 0);
            AssertPoint ("P2", 10, 0);
            AssertPoint ("P3", 10, 10);
            Assert.Equal ("corner stake", Points.Single (p => p.NameText == "P2").DescriptionText);

            // A range runs up or down between its bounds; names are found whatever their case.
            HostElement line = Added (out output, "tg command line P1 - P3").Single ();
            Assert.Equal (HostElement.ElementType.LINE_STRING, line.Type);
            Assert.Equal (new[] { new[] { 0.0, 0 }, new[] { 10.0, 0 }, new[] { 10.0, 10 } }, Vertices (line));
            line = Added (out output, "tg command line p3 - p1").Single ();
            Assert.Equal (new[] { new[] { 10.0, 10 }, new[] { 10.0, 0 }, new[] { 0.0, 0 } }, Vertices (line));

            // Two points are a circle's diameter; by coordinates the third value of CIRCCDC is a diameter too.
            HostElement circle = Added (out output, "tg command circ2pc 0 0 4 0").Single ();
            Assert.Equal (HostElement.ElementType.Ellipse, circle.Type);
            Assert.All (Vertices (circle), v => Assert.Equal (2, Math.Sqrt ((v[0] - 2) * (v[0] - 2) + v[1] * v[1]), 6));
            circle = Added (out output, "tg command circcdc 5 5 6").Single ();
            Assert.All (Vertices (circle), v => Assert.Equal (3, Math.Sqrt ((v[0] - 5) * (v[0] - 5) + (v[1] - 5) * (v[1] - 5)), 6));
        }

        [Fact]
        public void BadInputShowsAWarningAndPlacesNothing ()
        {
            NewDesignFile ();
            string output;
            Added (out output, "tg command ponto 0 0 B1", "tg command ponto 10 0 B2");

            var cases = new[]
            {
                new { Keyin = "tg command ponto 5 5 B1", Warning = "InvalidPointName" },           // a name the model has
                new { Keyin = "tg command ponto x 5 P7", Warning = "InvalidCoordinate" },
                new { Keyin = "tg command line B1 B9", Warning = "InvalidPointName" },            // an unknown name
                new { Keyin = "tg command line - B2", Warning = "InvalidRangeFormat" },          // a range without its first bound
                new { Keyin = "tg command line A - B2", Warning = "InvalidRangeBounds" },        // a bound without a number
                new { Keyin = "tg command linec 0 0 1", Warning = "InvalidCoordinateNumber" },   // an odd number of values
                new { Keyin = "tg command arciccc 0 0 10 0 25", Warning = "InvalidArcRange" },    // a chord over the diameter
                new { Keyin = "tg command circ3pc 0 0 1 1 2 2", Warning = "InvalidCircleRange" }, // three points in a row
                new { Keyin = "tg command circ2p B1", Warning = "InvalidCoordinateNumber" },
            };
            foreach (var c in cases)
            {
                List<HostElement> added = Added (out output, c.Keyin);
                Assert.True (output.Contains ("Warning: " + c.Warning), c.Keyin + ": " + output);
                Assert.True (0 == added.Count, c.Keyin + " placed an element");
            }
        }

        [Fact]
        public void LocbahAndLoacpazPlaceAPointByAngleAndDistance ()
        {
            NewDesignFile ();
            string output;
            Added (out output, "tg command ponto 0 0 A1", "tg command ponto 10 0 A2");
            // An azimuth (clockwise from north) and a distance from A1; then, from A2, an angle turned from the
            // direction back to A1 (west) and a distance.
            Added (out output, "tg command loacpaz A1 90 5 A8", "tg command locbah A1 A2 90 5 A9");
            Assert.DoesNotContain ("Warning", output);
            AssertPoint ("A8", 5, 0);
            AssertPoint ("A9", 10, 5);
        }

        [Fact]
        public void RenumberRenamesTheModelsPointsFromTheStartByTheStep ()
        {
            NewDesignFile ();
            string output;
            Added (out output, "tg command ponto 0 0 R1", "tg command ponto 10 0 R2", "tg command ponto 10 10 R3");
            output = TopoGraphSession.AnswerDialog ("DlgRenumber", form =>
            {
                TopoGraphSession.Find<System.Windows.Forms.NumericUpDown> (form, "editStart").Value = 100;
                TopoGraphSession.Find<System.Windows.Forms.NumericUpDown> (form, "editStep").Value = 5;
                form.AcceptButton.PerformClick ();
            }, System.Windows.Forms.DialogResult.OK, "tg renumber");
            Assert.DoesNotContain ("Exception", output);
            AssertPoint ("100", 0, 0);
            AssertPoint ("105", 10, 0);
            AssertPoint ("110", 10, 10);
            // The name labels show the new names.
            string[] labels = ModelReference.Active.Elements.OfType<Bentley.Internal.MicroStation.Elements.Text> ().Select (t => t.TextString).ToArray ();
            Assert.Contains ("105", labels);
            Assert.DoesNotContain ("R2", labels);
        }

        /// <summary>Sets the dialog's named edit boxes (text or number) and presses its OK.</summary>
        private static Action<System.Windows.Forms.Form> Fill (params object[] nameValues)
        {
            return form =>
            {
                for (int i = 0; i < nameValues.Length; i += 2)
                {
                    System.Windows.Forms.Control box = TopoGraphSession.Find<System.Windows.Forms.Control> (form, (string)nameValues[i]);
                    if (box is CPControls.CPAngleEditBox)
                        ((CPControls.CPAngleEditBox)box).SetValue ((double)nameValues[i + 1] * Math.PI / 180);
                    else if (box is Janus.Windows.GridEX.EditControls.NumericEditBox)
                        ((Janus.Windows.GridEX.EditControls.NumericEditBox)box).Value = nameValues[i + 1];
                    else
                        box.Text = (string)nameValues[i + 1];
                }
                TopoGraphSession.Find<System.Windows.Forms.Button> (form, "buttonOk").PerformClick ();
            };
        }

        [Fact]
        public void LocateCommandsPlaceAPointFromThePickedPointOrLineEnd ()
        {
            NewDesignFile ();
            AppCfg.Instance.FreeCreation = false;
            string output;
            Added (out output, "tg command ponto 0 0 A1", "tg command ponto 10 0 A2");
            System.Windows.Forms.DialogResult none = System.Windows.Forms.DialogResult.None;

            // Deltas from the picked point: north 4, east 3 (the drawing's notation is N, E); with join points on, a line
            // joins the picked point and the new one.
            AppCfg.Instance.JoinPoints = true;
            int before = ModelReference.Active.Elements.Count;
            TopoGraphSession.AnswerDialog ("DlgLocatePointDeltas", Fill ("editName", "15", "editDeltaNX", 4.0, "editDeltaEY", 3.0), none, "tg locdxdy", "xy=0,0", "xy=0,0");
            AssertPoint ("15", 3, 4);
            HostElement join = ModelReference.Active.Elements.Skip (before).Last ();
            Assert.Equal (new[] { new[] { 0.0, 0 }, new[] { 3.0, 4 } }, Vertices (join));
            AppCfg.Instance.JoinPoints = false;

            // An azimuth (clockwise from north) and a distance; the name proposed follows the highest number given.
            string proposed = null;
            output = TopoGraphSession.AnswerDialog ("DlgLocatePoint", form =>
            {
                proposed = TopoGraphSession.Find<System.Windows.Forms.Control> (form, "editName").Text;
                Fill ("editAngle", 90.0, "editDistance", 5.0) (form);
            }, none, "tg locazimuth", "xy=10,0", "xy=10,0");
            Assert.Equal ("16", proposed);
            AssertPoint ("16", 15, 0);
            // A cancelled dialog places nothing.
            int count = Points.Count;
            TopoGraphSession.AnswerDialog ("DlgLocatePoint", null, System.Windows.Forms.DialogResult.Cancel, "tg locazimuth", "xy=10,0", "xy=10,0");
            Assert.Equal (count, Points.Count);

            // An angle turned from the picked line's end nearer the pick, looking along the line: from A1's end 90 degrees
            // turns east to south; from A2's end the line is looked at westward, so 90 degrees turns north.
            Added (out output, "tg command line A1 A2");
            TopoGraphSession.AnswerDialog ("DlgLocatePoint", Fill ("editName", "B1", "editAngle", 90.0, "editDistance", 5.0), none, "tg locbah", "xy=2,0");
            AssertPoint ("B1", 0, -5);
            TopoGraphSession.AnswerDialog ("DlgLocatePoint", Fill ("editName", "B2", "editAngle", 90.0, "editDistance", 5.0), none, "tg locbah", "xy=8,0");
            AssertPoint ("B2", 10, 5);
        }

        [Fact]
        public void DivideCommandsPlaceNumberedPointsAlongThePickedElementFromItsNearerEnd ()
        {
            NewDesignFile ();
            string output;
            Added (out output, "tg command linec 0 0 10 0");
            System.Windows.Forms.DialogResult none = System.Windows.Forms.DialogResult.None;

            // Four parts from the start (picked near it), numbered from 100.
            TopoGraphSession.AnswerDialog ("DlgDivideByParts", Fill ("editParts", 4, "editNumber", 100), none, "tg divideparts", "xy=2,0");
            for (int i = 0; i <= 4; i++)
                AssertPoint ((100 + i).ToString (), 2.5 * i, 0);
            // Every 3 from the end (picked near it); the last part is shorter.
            TopoGraphSession.AnswerDialog ("DlgDivideByDistance", Fill ("editDistance", 3.0, "editNumber", 200), none, "tg dividedist", "xy=9,0");
            AssertPoint ("200", 10, 0);
            AssertPoint ("201", 7, 0);
            AssertPoint ("203", 1, 0);
            Assert.Equal (9, Points.Count);
        }

        [Fact]
        public void APointPlacedAfterADivisionTakesTheNextNumber ()
        {
            NewDesignFile ();
            AppCfg.Instance.FreeCreation = true;
            TopoGraphSession.Keyins ("tg command linec 0 0 10 0");
            TopoGraphSession.AnswerDialog ("DlgDivideByParts", Fill ("editParts", 4, "editNumber", 100), System.Windows.Forms.DialogResult.None, "tg divideparts", "xy=2,0");
            TopoGraphSession.Keyins ("reset", "tg point", "xy=20,5", "reset");
            AssertPoint ("105", 20, 5);
        }

        [Fact]
        public void DividingAClosedElementInPartsPlacesOnePointAPart ()
        {
            NewDesignFile ();
            TopoGraphSession.PlaceShape (100, 0, 112, 0, 112, 7, 100, 7);
            TopoGraphSession.AnswerDialog ("DlgDivideByParts", Fill ("editParts", 4, "editNumber", 300), System.Windows.Forms.DialogResult.None, "tg divideparts", "xy=106,0");
            Assert.Equal (new[] { "300", "301", "302", "303" }, Points.Select (p => p.NameText).OrderBy (n => n));
            AssertPoint ("301", 109.5, 0);
            AssertPoint ("303", 102.5, 7);
        }

        [Fact]
        public void APreselectedElementIsDividedOnceAndThenAPickIsAwaited ()
        {
            NewDesignFile ();
            TopoGraphSession.PlaceShape (100, 0, 112, 0, 112, 7, 100, 7);
            int shown = 0;
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                // The first dialog is answered; one shown again is cancelled with the selection emptied, to end the loop.
                timer.Tick += delegate
                {
                    System.Windows.Forms.Form form = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form> ().FirstOrDefault (f => f.Name == "DlgDivideByParts" && f.Visible);
                    if (null == form)
                        return;
                    if (1 == ++shown)
                        Fill ("editParts", 4, "editNumber", 300) (form);
                    else
                    {
                        SelectionSet.Clear ();
                        form.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    }
                };
                timer.Start ();
                TopoGraphSession.Keyins ("choose all", "tg divideparts");
            }
            Assert.Equal (1, shown);
            Assert.Equal (new[] { "300", "301", "302", "303" }, Points.Select (p => p.NameText).OrderBy (n => n));
            TopoGraphSession.AnswerDialog ("DlgDivideByParts", null, System.Windows.Forms.DialogResult.Cancel, "xy=106,0");
        }

        [Fact]
        public void DividingASequenceNumbersItsPointsInTurnAndKeepsItsEnd ()
        {
            NewDesignFile ();
            System.Windows.Forms.DialogResult none = System.Windows.Forms.DialogResult.None;
            TopoGraphSession.Keyins ("tg command linec 0 0 40 0", "tg command linec 40 0 70 0", "choose all");
            TopoGraphSession.AnswerDialog ("DlgDivideByDistance", Fill ("editDistance", 10.0, "editNumber", 5), none, "tg dividedist");
            AssertPoint ("12", 70, 0);
            // From a number below the counter (now 12).
            TopoGraphSession.AnswerDialog ("DlgDivideByParts", Fill ("editParts", 2, "editNumber", 2), none, "tg divideparts");
            AssertPoint ("2", 0, 0);
            AssertPoint ("3", 35, 0);
            AssertPoint ("4", 70, 0);
            Assert.Equal (11, Points.Count);
        }

        [Fact]
        public void DimensionWritesTheLinesAzimuthAndDistanceAtThePick ()
        {
            NewDesignFile ();
            string output;
            Added (out output, "tg command linec 0 0 30 40", "tg command linec 100 40 70 0");
            // A line's own direction gives the azimuth: the second line runs south-west.
            foreach (var line in new[] { new { Pick = "xy=15,20", Azimuth = "36°52'11.6\"" }, new { Pick = "xy=85,20", Azimuth = "216°52'11.6\"" } })
            {
                string[] texts = Added (out output, "tg dimensiondistazimuth", line.Pick).Select (e => e.Text).ToArray ();
                Assert.Equal (2, texts.Length);
                Assert.Contains (texts, t => t.EndsWith (line.Azimuth));
                Assert.Contains (texts, t => t.EndsWith ("50.00000"));
            }
        }

        /// <summary>The cell of that name the keyins placed (failing with what the host printed when they placed none).</summary>
        private static HostElement PlacedCell (string name, params string[] keyins)
        {
            string output;
            HostElement cell = Added (out output, keyins).SingleOrDefault (e => HostElement.ElementType.CellHeader == e.Type);
            Assert.True (null != cell && name == cell.Text, name + " not placed: " + output);
            return cell;
        }

        [Fact]
        public void TgObjectsArePlacedAsCellsWithTheirConstructionDataAndProperties ()
        {
            NewDesignFile ();
            string output;
            Added (out output, "tg command linec 0 0 10 0", "tg command linec 0 -10 10 -10");
            ITGModel model = TGApplicationBase.Instance.ModelManager.GenerateFromModelReference (ModelReference.Active);

            // A sheet takes two corners; a graphic scale one; a table one and its dialog's OK (a cancelled one places
            // nothing); a ramp its crest and foot lines, each list ended by a reset.
            HostElement sheet = PlacedCell ("Sheet_Element", "tg sheet", "xy=0,0", "xy=100,0");
            HostElement scale = PlacedCell ("GraphicScale_Element", "tg graphicscale", "xy=0,20");
            HostElement table = null;
            TopoGraphSession.Answer ("DlgInsertTGTable", null, System.Windows.Forms.DialogResult.OK, () => table = PlacedCell ("Table_Element", "tg table", "xy=0,40"));
            TopoGraphSession.Answer ("DlgInsertTGTable", null, System.Windows.Forms.DialogResult.Cancel, () => Assert.Empty (Added (out output, "tg table", "xy=0,60")));
            HostElement ramp = PlacedCell ("Ramp_Element", "tg ramp", "xy=5,0", "reset", "xy=5,-10", "reset");

            var kinds = new[] { new { Cell = sheet, Class = "Sheet" }, new { Cell = scale, Class = "GraphicScale" }, new { Cell = table, Class = "Table" }, new { Cell = ramp, Class = "Ramp" } };
            foreach (var kind in kinds)
            {
                ulong id = (ulong)kind.Cell.ElementId;
                Assert.NotEmpty (TGXAttribute.ReadConstructionData (model, id));
                Bentley.ECObjects.Instance.IECInstance properties = TGECHelper.GetFirstInstanceOfClassOnElement (model, id, kind.Class);
                Assert.True (null != properties, kind.Class + " has no properties");
                Assert.False (string.IsNullOrEmpty (properties.GetPropertyValue ("Style").StringValue), kind.Class + " has no style");
            }
            Assert.Equal (new[] { (ulong)sheet.ElementId }, model.Elements.GetAllSheets ());
            Assert.Equal (topoGRAPH_CONSTRUCTIONDATATYPE.Table, TGXAttribute.ReadConstructionDataType (model, (ulong)table.ElementId));
            Assert.Equal (topoGRAPH_CONSTRUCTIONDATATYPE.Ramp, TGXAttribute.ReadConstructionDataType (model, (ulong)ramp.ElementId));
        }

        [Fact]
        public void BindPlacesNumberedPointsAtTheVerticesOfTheLocatedElement ()
        {
            NewDesignFile ();
            AppCfg.Instance.FreeCreation = false;
            string output;
            Added (out output, "tg command linec 100 0 110 0 110 10");
            // The dialog proposes the next number; the user gives 500.
            output = TopoGraphSession.AnswerDialog ("DlgBind", form =>
            {
                form.Controls.Find ("editInitial", true).Single ().Text = "500";
                form.ValidateChildren ();
                ((System.Windows.Forms.Button)form.Controls.Find ("buttonOk", true).Single ()).PerformClick ();
            }, System.Windows.Forms.DialogResult.OK, "tg bind", "xy=105,0");
            Assert.DoesNotContain ("Exception", output);
            AssertPoint ("500", 100, 0);
            AssertPoint ("501", 110, 0);
            AssertPoint ("502", 110, 10);
        }

        [Fact]
        public void PointPlacesATgPointWhereTheUserClicks ()
        {
            NewDesignFile ();
            AppCfg.Instance.FreeCreation = false;
            // The point dialog proposes the position clicked; the user names it.
            string output = TopoGraphSession.AnswerDialog ("DlgInsertPoint", form =>
            {
                form.Controls.OfType<System.Windows.Forms.TextBox> ().First ().Text = "T9";
                form.Controls.OfType<System.Windows.Forms.Button> ().Single (b => b.Text == "OK").PerformClick ();
            }, System.Windows.Forms.DialogResult.OK, "tg point", "xy=20,30");
            Assert.DoesNotContain ("Exception", output);
            AssertPoint ("T9", 20, 30);
        }
    }
}
