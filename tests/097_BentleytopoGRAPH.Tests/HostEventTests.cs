using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Bentley.Internal.MicroStation;
using Bentley.ECObjects.Instance;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.ObjectCreation;
using Xunit;
using ComElement = Bentley.Interop.MicroStationDGN.Element;

namespace Bentley.topoGRAPH.Tests
{
    /// <summary>
    /// Host events on TG elements: a TG point's label changed through the host's own object model (edited, then
    /// rewritten) and the point's data in the project following it; a move or scale the host asks about; TG objects'
    /// properties edited in the host's property pane; the design file the host starts with; the host's locked snap in
    /// the locate commands.
    /// </summary>
    public class HostEventTests
    {
        /// <summary>A new design file (its project gets the default drawing) with a TG point P1 placed at (1, 2).</summary>
        private static CPTGPoint NewDesignFileWithPoint ()
        {
            TopoGraphSession.Load ();
            TopoGraphSession.DefinePointCells ();
            TopoGraphSession.OpenNewDesignFile ("events.dgn");
            TopoGraphSession.Keyins ("tg command ponto 1 2 P1");
            return Point ("P1");
        }

        private static CPTGPoint Point (string name)
        {
            IList<CPTGPoint> points = CPTGPoint.GetAllPoints (TGApplicationBase.Instance.ModelManager.GenerateFromModelReference (ModelReference.Active));
            return points.Single (p => p.NameText == name);
        }

        /// <summary>The element of that id as the host's object model gives it.</summary>
        private static ComElement HostElement (ulong id)
        {
            long elementId = (long)id;
            ComElement element = Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveModelReference.GetElementByID (ref elementId);
            Assert.NotNull (element);
            return element;
        }

        [Fact]
        public void EditedLabelsRenameAndRedescribeThePoint ()
        {
            CPTGPoint point = NewDesignFileWithPoint ();
            ComElement name = HostElement (point.NameElementId);
            name.Text = "P7";
            name.Rewrite ();
            ComElement description = HostElement (point.DescriptionElementId);
            description.Text = "fence corner";
            description.Rewrite ();

            // Still the same point (its data stays a point's), at the same place, under the new name and description.
            CPTGPoint edited = Point ("P7");
            Assert.Equal (point.ElementId, edited.ElementId);
            Assert.Equal ("fence corner", edited.DescriptionText);
            Assert.Equal (1, edited.Origin.X, 6);
            Assert.Equal (2, edited.Origin.Y, 6);
        }

        [Fact]
        public void AMoveOrAScaleOfThePointGoesAhead ()
        {
            CPTGPoint point = NewDesignFileWithPoint ();
            List<ulong> ids = new List<ulong> { point.ElementId };
            // As the host asks before it moves or scales the elements (its moved cell then updates the point).
            AgendaEventsBase agenda = TGApplicationBase.Instance.AgendaEvents;
            Assert.Equal (ids, agenda.DoModifyAgendaEntries (ids, AgendaEventsBase.AgendaOperation.Translate, AgendaEventsBase.AgendaModify.Orig));
            Assert.Equal (ids, agenda.DoModifyAgendaEntries (ids, AgendaEventsBase.AgendaOperation.Scale, AgendaEventsBase.AgendaModify.Orig));
        }

        /// <summary>Commits the instance's changed properties, as the host's property pane does.</summary>
        private static void Commit (ITGModel model, IECInstance instance)
        {
            Bentley.EC.Persistence.ChangeSet changes = new Bentley.EC.Persistence.ChangeSet ();
            changes.Add (instance, Bentley.EC.Persistence.ChangeSetElementState.Modified);
            Bentley.EC.Persistence.PersistenceServiceFactory.GetService ().CommitChangeSet (model.ECConnection, changes);
        }

        [Fact]
        public void AnEditAfterAFailedOneStillUpdatesTheObject ()
        {
            TopoGraphSession.Load ();
            TopoGraphSession.OpenNewDesignFile ("edits.dgn");
            TopoGraphSession.Keyins ("tg sheet", "xy=0,0", "xy=100,0");
            ITGModel model = TGApplicationBase.Instance.ModelManager.GenerateFromModelReference (ModelReference.Active);
            ulong id = model.Elements.GetAllSheets ().Single ();
            IECInstance sheet = TGECHelper.GetFirstInstanceOfClassOnElement (model, id, "Sheet");
            string style = sheet.GetPropertyValue ("Style").StringValue;

            // A style the drawing lacks: its update fails.
            sheet.SetAsString ("Style", "No such style");
            Assert.ThrowsAny<Exception> (() => Commit (model, sheet));
            // The next edit (its style back, a new label) still reaches the sheet's data.
            sheet.SetAsString ("Style", style);
            sheet.SetAsString ("HorizontalLabel", "East");
            Commit (model, sheet);
            Assert.Equal ("East", CPTGSheet.ReadConstructionData (AppCfg.Instance.CurrentProjectDoc.DefaultDrawingDoc, model, id).HorizontalLabel);
        }

        [Fact]
        public void APointAndItsLabelsAreNeverSelectedTogether ()
        {
            CPTGPoint point = NewDesignFileWithPoint ();
            Func<ulong, Bentley.Internal.MicroStation.Elements.Element> own = id => Bentley.Internal.MicroStation.Elements.Element.FromElementId ((long)id);
            try
            {
                // A label selected first keeps its point out; the point selected first keeps its labels out.
                SelectionSet.Add (own (point.NameElementId));
                SelectionSet.Add (own (point.ElementId));
                Assert.Equal (new[] { (long)point.NameElementId }, SelectionSet.Elements.Select (e => e.ElementId));
                SelectionSet.Clear ();
                SelectionSet.Add (own (point.ElementId));
                SelectionSet.Add (own (point.DescriptionElementId));
                Assert.Equal (new[] { (long)point.ElementId }, SelectionSet.Elements.Select (e => e.ElementId));
            }
            finally
            {
                SelectionSet.Clear ();
            }
        }

        [Fact]
        public void CommandsWorkInTheDesignFileTheHostStartsWith ()
        {
            // The program's start, no RD=: the add-in heard of the start-up design file, so its drawing takes the point.
            string start = Path.GetFullPath (Path.Combine (Path.GetDirectoryName (typeof (TGApplication).Assembly.Location), "../../../start.sh"));
            ProcessStartInfo info = new ProcessStartInfo ("bash", "\"" + start + "\" -n -k \"tg command ponto 100 200 P1\" -k \"tg command infopto P1\"")
                { UseShellExecute = false, RedirectStandardOutput = true };
            info.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine (Path.GetTempPath (), "tg-tests-" + Guid.NewGuid ().ToString ("N"));
            using (Process process = Process.Start (info))
            {
                string output = process.StandardOutput.ReadToEnd ();
                process.WaitForExit ();
                Assert.Contains ("Loaded TG", output);
                Assert.DoesNotContain ("Error:", output);
                Assert.DoesNotContain ("Warning:", output);
            }
        }

        [Fact]
        public void LocatedPointsTakeTheLockedSnapPoint ()
        {
            TopoGraphSession.Load ();
            TopoGraphSession.DefinePointCells ();
            TopoGraphSession.OpenNewDesignFile ("snap.dgn");
            AppCfg.Instance.FreeCreation = true;
            TopoGraphSession.Keyins ("tg command ponto 50 30 S2", "tg command linec 0 0 12 0", "tg command circcrc 100 0 30");
            // Perpendicular: S2 picked, then the line: the foot from S2 on the line's course, (50, 0).
            TopoGraphSession.Keyins ("tg locperpendicular", "xy=50,30", "xy=6,0");
            // Tangency: that point picked, then the circle (centre 100, 0, radius 30): from 50 units away the tangent is
            // 40 long, its point at (100 - 30 * 30 / 50, 30 * 40 / 50) = (82, 24) on the side picked.
            TopoGraphSession.Keyins ("tg loctangency", "xy=50,0", "xy=85,25.98", "reset");
            double[][] origins = CPTGPoint.GetAllPoints (TGApplicationBase.Instance.ModelManager.GenerateFromModelReference (ModelReference.Active))
                .Select (p => new[] { Math.Round (p.Origin.X, 6), Math.Round (p.Origin.Y, 6) }).OrderBy (o => o[0]).ThenByDescending (o => o[1]).ToArray ();
            Assert.Equal (new[] { new[] { 50.0, 30 }, new[] { 50.0, 0 }, new[] { 82.0, 24 } }, origins);
        }
    }
}
