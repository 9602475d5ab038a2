using System.Collections.Generic;
using System.Collections.ObjectModel;
using TortaTix.Point;
using CPEngineControl;
using CPGraphic.GraphObject;

namespace Bentley.topoGRAPH.EngineViewer.Managers
{
    /// <summary>
    /// Lines, polylines and arcs picked one by one (Ctrl) into a connected chain. Each piece is kept with the
    /// direction it runs in the chain: Inverted when its end point meets the chain's end.
    /// </summary>
    public class CPSelectedSequence : Collection<CPSelectedSequenceItem>
    {
        /// <summary>Coordinate precision (decimals) under which two end points meet.</summary>
        private const byte Precision = 6;

        /// <summary>Only open pieces with two ends can be chained.</summary>
        public bool CanAddType(CPGraphObject graphObject)
        {
            if (graphObject == null)
                return false;
            switch (graphObject.GraphType)
            {
                case GraphType.Line:
                case GraphType.Polyline:
                case GraphType.Arc:
                    return !graphObject.IsClosed();
                default:
                    return false;
            }
        }

        /// <summary>Appends the piece, turned so that it continues the chain (the first piece keeps its way).</summary>
        public void Add(CPGraphObject graphObject)
        {
            bool inverted = false;
            CPPoint3D end = ChainEnd();
            Collection<CPPoint3D> points = graphObject.GetPoints();
            if (end != null && points != null && points.Count > 0 &&
                !points[0].GetIsEqualXY(end, Precision) && points[points.Count - 1].GetIsEqualXY(end, Precision))
            {
                inverted = true;
            }
            Add(new CPSelectedSequenceItem(graphObject, inverted));
        }

        /// <summary>
        /// A picked piece that is the chain's last one is taken off; else the first picked piece that can be chained
        /// and meets the chain's end is added. Returns the piece taken off or added, null when none.
        /// </summary>
        public CPGraphObject AddOrRemoveLast(CPSelectedObjectCollection pickedObjects)
        {
            foreach (CPSelectedObject picked in pickedObjects)
            {
                CPGraphObject graphObject = picked.GraphicObject as CPGraphObject;
                if (Count > 0 && this[Count - 1].GraphicObject == graphObject)
                {
                    RemoveAt(Count - 1);
                    return graphObject;
                }
            }
            foreach (CPSelectedObject picked in pickedObjects)
            {
                CPGraphObject graphObject = picked.GraphicObject as CPGraphObject;
                if (CanAddType(graphObject) && !Holds(graphObject) && Meets(graphObject))
                {
                    Add(graphObject);
                    return graphObject;
                }
            }
            return null;
        }

        private bool Holds(CPGraphObject graphObject)
        {
            foreach (CPSelectedSequenceItem item in this)
                if (item.GraphicObject == graphObject)
                    return true;
            return false;
        }

        private bool Meets(CPGraphObject graphObject)
        {
            CPPoint3D end = ChainEnd();
            if (end == null)
                return true;
            Collection<CPPoint3D> points = graphObject.GetPoints();
            return points != null && points.Count > 0 &&
                (points[0].GetIsEqualXY(end, Precision) || points[points.Count - 1].GetIsEqualXY(end, Precision));
        }

        /// <summary>The free end of the chain: the last piece's end point, its start when it runs inverted.</summary>
        private CPPoint3D ChainEnd()
        {
            if (Count == 0)
                return null;
            CPSelectedSequenceItem last = this[Count - 1];
            Collection<CPPoint3D> points = last.GraphicObject.GetPoints();
            if (points == null || points.Count == 0)
                return null;
            return last.Inverted ? points[0] : points[points.Count - 1];
        }
    }
}
