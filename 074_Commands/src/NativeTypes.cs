// The module's own native layouts that its glue (Module1) points at: opaque blocks managed code only passes back to
// the native side, and the blocks whose slots the glue reads by offset, each sized for those offsets. A GC root slot
// holds a GCHandle as a 32-bit int.
using System.Runtime.InteropServices;

// GC roots: a string, a string list, a string dictionary, and the three forms' handles.
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct StringRoot { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct StringListRoot { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct StringDictionaryRoot { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct PointAnalysisFormRoot { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct StreamTraceFormRoot { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct WaterShedFormRoot { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _s__ThrowInfo { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _EXCEPTION_POINTERS { }

/// <summary>The C++ runtime's state of the native start-up.</summary>
internal enum __enative_startup_state
{
    __uninitialized = 0,
    __initializing = 1,
    __initialized = 2,
}

/// <summary>The call-back the tool-settings forms are given: its first slot is the GCHandle of the command told of a change.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct IFormChanged { }

/// <summary>The native side of the point-analysis form: its vtable, then the form's GC root at 4.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct PointAnalysisFormUnmanaged { }

/// <summary>The native side of the stream-trace form: its vtable, then the form's GC root at 4.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct StreamTraceFormUnmanaged { }

/// <summary>The native side of the watershed form: its vtable, then the form's GC root at 4.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct WaterShedFormUnmanaged { }

/// <summary>The converter from a reference's units to the active model's: its transform at 288.</summary>
[StructLayout(LayoutKind.Sequential, Size = 384)] internal struct CRefUnitsConverter { }

/// <summary>The analysis commands' default operator: the block sr constructs.</summary>
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct DTMAnalysisDefaultOperator { }

namespace CrtImplementationDetails
{
    /// <summary>The C++ runtime's per-module language support block: a GCHandle slot first.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct LanguageSupport { }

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

namespace a
{
    [StructLayout(LayoutKind.Sequential, Size = 28)] internal struct an { }
}

namespace std
{
    /// <summary>A wide string: its buffer (or the characters, when short) at 4, length at 20, capacity at 24.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)] internal struct StdWString { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct exception { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct f { }
}

namespace Bentley
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct IElementRef { }
    // Reference-counted pointers to a point array and a drainage feature: null means none.
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct PointArrayPtr { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct DrainageFeaturePtr { }
}

namespace Bentley.Memory
{
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct CharAllocator { }
}

namespace Bentley.DTM
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct IDTM { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct IDTMDrainageFeature { }
}

namespace Bentley.Ustn.Element
{
    /// <summary>An element agenda's entry: an edit handle.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct ElemAgendaEntry { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct Handler { }
    internal enum MissingHandlerPermissions { None = 0 }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct IMicrostationDTMPointAnalysisParameter { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct IMicrostationDTMStreamTraceParameter { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct IMicrostationDTMWaterShedParameter { }
}

namespace Bentley.DTM.Commands
{
    /// <summary>The LandXML importer: its surface-name list at 0, the file path at 12 and the linear unit at 16.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 20)] internal struct LandXMLImporter { }
}
