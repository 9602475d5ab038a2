// Stand-in for the host program: the command state of native code (mdlState_startPrimitive). While a native primitive
// is active, each queued data point is given to its dynamics function (type 4, draw mode 3: temporary display) and then
// to its data point function (type 0) in the coordinates of the point, view 0; a reset goes to its reset function
// (type 1).
using System;
using System.Runtime.InteropServices;
using Bentley.Geometry;

namespace Bentley.Internal.MicroStation
{
    public static unsafe class NativeCommandState
    {
        private delegate void StateHook (int started);

        private static readonly StateHook s_hook = OnState;

        [DllImport ("ustation")]
        private static extern void standin_setStateHook (StateHook hook);

        [DllImport ("ustation")]
        private static extern IntPtr standin_stateFunction (int type);

        [DllImport ("ustation")]
        private static extern void standin_callPointFunction (IntPtr function, DPoint3d* point, int view);

        [DllImport ("ustation")]
        private static extern void standin_callDynamicsFunction (IntPtr function, DPoint3d* point, int view, int drawMode);

        [DllImport ("ustation")]
        private static extern void standin_callResetFunction (IntPtr function);

        /// <summary>Lets native primitives receive the queued data points.</summary>
        public static void Install ()
        {
            standin_setStateHook (s_hook);
        }

        private static void OnState (int started)
        {
            if (0 != started)
                PlacementCommand.Start ("Native command", "Enter data point", OnDynamics, OnDataPoint, OnReset);
        }

        private static bool OnDynamics (DPoint3d point)
        {
            IntPtr function = standin_stateFunction (4);
            if (IntPtr.Zero != function)
                standin_callDynamicsFunction (function, &point, 0, 3);
            return false;
        }

        private static void OnReset ()
        {
            standin_callResetFunction (standin_stateFunction (1));
        }

        /// <summary>The primitive stays active (it restarts itself) until the default command clears its functions.</summary>
        private static bool OnDataPoint (DPoint3d point)
        {
            IntPtr function = standin_stateFunction (0);
            if (IntPtr.Zero == function)
                return true;
            standin_callPointFunction (function, &point, 0);
            return IntPtr.Zero == standin_stateFunction (0);
        }
    }
}
