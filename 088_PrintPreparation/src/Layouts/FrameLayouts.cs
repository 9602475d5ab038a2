using System.Runtime.InteropServices;

namespace Bentley.PrintPreparation
{
    // Native layouts of the frame engine, as the glue reads them by field and by offset.

    /// <summary>A displayable item of a frame: name at 8, flags at 36, timestamp at 40.</summary>
    [StructLayout (LayoutKind.Explicit, Size = 56)]
    public struct FrameItem
    {
        [FieldOffset (0)] public uint Address;
        [FieldOffset (8)] public Bentley.WString Name;
        [FieldOffset (36)] public uint Flags;
        [FieldOffset (40)] public long Timestamp;
    }

    /// <summary>A shape: its vertex vector at 4, whose vertex array pointer is at 8.</summary>
    [StructLayout (LayoutKind.Explicit, Size = 24)]
    public unsafe struct FrameShape
    {
        [FieldOffset (4)] public std.ShapeVertexBuffer Vertices;
    }

    /// <summary>A frame area: item header, label at 56, rotation at 168, transform at 252, shape at 272.</summary>
    [StructLayout (LayoutKind.Explicit, Size = 352)]
    public unsafe struct FrameArea
    {
        [FieldOffset (320)] public _dPoint3d Origin;
        [FieldOffset (0)] public uint Address;
        [FieldOffset (40)] public long ElementId;
        [FieldOffset (56)] public Bentley.WString Label;
        [FieldOffset (168)] public rotMatrix Rotation;
        [FieldOffset (240)] public double Scale;
        [FieldOffset (248)] public int Mode;
        [FieldOffset (272)] public FrameShape Shape;
        [FieldOffset (296)] public byte Visible;
        [FieldOffset (297)] public byte Locked;
        [FieldOffset (298)] public byte Hidden;
        [FieldOffset (304)] public Bentley.Ustn.DgnModelRef* Owner;
        [FieldOffset (312)] public int View;
    }

    [StructLayout (LayoutKind.Explicit, Size = 160)]
    public struct FrameText
    {
        [FieldOffset (0)] public uint Address;
        [FieldOffset (56)] public Bentley.WString Value;
        [FieldOffset (84)] public Bentley.WString Text;
        [FieldOffset (140)] public int Editable;
        [FieldOffset (144)] public uint Flags;
    }

    [StructLayout (LayoutKind.Explicit, Size = 64)]
    public struct FrameArrow
    {
        [FieldOffset (0)] public uint Address;
        [FieldOffset (56)] public uint Flags;
    }

    [StructLayout (LayoutKind.Sequential, Size = 64)]
    public struct FrameStamp { public uint Address; }

    [StructLayout (LayoutKind.Sequential, Size = 64)]
    public struct FrameLegend { public uint Address; }

    /// <summary>The frame configuration: its item lists start at 3976.</summary>
    [StructLayout (LayoutKind.Explicit, Size = 4096)]
    public struct FrameConfig
    {
        [FieldOffset (0)] public int Loaded;
        [FieldOffset (3976)] public std.AreaList Areas;
        [FieldOffset (4000)] public std.TextList Texts;
        [FieldOffset (4024)] public std.ArrowList Arrows;
        [FieldOffset (4048)] public std.StampList Stamps;
    }

    [StructLayout (LayoutKind.Sequential)]
    public struct FrameRuntimeInfo
    {
        public FrameConfig Frame;
        public std.IndexMap Attachments;
        public std.KeyList Layers;
        public std.NameList Styles;
        public std.SortedList Levels;
        public msclr.UserTextHandle SendToImageInfoList;
    }

    [StructLayout (LayoutKind.Sequential)]
    public unsafe struct FrameOutput
    {
        public Bentley.Ustn.DgnModelRef* OutputModel;
        public int Modified;
        public FrameConfig Frame;
    }

    [StructLayout (LayoutKind.Sequential)]
    public struct BatchOutput
    {
        public FrameOutput Output;
        public Bentley.WString LogFileName;
    }

    [StructLayout (LayoutKind.Sequential)]
    public struct FrameException
    {
        public int Severity;
        public Bentley.WString Memo;
    }

    [StructLayout (LayoutKind.Sequential)]
    public struct CadSettings { public Bentley.WString Name; }

    [StructLayout (LayoutKind.Sequential)]
    public struct TileSetting { public Bentley.WString Name; }

    [StructLayout (LayoutKind.Sequential)]
    public struct StampInfo { public Bentley.WString Text; }

    [StructLayout (LayoutKind.Sequential)]
    public unsafe struct GuiOutput { public FrameArea* FrameArea; }

    [StructLayout (LayoutKind.Sequential)]
    public unsafe struct FrameScanner
    {
        public int Reserved;
        public scanCriteria* model;
        public void* ScanList;
        public void* WorkList;
        public int count;
        public int operation;
        public int status;
    }

    [StructLayout (LayoutKind.Sequential, Size = 64)]
    public struct FrameModifier { }

    [StructLayout (LayoutKind.Sequential, Size = 16)]
    public struct FrameTextArgumentLess { }

    [StructLayout (LayoutKind.Sequential, Size = 16)]
    public struct WideTextHelper { }

    [StructLayout (LayoutKind.Sequential, Size = 128)]
    public struct ShapeHelper { }

    [StructLayout (LayoutKind.Sequential, Size = 64)]
    public struct FormSizeInfo { }

    [StructLayout (LayoutKind.Sequential, Size = 64)]
    public struct configscaninfo { }

    [StructLayout (LayoutKind.Sequential, Size = 1)]
    public struct NativeValueType { }

    [StructLayout (LayoutKind.Sequential, Size = 64)]
    public struct IntersectInfo { }

    /// <summary>A function item: its GUID text first, 1256 bytes each.</summary>
    [StructLayout (LayoutKind.Sequential, Size = 1256)]
    public struct printprepfuncitemex { }

    /// <summary>A template: its narrow name, then its wide name at 256.</summary>
    [StructLayout (LayoutKind.Sequential, Size = 768)]
    public struct PrintPrepTemplate { }

    /// <summary>Device, directory, name, extension at 512-byte steps, the built name at 2048.</summary>
    [StructLayout (LayoutKind.Sequential, Size = 2560)]
    public struct WFilename { }

    public struct CXmlDom { }

    public struct CXmlNode { }

    public struct CXmlNamedNodeMap { }
}

namespace std
{
    /// <summary>The C++ library's wide string (buffer pointer at 4, length at 20, capacity at 24).</summary>
    [StructLayout (LayoutKind.Sequential, Size = 28)]
    public struct NativeWString { }

    /// <summary>A vector: its allocator word, then the first and the past-the-last element.</summary>
    [StructLayout (LayoutKind.Explicit, Size = 20)]
    public unsafe struct Vector
    {
        [FieldOffset (4)] public byte* First;
        [FieldOffset (12)] public byte* Last;
    }

    [StructLayout (LayoutKind.Sequential)]
    public struct ShapeVertexBuffer { public Vector Items; }
    [StructLayout (LayoutKind.Sequential)]
    public struct AreaTransformList { public Vector Items; }
    [StructLayout (LayoutKind.Sequential)]
    public struct AreaList { public Vector Items; }
    [StructLayout (LayoutKind.Sequential)]
    public struct TextList { public Vector Items; }
    [StructLayout (LayoutKind.Sequential)]
    public struct ArrowList { public Vector Items; }
    [StructLayout (LayoutKind.Sequential)]
    public struct StampList { public Vector Items; }
    [StructLayout (LayoutKind.Sequential)]
    public struct IndexMap { public Vector Items; public uint Position; }
    [StructLayout (LayoutKind.Sequential)]
    public struct KeyList { public Vector Items; public uint Position; }
    [StructLayout (LayoutKind.Sequential)]
    public struct NameList { public Vector Items; public uint Position; }
    [StructLayout (LayoutKind.Sequential)]
    public struct SortedList { public Vector Items; public uint Position; }
}

namespace msclr
{
    /// <summary>A GCHandle kept in native memory, pointer-sized.</summary>
    public struct UserTextHandle { public nint gcHandle; }

    public struct GcBoxHandle { public nint gcHandle; }
}
