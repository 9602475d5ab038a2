using System;

// The native structures the extension's glue code points at: vectors and strings of the engine's C++ library,
// GCHandle slots (one 32-bit word each) and the C++ runtime's module-startup state. Blocks read at fixed byte
// offsets are given room for them.
public unsafe struct NativeString { fixed byte data[28]; }
public unsafe struct NativeStringVector { fixed byte data[16]; }
public unsafe struct NativePointVector { fixed byte data[16]; }
public unsafe struct NativeRecord { fixed byte data[4]; }
public unsafe struct NativeValue { fixed byte data[4]; }
public struct HandleSlot { public int handle; }
public struct CallbackHandleSlot { public int handle; }
public struct ArgsHandleSlot { public int handle; }
public struct SourceInfoHandleSlot { public int handle; }
public struct SourceCallbackHandleSlot { public int handle; }
public struct BrowseCallbackHandleSlot { public int handle; }
public struct LanguageHandleSlot { public int handle; }
public struct LanguageSupport { public int handle; }
/// <summary>Forwarders: user object, delegate and reusable-argument handles at the offsets the glue reads.</summary>
public unsafe struct DTMFeatureIDCallbackForwarder { fixed byte data[16]; }
public unsafe struct DTMBrowseSourceFeatureCallbackForwarder { fixed byte data[16]; }
public unsafe struct DTMBrowseDynamicFeatureCallbackForwarder { fixed byte data[16]; }

namespace std
{
    public struct random_access_iterator_tag { }
    public struct _Nonscalar_ptr_iterator_tag { }
    public struct _Range_checked_iterator_tag { }
}

namespace CrtImplementationDetails
{
    /// <summary>The C++ runtime's module start-up progress.</summary>
    public static class Progress
    {
        public enum State
        {
            Uninitialized = 0,
            Started = 1,
            Initialized = 2,
        }
    }

    public struct ManagedHandle { public int handle; }

    /// <summary>Names this module for GetThisModuleHandle.</summary>
    public sealed class ThisModule { }
}
