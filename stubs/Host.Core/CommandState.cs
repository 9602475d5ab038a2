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
        /// the command's filter accepts it or not, and an accepted one goes to Accept (with the next data point when
        /// that snaps from this one). None there: LocateFailed.</summary>
        public void StartLocate (ILocateCommandEvents locate)
        {
            IPrimitiveCommandEvents previous = s_primitive;
            s_primitive = null;
            if (null != previous)
                previous.Cleanup ();
            EndLocate ();
            s_locate = locate;
            Bentley.Internal.MicroStation.PlacementCommand.Start (locate.GetType ().Name, "", OnLocateDynamics, OnLocateDataPoint, () => { s_identified = null; if (null != s_locate) s_locate.LocateReset (); });
            locate.Start ();
        }

        private static void EndLocate ()
        {
            ILocateCommandEvents previous = s_locate;
            s_locate = null;
            s_dynamics = false;
            s_accuSnap = false;
            s_identified = null;
            s_previous = null;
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
            if (null != s_identified)
            {
                // The accept data point of the element located before, on the snap point of the element under it.
                Element identified = s_identified;
                s_identified = null;
                if (0 != elements.Length)
                    p = Snap (elements[0], p);
                locate.Accept (identified, ref p, view);
                return s_locate != locate;
            }
            if (0 == elements.Length)
            {
                locate.LocateFailed ();
                return s_locate != locate;
            }
            // As the host does: an element the filter refuses gives way to the next one under the point.
            foreach (Element element in elements)
            {
                bool accepted = true;
                Point3d snapped = Snap (element, p);
                locate.LocateFilter (element, ref snapped, ref accepted);
                // A snap from the previous data point (perpendicular, tangency) is made by the accept data point, as in
                // the host: the located element waits for it.
                if (accepted && s_locate == locate && s_accuSnap && ("PERPENDICULAR" == s_snapMode || "TANGENCY" == s_snapMode))
                {
                    s_identified = element;
                    s_previous = snapped;
                }
                else if (accepted && s_locate == locate)
                    locate.Accept (element, ref snapped, view);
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

        private static string s_snapMode;
        private static bool s_accuSnap;
        private static Element s_identified;
        private static Point3d? s_previous;

        /// <summary>The host's LOCK SNAP mode keyin: the snap of later data points (the stand-in snaps perpendicular,
        /// tangency and midpoint; another mode, none).</summary>
        internal static void LockSnap (string mode)
        {
            s_snapMode = mode.ToUpperInvariant ();
        }

        /// <summary>The active command's data points that locate an element snap to it by the locked snap mode.</summary>
        public void EnableAccuSnap ()
        {
            s_accuSnap = true;
        }

        /// <summary>
        /// The point the locked snap gives on the element under the point, when the command enabled AccuSnap:
        /// perpendicular, the foot from the command's previous data point on the line of the segment nearest the point;
        /// midpoint, that segment's middle; tangency, see Tangent. Else the point itself.
        /// </summary>
        private static Point3d Snap (Element element, Point3d point)
        {
            if (!s_accuSnap || element is CellElement)
                return point;
            if ("TANGENCY" == s_snapMode)
                return null == s_previous ? point : Tangent (element, s_previous.Value, point);
            TraversableElement traversable = element as TraversableElement;
            if (null == traversable || element is ArcElement || element is EllipseElement || !("MIDPOINT" == s_snapMode || "PERPENDICULAR" == s_snapMode && null != s_previous))
                return point;
            Point3d[] v = traversable.GetVertices ();
            if (v.Length < 2)
                return point;
            int i = Enumerable.Range (1, v.Length - 1).OrderBy (n => { Point3d f = InteropPolyline.Foot (v[n - 1], v[n], point); return Hypot (f.X - point.X, f.Y - point.Y); }).First ();
            double dx = v[i].X - v[i - 1].X, dy = v[i].Y - v[i - 1].Y, length = dx * dx + dy * dy;
            double t = "MIDPOINT" == s_snapMode ? 0.5 : 0 == length ? 0 : ((s_previous.Value.X - v[i - 1].X) * dx + (s_previous.Value.Y - v[i - 1].Y) * dy) / length;
            return new Point3d { X = v[i - 1].X + t * dx, Y = v[i - 1].Y + t * dy, Z = v[i - 1].Z + t * (v[i].Z - v[i - 1].Z) };
        }

        /// <summary>The tangent point from a point outside a circle or circular arc, the one of the two nearer the data
        /// point; else the data point.</summary>
        private static Point3d Tangent (Element element, Point3d from, Point3d point)
        {
            ArcElement arc = element as ArcElement;
            EllipseElement circle = element as EllipseElement;
            if ((null == arc || !arc.IsCircular) && (null == circle || circle.PrimaryRadius != circle.SecondaryRadius))
                return point;
            Point3d center = null != arc ? arc.CenterPoint : circle.CenterPoint;
            double radius = null != arc ? arc.PrimaryRadius : circle.PrimaryRadius, d = Hypot (from.X - center.X, from.Y - center.Y);
            if (d <= radius)
                return point;
            double direction = System.Math.Atan2 (from.Y - center.Y, from.X - center.X), turn = System.Math.Acos (radius / d);
            return new[] { direction + turn, direction - turn }.Select (a => new Point3d { X = center.X + radius * System.Math.Cos (a), Y = center.Y + radius * System.Math.Sin (a), Z = center.Z })
                .OrderBy (p => Hypot (p.X - point.X, p.Y - point.Y)).First ();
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
