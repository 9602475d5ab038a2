// Stand-in for the host program's C API: a view's viewport, a native block holding its view number. There is no
// drawing engine: regenerating a section or the coordinate system leaves nothing to redraw.
using System.Runtime.InteropServices;

[StructLayout (LayoutKind.Sequential)]
public unsafe struct Viewport
{
    public int ViewNumber;

    private static readonly System.Collections.Generic.HashSet<System.Tuple<System.IntPtr, int>> s_hiddenHudMarkerCategories = new System.Collections.Generic.HashSet<System.Tuple<System.IntPtr, int>> ();

    /// <summary>Whether the view shows the markers of the category (every category shows until hidden).</summary>
    public static bool IsHUDMarkerFromCategoryEnabled (HUDMarkerCategory* category, int viewNumber)
    {
        return null != category && !s_hiddenHudMarkerCategories.Contains (System.Tuple.Create ((System.IntPtr) category, viewNumber));
    }

    public static void SetHUDMarkerFromCategoryEnabled (HUDMarkerCategory* category, int viewNumber, bool enabled)
    {
        System.Tuple<System.IntPtr, int> key = System.Tuple.Create ((System.IntPtr) category, viewNumber);
        if (enabled)
            s_hiddenHudMarkerCategories.Remove (key);
        else
            s_hiddenHudMarkerCategories.Add (key);
    }

    public static void DoForceSectionUpdateProcedure (Viewport* viewport, bool undoInformation, bool viewAttributeDialogInitiated)
    {
    }

    public static void UpdateCoordinateSystem (void* coordinateFrame, int viewPort, bool synchLocksToOthers, MstnDrawMode drawMode, int flags,
                                               bool enableUpdate, bool ignoreQVId, bool ignoreLayer, bool updateViewSettings)
    {
    }
}
