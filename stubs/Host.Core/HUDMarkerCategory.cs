// Stand-in for the host program's C API: a category of the markers drawn over views, a native block: its name and
// icon name (UTF-16, zero-ended) and its sub-categories. The session's categories hang under one root
// (WorkingSettings.HUDMarkers); each view may hide categories (Viewport.IsHUDMarkerFromCategoryEnabled).
using System;
using System.Runtime.InteropServices;

[StructLayout (LayoutKind.Sequential)]
public unsafe struct HUDMarkerCategory
{
    public char* Name;
    public char* IconName;
    public int ChildCount;
    public HUDMarkerCategory** Children;

    /// <summary>A new category in native memory, without sub-categories.</summary>
    public static HUDMarkerCategory* Create (string name, string iconName)
    {
        HUDMarkerCategory* category = (HUDMarkerCategory*) Marshal.AllocHGlobal (sizeof (HUDMarkerCategory));
        category->Name = (char*) Marshal.StringToHGlobalUni (name ?? string.Empty);
        category->IconName = (char*) Marshal.StringToHGlobalUni (iconName ?? string.Empty);
        category->ChildCount = 0;
        category->Children = null;
        return category;
    }

    /// <summary>Hangs a category under this one.</summary>
    public static void AddChild (HUDMarkerCategory* parent, HUDMarkerCategory* child)
    {
        HUDMarkerCategory** children = (HUDMarkerCategory**) Marshal.AllocHGlobal ((parent->ChildCount + 1) * sizeof (IntPtr));
        for (int i = 0; i < parent->ChildCount; i++)
            children[i] = parent->Children[i];
        children[parent->ChildCount] = child;
        if (null != parent->Children)
            Marshal.FreeHGlobal ((IntPtr) parent->Children);
        parent->Children = children;
        parent->ChildCount++;
    }
}
