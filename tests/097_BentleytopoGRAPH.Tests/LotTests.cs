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

        /// <summary>The plan of a new drawing, made through its keyin and dialog.</summary>
        private static CPLotPlan CreatePlan ()
        {
            TopoGraphSession.Answer ("DlgLotPlan", delegate (Form form)
            {
                TopoGraphSession.Find<Control> (form, "editLotPlanlName").Text = "North lots";
                TopoGraphSession.Find<Control> (form, "comboSheetStyleNames").Text = "A1 sheet";
                TopoGraphSession.Find<Button> (form, "btOk").PerformClick ();
            }, DialogResult.None, () => TopoGraphSession.Keyins ("tg createlotplan"));
            return TopoGraphSession.Load ().ProjectControl.CurrentDrawingDoc.LotPlans[0];
        }

        [Fact]
        public void LotKeyinsMakeAPlanAndALotFromTheClosedSidesPicked ()
        {
            CPGraphDoc drawing = OpenNewDrawing ();
            CPLotPlan plan = CreatePlan ();
            Application app = ComUtilities.ComApp;
            double uor = app.ActiveModelReference.UORsPerMasterUnit;
            double[][] corners = { new double[] { 0, 0 }, new double[] { 100, 0 }, new double[] { 100, 100 }, new double[] { 0, 100 } };
            for (int i = 0; i < 4; i++)
            {
                Point3d start = app.Point3dFromXY (corners[i][0] * uor, corners[i][1] * uor);
                Point3d end = app.Point3dFromXY (corners[(i + 1) % 4][0] * uor, corners[(i + 1) % 4][1] * uor);
                app.ActiveModelReference.AddElement (app.CreateLineElement2 (null, ref start, ref end));
            }
            TopoGraphSession.Answer ("DlgTGLot", delegate (Form form)
            {
                TopoGraphSession.Find<Control> (form, "editLotName").Text = "1";
                TopoGraphSession.Find<Button> (form, "btOk").PerformClick ();
            }, DialogResult.None, () => TopoGraphSession.Keyins ("tg createlot", "xy=50,0", "xy=100,50", "xy=50,100", "xy=0,50"));
            CPLot lot = Assert.Single (plan.Blocks[0].Lots);
            // The stand-in's element coordinates are units of resolution.
            Assert.Equal (10000 * uor * uor, lot.Area, 3);
            Assert.Equal (400 * uor, lot.Perimeter, 3);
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
