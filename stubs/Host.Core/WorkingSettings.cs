// Stand-in for the host program's C API: the working settings of the session: the active coordinate frame and the
// viewports of its 8 views, native blocks kept for the session.
using System.Runtime.InteropServices;

public static unsafe class WorkingSettings
{
    private const int ViewCount = 8;
    private static readonly Viewport* s_viewports = (Viewport*) Marshal.AllocHGlobal (ViewCount * sizeof (Viewport));
    private static readonly void* s_coordinateFrame = (void*) Marshal.AllocHGlobal (64);

    static WorkingSettings ()
    {
        for (int i = 0; i < ViewCount; i++)
            s_viewports[i].ViewNumber = i;
    }

    private static readonly HUDMarkerCategory* s_hudMarkers = HUDMarkerCategory.Create (string.Empty, string.Empty);

    /// <summary>The root of the session's marker categories (it has no name of its own).</summary>
    public static HUDMarkerCategory* HUDMarkers
    {
        get { return s_hudMarkers; }
    }

    public static void* GetActiveMSCoordFrameP ()
    {
        return s_coordinateFrame;
    }

    /// <summary>The viewport of the view, null for a view number out of range.</summary>
    public static Viewport* GetViewport (void* coordinateFrame, int viewPort)
    {
        return (viewPort < 0 || viewPort >= ViewCount) ? null : s_viewports + viewPort;
    }
}
