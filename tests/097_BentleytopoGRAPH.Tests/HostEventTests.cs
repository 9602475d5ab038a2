using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bentley.Internal.MicroStation;
using Bentley.topoGRAPH.Core;
using Bentley.topoGRAPH.ObjectCreation;
using Xunit;
using ComElement = Bentley.Interop.MicroStationDGN.Element;

namespace Bentley.topoGRAPH.Tests
{
    /// <summary>
    /// Host events on TG elements: a TG point's label changed through the host's own object model (edited, then
    /// rewritten) and the point's data in the project following it.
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
    }
}
