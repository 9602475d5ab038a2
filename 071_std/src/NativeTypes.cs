// The publisher's own native layouts that its glue (Module1) points at: opaque blocks, each sized to hold the
// byte offsets the glue reads and writes (32-bit layout: pointers are 4 bytes).
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 100)]
internal struct ProvenanceSourceRecord
{
}

[StructLayout(LayoutKind.Sequential, Size = 256)]
internal struct TemporaryFileRemover
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct TemporaryRemoverList
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct PublishableModels
{
}

[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct PublishableModelInfo
{
}

[StructLayout(LayoutKind.Sequential, Size = 1244)]
internal struct NonVisibleViewport
{
}

[StructLayout(LayoutKind.Sequential, Size = 1244)]
internal struct MstnViewport
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct VisibleElementCollector
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct DesignLinksSourceFileCollector
{
}

[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct ScopedString
{
}

// The GC root of a string: its GCHandle as a 32-bit int (AllocHandle, SetHandleTarget, GetHandleTarget).
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct StringRoot
{
}

[StructLayout(LayoutKind.Sequential, Size = 36)]
internal struct ProtectAppPermissions
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct TemporaryConfigurationVariable
{
}

[StructLayout(LayoutKind.Sequential, Size = 1032)]
internal struct TemporaryConfigurationVariableOverride
{
}

[StructLayout(LayoutKind.Sequential, Size = 44)]
internal struct EmbeddedFileRetargetter
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct NamedViewListTraverser
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IDgnFileLoadContext
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _bsiRect
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IStream
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct _LARGE_INTEGER
{
}


[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct ExternalElementEmbedList
{
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct ExternalElementEmbedder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct EmbedFileInfo
    {
    }
}

internal enum MstnCoordSystem
{
    Screen = 0,
    View = 1,
}

internal enum DgnCacheSections
{
    Control = 1,
    Graphic = 2,
    Dictionary = 4,
}

internal enum BentleyStatus
{
    SUCCESS = 0,
    ERROR = 32768,
}

/// <summary>Names this module for GetThisModuleHandle.</summary>
internal sealed class ThisModule
{
}

/// <summary>The C++ runtime's per-module language support block: a GCHandle slot first.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct LanguageSupport
{
}

namespace Bentley
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct DocumentEntry
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 76)]
    internal struct EmbeddedFileEntry
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct EmbeddedFileList
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct FilesToEmbedList
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct IElementRef
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 256)]
    internal struct MSFileNameA
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 512)]
    internal struct MSFileNameW
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct NamedViewSettings
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct ReferenceCounter
    {
    }
}

namespace Bentley.Ustn
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct MSDocument
    {
    }
}

namespace Bentley.Ustn.Element
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct XAttributeHandlerId
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct XAttributeHandle
    {
        [StructLayout(LayoutKind.Sequential, Size = 12)]
        internal struct Node
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct XAttributeIter
    {
    }
}

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct AllocatorBase
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 28)]
    internal struct BasicWString
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct EmbedListVector
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct EntryVector
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct ForeignReaderStream
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct HandleComparer
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct IndexVector
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct MapIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct NodeAllocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct NodeContainer
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 28)]
    internal struct NodeValueHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct RecordIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct RemoverAllocator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct StringComparer
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 28)]
    internal struct StringHolder
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 28)]
    internal struct StringView
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct Vector
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct VectorIterator
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct VectorIteratorBase
    {
    }

    // A wide string, as WString.AssignFrom and FindStringOffset see it: length at 20, buffer through GetWStringBuffer.
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    internal struct StdWString
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct random_access_iterator_tag
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct _Nonscalar_ptr_iterator_tag
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct _Range_checked_iterator_tag
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct _Scalar_ptr_iterator_tag
    {
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct Container
    {
        [StructLayout(LayoutKind.Sequential, Size = 4)]
        internal struct iterator
        {
        }
        [StructLayout(LayoutKind.Sequential, Size = 4)]
        internal struct const_iterator
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct EmbedTree
    {
        [StructLayout(LayoutKind.Sequential, Size = 4)]
        internal struct iterator
        {
        }
        [StructLayout(LayoutKind.Sequential, Size = 4)]
        internal struct const_iterator
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct ContainerNodes
    {
        [StructLayout(LayoutKind.Sequential, Size = 72)]
        internal struct _Node
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct EmbedTreeNodes
    {
        [StructLayout(LayoutKind.Sequential, Size = 64)]
        internal struct _Node
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct bl
    {
        [StructLayout(LayoutKind.Sequential, Size = 64)]
        internal struct _Node
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct bm
    {
        [StructLayout(LayoutKind.Sequential, Size = 72)]
        internal struct _Node
        {
        }
    }

    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct StreamIter
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal struct sentry
        {
        }
    }
}

namespace Core
{
    /// <summary>The C++ runtime's module start-up progress.</summary>
    internal static class Progress
    {
        internal enum State
        {
            Uninitialized = 0,
            Started = 1,
            Initialized = 2,
        }
    }
}
