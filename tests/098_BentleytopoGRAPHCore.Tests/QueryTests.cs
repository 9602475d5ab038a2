using System;
using System.Collections.Generic;
using System.Linq;
using Bentley.Geometry;
using Bentley.Internal.MicroStation;
using Bentley.topoGRAPH.Core;
using TortaTix.Point;
using Xunit;
using HostElement = Bentley.Internal.MicroStation.Elements.Element;

namespace TopographCoreTests
{
    /// <summary>Queries of a model's elements: TG points, lots and sheets by their construction data, flood fill.</summary>
    public class QueryTests
    {
        /// <summary>A line through the points, given in master units (the model has 1000 UORs a master unit).</summary>
        private static ulong Line (ModelReference model, params double[] xy)
        {
            HostElement line = new HostElement (model, xy.Length > 4 ? HostElement.ElementType.LINE_STRING : HostElement.ElementType.LINE);
            for (int i = 0; i < xy.Length; i += 2)
                line.Points.Add (new DPoint3d (xy[i] * 1000, xy[i + 1] * 1000, 0));
            return (ulong)line.ElementId;
        }

        /// <summary>A cell at the point holding construction data of the type, recorded under a guid of its own.</summary>
        private static ulong Cell (TGModel tgModel, ModelReference model, double x, double y, topoGRAPH_CONSTRUCTIONDATATYPE type)
        {
            HostElement cell = new HostElement (model, HostElement.ElementType.CellHeader);
            cell.Points.Add (new DPoint3d (x * 1000, y * 1000, 0));
            TGXAttribute.AddConstructionData (tgModel, new byte[] { 1 }, 1, (ulong)cell.ElementId, type);
            tgModel.ElementTable[Guid.NewGuid ()] = new List<ulong> { (ulong)cell.ElementId };
            return (ulong)cell.ElementId;
        }

        private static TGModel NewModel (out ModelReference model)
        {
            model = new ModelReference ("Queries " + Guid.NewGuid ());
            return (TGModel)new TGModelManager ().GenerateFromModelReference (model);
        }

        [Fact]
        public void PointsLotsAndSheetsAreFoundByTheirConstructionData ()
        {
            ModelReference model;
            TGModel tgModel = NewModel (out model);
            ulong first = Cell (tgModel, model, 10, 10, topoGRAPH_CONSTRUCTIONDATATYPE.Point);
            ulong second = Cell (tgModel, model, 10.3, 10, topoGRAPH_CONSTRUCTIONDATATYPE.Point);
            ulong lot = Cell (tgModel, model, 10, 10, topoGRAPH_CONSTRUCTIONDATATYPE.Lot);
            ulong sheet = Cell (tgModel, model, 0, 0, topoGRAPH_CONSTRUCTIONDATATYPE.Sheet);
            ITGElements elements = tgModel.Elements;

            Assert.Equal (new[] { first, second }, elements.GetAllTgPoints ());
            Assert.Equal (new[] { lot }, elements.GetAllTgLots ());
            Assert.Equal (new[] { sheet }, elements.GetAllSheets ());
            Assert.Equal (0ul, elements.GetParcel ());
            Assert.Equal (4, elements.GetAllTgElements ().Count);
            // The nearest point within the tolerance; the lot at the same place is not a point.
            Assert.Equal ((int)second, elements.GetClosestPointElement (new CPPoint3D (10.25, 10, 0), 0.5));
            Assert.Equal (-1, elements.GetClosestPointElement (new CPPoint3D (12, 10, 0), 0.5));
        }

        [Fact]
        public void FloodFillFindsTheSmallestLoopOfLinesAroundThePoint ()
        {
            ModelReference model;
            TGModel tgModel = NewModel (out model);
            // A 10 x 10 square of four lines split by a diagonal, one line drawn backwards, one stray line.
            ulong bottom = Line (model, 0, 0, 10, 0);
            ulong right = Line (model, 10, 0, 10, 10);
            ulong top = Line (model, 0, 10, 10, 10.001);
            ulong left = Line (model, 0, 10, 0, 0);
            ulong diagonal = Line (model, 0, 0, 10, 10);
            Line (model, 20, 20, 30, 30);

            List<ulong> lowerRight = tgModel.Elements.GetFloodFillElements (new CPPoint3D (7, 2, 0), 0.002);
            Assert.Equal (new[] { bottom, right, diagonal }.OrderBy (i => i), lowerRight.OrderBy (i => i));
            List<ulong> upperLeft = tgModel.Elements.GetFloodFillElements (new CPPoint3D (2, 7, 0), 0.002);
            Assert.Equal (new[] { top, left, diagonal }.OrderBy (i => i), upperLeft.OrderBy (i => i));
            // Outside every loop, or with ends further apart than the tolerance, nothing encloses the point.
            Assert.Empty (tgModel.Elements.GetFloodFillElements (new CPPoint3D (15, 5, 0), 0.002));
            Assert.Equal (new[] { bottom, right, diagonal }.OrderBy (i => i), tgModel.Elements.GetFloodFillElements (new CPPoint3D (7, 2, 0), 0.0005).OrderBy (i => i));
            Assert.Empty (tgModel.Elements.GetFloodFillElements (new CPPoint3D (2, 7, 0), 0.0005));
        }
    }
}
