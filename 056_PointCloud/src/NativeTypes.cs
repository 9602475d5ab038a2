// The module's own native layouts that its glue (Module1) points at: opaque blocks managed code only passes back to
// the native side, each sized for the fields the glue reads.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct DisplayStyleInfo { }
[StructLayout(LayoutKind.Sequential, Size = 68)] internal struct ApplySelectedDisplayStyle { }
// A GC root: the slot holds a GCHandle as a 32-bit int.
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct StringRoot { }
// A reference-counted pointer to a document moniker; Pointer is the moniker's file name.
[StructLayout(LayoutKind.Sequential)] internal unsafe struct MSDocumentMonikerPtr { public char* Pointer; }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct PointCloudMstnGCSHandle { }

namespace std
{
    // std::wstring (the base of WString) and std::string (the message inside logic_error, at 12).
    [StructLayout(LayoutKind.Sequential, Size = 28)] internal struct StdWString { }
    [StructLayout(LayoutKind.Sequential, Size = 28)] internal struct StdString { }
    [StructLayout(LayoutKind.Sequential, Size = 40)] internal struct logic_error { }
    // The display-style list: a vector of 32-byte DisplayStyleInfo, its iterator and its allocator.
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct DisplayStyleInfoVector { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct DisplayStyleInfoIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct DisplayStyleInfoAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ac { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct ad { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ae { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct random_access_iterator_tag { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct _Nonscalar_ptr_iterator_tag { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct _Range_checked_iterator_tag { }
}

namespace Bentley
{
    // A reference-counted pointer to the point cloud's coordinate system (RefPtrGet reads it).
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct PointCloudMstnGCSPtr { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct cf { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct IElementRef { }
}

namespace Bentley.Memory
{
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct CharAllocator { }
}

namespace Bentley.Interop
{
    [StructLayout(LayoutKind.Sequential, Size = 20)] internal struct ScopedString { }
}

namespace Bentley.Ustn
{
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct UstnRefCountedBase { }
    [StructLayout(LayoutKind.Sequential, Size = 64)] internal struct MstnTool { }
    [StructLayout(LayoutKind.Sequential, Size = 64)] internal struct MstnViewTool { }
    [StructLayout(LayoutKind.Sequential, Size = 64)] internal struct Mstn3DInputEvent { }
    [StructLayout(LayoutKind.Sequential, Size = 64)] internal struct MstnMouseWheelEvent { }
    [StructLayout(LayoutKind.Sequential, Size = 64)] internal struct MstnButtonEvent { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct Viewport { }
}

namespace Bentley.Ustn.PointCloud
{
    // The native point cloud's coordinate system: its first field points at the host's GCS.
    [StructLayout(LayoutKind.Sequential)] public unsafe struct PointCloudMstnGCS { public Bentley.GeoCoordinates.MstnGCS* Gcs; }
}

namespace Bentley.PointCloud
{
    /// <summary>
    /// The native export options: the fields Module1's accessors read by offset (name at 4, region at 32, option
    /// flags at 36, number at 48, percent at 52, the include bytes 53-56, format at 76, flag bits at 80) and the
    /// attribute words UpdateExportAttributes computes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 100)]
    public unsafe struct PointCloudExportOptions
    {
        public enum Export_Region { All = 0, Fence = 1, View = 2 }
        public enum ExportFormat { POD = 0, LAS = 1, XYZ = 2 }

        [FieldOffset(32)] public int Region;
        [FieldOffset(36)] public int OptionFlags;
        [FieldOffset(40)] public int RequestedAttributes;
        [FieldOffset(44)] public int SupportedAttributes;
        [FieldOffset(48)] public int Number;
        [FieldOffset(52)] public byte Percent;
        [FieldOffset(76)] public int FormatIndex;
        [FieldOffset(80)] public int ExportFlags;
        [FieldOffset(96)] public int Attributes;
    }

    /// <summary>
    /// The extended export options: the base options first (AsExportOptions casts), then the classification mask (one
    /// bit per class), where the coordinate system is taken from, the list at 136 and the state byte at 148. The option flags at 36 say which regions the design offers (32 clip, 64 fence).
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 152)]
    public unsafe struct PointCloudExportOptionsExt
    {
        [FieldOffset(0)] public PointCloudExportOptions Options;
        [FieldOffset(36)] public int iteradaptMask;
        [FieldOffset(100)] public fixed byte ClassificationMask[32];
        [FieldOffset(132)] public TakeGeoCSFrom selectionMode;
        [FieldOffset(148)] public byte State;
    }

    public enum TakeGeoCSFrom { TAKE_FROM_DESIGN = 0, TAKE_FROM_FILE = 1 }
}
