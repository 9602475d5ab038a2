internal static partial class Module1
{
    [System.Runtime.InteropServices.DllImport("ustation.dll", EntryPoint = "mdlSystem_getCurrMdlDesc", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe mdlDesc* mdlSystem_getCurrMdlDesc();

    /// <summary>
    /// Returns the cached ANSI copy of the string held by the handle at offset 8, or zero when the
    /// byte at offset 4 is nonzero.
    /// </summary>
    internal static unsafe nint ToHGlobalAnsi(Bentley.Interop.ScopedString* p0)
    {
        if (0 != ((sbyte*)p0)[4])
        {
            return System.IntPtr.Zero;
        }
        // The int at offset 12 caches the unmanaged buffer, so the string is marshalled only on
        // the first call and later calls return the same pointer.
        if (0 == ((int*)p0)[3])
        {
            nint nint1 = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(GetHandleTarget((o*)((byte*)p0 + 8)));
            ((int*)p0)[3] = (int)nint1;
        }
        return (nint)((int*)p0)[3];
    }

    /// <summary>
    /// Same rule as ToHGlobalAnsi: null when the byte at offset 4 is nonzero, otherwise a pointer
    /// to the cached buffer.
    /// </summary>
    internal static unsafe sbyte* ToAnsiString(Bentley.Interop.ScopedString* p0)
    {
        if (0 != ((sbyte*)p0)[4])
        {
            return (sbyte*)null;
        }
        nint nint1 = ToHGlobalAnsi(p0);
        void* pointer = ((System.IntPtr)nint1).ToPointer();
        return (sbyte*)pointer;
    }

    /// <summary>
    /// Builds the four images keyed for GCSSelectionPanel; library, favorites and group nodes all
    /// share the closed folder icon.
    /// </summary>
    internal static System.Windows.Forms.ImageList CreateImageList()
    {
        System.Windows.Forms.ImageList imageList1 = new System.Windows.Forms.ImageList();
        System.Windows.Forms.ImageList.ImageCollection images1 = imageList1.Images;
        // All icons are requested at the list's own image size so they fit without rescaling.
        System.Drawing.Size imageSize1 = imageList1.ImageSize;
        // Depth must be set before images are added, since changing ColorDepth afterwards clears
        // the collection.
        imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
        Bentley.Internal.MicroStation.Icon icon1 = new Bentley.Internal.MicroStation.Icon("FolderClosed", (Bentley.Internal.MicroStation.IconType)1464427374, (Bentley.Internal.MicroStation.IconStyle)0, (Bentley.Internal.MicroStation.ColorIndex)(-1), ref imageSize1);
        Bentley.Internal.MicroStation.Icon icon2 = new Bentley.Internal.MicroStation.Icon("FolderClosed", (Bentley.Internal.MicroStation.IconType)1464427374, (Bentley.Internal.MicroStation.IconStyle)0, (Bentley.Internal.MicroStation.ColorIndex)(-1), ref imageSize1);
        Bentley.Internal.MicroStation.Icon icon3 = new Bentley.Internal.MicroStation.Icon("FolderClosed", (Bentley.Internal.MicroStation.IconType)1464427374, (Bentley.Internal.MicroStation.IconStyle)0, (Bentley.Internal.MicroStation.ColorIndex)(-1), ref imageSize1);
        Bentley.Internal.MicroStation.Icon icon4 = new Bentley.Internal.MicroStation.Icon("GeoCoord", (Bentley.Internal.MicroStation.IconType)1464427374, (Bentley.Internal.MicroStation.IconStyle)0, (Bentley.Internal.MicroStation.ColorIndex)(-1), ref imageSize1);
        images1.Add(Bentley.GeoCoordinates.GCSSelectionPanel.LibraryImageKey, icon1.GetIcon());
        images1.Add(Bentley.GeoCoordinates.GCSSelectionPanel.FavoritesImageKey, icon2.GetIcon());
        images1.Add(Bentley.GeoCoordinates.GCSSelectionPanel.GroupImageKey, icon3.GetIcon());
        images1.Add(Bentley.GeoCoordinates.GCSSelectionPanel.GCSImageKey, icon4.GetIcon());
        // The icon wrappers are disposed after GetIcon has handed their images to the list.
        if (null != icon1)
        {
            ((System.IDisposable)icon1).Dispose();
        }
        if (null != icon2)
        {
            ((System.IDisposable)icon2).Dispose();
        }
        if (null != icon3)
        {
            ((System.IDisposable)icon3).Dispose();
        }
        if (null != icon4)
        {
            ((System.IDisposable)icon4).Dispose();
        }
        return imageList1;
    }

    /// <summary>
    /// Returns true only when the dialog closes with OK; the coordinate system wraps the caller's
    /// pointer and is disposed before returning.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ShowGCSPropertiesDialog(void* baseGCSP, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool editCSMapData, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool editNonCSMapData)
    {
        nint nint1 = new System.IntPtr(baseGCSP);
        Bentley.GeoCoordinates.BaseGeoCoordinateSystem baseGeoCoordinateSystem1 = new Bentley.GeoCoordinates.BaseGeoCoordinateSystem(nint1);
        // CanEdit is only ever turned on here, never off, so a false flag leaves the wrapper's own
        // setting.
        if (editCSMapData)
        {
            baseGeoCoordinateSystem1.CanEdit = true;
        }
        Bentley.MicroStation.WinForms.Adapter adapter1 = new Bentley.MicroStation.WinForms.Adapter();
        adapter1.Modal = true;
        ((System.Windows.Forms.Control)adapter1).Name = "GCSProperties";
        ((System.Windows.Forms.Form)adapter1).Text = Bentley.GeoCoordinates.GeoCoordinateLocalization.GetLocalizedString("GCSProperties");
        // The contents object fills the form as a side effect, so the instance need not be kept.
        new Bentley.GeoCoordinates.PropertiesFormContents((System.Windows.Forms.Form)adapter1, baseGeoCoordinateSystem1, editCSMapData, true, editNonCSMapData);
        // Ties the dialog's lifetime to the add-in instance, using the form name as its
        // identifier.
        adapter1.AttachAsTopLevelForm((Bentley.ResourceManagement.IMatchLifetime)Bentley.GeoCoordinates.GCSAddIn.Instance, true, ((System.Windows.Forms.Control)adapter1).Name);
        System.Windows.Forms.DialogResult dialogResult1 = ((System.Windows.Forms.Form)adapter1).ShowDialog();
        if (null != adapter1)
        {
            ((System.IDisposable)adapter1).Dispose();
        }
        if (null != baseGeoCoordinateSystem1)
        {
            ((System.IDisposable)baseGeoCoordinateSystem1).Dispose();
        }
        return System.Windows.Forms.DialogResult.OK == dialogResult1;
    }

    internal static void ShowDefaultReprojectionSettings()
    {
        using (Bentley.GeoCoordinates.DefaultReprojectionSettingsForm defaultReprojectionSettingsForm1 = new Bentley.GeoCoordinates.DefaultReprojectionSettingsForm())
        {
            // Settings are saved only on OK; any other result discards the user's changes.
            if (System.Windows.Forms.DialogResult.OK == ((System.Windows.Forms.Form)defaultReprojectionSettingsForm1).ShowDialog())
            {
                defaultReprojectionSettingsForm1.SaveSettings();
            }
        }
    }

    /// <summary>
    /// Copies the native argv into managed strings and loads the add-in with the current MDL
    /// descriptor; argumentCount of zero yields an empty array.
    /// </summary>
    internal static unsafe void LoadAddIn(int argumentCount, sbyte** arguments)
    {
        int num1;
        string[] string1 = new string[argumentCount];
        for (num1 = 0; num1 < argumentCount; ++num1)
        {
            string1[num1] = System.Runtime.InteropServices.Marshal.PtrToStringAnsi((nint)arguments[num1]);
        }
        nint nint1 = (nint)(void*)mdlSystem_getCurrMdlDesc();
        Bentley.MicroStation.AddIn.Load(string1, nint1);
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe o* AllocHandle(o* p0)
    {
        // The handle starts with no target; SetHandleTarget fills it later, and the int at offset
        // 0 holds it.
        nint nint1 = (nint)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        ((int*)p0)[0] = (int)nint1;
        return p0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHandle(o* p0)
    {
        nint nint1 = new System.IntPtr(((int*)p0)[0]);
        System.Runtime.InteropServices.GCHandle gCHandle1 = (System.Runtime.InteropServices.GCHandle)nint1;
        // The slot is zeroed after freeing so a later read sees no handle rather than a stale one.
        gCHandle1.Free();
        ((int*)p0)[0] = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe o* SetHandleTarget(o* p0, string p1)
    {
        nint nint1 = new System.IntPtr(((int*)p0)[0]);
        System.Runtime.InteropServices.GCHandle gCHandle1 = (System.Runtime.InteropServices.GCHandle)nint1;
        gCHandle1.Target = p1;
        return p0;
    }

    internal static unsafe string GetHandleTarget(o* p0)
    {
        nint nint1 = new System.IntPtr(((int*)p0)[0]);
        System.Runtime.InteropServices.GCHandle gCHandle1 = (System.Runtime.InteropServices.GCHandle)nint1;
        return (string)gCHandle1.Target;
    }
}
