using System.Runtime.InteropServices;

namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// The host's application object, and the host's view calls (its C API) the view manager makes.
    /// </summary>
    public partial class Utilities
    {
        internal static Bentley.Interop.MicroStationDGN.Application ComApp
        {
            get { return Bentley.MicroStation.InteropServices.Utilities.ComApp; }
        }

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mdlWindow_getSelectedViewIndex();

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mdlView_updateSingle(int viewIndex);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mdlView_fit(int viewIndex, int options);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mdlView_turnOn(int viewIndex);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mdlView_turnOff(int viewIndex);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mdlView_isValidIndex(int viewIndex);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mdlView_isActive(int viewIndex);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern unsafe int mdlView_saveNamed(char* name, char* description, char* nameSpace, int viewIndex);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern unsafe int mdlView_attachNamed(char* name, char* nameSpace, int viewIndex);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mdlView_setModel(System.IntPtr modelRef, int viewIndex);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern unsafe int mdlView_setArea(int viewIndex, double* origin, double* delta);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern unsafe int mdlView_rotateToRMatrix(double* rotMatrix, int viewIndex);

        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern unsafe int mdlFence_define(double* points, int numPoints, int viewIndex, int display);
    }
}
