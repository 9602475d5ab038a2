using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.CadInputQueue;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Interop.MicroStationDGN;
using Element = Bentley.Internal.MicroStation.Elements.Element;
using ModelReference = Bentley.Internal.MicroStation.ModelReference;
using Bentley.TableGenerator;
using Xunit;

namespace TableGenerator.Tests
{
    public class CellTableTests
    {
        /// <summary>A cell of a box (width x height units of resolution) with the texts at its left.</summary>
        private static void AddCell (CellLibrary library, string name, double width, double height, params string[] texts)
        {
            ModelReference cell = library.AddCell (name);
            Element box = new Element (cell, Element.ElementType.LINE_STRING);
            foreach (DPoint3d p in new[] { new DPoint3d (0, 0, 0), new DPoint3d (width, 0, 0), new DPoint3d (width, -height, 0), new DPoint3d (0, -height, 0), new DPoint3d (0, 0, 0) })
                box.Points.Add (p);
            for (int i = 0; i < texts.Length; i++)
            {
                Element text = new Element (cell, Element.ElementType.TEXT);
                text.Text = texts[i];
                text.Points.Add (new DPoint3d (i * 10.0, -0.5, 0));
            }
        }

        [Fact]
        public void CellTableStacksTitleHeaderAndFilledDataCellsFromTheDataPoint ()
        {
            CellLibrary library = new CellLibrary (Path.Combine (Path.GetTempPath (), "doors.cel"));
            AddCell (library, "DoorTitle", 20, 3, "Door schedule");
            AddCell (library, "DoorHeader", 20, 2, "Mark", "Width");
            AddCell (library, "DoorRow", 20, 1, "Mark", "Width");

            CellTable table = new CellTable ("Doors");
            table.CellLibrary = library.FullName;
            table.TitleCell = "DoorTitle";
            table.HeaderCell = "DoorHeader";
            table.DataCell = "DoorRow";
            table.AddRow (new Dictionary<string, string> { { "Mark", "D1" }, { "Width", "0.9" } });
            table.AddRow (new Dictionary<string, string> { { "Mark", "D2" }, { "Width", "1.2" } });

            ModelReference model = ModelReference.Active;
            int before = model.Elements.Count;
            table.Create ();
            CadInput.SendDataPoint (new DPoint3d (100, 50, 0), 1);
            List<Element> elements = model.Elements.Skip (before).ToList ();

            List<Element> texts = elements.Where (e => e.Type == Element.ElementType.TEXT).ToList ();
            Assert.Equal (new[] { "Door schedule", "Mark", "Width", "D1", "0.9", "D2", "1.2" }, texts.Select (t => t.Text));
            // each cell's top left corner sits at the bottom left of the one above: 50, 47, 45, 44
            Assert.Equal (new[] { 50.0, 47.0, 45.0, 44.0 }, elements.Where (e => e.Type == Element.ElementType.LINE_STRING).Select (b => b.Points[0].y));
            Assert.Equal (110.0, texts[4].Points[0].x);
        }

        [Fact]
        public void CellTableWithoutAttachableLibraryPlacesNothing ()
        {
            CellTable table = new CellTable ("Doors");
            table.CellLibrary = Path.Combine (Path.GetTempPath (), "missing.cel");
            Assert.False (table.OnInitialize ());
            table.CellLibrary = null;
            Assert.False (table.OnInitialize ());
            Assert.False (PlacementCommand.IsActive);
        }
    }
}
