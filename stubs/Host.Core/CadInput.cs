// Stand-in for the host program: its input queue, fed as if the user entered the input. A queued data point is
// printed (in master units), kept as the last one, and given to the active placement command.
using System;
using Bentley.Geometry;

namespace Bentley.Internal.MicroStation.CadInputQueue
{
    public static class CadInput
    {
        /// <summary>The last data point queued (units of resolution); null before the first.</summary>
        public static DPoint3d? LastDataPoint { get; private set; }

        /// <summary>The view number (1 is the first view) of the last data point queued.</summary>
        public static int LastDataPointView { get; private set; }

        public static void SendDataPoint (DPoint3d point, int viewNumber)
        {
            LastDataPoint = point;
            LastDataPointView = viewNumber;
            ModelReference model = ModelReference.Active;
            Console.Out.WriteLine ("Data point: " + model.FormatCoordinate (point.x, false) + ", " + model.FormatCoordinate (point.y, false) + ", " + model.FormatCoordinate (point.z, false) + " (view " + viewNumber + ")");
            PlacementCommand.DataPoint (point);
        }
    }
}
