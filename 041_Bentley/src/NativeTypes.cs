// The module's own native layouts that its glue (Module1) points at: opaque blocks, each sized to hold the byte
// offsets the glue reads and writes (32-bit layout: pointers are 4 bytes). The short name left (std.fi) is the
// obfuscated name the native code gives that class.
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
internal struct StringHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct DrawCompBuilderOptionsPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct NamedViewApplyOptionsPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct MSDocumentPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ViewInfoPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ViewClipObjectPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct DrawingTitleDefPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct NamedViewTraverseOptionsPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct MSDocumentMonikerPtr
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct NamedViewPtr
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
    internal struct RefCountedObject
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct DetailingSymbolPtr
    {
    }
}

namespace Bentley.Memory
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct CharAllocator
    {
    }
}

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    internal struct WStringBuffer
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct ModelRefVector
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct ModelRefIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct ModelRefConstIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct RegionLinkVector
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct RegionLinkIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct RegionLinkConstIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct GapIntervalVector
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct HandleIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct HandleVector
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct fi
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct PointVector
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct PointAllocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct HandleAllocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct ElemHandleVector
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct ElemHandleIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct ElemHandleConstIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct ElemHandleAllocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct ElementRefVector
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct ElementRefIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct ElementRefConstIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct WStringBufferIterator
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
