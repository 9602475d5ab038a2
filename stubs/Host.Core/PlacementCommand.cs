// Stand-in for the host program: a placement (primitive) command. While it is active each queued data point is shown
// to it (dynamics) and then accepted; an accepted point ends it.
using System;
using Bentley.Geometry;

namespace Bentley.Internal.MicroStation
{
    public static class PlacementCommand
    {
        private static Func<DPoint3d, bool> s_onDynamics, s_onDataPoint;
        private static Action s_onReset;
        private static int s_starts;

        /// <summary>Starts the command, replacing any active one, and shows its name and prompt.</summary>
        public static void Start (string name, string prompt, Func<DPoint3d, bool> onDynamics, Func<DPoint3d, bool> onDataPoint, Action onReset = null)
        {
            s_onDynamics = onDynamics;
            s_onDataPoint = onDataPoint;
            s_onReset = onReset;
            s_starts++;
            Console.Out.WriteLine (name + " > " + prompt);
        }

        public static bool IsActive { get { return null != s_onDataPoint; } }

        /// <summary>Ends the active command (the host's default command takes over): it gets no more input.</summary>
        internal static void End ()
        {
            s_onDynamics = s_onDataPoint = null;
            s_onReset = null;
        }

        /// <summary>Gives a reset (the user's right click) to the active command; false when none takes one.</summary>
        internal static bool Reset ()
        {
            Action onReset = null != s_onDataPoint ? s_onReset : null;
            if (null == onReset)
                return false;
            onReset ();
            return true;
        }

        /// <summary>Gives the data point (units of resolution) to the active command; false when none is active.</summary>
        internal static bool DataPoint (DPoint3d point)
        {
            Func<DPoint3d, bool> onDataPoint = s_onDataPoint;
            if (null == onDataPoint)
                return false;
            s_onDynamics (point);
            int starts = s_starts;
            // A command the point started (the point's command ending) stays active.
            if (onDataPoint (point) && starts == s_starts)
                s_onDynamics = s_onDataPoint = null;
            return true;
        }
    }
}
