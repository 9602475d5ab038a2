// Module1's own state and helpers that the rest of Module1 reads: the startup flags and exit lists of the
// module, its managed handle slot, and the wide string's length and growth.

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("077_part.Tests")]

internal partial class Module1 {
    internal static int domainCount;
    internal static uint __native_dllmain_reason = uint.MaxValue;
    internal static uint __native_vcclrit_reason = uint.MaxValue;
    internal static bool perProcessInitialized;
    internal static bool nativeInitialized;
    internal static bool nativeInitializedFromConstructor;
    internal static __enative_startup_state __native_startup_state;
    internal static unsafe delegate*<void>* onExitBegin;
    internal static unsafe delegate*<void>* onExitEnd;
    internal static uint exitListSize;

    /// <summary>Sets the length at +20 and ends the text there.</summary>
    internal static unsafe void SetNativeWStringLength(NativeWString* str, uint length) {
        *(int*)((nint)str + 20) = (int)length;
        GetNativeWStringData(str)[length] = '\0';
    }

    /// <summary>Appends count characters of text (which may lie in the string itself).</summary>
    internal static unsafe NativeWString* AppendNativeWString(NativeWString* str, char* text, uint count) {
        uint length = (uint)(*(int*)((nint)str + 20));
        if (IsInNativeWString(str, text)) {
            uint offset = (uint)((text - GetNativeWStringData(str)));
            if (ResizeNativeWString(str, length + count, false)) {
                CopyWideBuffers(GetNativeWStringData(str) + length, (uint)(*(int*)((nint)str + 24)) - length, GetNativeWStringData(str) + offset, count);
                SetNativeWStringLength(str, length + count);
            }
        } else if (ResizeNativeWString(str, length + count, false)) {
            CopyWideBuffers(GetNativeWStringData(str) + length, (uint)(*(int*)((nint)str + 24)) - length, text, count);
            SetNativeWStringLength(str, length + count);
        }
        return str;
    }

    /// <summary>Moves the text to a heap buffer of at least newSize characters, keeping keepLength of them.</summary>
    internal static unsafe void GrowNativeWString(NativeWString* str, uint newSize, uint keepLength) {
        uint capacity = newSize | 7u;
        char* buffer = AllocateWStringBuffer(null, capacity + 1u);
        if (0u < keepLength) {
            CopyWideBuffers(buffer, capacity + 1u, GetNativeWStringData(str), keepLength);
        }
        ResetNativeWString(str, true, 0u);
        *(int*)((nint)str + 4) = (int)(nint)buffer;
        *(int*)((nint)str + 24) = (int)capacity;
        SetNativeWStringLength(str, keepLength);
    }

    /// <summary>The module holds no per-process (native) data of its own.</summary>
    internal static bool HasPerProcessData() {
        return false;
    }

    internal static bool HasNativeData() {
        return false;
    }

    internal static object GetManagedHandle() {
        return GetManagedHandleValue();
    }

    internal static unsafe void SetManagedHandle(object value) {
        managedHandleSlot = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(value)).ToPointer();
    }

    internal static unsafe void RemoveManagedHandle() {
        if (managedHandleSlot != null) {
            System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(managedHandleSlot)).Free();
            managedHandleSlot = null;
        }
    }

    /// <summary>Runs the exit functions of a list, last registered first, and frees the list.</summary>
    private static unsafe void RunExitList(ref delegate*<void>* begin, ref delegate*<void>* end) {
        if (begin == null) {
            return;
        }
        delegate*<void>* first = (delegate*<void>*)_decode_pointer(begin);
        for (delegate*<void>* entry = end - 1; entry >= first; entry--) {
            if (*entry != null) {
                ((delegate*<void>)_decode_pointer(*entry))();
            }
        }
        System.Runtime.InteropServices.Marshal.FreeHGlobal(new System.IntPtr(first));
        begin = null;
        end = null;
    }

    internal static unsafe void _app_exit_callback() {
        RunExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain);
    }

    internal static unsafe void _exit_callback() {
        RunExitList(ref onExitBegin, ref onExitEnd);
    }

    internal static void InitializeDefaultDomain() {
        domainLoadState = Startup.Progress.State.Completed;
    }

    internal static void UninitializeDefaultDomain() {
        domainLoadState = Startup.Progress.State.NotStarted;
        ReleaseManagedHandle();
    }

    /// <summary>Sets up the exit list and the unload events, noting each step's progress.</summary>
    internal static unsafe void InitializeModule(Startup.LanguageSupport* support) {
        initState = Startup.Progress.State.Started;
        _initatexit_app_domain();
        registrationState = Startup.Progress.State.Started;
        RegisterUnloadEvents(support);
        unloadEventsRegistered = 1;
        registrationState = Startup.Progress.State.Completed;
        initState = Startup.Progress.State.Completed;
    }
}
