// Stand-in for the host program's C API: a view's viewport, a native block holding its view number. There is no
// drawing engine: regenerating a section or the coordinate system leaves nothing to redraw.
using System.Runtime.InteropServices;

[StructLayout (LayoutKind.Sequential)]
public unsafe struct Viewport
{
    public int ViewNumber;

    public static void DoForceSectionUpdateProcedure (Viewport* viewport, bool undoInformation, bool viewAttributeDialogInitiated)
    {
    }

    public static void UpdateCoordinateSystem (void* coordinateFrame, int viewPort, bool synchLocksToOthers, MstnDrawMode drawMode, int flags,
                                               bool enableUpdate, bool ignoreQVId, bool ignoreLayer, bool updateViewSettings)
    {
    }
}
