// The module's own native layouts that its glue (Module1) points at: opaque blocks, each sized to hold the byte
// offsets the glue reads and writes (32-bit layout: pointers are 4 bytes). The short names are the obfuscated names
// the native code gives its own classes.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 420)]
internal struct DetailingHandleBase
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IDetailingSymbol
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct DetailingSymbolDrawingSeedList
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct DrawingSeedList
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct DrawingSeedDescriptor
{
}

[StructLayout(LayoutKind.Sequential, Size = 44)]
internal struct ViewHeightInfo
{
}

[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct drawingTitleData
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct DetailCalloutDef
{
}

[StructLayout(LayoutKind.Sequential, Size = 268)]
internal struct DetailBoxHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 268)]
internal struct DetailBoxCropDragHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 268)]
internal struct BoxHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 268)]
internal struct BoxCropDragHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 452)]
internal struct SectionChangeGapsHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 2408)]
internal struct DrawingTitleDef
{
}

[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct CutPlaneSegment
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct DynamicViewCreatorBase
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct DynamicClipCreator
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IClipCreator
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct INamedViewCreator
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IDynamicViewProvider
{
}

[StructLayout(LayoutKind.Sequential, Size = 420)]
internal struct DetailingDragHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct DeleteViewTool
{
}

[StructLayout(LayoutKind.Sequential, Size = 288)]
internal struct AddViewTool
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct RotateViewTool
{
}

[StructLayout(LayoutKind.Sequential, Size = 308)]
internal struct CreateGapTool
{
}

[StructLayout(LayoutKind.Sequential, Size = 420)]
internal struct CreateStepTool
{
}

[StructLayout(LayoutKind.Sequential, Size = 112)]
internal struct OpenSavedViewFromMarkerTool
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct MultiPointHandleBase
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct AreaElementHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct DrawingTitleUpdater
{
}

[StructLayout(LayoutKind.Sequential, Size = 192)]
internal struct DrawingTitleBuilder
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct TitleInfoBuffer
{
}

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct ViewTypeFromSymbolTypeMapper
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct SectionCalloutGapIntervalParam
{
}

[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct ScopedString
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct RefHolder
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct PointerVector
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct EntryVector
{
}

[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct WideString
{
}

[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct NamedGroupFinder
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct Type2Handler
{
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct detailingSymbolEdit
{
}

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct DynamicViewSettings
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct AgendaStorage
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct StringBuffer
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ModuleHandleSlot
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct hp
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct hd
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct gz
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct gy
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct gp
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct gb
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct av
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct am
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ak
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct at
{
}

internal enum DrawingSeedDim
{
    TwoD = 0,
    ThreeD = 1,
}

internal enum SymbolType
{
    Section = 0,
    Detail = 1,
    Elevation = 2,
    Plan = 3,
    TitleText = 4,
    DrawingTitle = 5,
}

internal enum DetailSymbolStyleTypes
{
    Section = 0,
    Detail = 1,
    Elevation = 2,
    Plan = 3,
    TitleText = 4,
    DrawingTitle = 5,
}

/// <summary>Names this module for GetThisModuleHandle.</summary>
internal sealed class ThisModule
{
}

namespace RuntimeSupport
{
    /// <summary>The C++ runtime's per-module language support block: a GCHandle slot first.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct LanguageSupport
    {
    }
}

namespace Bentley
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct ao
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct au
    {
    }
}

namespace Bentley.Memory
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct aw
    {
    }
}

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    internal struct ap
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct aq
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct ay
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct az
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct al
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct bc
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct be
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct ff
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct fd
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct fh
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct fi
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct fj
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct fk
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct fl
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct gc
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct gd
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct ge
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct gg
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct ha
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct hb
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct hc
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct ax
    {
    }

    internal struct random_access_iterator_tag
    {
    }

    internal struct _Scalar_ptr_iterator_tag
    {
    }

    internal struct _Nonscalar_ptr_iterator_tag
    {
    }

    internal struct _Range_checked_iterator_tag
    {
    }
}
