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
    private static bool au;

    [DllImport ("ustation.dll")]
    internal static extern unsafe RasterUserprefs* mdlRasterUserprefs_get ();

    [DllImport ("ustation.dll")]
    internal static extern int mdlRasterUserprefs_save (int dummy);
}
