internal partial class Module1 {
    /// <summary>
    /// FixedAddressValueType keeps this static, like the others marked with it here, at one address
    /// for its lifetime so native code can hold a pointer to it. OnAppDomainUnload swaps this gate
    /// from 0 to 1 with Interlocked.Exchange, so its teardown body runs at most once until
    /// ResetExitGate stores 0 again.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int appExitGate;
    /// <summary>
    /// The four Startup.Progress.State fields (domainLoadState, initState, exitState,
    /// registrationState) are each returned to NotStarted by their own Reset method.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static Startup.Progress.State domainLoadState;
    /// <summary>
    /// Only ResetExitPending writes this flag, setting it back to false.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool exitPending;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static Startup.Progress.State exitState;
    /// <summary>
    /// OnAppDomainUnload does nothing while this is 0, so an unload event that fires before
    /// registration is complete leaves the domain count and exit callbacks alone.
    /// ResetUnloadRegistration clears it.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int unloadEventsRegistered;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static Startup.Progress.State initState;
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static Startup.Progress.State registrationState;
    /// <summary>
    /// Capacity, in entries, of the per-domain exit list that _initatexit_app_domain allocates; it
    /// is set to 32 for a 128-byte block, which is four bytes per entry.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;
    /// <summary>
    /// Start of the per-domain exit list, stored in its encoded form as returned by _encode_pointer
    /// rather than as a raw address.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;
    /// <summary>
    /// End of the used part of the per-domain exit list; it starts equal to
    /// __onexitbegin_app_domain, which marks the list as empty.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// Raw value of a GCHandle; GetManagedHandleValue turns it back into a handle with
    /// GCHandle.FromIntPtr, and null here means there is no handle.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe void* managedHandleSlot;
    /// <summary>
    /// Count of outstanding EnsureManagedHandle calls: each call adds one and ReleaseManagedHandle
    /// subtracts one. When the count reaches zero the managed handle is removed, so two Ensure
    /// calls need two Release calls.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int atexitDepth;
    /// <summary>
    /// Encodes a pointer before it is stored; _initatexit_m and _initatexit_app_domain pass their
    /// exit-list buffer through this so only the encoded value is kept in the begin and end fields.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("MSVCR80.dll", EntryPoint = "_encode_pointer", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    public static extern unsafe void* _encode_pointer(void* pointer);
    [System.Runtime.InteropServices.DllImport("MSVCR80.dll", EntryPoint = "_decode_pointer", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _decode_pointer(void* pointer);
    [System.Runtime.InteropServices.DllImport("MSVCR80.dll", EntryPoint = "_encoded_null", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    public static extern unsafe void* _encoded_null();
    /// <summary>
    /// Copies a null-terminated wide string into destination; the caller must supply a buffer large
    /// enough for the text and its terminator.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void CopyWideString(char* destination, char* source);
    /// <summary>
    /// Returns the number of wide characters before the terminating null; AppendNativeWString(str,
    /// _Ptr) uses it to size the text it takes.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint WideStringLength(char* text);
    /// <summary>
    /// Moves count wide characters and allows the source and destination to overlap.
    /// destinationSize is given in characters; EraseNativeWString relies on the overlap support
    /// when it shifts a tail down inside the same buffer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe char* MoveWideChars(char* destination, uint destinationSize, char* source, uint count);
    [System.Runtime.InteropServices.DllImport("ustation.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe char* CopyWideChars(char* destination, uint destinationSize, char* source, uint count);
    /// <summary>
    /// Allocates size bytes tagged with the given value; AllocateWStringBuffer converts its
    /// character count to bytes before calling this.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* memutil_malloc(uint size, int tag);
    [System.Runtime.InteropServices.DllImport("ustation.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern int __CxxQueryExceptionSize();
    [System.Runtime.InteropServices.DllImport("ustation.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxDetectRethrow(void* exceptionPointers);
    /// <summary>
    /// Releases a block from memutil_malloc; ResetNativeWString calls it on a heap buffer after
    /// copying any kept characters out of it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void memutil_free(void* block);
    [System.Runtime.InteropServices.DllImport("ustation.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void _CxxThrowException(void* exceptionObject, _s__ThrowInfo* throwInfo);
    [System.Runtime.InteropServices.DllImport("ustation.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void __CxxUnregisterExceptionObject(void* exceptionObject, int rethrow);
    [System.Runtime.InteropServices.DllImport("ustation.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void delete(void* block);
    [System.Runtime.InteropServices.DllImport("ustation.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxExceptionFilter(void* exceptionPointers, void* type, int adjectives, void* buildObject);
    [System.Runtime.InteropServices.DllImport("ustation.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void FreeExceptionObject(void* exceptionObject);
    [System.Runtime.InteropServices.DllImport("ustation.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxRegisterExceptionObject(void* exceptionPointers, void* frameInfo);
    /// <summary>
    /// Raised by ResizeNativeWString when a requested size is above 2147483646 characters.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void ThrowLengthError();
    /// <summary>
    /// Raised when an offset lies past the current length, both by EraseNativeWString and by the
    /// substring form of AppendNativeWString.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void ThrowOutOfRange();
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _getFiberPtrId();
    [System.Runtime.InteropServices.DllImport("ustation.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void _amsg_exit(int errorCode);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void __security_init_cookie();
    [System.Runtime.InteropServices.DllImport("ustation.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void Sleep(uint milliseconds);
    /// <summary>
    /// StartNativeModule calls this with the message last stored in the language-support handle,
    /// together with the exception that ended startup, or null when the thrown object was not a
    /// System.Exception.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void ReportStartupFailure(string message, System.Exception innerException);
    [System.Runtime.InteropServices.DllImport("ustation.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void ReportStartupFailure(string message);
    [System.Runtime.InteropServices.DllImport("ustation.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void TerminateNativeModule();
    /// <summary>
    /// HandleRegistrationFailure uses this so that a failure during cleanup is attached to the
    /// original startup exception instead of replacing it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void ChainException(System.Exception initialException, System.Exception nestedException);
    /// <summary>
    /// RegisterUnloadEvents passes OnAppDomainUnload here as the unload handler.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void RegisterUnloadHandler(System.EventHandler handler);
    /// <summary>
    /// OnNativeExit calls this only when native initialization was started from the module
    /// constructor.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void _cexit();
    [System.Runtime.InteropServices.DllImport("ustation.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers);
    [System.Runtime.InteropServices.DllImport("ustation.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static extern void terminate();
    /// <summary>
    /// Gives native code a wide-character pointer for a scoped string. The byte at offset 4 acts as
    /// a switch: when it is non-zero the method returns null at once. Otherwise the int at offset
    /// 16 caches an unmanaged UTF-16 copy of the managed string held by the handle at offset 8. The
    /// copy is made only on the first call, while the slot is still 0, and every later call returns
    /// the same buffer.
    /// </summary>
    internal static unsafe char* GetScopedStringPointer(Bentley.Interop.ScopedString* scopedString) {
        if (*(byte*)((nint)scopedString + 4) != 0) {
            return null;
        }
        if (0 == *(int*)((nint)scopedString + 16)) {
            // Marshal.StringToHGlobalUni allocates unmanaged memory and adds a terminating null,
            // so the cached pointer can be read as a null-terminated string.
            System.IntPtr buffer = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(GetStringHandleValue((StringStorage*)((nint)scopedString + 8)));
            *(int*)((nint)scopedString + 16) = (int)buffer;
        }
        return *(char**)((nint)scopedString + 16);
    }
    /// <summary>
    /// Converts the pointer to the NativeWString view of the same memory; the layout is read
    /// through offsets (buffer at 4, length at 20, capacity at 24), and this overload leaves the
    /// string empty.
    /// </summary>
    internal static unsafe Bentley.WString* InitializeWString(Bentley.WString* str) {
        InitNativeWString((NativeWString*)str);
        return str;
    }
    /// <summary>
    /// The same as the overload above, then copies the null-terminated text into the string.
    /// </summary>
    internal static unsafe Bentley.WString* InitializeWString(Bentley.WString* str, char* text) {
        InitNativeWString((NativeWString*)str, text);
        return str;
    }
    /// <summary>
    /// Frees any heap buffer and returns the string to its empty in-place form, with a length of 0
    /// and a capacity of 7.
    /// </summary>
    internal static unsafe void ClearWString(Bentley.WString* str) {
        ResetNativeWString((NativeWString*)str, true, 0u);
    }
    /// <summary>
    /// The handle keeps a GCHandle to an IList&lt;string&gt; at offset 4. The list has to be
    /// assigned first, because a handle still holding null from InitStringListHandle would make
    /// .Count throw.
    /// </summary>
    internal static unsafe int GetStringListCount(Bentley.XMLInstanceAPI.Native.StringListHandle* handle) {
        return GetStringList((StringListStorage*)((nint)handle + 4)).Count;
    }
    /// <summary>
    /// CopyStringListItems points this handle's GCHandle at rhs's list object instead of copying
    /// its items, so afterwards both handles see the same list and a change made through one shows
    /// through the other.
    /// </summary>
    internal static unsafe Bentley.XMLInstanceAPI.Native.StringListHandle* AssignStringList(Bentley.XMLInstanceAPI.Native.StringListHandle* handle, Bentley.XMLInstanceAPI.Native.StringListHandle* rhs) {
        CopyStringListItems((StringListStorage*)((nint)handle + 4), (StringListStorage*)((nint)rhs + 4));
        return handle;
    }
    /// <summary>
    /// Returns the constant 8 without reading the handle.
    /// </summary>
    internal static unsafe uint GetStringListSize(Bentley.XMLInstanceAPI.Native.StringListHandle* handle) {
        return 8u;
    }
    /// <summary>
    /// Appends every item of obj's list, in order, to handle's list and returns handle's new count.
    /// For example, with 2 items in handle and 3 in obj the result is 5. When obj's list is empty
    /// the enumerator is never created and the current count is returned unchanged.
    /// </summary>
    internal static unsafe int AppendStringList(Bentley.XMLInstanceAPI.Native.StringListHandle* handle, Bentley.XMLInstanceAPI.Native.StringListHandle* obj) {
        System.Collections.Generic.IEnumerator<string> enumerator;
        // obj's list storage also sits at offset 4, the same offset as handle's.
        Bentley.XMLInstanceAPI.Native.StringListHandle* source = (Bentley.XMLInstanceAPI.Native.StringListHandle*)((nint)obj + 4);
        if (0 < GetStringList((StringListStorage*)source).Count) {
            enumerator = GetStringListItems((StringListStorage*)source).GetEnumerator();
            try {
                while (enumerator.MoveNext()) {
                    string item = enumerator.Current;
                    GetStringList((StringListStorage*)((nint)handle + 4)).Add(item);
                }
            } finally {
                if (enumerator != null) {
                    enumerator.Dispose();
                }
            }
        }
        return GetStringList((StringListStorage*)((nint)handle + 4)).Count;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe StringListStorage* InitStringListHandle(StringListStorage* storage) {
        System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)storage = (int)handle;
        return storage;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe StringListStorage* InitStringListHandle(StringListStorage* target, StringListStorage* source) {
        nint sourcePointer = new System.IntPtr(*(int*)source);
        System.IntPtr handle;
        System.Runtime.InteropServices.GCHandle sourceHandle = (System.Runtime.InteropServices.GCHandle)sourcePointer;
        handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc(sourceHandle.Target);
        *(int*)target = (int)handle;
        return target;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeStringListHandle(StringListStorage* storage) {
        nint pointer = new System.IntPtr(*(int*)storage);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Free();
        *(int*)storage = 0;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe StringListStorage* SetStringListItems(StringListStorage* storage, System.Collections.Generic.IList<string> items) {
        nint pointer = new System.IntPtr(*(int*)storage);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Target = items;
        return storage;
    }
    /// <summary>
    /// Reads source's list and makes target's handle refer to that same object; source's handle is
    /// left untouched, so both stay valid and must each be freed.
    /// </summary>
    internal static unsafe StringListStorage* CopyStringListItems(StringListStorage* target, StringListStorage* source) {
        nint pointer;
        System.Collections.Generic.IList<string> items = GetStringListItems(source);
        pointer = new System.IntPtr(*(int*)target);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Target = items;
        return target;
    }
    /// <summary>
    /// Casts the handle's target to IList&lt;string&gt;. A null target comes back as null, and a
    /// target of any other type throws InvalidCastException. GetStringList below does the same
    /// thing.
    /// </summary>
    internal static unsafe System.Collections.Generic.IList<string> GetStringListItems(StringListStorage* storage) {
        nint pointer = new System.IntPtr(*(int*)storage);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (System.Collections.Generic.IList<string>)handle.Target;
    }
    internal static unsafe System.Collections.Generic.IList<string> GetStringList(StringListStorage* storage) {
        nint pointer = new System.IntPtr(*(int*)storage);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (System.Collections.Generic.IList<string>)handle.Target;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe StringStorage* InitStringHandle(StringStorage* storage) {
        System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)storage = (int)handle;
        return storage;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeStringHandle(StringStorage* storage) {
        nint pointer = new System.IntPtr(*(int*)storage);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Free();
        *(int*)storage = 0;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe StringStorage* SetStringHandleValue(StringStorage* storage, string value) {
        nint pointer = new System.IntPtr(*(int*)storage);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Target = value;
        return storage;
    }
    /// <summary>
    /// Returns null if nothing has been stored since InitStringHandle.
    /// </summary>
    internal static unsafe string GetStringHandleValue(StringStorage* storage) {
        nint pointer = new System.IntPtr(*(int*)storage);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (string)handle.Target;
    }
    /// <summary>
    /// A capacity of 7 at offset 24 selects the in-place buffer at offset 4, which has room for 8
    /// characters. Any capacity of 8 or more means offset 4 holds a heap pointer instead, as
    /// GetNativeWStringData checks.
    /// </summary>
    internal static unsafe NativeWString* InitNativeWString(NativeWString* str) {
        *(int*)((nint)str + 24) = 7;
        SetNativeWStringLength(str, 0u);
        return str;
    }
    /// <summary>
    /// Starts from the empty in-place state so that AppendNativeWString has a valid buffer to write
    /// into.
    /// </summary>
    internal static unsafe NativeWString* InitNativeWString(NativeWString* str, char* _Ptr) {
        *(int*)((nint)str + 24) = 7;
        SetNativeWStringLength(str, 0u);
        AppendNativeWString(str, _Ptr);
        return str;
    }
    /// <summary>
    /// Replaces str's contents with up to _Count characters of _Right starting at _Roff. An offset
    /// equal to _Right's length gives an empty result, and an offset past it throws. For example, a
    /// length of 10 with _Roff 3 and _Count uint.MaxValue takes 7 characters.
    /// </summary>
    internal static unsafe NativeWString* AppendNativeWString(NativeWString* str, NativeWString* _Right, uint _Roff, uint _Count) {
        if ((uint)(*(int*)((nint)_Right + 20)) < _Roff) {
            ThrowOutOfRange();
        }
        uint available = (uint)(*(int*)((nint)_Right + 20)) - _Roff;
        if (_Count < available) {
            available = _Count;
        }
        // When both arguments are the same string, the substring is cut out in place instead of
        // being copied. With a length of 10, _Roff 3 and _Count 4, erasing from 7 leaves 7
        // characters, and then erasing the first 3 leaves the 4 that were at positions 3 to 6.
        if ((nint)str == (nint)_Right) {
            EraseNativeWString(str, available + _Roff, uint.MaxValue);
            EraseNativeWString(str, 0u, _Roff);
        } else if (ResizeNativeWString(str, available, false)) {
            // _Roff is doubled to get a byte offset because each character takes two bytes. The
            // destination size is str's capacity after the resize.
            MoveWideChars(GetNativeWStringData(str), (uint)(*(int*)((nint)str + 24)), (char*)((int)(_Roff * 2u) + (nint)GetWStringBufferPointer(_Right)), available);
            SetNativeWStringLength(str, available);
        }
        return str;
    }
    internal static unsafe NativeWString* AppendNativeWString(NativeWString* str, char* _Ptr) {
        // Measures the null-terminated text with WideStringLength and passes it, together with
        // that count, to the pointer-and-count overload.
        return AppendNativeWString(str, _Ptr, WideStringLength(_Ptr));
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ResizeNativeWString(NativeWString* str, uint _Newsize, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool _Trim) {
        // Sizes above 2147483646 are rejected before any allocation. At that limit, doubling for
        // bytes gives 4294967292, which still fits in a uint.
        if (2147483646u < _Newsize) {
            ThrowLengthError();
        }
        if ((uint)(*(int*)((nint)str + 24)) < _Newsize) {
            GrowNativeWString(str, _Newsize, (uint)(*(int*)((nint)str + 20)));
        } else if (_Trim && _Newsize < 8u) {
            uint keptLength;
            uint currentLength = (uint)(*(int*)((nint)str + 20));
            if (_Newsize < currentLength) {
                keptLength = _Newsize;
            } else {
                keptLength = currentLength;
            }
            ResetNativeWString(str, true, keptLength);
        } else if (_Newsize == 0u) {
            SetNativeWStringLength(str, 0u);
        }
        return (byte)(0u < _Newsize ? 1 : 0) != 0;
    }
    /// <summary>
    /// Returns the string to its in-place state with length _Newsize. When _Built is set and the
    /// string uses a heap buffer, the first _Newsize characters are moved into the 8-character
    /// in-place area before the heap block is freed. Callers keep _Newsize at 7 or less:
    /// ResizeNativeWString passes fewer than 8, and ClearWString passes 0.
    /// </summary>
    internal static unsafe void ResetNativeWString(NativeWString* str, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool _Built, uint _Newsize) {
        if (_Built && 8u <= (uint)(*(int*)((nint)str + 24))) {
            char* heapBuffer;
            NativeWString* localBuffer = (NativeWString*)((nint)str + 4);
            // The heap pointer is read out before the move, because the move overwrites the same
            // bytes at offset 4 where the pointer is stored.
            heapBuffer = *(char**)localBuffer;
            if (0u < _Newsize) {
                MoveWideChars((char*)localBuffer, 8u, heapBuffer, _Newsize);
            }
            memutil_free(heapBuffer);
        }
        *(int*)((nint)str + 24) = 7;
        SetNativeWStringLength(str, _Newsize);
    }
    /// <summary>
    /// Returns the address of the characters: the stored heap pointer when the capacity is 8 or
    /// more, otherwise the in-place area at offset 4. GetWStringBufferPointer below applies the
    /// same rule.
    /// </summary>
    internal static unsafe char* GetNativeWStringData(NativeWString* str) {
        nint data;
        if (8u <= (uint)(*(int*)((nint)str + 24))) {
            data = *(int*)((nint)str + 4);
        } else {
            data = (nint)str + 4;
        }
        return (char*)data;
    }
    internal static unsafe char* GetWStringBufferPointer(NativeWString* str) {
        nint data;
        if (8u <= (uint)(*(int*)((nint)str + 24))) {
            data = *(int*)((nint)str + 4);
        } else {
            data = (nint)str + 4;
        }
        return (char*)data;
    }
    /// <summary>
    /// Removes up to _Count characters starting at _Off and shifts the tail left. For example, a
    /// length of 10 with _Off 2 and _Count 3 moves 5 characters from index 5 to index 2 and leaves
    /// a length of 7. An offset equal to the length removes nothing, and one past it throws.
    /// </summary>
    internal static unsafe NativeWString* EraseNativeWString(NativeWString* str, uint _Off, uint _Count) {
        if ((uint)(*(int*)((nint)str + 20)) < _Off) {
            ThrowOutOfRange();
        }
        uint remaining = (uint)(*(int*)((nint)str + 20)) - _Off;
        // Counts larger than what follows _Off are clamped, so uint.MaxValue means the rest of the
        // string.
        if (remaining < _Count) {
            _Count = remaining;
        }
        if (0u < _Count) {
            // The destination and source lie in the same buffer, which is why the overlapping move
            // is used. The destination size is the capacity minus _Off.
            MoveWideBuffers((char*)((int)(_Off * 2u) + (nint)GetNativeWStringData(str)), (uint)(*(int*)((nint)str + 24)) - _Off, (char*)((int)((_Off + _Count) * 2u) + (nint)GetNativeWStringData(str)), remaining - _Count);
            SetNativeWStringLength(str, (uint)(*(int*)((nint)str + 20)) - _Count);
        }
        return str;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsInNativeWString(NativeWString* str, char* _Ptr) {
        if ((nuint)(nint)_Ptr >= (nuint)(nint)GetNativeWStringData(str) && (nuint)(*(int*)((nint)str + 20) * 2 + (nint)GetNativeWStringData(str)) > (nuint)(nint)_Ptr) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// The allocator argument is not used. _Count is shifted left once to turn characters into
    /// bytes, so a count above 2147483647 would wrap.
    /// </summary>
    internal static unsafe char* AllocateWStringBuffer(MemoryBlock* allocator, uint _Count) {
        return (char*)memutil_malloc(_Count << 1, 1299005804);
    }
    /// <summary>
    /// A direct forward to MoveWideChars, which allows overlap; CopyWideBuffers below forwards to
    /// CopyWideChars.
    /// </summary>
    internal static unsafe char* MoveWideBuffers(char* _First1, uint _Size, char* _First2, uint _Count) {
        return MoveWideChars(_First1, _Size, _First2, _Count);
    }
    internal static unsafe char* CopyWideBuffers(char* _First1, uint _Size, char* _First2, uint _Count) {
        return CopyWideChars(_First1, _Size, _First2, _Count);
    }
    /// <summary>
    /// The native wrapper keeps a GCHandle to the managed schema manager at offset 8. All the
    /// accessors below go through that slot.
    /// </summary>
    internal static unsafe Bentley.MicroStation.XmlInstanceApi.XmlInstanceSchemaManager GetSchemaManager(Bentley.XMLInstanceAPI.Native.XmlInstanceSchemaManager* manager) {
        return GetSchemaManagerValue((SchemaManagerStorage*)((nint)manager + 8));
    }
    /// <summary>
    /// ModelRefP is an IntPtr; it is returned as a typed native pointer without any check on its
    /// value.
    /// </summary>
    internal static unsafe Bentley.Ustn.DgnModelRef* GetSchemaManagerModelRef(Bentley.XMLInstanceAPI.Native.XmlInstanceSchemaManager* manager) {
        System.IntPtr modelRef = GetSchemaManagerInstance((SchemaManagerStorage*)((nint)manager + 8)).ModelRefP;
        return (Bentley.Ustn.DgnModelRef*)modelRef.ToPointer();
    }
    /// <summary>
    /// After this call both wrappers refer to the same managed schema manager object; nothing is
    /// cloned.
    /// </summary>
    internal static unsafe Bentley.XMLInstanceAPI.Native.XmlInstanceSchemaManager* AssignSchemaManager(Bentley.XMLInstanceAPI.Native.XmlInstanceSchemaManager* manager, Bentley.XMLInstanceAPI.Native.XmlInstanceSchemaManager* rhs) {
        CopySchemaManagerValue((SchemaManagerStorage*)((nint)manager + 8), (SchemaManagerStorage*)((nint)rhs + 8));
        return manager;
    }
    /// <summary>
    /// new string(char*) reads up to the first null character, so the WString buffer must be
    /// null-terminated.
    /// </summary>
    internal static unsafe void SetSchemaPath2(Bentley.XMLInstanceAPI.Native.XmlInstanceSchemaManager* manager, Bentley.WString* schemaPath) {
        char* path = GetWStringBufferPointer((NativeWString*)schemaPath);
        GetSchemaManagerInstance((SchemaManagerStorage*)((nint)manager + 8)).SetSchemaPath(new string(path));
    }
    /// <summary>
    /// Unlike the one-argument overload, this pins nothing and simply starts the handle with items
    /// as its target, so the list is usable immediately.
    /// </summary>
    internal static unsafe StringListStorage* InitStringListHandle(StringListStorage* storage, System.Collections.Generic.IList<string> items) {
        System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc(items);
        *(int*)storage = (int)handle;
        return storage;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe SchemaManagerStorage* InitSchemaManagerHandle(SchemaManagerStorage* storage) {
        System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)storage = (int)handle;
        return storage;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe SchemaManagerStorage* InitSchemaManagerHandle(SchemaManagerStorage* target, SchemaManagerStorage* source) {
        nint sourcePointer = new System.IntPtr(*(int*)source);
        System.IntPtr handle;
        System.Runtime.InteropServices.GCHandle sourceHandle = (System.Runtime.InteropServices.GCHandle)sourcePointer;
        handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc(sourceHandle.Target);
        *(int*)target = (int)handle;
        return target;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeSchemaManagerHandle(SchemaManagerStorage* storage) {
        nint pointer = new System.IntPtr(*(int*)storage);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Free();
        *(int*)storage = 0;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe SchemaManagerStorage* SetSchemaManagerValue(SchemaManagerStorage* storage, Bentley.MicroStation.XmlInstanceApi.XmlInstanceSchemaManager value) {
        nint pointer = new System.IntPtr(*(int*)storage);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Target = value;
        return storage;
    }
    /// <summary>
    /// The target handle is retargeted to source's object; the number of handles stays the same.
    /// </summary>
    internal static unsafe SchemaManagerStorage* CopySchemaManagerValue(SchemaManagerStorage* target, SchemaManagerStorage* source) {
        nint pointer;
        Bentley.MicroStation.XmlInstanceApi.XmlInstanceSchemaManager value = GetSchemaManagerValue(source);
        pointer = new System.IntPtr(*(int*)target);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Target = value;
        return target;
    }
    /// <summary>
    /// GetSchemaManagerValue and GetSchemaManagerInstance below read the slot in the same way.
    /// </summary>
    internal static unsafe Bentley.MicroStation.XmlInstanceApi.XmlInstanceSchemaManager GetSchemaManagerValue(SchemaManagerStorage* storage) {
        nint pointer = new System.IntPtr(*(int*)storage);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (Bentley.MicroStation.XmlInstanceApi.XmlInstanceSchemaManager)handle.Target;
    }
    internal static unsafe Bentley.MicroStation.XmlInstanceApi.XmlInstanceSchemaManager GetSchemaManagerInstance(SchemaManagerStorage* storage) {
        nint pointer = new System.IntPtr(*(int*)storage);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (Bentley.MicroStation.XmlInstanceApi.XmlInstanceSchemaManager)handle.Target;
    }
    /// <summary>
    /// The native ID-cache wrapper keeps its GCHandle at offset 8, the same layout the schema
    /// manager uses.
    /// </summary>
    internal static unsafe Bentley.MicroStation.XmlInstanceApi.XmlInstanceIdCache GetIdCache(Bentley.XMLInstanceAPI.Native.XmlInstanceIdCache* cache) {
        return GetIdCacheValue((IdCacheStorage*)((nint)cache + 8));
    }
    /// <summary>
    /// Shares rhs's cache object with this wrapper instead of copying its entries.
    /// </summary>
    internal static unsafe Bentley.XMLInstanceAPI.Native.XmlInstanceIdCache* AssignIdCache(Bentley.XMLInstanceAPI.Native.XmlInstanceIdCache* cache, Bentley.XMLInstanceAPI.Native.XmlInstanceIdCache* rhs) {
        CopyIdCacheValue((IdCacheStorage*)((nint)cache + 8), (IdCacheStorage*)((nint)rhs + 8));
        return cache;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasDgnInstanceId(Bentley.XMLInstanceAPI.Native.XmlInstanceIdCache* cache, Bentley.WString* dgnInstanceId) {
        char* id = GetWStringBufferPointer((NativeWString*)dgnInstanceId);
        return GetIdCacheInstance((IdCacheStorage*)((nint)cache + 8)).ContainsDgnInstanceId(new string(id));
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasUserInstanceId(Bentley.XMLInstanceAPI.Native.XmlInstanceIdCache* cache, Bentley.WString* userInstanceId) {
        char* id = GetWStringBufferPointer((NativeWString*)userInstanceId);
        return GetIdCacheInstance((IdCacheStorage*)((nint)cache + 8)).ContainsUserInstanceId(new string(id));
    }
    /// <summary>
    /// Removes the entry matching the given user instance ID from the shared cache object, so every
    /// wrapper pointing at that object sees the removal.
    /// </summary>
    internal static unsafe void RemoveIdCacheEntry(Bentley.XMLInstanceAPI.Native.XmlInstanceIdCache* cache, Bentley.WString* userInstanceId) {
        char* id = GetWStringBufferPointer((NativeWString*)userInstanceId);
        GetIdCacheInstance((IdCacheStorage*)((nint)cache + 8)).RemoveEntry(new string(id));
    }
    internal static unsafe void ClearIdCache(Bentley.XMLInstanceAPI.Native.XmlInstanceIdCache* cache) {
        GetIdCacheInstance((IdCacheStorage*)((nint)cache + 8)).Clear();
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe IdCacheStorage* InitIdCacheHandle(IdCacheStorage* storage) {
        System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)storage = (int)handle;
        return storage;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe IdCacheStorage* InitIdCacheHandle(IdCacheStorage* target, IdCacheStorage* source) {
        nint sourcePointer = new System.IntPtr(*(int*)source);
        System.IntPtr handle;
        System.Runtime.InteropServices.GCHandle sourceHandle = (System.Runtime.InteropServices.GCHandle)sourcePointer;
        handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc(sourceHandle.Target);
        *(int*)target = (int)handle;
        return target;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeIdCacheHandle(IdCacheStorage* storage) {
        nint pointer = new System.IntPtr(*(int*)storage);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Free();
        *(int*)storage = 0;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe IdCacheStorage* SetIdCacheValue(IdCacheStorage* storage, Bentley.MicroStation.XmlInstanceApi.XmlInstanceIdCache value) {
        nint pointer = new System.IntPtr(*(int*)storage);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Target = value;
        return storage;
    }
    /// <summary>
    /// Retargets target's existing handle to source's cache object.
    /// </summary>
    internal static unsafe IdCacheStorage* CopyIdCacheValue(IdCacheStorage* target, IdCacheStorage* source) {
        nint pointer;
        Bentley.MicroStation.XmlInstanceApi.XmlInstanceIdCache value = GetIdCacheValue(source);
        pointer = new System.IntPtr(*(int*)target);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Target = value;
        return target;
    }
    /// <summary>
    /// GetIdCacheValue and GetIdCacheInstance below read the slot in the same way.
    /// </summary>
    internal static unsafe Bentley.MicroStation.XmlInstanceApi.XmlInstanceIdCache GetIdCacheValue(IdCacheStorage* storage) {
        nint pointer = new System.IntPtr(*(int*)storage);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (Bentley.MicroStation.XmlInstanceApi.XmlInstanceIdCache)handle.Target;
    }
    internal static unsafe Bentley.MicroStation.XmlInstanceApi.XmlInstanceIdCache GetIdCacheInstance(IdCacheStorage* storage) {
        nint pointer = new System.IntPtr(*(int*)storage);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (Bentley.MicroStation.XmlInstanceApi.XmlInstanceIdCache)handle.Target;
    }
    /// <summary>
    /// The API wrapper stores its GCHandle at offset 8, and assigning one wrapper to another shares
    /// the underlying managed API object.
    /// </summary>
    internal static unsafe Bentley.XMLInstanceAPI.Native.XmlInstanceApi* AssignXmlInstanceApi(Bentley.XMLInstanceAPI.Native.XmlInstanceApi* api, Bentley.XMLInstanceAPI.Native.XmlInstanceApi* rhs) {
        CopyApiHandle((ApiStorage*)((nint)api + 8), (ApiStorage*)((nint)rhs + 8));
        return api;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe ApiStorage* InitApiHandle(ApiStorage* storage) {
        System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)storage = (int)handle;
        return storage;
    }
    /// <summary>
    /// Unlike the one-argument overload, the handle starts out pointing at value.
    /// </summary>
    internal static unsafe ApiStorage* InitApiHandle(ApiStorage* storage, Bentley.MicroStation.XmlInstanceApi.XmlInstanceApi value) {
        System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc(value);
        *(int*)storage = (int)handle;
        return storage;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe ApiStorage* InitApiHandle(ApiStorage* target, ApiStorage* source) {
        nint sourcePointer = new System.IntPtr(*(int*)source);
        System.IntPtr handle;
        System.Runtime.InteropServices.GCHandle sourceHandle = (System.Runtime.InteropServices.GCHandle)sourcePointer;
        handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc(sourceHandle.Target);
        *(int*)target = (int)handle;
        return target;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeApiHandle(ApiStorage* storage) {
        nint pointer = new System.IntPtr(*(int*)storage);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Free();
        *(int*)storage = 0;
    }
    /// <summary>
    /// Reads source's object before touching target's handle, then retargets target to it.
    /// </summary>
    internal static unsafe ApiStorage* CopyApiHandle(ApiStorage* target, ApiStorage* source) {
        nint pointer;
        Bentley.MicroStation.XmlInstanceApi.XmlInstanceApi value = GetApiInstance(source);
        pointer = new System.IntPtr(*(int*)target);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        handle.Target = value;
        return target;
    }
    internal static unsafe Bentley.MicroStation.XmlInstanceApi.XmlInstanceApi GetApiValue(ApiStorage* storage) {
        nint pointer = new System.IntPtr(*(int*)storage);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (Bentley.MicroStation.XmlInstanceApi.XmlInstanceApi)handle.Target;
    }
    internal static unsafe Bentley.MicroStation.XmlInstanceApi.XmlInstanceApi GetApiInstance(ApiStorage* storage) {
        nint pointer = new System.IntPtr(*(int*)storage);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (Bentley.MicroStation.XmlInstanceApi.XmlInstanceApi)handle.Target;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsDllMainPending() {
        int insideDllMain;
        if (__native_dllmain_reason == uint.MaxValue) {
            insideDllMain = 0;
        } else {
            insideDllMain = 1;
        }
        if ((byte)insideDllMain == 0) {
            return true;
        }
        int insideVcclrit;
        if (__native_vcclrit_reason == uint.MaxValue) {
            insideVcclrit = 0;
        } else {
            insideVcclrit = 1;
        }
        if ((byte)insideVcclrit != 0) {
            return true;
        }
        int result;
        if ((byte)(__native_dllmain_reason == 1u ? 1 : 0) == 0 && (byte)(__native_dllmain_reason == 0u ? 1 : 0) == 0) {
            result = 1;
        } else {
            result = 0;
        }
        return (byte)result != 0;
    }
    /// <summary>
    /// Ignores cookie and always returns 0.
    /// </summary>
    internal static unsafe int KeepCookieAlive(void* cookie) {
        System.GC.KeepAlive(int.MaxValue);
        return 0;
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool ShouldRunCleanup() {
        int result;
        if (HasPerProcessData() && !perProcessInitialized || HasNativeData() && !nativeInitialized && __native_startup_state == __enative_startup_state.__uninitialized) {
            result = 1;
        } else {
            result = 0;
        }
        return (byte)result != 0;
    }
    /// <summary>
    /// Each Reset method below returns one field to its starting value and touches nothing else.
    /// </summary>
    internal static void ResetUnloadRegistration() {
        unloadEventsRegistered = 0;
    }
    internal static void ResetExitGate() {
        appExitGate = 0;
    }
    internal static void ResetExitPending() {
        exitPending = false;
    }
    internal static void ResetInitState() {
        initState = Startup.Progress.State.NotStarted;
    }
    internal static void ResetExitState() {
        exitState = Startup.Progress.State.NotStarted;
    }
    internal static void ResetRegistrationState() {
        registrationState = Startup.Progress.State.NotStarted;
    }
    internal static void ResetDomainLoadState() {
        domainLoadState = Startup.Progress.State.NotStarted;
    }
    /// <summary>
    /// The message is stored before the call, so if InitializeDefaultDomain throws, a caller that
    /// reports GetStringHandleValue(support), as StartNativeModule does, shows this text.
    /// LanguageSupport is read as a StringStorage because its first slot is the string handle set
    /// up by InitLanguageSupportHandle.
    /// </summary>
    internal static unsafe void FailDefaultDomainInit(Startup.LanguageSupport* support) {
        SetStringHandleValue((StringStorage*)support, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeDefaultDomain();
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void RegisterUnloadEvents(Startup.LanguageSupport* support) {
        SetStringHandleValue((StringStorage*)support, "The C++ module failed to load during registration for the unload events.\n");
        RegisterUnloadHandler(new System.EventHandler(OnAppDomainUnload));
    }
    internal static void RunAppExitCallback() {
        _app_exit_callback();
    }
    /// <summary>
    /// Runs the exit callback and clears the per-process flag. Only when native startup came from
    /// the module constructor does it also run _cexit and put the startup state back to
    /// __uninitialized. nativeInitialized is cleared in every case, and the method always returns
    /// 0.
    /// </summary>
    internal static unsafe int OnNativeExit(void* cookie) {
        _exit_callback();
        perProcessInitialized = false;
        if (nativeInitializedFromConstructor) {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            nativeInitializedFromConstructor = false;
        }
        nativeInitialized = false;
        return 0;
    }
    [System.Runtime.ConstrainedExecution.PrePrepareMethod]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static void OnAppDomainUnload(object source, System.EventArgs arguments) {
        // Only the first call to swap appExitGate from 0 to 1, and only after unload events are
        // registered, does the work. domainCount is decremented before the exit callback runs, and
        // the domain that brings it to zero, for example from 1 to 0, also uninitializes the
        // default domain.
        if (unloadEventsRegistered != 0 && System.Threading.Interlocked.Exchange(ref appExitGate, 1) == 0) {
            bool lastDomain = System.Threading.Interlocked.Decrement(ref domainCount) == 0;
            _app_exit_callback();
            if ((byte)(lastDomain ? 1 : 0) != 0) {
                UninitializeDefaultDomain();
            }
        }
    }
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void HandleRegistrationFailure(Startup.LanguageSupport* support, System.Exception innerException) {
        try {
            bool lastDomain = (byte)(System.Threading.Interlocked.Decrement(ref domainCount) == 0 ? 1 : 0) != 0;
            RunAppExitCallback();
            if (lastDomain) {
                UninitializeDefaultDomain();
            }
        } catch (System.Exception exception) {
            ChainException(innerException, exception);
        } catch {
            ChainException(innerException, null);
        }
    }
    [System.Diagnostics.DebuggerStepThrough]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static unsafe void StartNativeModule(Startup.LanguageSupport* support) {
        // Set only after domainCount has been incremented, so the catch blocks undo the count only
        // when it was actually added.
        bool counted = false;
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try {
            // A general message is stored first; later steps such as FailDefaultDomainInit and
            // RegisterUnloadEvents replace it, so a report names the last step that began.
            SetStringHandleValue((StringStorage*)support, "The C++ module failed to load.\n");
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            // The increment sits in the finally of an empty try inside a constrained region. That
            // way it and the counted flag are not split by a thread abort, and the flag always
            // matches the count.
            try {
            } finally {
                System.Threading.Interlocked.Increment(ref domainCount);
                counted = true;
            }
            InitializeModule(support);
        } catch (System.Exception exception) {
            if (counted) {
                HandleRegistrationFailure(support, exception);
            }
            ReportStartupFailure(GetStringHandleValue((StringStorage*)support), exception);
        } catch {
            if (counted) {
                HandleRegistrationFailure(support, null);
            }
            ReportStartupFailure(GetStringHandleValue((StringStorage*)support), null);
        }
    }
    /// <summary>
    /// Sets up the string handle in LanguageSupport's first slot; it must run before any
    /// SetStringHandleValue on support, and FreeLanguageSupportHandle releases it.
    /// </summary>
    internal static unsafe Startup.LanguageSupport* InitLanguageSupportHandle(Startup.LanguageSupport* support) {
        InitStringHandle((StringStorage*)support);
        return support;
    }
    internal static unsafe void FreeLanguageSupportHandle(Startup.LanguageSupport* support) {
        FreeStringHandle((StringStorage*)support);
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe System.ValueType GetManagedHandleValue() {
        if (managedHandleSlot != null) {
            nint slot = new System.IntPtr(managedHandleSlot);
            return System.Runtime.InteropServices.GCHandle.FromIntPtr(slot);
        }
        return null;
    }
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool HasManagedHandle() {
        int result;
        if (GetManagedHandle() == null) {
            result = 0;
        } else {
            result = 1;
        }
        return (byte)result != 0;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void EnsureManagedHandle() {
        if (!HasManagedHandle()) {
            object lockObject = new object();
            managedHandleSlot = null;
            SetManagedHandle(lockObject);
            atexitDepth = 0;
        }
        atexitDepth = atexitDepth + 1;
    }
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool TryEnsureManagedHandle() {
        EnsureManagedHandle();
        return HasManagedHandle();
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static void ReleaseManagedHandle() {
        atexitDepth = atexitDepth - 1;
        if (atexitDepth == 0) {
            RemoveManagedHandle();
        }
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_m() {
        bool expected = true;
        int result = 0;
        if (TryEnsureManagedHandle() == expected) {
            System.IntPtr buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            onExitBegin = (delegate*<void>*)_encode_pointer(buffer.ToPointer());
            // begin equal to end means no entries are registered yet; both hold the encoded
            // pointer.
            onExitEnd = onExitBegin;
            exitListSize = 32u;
            result = 1;
        }
        return result;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain() {
        bool expected = true;
        if (TryEnsureManagedHandle() == expected) {
            System.IntPtr buffer = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(buffer.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static System.ModuleHandle GetThisModuleHandle() {
        return typeof(Startup.ThisModule).Module.ModuleHandle;
    }
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken) {
        System.IntPtr pointer;
        System.RuntimeMethodHandle method;
        System.ModuleHandle module = GetThisModuleHandle();
        method = module.ResolveMethodHandle((int)methodToken);
        pointer = method.GetFunctionPointer();
        return (delegate*<void*>)pointer.ToPointer();
    }
}
