// The module's own native layouts that its glue (Module1) points at: the C++ library's strings, vectors, lists and
// hash maps (read at fixed 32-bit offsets, each block sized for the offsets read), the monitors and listeners it hands
// the host, its own element and XAttribute handles, the GC root slots (a GCHandle as a 32-bit int), and the C++
// runtime's module state.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HINSTANCE__ { }
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct NativeString { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ListHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ArrayHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct NativeHandleCell { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct LanguageSupport { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct SessionMonitor { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ViewTransients { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct DocumentHandle { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct IDataObject { }
/// <summary>The host's application settings block of a model.</summary>
[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct ApplicationSettings { }

/// <summary>Session monitor the glue hands the host: vtable, then the add-in it reports to.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct TGSessionMonitor { }
/// <summary>Transaction monitor the glue hands the host.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct TGTxnMonitor { }
/// <summary>View monitor the glue hands the host.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct TGViewMonitor { }

internal enum CHANGE_TRACK_Source
{
    Unknown = 0,
    Undo = 1,
    Redo = 2,
}

/// <summary>The C++ runtime's state of the native start-up.</summary>
internal enum __enative_startup_state
{
    __uninitialized = 0,
    __initializing = 1,
    __initialized = 2,
}

namespace CrtImplementationDetails
{
    /// <summary>The module the glue's method tokens belong to.</summary>
    internal sealed class ThisModule { }

    /// <summary>The C++ runtime's module start-up progress.</summary>
    internal static class Progress
    {
        internal enum State
        {
            NotStarted = 0,
            Started = 1,
            Finished = 2,
        }
    }
}

namespace NativeInterop
{
    /// <summary>Wide string: inline text or heap pointer at 4, length at 20, capacity at 24.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)] internal struct StringBuffer { }
    /// <summary>Narrow string, same layout.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)] internal struct StreamHandle { }
    /// <summary>The C++ library's logic error: its message string at 12.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 40)] internal struct logic_error { }
    /// <summary>Vectors: first at 4, end of used at 8, end of storage at 12.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct PointerVector { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct HandleVector { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct NodeVector { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct EntryVector { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct NodeList { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct PointerIterator { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct NativePointerPair { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct NativeHandleA { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct NativeHandleB { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct NativeHandleC { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct NativeHandleD { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct NativeHandleE { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct NodeVectorAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct EntryVectorAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct SentinelNode { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct SentinelEntry { }
    internal struct random_access_iterator_tag { }
    internal struct _Scalar_ptr_iterator_tag { }
    internal struct _Range_checked_iterator_tag { }

    /// <summary>Tree map: head node at 4, size at 8.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct NodeMap
    {
        [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct NodePointer { }
        [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct NodeIterator { }
    }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct EntryMap
    {
        [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct EntryPointer { }
        [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct EntryIterator { }
    }

    internal struct NodeVectorList
    {
        [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct _Node { }
    }

    internal struct EntryVectorList
    {
        [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct _Node { }
    }
}

namespace stdext
{
    /// <summary>Hash containers of function ids: mask at 32, bucket count at 36.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 40)] internal struct FunctionMap { }
    [StructLayout(LayoutKind.Sequential, Size = 40)] internal struct FunctionMapBase { }
    [StructLayout(LayoutKind.Sequential, Size = 40)] internal struct FunctionSet { }
    [StructLayout(LayoutKind.Sequential, Size = 40)] internal struct FunctionSetBase { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct FunctionComparer { }
}

namespace Bentley.Memory
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct NativeBuffer { }
}

namespace Bentley.topoGRAPH.Core
{
    /// <summary>The agenda listener the glue hands the host: vtable, then the agenda events object's GC root.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct AgendaListener { }

    /// <summary>
    /// The loader of the host's functions by name: a hash map of function ids to entry points, and the module handles
    /// it loaded.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 64)]
    internal struct RunTimeDynamicLinkingManager
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct FunctionID { }
    }
}

namespace Bentley.Ustn.Element
{
    /// <summary>
    /// The module's own element handle: 0 element ref, 4 data, 8 model ref, 12 descriptor, 16 an int, 20 persistent
    /// flag, 21 owned flag.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct ElemHandle
    {
        /// <summary>Iterator of an element's XAttributes: its attribute handle at 12.</summary>
        [StructLayout(LayoutKind.Sequential, Size = 32)] internal struct XAttributeIter { }
    }

    /// <summary>The location of an XAttribute in a design file: its node at 4.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 20)]
    internal struct XAttributeHandle
    {
        [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct Node { }
    }

    [StructLayout(LayoutKind.Sequential, Size = 20)] internal struct XAttributeIter { }
    /// <summary>Major id (16 bits), minor id (16 bits).</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct XAttributeHandlerId { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct IElementAgendaEvents { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct ElementAgendaList { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ElemAgendaEntry { }
}
