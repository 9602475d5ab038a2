// Stand-in for the host program's COM-style object model: the command state. A primitive command started here is
// the active placement command: each queued data point goes to its Dynamics and DataPoint; starting another command
// cleans the previous one up.
using Bentley.Geometry;

namespace Bentley.Interop.MicroStationDGN
{
    public class CommandState
    {
        private static IPrimitiveCommandEvents s_primitive;

        public void StartPrimitive (IPrimitiveCommandEvents primitive, bool onlyLocate)
        {
            IPrimitiveCommandEvents previous = s_primitive;
            s_primitive = primitive;
            if (null != previous)
                previous.Cleanup ();
            Bentley.Internal.MicroStation.PlacementCommand.Start (primitive.GetType ().Name, "", OnDynamics, OnDataPoint);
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

        private static Point3d ToPoint3d (DPoint3d point)
        {
            Point3d p;
            p.X = point.x;
            p.Y = point.y;
            p.Z = point.z;
            return p;
        }
    }
}
