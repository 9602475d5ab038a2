using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.CadInputQueue;
using Bentley.Internal.MicroStation.Elements;
using Bentley.TableGenerator;
using Bentley.Ustn.Text;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace TableGenerator.Tests
{
    public class GridTableTests
    {
        private static string Capture (Action action)
        {
            TextWriter saved = Console.Out;
            StringWriter output = new StringWriter ();
            Console.SetOut (output);
            try { action (); }
            finally { Console.SetOut (saved); }
            return output.ToString ();
        }

        private static GridTable NewTable (bool horizontal)
        {
            GridTable table = new GridTable ("Doors");
            table.IsHorizontal = horizontal;
            table.AddHeader ("Mark");
            table.AddHeader ("Width");
            table.AddRow (new List<string> { "D1", "0.9" });
            table.AddRow (new List<string> { "D22", "1.25" });
            return table;
        }

        /// <summary>Creates the table, then places it with a data point as the user gives it; returns the new elements.</summary>
        private static List<Element> Place (GridTable table, DPoint3d point)
        {
            ModelReference model = ModelReference.Active;
            int before = model.Elements.Count;
            table.Create ();
            CadInput.SendDataPoint (point, 1);
            return model.Elements.Skip (before).ToList ();
        }

        [Fact]
        public void AdjustedVerticalTableIsPlacedAtTheDataPointWithTitleAndHeaders ()
        {
            DgnTextStyle.Add ("Small", 0.5, 0.5);
            GridTable table = NewTable (false);
            table.AdjustColumnWidth = true;
            table.RowHeight = 2.0;
            table.CellPadding = 0.25;
            table.DataTextStyle = "Small";
            double uors = ModelReference.Active.UORsPerMasterUnit;
            List<Element> elements = Place (table, new DPoint3d (10 * uors, 20 * uors, 0));

            List<Element> texts = elements.Where (e => e.Type == Element.ElementType.TEXT).ToList ();
            Assert.Equal (new[] { "Doors", "Mark", "Width", "D1", "0.9", "D22", "1.25" }, texts.Select (t => t.Text));
            // title row (1 + 2 * 0.25 high) above three rows of 2; "Mark" at the first column's padding
            Assert.Equal (new DPoint3d (10.25 * uors, (20 - 1.5 - 0.25 - 1.0) * uors, 0).ToString (), texts[1].Points[0].ToString ());
            // columns fit the longest text: "Mark" (4 x 1.0) and "Width" (5 x 1.0), plus padding
            Element topGridLine = elements.Where (e => e.Type == Element.ElementType.LINE).Skip (1).First ();
            Assert.Equal ((10 + 4.5 + 5.5) * uors, topGridLine.Points[1].x);
            // title top, grid top, three column edges, three row bottoms
            Assert.Equal (8, elements.Count (e => e.Type == Element.ElementType.LINE));
            Assert.False (PlacementCommand.IsActive);
            table.Dispose ();
        }

        [Fact]
        public void HorizontalWrappedTableHasHeadersDownTheFirstColumnAndTallerRows ()
        {
            GridTable table = NewTable (true);
            table.Title = "";
            table.WrapText = true;
            table.ColumnWidth = 3.0;
            List<Element> elements = Place (table, new DPoint3d (0, 0, 0));
            List<Element> texts = elements.Where (e => e.Type == Element.ElementType.TEXT).ToList ();
            // "Width" wraps to "Wid" / "th" in a 3 wide column: its row is 2.5 high
            Assert.Equal (new[] { "Mar", "k", "D1", "D22", "Wid", "th", "0.9", "1.2", "5" }, texts.Select (t => t.Text));
            double uors = ModelReference.Active.UORsPerMasterUnit;
            Assert.Equal (-(2.5 + 2.5) * uors, elements.Where (e => e.Type == Element.ElementType.LINE).Last ().Points[0].y);
            table.Dispose ();
        }

        [Fact]
        public void CenterCenterJustificationCentresEachTextInItsCell ()
        {
            DgnTextStyle.Add ("Half", 0.5, 0.5);
            GridTable table = new GridTable ("Codes") { Title = "", ColumnWidth = 4.0, RowHeight = 2.0, CellPadding = 0.2, DataTextStyle = "Half" };
            table.Justification = (int)Bentley.Interop.MicroStationDGN.MsdTextJustification.msdTextJustificationCenterCenter;
            table.AddHeader ("Code");
            table.AddHeader ("Qty");
            table.AddRow (new List<string> { "A1", "3" });
            List<Element> texts = Place (table, new DPoint3d (0, 0, 0)).Where (e => e.Type == Element.ElementType.TEXT).ToList ();
            // "A1" (1.0 wide, 0.5 high) in the 0..4 cell of the row from -2 to -4
            double uors = ModelReference.Active.UORsPerMasterUnit;
            Assert.Equal (new DPoint3d (1.5 * uors, -3.25 * uors, 0).ToString (), texts[2].Points[0].ToString ());
            table.Dispose ();
        }

        [Fact]
        public void ConflictingOrMissingSizesAreRefusedAndNothingIsPlaced ()
        {
            GridTable wrapAndAdjust = NewTable (false);
            wrapAndAdjust.WrapText = true;
            wrapAndAdjust.AdjustColumnWidth = true;
            GridTable noWidth = NewTable (false);
            noWidth.RowHeight = 1.0;
            GridTable noHeight = NewTable (false);
            noHeight.ColumnWidth = 1.0;
            foreach (GridTable table in new[] { wrapAndAdjust, noWidth, noHeight })
            {
                int before = ModelReference.Active.Elements.Count;
                string output = Capture (() => table.Create ());
                Assert.Contains ("Error: InvalidTableSettings", output);
                Assert.False (PlacementCommand.IsActive);
                Assert.Equal (before, ModelReference.Active.Elements.Count);
            }
            Assert.Throws<ArgumentException> (() => wrapAndAdjust.AddRow (new List<string> { "only one" }));
        }
    }
}
