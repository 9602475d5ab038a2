using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Bentley.DTM.Element;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.topoGRAPH.Core;
using CPControls;
using SysaNix;
using Xunit;
using Interop = Bentley.Interop.MicroStationDGN;

namespace Bentley.topoGRAPH.Tests
{
    /// <summary>
    /// The volume, merge and point-elevation jobs as a user runs them on a new design file's project: terrains and an
    /// outline are picked with data points (master units, 1000 UORs each), the dialogs answered, the message read.
    /// </summary>
    public class VolumeTests
    {
        private const double Uor = 1000;

        private static ITGModel NewDesignFile ()
        {
            TopoGraphSession.Load ();
            TopoGraphSession.DefinePointCells ();
            TopoGraphSession.OpenNewDesignFile ("volume.dgn");
            return TGApplicationBase.Instance.ModelManager.FindModel (ModelReference.Active.Name);
        }

        /// <summary>A terrain of the model triangulated from the points (x, y, z in master units), named as tg triangulate names them.</summary>
        private static DTMElement Terrain (ITGModel model, params double[] xyz)
        {
            Bentley.Civil.DTM.DTM dtm = new Bentley.Civil.DTM.DTM ();
            dtm.AddPoints (Enumerable.Range (0, xyz.Length / 3).Select (i => new DPoint3d (xyz[3 * i] * Uor, xyz[3 * i + 1] * Uor, xyz[3 * i + 2] * Uor)));
            dtm.Triangulate ();
            DTMElement terrain = TGApplicationBase.Instance.ElementFactory.CreateFromDtm (ref dtm, model);
            terrain.Name = TgDtm.GetNextDTMName (model);
            return terrain;
        }

        /// <summary>The 100 x 100 square at the elevation, with a middle vertex where given.</summary>
        private static DTMElement Flat (ITGModel model, double z, double middle)
        {
            return Terrain (model, 0, 0, z, 100, 0, z, 100, 100, z, 0, 100, z, middle, middle, z);
        }

        /// <summary>The 100 x 100 square rising from 0 (x = 0) to 10 (x = 100).</summary>
        private static DTMElement Slope (ITGModel model)
        {
            return Terrain (model, 0, 0, 0, 100, 0, 10, 100, 100, 10, 0, 100, 0, 50, 50, 5);
        }

        /// <summary>The result box's text as a pattern: the title names the terrains (a new file's are DTM, DTM 1) and planes.</summary>
        private static string Message (string title, double fill, double cut)
        {
            return "^" + title + Regex.Escape (string.Format ("\n\nFill volume: {0} cu. m\nCut volume: {1} cu. m", CPFormatter.FormatValue (fill, 3), CPFormatter.FormatValue (cut, 3))) + "$";
        }

        /// <summary>Runs the keyins; the message box they end in is read and closed. Its text.</summary>
        private static string Volume (params string[] keyins)
        {
            string text = null;
            TopoGraphSession.Answer ("MessageBoxForm", f => text = TopoGraphSession.MessageText (f), DialogResult.OK, () => TopoGraphSession.Keyins (keyins));
            return text;
        }

        /// <summary>Fills the volume dialog's elevations as typed (+infinity: left empty) and presses Calculate.</summary>
        private static void Calculate (Form dialog, params object[] boxValues)
        {
            for (int i = 0; i < boxValues.Length; i += 2)
                TopoGraphSession.Find<CPNumericEditBox> (dialog, (string)boxValues[i]).RealValue = (double)boxValues[i + 1];
            TopoGraphSession.Find<Button> (dialog, "buttonCalculate").PerformClick ();
        }

        [Fact]
        public void Volume2DtmsShowsTheCutAndFillFromTheBaseTerrainToTheSecondPicked ()
        {
            ITGModel model = NewDesignFile ();
            Flat (model, 10, 50);
            Flat (model, 12, 60);
            // The base picked again is no second terrain: the command waits for one.
            string text = Volume ("tg volume2dtms", "xy=50,50", "xy=50,50", "xy=60,60");
            Assert.Matches (Message ("Volume between DTM and DTM 1", 20000, 0), text);
        }

        [Fact]
        public void VolumeDtmPlaneMeasuresThePickedTerrainAgainstAPlaneInsideThePickedShape ()
        {
            ITGModel model = NewDesignFile ();
            Slope (model);
            long shape = TopoGraphSession.PlaceShape (0, 0, 100, 0, 100, 100, 0, 100);
            string[] range = null;
            string text = null;
            TopoGraphSession.Answer ("DlgDTMVolume", dialog =>
                {
                    range = new[] { "editMaximumZ", "editMinimumZ" }.Select (b => TopoGraphSession.Find<CPNumericEditBox> (dialog, b).RealValue.ToString ()).ToArray ();
                    Calculate (dialog, "editReferenceElevation", 2.0);
                }, DialogResult.None, () => text = Volume ("tg volumedtmplane", "xy=50,50", "xy=50,0"));
            // The dialog shows the terrain's highest and lowest elevation.
            Assert.Equal (new[] { "10", "0" }, range);
            // Above the plane (x > 20) is cut, below it fill.
            Assert.Matches (Message ("Volume between DTM and flat plane " + Regex.Escape (CPFormatter.FormatValue (2.0, 3)), 2000, 32000), text);
            Assert.True (Bentley.Internal.MicroStation.Elements.Element.FromElementId (shape).IsVisible);
        }

        [Fact]
        public void Volume2PlanesMeasuresBetweenTheTwoPlanes ()
        {
            ITGModel model = NewDesignFile ();
            Slope (model);
            TopoGraphSession.PlaceShape (0, 0, 100, 0, 100, 100, 0, 100);
            string text = null;
            TopoGraphSession.Answer ("DlgDTMVolume", dialog => Calculate (dialog, "editUpperElevation", 6.0, "editLowerElevation", 2.0), DialogResult.None,
                () => text = Volume ("tg volume2planes", "xy=50,50", "xy=50,0"));
            // The terrain above the lower plane and under the upper one is cut, the room above it up to the upper fill.
            Assert.Matches (Message ("Volume between DTM and flat planes " + Regex.Escape (CPFormatter.FormatValue (6.0, 3)) + " and " + Regex.Escape (CPFormatter.FormatValue (2.0, 3)), 16000, 24000), text);
        }

        [Fact]
        public void TheVolumeDialogClosesOnlyWithItsElevationsGivenAndTheUpperAboveTheLower ()
        {
            TopoGraphSession.Load ();
            foreach (var c in new[]
                {
                    new { TwoPlanes = false, Values = new object[] { "editReferenceElevation", double.PositiveInfinity }, Error = "Reference_elevation_is_not_valid" },
                    new { TwoPlanes = true, Values = new object[] { "editLowerElevation", 2.0 }, Error = "Upper_elevation_is_not_valid" },
                    new { TwoPlanes = true, Values = new object[] { "editUpperElevation", 6.0 }, Error = "Lower_elevation_is_not_valid" },
                    new { TwoPlanes = true, Values = new object[] { "editUpperElevation", 2.0, "editLowerElevation", 2.0 }, Error = "Upper_elevation_must_be_greater_than_lower_elevation" },
                })
                using (Dialogs.DTM.DlgDTMVolume dialog = new Dialogs.DTM.DlgDTMVolume (10, 0, c.TwoPlanes))
                {
                    string error = null, afterError = null;
                    bool closing = false;
                    dialog.FormClosing += delegate { closing = true; };
                    TopoGraphSession.Answer ("DlgDTMVolume", f =>
                        {
                            TopoGraphSession.Answer ("MessageBoxForm", m => error = TopoGraphSession.MessageText (m), DialogResult.OK, () => Calculate (f, c.Values));
                            afterError = closing ? "closing" : f.DialogResult.ToString ();
                        }, DialogResult.Cancel, () => dialog.ShowDialog ());
                    Assert.Equal (c.Error, error);
                    // The dialog stays open for the elevations to be mended.
                    Assert.Equal ("None", afterError);
                }

            // Given, the one plane's elevation is read; the other mode's stay empty (+infinity).
            using (Dialogs.DTM.DlgDTMVolume dialog = new Dialogs.DTM.DlgDTMVolume (10, 0, false))
            {
                TopoGraphSession.Answer ("DlgDTMVolume", f => Calculate (f, "editReferenceElevation", 4.5), DialogResult.None, () => Assert.Equal (DialogResult.OK, dialog.ShowDialog ()));
                Assert.Equal (new[] { 4.5, double.PositiveInfinity, double.PositiveInfinity }, new[] { dialog.ReferenceElevation, dialog.UpperElevation, dialog.LowerElevation });
            }
        }

        [Fact]
        public void VolumeBetweenTwoListedTerrainsFindsBothInTheirDrawingsModel ()
        {
            ITGModel model = NewDesignFile ();
            CPGraphic.Document.CPGraphDoc drawing = AppCfg.Instance.CurrentProjectDoc.GetDrawing (ModelReference.Active.ID);
            CPGraphic.Document.CPDTM low = new CPGraphic.Document.CPDTM (drawing, Flat (model, 10, 50).ID), high = new CPGraphic.Document.CPDTM (drawing, Flat (model, 12, 60).ID);
            VolumeCmd command = new VolumeCmd (VolumeCmd.VolumeType.Dtm_X_Dtm);
            string error = "", text = null;
            bool done = false;
            TopoGraphSession.Answer ("MessageBoxForm", f => text = TopoGraphSession.MessageText (f), DialogResult.OK,
                () => done = command.CalculateVolumesForCPDTM (low, high, ref error));
            Assert.True (done);
            Assert.Null (error);
            Assert.Matches (Message ("Volume between DTM and DTM 1", 20000, 0), text);

            // A listed terrain the model no longer holds; one of no drawing.
            Assert.False (command.CalculateVolumesForCPDTM (low, new CPGraphic.Document.CPDTM (drawing, 99999), ref error));
            Assert.Equal ("Can't find the corresponding DTM reference", error);
            Assert.False (command.CalculateVolumesForCPDTM (new CPGraphic.Document.CPDTM (null, low.ID), high, ref error));
            Assert.Equal ("Design model not found", error);
        }

        /// <summary>Whether the terrain has a triangle under the point (master units), and its elevation there.</summary>
        private static double? Elevation (DTMElement terrain, double x, double y)
        {
            Bentley.Civil.DTM.DTMDrapedPoint draped = terrain.DTM.DrapePoint (new DPoint3d (x * Uor, y * Uor, 0));
            return draped.Code == Bentley.Civil.DTM.DTMDrapedPointCode.Triangle ? draped.Coordinates.Z / Uor : null;
        }

        [Fact]
        public void DtmMergeMergesTheSecondPickedTerrainIntoTheFirst ()
        {
            ITGModel model = NewDesignFile ();
            TopoGraphSession.PlaceShape (20, 20, 30, 20, 30, 30);
            DTMElement first = Flat (model, 10, 50);
            DTMElement second = Terrain (model, 100, 0, 20, 200, 0, 20, 200, 100, 20, 100, 100, 20, 150, 50, 20);
            // A shape picked first is no terrain: the command still waits for the first one.
            string output = TopoGraphSession.Keyins ("tg dtmmerge", "xy=25,20", "xy=50,50", "xy=150,50");
            Assert.DoesNotContain ("Exception", output);
            Assert.Equal (1, Count (output, "Prompt: Select the second DTM element or [Reset]"));
            DTMElement merged = DTMElement.FromElement (first.Element);
            Assert.Equal (new double?[] { 10, 20 }, new[] { Elevation (merged, 50, 50), Elevation (merged, 150, 50) });
            Assert.Null (Elevation (DTMElement.FromElement (second.Element), 50, 50));
        }

        [Fact]
        public void DtmMergeOfATerrainThatCannotMergeShowsTheErrorAndLeavesTheFirstAsItWas ()
        {
            ITGModel model = NewDesignFile ();
            DTMElement first = Flat (model, 10, 50);
            // A terrain holding points not triangulated yet.
            Bentley.Civil.DTM.DTM dtm = new Bentley.Civil.DTM.DTM ();
            dtm.AddPoints (new[] { new DPoint3d (100 * Uor, 0, 0), new DPoint3d (200 * Uor, 0, 0), new DPoint3d (150 * Uor, 50 * Uor, 0) });
            TGApplicationBase.Instance.ElementFactory.CreateFromDtm (ref dtm, model);
            string text = null;
            TopoGraphSession.Answer ("MessageBoxForm", f => text = TopoGraphSession.MessageText (f), DialogResult.OK,
                () => TopoGraphSession.Keyins ("tg dtmmerge", "xy=50,50", "xy=150,50"));
            Assert.Equal ("Failed to merge", text);
            DTMElement kept = DTMElement.FromElement (first.Element);
            Assert.Equal (5, kept.DTM.VerticesCount);
            Assert.Null (Elevation (kept, 150, 10));
        }

        [Fact]
        public void PointElevationByDtmMovesEachPickedTgPointOntoTheTerrainUntilSomethingElseIsPicked ()
        {
            ITGModel model = NewDesignFile ();
            Slope (model);
            long shape = TopoGraphSession.PlaceShape (80, 80, 90, 80, 90, 90);
            TopoGraphSession.Keyins ("tg command ponto 30 40 Q1 0", "tg command ponto 70 20 Q2 100", "tg command ponto 150 50 Q3 4", "tg command ponto 20 60 Q4 0");
            string output = TopoGraphSession.Keyins ("tg pointelevationbydtm", "xy=50,50", "xy=30,40", "xy=70,20", "xy=150,50", "xy=85,80", "xy=20,60");
            Assert.DoesNotContain ("Exception", output);
            // The terrain rises 0.1 a unit eastwards: Q1 and Q2 are put on it, Q3 off the terrain stays; the shape picked
            // ends the command, so Q4 stays.
            var points = ObjectCreation.CPTGPoint.GetAllPoints (TGApplicationBase.Instance.ModelManager.GenerateFromModelReference (ModelReference.Active));
            Assert.Equal (new[] { 3.0, 7.0, 4.0, 0.0 }, new[] { "Q1", "Q2", "Q3", "Q4" }.Select (n => Math.Round (points.Single (p => p.NameText == n).Origin.Z, 6)));
        }

        private static int Count (string text, string part)
        {
            return (text.Length - text.Replace (part, "").Length) / part.Length;
        }
    }
}
