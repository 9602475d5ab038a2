// Stand-in for the host program's COM-style object model: the command state. A primitive command started here is
// the active placement command: each queued data point goes to its Dynamics and DataPoint; starting another command
// cleans the previous one up.
using System.Linq;
using Bentley.Geometry;

namespace Bentley.Interop.MicroStationDGN
{
    public class CommandState
    {
        private static IPrimitiveCommandEvents s_primitive;

        public void StartPrimitive (IPrimitiveCommandEvents primitive, bool onlyLocate = false)
        {
            IPrimitiveCommandEvents previous = s_primitive;
            s_primitive = null;
            if (null != previous)
                previous.Cleanup ();
            EndLocate ();
            // Set after the previous commands' cleanups: one that starts the default command must not end this one.
            s_primitive = primitive;
            Bentley.Internal.MicroStation.PlacementCommand.Start (primitive.GetType ().Name, "", OnDynamics, OnDataPoint, () => { if (null != s_primitive) s_primitive.Reset (); });
            primitive.Start ();
        }

        /// <summary>Starts the active primitive again from its first input.</summary>
        public void RestartPrimitive ()
        {
            IPrimitiveCommandEvents primitive = s_primitive;
            if (null == primitive)
                return;
            primitive.Cleanup ();
            primitive.Start ();
        }

        /// <summary>Ends the active primitive: it is cleaned up and gets no more input.</summary>
        public void StartDefaultCommand ()
        {
            IPrimitiveCommandEvents previous = s_primitive;
            s_primitive = null;
            if (null != previous)
                previous.Cleanup ();
            EndLocate ();
        }

        private static ILocateCommandEvents s_locate;
        private static bool s_dynamics;

        /// <summary>Starts a locate command: each queued data point locates the element under it in the active model;
        /// the command's filter accepts it or not, and an accepted one goes to Accept. None there: LocateFailed.</summary>
        public void StartLocate (ILocateCommandEvents locate)
        {
            IPrimitiveCommandEvents previous = s_primitive;
            s_primitive = null;
            if (null != previous)
                previous.Cleanup ();
            EndLocate ();
            s_locate = locate;
            Bentley.Internal.MicroStation.PlacementCommand.Start (locate.GetType ().Name, "", OnLocateDynamics, OnLocateDataPoint, () => { if (null != s_locate) s_locate.LocateReset (); });
            locate.Start ();
        }

        private static void EndLocate ()
        {
            ILocateCommandEvents previous = s_locate;
            s_locate = null;
            s_dynamics = false;
            if (null != previous)
                previous.Cleanup ();
        }

        private static bool OnLocateDynamics (DPoint3d point)
        {
            Point3d p = ToPoint3d (point);
            if (null != s_locate && s_dynamics)
                s_locate.Dynamics (ref p, new View (Bentley.Internal.MicroStation.CadInputQueue.CadInput.LastDataPointView), MsdDrawingMode.Temporary);
            return false;
        }

        private static bool OnLocateDataPoint (DPoint3d point)
        {
            ILocateCommandEvents locate = s_locate;
            if (null == locate)
                return true;
            Point3d p = ToPoint3d (point);
            View view = new View (Bentley.Internal.MicroStation.CadInputQueue.CadInput.LastDataPointView);
            Element[] elements = Candidates (Bentley.Internal.MicroStation.ModelReference.Active, p);
            if (0 == elements.Length)
            {
                locate.LocateFailed ();
                return s_locate != locate;
            }
            // As the host does: an element the filter refuses gives way to the next one under the point.
            foreach (Element element in elements)
            {
                bool accepted = true;
                locate.LocateFilter (element, ref p, ref accepted);
                if (accepted && s_locate == locate)
                    locate.Accept (element, ref p, view);
                if (accepted || s_locate != locate)
                    break;
            }
            return s_locate != locate;
        }

        /// <summary>The element of the active model nearest the point (master units), within half a master unit; null for
        /// none. A cell is found by its range.</summary>
        public Element LocateElement (ref Point3d point, View view, bool readOnly = true)
        {
            return LocateElement (Bentley.Internal.MicroStation.ModelReference.Active, point);
        }

        /// <summary>The element of the model nearest the point (the model's master units), within half a master unit.</summary>
        internal static Element LocateElement (Bentley.Internal.MicroStation.ModelReference model, Point3d point)
        {
            return Candidates (model, point).FirstOrDefault ();
        }

        /// <summary>The elements of the model within half a master unit of the point, nearest (the last of equals) first.</summary>
        private static Element[] Candidates (Bentley.Internal.MicroStation.ModelReference model, Point3d point)
        {
            const double tolerance = 0.5;
            ElementScanCriteria visible = new ElementScanCriteria ();
            visible.IncludeOnlyVisible ();
            Element[] elements = new ModelReference (model).Scan (visible).BuildArrayFromContents ();
            return elements.Select ((e, i) => new { e, i, d = Distance (e, point) }).Where (c => c.d <= tolerance).OrderBy (c => c.d).ThenByDescending (c => c.i).Select (c => c.e).ToArray ();
        }

        public Element LocateElement (Point3d point, View view, bool readOnly = true)
        {
            return LocateElement (ref point, view, readOnly);
        }

        private static double Distance (Element element, Point3d point)
        {
            if (element is CellElement)
            {
                // As the host does: a cell is located by its components' geometry (its range only when it has none).
                double nearest = double.MaxValue;
                ElementEnumerator components = ((CellElement)element).GetSubElements ();
                while (components.MoveNext ())
                    nearest = System.Math.Min (nearest, Distance (components.Current, point));
                if (nearest < double.MaxValue)
                    return nearest;
                return element.Range.Contains (point) ? 0 : double.MaxValue;
            }
            TraversableElement traversable = element as TraversableElement;
            Point3d[] vertices = null != traversable ? traversable.GetVertices () : element.StoredVertices ();
            double best = double.MaxValue;
            for (int i = 0; i < vertices.Length; i++)
            {
                best = System.Math.Min (best, Hypot (vertices[i].X - point.X, vertices[i].Y - point.Y));
                if (0 == i || null == traversable)
                    continue;
                Point3d foot = InteropPolyline.Foot (vertices[i - 1], vertices[i], point);
                best = System.Math.Min (best, Hypot (foot.X - point.X, foot.Y - point.Y));
            }
            return best;
        }

        private static double Hypot (double x, double y)
        {
            return System.Math.Sqrt (x * x + y * y);
        }

        /// <summary>A locate command's dynamics run from here on (after each point is shown).</summary>
        public void StartDynamics ()
        {
            s_dynamics = true;
        }

        public void StopDynamics ()
        {
            s_dynamics = false;
        }

        /// <summary>Snapping, cursors: nothing to show without a drawing engine.</summary>
        public void EnableAccuSnap ()
        {
        }

        public void SetLocateCursor ()
        {
        }

        public void SetDefaultCursor ()
        {
        }

        /// <summary>The view of the last data point.</summary>
        public View LastView ()
        {
            return new View (System.Math.Max (1, Bentley.Internal.MicroStation.CadInputQueue.CadInput.LastDataPointView));
        }

        private static bool OnDynamics (DPoint3d point)
        {
            Point3d p = ToPoint3d (point);
            if (null != s_primitive)
                s_primitive.Dynamics (ref p, new View (Bentley.Internal.MicroStation.CadInputQueue.CadInput.LastDataPointView), MsdDrawingMode.Temporary);
            return false;
        }

        private static bool OnDataPoint (DPoint3d point)
        {
            IPrimitiveCommandEvents primitive = s_primitive;
            if (null == primitive)
                return true;
            Point3d p = ToPoint3d (point);
            primitive.DataPoint (ref p, new View (Bentley.Internal.MicroStation.CadInputQueue.CadInput.LastDataPointView));
            return s_primitive != primitive;
        }

        /// <summary>A data point of the active model (units of resolution) as the object model has it (master units).</summary>
        private static Point3d ToPoint3d (DPoint3d point)
        {
            return Point3d.FromUors (point, Bentley.Internal.MicroStation.ModelReference.Active);
        }
    }
}
