// The native structs of this module as the managed code sees them: blocks it reaches through pointers and offsets.
// Each *Storage is one 32-bit slot holding a GCHandle value; each handle struct keeps its slot at the offset
// Module1 reads (+4 for a string list, +8 for the others).
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct StringStorage { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct StringListStorage { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct SchemaManagerStorage { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct IdCacheStorage { }

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ApiStorage { }

/// <summary>The C++ library's allocator (empty).</summary>
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct MemoryBlock { }

/// <summary>The C++ library's wide string: inline text or heap pointer at +4, length at +20, capacity at +24.</summary>
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct NativeWString { }

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _s__ThrowInfo { }

internal unsafe struct _EXCEPTION_POINTERS { public void* ExceptionRecord; public void* ContextRecord; }

internal enum __enative_startup_state { __uninitialized, __initializing, __initialized }

namespace Startup
{
    internal static class Progress
    {
        internal enum State { NotStarted, Started, Completed }
    }

    /// <summary>The startup's message slot: a string handle.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct LanguageSupport { }

    internal static class ThisModule { }
}

namespace Bentley.Interop
{
    /// <summary>A managed string made available to native code: released flag at +4, string handle at +8, cached buffer at +16.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 20)]
    public struct ScopedString { }
}

namespace Bentley.XMLInstanceAPI.Native
{
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct StringListHandle { }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    public struct XmlInstanceApi { }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    public struct XmlInstanceSchemaManager { }

    [StructLayout(LayoutKind.Sequential, Size = 12)]
    public struct XmlInstanceIdCache { }
}
