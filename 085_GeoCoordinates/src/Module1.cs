internal static partial class Module1
{
    /// <summary>
    /// Imports the native routine that returns the current MDL descriptor; LoadAddIn passes its
    /// address on as an integer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", EntryPoint = "mdlSystem_getCurrMdlDesc", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe mdlDesc* mdlSystem_getCurrMdlDesc();

    /// <summary>
    /// Returns zero when the byte at offset 4 is nonzero. Otherwise the int at index 3 (byte offset
    /// 12) acts as a cache: while it is zero, the string held by the handle slot at byte offset 8
    /// is copied with StringToHGlobalAnsi and the buffer address is stored there as an int. Later
    /// calls return that same buffer without allocating again.
    /// </summary>
    internal static unsafe nint ToHGlobalAnsi(Bentley.Interop.ScopedString* scopedString)
    {
        if (0 != ((sbyte*)scopedString)[4])
        {
            return System.IntPtr.Zero;
        }
        if (0 == ((int*)scopedString)[3])
        {
            nint buffer = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(GetHandleTarget((StringRoot*)((byte*)scopedString + 8)));
            ((int*)scopedString)[3] = (int)buffer;
        }
        return ((int*)scopedString)[3];
    }

    /// <summary>
    /// Uses the same offset-4 check, returning null instead of zero, then goes through
    /// ToHGlobalAnsi, so repeated calls on one scoped string yield the same cached buffer.
    /// </summary>
    internal static unsafe sbyte* ToAnsiString(Bentley.Interop.ScopedString* scopedString)
    {
        if (0 != ((sbyte*)scopedString)[4])
        {
            return (sbyte*)null;
        }
        nint buffer = ToHGlobalAnsi(scopedString);
        void* pointer = ((System.IntPtr)buffer).ToPointer();
        return (sbyte*)pointer;
    }

    /// <summary>
    /// Builds a 32-bit-colour image list with four entries keyed by the GCSSelectionPanel image
    /// keys. The library, favourites and group entries all use the same "FolderClosed" icon, and
    /// the GCS entry uses "GeoCoord".
    /// </summary>
    internal static System.Windows.Forms.ImageList CreateImageList()
    {
        System.Windows.Forms.ImageList imageList = new System.Windows.Forms.ImageList();
        System.Windows.Forms.ImageList.ImageCollection images = imageList.Images;
        // imageSize is passed by ref to each Icon constructor, so each icon receives whatever
        // value the previous constructor left there, starting from the list's default size.
        System.Drawing.Size imageSize = imageList.ImageSize;
        imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
        Bentley.Internal.MicroStation.Icon libraryIcon = new Bentley.Internal.MicroStation.Icon("FolderClosed", (Bentley.Internal.MicroStation.IconType)1464427374, 0, (Bentley.Internal.MicroStation.ColorIndex)(-1), ref imageSize);
        Bentley.Internal.MicroStation.Icon favoritesIcon = new Bentley.Internal.MicroStation.Icon("FolderClosed", (Bentley.Internal.MicroStation.IconType)1464427374, 0, (Bentley.Internal.MicroStation.ColorIndex)(-1), ref imageSize);
        Bentley.Internal.MicroStation.Icon groupIcon = new Bentley.Internal.MicroStation.Icon("FolderClosed", (Bentley.Internal.MicroStation.IconType)1464427374, 0, (Bentley.Internal.MicroStation.ColorIndex)(-1), ref imageSize);
        Bentley.Internal.MicroStation.Icon gcsIcon = new Bentley.Internal.MicroStation.Icon("GeoCoord", (Bentley.Internal.MicroStation.IconType)1464427374, 0, (Bentley.Internal.MicroStation.ColorIndex)(-1), ref imageSize);
        images.Add(Bentley.GeoCoordinates.GCSSelectionPanel.LibraryImageKey, libraryIcon.GetIcon());
        images.Add(Bentley.GeoCoordinates.GCSSelectionPanel.FavoritesImageKey, favoritesIcon.GetIcon());
        images.Add(Bentley.GeoCoordinates.GCSSelectionPanel.GroupImageKey, groupIcon.GetIcon());
        images.Add(Bentley.GeoCoordinates.GCSSelectionPanel.GCSImageKey, gcsIcon.GetIcon());
        // The Icon wrappers are disposed only after their GetIcon results have been added to the
        // list.
        if (null != libraryIcon)
        {
            ((System.IDisposable)libraryIcon).Dispose();
        }
        if (null != favoritesIcon)
        {
            ((System.IDisposable)favoritesIcon).Dispose();
        }
        if (null != groupIcon)
        {
            ((System.IDisposable)groupIcon).Dispose();
        }
        if (null != gcsIcon)
        {
            ((System.IDisposable)gcsIcon).Dispose();
        }
        return imageList;
    }

    /// <summary>
    /// Wraps the native coordinate-system pointer and shows a modal properties dialog. It returns
    /// true only when the dialog closes with OK. Both the adapter and the wrapper are disposed
    /// before the result is compared.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ShowGCSPropertiesDialog(void* baseGCSP, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool editCSMapData, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool editNonCSMapData)
    {
        nint handle = new System.IntPtr(baseGCSP);
        Bentley.GeoCoordinates.BaseGeoCoordinateSystem coordinateSystem = new Bentley.GeoCoordinates.BaseGeoCoordinateSystem(handle);
        // Only editCSMapData turns on CanEdit; editNonCSMapData reaches only the form contents.
        if (editCSMapData)
        {
            coordinateSystem.CanEdit = true;
        }
        Bentley.MicroStation.WinForms.Adapter adapter = new Bentley.MicroStation.WinForms.Adapter();
        adapter.Modal = true;
        adapter.Name = "GCSProperties";
        adapter.Text = Bentley.GeoCoordinates.GeoCoordinateLocalization.GetLocalizedString("GCSProperties");
        // The contents object is not kept; it is handed the adapter, and its effect on the dialog
        // comes through that reference.
        new Bentley.GeoCoordinates.PropertiesFormContents(adapter, coordinateSystem, editCSMapData, true, editNonCSMapData);
        // The dialog is attached to the add-in instance under its own name "GCSProperties" before
        // being shown.
        adapter.AttachAsTopLevelForm(Bentley.GeoCoordinates.GCSAddIn.Instance, true, adapter.Name);
        System.Windows.Forms.DialogResult result = adapter.ShowDialog();
        if (null != adapter)
        {
            ((System.IDisposable)adapter).Dispose();
        }
        if (null != coordinateSystem)
        {
            ((System.IDisposable)coordinateSystem).Dispose();
        }
        return System.Windows.Forms.DialogResult.OK == result;
    }

    internal static void ShowDefaultReprojectionSettings()
    {
        // Settings are saved only on OK; any other result discards them, and the using block
        // disposes the form in both cases.
        using (Bentley.GeoCoordinates.DefaultReprojectionSettingsForm form = new Bentley.GeoCoordinates.DefaultReprojectionSettingsForm())
        {
            if (System.Windows.Forms.DialogResult.OK == form.ShowDialog())
            {
                form.SaveSettings();
            }
        }
    }

    /// <summary>
    /// Copies the native argc/argv pair into managed strings and then loads the add-in with the
    /// current MDL descriptor. For argumentCount 2, args holds two strings; for 0 it is empty; a
    /// negative count throws when the array is created.
    /// </summary>
    internal static unsafe void LoadAddIn(int argumentCount, sbyte** arguments)
    {
        int i;
        string[] args = new string[argumentCount];
        for (i = 0; i < argumentCount; ++i)
        {
            args[i] = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((nint)arguments[i]);
        }
        nint mdlDesc = (nint)(void*)mdlSystem_getCurrMdlDesc();
        Bentley.MicroStation.AddIn.Load(args, mdlDesc);
    }

    /// <summary>
    /// The slot's first int holds a GCHandle that is allocated here with no target. SetHandleTarget
    /// and GetHandleTarget may only be called between AllocHandle and FreeHandle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe StringRoot* AllocHandle(StringRoot* slot)
    {
        nint handleValue = (nint)System.Runtime.InteropServices.GCHandle.Alloc(null);
        ((int*)slot)[0] = (int)handleValue;
        return slot;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHandle(StringRoot* slot)
    {
        // After the release, the slot is zeroed. Converting that zero back into a GCHandle throws,
        // so a freed slot cannot be read again.
        nint handleValue = new System.IntPtr(((int*)slot)[0]);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Free();
        ((int*)slot)[0] = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe StringRoot* SetHandleTarget(StringRoot* slot, string target)
    {
        // The handle is rebuilt from the stored int on each call, so the slot itself is the only
        // state kept.
        nint handleValue = new System.IntPtr(((int*)slot)[0]);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        handle.Target = target;
        return slot;
    }

    internal static unsafe string GetHandleTarget(StringRoot* slot)
    {
        nint handleValue = new System.IntPtr(((int*)slot)[0]);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handleValue;
        // Returns null if no target was set after AllocHandle.
        return (string)handle.Target;
    }
}
