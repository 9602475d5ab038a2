internal partial class Module1
{
    /// <summary>
    /// DomainUnload swaps this from 0 to 1 with Interlocked.Exchange, and only the caller that sees
    /// the old 0 runs the exit work. ResetAppExitStarted puts it back to 0. FixedAddressValueType
    /// gives the field one fixed storage location for the life of the app domain.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int appExitStarted;

    /// <summary>
    /// Progress marker for the language-support stage. ResetLanguageSupportState writes NotStarted
    /// into it.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State languageSupportState;

    /// <summary>
    /// Start-up flag pinned by FixedAddressValueType like the fields around it. ResetEntered clears
    /// it to false.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool isEntered;

    /// <summary>
    /// Progress marker for the vtable stage. ResetVtableState writes NotStarted into it.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State vtableState;

    /// <summary>
    /// DomainUnload does nothing while this is 0. It is tested before appExitStarted, so while it
    /// is 0 the Exchange on appExitStarted is not attempted and that field keeps its value.
    /// ResetExitRegistered writes 0.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int exitRegistered;

    /// <summary>
    /// Progress marker for the domain stage. ResetDomainState writes NotStarted into it.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State domainState;

    /// <summary>
    /// Progress marker for the native stage. ResetNativeState writes NotStarted into it.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State nativeState;

    /// <summary>
    /// _initatexit_app_domain sets this to 32 alongside a 128-byte block. That gives 4 bytes per
    /// entry, the same width as the 4-byte pointer slots this class reads and writes everywhere
    /// else.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// Holds the value _encode_pointer returned for the 128-byte AllocHGlobal block, not the raw
    /// block address itself.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// _initatexit_app_domain copies the begin value into this, so right after set-up begin and end
    /// hold the same encoded value.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Null means no handle is held, and GetCookieHandle then returns null instead of a boxed
    /// GCHandle. AcquireCookie sets it to null before calling StoreCookie on a new object.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe void* cookieHandle;

    /// <summary>
    /// Number of outstanding AcquireCookie calls. AcquireCookie resets it to 0 when HasCookie is
    /// false and then adds 1, so the first acquire leaves 1. ReleaseCookie calls FreeCookie when it falls
    /// back to 0.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int cookieRefCount;

    /// <summary>
    /// _initatexit_m and _initatexit_app_domain pass each fresh AllocHGlobal block through this and
    /// keep only the returned value. The ReliabilityContract marks it as fit for constrained
    /// execution regions. SuppressUnmanagedCodeSecurity skips the runtime's security stack walk on
    /// every call.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("MSVCR80.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=false, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void* _encode_pointer(void* p0);

    // Decode an encoded pointer value.

    [System.Runtime.InteropServices.DllImport("MSVCR80.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=false, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void* _decode_pointer(void* p0);

    // Return an encoded NULL.

    [System.Runtime.InteropServices.DllImport("MSVCR80.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=false, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void* _encoded_null();

    /// <summary>
    /// ThisCall convention: p0 is passed as the native this pointer rather than on the stack. Every
    /// ustation.dll import here sets SetLastError=true, so the runtime saves the thread's last
    /// Win32 error after the call, readable through Marshal.GetLastWin32Error.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void rt(std.exception* p0);

    /// <summary>
    /// Cdecl with a bare void*, so the address passes through with no marshaling. With CharSet.None
    /// and ExactSpelling=false, the runtime also tries the name with an A suffix when the plain
    /// export is not found.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void ru(void* p0);

    /// <summary>
    /// ThisCall with two pointers: p0 becomes the this pointer and p1 the stack argument. The
    /// returned pointer comes back unwrapped.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe std.exception* rv(std.exception* p0, std.exception* p1);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void rw(std.f* p0);

    /// <summary>
    /// ClearElementDescr is the caller. It passes the address of the handle's slot at offset 12,
    /// not the value in it, and only when the byte at offset 21 is set. ClearElementDescr zeroes
    /// the slot afterwards in either case.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void mdlElmdscr_freeAll(msElementDescr** p0);

    /// <summary>
    /// ThisCall with the handle as the this pointer. ReleaseElemHandle and SetElemRef call it only
    /// when the int at offset 4 of the handle is nonzero, and in both cases after ClearElementDescr
    /// has already run.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void rx(Bentley.Ustn.Element.ElemHandle* p0);

    /// <summary>
    /// ThisCall, so p0 is the native this pointer and p1 the one stack argument.
    /// AssignEditElemHandle passes the destination as p0 and the source as p1 and discards the
    /// result. AssignElemHandleFrom returns the result to its caller.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe Bentley.Ustn.Element.ElemHandle* ry(Bentley.Ustn.Element.ElemHandle* p0, Bentley.Ustn.Element.ElemHandle* p1);

    /// <summary>
    /// delete is not a C# keyword, so the method needs no @ escape and the export is looked up
    /// under the name as written.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void delete(void* p0);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void sa(char* p0, char* p1);

    /// <summary>
    /// CompareString passes it the string buffer advanced by _Off, the other text _Ptr and the
    /// clamped count t. Any nonzero result from it becomes the comparison result unchanged.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int sb(char* p0, char* p1, uint p2);

    /// <summary>
    /// Bound to the export sc through EntryPoint. CompareString, AssignString and EraseString call
    /// it when an offset lies past the stored length, before they compute length minus offset.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", EntryPoint="sc", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void ThrowOutOfRange();

    /// <summary>
    /// Bound to the export sd through EntryPoint. GrowString calls it for any requested size above
    /// 2147483646, which is int.MaxValue minus 1, before it looks at the capacity.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", EntryPoint="sd", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void ThrowLengthError();

    /// <summary>
    /// CompareString and the one-argument AssignString use its result as the character count for a
    /// raw _Ptr.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe uint se(char* p0);

    /// <summary>
    /// Taken from msvcrt.dll with narrow sbyte* buffers. CopyString is the caller and fixes the
    /// destination size at 1024. strcpy_s returns 0 when the copy succeeds and a nonzero error code
    /// otherwise.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int strcpy_s(sbyte* p0, uint p1, sbyte* p2);

    /// <summary>
    /// MoveChars forwards its four arguments here in the same order: _First1, _Size, _First2,
    /// _Count.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe char* sf(char* p0, uint p1, char* p2, uint p3);

    /// <summary>
    /// CopyChars forwards here. ReleaseStringBuffer also calls it directly with a size of 8, and
    /// the four-argument AssignString calls it with b's capacity as the size.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe char* sg(char* p0, uint p1, char* p2, uint p3);

    /// <summary>
    /// StdCall, unlike the Cdecl imports from the same msvcrt.dll around it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    /// <summary>
    /// All three text arguments are sbyte*, narrow single-byte strings of the kind GetAnsiString
    /// yields, not the UTF-16 char* buffers that GetUnicodeString yields.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int mdlSystem_loadMdlProgram(sbyte* p0, sbyte* p1, sbyte* p2);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern int mdlSystem_getWorkmode();

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void mdlOutput_errorNum(int p0);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern int mdlActiveModel_is3d();

    /// <summary>
    /// GetStreamTracePondDepth and GetWaterShedPondDepth each multiply a form's pond depth by this
    /// value, taken for the model mdlModelRef_getActive returns.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe double mdlModelRef_getUorPerMaster(Bentley.Ustn.DgnModelRef* p0);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe Bentley.DTM.IBcDTM* sh(char* p0);

    /// <summary>
    /// The text is a narrow sbyte* string; both ints go by value.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int mdlDialog_openMessageBox(int p0, sbyte* p1, int p2);

    /// <summary>
    /// p0 and p3 are narrow sbyte* strings, and the two ints between them go by value.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void mdlInput_sendKeyin(sbyte* p0, int p1, int p2, sbyte* p3);

    /// <summary>
    /// Takes a narrow name and returns a raw mdlDesc pointer without any wrapper, so a null result
    /// arrives as a null pointer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe mdlDesc* mdlSystem_findMdlDesc(sbyte* p0);

    /// <summary>
    /// Takes narrow sbyte* text, the form GetAnsiString returns for a ScopedString.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void mdlOutput_error(sbyte* p0);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void mdlState_startDefaultCommand();

    /// <summary>
    /// p0 is narrow text. The two structs go by pointer, so the callee reads, and may write, the
    /// caller's fileopenextrainfo and fileopenparams.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int mdlDialog_fileOpenExt(sbyte* p0, fileopenextrainfo* p1, fileopenparams* p2, int p3);

    /// <summary>
    /// Wide variant: p0 is a char* UTF-16 buffer, matching what GetUnicodeString produces.
    /// mdlResource_loadFromStringList further down takes the same arguments but with a narrow
    /// sbyte* buffer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int mdlResource_loadFromStringListW(char* p0, uint p1, uint p2, uint p3);

    /// <summary>
    /// The ElementTemplate** lets the callee store a template pointer into the caller's variable.
    /// loadByPath, getExistingTemplateInFile and loadActive take the same double pointer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int mdlElementTemplate_loadFromElement(ElementTemplate** p0, Bentley.IElementRef* p1, Bentley.Ustn.DgnModelRef* p2);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void mdlTemplateManager_attachToElement(Bentley.IElementRef* p0);

    /// <summary>
    /// The path p1 is a wide char* string; the template pointer comes back through p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int mdlElementTemplate_loadByPath(ElementTemplate** p0, char* p1);

    /// <summary>
    /// Returns a DgnFile pointer of the type mdlElementTemplate_getExistingTemplateInFile takes as
    /// its last argument.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe Bentley.DgnFile* mdlDgnFileObj_getMasterFile();

    /// <summary>
    /// Takes a wide char* name and a DgnFile pointer; any template found is stored through p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int mdlElementTemplate_getExistingTemplateInFile(ElementTemplate** p0, char* p1, Bentley.DgnFile* p2);

    /// <summary>
    /// Also takes ElementTemplate**, which is the address of the caller's variable rather than the
    /// template pointer itself.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int mdlElementTemplate_free(ElementTemplate** p0);

    /// <summary>
    /// The template goes in by single pointer here, unlike the loaders, and p1 is a wide char*
    /// buffer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int mdlElementTemplate_getPath(ElementTemplate* p0, char* p1, uint p2);

    /// <summary>
    /// Only the output double pointer is passed, so the callee fills in the caller's template
    /// variable.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int mdlElementTemplate_loadActive(ElementTemplate** p0);

    /// <summary>
    /// ReleaseStringBuffer hands it the heap character buffer read from offset 4. By then the
    /// characters worth keeping have already been copied into the inline area.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void memutil_free(void* p0);

    /// <summary>
    /// AllocateChars is the caller. It asks for 2 bytes per character and passes a fixed second
    /// argument.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void* memutil_malloc(uint p0, int p1);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void si(Bentley.IElementRef* p0, Bentley.WString* p1);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int sj(Bentley.Ustn.Element.EditElemHandle* p0, Bentley.Ustn.DgnModelRef* p1);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern int mdlCurrTrans_end();

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe Bentley.DTM.IDTM* sk(Bentley.DTM.IBcDTM* p0);

    /// <summary>
    /// The bool is marshaled as one byte (U1), so the native side sees 0 or 1 rather than a 4-byte
    /// BOOL.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int sl(Bentley.Ustn.Element.EditElemHandle* p0, Bentley.DTM.IDTM* p1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool p2);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int mdlCurrTrans_translateOriginWorld(_dPoint3d* p0);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern int mdlCurrTrans_scale(double p0, double p1, double p2);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern int mdlCurrTrans_identity();

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern int mdlCurrTrans_begin();

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int mdlModelRef_getGlobalOrigin(Bentley.Ustn.DgnModelRef* p0, _dPoint3d* p1);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe double mdlModelRef_getUorPerMeter(Bentley.Ustn.DgnModelRef* p0);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void sm(Bentley.Ustn.Element.EditElemHandle* p0, Bentley.Ustn.DgnModelRef* p1);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int sn(Bentley.DTM.IBcDTM* p0);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int so(Bentley.DTM.IBcDTM* p0);

    /// <summary>
    /// Both text arguments are narrow sbyte* strings; the two ints go by value.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int mdlOutput_messageCenter(int p0, sbyte* p1, sbyte* p2, int p3);

    /// <summary>
    /// Narrow counterpart of mdlResource_loadFromStringListW: the same four arguments, with p0 as
    /// sbyte* instead of char*.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int mdlResource_loadFromStringList(sbyte* p0, uint p1, uint p2, uint p3);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void mdlUndo_endGroup();

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void mdlUndo_startGroup();

    [System.Runtime.InteropServices.DllImport("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

    [System.Runtime.InteropServices.DllImport("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern int __CxxQueryExceptionSize();

    [System.Runtime.InteropServices.DllImport("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int __CxxDetectRethrow(void* p0);

    [System.Runtime.InteropServices.DllImport("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

    [System.Runtime.InteropServices.DllImport("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    /// <summary>
    /// ApplyElementTemplate calls this second, and only after mdlElementTemplate_attachToElement
    /// has returned 0. It passes 1 as the last argument.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int mdlElementTemplate_applyElementParams(ElementTemplate* p0, Bentley.IElementRef* p1, Bentley.Ustn.DgnModelRef* p2, int p3);

    /// <summary>
    /// ApplyElementTemplate passes the result of this call straight into dgnCache_findElemByID.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe Bentley.DgnCache* mdlModelRef_getCache(Bentley.Ustn.DgnModelRef* p0);

    /// <summary>
    /// Takes the 64-bit ID that elementRef_getElemID returns. ApplyElementTemplate uses it to find
    /// the element again after each template call.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe Bentley.IElementRef* dgnCache_findElemByID(Bentley.DgnCache* p0, ulong p1);

    /// <summary>
    /// ApplyElementTemplate's first template call. Any nonzero result is returned to the caller
    /// right after the handle has been refreshed.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int mdlElementTemplate_attachToElement(ElementTemplate* p0, Bentley.IElementRef* p1, Bentley.Ustn.DgnModelRef* p2);

    /// <summary>
    /// Returns a ulong, the same width dgnCache_findElemByID accepts, so the ID passes between the
    /// two without conversion.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe ulong elementRef_getElemID(Bentley.IElementRef* p0);





    /// <summary>
    /// Takes no argument. Both pond-depth getters call it on every read, so the scale follows
    /// whichever model is active at that moment.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe Bentley.Ustn.DgnModelRef* mdlModelRef_getActive();




    /// <summary>
    /// The name goes in as a narrow sbyte* string and the int by value.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int mdlSystem_setMdlAppClass(sbyte* p0, int p1);


    /// <summary>
    /// FindElementByName calls this with the element handle and the WString at offset 28 of its
    /// user arguments. Only a 0 result lets the name comparison run.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int sq(Bentley.Ustn.Element.ElemHandle* p0, Bentley.WString* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe DTMAnalysisDefaultOperator* sr(DTMAnalysisDefaultOperator* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe Bentley.Ustn.Element.IMicrostationDTMPointAnalysisParameter* ss(Bentley.Ustn.Element.IMicrostationDTMPointAnalysisParameter* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void st(Bentley.Ustn.Element.ElemAgendaEntry* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void* su(Bentley.Ustn.Element.ElemAgendaEntry* p0, uint p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe Bentley.Ustn.Element.ElemAgendaEntry* sv(Bentley.Ustn.Element.ElemAgendaEntry* p0, Bentley.Ustn.Element.ElemAgendaEntry* p1);

    /// <summary>
    /// The @ lets C# use the keyword new as a method name. The export looked up is new, without the
    /// @.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void* @new(uint p0);

    /// <summary>
    /// TransformPoints calls this with the caller's point array, the transform stored at offset 288
    /// of the converter and the point count. pts is the only point pointer given, so it serves as
    /// both input and output.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void mdlTMatrix_transformPointArray(_dPoint3d* p0, transform* p1, int p2);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void mdlTMatrix_transformPoint(_dPoint3d* p0, transform* p1);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int mdlModelRef_isActiveModel(Bentley.Ustn.DgnModelRef* p0);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe referenceFile* mdlRefFile_getInfo(Bentley.Ustn.DgnModelRef* p0);

    /// <summary>
    /// p1 and p2 are the referenceFile pointer type that mdlRefFile_getInfo returns, and the
    /// transform is written through p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void mdlRefFile_getTransformFromParent(transform* p0, referenceFile* p1, referenceFile* p2);

    /// <summary>
    /// p0 is an untyped void*, so the runtime passes the address with no type check on what it
    /// points to.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int mdlRefFile_getParameters(void* p0, int p1, Bentley.Ustn.DgnModelRef* p2);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void mdlTMatrix_getIdentity(transform* p0);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void mdlTMatrix_scale(transform* p0, transform* p1, double p2, double p3, double p4);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void mdlTMatrix_translate(transform* p0, transform* p1, double p2, double p3, double p4);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void mdlTMatrix_multiply(transform* p0, transform* p1, transform* p2);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int mdlTMatrix_getInverse(transform* p0, transform* p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe Bentley.Ustn.Element.IMicrostationDTMStreamTraceParameter* sw(Bentley.Ustn.Element.IMicrostationDTMStreamTraceParameter* p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe Bentley.Ustn.Element.IMicrostationDTMWaterShedParameter* sx(Bentley.Ustn.Element.IMicrostationDTMWaterShedParameter* p0);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int mdlDisplayPath_getCursorIndex(DisplayPath* p0);

    [System.Runtime.InteropServices.DllImport("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void* __RTDynamicCast(void* p0, int p1, void* p2, void* p3, int p4);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.ThisCall, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe Bentley.Ustn.Element.Handler* sy(Bentley.Ustn.Element.ElemHandle* p0, Bentley.Ustn.Element.MissingHandlerPermissions p1);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe Bentley.Ustn.DgnModelRef* mdlDisplayPath_getPathRoot(DisplayPath* p0);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe Bentley.IElementRef* mdlDisplayPath_getElem(DisplayPath* p0, int p1);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void* _getFiberPtrId();

    [System.Runtime.InteropServices.DllImport("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void _amsg_exit(int p0);

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void __security_init_cookie();

    /// <summary>
    /// Win32 Sleep from kernel32.dll, declared StdCall as Win32 exports are. p0 is the delay, in
    /// milliseconds, for the calling thread.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("kernel32.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.StdCall, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void Sleep(uint p0);

    /// <summary>
    /// Both ThrowModuleLoadException overloads bind to the export sz. Initialize uses this
    /// two-argument form, passing the message last stored in the LanguageSupport string handle and
    /// the caught exception or null.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", EntryPoint="sz", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void ThrowModuleLoadException(string p0, System.Exception p1);

    /// <summary>
    /// Same export sz as the overload above, with the message alone.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", EntryPoint="sz", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void ThrowModuleLoadException(string p0);

    [System.Runtime.InteropServices.DllImport("ustation.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void ta();

    /// <summary>
    /// Bound to the export tb. Cleanup calls it with the original load failure first and the
    /// exception from the exit work second, or null when the throw was not a System.Exception.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", EntryPoint="tb", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void ThrowNestedModuleLoadException(System.Exception p0, System.Exception p1);

    /// <summary>
    /// Bound to the export tc. RegisterUnloadEvents passes it an EventHandler wrapping
    /// DomainUnload.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ustation.dll", EntryPoint="tc", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void RegisterModuleUninitializer(System.EventHandler p0);

    /// <summary>
    /// C runtime _cexit runs the runtime's exit-time cleanup without ending the process.
    /// DefaultDomainExit calls it only while CRuntimeExitOwed is set.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void _cexit();

    [System.Runtime.InteropServices.DllImport("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [System.Runtime.InteropServices.DllImport("msvcrt.dll", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl, CharSet=System.Runtime.InteropServices.CharSet.None, ExactSpelling=false, PreserveSig=true, SetLastError=true, BestFitMapping=false, ThrowOnUnmappableChar=false)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern void terminate();

    /// <summary>
    /// Assignment helper for EditElemHandle pointers. Both sides are viewed through their
    /// ElemHandle layout and handed to ry, destination first. ry's return value is dropped and b is
    /// returned. Unlike AssignElemHandleFrom, this helper has no same-address check and does not
    /// call ReleaseElemHandle on b first.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName()]
    internal static unsafe Bentley.Ustn.Element.EditElemHandle* AssignEditElemHandle(Bentley.Ustn.Element.EditElemHandle* b, Bentley.Ustn.Element.EditElemHandle* e)
    {
        ry((Bentley.Ustn.Element.ElemHandle*)b, (Bentley.Ustn.Element.ElemHandle*)e);
        return b;
    }

    /// <summary>
    /// Teardown for an ElemHandle. All of the work happens in ReleaseElemHandle.
    /// </summary>
    internal static unsafe void DestroyElemHandle(Bentley.Ustn.Element.ElemHandle* b)
    {
        ReleaseElemHandle(b);
    }

    /// <summary>
    /// Empties an ElemHandle in a fixed order: the descriptor first, then rx when offset 4 is set,
    /// then lz. Its own steps do not write the reference at offset 0 or the model at offset 8.
    /// </summary>
    internal static unsafe void ReleaseElemHandle(Bentley.Ustn.Element.ElemHandle* b)
    {
        // Runs before rx, so by the time rx gets the handle the descriptor slot at 12 is already
        // empty, and freed if byte 21 called for it.
        ClearElementDescr(b);
        // InitElemHandle sets the int at offset 4 to 0, and rx is called only when it is nonzero.
        if (*(int*)&((sbyte*)b)[4] != 0)
        {
            rx(b);
        }

        // lz runs on every path, whether or not rx was called.
        lz(b);
        return;
    }

    /// <summary>
    /// Drops the element descriptor held at offset 12. The descriptor is freed only when the byte
    /// at offset 21 is set; otherwise the pointer is just cleared. Example: a slot holding 0x5000
    /// with byte 21 at 1 calls mdlElmdscr_freeAll and then clears both; the same slot with byte 21
    /// at 0 only has the slot zeroed.
    /// </summary>
    internal static unsafe void ClearElementDescr(Bentley.Ustn.Element.ElemHandle* b)
    {
        Bentley.Ustn.Element.ElemHandle* e;
        // e addresses the slot itself, not the descriptor. Below it is read as an int and passed
        // on as msElementDescr**.
        e = (Bentley.Ustn.Element.ElemHandle*)&((sbyte*)b)[12];
        // An empty slot ends the method at once, and byte 21 is left as it was.
        if (0 != *(int*)e)
        {
            if (((sbyte*)b)[21] != 0)
            {
                // Passing the slot's address gives the callee the location as well as the
                // descriptor. Byte 21 is cleared right after, so it no longer marks the slot once
                // the slot has been zeroed.
                mdlElmdscr_freeAll((msElementDescr**)e);
                ((sbyte*)b)[21] = 0;
            }

            *(int*)e = 0;
        }

        return;
    }

    /// <summary>
    /// An EditElemHandle is released through its ElemHandle view. Only the ElemHandle fields are
    /// touched.
    /// </summary>
    internal static unsafe void DestroyEditElemHandle(Bentley.Ustn.Element.EditElemHandle* b)
    {
        ReleaseElemHandle((Bentley.Ustn.Element.ElemHandle*)b);
    }

    /// <summary>
    /// Lazily turns the managed string held by the handle at offset 8 into a native ANSI copy and
    /// caches its address at offset 12. A nonzero byte at offset 4 short-circuits to a zero pointer
    /// without converting anything. Later calls return the cached address, so the copy reflects the
    /// string as it was at the first call, even if the handle's target changes afterwards.
    /// </summary>
    internal static unsafe nint GetAnsiPointer(Bentley.Interop.ScopedString* b)
    {
        System.IntPtr e;
        // The byte at offset 4 is tested first. When it is set, neither cache slot is read or
        // filled.
        if (((sbyte*)b)[4] != 0)
        {
            return (System.IntPtr)0;
        }

        // Offset 12 stays 0 until the first conversion. Marshal.StringToHGlobalAnsi returns
        // IntPtr.Zero for a null string, so a null target leaves the slot at 0 and the next call
        // tries again.
        if (0 == *(int*)&((sbyte*)b)[12])
        {
            e = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(GetStringHandle((StringRoot*)&((sbyte*)b)[8]));
            *(int*)&((sbyte*)b)[12] = (int)e;
        }

        // Returns the cached slot, so repeated calls hand out the same native buffer.
        return (System.IntPtr)(*(int*)&((sbyte*)b)[12]);
    }

    /// <summary>
    /// Same offset-4 guard as GetAnsiPointer, then the cached ANSI address viewed as sbyte*, the
    /// narrow form taken by imports such as mdlOutput_error.
    /// </summary>
    internal static unsafe sbyte* GetAnsiString(Bentley.Interop.ScopedString* b)
    {
        System.IntPtr e;
        if (((sbyte*)b)[4] != 0)
        {
            return (sbyte*)0;
        }

        e = GetAnsiPointer(b);
        return (sbyte*)e.ToPointer();
    }

    /// <summary>
    /// UTF-16 counterpart of GetAnsiPointer. The copy comes from Marshal.StringToHGlobalUni and is
    /// cached at offset 16, independent of the ANSI cache at 12. Calling both methods builds two
    /// separate native copies of the same string.
    /// </summary>
    internal static unsafe char* GetUnicodeString(Bentley.Interop.ScopedString* b)
    {
        System.IntPtr e;
        if (((sbyte*)b)[4] != 0)
        {
            return null;
        }

        // As with the ANSI slot, a null managed string leaves offset 16 at 0, and null is
        // returned.
        if (0 == *(int*)&((sbyte*)b)[16])
        {
            e = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(GetStringHandle((StringRoot*)&((sbyte*)b)[8]));
            *(int*)&((sbyte*)b)[16] = (int)e;
        }

        return (char*)*(int*)&((sbyte*)b)[16];
    }

    /// <summary>
    /// Per-element callback that fills a result handle when an element's WString matches a wanted
    /// name. The userArgs block holds the result ElemHandle at offset 0, a char* to the wanted name
    /// at offset 24 and a WString work area at offset 28. It returns 32768 after a match and 0
    /// otherwise.
    /// </summary>
    internal static unsafe int FindElementByName(Bentley.Ustn.Element.ElemHandle* eh, void* userArgs)
    {
        void* o;
        // o is the WString at offset 28. The same storage is used for every element: it is passed
        // to sq and then read by StringEquals.
        o = &((sbyte*)userArgs)[28];
        // && short-circuits, so StringEquals runs only when sq returns 0. A 0 from CompareString
        // also requires the stored length to equal the count se gives for the wanted name, so a
        // prefix match is not enough.
        if (0 == sq(eh, (Bentley.WString*)o) && StringEquals((std.StdWString*)o, (char*)*(int*)&((sbyte*)userArgs)[24]))
        {
            // The match is copied into the result handle at offset 0 of userArgs.
            // AssignElemHandleFrom first releases whatever that handle held.
            AssignElemHandleFrom((Bentley.Ustn.Element.ElemHandle*)userArgs, eh);
            return 32768;
        }

        return 0;
    }

    /// <summary>
    /// Attaches a template to the element in el, then applies the template's element parameters. It
    /// returns the attach status if that is nonzero, and otherwise the status of the apply step.
    /// The element ID is read once at the start, and after each of the two template calls the
    /// handle is re-pointed to whatever dgnCache_findElemByID finds for that ID. The EditElemHandle
    /// fields used are the element reference at offset 0 and the model reference at offset 8.
    /// </summary>
    internal static unsafe int ApplyElementTemplate(Bentley.Ustn.Element.EditElemHandle* el, ElementTemplate* elmTemplate)
    {
        Bentley.Ustn.DgnModelRef* o;
        Bentley.Ustn.DgnModelRef* e;
        ulong s;
        Bentley.IElementRef* @as;
        Bentley.Ustn.DgnModelRef* b;
        Bentley.IElementRef* t;
        Bentley.Ustn.DgnModelRef* @if;
        int by;
        // Read before either template call, so both refreshes look up the same ID s.
        s = elementRef_getElemID((Bentley.IElementRef*)*(int*)el);
        t = (Bentley.IElementRef*)*(int*)el;
        // The model reference at offset 8 goes with the current element reference into the attach
        // call.
        b = (Bentley.Ustn.DgnModelRef*)*(int*)&((sbyte*)el)[8];
        by = mdlElementTemplate_attachToElement(elmTemplate, t, b);
        // The model is read again from the handle, so both the cache lookup and SetElemRef use
        // whatever model offset 8 holds after the attach.
        e = (Bentley.Ustn.DgnModelRef*)*(int*)&((sbyte*)el)[8];
        o = e;
        @as = dgnCache_findElemByID(mdlModelRef_getCache(e), s);
        // SetElemRef drops any descriptor and writes the found reference and the model back into
        // the handle. A null from the lookup leaves a null reference at offset 0 and byte 20 at 0.
        SetElemRef((Bentley.Ustn.Element.ElemHandle*)el, @as, o);
        // The handle is refreshed before this early return, so even a failed attach leaves el
        // pointing at the lookup result.
        if (0 != by)
        {
            return by;
        }

        // The apply step reads the refreshed reference and model from the handle, so it works on
        // the element found after the attach.
        @if = (Bentley.Ustn.DgnModelRef*)*(int*)&((sbyte*)el)[8];
        @as = (Bentley.IElementRef*)*(int*)el;
        by = mdlElementTemplate_applyElementParams(elmTemplate, @as, @if, 1);
        @if = (Bentley.Ustn.DgnModelRef*)*(int*)&((sbyte*)el)[8];
        o = @if;
        // Second refresh, with the same saved ID s. The apply call's status is returned whatever
        // this lookup finds.
        @as = dgnCache_findElemByID(mdlModelRef_getCache(@if), s);
        SetElemRef((Bentley.Ustn.Element.ElemHandle*)el, @as, o);
        return by;
    }

    /// <summary>
    /// Reads the LandXML file named by the string handle at offset 12. It returns the names of
    /// Surface elements found inside Surfaces and stores the last Imperial or Metric linearUnit
    /// seen inside Units in the string handle at offset 16. The list handle at offset 0 gets a
    /// fresh list on every call, and that same list object is returned. Example: a Units element
    /// holding Metric with linearUnit meter, followed by a Surfaces element holding Surface
    /// elements named EG and FG, returns EG and FG and stores meter.
    /// </summary>
    internal static unsafe System.Collections.Generic.List<string> GetSurfaceNames(Bentley.DTM.Commands.LandXMLImporter* b)
    {
        bool o;
        bool s;
        System.Xml.XmlReader e;
        Bentley.DTM.Commands.LandXMLImporter* t;
        // The old list is replaced before the file check, so a missing file returns an empty list
        // rather than the previous names.
        SetListHandle((StringListRoot*)b, new System.Collections.Generic.List<string>());
        t = (Bentley.DTM.Commands.LandXMLImporter*)&((sbyte*)b)[12];
        // File.Exists returns false for a null path, so a handle with no string also yields the
        // empty list.
        if (System.IO.File.Exists(GetStringHandle((StringRoot*)t)))
        {
            // s marks being inside Units and o marks being inside Surfaces. Both start false on
            // every call.
            s = false;
            o = false;
            // XmlReader.Create runs before the try, so an exception from opening the file is not
            // caught here and leaves the method.
            e = System.Xml.XmlReader.Create(GetStringHandle((StringRoot*)t));
            try
            {
                while (e.Read())
                {
                    System.Xml.XmlNodeType s2 = e.NodeType;
                    // Only Element and EndElement nodes matter. Text, comments and whitespace fall
                    // through both branches.
                    if (s2 != System.Xml.XmlNodeType.Element)
                    {
                        if (s2 == System.Xml.XmlNodeType.EndElement)
                        {
                            // An end tag named Surfaces or Units clears its own flag; any other
                            // end tag changes nothing.
                            if (e.Name == "Surfaces")
                            {
                                o = false;
                            }
                            else if (e.Name == "Units")
                            {
                                s = false;
                            }
                        }
                    }
                    else if (s)
                    {
                        // Inside Units, each Imperial or Metric start tag overwrites the unit, so
                        // the last one read wins. GetAttribute returns null when linearUnit is
                        // absent, and that null is stored.
                        if (e.Name == "Imperial")
                        {
                            SetStringHandle((StringRoot*)&((sbyte*)b)[16], e.GetAttribute("linearUnit"));
                        }
                        else if (e.Name == "Metric")
                        {
                            SetStringHandle((StringRoot*)&((sbyte*)b)[16], e.GetAttribute("linearUnit"));
                        }
                    }
                    else if (o)
                    {
                        // Inside Surfaces, any element named Surface counts, at whatever depth it
                        // sits. A Surface without a name attribute adds null to the list.
                        if (e.Name == "Surface")
                        {
                            GetListHandleValue((StringListRoot*)b).Add(e.GetAttribute("name"));
                        }
                    }
                    else if (e.Name == "Units")
                    {
                        // Units and Surfaces start tags are recognised only while neither flag is
                        // set, because the s and o branches are tested first. A Units tag inside
                        // Surfaces therefore does not switch to unit parsing.
                        s = true;
                    }
                    else if (e.Name == "Surfaces")
                    {
                        o = true;
                    }
                }
            }
            catch (System.Exception by)
            {
                // Any System.Exception from reading, such as malformed XML, ends the loop. The
                // message goes only to Debug output, and the names collected before the error stay
                // in the list.
                System.Diagnostics.Debug.WriteLine(by.Message);
            }

            // Disposal comes after the catch, so it also runs after a caught read error.
            if (e != null)
            {
                ((System.IDisposable)e).Dispose();
            }
        }

        // Returns the list now held at offset 0, the same object that GetListHandleValue and
        // ContainsSurface read.
        return GetListHandle((StringListRoot*)b);
    }

    /// <summary>
    /// Tests whether surfaceName is in the list GetSurfaceNames built. List.Contains uses the
    /// default string comparer, which is ordinal and case-sensitive, so EG does not match eg. The
    /// handle at offset 0 needs a list target; a null target throws NullReferenceException.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool ContainsSurface(Bentley.DTM.Commands.LandXMLImporter* b, string surfaceName)
    {
        return GetListHandleValue((StringListRoot*)b).Contains(surfaceName);
    }

    /// <summary>
    /// Callback shape: a native narrow name and an opaque argument come in, and a one-byte bool
    /// goes out. new String(sbyte*) returns an empty string for a null pointer, so a null name is
    /// looked up as an empty string.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool SurfaceNameFilter(sbyte* surfaceName, void* userArg)
    {
        // userArg is ignored, and the lookup always goes to SurfaceFilterImporter. The native name is decoded with
        // the system ANSI code page before comparison.
        return ContainsSurface(SurfaceFilterImporter, new System.String(surfaceName));
    }

    /// <summary>
    /// The streamtrace, pointAnalysis and watershed keyin handlers pass null to their AddIn method
    /// in place of any keyin text. The annotate handlers below convert their text instead.
    /// </summary>
    internal static void CMD_TERRAINMODEL_streamtrace()
    {
        Bentley.DTM.Commands.AddIn.StreamTrace(null);
        return;
    }

    internal static void CMD_TERRAINMODEL_pointAnalysis()
    {
        Bentley.DTM.Commands.AddIn.PointAnalysis(null);
        return;
    }

    internal static void CMD_TERRAINMODEL_watershed()
    {
        Bentley.DTM.Commands.AddIn.WaterShed(null);
        return;
    }

    /// <summary>
    /// The unparsed keyin text arrives as a narrow sbyte* and is decoded with the system ANSI code
    /// page. A null pointer becomes an empty string, not null.
    /// </summary>
    internal static unsafe void CMD_TERRAINMODEL_annotateContours(sbyte* unparsed)
    {
        Bentley.DTM.Commands.AddIn.AnnotateContours(new System.String(unparsed));
        return;
    }

    /// <summary>
    /// Same conversion as annotateContours, passed to AnnotateSpots.
    /// </summary>
    internal static unsafe void CMD_TERRAINMODEL_annotateSpots(sbyte* unparsed)
    {
        Bentley.DTM.Commands.AddIn.AnnotateSpots(new System.String(unparsed));
        return;
    }

    /// <summary>
    /// Makes a GCHandle with a null target and stores its value in the first 4 bytes of b;
    /// SetStringHandle fills the target later. Each Alloc needs a matching FreeStringHandle,
    /// because the handle stays in the runtime's handle table until it is freed.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe StringRoot* AllocStringHandle(StringRoot* b)
    {
        System.IntPtr e;
        e = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)b = (int)e.ToPointer();
        return b;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot. A second call then casts IntPtr.Zero to GCHandle,
    /// which throws InvalidOperationException instead of freeing twice.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeStringHandle(StringRoot* b)
    {
        System.IntPtr e;
        System.Runtime.InteropServices.GCHandle s;
        e = new System.IntPtr(*(int*)b);
        s = (System.Runtime.InteropServices.GCHandle)e;
        s.Free();
        *(int*)b = 0;
        return;
    }

    /// <summary>
    /// Replaces the handle's target in place; the handle value stored in b does not change. A
    /// zeroed slot throws InvalidOperationException at the cast.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe StringRoot* SetStringHandle(StringRoot* b, string t)
    {
        System.IntPtr e;
        System.Runtime.InteropServices.GCHandle s;
        e = new System.IntPtr(*(int*)b);
        s = (System.Runtime.InteropServices.GCHandle)e;
        s.Target = t;
        return b;
    }

    /// <summary>
    /// Returns the current target as a string, or null if none was set. A target of another type
    /// throws InvalidCastException.
    /// </summary>
    internal static unsafe string GetStringHandle(StringRoot* b)
    {
        System.IntPtr e;
        System.Runtime.InteropServices.GCHandle s;
        e = new System.IntPtr(*(int*)b);
        s = (System.Runtime.InteropServices.GCHandle)e;
        return (global::System.String)s.Target;
    }

    /// <summary>
    /// List counterpart of AllocStringHandle: the same null-target GCHandle in the first 4 bytes of
    /// b.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe StringListRoot* AllocListHandle(StringListRoot* b)
    {
        System.IntPtr e;
        e = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)b = (int)e.ToPointer();
        return b;
    }

    /// <summary>
    /// Same free-and-zero steps as FreeStringHandle; a repeat call throws at the cast.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeListHandle(StringListRoot* b)
    {
        System.IntPtr e;
        System.Runtime.InteropServices.GCHandle s;
        e = new System.IntPtr(*(int*)b);
        s = (System.Runtime.InteropServices.GCHandle)e;
        s.Free();
        *(int*)b = 0;
        return;
    }

    /// <summary>
    /// Swaps in the list t. GetSurfaceNames uses this to start every parse with a new list.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe StringListRoot* SetListHandle(StringListRoot* b, System.Collections.Generic.List<string> t)
    {
        System.IntPtr e;
        System.Runtime.InteropServices.GCHandle s;
        e = new System.IntPtr(*(int*)b);
        s = (System.Runtime.InteropServices.GCHandle)e;
        s.Target = t;
        return b;
    }

    /// <summary>
    /// Returns the list target, or null while nothing has been set.
    /// </summary>
    internal static unsafe System.Collections.Generic.List<string> GetListHandle(StringListRoot* b)
    {
        System.IntPtr e;
        System.Runtime.InteropServices.GCHandle s;
        e = new System.IntPtr(*(int*)b);
        s = (System.Runtime.InteropServices.GCHandle)e;
        return (System.Collections.Generic.List<System.String>)s.Target;
    }

    /// <summary>
    /// Same lookup as GetListHandle. ContainsSurface and the Add step in GetSurfaceNames call this
    /// one.
    /// </summary>
    internal static unsafe System.Collections.Generic.List<string> GetListHandleValue(StringListRoot* b)
    {
        System.IntPtr e;
        System.Runtime.InteropServices.GCHandle s;
        e = new System.IntPtr(*(int*)b);
        s = (System.Runtime.InteropServices.GCHandle)e;
        return (System.Collections.Generic.List<System.String>)s.Target;
    }

    /// <summary>
    /// Dictionary counterpart of the string and list handles, with the same slot layout and the
    /// same Alloc and Free pairing.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe StringDictionaryRoot* AllocDictionaryHandle(StringDictionaryRoot* b)
    {
        System.IntPtr e;
        e = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)b = (int)e.ToPointer();
        return b;
    }

    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeDictionaryHandle(StringDictionaryRoot* b)
    {
        System.IntPtr e;
        System.Runtime.InteropServices.GCHandle s;
        e = new System.IntPtr(*(int*)b);
        s = (System.Runtime.InteropServices.GCHandle)e;
        s.Free();
        *(int*)b = 0;
        return;
    }

    /// <summary>
    /// Swaps in the dictionary t; the handle value in b is unchanged.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe StringDictionaryRoot* SetDictionaryHandle(StringDictionaryRoot* b, System.Collections.Generic.Dictionary<string, string> t)
    {
        System.IntPtr e;
        System.Runtime.InteropServices.GCHandle s;
        e = new System.IntPtr(*(int*)b);
        s = (System.Runtime.InteropServices.GCHandle)e;
        s.Target = t;
        return b;
    }

    /// <summary>
    /// Returns the dictionary target or null. A string or list target throws InvalidCastException.
    /// </summary>
    internal static unsafe System.Collections.Generic.Dictionary<string, string> GetDictionaryHandle(StringDictionaryRoot* b)
    {
        System.IntPtr e;
        System.Runtime.InteropServices.GCHandle s;
        e = new System.IntPtr(*(int*)b);
        s = (System.Runtime.InteropServices.GCHandle)e;
        return (System.Collections.Generic.Dictionary<System.String, System.String>)s.Target;
    }

    internal static unsafe System.Collections.Generic.Dictionary<string, string> GetDictionaryHandleValue(StringDictionaryRoot* b)
    {
        System.IntPtr e;
        System.Runtime.InteropServices.GCHandle s;
        e = new System.IntPtr(*(int*)b);
        s = (System.Runtime.InteropServices.GCHandle)e;
        return (System.Collections.Generic.Dictionary<System.String, System.String>)s.Target;
    }

    /// <summary>
    /// True only for an exact match of length and characters, because CompareString returns 0 in
    /// that case alone.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool StringEquals(std.StdWString* _Left, char* _Right)
    {
        return 0 == CompareString(_Left, _Right);
    }

    /// <summary>
    /// Copies a narrow string into _Dest with strcpy_s, telling it that _Dest holds 1024 bytes, so
    /// _Source plus its terminator must fit within that. The strcpy_s result is returned, 0 on
    /// success.
    /// </summary>
    internal static unsafe int CopyString(a.an* _Dest, sbyte* _Source)
    {
        return strcpy_s((sbyte*)_Dest, 1024u, _Source);
    }

    /// <summary>
    /// Compares the whole stored string, from offset 0 for the full length held at offset 20, with
    /// _Ptr for the count se gives.
    /// </summary>
    internal static unsafe int CompareString(std.StdWString* b, char* _Ptr)
    {
        return CompareString(b, 0u, *(uint*)&((sbyte*)b)[20], _Ptr, se(_Ptr));
    }

    /// <summary>
    /// Layout used by all string helpers here: offset 4 holds the characters inline or a heap
    /// pointer, offset 20 the length and offset 24 the capacity, both in characters. This compares
    /// up to _N0 characters from _Off with _Count characters of _Ptr. An _Off past the length goes
    /// to ThrowOutOfRange() first, and _N0 is clamped to what remains. If the common run compares equal, the
    /// shorter side is less. Example: stored "abc" against "abcd" matches 3 characters, and _N0 = 3
    /// &lt; 4 gives -1; against "abc" the result is 0; against "ab" it is 1.
    /// </summary>
    internal static unsafe int CompareString(std.StdWString* b, uint _Off, uint _N0, char* _Ptr, uint _Count)
    {
        uint o;
        uint s, t;
        int e;
        if (*(uint*)&((sbyte*)b)[20] < _Off)
        {
            ThrowOutOfRange();
        }

        o = *(uint*)&((sbyte*)b)[20] - _Off;
        if (o < _N0)
        {
            _N0 = o;
        }

        if (_N0 < _Count)
        {
            t = _N0;
        }
        else
        {
            t = _Count;
        }

        // GetConstStringBuffer picks inline or heap storage by capacity before _Off is added, and
        // sb sees only t = min(_N0, _Count) characters. A nonzero result is whatever sb returned;
        // only the length tie-break below is limited to -1, 0 and 1.
        s = (uint)sb(GetConstStringBuffer(b) + _Off, _Ptr, t);
        if (0 != s)
        {
            e = (int)s;
        }
        else if (_N0 < _Count)
        {
            e = -1;
        }
        else
        {
            int by;
            // With an equal common run and _N0 at least _Count, the result is 1 when the stored
            // side is longer and 0 when the counts match.
            if (_N0 != _Count)
            {
                by = 1;
            }
            else
            {
                by = 0;
            }

            e = by;
        }

        return e;
    }

    internal static unsafe char* CopyChars(char* _First1, uint _Size, char* _First2, uint _Count)
    {
        return sg(_First1, _Size, _First2, _Count);
    }

    /// <summary>
    /// EraseString uses this with source and destination in the same buffer, the source lying
    /// _Count characters above the destination.
    /// </summary>
    internal static unsafe char* MoveChars(char* _First1, uint _Size, char* _First2, uint _Count)
    {
        return sf(_First1, _Size, _First2, _Count);
    }

    /// <summary>
    /// Chooses where the characters live from the capacity at offset 24. At 8 or more, offset 4
    /// holds a heap pointer. At 7 or less, the characters sit inline in the 16 bytes from offset 4
    /// to 19, room for 7 UTF-16 characters and a terminator before the length at 20. Example:
    /// capacity 7 returns b + 4; capacity 15 returns the pointer stored at b + 4.
    /// </summary>
    internal static unsafe char* GetConstStringBuffer(std.StdWString* b)
    {
        nint e;
        if (8u <= *(uint*)&((sbyte*)b)[24])
        {
            e = *(int*)&((sbyte*)b)[4];
        }
        else
        {
            e = (nint)(&((sbyte*)b)[4]);
        }

        return (char*)e;
    }

    /// <summary>
    /// WString shares the std.StdWString layout and is built the same way.
    /// </summary>
    internal static unsafe Bentley.WString* ConstructWString(Bentley.WString* b, char* @in)
    {
        ConstructWideString((std.StdWString*)b, @in);
        return b;
    }

    /// <summary>
    /// Capacity must be 7 before StringSetLength or AssignString run. Until then offset 24 holds whatever was in
    /// memory, and the buffer accessors could take stray bytes at offset 4 as a heap pointer.
    /// </summary>
    internal static unsafe std.StdWString* ConstructWideString(std.StdWString* b, char* _Ptr)
    {
        *(int*)&((sbyte*)b)[24] = 7;
        // StringSetLength comes after the capacity store, so any buffer lookup it makes resolves
        // to the inline area.
        StringSetLength(b, 0u);
        // AssignString takes the count for _Ptr from se.
        AssignString(b, _Ptr);
        return b;
    }

    /// <summary>
    /// Gives up a heap buffer and returns the string to inline storage with _Newsize characters.
    /// When _Built is set and capacity is 8 or more, the first _Newsize characters are copied from
    /// the heap into the inline area and the heap block is freed. In every case capacity becomes 7
    /// and the length _Newsize. The callers here pass _Newsize below 8, since the inline area holds
    /// 8 characters. Example: GrowString trimming a 10-character heap string to 3 copies 3
    /// characters inline, frees the block and leaves length 3.
    /// </summary>
    internal static unsafe void ReleaseStringBuffer(std.StdWString* b, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool _Built, uint _Newsize)
    {
        std.StdWString* o;
        char* e;
        if (_Built && 8u <= *(uint*)&((sbyte*)b)[24])
        {
            o = (std.StdWString*)&((sbyte*)b)[4];
            // The heap pointer is saved in e before the copy, because the inline area starts at
            // offset 4 and the copy overwrites the pointer slot.
            e = (char*)*(int*)o;
            if (0u < _Newsize)
            {
                sg((char*)o, 8u, e, _Newsize);
            }

            // memutil_free comes after the copy, since the characters being kept are read from
            // this block.
            memutil_free(e);
        }

        *(int*)&((sbyte*)b)[24] = 7;
        StringSetLength(b, _Newsize);
        return;
    }

    /// <summary>
    /// Writable twin of GetConstStringBuffer, with the same capacity rule.
    /// </summary>
    internal static unsafe char* GetStringBuffer(std.StdWString* b)
    {
        nint e;
        if (8u <= *(uint*)&((sbyte*)b)[24])
        {
            e = *(int*)&((sbyte*)b)[4];
        }
        else
        {
            e = (nint)(&((sbyte*)b)[4]);
        }

        return (char*)e;
    }

    internal static unsafe std.StdWString* AssignString(std.StdWString* b, char* _Ptr)
    {
        return StringAssignChars(b, _Ptr, se(_Ptr));
    }

    /// <summary>
    /// True when _Ptr lies inside the stored characters: from the buffer start up to, but not
    /// including, buffer + length × 2 bytes. Example: a buffer at 0x1000 with length 5 accepts
    /// 0x1000 to 0x1009, and 0x100A is outside.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsInside(std.StdWString* b, char* _Ptr)
    {
        if ((nuint)(nint)_Ptr >= (nuint)(nint)GetStringBuffer(b) && (nuint)(*(int*)&((sbyte*)b)[20] * 2 + (nint)GetStringBuffer(b)) > (nuint)(nint)_Ptr)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Assigns _Count characters of _Right starting at _Roff. An _Roff past _Right's length goes to
    /// ThrowOutOfRange(). _Count is clamped to what remains, so uint.MaxValue means "to the end".
    /// </summary>
    internal static unsafe std.StdWString* AssignString(std.StdWString* b, std.StdWString* _Right, uint _Roff, uint _Count)
    {
        uint o;
        if (*(uint*)&((sbyte*)_Right)[20] < _Roff)
        {
            ThrowOutOfRange();
        }

        o = *(uint*)&((sbyte*)_Right)[20] - _Roff;
        if (_Count < o)
        {
            o = _Count;
        }

        // Self-assignment keeps the wanted run in place by trimming: first the tail from _Roff +
        // o, then the first _Roff characters. Example: abcdef with _Roff 1 and _Count 3 gives o =
        // 3, erases from 4 to leave abcd, then erases the first 1 to leave bcd.
        if ((nint)b == (nint)_Right)
        {
            EraseString(b, o + _Roff, uint.MaxValue);
            EraseString(b, 0u, _Roff);
        }
        else if (GrowString(b, o, false))
        {
            // GrowString returns true only for o > 0. For o = 0 it has already set the length to
            // 0, so the result is empty and nothing is copied. Otherwise o characters are copied
            // from _Right + _Roff, with b's capacity as the destination size.
            sg(GetStringBuffer(b), *(uint*)&((sbyte*)b)[24], GetConstStringBuffer(_Right) + _Roff, o);
            StringSetLength(b, o);
        }

        return b;
    }

    /// <summary>
    /// Removes up to _Count characters at _Off and shifts the tail down. An _Off past the length
    /// goes to ThrowOutOfRange(). _Count is clamped, so uint.MaxValue erases to the end and 0 changes nothing.
    /// Example: length 6, _Off 2, _Count 3 moves 1 tail character to position 2 and leaves length
    /// 3.
    /// </summary>
    internal static unsafe std.StdWString* EraseString(std.StdWString* b, uint _Off, uint _Count)
    {
        uint o;
        if (*(uint*)&((sbyte*)b)[20] < _Off)
        {
            ThrowOutOfRange();
        }

        o = *(uint*)&((sbyte*)b)[20] - _Off;
        if (o < _Count)
        {
            _Count = o;
        }

        // With _Count at 0, which includes _Off equal to the length, nothing moves and the length
        // stays the same.
        if (0u < _Count)
        {
            // The move covers o minus _Count characters, the part after the erased run. Its
            // destination size is the capacity minus _Off.
            MoveChars(GetStringBuffer(b) + _Off, *(uint*)&((sbyte*)b)[24] - _Off, GetStringBuffer(b) + (_Off + _Count), o - _Count);
            StringSetLength(b, *(uint*)&((sbyte*)b)[20] - _Count);
        }

        return b;
    }

    /// <summary>
    /// Prepares room for _Newsize characters and returns whether there is anything to copy. Sizes
    /// above 2147483646 go to ThrowLengthError() first. A capacity below _Newsize goes to StringReallocate with the current
    /// length. With _Trim set and _Newsize under 8, the string goes back to its inline buffer,
    /// keeping min(_Newsize, length) characters. Otherwise _Newsize 0 just sets the length to 0,
    /// and any other case changes nothing.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool GrowString(std.StdWString* b, uint _Newsize, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool _Trim)
    {
        uint o, e;
        // The size check comes before any capacity change, so an oversize request reaches
        // ThrowLengthError with b untouched.
        if (2147483646u < _Newsize)
        {
            ThrowLengthError();
        }

        if (*(uint*)&((sbyte*)b)[24] < _Newsize)
        {
            // StringReallocate gets the current length at offset 20 along with the new size.
            StringReallocate(b, _Newsize, *(uint*)&((sbyte*)b)[20]);
        }
        else if (_Trim && _Newsize < 8u)
        {
            // e = min(_Newsize, length). Example: trimming a string of length 5 to size 3 keeps 3
            // characters; to size 6 it keeps 5.
            o = *(uint*)&((sbyte*)b)[20];
            if (_Newsize < o)
            {
                e = _Newsize;
            }
            else
            {
                e = o;
            }

            ReleaseStringBuffer(b, true, e);
        }
        else if (_Newsize == 0u)
        {
            StringSetLength(b, 0u);
        }

        // The result depends only on _Newsize, not on which branch ran, and 0 gives false. With
        // _Trim set, a _Newsize of 0 goes through the trim branch, which also ends at length 0 but
        // gives up any heap buffer as well.
        return 0u < _Newsize;
    }

    /// <summary>
    /// Requests 2 bytes per UTF-16 character from memutil_malloc, so 1000 characters ask for 2000
    /// bytes. b is not read.
    /// </summary>
    internal static unsafe char* AllocateChars(Bentley.Memory.CharAllocator* b, uint _Count)
    {
        return (char*)memutil_malloc(2u * _Count, 1299005804);
    }

    /// <summary>
    /// Starts an EditElemHandle empty through InitElemHandle: no element, no model, and every flag
    /// at 0.
    /// </summary>
    internal static unsafe Bentley.Ustn.Element.EditElemHandle* InitEditElemHandle(Bentley.Ustn.Element.EditElemHandle* b)
    {
        InitElemHandle((Bentley.Ustn.Element.ElemHandle*)b, null, null);
        return b;
    }

    /// <summary>
    /// Points a live handle at a new element. As in ReleaseElemHandle, the old descriptor is
    /// dropped and rx runs when offset 4 is set, but lz is not called. Offsets 0 and 8 get elRef
    /// and modelRef, and byte 20 becomes 1 for a non-null elRef and 0 for null. The ints at offsets
    /// 4 and 16 are not written here.
    /// </summary>
    internal static unsafe void SetElemRef(Bentley.Ustn.Element.ElemHandle* b, Bentley.IElementRef* elRef, Bentley.Ustn.DgnModelRef* modelRef)
    {
        int o;
        int e;
        ClearElementDescr(b);
        if (*(int*)&((sbyte*)b)[4] != 0)
        {
            rx(b);
        }

        *(int*)b = (int)elRef;
        *(int*)&((sbyte*)b)[8] = (int)modelRef;
        if (!(0 != (nint)elRef))
        {
            o = 0;
        }
        else
        {
            o = 1;
        }

        e = o;
        ((sbyte*)b)[20] = (sbyte)e;
        return;
    }

    /// <summary>
    /// True when the handle holds an element reference at offset 0 or a descriptor at offset 12;
    /// byte 20 is not consulted. Example: after InitElemHandle(b, null, null) the result is false,
    /// while a handle holding only a descriptor gives true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsElemHandleValid(Bentley.Ustn.Element.ElemHandle* b)
    {
        int e;
        if (0 == *(int*)b && 0 == *(int*)&((sbyte*)b)[12])
        {
            e = 0;
        }
        else
        {
            e = 1;
        }

        return (byte)e != 0;
    }

    /// <summary>
    /// ReleaseStringBuffer with _Built true and size 0 frees any heap buffer and leaves an empty
    /// inline string of capacity 7.
    /// </summary>
    internal static unsafe void DestroyWString(Bentley.WString* b)
    {
        ReleaseStringBuffer((std.StdWString*)b, true, 0u);
    }

    internal static unsafe Bentley.WString* ConstructWString(Bentley.WString* b)
    {
        ConstructWideString((std.StdWString*)b);
        return b;
    }

    /// <summary>
    /// Empty-string form of ConstructWideString: capacity 7 and length 0, with no assignment.
    /// </summary>
    internal static unsafe std.StdWString* ConstructWideString(std.StdWString* b)
    {
        *(int*)&((sbyte*)b)[24] = 7;
        StringSetLength(b, 0u);
        return b;
    }

    /// <summary>
    /// Writes every field of a fresh ElemHandle: the element reference at 0, int 0 at 4, the model
    /// at 8, descriptor slot 0 at 12, int 0 at 16, byte 20 set to 1 when elRef is non-null, and
    /// byte 21 set to 0. Nothing held before is released, so it suits fresh storage. For a handle
    /// in use, SetElemRef or ReleaseElemHandle release the old contents first.
    /// </summary>
    internal static unsafe void InitElemHandle(Bentley.Ustn.Element.ElemHandle* b, Bentley.IElementRef* elRef, Bentley.Ustn.DgnModelRef* modelRef)
    {
        int o;
        int e;
        *(int*)b = (int)elRef;
        *(int*)&((sbyte*)b)[4] = 0;
        *(int*)&((sbyte*)b)[8] = (int)modelRef;
        *(int*)&((sbyte*)b)[12] = 0;
        if (!(0 != (nint)elRef))
        {
            o = 0;
        }
        else
        {
            o = 1;
        }

        e = o;
        ((sbyte*)b)[20] = (sbyte)e;
        ((sbyte*)b)[21] = 0;
        *(int*)&((sbyte*)b)[16] = 0;
        return;
    }

    /// <summary>
    /// Copies from into b through ry and returns ry's result. b is released first, so the
    /// same-address check is needed: without it, ReleaseElemHandle would empty the source before it
    /// is copied.
    /// </summary>
    internal static unsafe Bentley.Ustn.Element.ElemHandle* AssignElemHandleFrom(Bentley.Ustn.Element.ElemHandle* b, Bentley.Ustn.Element.ElemHandle* from)
    {
        if ((nint)b == (nint)from)
        {
            return b;
        }

        ReleaseElemHandle(b);
        return ry(b, from);
    }

    /// <summary>
    /// Disposes the form held by the GCHandle at offset 4, if there is one; the handle itself stays
    /// allocated until FreePointAnalysisFormHandle. This has to run before that free, because a
    /// zeroed slot makes GetPointAnalysisForm throw InvalidOperationException.
    /// </summary>
    internal static unsafe void DisposePointAnalysisForm(PointAnalysisFormUnmanaged* b)
    {
        System.IDisposable e;
        e = GetPointAnalysisForm((PointAnalysisFormRoot*)&((sbyte*)b)[4]);
        if (e != null)
        {
            e.Dispose();
        }

        return;
    }

    /// <summary>
    /// Creates a PointAnalysisForm wired to formChanged, stores it as the target of the GCHandle at
    /// offset 4 and attaches it to the tool settings of AddIn.GetInstance().
    /// AllocPointAnalysisHandle must already have filled offset 4. A form already held there is
    /// replaced without being disposed.
    /// </summary>
    internal static unsafe void CreatePointAnalysisForm(PointAnalysisFormUnmanaged* b, IFormChanged* formChanged)
    {
        System.IntPtr e, o;
        Bentley.DTM.Commands.PointAnalysisForm s;
        System.Runtime.InteropServices.GCHandle t;
        System.Runtime.InteropServices.GCHandle @as;
        s = new Bentley.DTM.Commands.PointAnalysisForm(formChanged);
        o = new System.IntPtr(*(int*)&((sbyte*)b)[4]);
        @as = (System.Runtime.InteropServices.GCHandle)o;
        @as.Target = s;
        e = new System.IntPtr(*(int*)&((sbyte*)b)[4]);
        // The handle is read again from offset 4 and its target cast to Adapter for the attach, so
        // the form object must also be an Adapter.
        t = (System.Runtime.InteropServices.GCHandle)e;
        ((Bentley.MicroStation.WinForms.Adapter)t.Target).AttachToToolSettings(global::Bentley.DTM.Commands.AddIn.GetInstance());
        return;
    }

    /// <summary>
    /// Reads IsShowTriangle from the live form. Like IsShowContour and IsShowSlope, it throws
    /// NullReferenceException when no form has been created in the handle.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsShowTriangle(PointAnalysisFormUnmanaged* b)
    {
        System.IntPtr e;
        System.Runtime.InteropServices.GCHandle o;
        e = new System.IntPtr(*(int*)&((sbyte*)b)[4]);
        o = (System.Runtime.InteropServices.GCHandle)e;
        return ((Bentley.DTM.Commands.PointAnalysisForm)o.Target).IsShowTriangle;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsShowContour(PointAnalysisFormUnmanaged* b)
    {
        System.IntPtr e;
        System.Runtime.InteropServices.GCHandle o;
        e = new System.IntPtr(*(int*)&((sbyte*)b)[4]);
        o = (System.Runtime.InteropServices.GCHandle)e;
        return ((Bentley.DTM.Commands.PointAnalysisForm)o.Target).IsShowContour;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsShowSlope(PointAnalysisFormUnmanaged* b)
    {
        System.IntPtr e;
        System.Runtime.InteropServices.GCHandle o;
        e = new System.IntPtr(*(int*)&((sbyte*)b)[4]);
        o = (System.Runtime.InteropServices.GCHandle)e;
        return ((Bentley.DTM.Commands.PointAnalysisForm)o.Target).IsShowSlope;
    }

    /// <summary>
    /// The coordinate and slope setters each copy a NUL-terminated UTF-16 string into a managed
    /// string before assigning it. A null pointer gives an empty string, not null.
    /// </summary>
    internal static unsafe void SetXCoordinate(PointAnalysisFormUnmanaged* b, char* XValue)
    {
        System.IntPtr e;
        System.Runtime.InteropServices.GCHandle o;
        System.String s;
        s = new System.String(XValue);
        e = new System.IntPtr(*(int*)&((sbyte*)b)[4]);
        o = (System.Runtime.InteropServices.GCHandle)e;
        ((Bentley.DTM.Commands.PointAnalysisForm)o.Target).XCoordinate = s;
        return;
    }

    /// <summary>
    /// Same conversion as SetXCoordinate, assigned to YCoordinate.
    /// </summary>
    internal static unsafe void SetYCoordinate(PointAnalysisFormUnmanaged* b, char* YValue)
    {
        System.IntPtr e;
        System.Runtime.InteropServices.GCHandle o;
        System.String s;
        s = new System.String(YValue);
        e = new System.IntPtr(*(int*)&((sbyte*)b)[4]);
        o = (System.Runtime.InteropServices.GCHandle)e;
        ((Bentley.DTM.Commands.PointAnalysisForm)o.Target).YCoordinate = s;
        return;
    }

    /// <summary>
    /// Same conversion, assigned to ZCoordinate.
    /// </summary>
    internal static unsafe void SetZCoordinate(PointAnalysisFormUnmanaged* b, char* ZValue)
    {
        System.IntPtr e;
        System.Runtime.InteropServices.GCHandle o;
        System.String s;
        s = new System.String(ZValue);
        e = new System.IntPtr(*(int*)&((sbyte*)b)[4]);
        o = (System.Runtime.InteropServices.GCHandle)e;
        ((Bentley.DTM.Commands.PointAnalysisForm)o.Target).ZCoordinate = s;
        return;
    }

    /// <summary>
    /// Same conversion, assigned to Slope.
    /// </summary>
    internal static unsafe void SetSlope(PointAnalysisFormUnmanaged* b, char* SValue)
    {
        System.IntPtr e;
        System.Runtime.InteropServices.GCHandle o;
        System.String s;
        s = new System.String(SValue);
        e = new System.IntPtr(*(int*)&((sbyte*)b)[4]);
        o = (System.Runtime.InteropServices.GCHandle)e;
        ((Bentley.DTM.Commands.PointAnalysisForm)o.Target).Slope = s;
        return;
    }

    /// <summary>
    /// Frees and zeroes the GCHandle at offset 4. DisposePointAnalysisForm runs first, because the
    /// form can no longer be reached once the slot is 0.
    /// </summary>
    internal static unsafe void FreePointAnalysisFormHandle(PointAnalysisFormUnmanaged* b)
    {
        FreePointAnalysisHandle((PointAnalysisFormRoot*)&((sbyte*)b)[4]);
    }

    /// <summary>
    /// Sets the stored point-array pointer to 0, the state HasPointArray reports as false.
    /// </summary>
    internal static unsafe Bentley.PointArrayPtr* InitPointArrayPtr(Bentley.PointArrayPtr* b)
    {
        *(int*)b = 0;
        return b;
    }

    /// <summary>
    /// Returns the raw pointer at offset 0 with no check and no change of ownership; 0 comes back
    /// as null.
    /// </summary>
    internal static unsafe Bentley.DTM.IDTMPointArray* GetPointArray(Bentley.PointArrayPtr* b)
    {
        return (Bentley.DTM.IDTMPointArray*)*(int*)b;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasPointArray(Bentley.PointArrayPtr* b)
    {
        int e;
        if (0 == *(int*)b)
        {
            e = 0;
        }
        else
        {
            e = 1;
        }

        return (byte)e != 0;
    }

    /// <summary>
    /// Same null-target GCHandle pattern as AllocStringHandle, for a PointAnalysisForm slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe PointAnalysisFormRoot* AllocPointAnalysisHandle(PointAnalysisFormRoot* b)
    {
        System.IntPtr e;
        e = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)b = (int)e.ToPointer();
        return b;
    }

    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreePointAnalysisHandle(PointAnalysisFormRoot* b)
    {
        System.IntPtr e;
        System.Runtime.InteropServices.GCHandle s;
        e = new System.IntPtr(*(int*)b);
        s = (System.Runtime.InteropServices.GCHandle)e;
        s.Free();
        *(int*)b = 0;
        return;
    }

    /// <summary>
    /// Casts the target to PointAnalysisForm. A null target returns null, which
    /// DisposePointAnalysisForm checks for.
    /// </summary>
    internal static unsafe Bentley.DTM.Commands.PointAnalysisForm GetPointAnalysisForm(PointAnalysisFormRoot* b)
    {
        System.IntPtr e;
        System.Runtime.InteropServices.GCHandle s;
        e = new System.IntPtr(*(int*)b);
        s = (System.Runtime.InteropServices.GCHandle)e;
        return (Bentley.DTM.Commands.PointAnalysisForm)s.Target;
    }

    /// <summary>
    /// Applies the transform stored at offset 288 of the converter to the first nbPoints points of
    /// pts.
    /// </summary>
    internal static unsafe void TransformPoints(CRefUnitsConverter* b, _dPoint3d* pts, int nbPoints)
    {
        mdlTMatrix_transformPointArray(pts, (transform*)&((sbyte*)b)[288], nbPoints);
        return;
    }

    /// <summary>
    /// Detaches the StreamTraceForm, then disposes it. The detach runs before the null test, so a
    /// form must exist in the handle at offset 4; the null test only guards Dispose.
    /// </summary>
    internal static unsafe void DisposeStreamTraceForm(StreamTraceFormUnmanaged* b)
    {
        System.IDisposable e;
        {
            GetStreamTraceForm((StreamTraceFormRoot*)&((sbyte*)b)[4]).DetachFromMicroStation();
            e = GetStreamTraceFormValue((StreamTraceFormRoot*)&((sbyte*)b)[4]);
            if (e != null)
            {
                e.Dispose();
            }
        }

        return;
    }

    /// <summary>
    /// Same shape as CreatePointAnalysisForm, except that the form is attached through
    /// GetStreamTraceForm with no Adapter cast. The offset-4 address is typed
    /// StreamTraceFormUnmanaged* and then read as StreamTraceFormRoot*; both name the same slot.
    /// </summary>
    internal static unsafe void CreateStreamTraceForm(StreamTraceFormUnmanaged* b, IFormChanged* formChanged)
    {
        StreamTraceFormUnmanaged* e;
        System.IntPtr o;
        Bentley.DTM.Commands.StreamTraceForm s;
        System.Runtime.InteropServices.GCHandle t;
        s = new Bentley.DTM.Commands.StreamTraceForm(formChanged);
        e = (StreamTraceFormUnmanaged*)&((sbyte*)b)[4];
        o = new System.IntPtr(*(int*)e);
        t = (System.Runtime.InteropServices.GCHandle)o;
        t.Target = s;
        GetStreamTraceForm((StreamTraceFormRoot*)e).AttachToToolSettings(global::Bentley.DTM.Commands.AddIn.GetInstance());
        return;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsDownStream(StreamTraceFormUnmanaged* b)
    {
        System.IntPtr e;
        System.Runtime.InteropServices.GCHandle o;
        e = new System.IntPtr(*(int*)&((sbyte*)b)[4]);
        o = (System.Runtime.InteropServices.GCHandle)e;
        return ((Bentley.DTM.Commands.StreamTraceForm)o.Target).IsDownStream;
    }

    /// <summary>
    /// Pond depth from the form, scaled by mdlModelRef_getUorPerMaster of the active model.
    /// Example: a form depth of 0.5 with a factor of 1000 returns 500.
    /// </summary>
    internal static unsafe double GetStreamTracePondDepth(StreamTraceFormUnmanaged* b)
    {
        double e;
        System.IntPtr o;
        System.Runtime.InteropServices.GCHandle s;
        o = new System.IntPtr(*(int*)&((sbyte*)b)[4]);
        s = (System.Runtime.InteropServices.GCHandle)o;
        e = ((Bentley.DTM.Commands.StreamTraceForm)s.Target).GetPondDepth;
        return mdlModelRef_getUorPerMaster(mdlModelRef_getActive()) * e;
    }

    /// <summary>
    /// Flips IsDownStream: reads it, negates it, and writes it back through a second lookup of the
    /// same handle. Example: true becomes false, and a second call restores true.
    /// </summary>
    internal static unsafe void ToggleDownStream(StreamTraceFormUnmanaged* b)
    {
        StreamTraceFormUnmanaged* e;
        e = (StreamTraceFormUnmanaged*)&((sbyte*)b)[4];
        byte o;
        o = (byte)(!GetStreamTraceForm((StreamTraceFormRoot*)e).IsDownStream ? 1 : 0);
        GetStreamTraceForm((StreamTraceFormRoot*)e).IsDownStream = o != 0;
        return;
    }

    /// <summary>
    /// Frees and zeroes the stream-trace GCHandle at offset 4. DisposeStreamTraceForm needs the
    /// slot, so it runs first.
    /// </summary>
    internal static unsafe void FreeStreamTraceFormHandle(StreamTraceFormUnmanaged* b)
    {
        FreeStreamTraceHandle((StreamTraceFormRoot*)&((sbyte*)b)[4]);
    }

    /// <summary>
    /// Same zero-pointer pattern as InitPointArrayPtr, for a drainage feature.
    /// </summary>
    internal static unsafe Bentley.DrainageFeaturePtr* InitDrainageFeaturePtr(Bentley.DrainageFeaturePtr* b)
    {
        *(int*)b = 0;
        return b;
    }

    internal static unsafe Bentley.DTM.IDTMDrainageFeature* GetDrainageFeature(Bentley.DrainageFeaturePtr* b)
    {
        return (Bentley.DTM.IDTMDrainageFeature*)*(int*)b;
    }

    /// <summary>
    /// False only when the stored pointer is 0.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasDrainageFeature(Bentley.DrainageFeaturePtr* b)
    {
        int e;
        if (0 == *(int*)b)
        {
            e = 0;
        }
        else
        {
            e = 1;
        }

        return (byte)e != 0;
    }

    /// <summary>
    /// Stream-trace counterpart of AllocPointAnalysisHandle: a null-target GCHandle in the first 4
    /// bytes.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe StreamTraceFormRoot* AllocStreamTraceHandle(StreamTraceFormRoot* b)
    {
        System.IntPtr e;
        e = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)b = (int)e.ToPointer();
        return b;
    }

    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeStreamTraceHandle(StreamTraceFormRoot* b)
    {
        System.IntPtr e;
        System.Runtime.InteropServices.GCHandle s;
        e = new System.IntPtr(*(int*)b);
        s = (System.Runtime.InteropServices.GCHandle)e;
        s.Free();
        *(int*)b = 0;
        return;
    }

    /// <summary>
    /// Same cast as GetStreamTraceForm. DisposeStreamTraceForm uses this one to get the object it
    /// disposes.
    /// </summary>
    internal static unsafe Bentley.DTM.Commands.StreamTraceForm GetStreamTraceFormValue(StreamTraceFormRoot* b)
    {
        System.IntPtr e;
        System.Runtime.InteropServices.GCHandle o;
        e = new System.IntPtr(*(int*)b);
        o = (System.Runtime.InteropServices.GCHandle)e;
        return (Bentley.DTM.Commands.StreamTraceForm)o.Target;
    }

    internal static unsafe Bentley.DTM.Commands.StreamTraceForm GetStreamTraceForm(StreamTraceFormRoot* b)
    {
        System.IntPtr e;
        System.Runtime.InteropServices.GCHandle o;
        e = new System.IntPtr(*(int*)b);
        o = (System.Runtime.InteropServices.GCHandle)e;
        return (Bentley.DTM.Commands.StreamTraceForm)o.Target;
    }

    /// <summary>
    /// Unlike DisposeStreamTraceForm, there is no detach step, only a null test and Dispose.
    /// </summary>
    internal static unsafe void DisposeWaterShedForm(WaterShedFormUnmanaged* b)
    {
        System.IDisposable e;
        e = GetWaterShedForm((WaterShedFormRoot*)&((sbyte*)b)[4]);
        if (e != null)
        {
            e.Dispose();
        }

        return;
    }

    /// <summary>
    /// Same steps as CreatePointAnalysisForm, with a WaterShedForm: create it with formChanged,
    /// store it in the offset-4 handle, cast the target to Adapter and attach it to
    /// AddIn.GetInstance().
    /// </summary>
    internal static unsafe void CreateWaterShedForm(WaterShedFormUnmanaged* b, IFormChanged* formChanged)
    {
        System.IntPtr e, o;
        Bentley.DTM.Commands.WaterShedForm s;
        System.Runtime.InteropServices.GCHandle t;
        System.Runtime.InteropServices.GCHandle @as;
        s = new Bentley.DTM.Commands.WaterShedForm(formChanged);
        o = new System.IntPtr(*(int*)&((sbyte*)b)[4]);
        @as = (System.Runtime.InteropServices.GCHandle)o;
        @as.Target = s;
        e = new System.IntPtr(*(int*)&((sbyte*)b)[4]);
        t = (System.Runtime.InteropServices.GCHandle)e;
        ((Bentley.MicroStation.WinForms.Adapter)t.Target).AttachToToolSettings(global::Bentley.DTM.Commands.AddIn.GetInstance());
        return;
    }

    /// <summary>
    /// areaValue is first copied into a managed string; a null pointer gives an empty string.
    /// </summary>
    internal static unsafe void SetDisplayArea(WaterShedFormUnmanaged* b, char* areaValue)
    {
        System.IntPtr e;
        System.Runtime.InteropServices.GCHandle o;
        System.String s;
        s = new System.String(areaValue);
        e = new System.IntPtr(*(int*)&((sbyte*)b)[4]);
        o = (System.Runtime.InteropServices.GCHandle)e;
        ((Bentley.DTM.Commands.WaterShedForm)o.Target).DisplayArea = s;
        return;
    }

    /// <summary>
    /// Same scaling as GetStreamTracePondDepth, applied to the WaterShedForm's GetPondDepth.
    /// </summary>
    internal static unsafe double GetWaterShedPondDepth(WaterShedFormUnmanaged* b)
    {
        double e;
        System.IntPtr o;
        System.Runtime.InteropServices.GCHandle s;
        o = new System.IntPtr(*(int*)&((sbyte*)b)[4]);
        s = (System.Runtime.InteropServices.GCHandle)o;
        e = ((Bentley.DTM.Commands.WaterShedForm)s.Target).GetPondDepth;
        return mdlModelRef_getUorPerMaster(mdlModelRef_getActive()) * e;
    }

    /// <summary>
    /// Frees the offset-4 handle. DisposeWaterShedForm reads that handle, so it comes first.
    /// </summary>
    internal static unsafe void FreeWaterShedFormHandle(WaterShedFormUnmanaged* b)
    {
        FreeWaterShedHandle((WaterShedFormRoot*)&((sbyte*)b)[4]);
    }

    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe WaterShedFormRoot* AllocWaterShedHandle(WaterShedFormRoot* b)
    {
        System.IntPtr e;
        e = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)b = (int)e.ToPointer();
        return b;
    }

    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeWaterShedHandle(WaterShedFormRoot* b)
    {
        System.IntPtr e;
        System.Runtime.InteropServices.GCHandle s;
        e = new System.IntPtr(*(int*)b);
        s = (System.Runtime.InteropServices.GCHandle)e;
        s.Free();
        *(int*)b = 0;
        return;
    }

    /// <summary>
    /// Casts the target to WaterShedForm; a null target returns null, which DisposeWaterShedForm
    /// tests for.
    /// </summary>
    internal static unsafe Bentley.DTM.Commands.WaterShedForm GetWaterShedForm(WaterShedFormRoot* b)
    {
        System.IntPtr e;
        System.Runtime.InteropServices.GCHandle o;
        e = new System.IntPtr(*(int*)b);
        o = (System.Runtime.InteropServices.GCHandle)e;
        return (Bentley.DTM.Commands.WaterShedForm)o.Target;
    }

    /// <summary>
    /// The agenda entry is handed on as an EditElemHandle, which AssignEditElemHandle passes to ry
    /// as an ElemHandle; b is returned.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName()]
    internal static unsafe Bentley.Ustn.Element.ElemAgendaEntry* AssignAgendaEntry(Bentley.Ustn.Element.ElemAgendaEntry* b, Bentley.Ustn.Element.ElemAgendaEntry* e)
    {
        AssignEditElemHandle((Bentley.Ustn.Element.EditElemHandle*)b, (Bentley.Ustn.Element.EditElemHandle*)e);
        return b;
    }

    /// <summary>
    /// Decides from two reason values whether start-up may go ahead. If __native_dllmain_reason is
    /// uint.MaxValue, the answer is true. Otherwise it is true when __native_vcclrit_reason is not
    /// uint.MaxValue, and otherwise true only when __native_dllmain_reason is neither 0 nor 1.
    /// Examples: (MaxValue, anything) gives true, (1, MaxValue) gives false, and (2, MaxValue)
    /// gives true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool CanInitialize()
    {
        int e;
        int o;
        int b;
        int t;
        if (__native_dllmain_reason == uint.MaxValue)
        {
            e = 0;
        }
        else
        {
            e = 1;
        }

        if (0 == (byte)e)
        {
            return true;
        }

        if (__native_vcclrit_reason == uint.MaxValue)
        {
            o = 0;
        }
        else
        {
            o = 1;
        }

        if (0 != (byte)o)
        {
            return true;
        }

        if (__native_dllmain_reason != 1u && __native_dllmain_reason != 0u)
        {
            b = 1;
        }
        else
        {
            b = 0;
        }

        t = b;
        return 0 != (byte)t;
    }

    /// <summary>
    /// Reads nothing from cookie and changes no state in this class. KeepAlive receives a boxed
    /// int.MaxValue, and the method returns 0.
    /// </summary>
    internal static unsafe int DefaultDomainCallback(void* cookie)
    {
        global::System.GC.KeepAlive(int.MaxValue);
        return 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool NeedsInitialization()
    {
        bool o;
        int b;
        // && binds tighter than ||. The result is true when IsDefaultDomain() holds and DomainStartupDone is false, or when
        // IsNativeStartupOwed() holds, NativeStartupDone is false and native start-up is still __uninitialized. DefaultDomainExit
        // restores that last state.
        if (IsDefaultDomain() && !DomainStartupDone || IsNativeStartupOwed() && !NativeStartupDone && __native_startup_state == __enative_startup_state.__uninitialized)
        {
            b = 1;
        }
        else
        {
            b = 0;
        }

        o = 0 != (byte)b;
        return o;
    }

    /// <summary>
    /// With exitRegistered back at 0, DomainUnload skips its exit work until the field is set
    /// nonzero again.
    /// </summary>
    internal static void ResetExitRegistered()
    {
        global::Module1.exitRegistered = 0;
        return;
    }

    /// <summary>
    /// Lets the next DomainUnload win the Interlocked.Exchange again.
    /// </summary>
    internal static void ResetAppExitStarted()
    {
        global::Module1.appExitStarted = 0;
        return;
    }

    internal static void ResetEntered()
    {
        global::Module1.isEntered = false;
        return;
    }

    /// <summary>
    /// domainState, vtableState, nativeState and languageSupportState each have a reset of this
    /// form that writes NotStarted.
    /// </summary>
    internal static void ResetDomainState()
    {
        global::Module1.domainState = global::CrtImplementationDetails.Progress.State.NotStarted;
        return;
    }

    internal static void ResetVtableState()
    {
        global::Module1.vtableState = global::CrtImplementationDetails.Progress.State.NotStarted;
        return;
    }

    internal static void ResetNativeState()
    {
        global::Module1.nativeState = global::CrtImplementationDetails.Progress.State.NotStarted;
        return;
    }

    internal static void ResetLanguageSupportState()
    {
        global::Module1.languageSupportState = global::CrtImplementationDetails.Progress.State.NotStarted;
        return;
    }

    internal static unsafe void InitializeDefaultDomain(CrtImplementationDetails.LanguageSupport* b)
    {
        // The message is stored before ThrowDefaultDomainLoadFailure runs, so a failure handler that reads b's string
        // afterwards names this step.
        SetStringHandle((StringRoot*)b, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        ThrowDefaultDomainLoadFailure();
        return;
    }

    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void RegisterUnloadEvents(CrtImplementationDetails.LanguageSupport* b)
    {
        // Same pattern: the message is set before RegisterModuleUninitializer registers DomainUnload.
        SetStringHandle((StringRoot*)b, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(new System.EventHandler(global::Module1.DomainUnload));
        return;
    }

    /// <summary>
    /// Cleanup reaches _app_exit_callback through this wrapper, while DomainUnload calls
    /// _app_exit_callback directly.
    /// </summary>
    internal static void RunAppDomainExit()
    {
        _app_exit_callback();
        return;
    }

    /// <summary>
    /// cookie is not read, and 0 is returned on every path.
    /// </summary>
    internal static unsafe int DefaultDomainExit(void* cookie)
    {
        // Order matters here: the exit callbacks run first, then DomainStartupDone is cleared. The C runtime
        // teardown and the reset to __uninitialized happen only when CRuntimeExitOwed is set, and CRuntimeExitOwed is cleared
        // with them, so a repeat call skips _cexit. NativeStartupDone is cleared last on every path.
        _exit_callback();
        DomainStartupDone = false;
        if (global::Module1.CRuntimeExitOwed)
        {
            _cexit();
            global::Module1.__native_startup_state = global::__enative_startup_state.__uninitialized;
            global::Module1.CRuntimeExitOwed = false;
        }

        NativeStartupDone = false;
        return 0;
    }

    /// <summary>
    /// PrePrepareMethod has the method prepared ahead of time, and the ReliabilityContract marks it
    /// as not corrupting state, fit to run in a constrained execution region during unload.
    /// </summary>
    [System.Runtime.ConstrainedExecution.PrePrepareMethod()]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static void DomainUnload(object source, System.EventArgs arguments)
    {
        bool o;
        // Both tests must pass: exitRegistered is nonzero, and this thread is the first to swap
        // appExitStarted from 0 to 1. && short-circuits, so while exitRegistered is 0 the swap is
        // not attempted and appExitStarted stays 0 for a later call.
        if (0 != global::Module1.exitRegistered && 0 == System.Threading.Interlocked.Exchange(ref global::Module1.appExitStarted, 1))
        {
            // The decision is taken before the callbacks run, and RunModuleExitCallbacks runs only for the caller that
            // brings DomainCount to 0. Example: with DomainCount at 2, this call leaves 1 and skips RunModuleExitCallbacks; a later
            // decrement to 0 runs it.
            o = System.Threading.Interlocked.Decrement(ref global::Module1.DomainCount) == 0;
            // _app_exit_callback runs for the winning caller whether or not DomainCount reached 0.
            _app_exit_callback();
            if (o)
            {
                RunModuleExitCallbacks();
            }
        }

        return;
    }

    /// <summary>
    /// Returns normally when the exit work succeeds, and Initialize then raises the load exception
    /// itself.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Runtime.ConstrainedExecution.ReliabilityContractAttribute(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static unsafe void Cleanup(CrtImplementationDetails.LanguageSupport* b, System.Exception innerException)
    {
        bool o;
        try
        {
            // Undoes one Initialize increment. An exception from the exit work goes to ThrowNestedModuleLoadException together
            // with the load failure, and a throw that is not a System.Exception passes null.
            o = System.Threading.Interlocked.Decrement(ref global::Module1.DomainCount) == 0;
            // Runs on every Cleanup call, whatever the decrement returned; only
            // RunModuleExitCallbacks depends on the count reaching 0.
            RunAppDomainExit();
            if (o)
            {
                RunModuleExitCallbacks();
            }
        }
        catch (System.Exception cse)
        {
            ThrowNestedModuleLoadException(innerException, cse);
        }
        catch
        {
            ThrowNestedModuleLoadException(innerException, null);
        }

        return;
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.Runtime.ConstrainedExecution.ReliabilityContractAttribute(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    internal static unsafe void Initialize(CrtImplementationDetails.LanguageSupport* b)
    {
        bool o;
        o = false;
        // Marks the outer try as a constrained region, so its catch clauses are prepared before
        // the try body runs.
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // The generic message goes in first. Helpers such as InitializeDefaultDomain and
            // RegisterUnloadEvents overwrite it on the same b before their own steps, so the
            // reported message names the last step that stored one.
            SetStringHandle((StringRoot*)b, "The C++ module failed to load.\n");
            // The increment and the flag set sit in the finally of an empty try inside a
            // constrained region, so a thread abort cannot land between them. That makes o true
            // exactly when DomainCount was raised, and Cleanup never lowers a count this call did not
            // raise.
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                System.Threading.Interlocked.Increment(ref global::Module1.DomainCount);
                o = true;
            }

            // InitializePerAppDomain runs only after the count is raised. If it throws, the catches undo the increment
            // through Cleanup and report whatever message was last stored in b's string handle.
            InitializePerAppDomain(b);
        }
        catch (System.Exception exception)
        {
            // o is false only when the throw came before the increment, for example from
            // SetStringHandle when b's handle slot is 0. In that case there is no count to undo.
            if (o)
            {
                Cleanup(b, exception);
            }

            // The message passed is whatever the string handle holds now, read after Cleanup has
            // run.
            ThrowModuleLoadException(GetStringHandle((StringRoot*)b), exception);
        }
        catch
        {
            // This catch-all takes throws that are not System.Exception; Cleanup and ThrowModuleLoadException get null
            // in place of an exception.
            if (o)
            {
                Cleanup(b, null);
            }

            ThrowModuleLoadException(GetStringHandle((StringRoot*)b), null);
        }

        return;
    }

    /// <summary>
    /// Allocates the null-target string handle in the first 4 bytes of b. This must happen before
    /// Initialize, because SetStringHandle on a zeroed slot throws.
    /// </summary>
    internal static unsafe CrtImplementationDetails.LanguageSupport* ConstructLanguageSupport(CrtImplementationDetails.LanguageSupport* b)
    {
        AllocStringHandle((StringRoot*)b);
        return b;
    }

    /// <summary>
    /// Frees and zeroes that handle. Afterwards, GetStringHandle on b throws
    /// InvalidOperationException.
    /// </summary>
    internal static unsafe void DestroyLanguageSupport(CrtImplementationDetails.LanguageSupport* b)
    {
        FreeStringHandle((StringRoot*)b);
    }

    /// <summary>
    /// Returns the GCHandle for cookieHandle, boxed as a ValueType, or null when cookieHandle is
    /// null.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe System.ValueType GetCookieHandle()
    {
        System.IntPtr e;
        if (global::Module1.cookieHandle != null)
        {
            e = new System.IntPtr(global::Module1.cookieHandle);
            return System.Runtime.InteropServices.GCHandle.FromIntPtr(e);
        }

        return null;
    }

    /// <summary>
    /// True when GetCookie returns a non-null object.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static bool HasCookie()
    {
        int e;
        if (GetCookie() == null)
        {
            e = 0;
        }
        else
        {
            e = 1;
        }

        return 0 != (byte)e;
    }

    /// <summary>
    /// Creates the cookie on first use: cookieHandle is cleared, StoreCookie gets a new object and the count
    /// restarts at 0. Every call then adds 1, even when StoreCookie leaves HasCookie false, so pair each
    /// call with ReleaseCookie.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void AcquireCookie()
    {
        if (!HasCookie())
        {
            global::System.Object cse = new object();
            global::Module1.cookieHandle = null;
            StoreCookie(cse);
            global::Module1.cookieRefCount = 0;
        }

        global::Module1.cookieRefCount++;
        return;
    }

    /// <summary>
    /// Returns HasCookie after one AcquireCookie call. _initatexit_m and _initatexit_app_domain
    /// skip their set-up on false, but the count has still risen by 1.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static bool TryAcquireCookie()
    {
        AcquireCookie();
        return HasCookie();
    }

    [System.Diagnostics.DebuggerStepThrough()]
    internal static void ReleaseCookie()
    {
        // FreeCookie runs only when the count returns to exactly 0.
        global::Module1.cookieRefCount--;
        // A release from 0 leaves -1 and does not call FreeCookie.
        if (0 == global::Module1.cookieRefCount)
        {
            FreeCookie();
        }

        return;
    }

    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe int _initatexit_m()
    {
        bool o = true;
        int e = 0;
        // Same 128-byte, 32-entry setup as _initatexit_app_domain, kept in __onexitbegin_m, __onexitend_m and __exit_list_size. Returns
        // 1 only when a cookie was obtained and 0 otherwise.
        if (TryAcquireCookie() == o)
        {
            // Marshal.AllocHGlobal throws OutOfMemoryException rather than returning zero, so the
            // value encoded below comes from a real block.
            System.IntPtr b = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            global::Module1.__onexitbegin_m = (delegate*<void>*)_encode_pointer(b.ToPointer());
            // end starts equal to begin, the same encoded value.
            global::Module1.__onexitend_m = global::Module1.__onexitbegin_m;
            global::Module1.__exit_list_size = 32u;
            e = 1;
        }

        return e;
    }

    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe int _initatexit_app_domain()
    {
        bool o = true;
        // On a false TryAcquireCookie, the list fields keep whatever values they held before.
        if (TryAcquireCookie() == o)
        {
            System.IntPtr e = System.Runtime.InteropServices.Marshal.AllocHGlobal(128);
            global::Module1.__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(e.ToPointer());
            global::Module1.__onexitend_app_domain = global::Module1.__onexitbegin_app_domain;
            global::Module1.__exit_list_size_app_domain = 32u;
        }

        // 1 is returned whether or not the cookie was obtained, unlike _initatexit_m, which
        // returns 0 in that case.
        return 1;
    }

    [System.Diagnostics.DebuggerStepThrough()]
    internal static System.ModuleHandle GetThisModuleHandle()
    {
        // Method tokens given to ResolveFunctionPointer are resolved in the module that defines
        // CrtImplementationDetails.ThisModule.
        return typeof(global::CrtImplementationDetails.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Turns a method token carried in a function-pointer value into a callable native address. The
    /// pointer bits are read as an int token and resolved in the module that GetThisModuleHandle
    /// returns. The entry point from RuntimeMethodHandle.GetFunctionPointer is returned as a
    /// function pointer.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
    {
        System.IntPtr b;
        System.RuntimeMethodHandle o;
        System.ModuleHandle e = GetThisModuleHandle();
        // A token that names no method in that module makes ResolveMethodHandle throw, so no
        // address is returned.
        o = e.ResolveMethodHandle((int)(void*)methodToken);
        b = o.GetFunctionPointer();
        return (delegate*<void*>)b.ToPointer();
    }

}
