namespace Bentley.DesignExplorer.ElementExplorer
{
    /// <summary>
    /// Native record of a design-links picker: eight bytes, the picker's handle at offset 4 (see Module1).
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
    public struct DesignLinksPickerRef
    {
    }

    /// <summary>
    /// Native record of a target-picker state: its handle at the start.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
    public struct TargetPickerStateRef
    {
    }

    /// <summary>
    /// Native record of a design-links target picker: its handle at the start.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
    public struct DesignLinksTargetPickerRef
    {
    }

    /// <summary>
    /// Native menu item of an element's context menu; Module1.SetMenuItemData writes its fields at fixed offsets
    /// up to the icon owner at byte 132.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 136)]
    public struct NavElementNativeMenu
    {
    }

    /// <summary>
    /// Native view context that collects the elements visited in the views.
    /// </summary>
    public struct FindElemsContext
    {
    }
}
