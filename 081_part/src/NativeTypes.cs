using System.Runtime.InteropServices;
using Bentley.ECObjects.Instance;

/// <summary>When a kind of element is reprojected point by point or stroked first.</summary>
public enum ReprojectionOption
{
    ReprojectionOptionIfLarge = 0,
    ReprojectionOptionAlways = 1,
    ReprojectionOptionNever = 2,
}

/// <summary>The settings interface the host's reference code reads; a ReprojectionSettings is one.</summary>
[StructLayout(LayoutKind.Sequential)]
public struct IGeoCoordinateReprojectionSettings
{
    public int m_vtable;
}

/// <summary>
/// The add-in's native reprojection settings object, 48 bytes: the interface slot, then the stroke tolerance, the
/// five options and the six flags.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 48)]
public struct ReprojectionSettings
{
    [FieldOffset(0)] public IGeoCoordinateReprojectionSettings m_interface;
    [FieldOffset(8)] public double m_strokeTolerance;
    [FieldOffset(16)] public ReprojectionOption m_cellElements;
    [FieldOffset(20)] public ReprojectionOption m_multilineTextElements;
    [FieldOffset(24)] public ReprojectionOption m_strokeArcs;
    [FieldOffset(28)] public ReprojectionOption m_strokeEllipses;
    [FieldOffset(32)] public ReprojectionOption m_strokeCurves;
    [FieldOffset(36)] public byte m_scaleText;
    [FieldOffset(37)] public byte m_rotateText;
    [FieldOffset(38)] public byte m_scaleCells;
    [FieldOffset(39)] public byte m_rotateCells;
    [FieldOffset(40)] public byte m_postStrokeLinear;
    [FieldOffset(41)] public byte m_reprojectElevation;
}

/// <summary>
/// The add-in's native settings manager: the ticks of the last rebuild of the default settings at offset 0 and the
/// cached default settings pointer (32-bit slot) at offset 8.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public struct ReprojectionSettingsManager
{
    [FieldOffset(0)] public long m_lastRebuildTicks;
    [FieldOffset(8)] public int m_defaultSettings;
}

/// <summary>The add-in's native handler of the coordinate system element (type 66).</summary>
[StructLayout(LayoutKind.Sequential)]
public struct GeoCoordType66Handler
{
    public int m_vtable;
}

/// <summary>Handle of a managed string kept for native code: a GCHandle in a 32-bit slot.</summary>
[StructLayout(LayoutKind.Sequential)]
public struct StringRoot
{
    public int m_handle;
}

namespace std
{
    /// <summary>Native std::exception as the glue sees it.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    public struct exception
    {
    }

    /// <summary>Native std::exception as the decompiled glue names it in its copy and destroy calls.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    public struct u
    {
    }
}

namespace Bentley
{
    /// <summary>Native named model object: a model reference and the name it was found by.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct NamedModelObject
    {
        public int m_modelRef;
    }
}

namespace Bentley.Interop
{
    /// <summary>
    /// Native holder of a managed string: a flag byte at offset 4 (set: no string), the string's handle at offset 8
    /// and the cached ANSI copy at offset 12.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 16)]
    public struct ScopedString
    {
        [FieldOffset(4)] public byte m_isNull;
        [FieldOffset(8)] public StringRoot m_handle;
        [FieldOffset(12)] public int m_ansi;
    }
}
