namespace Bentley.RasterManager
    {
    using System.Runtime.InteropServices;
    using Bentley.Ustn.Raster;

    /// <summary>
    /// The raster engine's accessors of the save-as settings record and its file type list.
    /// </summary>
    internal static unsafe class MtypesWrapperImport
        {
        [DllImport ("ustation.dll")]
        internal static extern uint getRasterSaveAsSettingsFileType (RasterSaveAsSettings* settings);

        [DllImport ("ustation.dll")]
        internal static extern void setRasterSaveAsSettingsFileType (RasterSaveAsSettings* settings, uint value);

        [DllImport ("ustation.dll")]
        internal static extern uint getRasterSaveAsSettingsColorMode (RasterSaveAsSettings* settings);

        [DllImport ("ustation.dll")]
        internal static extern void setRasterSaveAsSettingsColorMode (RasterSaveAsSettings* settings, uint value);

        [DllImport ("ustation.dll")]
        internal static extern uint getRasterSaveAsSettingsColorModeMask (RasterSaveAsSettings* settings);

        [DllImport ("ustation.dll")]
        internal static extern void setRasterSaveAsSettingsColorModeMask (RasterSaveAsSettings* settings, uint value);

        [DllImport ("ustation.dll")]
        internal static extern uint getRasterSaveAsSettingsCompression (RasterSaveAsSettings* settings);

        [DllImport ("ustation.dll")]
        internal static extern void setRasterSaveAsSettingsCompression (RasterSaveAsSettings* settings, uint value);

        [DllImport ("ustation.dll")]
        [return: MarshalAs (UnmanagedType.U1)]
        internal static extern bool getRasterSaveAsSettingsTiled (RasterSaveAsSettings* settings);

        [DllImport ("ustation.dll")]
        internal static extern void setRasterSaveAsSettingsTiled (RasterSaveAsSettings* settings, [MarshalAs (UnmanagedType.U1)] bool value);

        [DllImport ("ustation.dll")]
        [return: MarshalAs (UnmanagedType.U1)]
        internal static extern bool getRasterSaveAsSettingsResampled (RasterSaveAsSettings* settings);

        [DllImport ("ustation.dll")]
        internal static extern void setRasterSaveAsSettingsResampled (RasterSaveAsSettings* settings, [MarshalAs (UnmanagedType.U1)] bool value);

        [DllImport ("ustation.dll")]
        [return: MarshalAs (UnmanagedType.U1)]
        internal static extern bool getRasterSaveAsSettingsResampledEnableState (RasterSaveAsSettings* settings);

        [DllImport ("ustation.dll")]
        internal static extern void setRasterSaveAsSettingsResampledEnableState (RasterSaveAsSettings* settings, [MarshalAs (UnmanagedType.U1)] bool value);

        [DllImport ("ustation.dll")]
        [return: MarshalAs (UnmanagedType.U1)]
        internal static extern bool getRasterSaveAsSettingsReprojected (RasterSaveAsSettings* settings);

        [DllImport ("ustation.dll")]
        internal static extern void setRasterSaveAsSettingsReprojected (RasterSaveAsSettings* settings, [MarshalAs (UnmanagedType.U1)] bool value);

        [DllImport ("ustation.dll")]
        [return: MarshalAs (UnmanagedType.U1)]
        internal static extern bool getRasterSaveAsSettingsReprojectedEnableState (RasterSaveAsSettings* settings);

        [DllImport ("ustation.dll")]
        internal static extern void setRasterSaveAsSettingsReprojectedEnableState (RasterSaveAsSettings* settings, [MarshalAs (UnmanagedType.U1)] bool value);

        [DllImport ("ustation.dll")]
        internal static extern uint getRasterSaveAsSettingsMaxColor (RasterSaveAsSettings* settings);

        [DllImport ("ustation.dll")]
        internal static extern void setRasterSaveAsSettingsMaxColor (RasterSaveAsSettings* settings, uint value);

        [DllImport ("ustation.dll")]
        internal static extern uint getRasterSaveAsSettingsBackFillColor (RasterSaveAsSettings* settings);

        [DllImport ("ustation.dll")]
        internal static extern void setRasterSaveAsSettingsBackFillColor (RasterSaveAsSettings* settings, uint value);

        [DllImport ("ustation.dll")]
        internal static extern uint getRasterSaveAsSettingsSisterFileType (RasterSaveAsSettings* settings);

        [DllImport ("ustation.dll")]
        internal static extern void setRasterSaveAsSettingsSisterFileType (RasterSaveAsSettings* settings, uint value);

        [DllImport ("ustation.dll")]
        internal static extern RasterGCSInputSource getRasterSaveAsSettingsTakeGCSFrom (RasterSaveAsSettings* settings);

        [DllImport ("ustation.dll")]
        internal static extern void setRasterSaveAsSettingsTakeGCSFrom (RasterSaveAsSettings* settings, RasterGCSInputSource value);

        [DllImport ("ustation.dll")]
        [return: MarshalAs (UnmanagedType.U1)]
        internal static extern bool getRasterSaveAsSettingsTakeGCSFromEnableState (RasterSaveAsSettings* settings);

        [DllImport ("ustation.dll")]
        internal static extern void setRasterSaveAsSettingsTakeGCSFromEnableState (RasterSaveAsSettings* settings, [MarshalAs (UnmanagedType.U1)] bool value);

        [DllImport ("ustation.dll")]
        internal static extern void setRasterSaveAsSettingsRasterFileGCSName (RasterSaveAsSettings* settings, sbyte* name);

        [DllImport ("ustation.dll")]
        internal static extern RasterMFileTypeList* getRasterSaveAsSettingsFileTypeListPtr (RasterSaveAsSettings* settings);

        [DllImport ("ustation.dll")]
        internal static extern uint getRasterMFileTypeListSize (RasterMFileTypeList* list);

        [DllImport ("ustation.dll")]
        internal static extern uint getRasterMFileTypeListItemAt (RasterMFileTypeList* list, uint index);
        }
    }
