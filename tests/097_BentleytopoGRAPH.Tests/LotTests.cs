using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Bentley.Interop.MicroStationDGN;
using Bentley.Internal.MicroStation;
using Bentley.topoGRAPH.Dialogs.LandLot;
using TortaTix.GeoReferencing;
using Application = Bentley.Interop.MicroStationDGN.Application;
using ComUtilities = Bentley.MicroStation.InteropServices.Utilities;
using Bentley.MicroStation.Templates.Support;
using Bentley.topoGRAPH.LotPlan;
using CPGraphic.Document;
using Xunit;

namespace Bentley.topoGRAPH.Tests
{
    /// <summary>Lot plans, lots, their outputs and their division: the keyins through the host, and the rules they rest on.</summary>
    public class LotTests
    {
        /// <summary>A new design file made active, as a user opens one: the add-in makes its project and default drawing.</summary>
        internal static CPGraphDoc OpenNewDrawing ()
        {
            TopoGraphSession.OpenNewDesignFile ();
            CPGraphDoc drawing = TopoGraphSession.Load ().ProjectControl.CurrentDrawingDoc;
            Assert.NotNull (drawing);
            return drawing;
        }

        /// <summary>
        /// A new drawing with a plan (its metes-and-bounds template and folder chosen when given) and one lot, 100 x 100,
        /// made as a user makes it: TG points at the corners (unless cornerPoints is false), lines between them, tg createlot
        /// picking the sides.
        /// </summary>
        internal static CPLotPlan CreateSquareLot (string template = null, string folder = null, bool cornerPoints = true)
        {
            TopoGraphSession.Load ();
            TopoGraphSession.DefinePointCells ();
            OpenNewDrawing ();
            TopoGraphSession.Answer ("DlgLotPlan", delegate (Form form)
            {
                if (null != template)
                {
                    ComboBox templates = TopoGraphSession.Find<ComboBox> (form, "comboMetesBounds");
                    templates.SelectedIndex = templates.FindStringExact (template);
                    TopoGraphSession.Find<Control> (form, "editFolder").Text = folder;
                }
                TopoGraphSession.Find<Control> (form, "editLotPlanlName").Text = "North lots";
                TopoGraphSession.Find<Control> (form, "comboSheetStyleNames").Text = "ABNT A4 Seal";
                TopoGraphSession.Find<Button> (form, "btOk").PerformClick ();
            }, DialogResult.None, () => TopoGraphSession.Keyins ("tg createlotplan"));
            if (cornerPoints)
                TopoGraphSession.Keyins ("tg command ponto 0 0 P1", "tg command ponto 100 0 P2", "tg command ponto 100 100 P3", "tg command ponto 0 100 P4");
            Application app = ComUtilities.ComApp;
            double[][] corners = { new double[] { 0, 0 }, new double[] { 100, 0 }, new double[] { 100, 100 }, new double[] { 0, 100 } };
            for (int i = 0; i < 4; i++)
            {
                Point3d start = app.Point3dFromXY (corners[i][0], corners[i][1]);
                Point3d end = app.Point3dFromXY (corners[(i + 1) % 4][0], corners[(i + 1) % 4][1]);
                app.ActiveModelReference.AddElement (app.CreateLineElement2 (null, ref start, ref end));
            }
            TopoGraphSession.Answer ("DlgTGLot", delegate (Form form)
            {
                TopoGraphSession.Find<Control> (form, "editLotName").Text = "1";
                TopoGraphSession.Find<Button> (form, "btOk").PerformClick ();
            }, DialogResult.None, () => TopoGraphSession.Keyins ("tg createlot", "xy=50,0", "xy=100,50", "xy=50,100", "xy=0,50"));
            CPLotPlan plan = TopoGraphSession.Load ().ProjectControl.CurrentDrawingDoc.LotPlans[0];
            Assert.Single (plan.Blocks[0].Lots);
            return plan;
        }

        /// <summary>The area a lot's stored sides enclose, from each side's ends.</summary>
        private static double BoundsArea (CPLot lot)
        {
            return System.Math.Round (System.Math.Abs (lot.BoundaryElements.Cast<CPBoundElement> ().Sum (b => b.StartCP3DPoint.X * b.EndCP3DPoint.Y - b.EndCP3DPoint.X * b.StartCP3DPoint.Y)) / 2, 3);
        }

        /// <summary>The plan and its lots deleted as a user does (the next design file's drawing starts without them).</summary>
        internal static void DeletePlan ()
        {
            TopoGraphSession.Answer ("MessageBoxForm", null, DialogResult.Yes, () => TopoGraphSession.Keyins ("tg deletelotplan"));
            TopoGraphSession.Load ().ProjectControl.CurrentDrawingDoc.Changed = false;
        }

        [Fact]
        public void DivideByAzimuthSplitsThePickedLotWhereTheUserConfirms ()
        {
            CPLotPlan plan = CreateSquareLot ();

            // A pick outside every lot selects none: the command waits for another.
            TopoGraphSession.Keyins ("tg dividebyazimuth", "xy=130,60");
            // Inside the lot: its division azimuth is asked (north; none is given at first), then the line follows the cursor.
            TopoGraphSession.Answer ("DlgGetAzimuth", delegate (Form f)
            {
                TopoGraphSession.Find<CPControls.CPAngleEditBox> (f, "editAzimuth").SetValue (0.0);
                TopoGraphSession.Find<Button> (f, "btOk").PerformClick ();
            }, DialogResult.None,
                () => TopoGraphSession.Keyins ("xy=30,60"));
            // The areas the cursor's line gives are offered (the part east of x = 30 first); cancelled, nothing changes.
            double[] offered = null;
            TopoGraphSession.Answer ("DlgDivideAzimuth", f => offered = new[] { "editAreaA", "editAreaB" }.Select (n => TopoGraphSession.Find<CPControls.CPNumericEditBox> (f, n).RealValue).ToArray (),
                DialogResult.Cancel, () => TopoGraphSession.Keyins ("xy=30,50"));
            Assert.Equal (new double[] { 7000, 3000 }, offered.Select (a => System.Math.Round (a, 3)));
            Assert.Single (plan.Blocks[0].Lots);

            // Confirmed with the areas the user adjusts (4000 east, 6000): the line is moved on its azimuth until the picked
            // lot keeps the first, a new lot of the block takes the other.
            TopoGraphSession.Answer ("DlgDivideAzimuth", delegate (Form f)
            {
                TopoGraphSession.Find<CPControls.CPNumericEditBox> (f, "editAreaA").RealValue = 4000;
                TopoGraphSession.Find<CPControls.CPNumericEditBox> (f, "editAreaB").RealValue = 6000;
                TopoGraphSession.Find<Button> (f, "btOk").PerformClick ();
            }, DialogResult.OK, () => TopoGraphSession.Keyins ("xy=30,50"));
            CPLot[] lots = plan.Blocks[0].Lots.Cast<CPLot> ().ToArray ();
            Assert.Equal (new[] { "1", "2" }, lots.Select (l => l.Name));
            Assert.Equal (new double[] { 4000, 6000 }, lots.Select (l => System.Math.Round (l.Area, 3)));
            Assert.Equal (new double[] { 280, 320 }, lots.Select (l => System.Math.Round (l.Perimeter, 3)));
            DeletePlan ();
        }

        [Theory]
        [InlineData ("dividebyparallel", "xy=50,0", "DlgDivideAzimuth", "xy=50,30", 3000, 7000)]
        [InlineData ("dividebyparalleldistance", "xy=50,0", "DlgDivideByParallelDistance", "xy=50,30", 3000, 7000)]
        [InlineData ("dividebypointazimuth", "xy=100,0", "DlgDivideByPointAndAzimuth", "xy=0,50", 7500, 2500)]
        [InlineData ("dividebypoint", "xy=0,0", "DlgDivideByPoint", "xy=100,50", 2500, 7500)]
        public void DivisionKeyinsSplitThePickedLotAtTheSideAndPointPicked (string keyin, string pick, string dialog, string position, double keptArea, double newArea)
        {
            CPLotPlan plan = CreateSquareLot ();
            // The lot picked, then its south side or a corner point (the lot cell's own copy of the side is passed over for
            // the line drawn); the division runs through the last point, its areas accepted: the picked lot keeps the first.
            TopoGraphSession.Answer (dialog, f => TopoGraphSession.Find<Button> (f, "btOk").PerformClick (), DialogResult.None,
                () => TopoGraphSession.Keyins ("tg " + keyin, "xy=30,60", pick, position));
            CPLot[] lots = plan.Blocks[0].Lots.Cast<CPLot> ().ToArray ();
            Assert.Equal (new[] { keptArea, newArea }, lots.Select (l => System.Math.Round (l.Area, 3)));
            Assert.Equal (new[] { keptArea, newArea }, lots.Select (BoundsArea));
            DeletePlan ();
        }

        [Fact]
        public void DivideByPointTellsWhenTheAreaAskedCannotBeReached ()
        {
            CPLotPlan plan = CreateSquareLot ();
            // From the corner picked, an area larger than the lot is asked: the user is told, and the lot is left whole.
            TopoGraphSession.Answer ("MessageBoxForm", null, DialogResult.OK, () => TopoGraphSession.Answer ("DlgDivideByPoint", delegate (Form f)
            {
                TopoGraphSession.Find<CPControls.CPNumericEditBox> (f, "editAreaA").RealValue = 12000;
                TopoGraphSession.Find<Button> (f, "btOk").PerformClick ();
            }, DialogResult.None, () => TopoGraphSession.Keyins ("tg dividebypoint", "xy=30,60", "xy=0,0", "xy=100,50")));
            Assert.Equal (10000, Assert.Single (plan.Blocks[0].Lots).Area, 3);
            DeletePlan ();
        }

        [Theory]
        [InlineData ("dividebydistancesazimuth", "xy=50,0 reset", "DlgDivideLotByFrontDistanceAndAzimuth", "editFrontDistance", 30, true)]
        [InlineData ("dividebydistancesperpendicular", "xy=50,0 reset xy=50,0", "DlgDivideLotByFrontDistanceAndParallel", "editFrontDistance", 30, false)]
        [InlineData ("dividebydistancesparallel", "xy=100,50 xy=50,0 reset", "DlgDivideLotByFrontDistanceAndParallel", "editFrontDistance", 30, true)]
        [InlineData ("dividebyareasazimuth", "xy=50,0 reset", "DlgDivideLotByAreaAzimuth", "editArea", 3000, false)]
        [InlineData ("dividebyareasparallel", "xy=50,0 reset xy=100,50", "DlgDivideLotByArea", "editArea", 3000, false)]
        [InlineData ("dividebyareasperpendicular", "xy=50,0 reset xy=50,100", "DlgDivideLotByArea", "editArea", 3000, false)]
        public void DivisionKeyinsCutTheLotIntoPartsAlongTheBasePicked (string keyin, string inputs, string dialog, string field, double value, bool inverted)
        {
            CPLotPlan plan = CreateSquareLot ();
            // The lot picked, its south side as base (the lot cell's own copy of it), the side the cuts run parallel or perpendicular
            // to where asked; a frontage of 30 (azimuth north) or an area of 3000 asked: parts of 3000, the rest last, or, the base
            // not inverted, the picked lot keeps the rest and each new lot a frontage.
            TopoGraphSession.Answer (dialog, delegate (Form f)
            {
                TopoGraphSession.Find<CPControls.CPNumericEditBox> (f, field).RealValue = value;
                foreach (CPControls.CPAngleEditBox azimuth in f.Controls.Find ("editAzimuth", true).OfType<CPControls.CPAngleEditBox> ())
                    azimuth.SetValue (0.0);
                foreach (CheckBox inverse in f.Controls.Find ("checkInverse", true).OfType<CheckBox> ())
                    inverse.Checked = inverted;
                TopoGraphSession.Find<Button> (f, "btOk").PerformClick ();
            }, DialogResult.None, () => TopoGraphSession.Keyins (new[] { "tg " + keyin, "xy=30,60" }.Concat (inputs.Split (' ')).ToArray ()));
            CPLot[] lots = plan.Blocks[0].Lots.Cast<CPLot> ().ToArray ();
            Assert.Equal (inverted || "editArea" == field ? new double[] { 3000, 3000, 3000, 1000 } : new double[] { 1000, 3000, 3000, 3000 }, lots.Select (l => System.Math.Round (l.Area, 3)));
            Assert.Equal (lots.Select (l => System.Math.Round (l.Area, 3)), lots.Select (BoundsArea));
            DeletePlan ();
        }

        [Fact]
        public void MetesAndBoundsAreWrittenPerChosenLotFromThePlansTemplate ()
        {
            string template = Path.Combine (AppCfgPath (), "Lots.rtf");
            File.WriteAllText (template, "{\\rtf1 Lot\n&:side; &;\nend}\n");
            string folder = Path.Combine (Path.GetTempPath (), "tg-tests-" + Guid.NewGuid ().ToString ("N"));
            CreateSquareLot ("Lots", folder);
            Action chooseLotAndAccept = delegate
            {
                TopoGraphSession.Answer ("DlgLotSelection", delegate (Form form)
                {
                    TopoGraphSession.Find<ListBox> (form, "listBoxLots").SetSelected (0, true);
                    TopoGraphSession.Answer ("MessageBoxForm", null, DialogResult.OK, () => TopoGraphSession.Find<Button> (form, "btOk").PerformClick ());
                }, DialogResult.OK, () => TopoGraphSession.Keyins ("tg createlotsmetesandbounds"));
            };

            // Without the template file the user is told, and nothing is written.
            File.Delete (template);
            chooseLotAndAccept ();
            Assert.False (Directory.Exists (folder));

            // With it: one file per lot, named after it, the template's side section once per side (its start vertex named, clockwise).
            File.WriteAllText (template, "{\\rtf1 Lot\n&:side &L&, &;\nend}\n");
            chooseLotAndAccept ();
            Assert.Equal ("{\\rtf1 Lotside P2, side P1, side P4, side P3, end}", File.ReadAllText (Path.Combine (folder, "1.rtf")));
            DeletePlan ();

            // A lot whose corners hold no TG points: its vertices are left unnamed (dots).
            CreateSquareLot ("Lots", folder, false);
            File.Delete (Path.Combine (folder, "1.rtf"));
            chooseLotAndAccept ();
            Assert.Equal ("{\\rtf1 Lotside ......., side ......., side ......., side ......., end}", File.ReadAllText (Path.Combine (folder, "1.rtf")));
            DeletePlan ();
        }

        [Fact]
        public void LotsSheetIsABatchSheetOfThePlansStyleCentredOnTheChosenLot ()
        {
            CreateSquareLot ();
            // As the host's config defines it, and the print preparation add-in the host loads, which runs the batch.
            string folder = Path.GetDirectoryName (typeof (TGApplication).Assembly.Location);
            Bentley.Internal.MicroStation.HostSession.DefineConfigurationVariable ("MS_GEOPRINTPREP_DIR", Path.Combine (folder, "GeoPrintPrep"));
            if (!Bentley.Internal.MicroStation.HostSession.LoadedAddIns.Any (a => a.GetType ().Assembly.Location == Path.Combine (folder, "PrintPreparation.dll")))
                Bentley.Internal.MicroStation.HostSession.LoadAddIn (Path.Combine (folder, "PrintPreparation.dll"));
            int models = Bentley.Internal.MicroStation.ModelReference.Models.Count ();
            Bentley.Internal.MicroStation.ModelReference map = Bentley.Internal.MicroStation.ModelReference.Active;
            string output = null;
            TopoGraphSession.Answer ("DlgLotSelection", delegate (Form form)
            {
                TopoGraphSession.Find<ListBox> (form, "listBoxLots").SetSelected (0, true);
                output = TopoGraphSession.Output (() => TopoGraphSession.Find<Button> (form, "btOk").PerformClick ());
            }, DialogResult.OK, () => TopoGraphSession.Keyins ("tg createlotssheet"));

            Bentley.Internal.MicroStation.ModelReference sheet = Bentley.Internal.MicroStation.ModelReference.Models.Skip (models).Single (m => m.IsRoot);
            // The plan's sheet style names the batch and its template model; the viewport is centred on the lot, at the
            // scale that fits the lot, its 5 mm clip margin and its labels into the style's 0.175 x 0.207 viewport.
            Assert.Contains ("Batch: sheet ABNT A4 Seal from ", output);
            Assert.Contains ("Area Primary Viewport: mode 8, scale 1:689, rotation 0.00, origin 50.000, 50.000", output);
            Assert.Equal ("ABNT A4 Seal", sheet.Name);
            // The sheet shows the map through a reference clipped to the lot's outline 5 mm out (3.445 at 1:689), around
            // the viewport's centre; the clip shape's level is hidden in that reference and in the map.
            ReferenceAttachment reference = Assert.IsType<ReferenceAttachment> (Assert.Single (sheet.References));
            Assert.Equal (new[] { 0.0099, 0.0259, 0.1651, 0.1811 }, new[] { reference.ClipBoundary.Min (p => p.X), reference.ClipBoundary.Min (p => p.Y),
                reference.ClipBoundary.Max (p => p.X), reference.ClipBoundary.Max (p => p.Y) }.Select (v => System.Math.Round (v, 4)));
            Assert.Contains ("Default_ClipBounds", reference.LevelsNotDisplayed);
            Assert.False (map.FindLevel ("Default_ClipBounds").IsDisplayed);
            DeletePlan ();
        }

        /// <summary>The add-in's configuration folder (where the metes-and-bounds templates are listed from).</summary>
        private static string AppCfgPath ()
        {
            TopoGraphSession.Load ();
            return AppCfg.Instance.ConfigPath.Replace ('\\', '/');
        }

        [Fact]
        public void LotKeyinsMakeAPlanAndALotFromTheClosedSidesPicked ()
        {
            CPLotPlan plan = CreateSquareLot ();
            CPGraphDoc drawing = TopoGraphSession.Load ().ProjectControl.CurrentDrawingDoc;
            Application app = ComUtilities.ComApp;
            CPLot lot = Assert.Single (plan.Blocks[0].Lots);
            // The object model's coordinates are master units.
            Assert.Equal (10000, lot.Area, 3);
            Assert.Equal (400, lot.Perimeter, 3);
            long cell = (long)lot.ElementId;
            Assert.NotNull (app.ActiveModelReference.GetElementByID (cell));

            // A second plan is refused with a message; editing shows the plan held; deleting (Yes) removes its lot cells.
            TopoGraphSession.Answer ("MessageBoxForm", null, DialogResult.OK, () => TopoGraphSession.Keyins ("tg createlotplan"));
            TopoGraphSession.Answer ("DlgLotPlan", f => Assert.Equal ("North lots", TopoGraphSession.Find<Control> (f, "editLotPlanlName").Text), DialogResult.Cancel,
                () => TopoGraphSession.Keyins ("tg editlotplan"));
            TopoGraphSession.Answer ("MessageBoxForm", null, DialogResult.Yes, () => TopoGraphSession.Keyins ("tg deletelotplan"));
            Assert.Empty (drawing.LotPlans);
            Assert.Null (app.ActiveModelReference.GetElementByID (cell));
            drawing.Changed = false; // as saved: the next file opens without the save question
        }

        [Theory]
        [InlineData ("tg editlot")]
        [InlineData ("tg createlot")] // a pick in the lot's area, on no element, opens the lot to edit
        public void EditLotKeepsWhatItsDialogChangesOnOk (string keyin)
        {
            CPLotPlan plan = CreateSquareLot ();
            // The fields the edit leaves open (the name, block and sizes are locked): the proprietor.
            TopoGraphSession.Answer ("DlgTGLot", delegate (Form form)
            {
                TopoGraphSession.Find<Control> (form, "editProprietary").Text = "Silva";
                TopoGraphSession.Find<Button> (form, "btOk").PerformClick ();
            }, DialogResult.None, () => TopoGraphSession.Keyins (keyin, "xy=30,60"));
            // The plan holds it, and the lot edited again shows it (read from its cell).
            Assert.Equal ("Silva", Assert.Single (plan.Blocks[0].Lots).Proprietary);
            string shown = null;
            TopoGraphSession.Answer ("DlgTGLot", f => shown = TopoGraphSession.Find<Control> (f, "editProprietary").Text, DialogResult.Cancel,
                () => TopoGraphSession.Keyins ("tg editlot", "xy=30,60"));
            Assert.Equal ("Silva", shown);
            DeletePlan ();
        }

        [Fact]
        public void ALotAreaBoundedByASplineIsRefusedAtEachPick ()
        {
            CreateSquareLot ();
            TopoGraphSession.Keyins ("tg command linec 200 0 300 0", "tg command linec 300 0 300 100", "tg command splinec 300 100 270 110 230 110 200 100",
                "tg command linec 200 100 200 0", "tg createlot");
            // The area's sides are found in turn up to the spline, which is no line or arc: told so, and the next pick in
            // the area is flooded afresh rather than chained to the sides found before it.
            for (int pick = 0; pick < 2; pick++)
                TopoGraphSession.Answer ("MessageBoxForm", null, DialogResult.OK, () => TopoGraphSession.Keyins ("xy=250,50"));
            TopoGraphSession.Keyins ("reset");
            DeletePlan ();
        }

        [Fact]
        public void ALotWhoseSidesAreListedOutOfOrderIsTraversedAlongAllOfThem ()
        {
            OpenNewDrawing ();
            Application app = ComUtilities.ComApp;
            double[][] corners = { new double[] { 0, 0 }, new double[] { 100, 0 }, new double[] { 100, 100 }, new double[] { 0, 100 } };
            long[] sides = new long[4];
            for (int i = 0; i < 4; i++)
            {
                Point3d start = app.Point3dFromXY (corners[i][0], corners[i][1]);
                Point3d end = app.Point3dFromXY (corners[(i + 1) % 4][0], corners[(i + 1) % 4][1]);
                LineElement side = app.CreateLineElement2 (null, ref start, ref end);
                app.ActiveModelReference.AddElement (side);
                sides[i] = side.ID64;
            }
            // The lot's sides listed south, north, east, west: the north side meets no side listed before it.
            CPTGLot lot = new CPTGLot () { Lot = new CPLot () };
            foreach (int i in new[] { 0, 2, 1, 3 })
                lot.Lot.BoundaryElements.Add (new CPBoundElement () { ElementID = (ulong)sides[i] });
            // The traverse a division works on holds every side, chained into the closed 400 m outline.
            CPTGLot copy = new CPTGLot (lot);
            Assert.Equal (4, copy.ListTraverse.Count);
            Assert.Equal (400, copy.CseTraverse.Length, 3);
        }

        [Fact]
        public void DeleteLotPassesOverAnElementThatIsNoLot ()
        {
            CPLotPlan plan = CreateSquareLot ();
            Application app = ComUtilities.ComApp;
            Point3d start = app.Point3dFromXY (200, 0), end = app.Point3dFromXY (300, 0);
            app.ActiveModelReference.AddElement (app.CreateLineElement2 (null, ref start, ref end));
            // A line outside the lot picked: nothing is asked and the command waits; the lot picked next is deleted on Yes.
            TopoGraphSession.Answer ("MessageBoxForm", null, DialogResult.Yes, () => TopoGraphSession.Keyins ("tg deletelot", "xy=250,0", "xy=50,50"));
            Assert.Empty (plan.Blocks[0].Lots);
            DeletePlan ();
        }

        [Fact]
        public void ALotPlanIsKeptOnlyWhenItsDialogIsAccepted ()
        {
            TopoGraphSession.Load ();
            CPGraphDoc drawing = new CPGraphDoc (null, "drawing", "", null, GraphDocType.GrDrawingFile);

            // Cancelled: the drawing is left with no plan.
            TopoGraphSession.Answer ("DlgLotPlan", null, DialogResult.Cancel, () => new CPTGLotPlan (drawing, CPTGLotPlan.TgLotPlanOpeId.LotPlanCreation));
            Assert.Empty (drawing.LotPlans);

            // Accepted without a sheet style: the user is told and the dialog stays; with one, the plan is kept.
            TopoGraphSession.Answer ("DlgLotPlan", delegate (Form form)
            {
                TopoGraphSession.Find<Control> (form, "editLotPlanlName").Text = "North lots";
                Button ok = TopoGraphSession.Find<Button> (form, "btOk");
                TopoGraphSession.Answer ("MessageBoxForm", null, DialogResult.OK, () => ok.PerformClick ());
                Assert.True (form.Visible);
                TopoGraphSession.Find<Control> (form, "comboSheetStyleNames").Text = "A1 sheet";
                ok.PerformClick ();
            }, DialogResult.None, () => new CPTGLotPlan (drawing, CPTGLotPlan.TgLotPlanOpeId.LotPlanCreation));
            CPLotPlan plan = Assert.Single (drawing.LotPlans);
            Assert.Equal ("North lots", plan.Name);
            Assert.Equal ("A1 sheet", plan.LotPlanSettings.SheetStyleName);
            Assert.True (drawing.Changed);

            // Deleting asks first: No keeps the plan, Yes removes it with its (empty) block.
            TopoGraphSession.Answer ("MessageBoxForm", null, DialogResult.No, () => new CPTGLotPlan (drawing, CPTGLotPlan.TgLotPlanOpeId.LotPlanDelete));
            Assert.Single (drawing.LotPlans);
            TopoGraphSession.Answer ("MessageBoxForm", null, DialogResult.Yes, () => new CPTGLotPlan (drawing, CPTGLotPlan.TgLotPlanOpeId.LotPlanDelete));
            Assert.Empty (drawing.LotPlans);
        }

        [Fact]
        public void LotsExclusionRemovesOnlyTheChosenLotsAndTheirCellsOnYes ()
        {
            TopoGraphSession.Load ();
            Application app = ComUtilities.ComApp;
            CPGraphDoc drawing = new CPGraphDoc (null, "drawing", "", null, GraphDocType.GrDrawingFile);
            CPLotPlan plan = new CPLotPlan (drawing, "", "");
            CPLotBlock block = new CPLotBlock ("Q1", "");
            plan.Blocks.Add (block);
            drawing.LotPlans.Add (plan);
            long[] cells = new long[3];
            for (int i = 0; i < 3; i++)
            {
                Point3d start = app.Point3dFromXY (i * 10, 0), end = app.Point3dFromXY (i * 10 + 10, 0);
                Element[] sides = { app.CreateLineElement2 (null, ref start, ref end) };
                CellElement cell = app.CreateCellElement1 ("LOT", ref sides, ref start, false);
                app.ActiveModelReference.AddElement (cell);
                cells[i] = cell.ID;
                block.Lots.Add (new CPLot { Name = (i + 1).ToString (), ElementId = (ulong)cell.ID });
            }

            // Lots 1 and 3 chosen; the question answered No keeps them, Yes removes them and their cells.
            foreach (DialogResult answer in new[] { DialogResult.No, DialogResult.Yes })
                TopoGraphSession.Answer ("DlgLotSelection", delegate (Form form)
                {
                    ListBox lots = TopoGraphSession.Find<ListBox> (form, "listBoxLots");
                    lots.SetSelected (0, true);
                    lots.SetSelected (2, true);
                    TopoGraphSession.Answer ("MessageBoxForm", null, answer, () => TopoGraphSession.Find<Button> (form, "btOk").PerformClick ());
                }, DialogResult.OK, () => new DlgLotSelection (2, drawing, 0).ShowDialog ());
            Assert.Equal ("2", Assert.Single (block.Lots).Name);
            Assert.Null (app.ActiveModelReference.GetElementByID (cells[0]));
            Assert.NotNull (app.ActiveModelReference.GetElementByID (cells[1]));
            Assert.Null (app.ActiveModelReference.GetElementByID (cells[2]));
        }
    }
}
