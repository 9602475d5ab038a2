using System;
using System.Runtime.InteropServices;

/// <summary>
/// The raster user preferences as the raster engine lays them out; only the fields the add-in reads by name are
/// named (ecwpServers is the stand-in's place for the ECWP address list; others are read by byte offset: flags at 2224, the publishing option at 2260).
/// </summary>
[StructLayout (LayoutKind.Explicit, Size = 4096)]
public struct RasterUserprefs
{
    [FieldOffset (2232)] public double transparency;
    /// <summary>The image-server addresses the ECWP dialog offers, semicolon separated, most recent first.</summary>
    [FieldOffset (2400)] public unsafe fixed char ecwpServers[800];
}

internal partial class Module1
{
    /// <summary>Set once the property manager add-in has been asked to load.</summary>
    private static bool s_propertyManagerLoadRequested;

    /// <summary>The default attachment options dialog on the host's saved options; 0 when left with OK.</summary>
    internal static unsafe int ShowDefaultAttachOptionsDialog (Bentley.Ustn.Raster.defaultAttachOptions* savedOptions)
    {
        EnsurePropertyManagerLoaded ();
        using (Bentley.RasterManager.MRasterAttachOptions options = new Bentley.RasterManager.MRasterAttachOptions (savedOptions))
        using (Bentley.RasterManager.DefaultAttachSettingsForm form = new Bentley.RasterManager.DefaultAttachSettingsForm (options))
            return System.Windows.Forms.DialogResult.OK == form.ShowDialog () ? 0 : 32768;
    }

    /// <summary>The save-as settings dialog on the host's settings record; 0 when left with OK.</summary>
    internal static unsafe int ShowSaveAsSettingsDialog (Bentley.Ustn.Raster.RasterSaveAsSettings* settings)
    {
        EnsurePropertyManagerLoaded ();
        using (Bentley.RasterManager.SaveAsSettingsForm form = new Bentley.RasterManager.SaveAsSettingsForm (settings, true))
            return System.Windows.Forms.DialogResult.OK == form.ShowDialog () ? 0 : 32768;
    }

    /// <summary>The size of the host's file name buffers, in characters with the terminator.</summary>
    private const int MaxFileLength = 260;

    /// <summary>The image-server address dialog; on OK the address is copied into the host's buffer and 0 returned.</summary>
    internal static unsafe int ShowECWPDialog (char* po_filename)
    {
        using (Bentley.RasterManager.ECWPForm form = new Bentley.RasterManager.ECWPForm ())
        {
            if (System.Windows.Forms.DialogResult.OK != form.ShowDialog ())
                return 32768;
            string filename = form.Filename ?? "";
            int length = Math.Min (filename.Length, MaxFileLength - 1);
            for (int i = 0; i < length; i++)
                po_filename[i] = filename[i];
            po_filename[length] = '\0';
            return 0;
        }
    }

    /// <summary>The layer display dialog of the raster; 0 when left with OK.</summary>
    internal static unsafe int ShowLayersSettingsDialog (Bentley.Ustn.Raster.HIERaster* rasterP)
    {
        using (Bentley.RasterManager.LayersSettingsForm form = new Bentley.RasterManager.LayersSettingsForm (rasterP))
            return System.Windows.Forms.DialogResult.OK == form.ShowDialog () ? 0 : 32768;
    }

    [DllImport ("ustation.dll")]
    internal static extern unsafe RasterUserprefs* mdlRasterUserprefs_get ();

    [DllImport ("ustation.dll")]
    internal static extern int mdlRasterUserprefs_save (int dummy);
}
