// The host C API functions and data the module's C++ glue called.
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlModelRef_is3D(Bentley.Ustn.DgnModelRef* modelRef);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.Ustn.DgnModelRef* mdlModelRef_getActive();

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double mdlModelRef_getUorPerMeter(Bentley.Ustn.DgnModelRef* modelRef);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double mdlModelRef_getUorPerMaster(Bentley.Ustn.DgnModelRef* modelRef);

    // The C runtime's clock(): milliseconds since the process started.
    internal static int clock()
    {
        return (int)(System.DateTime.Now - System.Diagnostics.Process.GetCurrentProcess().StartTime).TotalMilliseconds;
    }

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlUndo_startGroup();

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlUndo_endGroup();

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlUndo_mark();

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlState_restartCurrentCommandNoHome();

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern byte* mdlSystem_getModes();

    // The host's modes block (mgds_modes); byte 6 is set in a host that publishes no designs.
    internal static byte* mgds_modesP
    {
        get { return mdlSystem_getModes(); }
    }

    // The add-in's native half: the display style event handler it registers at start (AddDisplayStyleHandler) and removes at unload
    // (RemoveDisplayStyleHandler of the handler GetDisplayStyleHandler returns). The stand-in host raises no display style events, so none is kept.
    internal static void* GetDisplayStyleHandler() { return null; }

    internal static void RemoveDisplayStyleHandler(void* handler) { }

    internal static void AddDisplayStyleHandler() { }
}
