/*
 * Connects managed DTM extension code to a native DTM library and to the C runtime, and keeps this
 * module's own load and unload state. Native entry points are declared as P/Invoke externs. The
 * helpers below treat native objects as raw memory and read fields at fixed byte offsets, such as
 * the three pointers at +4, +8 and +12 of the point and string vectors. Managed objects that
 * native code reaches through a plain pointer sit in four-byte slots that hold a GCHandle value:
 * created by an Allocate method, retargeted by Set, read by Get or Peek, and released by Free.
 * Callback forwarders read these slots at fixed offsets, refill a reusable argument object and
 * invoke a managed delegate, returning 1 for true and 0 for false. The remaining methods take a
 * module reference during language-support setup, build at-exit tables, register unload handlers,
 * and run exit callbacks when the domain or process goes away.
 */
using System;
using System.Diagnostics;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using System.Threading;

using Bentley.Civil.DTM;
using Bentley.Civil.DTM.Extension;
using Bentley.DTM;
using Bentley.Geometry.Unmanaged;
using std;
using CrtImplementationDetails;

internal partial class Module1
{
    /// <summary>
    /// FixedAddressValueType keeps each of these static fields at one address for its whole
    /// lifetime, so a pointer taken to it stays valid. OnAppDomainUnload swaps AppExitGuard to 1
    /// with Interlocked.Exchange so that only the first caller gets through, and ResetExitGuard
    /// puts it back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int AppExitGuard;
    /// <summary>
    /// ExitProgress, UnloadProgress, InitProgress and RegistrationProgress are written here only by
    /// their Reset methods, each of which sets Uninitialized.
    /// </summary>
    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State ExitProgress;
    /// <summary>
    /// ResetUnloadingFlag clears this flag to false.
    /// </summary>
    [FixedAddressValueType]
    internal static bool IsUnloading;
    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State UnloadProgress;
    /// <summary>
    /// OnAppDomainUnload does nothing while this count is 0. ResetUnloadEventCount sets it to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int UnloadEventCount;
    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State InitProgress;
    [FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State RegistrationProgress;
    /// <summary>
    /// Capacity of the app-domain exit table, counted in entries. _initatexit_app_domain sets it to
    /// 32 to match its 128-byte allocation.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;
    /// <summary>
    /// Has the handle wrapper type that GetHandleValue reads, where a stored value of 0 means no
    /// handle.
    /// </summary>
    [FixedAddressValueType]
    internal static CrtImplementationDetails.ManagedHandle ModuleHandleSlot;
    /// <summary>
    /// Holds the start of the app-domain exit table in encoded form, so it must go through
    /// _decode_pointer before it is dereferenced.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;
    /// <summary>
    /// _initatexit_app_domain sets this equal to the begin pointer, so a table with no entries has
    /// begin equal to end.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// With ThisCall, target is passed as the native object the call works on. The later overload
    /// that takes an sbyte* binds the same ConstructNativeString entry point, and the declared
    /// parameter type decides which form a caller uses.
    /// </summary>
    [DllImport("bcivilDTM.dll", EntryPoint="ConstructNativeString", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe NativeString* ConstructNativeString(
        NativeString* target,
        NativeString* source);


    [DllImport("bcivilDTM.dll", EntryPoint="DestroyNativeString", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DestroyNativeString(
        NativeString* target);


    /// <summary>
    /// Returns the character pointer of a NativeString. GetExceptionMessage applies it to the
    /// string held 12 bytes into a logic_error.
    /// </summary>
    [DllImport("bcivilDTM.dll", EntryPoint="GetNativeStringChars", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* GetNativeStringChars(
        NativeString* target);


    /// <summary>
    /// Binds the C runtime export named delete. ReleasePointVector, ReleaseStringVector,
    /// DestroyStringElement and both Deallocate methods release storage through it. The
    /// two-argument delete further down is a separate managed method with an empty body.
    /// </summary>
    [DllImport("msvcr80.dll", EntryPoint="delete", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void delete(
        void* block);


    /// <summary>
    /// DestroyStringElement and ReleaseStringBuffer pass each DtmString's buffer pointer here, but
    /// only when that pointer is nonzero.
    /// </summary>
    [DllImport("bcivilDTM.dll", EntryPoint="FreeNativeBlock", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void FreeNativeBlock(
        void* block);


    [DllImport("msvcr80.dll", EntryPoint="free", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void free(
        void* block);


    /// <summary>
    /// The size is a 32-bit unsigned byte count, so no single request can exceed uint.MaxValue
    /// bytes.
    /// </summary>
    [DllImport("bcivilDTM.dll", EntryPoint="AllocateNativeBlock", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* AllocateNativeBlock(
        uint size);


    /// <summary>
    /// Three overloads bind ConstructException: one with an exception* source, one with an sbyte**
    /// message, and one with only the target.
    /// </summary>
    [DllImport("bcivilDTM.dll", EntryPoint="ConstructException", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe exception* ConstructException(
        exception* target,
        exception* source);


    [DllImport("bcivilDTM.dll", EntryPoint="DestroyException", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DestroyException(
        exception* target);


    [DllImport("bcivilDTM.dll", EntryPoint="ConstructException", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe exception* ConstructException(
        exception* target,
        sbyte** message);


    [DllImport("bcivilDTM.dll", EntryPoint="ConstructNativeString", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe NativeString* ConstructNativeString(
        NativeString* target,
        sbyte* text);


    [DllImport("bcivilDTM.dll", EntryPoint="ConstructException", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe exception* ConstructException(
        exception* target);


    /// <summary>
    /// Raises a native C++ exception from exceptionObject, with throwInfo describing its type.
    /// StdCall matches the calling convention of this runtime export.
    /// </summary>
    [DllImport("msvcr80.dll", EntryPoint="_CxxThrowException", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void _CxxThrowException(
        void* exceptionObject,
        _s__ThrowInfo* throwInfo);


    [DllImport("msvcr80.dll", EntryPoint="__CxxUnregisterExceptionObject", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void __CxxUnregisterExceptionObject(
        void* storage,
        int rethrow);


    [DllImport("msvcr80.dll", EntryPoint="__CxxQueryExceptionSize", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int __CxxQueryExceptionSize();


    [DllImport("msvcr80.dll", EntryPoint="__CxxDetectRethrow", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxDetectRethrow(
        void* exceptionPointers);


    [DllImport("msvcr80.dll", EntryPoint="__CxxRegisterExceptionObject", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxRegisterExceptionObject(
        void* exceptionPointers,
        void* storage);


    [DllImport("msvcr80.dll", EntryPoint="__CxxExceptionFilter", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxExceptionFilter(
        void* exceptionPointers,
        void* type,
        int adjectives,
        void* buildObject);


    /// <summary>
    /// The @ escapes the C# keyword so that the C runtime export named new can be declared under
    /// that name.
    /// </summary>
    [DllImport("msvcr80.dll", EntryPoint="new", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* @new(
        uint size);


    /// <summary>
    /// Takes numPoints consecutive _dPoint3d values starting at points, plus two tolerances, and
    /// returns an int status.
    /// </summary>
    [DllImport("bcivilDTM.dll", EntryPoint="CheckPointArray", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CheckPointArray(
        _dPoint3d* points,
        int numPoints,
        double firstTolerance,
        double secondTolerance);


    /// <summary>
    /// The DTM entry points from here on take an IBcDTM pointer first and return an int status. Any
    /// further results come back through pointer parameters, such as firstCount and secondCount,
    /// which must point to writable ints.
    /// </summary>
    [DllImport("bcivilDTM.dll", EntryPoint="ProcessDtmWithTolerance", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int ProcessDtmWithTolerance(
        Bentley.DTM.IBcDTM* dtm,
        double tolerance);


    [DllImport("bcivilDTM.dll", EntryPoint="ProcessDtmWithCounts", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int ProcessDtmWithCounts(
        Bentley.DTM.IBcDTM* dtm,
        int option,
        int* firstCount,
        int* secondCount,
        double tolerance);


    [DllImport("bcivilDTM.dll", EntryPoint="ProcessDtmFeatureId", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int ProcessDtmFeatureId(
        Bentley.DTM.IBcDTM* dtm,
        long featureId);


    [DllImport("bcivilDTM.dll", EntryPoint="ProcessDtm", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int ProcessDtm(
        Bentley.DTM.IBcDTM* dtm);


    [DllImport("bcivilDTM.dll", EntryPoint="ProcessDtmWithOption", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int ProcessDtmWithOption(
        Bentley.DTM.IBcDTM* dtm,
        int option);


    /// <summary>
    /// C# char is a two-byte UTF-16 unit, so each name pointer must address UTF-16 text, not the
    /// sbyte text used by the native string helpers.
    /// </summary>
    [DllImport("bcivilDTM.dll", EntryPoint="ProcessDtmWithNames", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int ProcessDtmWithNames(
        Bentley.DTM.IBcDTM* dtm,
        char* firstName,
        char* secondName,
        char* thirdName);


    [DllImport("msvcr80.dll", EntryPoint="malloc", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* malloc(
        uint size);


    /// <summary>
    /// MarshalAs U1 reads the native return value as a one-byte bool rather than a four-byte BOOL.
    /// </summary>
    [DllImport("bcivilDTM.dll", EntryPoint="ProjectPointOnDtm", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern unsafe bool ProjectPointOnDtm(
        Bentley.DTM.IBcDTM* dtm,
        _dPoint3d* point,
        _dMatrix4d* transform,
        _dPoint3d* result);


    [DllImport("bcivilDTM.dll", EntryPoint="QueryDtmCounts", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int QueryDtmCounts(
        Bentley.DTM.IBcDTM* dtm,
        int option,
        double tolerance,
        int* firstCount,
        int* secondCount);


    /// <summary>
    /// The NativeStringVector passed here uses the layout that GetStringVectorSize reads and
    /// ReleaseStringVector frees.
    /// </summary>
    [DllImport("bcivilDTM.dll", EntryPoint="CollectDtmStrings", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CollectDtmStrings(
        Bentley.DTM.IBcDTM* dtm,
        NativeStringVector* strings,
        long featureId);


    [DllImport("bcivilDTM.dll", EntryPoint="CollectDtmStringsWithId", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CollectDtmStringsWithId(
        Bentley.DTM.IBcDTM* dtm,
        int option,
        NativeStringVector* strings,
        long featureId,
        long* resultId);


    /// <summary>
    /// The query point is passed by value, and the answer is written through result.
    /// </summary>
    [DllImport("bcivilDTM.dll", EntryPoint="QueryDtmPoint", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int QueryDtmPoint(
        Bentley.DTM.IBcDTM* dtm,
        _dPoint3d point,
        double tolerance,
        _dPoint3d* result);


    /// <summary>
    /// points is a pointer to a pointer, so the native side can hand back an array address, with
    /// its length written through numPoints.
    /// </summary>
    [DllImport("bcivilDTM.dll", EntryPoint="QueryDtmPointArray", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int QueryDtmPointArray(
        Bentley.DTM.IBcDTM* dtm,
        _dPoint3d point,
        double tolerance,
        bool* found,
        _dPoint3d* result,
        _dPoint3d** points,
        int* numPoints);


    /// <summary>
    /// Like QueryDtmPointArray, this returns an array through features and its length through
    /// numFeatures. The four double pointers and found receive single values.
    /// </summary>
    [DllImport("bcivilDTM.dll", EntryPoint="QueryDtmDynamicFeatures", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int QueryDtmDynamicFeatures(
        Bentley.DTM.IBcDTM* dtm,
        double x,
        double y,
        double tolerance,
        bool* found,
        double* firstValue,
        double* secondValue,
        double* thirdValue,
        double* fourthValue,
        Bentley.DTM.DTMDynamicFeature** features,
        int* numFeatures);


    [DllImport("bcivilDTM.dll", EntryPoint="CheckDtmState", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CheckDtmState(
        Bentley.DTM.IBcDTM* dtm);


    [DllImport("bcivilDTM.dll", EntryPoint="CheckDtmStatus", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CheckDtmStatus(
        Bentley.DTM.IBcDTM* dtm);


    [DllImport("bcivilDTM.dll", EntryPoint="ProcessDtmFeatureIdWithOption", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int ProcessDtmFeatureIdWithOption(
        Bentley.DTM.IBcDTM* dtm,
        long featureId,
        int option);


    /// <summary>
    /// CopyBetweenDtms, TransferBetweenDtms and MergeBetweenDtms all take the source DTM first and
    /// the target second.
    /// </summary>
    [DllImport("bcivilDTM.dll", EntryPoint="CopyBetweenDtms", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CopyBetweenDtms(
        Bentley.DTM.IBcDTM* sourceDtm,
        Bentley.DTM.IBcDTM* targetDtm);


    [DllImport("bcivilDTM.dll", EntryPoint="TransferBetweenDtms", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int TransferBetweenDtms(
        Bentley.DTM.IBcDTM* sourceDtm,
        Bentley.DTM.IBcDTM* targetDtm);


    [DllImport("bcivilDTM.dll", EntryPoint="QueryDtmFeatureIdPoints", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int QueryDtmFeatureIdPoints(
        Bentley.DTM.IBcDTM* dtm,
        long featureId,
        int* pointNumbers,
        int option);


    [DllImport("bcivilDTM.dll", EntryPoint="CheckDtmFeatureId", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CheckDtmFeatureId(
        Bentley.DTM.IBcDTM* dtm,
        long featureId);


    [DllImport("bcivilDTM.dll", EntryPoint="MergeBetweenDtms", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int MergeBetweenDtms(
        Bentley.DTM.IBcDTM* sourceDtm,
        Bentley.DTM.IBcDTM* targetDtm);


    [DllImport("bcivilDTM.dll", EntryPoint="ProcessDtmPointArray", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int ProcessDtmPointArray(
        Bentley.DTM.IBcDTM* dtm,
        _dPoint3d* points,
        int numPoints,
        int option);


    /// <summary>
    /// GetPointArrayData and GetPointArrayCount are ThisCall members of an IDTMPointArray. The
    /// count is returned as an unsigned value.
    /// </summary>
    [DllImport("bcivilDTM.dll", EntryPoint="GetPointArrayData", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe _dPoint3d* GetPointArrayData(
        Bentley.DTM.IDTMPointArray* pointArray);


    [DllImport("bcivilDTM.dll", EntryPoint="GetPointArrayCount", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint GetPointArrayCount(
        Bentley.DTM.IDTMPointArray* pointArray);


    [DllImport("bcivilDTM.dll", EntryPoint="QueryDtmFeatureRecords", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int QueryDtmFeatureRecords(
        Bentley.DTM.IBcDTM* dtm,
        int option,
        Bentley.DtmFeatureRecord* records);


    /// <summary>
    /// Takes the address of the pointer rather than the pointer itself.
    /// </summary>
    [DllImport("bcivilDTM.dll", EntryPoint="bcMem_freeAndClear", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int bcMem_freeAndClear(
        void** block);


    /// <summary>
    /// The side-slope table arrives by address. Result DTMs come back through resultDtms as an
    /// array of BC_DTM_OBJ pointers, with their count in numResultDtms.
    /// </summary>
    [DllImport("bcivilDTM.dll", EntryPoint="ProcessSlopeTables", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int ProcessSlopeTables(
        DTM_SIDE_SLOPE_TABLE** sideSlopeTable,
        int* numSideSlopes,
        int sideSlopeOption,
        DTM_SLOPE_TABLE* slopeTable,
        int numSlopes,
        int firstOption,
        int secondOption,
        double firstValue,
        double secondValue,
        _dPoint3d* points,
        int numPoints,
        long firstId,
        long secondId,
        BC_DTM_OBJ*** resultDtms,
        int* numResultDtms);


    /// <summary>
    /// A ThisCall member that returns the BC_DTM_OBJ pointer associated with an IBcDTM.
    /// </summary>
    [DllImport("bcivilDTM.dll", EntryPoint="GetDtmObject", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe BC_DTM_OBJ* GetDtmObject(
        Bentley.DTM.IBcDTM* dtm);


    /// <summary>
    /// Takes an element count and an element size, both as 32-bit unsigned values.
    /// </summary>
    [DllImport("bcivilDTM.dll", EntryPoint="bcMem_calloc", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* bcMem_calloc(
        uint count,
        uint size);


    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _getFiberPtrId();


    [DllImport("msvcr80.dll", EntryPoint="_amsg_exit", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _amsg_exit(
        int code);


    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void __security_init_cookie();


    /// <summary>
    /// The Windows Sleep call, which pauses the calling thread for the given number of
    /// milliseconds.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint="Sleep", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void Sleep(
        uint milliseconds);


    /// <summary>
    /// Two overloads bind RaiseLoadFailure. InitializeLanguageSupport uses the two-argument form,
    /// with the message read back from the language slot.
    /// </summary>
    [DllImport("bcivilDTM.dll", EntryPoint="RaiseLoadFailure", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void RaiseLoadFailure(
        string message,
        Exception innerException);


    [DllImport("bcivilDTM.dll", EntryPoint="RaiseLoadFailure", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void RaiseLoadFailure(
        string message);


    [DllImport("bcivilDTM.dll", EntryPoint="RaiseFailure", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void RaiseFailure();


    /// <summary>
    /// Receives the original load exception together with the exception raised while undoing the
    /// load. ReleaseUnloadReference passes null in place of a throw that is not an Exception.
    /// </summary>
    [DllImport("bcivilDTM.dll", EntryPoint="RaiseCombinedFailure", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void RaiseCombinedFailure(
        Exception innerException,
        Exception nestedException);


    /// <summary>
    /// RegisterUnloadEvents passes an EventHandler wrapping OnAppDomainUnload.
    /// </summary>
    [DllImport("bcivilDTM.dll", EntryPoint="RegisterUnloadHandler", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void RegisterUnloadHandler(
        EventHandler handler);


    /// <summary>
    /// Runs C runtime exit processing without ending the process. OnProcessExitCleanup calls it
    /// only while NativeStarted is set.
    /// </summary>
    [DllImport("msvcr80.dll", EntryPoint="_cexit", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _cexit();


    [DllImport("msvcr80.dll", EntryPoint="__FrameUnwindFilter", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __FrameUnwindFilter(
        _EXCEPTION_POINTERS* exceptionPointers);


    [DllImport("msvcr80.dll", EntryPoint="terminate", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void terminate();


    /// <summary>
    /// _encode_pointer and _decode_pointer form a pair: a pointer stored in encoded form is usable
    /// only after decoding. _encoded_null gives the encoded form of null.
    /// </summary>
    [DllImport("msvcr80.dll", EntryPoint="_encode_pointer", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _encode_pointer(
        void* pointer);


    [DllImport("msvcr80.dll", EntryPoint="_decode_pointer", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _decode_pointer(
        void* pointer);


    [DllImport("msvcr80.dll", EntryPoint="_encoded_null", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _encoded_null();

/// <summary>
/// The NativeString lies 12 bytes into the logic_error object. That offset is tied to the object's
/// native layout, so the same layout must hold for every object passed in.
/// </summary>
internal static unsafe sbyte *GetExceptionMessage(logic_error *s) {
    return GetNativeStringChars((NativeString *)((nint)s + 12));
}

/// <summary>
/// The forwarder is read as three four-byte handle slots: the target object at offset 0, the
/// DTMFeatureIDCallbackDelegate at offset 4 and the reusable DTMFeatureIDCallbackArgs at offset 8.
/// The args object is refilled in place on every call, first with source feature info built from
/// newId and then with the previous and new ids, before the delegate receives it along with the
/// target. A delegate that keeps the args object will see its contents change on the next call. A
/// true result goes back to native code as 1, false as 0.
/// </summary>
internal static unsafe int ForwardFeatureIdCallback(DTMFeatureIDCallbackForwarder *s, long prevId, long newId, int featureNum, int featureType, long userTag) {
    DTMFeatureId t = new Bentley.Civil.DTM.DTMFeatureId(newId);
    PeekFeatureIdArgs((ArgsHandleSlot *)((nint)s + 8)).InitSourceFeatureInfo(featureNum, (Bentley.Civil.DTM.DTMFeatureType)featureType, t, userTag);
    PeekFeatureIdArgs((ArgsHandleSlot *)((nint)s + 8)).InitFeatureIDCallbackArgs(prevId, newId);
    return GetFeatureIdCallback((CallbackHandleSlot *)((nint)s + 4)).Invoke(GetFeatureIdArgs((ArgsHandleSlot *)((nint)s + 8)), GetHandleTarget((HandleSlot *)s)) ? 1 : 0;
}

/// <summary>
/// Has the native callback shape, with userP carrying the forwarder. A null userP throws an
/// ArgumentNullException passed through ThrowingPolicy.Apply before any offset is read.
/// </summary>
internal static unsafe int InvokeFeatureIdCallback(long prevId, long newId, int featureNum, int featureType, long userTag, void *userP) {
    if (userP == null) {
        throw Bentley.Exceptions.ThrowingPolicy.Apply(new System.ArgumentNullException("userP"));
    }
    return ForwardFeatureIdCallback((DTMFeatureIDCallbackForwarder *)userP, prevId, newId, featureNum, featureType, userTag);
}

/// <summary>
/// Laid out differently from the feature-id forwarder: the target object is at offset 4, the
/// DTMBrowseSourceFeatureDelegate at offset 8, and the DTMSourceFeatureInfo slot at offset 12. That
/// info slot is refilled on every call before the delegate runs, and the result is 1 for true and 0
/// for false.
/// </summary>
internal static unsafe int ForwardBrowseSourceFeature(DTMBrowseSourceFeatureCallbackForwarder *s, int featureNum, int featureType, long id, long userTag) {
    DTMBrowseSourceFeatureCallbackForwarder *t;
    DTMFeatureId x = new Bentley.Civil.DTM.DTMFeatureId(id);
    t = (DTMBrowseSourceFeatureCallbackForwarder *)((nint)s + 12);
    PeekSourceFeatureInfo((SourceInfoHandleSlot *)t).InitSourceFeatureInfo(featureNum, (Bentley.Civil.DTM.DTMFeatureType)featureType, x, userTag);
    return GetSourceFeatureCallback((SourceCallbackHandleSlot *)((nint)s + 8)).Invoke(GetSourceFeatureInfo((SourceInfoHandleSlot *)t), GetHandleTarget((HandleSlot *)((nint)s + 4))) ? 1 : 0;
}

/// <summary>
/// Applies the same null check as InvokeFeatureIdCallback, then passes userP on twice: once cast to
/// the forwarder and once as the raw pointer.
/// </summary>
internal static unsafe int ForwardBrowseDynamicFeature(int featureType, long userTag, long id, _dPoint3d *featurePtsP, int numFeaturePts, void *userP) {
    if (userP == null) {
        throw Bentley.Exceptions.ThrowingPolicy.Apply(new System.ArgumentNullException("userP"));
    }
    return InvokeDynamicFeatureDelegate((DTMBrowseDynamicFeatureCallbackForwarder *)userP, featureType, userTag, id, featurePtsP, numFeaturePts, userP);
}

/// <summary>
/// A capacity of 0 makes InitPointVector zero all three pointers and allocate nothing, so the slot
/// starts as an empty vector. The false return value is ignored here.
/// </summary>
internal static unsafe NativePointVector * InitPointVectorSlot(NativePointVector *s) {
    InitPointVector(s, 0u);
    return s;
}

/// <summary>
/// ReleasePointVector deletes storage only when the first pointer is nonzero, so on an empty or
/// already released vector this call only rewrites zeros.
/// </summary>
internal static unsafe void DestroyPointVectorSlot(NativePointVector *s) {
    ReleasePointVector(s);
}

/// <summary>
/// Counts the points between the first pointer at offset 4 and the pointer at offset 8, at 24 bytes
/// per _dPoint3d, and returns 0 when the first pointer is 0. For example, a first pointer of 1000
/// and an offset-8 pointer of 1072 give (1072 - 1000) / 24 = 3.
/// </summary>
internal static unsafe uint GetPointVectorCountSlot(NativePointVector *s) {
    uint t = (uint)(*(int*)((nint)s + 4));
    int x;
    if (t == 0u) {
        x = 0;
    } else {
        x = (*(int*)((nint)s + 8) - (int)t) / 24;
    }
    return (uint)x;
}

/// <summary>
/// GCHandle.Alloc(null) creates a Normal handle with no target yet, and its value is written into
/// the slot's first four bytes. The handle stays allocated until FreeHandleSlot releases it.
/// </summary>
[DebuggerStepThroughAttribute()]
internal static unsafe HandleSlot * AllocateHandleSlot(HandleSlot *s) {
    nint handlePtr = (nint)System.Runtime.InteropServices.GCHandle.Alloc(null);
    *(int*)s = (int)handlePtr;
    return s;
}

/// <summary>
/// After Free, the slot holds 0. Turning 0 back into a GCHandle throws InvalidOperationException,
/// so a second Free, or a Set or Get on a freed slot, throws instead of using the old handle.
/// </summary>
[DebuggerStepThroughAttribute()]
internal static unsafe void FreeHandleSlot(HandleSlot *s) {
    nint t = new System.IntPtr(*(int*)s);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)t;
    handle.Free();
    *(int*)s = 0;
}

/// <summary>
/// Replacing the target keeps val reachable until the slot is retargeted or freed. The slot is
/// returned so that calls can be chained.
/// </summary>
[DebuggerStepThroughAttribute()]
internal static unsafe HandleSlot * SetHandleTarget(HandleSlot *s, object val) {
    nint t = new System.IntPtr(*(int*)s);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)t;
    handle.Target = val;
    return s;
}

/// <summary>
/// Returns the current target, which is null until SetHandleTarget has stored one.
/// </summary>
internal static unsafe object GetHandleTarget(HandleSlot *s) {
    nint t = new System.IntPtr(*(int*)s);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)t;
    return handle.Target;
}

/// <summary>
/// Follows the same pattern as AllocateHandleSlot, for the delegate slot at offset 4 of a
/// feature-id forwarder.
/// </summary>
[DebuggerStepThroughAttribute()]
internal static unsafe CallbackHandleSlot * AllocateCallbackSlot(CallbackHandleSlot *s) {
    nint handlePtr = (nint)System.Runtime.InteropServices.GCHandle.Alloc(null);
    *(int*)s = (int)handlePtr;
    return s;
}

/// <summary>
/// Zeroes the slot after freeing, with the same rules as FreeHandleSlot.
/// </summary>
[DebuggerStepThroughAttribute()]
internal static unsafe void FreeCallbackSlot(CallbackHandleSlot *s) {
    nint t = new System.IntPtr(*(int*)s);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)t;
    handle.Free();
    *(int*)s = 0;
}

/// <summary>
/// Because the handle is Normal, the stored delegate cannot be collected while native code may
/// still call back through the forwarder.
/// </summary>
[DebuggerStepThroughAttribute()]
internal static unsafe CallbackHandleSlot * SetFeatureIdCallback(CallbackHandleSlot *s, Bentley.Civil.DTM.Extension.DTMFeatureIDCallbackDelegate val) {
    nint t = new System.IntPtr(*(int*)s);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)t;
    handle.Target = val;
    return s;
}

/// <summary>
/// Returns null if no delegate has been stored, and throws InvalidCastException if the target has
/// another type.
/// </summary>
internal static unsafe Bentley.Civil.DTM.Extension.DTMFeatureIDCallbackDelegate GetFeatureIdCallback(CallbackHandleSlot *s) {
    nint t = new System.IntPtr(*(int*)s);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)t;
    return (Bentley.Civil.DTM.Extension.DTMFeatureIDCallbackDelegate)handle.Target;
}

/// <summary>
/// Allocates the slot that ForwardFeatureIdCallback reads at offset 8 of the forwarder.
/// </summary>
[DebuggerStepThroughAttribute()]
internal static unsafe ArgsHandleSlot * AllocateArgsSlot(ArgsHandleSlot *s) {
    nint handlePtr = (nint)System.Runtime.InteropServices.GCHandle.Alloc(null);
    *(int*)s = (int)handlePtr;
    return s;
}

[DebuggerStepThroughAttribute()]
internal static unsafe void FreeArgsSlot(ArgsHandleSlot *s) {
    nint t = new System.IntPtr(*(int*)s);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)t;
    handle.Free();
    *(int*)s = 0;
}

/// <summary>
/// The args object stored here is the single instance that every callback refills.
/// </summary>
[DebuggerStepThroughAttribute()]
internal static unsafe ArgsHandleSlot * SetFeatureIdArgs(ArgsHandleSlot *s, Bentley.Civil.DTM.Extension.DTMFeatureIDCallbackArgs val) {
    nint t = new System.IntPtr(*(int*)s);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)t;
    handle.Target = val;
    return s;
}

internal static unsafe Bentley.Civil.DTM.Extension.DTMFeatureIDCallbackArgs GetFeatureIdArgs(ArgsHandleSlot *s) {
    nint t = new System.IntPtr(*(int*)s);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)t;
    return (Bentley.Civil.DTM.Extension.DTMFeatureIDCallbackArgs)handle.Target;
}

/// <summary>
/// Performs exactly the same lookup and cast as GetFeatureIdArgs. ForwardFeatureIdCallback uses it
/// to refill the args before handing them out.
/// </summary>
internal static unsafe Bentley.Civil.DTM.Extension.DTMFeatureIDCallbackArgs PeekFeatureIdArgs(ArgsHandleSlot *s) {
    nint t = new System.IntPtr(*(int*)s);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)t;
    return (Bentley.Civil.DTM.Extension.DTMFeatureIDCallbackArgs)handle.Target;
}

/// <summary>
/// Allocates the slot that ForwardBrowseSourceFeature reads at offset 8 for its delegate.
/// </summary>
[DebuggerStepThroughAttribute()]
internal static unsafe SourceCallbackHandleSlot * AllocateSourceCallbackSlot(SourceCallbackHandleSlot *s) {
    nint handlePtr = (nint)System.Runtime.InteropServices.GCHandle.Alloc(null);
    *(int*)s = (int)handlePtr;
    return s;
}

[DebuggerStepThroughAttribute()]
internal static unsafe void FreeSourceCallbackSlot(SourceCallbackHandleSlot *s) {
    nint t = new System.IntPtr(*(int*)s);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)t;
    handle.Free();
    *(int*)s = 0;
}

/// <summary>
/// As with the feature-id slot, the Normal handle keeps the browse delegate alive while native code
/// holds the forwarder.
/// </summary>
[DebuggerStepThroughAttribute()]
internal static unsafe SourceCallbackHandleSlot * SetSourceFeatureCallback(SourceCallbackHandleSlot *s, Bentley.Civil.DTM.Extension.DTMBrowseSourceFeatureDelegate val) {
    nint t = new System.IntPtr(*(int*)s);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)t;
    handle.Target = val;
    return s;
}

internal static unsafe Bentley.Civil.DTM.Extension.DTMBrowseSourceFeatureDelegate GetSourceFeatureCallback(SourceCallbackHandleSlot *s) {
    nint t = new System.IntPtr(*(int*)s);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)t;
    return (Bentley.Civil.DTM.Extension.DTMBrowseSourceFeatureDelegate)handle.Target;
}

/// <summary>
/// Allocates the slot that ForwardBrowseSourceFeature reads at offset 12 and refills on each call.
/// </summary>
[DebuggerStepThroughAttribute()]
internal static unsafe SourceInfoHandleSlot * AllocateSourceInfoSlot(SourceInfoHandleSlot *s) {
    nint handlePtr = (nint)System.Runtime.InteropServices.GCHandle.Alloc(null);
    *(int*)s = (int)handlePtr;
    return s;
}

[DebuggerStepThroughAttribute()]
internal static unsafe void FreeSourceInfoSlot(SourceInfoHandleSlot *s) {
    nint t = new System.IntPtr(*(int*)s);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)t;
    handle.Free();
    *(int*)s = 0;
}

[DebuggerStepThroughAttribute()]
internal static unsafe SourceInfoHandleSlot * SetSourceFeatureInfo(SourceInfoHandleSlot *s, Bentley.Civil.DTM.Extension.DTMSourceFeatureInfo val) {
    nint t = new System.IntPtr(*(int*)s);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)t;
    handle.Target = val;
    return s;
}

internal static unsafe Bentley.Civil.DTM.Extension.DTMSourceFeatureInfo GetSourceFeatureInfo(SourceInfoHandleSlot *s) {
    nint t = new System.IntPtr(*(int*)s);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)t;
    return (Bentley.Civil.DTM.Extension.DTMSourceFeatureInfo)handle.Target;
}

/// <summary>
/// Performs the same lookup and cast as GetSourceFeatureInfo.
/// </summary>
internal static unsafe Bentley.Civil.DTM.Extension.DTMSourceFeatureInfo PeekSourceFeatureInfo(SourceInfoHandleSlot *s) {
    nint t = new System.IntPtr(*(int*)s);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)t;
    return (Bentley.Civil.DTM.Extension.DTMSourceFeatureInfo)handle.Target;
}

/// <summary>
/// Follows the same allocate, set, get and free pattern for the dynamic-feature browse delegate.
/// </summary>
[DebuggerStepThroughAttribute()]
internal static unsafe BrowseCallbackHandleSlot * AllocateBrowseSlot(BrowseCallbackHandleSlot *s) {
    nint handlePtr = (nint)System.Runtime.InteropServices.GCHandle.Alloc(null);
    *(int*)s = (int)handlePtr;
    return s;
}

[DebuggerStepThroughAttribute()]
internal static unsafe void FreeBrowseSlot(BrowseCallbackHandleSlot *s) {
    nint t = new System.IntPtr(*(int*)s);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)t;
    handle.Free();
    *(int*)s = 0;
}

[DebuggerStepThroughAttribute()]
internal static unsafe BrowseCallbackHandleSlot * SetDynamicBrowseCallback(BrowseCallbackHandleSlot *s, Bentley.Civil.DTM.Extension.DTMDynamicDtmFeatureBrowseDelegate val) {
    nint t = new System.IntPtr(*(int*)s);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)t;
    handle.Target = val;
    return s;
}

/// <summary>
/// Returns null if no delegate has been set, and throws InvalidCastException if the target has
/// another type.
/// </summary>
internal static unsafe Bentley.Civil.DTM.Extension.DTMDynamicDtmFeatureBrowseDelegate GetDynamicBrowseCallback(BrowseCallbackHandleSlot *s) {
    nint t = new System.IntPtr(*(int*)s);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)t;
    return (Bentley.Civil.DTM.Extension.DTMDynamicDtmFeatureBrowseDelegate)handle.Target;
}

/// <summary>
/// Delegates entirely to ReleaseStringVector, so calling it on an empty vector does nothing beyond
/// zeroing.
/// </summary>
internal static unsafe void DestroyStringVectorSlot(NativeStringVector *s) {
    ReleaseStringVector(s);
}

/// <summary>
/// Measures from offset 4 to offset 12, which InitPointVector sets to the end of the allocated
/// storage, so the result is a capacity in points. Right after InitPointVector with capacity 10,
/// this returns 10 while GetPointVectorCountSlot returns 0.
/// </summary>
internal static unsafe uint GetPointVectorCount(NativePointVector *s) {
    uint t = (uint)(*(int*)((nint)s + 4));
    int x;
    if (t == 0u) {
        x = 0;
    } else {
        x = (*(int*)((nint)s + 12) - (int)t) / 24;
    }
    return (uint)x;
}

/// <summary>
/// All three pointers are zeroed first, so the vector is valid and empty even when nothing is
/// allocated. Otherwise it allocates the requested points and sets offsets 4 and 8 to the start and
/// offset 12 to start plus capacity × 24. For example, capacity 3 at address 1000 gives 1000, 1000
/// and 1072.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool InitPointVector(NativePointVector *s, uint _Capacity) {
    *(int*)((nint)s + 4) = 0;
    *(int*)((nint)s + 8) = 0;
    *(int*)((nint)s + 12) = 0;
    if (_Capacity == 0u) {
        return false;
    }
    // 178956970 is the largest count whose size, at 24 bytes per point, still fits in 32 bits.
    // Larger requests go to ThrowPointVectorTooLong.
    if (178956970u < _Capacity) {
        ThrowPointVectorTooLong();
    }
    _dPoint3d *first = AllocatePoints(_Capacity, 0);
    *(int*)((nint)s + 4) = (int)first;
    *(int*)((nint)s + 8) = (int)first;
    *(int*)((nint)s + 12) = (int)((int)_Capacity * 24 + (nint)first);
    return true;
}

/// <summary>
/// Deletes only the block at offset 4, with no per-element step, unlike ReleaseStringVector.
/// Zeroing the pointers afterwards makes a repeated call only rewrite zeros.
/// </summary>
internal static unsafe void ReleasePointVector(NativePointVector *s) {
    uint first = (uint)(*(int*)((nint)s + 4));
    if (first != 0u) {
        delete((void*)first);
    }
    *(int*)((nint)s + 4) = 0;
    *(int*)((nint)s + 8) = 0;
    *(int*)((nint)s + 12) = 0;
}

/// <summary>
/// Writes _Count copies of *_Val into raw memory starting at _Ptr and returns the address just past
/// them. _Count 2 at address 1000 returns 1048. The byte size is computed in 32-bit unsigned
/// arithmetic.
/// </summary>
internal static unsafe _dPoint3d *FillPointRange(NativePointVector *s, _dPoint3d *_Ptr, uint _Count, _dPoint3d *_Val) {
    UninitializedFillPoints(_Ptr, _Count, _Val, (NativeValue*)s);
    return (_dPoint3d*)((int)(_Count * 24u) + (nint)_Ptr);
}

/// <summary>
/// Measures to offset 12, so the result is a capacity in 8-byte DtmString entries. The shift right
/// by 3 divides by 8: a first pointer of 2000 and an end of 2032 give 4.
/// </summary>
internal static unsafe uint GetStringVectorCount(NativeStringVector *s) {
    uint first = (uint)(*(int*)((nint)s + 4));
    if (first == 0u) {
        return 0u;
    }
    return (uint)((*(int*)((nint)s + 12) - (int)first) >> 3);
}

/// <summary>
/// Counts the entries between offset 4 and offset 8, which are the ones ReleaseStringVector
/// destroys.
/// </summary>
internal static unsafe uint GetStringVectorSize(NativeStringVector *s) {
    uint first = (uint)(*(int*)((nint)s + 4));
    if (first == 0u) {
        return 0u;
    }
    return (uint)((*(int*)((nint)s + 8) - (int)first) >> 3);
}

/// <summary>
/// Follows InitPointVector with 8-byte DtmString entries. The limit 536870911 is the largest count
/// whose byte size, 4294967288, fits in 32 bits, and larger requests go to
/// ThrowStringVectorTooLong.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool InitStringVector(NativeStringVector *s, uint _Capacity) {
    *(int*)((nint)s + 4) = 0;
    *(int*)((nint)s + 8) = 0;
    *(int*)((nint)s + 12) = 0;
    if (_Capacity == 0u) {
        return false;
    }
    if (536870911u < _Capacity) {
        ThrowStringVectorTooLong();
    }
    Bentley.DTM.DtmString *first = AllocateStrings(_Capacity, 0);
    *(int*)((nint)s + 4) = (int)first;
    *(int*)((nint)s + 8) = (int)first;
    *(int*)((nint)s + 12) = (int)((int)_Capacity * 8 + (nint)first);
    return true;
}

/// <summary>
/// Each DtmString from offset 4 up to offset 8 has its buffer freed before the storage block is
/// deleted. Entries between offset 8 and offset 12 are not touched. For example, a first pointer of
/// 2000 and an offset-8 pointer of 2016 destroy two entries, delete the block and zero all three
/// pointers.
/// </summary>
internal static unsafe void ReleaseStringVector(NativeStringVector *s) {
    uint first = (uint)(*(int*)((nint)s + 4));
    if (first != 0u) {
        DestroyStringRange((Bentley.DTM.DtmString*)first, (Bentley.DTM.DtmString*)(*(int*)((nint)s + 8)), (NativeRecord*)s);
        delete((void*)(*(int*)((nint)s + 4)));
    }
    *(int*)((nint)s + 4) = 0;
    *(int*)((nint)s + 8) = 0;
    *(int*)((nint)s + 12) = 0;
}

/// <summary>
/// Works like FillPointRange with 8-byte elements: _Count 3 at address 2000 returns 2024.
/// </summary>
internal static unsafe Bentley.DTM.DtmString *FillStringRange(NativeStringVector *s, Bentley.DTM.DtmString *_Ptr, uint _Count, Bentley.DTM.DtmString *_Val) {
    UninitializedFillStrings(_Ptr, _Count, _Val, (NativeRecord*)s);
    return (Bentley.DTM.DtmString*)((int)(_Count * 8u) + (nint)_Ptr);
}

/// <summary>
/// s and count play no part. The whole block at _Ptr goes to delete, so _Ptr must be the start of a
/// block from the matching allocator.
/// </summary>
internal static unsafe void DeallocatePointRange(NativeValue *s, _dPoint3d *_Ptr, uint count) {
    delete(_Ptr);
}

/// <summary>
/// Follows the same rule as DeallocatePointRange, for DtmString storage.
/// </summary>
internal static unsafe void DeallocateStringRange(NativeRecord *s, Bentley.DTM.DtmString *_Ptr, uint count) {
    delete(_Ptr);
}

/// <summary>
/// Returns whatever UninitializedCopyPoints returns after copying [_First, _Last) into raw memory
/// at _Ptr.
/// </summary>
internal static unsafe _dPoint3d *MoveConstructPoints(NativePointVector *s, _dPoint3d *_First, _dPoint3d *_Last, _dPoint3d *_Ptr) {
    return UninitializedCopyPoints(_First, _Last, _Ptr, (NativeValue*)s);
}

/// <summary>
/// Steps 8 bytes at a time and stops only on exact equality with _Last, so _Last must equal _First
/// plus a multiple of 8. Flags of 0 free each element's buffer but not the element itself, leaving
/// the storage block for the caller to delete.
/// </summary>
internal static unsafe void DestroyStringRange(Bentley.DTM.DtmString *_First, Bentley.DTM.DtmString *_Last, NativeRecord *_Al) {
    for (Bentley.DTM.DtmString *current = _First; (nint)current != (nint)_Last; current = (Bentley.DTM.DtmString*)((nint)current + 8)) {
        DestroyStringElement(current, 0u);
    }
}

internal static unsafe Bentley.DTM.DtmString *MoveConstructStrings(NativeStringVector *s, Bentley.DTM.DtmString *_First, Bentley.DTM.DtmString *_Last, Bentley.DTM.DtmString *_Ptr) {
    return UninitializedCopyStrings(_First, _Last, _Ptr, (NativeRecord*)s);
}

/// <summary>
/// Uses assignment rather than construction, so every element in [_First, _Last) must already be
/// constructed before *_Val is copied into it.
/// </summary>
internal static unsafe void CopyFillStrings(Bentley.DTM.DtmString *_First, Bentley.DTM.DtmString *_Last, Bentley.DTM.DtmString *_Val) {
    for (; (nint)_First != (nint)_Last; _First = (Bentley.DTM.DtmString*)((nint)_First + 8)) {
        AssignDtmString(_First, _Val);
    }
}

/// <summary>
/// Both pointers step down 8 bytes before each assignment, so the last source element is copied
/// first. This keeps overlapping ranges right when the destination lies after the source. For
/// example, two elements ending at 2016 with _Dest at 2032 are written to 2024 and then 2016, and
/// 2016 is returned.
/// </summary>
internal static unsafe Bentley.DTM.DtmString *CopyBackwardStrings(Bentley.DTM.DtmString *_First, Bentley.DTM.DtmString *_Last, Bentley.DTM.DtmString *_Dest, random_access_iterator_tag iteratorTag, _Nonscalar_ptr_iterator_tag pointerTag, _Range_checked_iterator_tag rangeTag) {
    while ((nint)_Last != (nint)_First) {
        _Last = (Bentley.DTM.DtmString*)((nint)_Last - 8);
        _Dest = (Bentley.DTM.DtmString*)((nint)_Dest - 8);
        AssignDtmString(_Dest, _Last);
    }
    return _Dest;
}

internal static unsafe void ConstructStringGuarded(Bentley.DTM.DtmString *_Ptr, Bentley.DTM.DtmString *_Val) {
    Bentley.DTM.DtmString *target = _Ptr;
    void *place = _Ptr;
    bool constructed = false;
    try {
        // A null destination is skipped but still counts as constructed. If CopyConstructDtmString throws, the finally
        // block calls the placement delete to match the placement construction.
        if (_Ptr != null) {
            CopyConstructDtmString(_Ptr, _Val);
        }
        constructed = true;
    } finally {
        if (!constructed) {
            // The two-argument delete has an empty body, so nothing is released on this path.
            delete(target, place);
        }
    }
}

/// <summary>
/// Offset 0 of a DtmString holds a buffer pointer, which is passed to FreeNativeBlock when nonzero.
/// Bit 1 of flags also deletes the element's own memory, while DestroyStringRange passes 0 so the
/// array storage survives. s is returned in both cases.
/// </summary>
internal static unsafe void *DestroyStringElement(Bentley.DTM.DtmString *s, uint flags) {
    uint buffer = (uint)(*(int*)s);
    if (buffer != 0u) {
        FreeNativeBlock((void*)buffer);
    }
    if ((flags & 1u) != 0u) {
        delete(s);
    }
    return s;
}

/// <summary>
/// Has an empty body: this placement form releases nothing.
/// </summary>
internal static unsafe void delete(void *block, void *place) {
}

/// <summary>
/// Frees only the buffer, never the DtmString itself. The pointer at offset 0 keeps its value after
/// the call.
/// </summary>
internal static unsafe void ReleaseStringBuffer(Bentley.DTM.DtmString *s) {
    uint buffer = (uint)(*(int*)s);
    if (buffer != 0u) {
        FreeNativeBlock((void*)buffer);
    }
}

/// <summary>
/// Returns false only when __native_dllmain_reason is 0 or 1 and __native_vcclrit_reason equals
/// uint.MaxValue, and true for every other combination. For example, a dllmain reason of
/// uint.MaxValue returns true whatever the other value is.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static bool IsRuntimeShuttingDown() {
    if (__native_dllmain_reason == uint.MaxValue) {
        return true;
    }
    if (__native_vcclrit_reason != uint.MaxValue) {
        return true;
    }
    return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
}

/// <summary>
/// cookie is not read, and the result is always 0. GC.KeepAlive receives a boxed constant.
/// </summary>
internal static unsafe int KeepAliveCookie(void *cookie) {
    GC.KeepAlive(int.MaxValue);
    return 0;
}

[return: MarshalAs(UnmanagedType.U1)]
internal static bool ShouldRunExitCallbacks() {
    // Exit callbacks run when HasNativeStarted holds and InitializedPerProcess is clear, or when IsDefaultDomain holds, InitializedForDomain is clear and native
    // startup has not begun.
    return HasNativeStarted() && !InitializedPerProcess || IsDefaultDomain() && !InitializedForDomain && __native_startup_state == __enative_startup_state.__uninitialized;
}

/// <summary>
/// Each Reset method returns one piece of module state to its starting value: counts and the guard
/// to 0, the flag to false, and progress states to Uninitialized.
/// </summary>
internal static void ResetUnloadEventCount() {
    UnloadEventCount = 0;
}

internal static void ResetExitGuard() {
    AppExitGuard = 0;
}

internal static void ResetUnloadingFlag() {
    IsUnloading = false;
}

internal static void ResetInitProgress() {
    InitProgress = CrtImplementationDetails.Progress.State.Uninitialized;
}

internal static void ResetUnloadProgress() {
    UnloadProgress = CrtImplementationDetails.Progress.State.Uninitialized;
}

internal static void ResetRegistrationProgress() {
    RegistrationProgress = CrtImplementationDetails.Progress.State.Uninitialized;
}

internal static void ResetExitProgress() {
    ExitProgress = CrtImplementationDetails.Progress.State.Uninitialized;
}

internal static unsafe void ReportDefaultAppDomainFailure(LanguageSupport *s) {
    // Sets the message reported if default appdomain setup in ThrowDefaultDomainLoadFailure fails.
    SetLanguageMessage((LanguageHandleSlot*)s, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
    ThrowDefaultDomainLoadFailure();
}

/// <summary>
/// The message is stored before registering, so if this step fails, InitializeLanguageSupport
/// reports this message when it reads the same slot through GetLanguageMessage.
/// </summary>
[DebuggerStepThroughAttribute()]
internal static unsafe void RegisterUnloadEvents(LanguageSupport *s) {
    SetLanguageMessage((LanguageHandleSlot*)s, "The C++ module failed to load during registration for the unload events.\n");
    RegisterUnloadHandler(new EventHandler(OnAppDomainUnload));
}

/// <summary>
/// ReleaseUnloadReference reaches _app_exit_callback through this call.
/// </summary>
internal static void RunAppExitCallback() {
    _app_exit_callback();
}

/// <summary>
/// The exit callback runs first, and then the flags are cleared. _cexit runs only when NativeStarted is set,
/// so the C runtime is torn down at most once, and the startup state goes back to uninitialized
/// only after that.
/// </summary>
internal static unsafe int OnProcessExitCleanup(void *cookie) {
    _exit_callback();
    InitializedPerProcess = false;
    if (NativeStarted) {
        _cexit();
        __native_startup_state = __enative_startup_state.__uninitialized;
        NativeStarted = false;
    }
    // InitializedForDomain is cleared whether or not the native branch ran. cookie is not read,
    // and the result is always 0.
    InitializedForDomain = false;
    return 0;
}

/// <summary>
/// PrePrepareMethod and the reliability contract let the method be prepared ahead of use. Nothing
/// happens while UnloadEventCount is 0. Interlocked.Exchange sets AppExitGuard to 1, and only the
/// caller that saw 0 continues, so a repeated unload notification does not run the exit callback a
/// second time.
/// </summary>
[PrePrepareMethod]
[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
internal static void OnAppDomainUnload(object source, EventArgs arguments) {
    if (UnloadEventCount != 0 && Interlocked.Exchange(ref AppExitGuard, 1) == 0) {
        // The decrement is read before the exit callback runs, so whether this was the last
        // reference does not depend on what the callback does to ModuleReferenceCount. MarkModuleUnloaded runs only when the count
        // reaches zero.
        bool lastReference = Interlocked.Decrement(ref ModuleReferenceCount) == 0;
        _app_exit_callback();
        if (lastReference) {
            MarkModuleUnloaded();
        }
    }
}

/// <summary>
/// Undoes the reference taken by InitializeLanguageSupport on its failure path. A failure during
/// this cleanup does not escape by itself: it goes to RaiseCombinedFailure together with
/// innerException.
/// </summary>
[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
[DebuggerStepThroughAttribute()]
internal static unsafe void ReleaseUnloadReference(LanguageSupport *s, Exception innerException) {
    try {
        bool lastReference = Interlocked.Decrement(ref ModuleReferenceCount) == 0;
        RunAppExitCallback();
        if (lastReference) {
            MarkModuleUnloaded();
        }
    } catch (Exception nested) {
        RaiseCombinedFailure(innerException, nested);
    } catch {
        RaiseCombinedFailure(innerException, null);
    }
}

/// <summary>
/// The general message is stored first, so a failure before any later step overwrites it is
/// reported with this text. The increment runs in the finally block of an empty try inside a
/// constrained region, so a thread abort cannot fall between the increment and setting
/// referenceTaken. The handlers then know exactly whether a reference must be released.
/// </summary>
[DebuggerStepThroughAttribute()]
[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
internal static unsafe void InitializeLanguageSupport(LanguageSupport *s) {
    bool referenceTaken = false;
    RuntimeHelpers.PrepareConstrainedRegions();
    try {
        SetLanguageMessage((LanguageHandleSlot*)s, "The C++ module failed to load.\n");
        RuntimeHelpers.PrepareConstrainedRegions();
        try {
        } finally {
            Interlocked.Increment(ref ModuleReferenceCount);
            referenceTaken = true;
        }
        // Runs the per-domain setup, and any exception from it goes to the handlers below together
        // with the latest stored message.
        InitializeModuleForDomain(s);
    } catch (Exception ex) {
        // The reference is released before RaiseLoadFailure so ModuleReferenceCount goes back to its earlier value
        // even though the load is reported as failed.
        if (referenceTaken) {
            ReleaseUnloadReference(s, ex);
        }
        RaiseLoadFailure(GetLanguageMessage((LanguageHandleSlot*)s), ex);
    } catch {
        if (referenceTaken) {
            ReleaseUnloadReference(s, null);
        }
        RaiseLoadFailure(GetLanguageMessage((LanguageHandleSlot*)s), null);
    }
}

/// <summary>
/// Allocates the GCHandle slot at the start of the LanguageSupport, and must be paired with
/// DestroyLanguageSlot to free it.
/// </summary>
internal static unsafe LanguageSupport *InitLanguageSlot(LanguageSupport *s) {
    AllocateLanguageHandleSlot((LanguageHandleSlot*)s);
    return s;
}

internal static unsafe void DestroyLanguageSlot(LanguageSupport *s) {
    FreeLanguageHandleSlot((LanguageHandleSlot*)s);
}

/// <summary>
/// Works like the other Allocate helpers: an empty Normal handle stored in the first four bytes.
/// </summary>
[DebuggerStepThroughAttribute()]
internal static unsafe LanguageHandleSlot * AllocateLanguageHandleSlot(LanguageHandleSlot *s) {
    nint handlePtr = (nint)System.Runtime.InteropServices.GCHandle.Alloc(null);
    *(int*)s = (int)handlePtr;
    return s;
}

[DebuggerStepThroughAttribute()]
internal static unsafe void FreeLanguageHandleSlot(LanguageHandleSlot *s) {
    nint t = new System.IntPtr(*(int*)s);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)t;
    handle.Free();
    *(int*)s = 0;
}

/// <summary>
/// Each setup step overwrites the previous message, so only the latest one is reported.
/// </summary>
[DebuggerStepThroughAttribute()]
internal static unsafe LanguageHandleSlot * SetLanguageMessage(LanguageHandleSlot *s, string val) {
    nint t = new System.IntPtr(*(int*)s);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)t;
    handle.Target = val;
    return s;
}

/// <summary>
/// Casts the target to string, returning null if no message has been stored.
/// </summary>
internal static unsafe string GetLanguageMessage(LanguageHandleSlot *s) {
    nint t = new System.IntPtr(*(int*)s);
    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)t;
    return (string)handle.Target;
}

internal static unsafe void RegisterAtExitCallback() {
    // ResetUnloadEventCountAtExit is queued to run when the app domain exits.
    _atexit_m_appdomain((delegate*<void>)(&ResetUnloadEventCountAtExit));
}

[DebuggerStepThroughAttribute()]
[return: MarshalAs(UnmanagedType.U1)]
internal static bool EnsureAtExitTable() {
    // HasAtExitTable is checked again after CreateAtExitTable, so the result reflects whether setup actually succeeded.
    if (!HasAtExitTable()) {
        CreateAtExitTable();
    }
    return HasAtExitTable();
}

/// <summary>
/// Returns 1 only when the table is available. It then sets begin and end to the same encoded
/// pointer, an empty list, and sets capacity to 32. AllocHGlobal throws OutOfMemoryException if 128
/// bytes cannot be obtained.
/// </summary>
[DebuggerStepThroughAttribute()]
internal static unsafe int _initatexit_m() {
    int result = 0;
    if (EnsureAtExitTable()) {
        // 128 bytes holds 32 four-byte function-pointer entries, matching AtExitCapacity = 32. The table
        // pointer is stored encoded, so every reader must decode it first.
        IntPtr table = Marshal.AllocHGlobal(128);
        AtExitBegin = (delegate*<void>*)_encode_pointer(table.ToPointer());
        AtExitEnd = AtExitBegin;
        AtExitCapacity = 32u;
        result = 1;
    }
    return result;
}

/// <summary>
/// Sets up the app-domain exit list in the same way, but returns 1 even when EnsureAtExitTable
/// reports false and nothing is allocated.
/// </summary>
[DebuggerStepThroughAttribute()]
internal static unsafe int _initatexit_app_domain() {
    if (EnsureAtExitTable()) {
        IntPtr table = Marshal.AllocHGlobal(128);
        __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(table.ToPointer());
        __onexitend_app_domain = __onexitbegin_app_domain;
        __exit_list_size_app_domain = 32u;
    }
    return 1;
}

/// <summary>
/// Reads a four-byte handle value from the slot. 0 gives null, and any other value gives a boxed
/// GCHandle that the caller must unbox.
/// </summary>
[DebuggerStepThroughAttribute()]
internal static unsafe ValueType GetHandleValue(CrtImplementationDetails.ManagedHandle *s) {
    uint handleValue = (uint)(*(int*)s);
    if (handleValue != 0u) {
        nint handlePtr = new System.IntPtr(handleValue);
        return System.Runtime.InteropServices.GCHandle.FromIntPtr(handlePtr);
    }
    return null;
}

/// <summary>
/// Resolving through a type defined in this module yields this module's handle, so tokens are
/// looked up in its own metadata.
/// </summary>
[DebuggerStepThroughAttribute()]
internal static ModuleHandle GetThisModuleHandle() {
    return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
}

/// <summary>
/// The pointer value is treated as a metadata token and cut to int. ResolveMethodHandle maps that
/// token to a method in this module, and GetFunctionPointer gives its callable address, which is
/// returned as a function pointer type.
/// </summary>
[DebuggerStepThroughAttribute()]
internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken) {
    ModuleHandle module = GetThisModuleHandle();
    RuntimeMethodHandle method = module.ResolveMethodHandle((int)methodToken);
    IntPtr functionPointer = method.GetFunctionPointer();
    return (delegate*<void*>)functionPointer.ToPointer();
}
}
