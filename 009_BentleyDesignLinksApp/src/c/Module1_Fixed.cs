/*
 * Gathers the native entry points called in ustation.dll and the C runtime, plus static helpers
 * that reach native structures through raw pointers at fixed byte offsets assuming 4-byte pointer
 * slots. Managed objects are reached through roots keeping a GCHandle's IntPtr in their first four
 * bytes: Construct allocates the handle, Assign and Get retarget or read it, and Destruct frees
 * it, so Construct must come first and Destruct last. Module startup and unload share the static
 * flags, ModuleReferenceCount and the default-domain count: Initialize raises the count, and
 * DomainUnload or Cleanup lowers it and releases the default domain at zero.
 */
namespace c
{
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Runtime.ConstrainedExecution;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Threading;
    using Bentley.MicroStation;
    using Bentley.Ustn;

    internal partial class Module1
    {
        /// <summary>
        /// Guards DomainUnload so its work runs at most once: Interlocked.Exchange swaps in 1 and
        /// only the caller that saw 0 goes on. It is an int rather than a bool because
        /// Interlocked.Exchange works on int; InitializeUnloadFlag puts it back to 0.
        /// FixedAddressValueType keeps this static at one fixed address for its whole lifetime, as
        /// it does for the other fields below.
        /// </summary>
        [FixedAddressValueType]
        internal static int isUnloading;

        /// <summary>
        /// Progress marker set back to its zero value by InitializeVtablesState; the other
        /// Progress.State fields below follow the same reset pattern through their own Initialize
        /// methods.
        /// </summary>
        [FixedAddressValueType]
        internal static Progress.State vtablesState;

        /// <summary>
        /// Cleared to false by InitializeNativeFlag.
        /// </summary>
        [FixedAddressValueType]
        internal static bool isNativeReady;

        [FixedAddressValueType]
        internal static Progress.State nativeState;

        /// <summary>
        /// DomainUnload does nothing while this is 0, so unload work is skipped for a module that
        /// never finished initializing; InitializeModuleFlag resets it to 0.
        /// </summary>
        [FixedAddressValueType]
        internal static int isModuleInitialized;

        [FixedAddressValueType]
        internal static Progress.State processState;

        [FixedAddressValueType]
        internal static Progress.State appDomainState;

        /// <summary>
        /// Capacity, counted in entries rather than bytes, of the block that _initatexit_app_domain
        /// allocates: 128 bytes divided by 4-byte pointer slots gives the 0x20 (32) stored here.
        /// </summary>
        [FixedAddressValueType]
        internal static uint __exit_list_size_app_domain;

        /// <summary>
        /// Start of the app-domain exit list, kept in the encoded form returned by _encode_pointer,
        /// so it has to go through _decode_pointer before it is dereferenced.
        /// </summary>
        [FixedAddressValueType]
        internal static unsafe delegate*<void>* __onexitbegin_app_domain;

        /// <summary>
        /// End of the used part of the exit list; _initatexit_app_domain sets it equal to the
        /// start, which is how an empty list is represented.
        /// </summary>
        [FixedAddressValueType]
        internal static unsafe delegate*<void>* __onexitend_app_domain;

        /// <summary>
        /// Raw GCHandle value for the default domain object; GetDefaultDomain rebuilds a GCHandle
        /// from it when it is non-null, and AddDefaultDomainReference sets it to null when it
        /// creates a new domain object.
        /// </summary>
        [FixedAddressValueType]
        internal unsafe static void* defaultDomainHandle;

        /// <summary>
        /// Number of outstanding default-domain references: AddDefaultDomainReference resets it to
        /// 0 when it creates the domain object and then adds one, and ReleaseDefaultDomainReference
        /// clears the domain object when its decrement reaches 0.
        /// </summary>
        [FixedAddressValueType]
        internal static int defaultDomainRefCount;

        /// <summary>
        /// Encodes a pointer with the C runtime's per-process secret; both _initatexit methods
        /// store their exit-list start in this form. ReliabilityContract marks the call as not
        /// corrupting state, so it may be used inside constrained execution regions.
        /// </summary>
        [DllImport("MSVCR80.dll", CallingConvention=CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        public static extern unsafe void* _encode_pointer(void* p0);

        /// <summary>
        /// Reverses _encode_pointer; the exit-list start pointers stored by the _initatexit methods
        /// are only usable after passing through here.
        /// </summary>
        [DllImport("MSVCR80.dll", CallingConvention=CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        public static extern unsafe void* _decode_pointer(void* p0);

        /// <summary>
        /// Returns the encoded form of a null pointer, so an encoded slot can be tested for null by
        /// comparing against this value instead of against zero.
        /// </summary>
        [DllImport("MSVCR80.dll", CallingConvention=CallingConvention.Cdecl)]
        [SuppressUnmanagedCodeSecurity]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        public static extern unsafe void* _encoded_null();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.MSFileNameW* MSFileNameWConstruct(Bentley.MSFileNameW* p0);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe char* MSFileNameWGetFullName(Bentley.MSFileNameW* p0);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe char* MSFileNameWGetName(Bentley.MSFileNameW* p0);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe char* MSFileNameWGetExtension(Bentley.MSFileNameW* p0);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int ModelDescriptorArrayGetCount(Bentley.Ustn.ModelDescriptorArray* p0);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int ModelDescriptorArrayGetAt(Bentley.Ustn.ModelDescriptorArray* p0, Bentley.Ustn.ModelDescriptor* p1, int p2);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int NamedViewDescriptorArrayGetCount(Bentley.Ustn.NamedViewDescriptorArray* p0);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int NamedViewDescriptorArrayGetAt(Bentley.Ustn.NamedViewDescriptorArray* p0, Bentley.Ustn.NamedViewDescriptor* p1, int p2);

        /// <summary>
        /// CallingConvention.ThisCall passes p0 as the this pointer of a native C++ member, so p0
        /// must point to storage for the object; the same holds for the other ThisCall imports.
        /// This overload builds from a char string, the other StdStringConstruct overload from
        /// another StdString.
        /// </summary>
        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.StdString* StdStringConstruct(std.StdString* p0, sbyte* p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void StdStringDestruct(std.StdString* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.StdString* StdStringAssign(std.StdString* p0, sbyte* p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe sbyte* StdStringCStr(std.StdString* p0);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void ModelListDestruct(Bentley.ModelList* p0);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.Ustn.ModelDescriptorArray* ModelListGetDescriptors(Bentley.ModelList* p0);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void NamedViewListDestruct(Bentley.NamedViewList* p0);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.Ustn.NamedViewDescriptorArray* NamedViewListGetDescriptors(Bentley.NamedViewList* p0);

        /// <summary>
        /// SetLastError=true makes the marshaller save the thread's last Win32 error after the
        /// call, readable through Marshal.GetLastWin32Error before another interop call overwrites
        /// it; the other ustation.dll imports here set it as well.
        /// </summary>
        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlResource_loadFromStringList(sbyte* p0, uint p1, uint p2, uint p3);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void mdlFile_deleteWatchList(FileWatchList* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int __CxxQueryExceptionSize();

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int __CxxDetectRethrow(void* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void mdlFile_parseNameW(char* p0, char* p1, char* p2, char* p3, char* p4);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlDataObject_isUnicodeCustomFormatDataFromThisSession(char* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int dgnFileObj_isReadOnly(Bentley.DgnFile* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void mdlFile_buildNameW(char* p0, char* p1, char* p2, char* p3, char* p4);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlFile_updateWatchList(FileWatchList* p0, char* p1, int p2);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void mdlFile_buildPackagedFileNameW(char* p0, uint p1, char* p2, int p3, char* p4, int p5);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlSystem_journalKeyin(sbyte* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlSystem_loadMdlProgram(sbyte* p0, sbyte* p1, sbyte* p2);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe char* dgnFileObj_wGetName(Bentley.DgnFile* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.Ustn.DgnModelRef* mdlModelRef_getActive();

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int mdlWindow_closeBalloonTooltip();

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void mdlInput_sendKeyinExtended(sbyte* p0, int p1, int p2, sbyte* p3, int p4, int p5, int p6);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void delete(void* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void mdlSystem_enterGraphics();

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlDialog_fileOpenExt(sbyte* p0, fileopenextrainfo* p1, fileopenparams* p2, int p3);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void NativeRelease(void* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void mdlInput_sendCommand(int p0, sbyte* p1, int p2, sbyte* p3, int p4);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void mdlWindow_globalOffsetGet(_point2d* p0, int p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlSystem_getCfgVar(sbyte* p0, sbyte* p1, int p2);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.DgnFile* mdlDgnLib_getOpenFileByName(char* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void mdlInput_sendKeyin(sbyte* p0, int p1, int p2, sbyte* p3);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe FileWatchList* mdlFile_createWatchList();

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int dgnFileObj_validateFile(int* p0, int* p1, int* p2, int* p3, byte** p4, int* p5, char* p6);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.DgnFile* mdlDgnFileObj_getMasterFile();

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlWindow_showBalloonTooltip(sbyte* p0, int p1, sbyte* p2, _point2d* p3, int p4, int p5, int p6, int p7, rgbColorDef* p8, rgbColorDef* p9);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlFile_parsePackagedFileNameW(char* p0, int* p1, char* p2, char* p3);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlModelRef_isReadOnly(Bentley.Ustn.DgnModelRef* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlSystem_setTimerFunction(int* p0, int p1, void* p2, int p3, int p4);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.ModelList* ModelListConstruct(Bentley.ModelList* p0, char* p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.Ustn.MSDgnFile* GetActiveMSDgnFile();

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.NamedViewList* NamedViewListConstruct(Bentley.NamedViewList* p0, char* p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe uint DgnFileGetFileId(Bentley.DgnFile* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlCell_isLibraryReadOnly(Bentley.DgnFile* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int mdlSystem_CADInputJournalActive();

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.DgnFile* msDgnFile_getOpenFileByName(char* p0, char* p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlSystem_journalCommandString(sbyte* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int mdlCapability_isEnabled(uint p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlOutput_messageCenter(int p0, sbyte* p1, sbyte* p2, int p3);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void mdlSystem_cancelTimer(int p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlDgnFileObj_getVersion(int* p0, int* p1, int* p2, Bentley.DgnFile* p3);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlSystem_loadApplicationListByCfg(sbyte* p0, sbyte* p1);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.Ustn.DgnModelRef* ElemHandleGetModelRef(Bentley.Ustn.Element.ElemHandle* p0);

        /// <summary>
        /// MarshalAs U1 maps the return to a one-byte C++ bool instead of the default four-byte
        /// Win32 BOOL; the same attribute on the other returns and parameters does the same.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern unsafe bool ElemHandleIsValid(Bentley.Ustn.Element.ElemHandle* p0);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.Ustn.Element.EditElemHandle* EditElemHandleConstruct(Bentley.Ustn.Element.EditElemHandle* p0);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void EditElemHandleRelease(Bentley.Ustn.Element.EditElemHandle* p0);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.WString* WStringConstruct(Bentley.WString* p0);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.WString* WStringConstruct(Bentley.WString* p0, std.StdWString* p1);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.WString* WStringConstruct(Bentley.WString* p0, sbyte* p1);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void WStringAssign(Bentley.WString* p0, sbyte* p1);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void WStringDestruct(Bentley.WString* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.DgnElmList* DgnCacheGetElementList(Bentley.DgnCache* p0);

        [MethodImpl(MethodImplOptions.Unmanaged)]
        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe uint StdStringFind(std.StdString* p0, std.StdString* p1, uint p2);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        public static extern unsafe std.StdWString* StdWStringConstruct(std.StdWString* p0, std.StdWString* p1);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe char* StdWStringCStr(std.StdWString* p0);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern unsafe bool StdWStringEmpty(std.StdWString* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        public static extern unsafe std.ModelRefListIterator* ModelRefListBegin(std.ModelRefList* p0, std.ModelRefListIterator* p1);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.ModelRefListIterator* ModelRefListEnd(std.ModelRefList* p0, std.ModelRefListIterator* p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        public static extern unsafe Bentley.Ustn.DgnModelRef** ModelRefListIteratorGet(std.ModelRefListIterator* p0);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.ModelRefListIterator* ModelRefListIteratorPostIncrement(std.ModelRefListIterator* p0, std.ModelRefListIterator* p1, int p2);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        public static extern unsafe uint AgendaGetCount(std.ElemAgendaEntryVector* p0);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::ElemAgendaEntry* AgendaGetFirst(std.ElemAgendaEntryVector* p0);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern unsafe bool AgendaIsEmpty(std.ElemAgendaEntryVector* p0);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.StdWString* StdWStringConcat(std.StdWString* p0, char* p1, std.StdWString* p2);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        public static extern unsafe std.StdWString* StdWStringConcat(std.StdWString* p0, std.StdWString* p1, char* p2);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int dgnFileObj_addFileRef(Bentley.DgnFile* p0);

        /// <summary>
        /// The @ prefix lets the C# keyword new serve as the method name; p0 is the size passed to
        /// the native allocator.
        /// </summary>
        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void* @new(uint p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlModelRef_setSheetDef(Bentley.Ustn.DgnModelRef* p0, sheetDef* p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlStringList_size(stringList* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlDataObject_extractMatchingUnicodeCustomFormatData(char** p0, char* p1, char* p2);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int dgnFileObj_releaseFile(Bentley.DgnFile* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void mdlUndo_mark();

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int dgnFileObj_hasPendingChanges(Bentley.DgnFile* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlDgnFileObj_checkRights(Bentley.DgnFile* p0, uint p1, MessageDestination p2);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.Ustn.DgnModelRef* mdlModelRefIterator_getNext(modelRefIterator* p0);

        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        public static extern unsafe int mdlSheetDef_getSheetNumber(sheetDef* p0, uint* p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlModelRef_isSheet(Bentley.Ustn.DgnModelRef* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void mdlState_setCurrentCommandName(char* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlModelRef_getSheetDef(Bentley.Ustn.DgnModelRef* p0, sheetDef* p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlStringList_setMember(stringList* p0, int p1, sbyte* p2, int* p3);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void mdlString_parseIntoArgcArgv(sbyte* p0, sbyte** p1, sbyte* p2, int* p3, int* p4);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlNamedGroup_findByName(NamedGroup** p0, msElementDescr** p1, uint* p2, char* p3, Bentley.Ustn.DgnModelRef* p4);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern double osTime_getCurrentMillis();

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe mdlDesc* mdlSystem_findMdlDesc(sbyte* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlStringList_getMember(sbyte** p0, int** p1, stringList* p2, int p3);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlSheetDef_free(sheetDef** p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void mdlInput_sendSynchronizedKeyinExtended(sbyte* p0, int p1, int p2, sbyte* p3, int p4, int p5, int p6);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int msDgnFile_saveChanges(Bentley.DgnFile* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::IElementRef* mdlNamedGroup_getElementRef(NamedGroup* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlModelRef_isReference(Bentley.Ustn.DgnModelRef* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlWindow_setInputFocus(mswindow* p0, int p1, int p2);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void dgnFileObj_getName(Bentley.DgnFile* p0, sbyte* p1, int p2);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlModelRefList_create(Bentley.Ustn.DgnModelRefList** p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlSheetDef_setSheetNumber(sheetDef* p0, uint p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlNamedGroup_createElementDescr(NamedGroup* p0, msElementDescr** p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.DgnCache* mdlModelRef_getCache(Bentley.Ustn.DgnModelRef* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlDialog_openMessageBox(int p0, sbyte* p1, int p2);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlModelRefList_free(Bentley.Ustn.DgnModelRefList** p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.DgnFile* mdlModelRef_getDgnFile(Bentley.Ustn.DgnModelRef* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void mdlSelect_freeAll();

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe sbyte* msMacro_getExpandedMacro(sbyte* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlOutput_messageCenterW(int p0, char* p1, char* p2, int p3);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int atoi(sbyte* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe stringList* mdlStringList_create(int p0, int p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe sheetDef* mdlSheetDef_new();

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe DgnOpenStatus msDgnFile_loadFromFileName(Bentley.DgnFile** p0, char* p1, int p2, int* p3, int p4, IDgnFileLoadContext* p5);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void dlmSystem_mdlFree(void* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlFile_find(sbyte* p0, sbyte* p1, sbyte* p2, sbyte* p3);

        /// <summary>
        /// The three bool parameters also carry MarshalAs U1, so each is passed as a single byte to
        /// match the native member's bool arguments.
        /// </summary>
        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int SelectToolModifyElement(Bentley.Ustn.ISelectTool* p0, global::IElementRef* p1, Bentley.Ustn.DgnModelRef* p2, [MarshalAs(UnmanagedType.U1)] bool p3, [MarshalAs(UnmanagedType.U1)] bool p4, SelectionSetAction p5, [MarshalAs(UnmanagedType.U1)] bool p6);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void SelectToolRedraw(Bentley.Ustn.ISelectTool* p0, DrawPurpose p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.Ustn.ISelectTool* GetSelectTool();

        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.Ustn.Element.EditElemHandle* EditElemHandleConstruct(Bentley.Ustn.Element.EditElemHandle* p0, Bentley.Ustn.Element.ElemHandle* p1, [MarshalAs(UnmanagedType.U1)] bool p2);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void ElementSetToolOnCleanup(global::MstnElementSetTool* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void ElementSetToolOnPostInstall(global::MstnElementSetTool* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern unsafe bool ElementSetToolOnPostLocate(global::MstnElementSetTool* p0, Bentley.Ustn.HitPath* p1, sbyte* p2);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern unsafe bool ElementSetToolOnDataButton(global::MstnElementSetTool* p0, global::MstnButtonEvent* p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::MstnElementSetTool* ElementSetToolConstruct(global::MstnElementSetTool* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void ElementSetToolDestruct(global::MstnElementSetTool* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void WideStringCopy(char* p0, char* p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.CacheElem* ElmListIteratorFirst(Bentley.DgnElmListIterator* p0, Bentley.DgnElmList* p1, [MarshalAs(UnmanagedType.U1)] bool p2);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.CacheElem* ElmListIteratorNext(Bentley.DgnElmListIterator* p0, [MarshalAs(UnmanagedType.U1)] bool p1, [MarshalAs(UnmanagedType.U1)] bool p2);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.CacheElem* DgnFileFindElementById(Bentley.DgnFile* p0, ulong p1, [MarshalAs(UnmanagedType.U1)] bool p2);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int DgnFileProcessChanges(Bentley.DgnFile* p0, DgnSaveReasons p1, double p2);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        public static extern unsafe int WStringSubstitute(Bentley.WString* p0, Bentley.WString* p1, char* p2);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlModelRefIterator_free(modelRefIterator** p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlModelRefIterator_create(modelRefIterator** p0, Bentley.Ustn.DgnModelRef* p1, int p2, int p3);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlRefFile_getMatchingAttachments(Bentley.Ustn.DgnModelRefList** p0, Bentley.Ustn.DgnModelRef* p1, sbyte* p2, int p3);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        public static extern unsafe void* NativeAllocate(uint p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe guidialog* mdlDialog_getToolSettings();

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlStringList_destroy(stringList* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlModelRef_getFileName(Bentley.Ustn.DgnModelRef* p0, sbyte* p1, int p2);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlModelRef_getModelName(Bentley.Ustn.DgnModelRef* p0, char* p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.Ustn.DgnModelRef* mdlDisplayPath_getPathRoot(DisplayPath* p0);

        /// <summary>
        /// Called by AddLinkToolOnPostInstall and DropHandlerOnPostInstall right after their base
        /// post-install calls.
        /// </summary>
        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void mdlLocate_enableReferenceAttachments();

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int msDgnFile_modelRefFromModelName(Bentley.Ustn.DgnModelRef** p0, int* p1, Bentley.DgnFile* p2, char* p3, int p4, int p5, int p6);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe global::IElementRef* mdlDisplayPath_getElem(DisplayPath* p0, int p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlResource_free(void* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void* mdlResource_load(uint p0, uint p1, uint p2);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlResource_write(void* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlDialog_userPrefFileOpen(uint* p0, int p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlResource_query(void* p0, void* p1, int p2);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern int mdlResource_delete(uint p0, uint p1, uint p2);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlResource_add(uint p0, uint p1, uint p2, void* p3, uint p4, sbyte* p5);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void WideStringConcat(char* p0, char* p1);

        /// <summary>
        /// StdWStringTidy calls this as (destination, destination length 8, source, count) to move
        /// a short string back into the inline buffer.
        /// </summary>
        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe char* WideMemoryCopy(char* p0, uint p1, char* p2, uint p3);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe char* WideMemoryMove(char* p0, uint p1, char* p2, uint p3);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int ViewAuxDropHandlerOnDrop(ViewAuxDropHandler* p0, uint* p1, IDataObject* p2, global::MstnButtonEvent* p3);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void ViewAuxDropHandlerOnPostInstall(ViewAuxDropHandler* p0);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        public static extern unsafe std.StdString* StdStringConstruct(std.StdString* p0, std.StdString* p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe char* mdlDataObject_getUnicodeCustomFormatData(IDataObject* p0, char* p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void* memutil_malloc(uint p0, int p1);

        /// <summary>
        /// StdWStringTidy releases a wide string's heap buffer through this.
        /// </summary>
        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void memutil_free(void* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        public static extern int mdlDialog_isModalList();

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        public static extern unsafe int mdlDataObject_isFromThisSession(IDataObject* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlModelRef_free(Bentley.Ustn.DgnModelRef** p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlRefFile_attachFromClipboard(IDataObject* p0);

        /// <summary>
        /// Takes the address of the descriptor slot rather than the descriptor itself;
        /// ElemHandleFreeDescriptor passes the slot at byte 12 of an element handle.
        /// </summary>
        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void mdlElmdscr_freeAll(msElementDescr** p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe ViewAuxDropHandler* ViewAuxDropHandlerConstruct(ViewAuxDropHandler* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void ViewAuxDropHandlerDestruct(ViewAuxDropHandler* p0);

        /// <summary>
        /// Copies element handle p1 into p0 and returns p0; used by both the copying
        /// ElemHandleConstruct and ElemHandleAssign.
        /// </summary>
        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.Ustn.Element.ElemHandle* ElemHandleCopy(Bentley.Ustn.Element.ElemHandle* p0, Bentley.Ustn.Element.ElemHandle* p1);

        /// <summary>
        /// ElemHandleClear calls this only when the handle's second 4-byte slot is nonzero.
        /// </summary>
        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void ElemHandleReleaseOwned(Bentley.Ustn.Element.ElemHandle* p0);

        /// <summary>
        /// ReportIfInputLocked turns a true result here into a host error message.
        /// </summary>
        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool IsInputLocked();

        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.Ustn.MSDgnFileOpenParams* MSDgnFileOpenParamsConstruct(Bentley.Ustn.MSDgnFileOpenParams* p0, char* p1, [MarshalAs(UnmanagedType.U1)] bool p2);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void MSDgnFileOpenParamsDestruct(Bentley.Ustn.MSDgnFileOpenParams* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.Ustn.MSDgnFile* MSDgnFileOpenParamsOpen(Bentley.Ustn.MSDgnFileOpenParams* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlSelect_getElement(int p0, global::IElementRef** p1, Bentley.Ustn.DgnModelRef** p2);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void mdlOutput_errorNum(int p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void BeginNativeCall();

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void EndNativeCall();

        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.exception* StdExceptionConstruct(std.exception* p0, std.exception* p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.exception* StdExceptionConstruct(std.exception* p0, sbyte** p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.exception* StdExceptionConstruct(std.exception* p0);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        public static extern unsafe void StdExceptionDestruct(std.exception* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        public static extern unsafe int mdlModelRef_getModelFlag(Bentley.Ustn.DgnModelRef* p0, int p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlDataObject_isUnicodeCustomFormatAvailable(IDataObject* p0, char* p1);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe std.StdWString* StdWStringAssign(std.StdWString* p0, std.StdWString* p1);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void DetailingSymbolHolderDestruct(Bentley.DetailingSymbolHolder* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        public static extern unsafe Bentley.Ustn.IDetailingSymbol* DetailingSymbolHolderGet(Bentley.DetailingSymbolHolder* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.Ustn.DgnModelRef* mdlScanCriteria_getModel(scanCriteria* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlScanCriteria_setModel(scanCriteria* p0, Bentley.Ustn.DgnModelRef* p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlScanCriteria_addSingleElementTypeTest(scanCriteria* p0, int p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlScanCriteria_setReturnType(scanCriteria* p0, int p1, int p2, int p3);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlScanCriteria_scan(scanCriteria* p0, void* p1, int* p2, uint* p3);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void* __RTDynamicCast(void* p0, int p1, void* p2, void* p3, int p4);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int mdlScanCriteria_free(scanCriteria* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.ThisCall, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int EditElemHandleReplaceInModel(Bentley.Ustn.Element.EditElemHandle* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe Bentley.DetailingSymbolHolder* DetailingSymbolHolderConstruct(Bentley.DetailingSymbolHolder* p0, Bentley.Ustn.Element.ElemHandle* p1);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe scanCriteria* mdlScanCriteria_create();

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void mdlScanCriteria_setElementCategory(scanCriteria* p0, int p1);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe void* _getFiberPtrId();

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        public static extern void _amsg_exit(int p0);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void __security_init_cookie();

        [DllImport("ustation.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        public static extern void Sleep(uint p0);

        /// <summary>
        /// Initialize passes the message its LanguageSupport root holds at the moment of failure,
        /// so the text is whichever message was last assigned to that root.
        /// </summary>
        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        public static extern void ThrowModuleLoadException(string p0, Exception p1);

        [MethodImpl(MethodImplOptions.Unmanaged)]
        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void ThrowModuleLoadException(string p0);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        public static extern void ValidateLanguageSupport();

        /// <summary>
        /// Cleanup raises this when its own cleanup fails, pairing the original load failure with
        /// the new one; the second exception is null when the thrown object was not an Exception.
        /// </summary>
        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        public static extern void ThrowNestedModuleLoadException(Exception p0, Exception p1);

        /// <summary>
        /// RegisterUnloadEvents hands DomainUnload to this.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        public static extern void RegisterUnloadHandler(EventHandler p0);

        /// <summary>
        /// NativeDllExit calls this only while NativeStarted is true, then marks native startup as
        /// uninitialized.
        /// </summary>
        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void _cexit();

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

        [DllImport("ustation.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true)]
        [MethodImpl(MethodImplOptions.Unmanaged)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void terminate();

        /// <summary>
        /// Returns a cached ANSI copy of the scoped string's managed text. The managed string is
        /// held by the GC root at byte 8, and the copy lives in HGlobal memory whose address sits
        /// in the 4-byte slot at byte 12, so the layout assumes 32-bit pointers. The copy is made
        /// on first request and reused afterwards; ScopedStringAssign frees it. For example, a
        /// first call with slot 12 at 0 allocates a block at some address A and stores it, and a
        /// second call returns A without allocating.
        /// </summary>
        internal unsafe static IntPtr ScopedStringGetAnsiPointer(Bentley.Interop.ScopedString* b)
        {
            // When the byte at offset 4 is nonzero no copy is made and a null pointer comes back;
            // ScopedStringAssign copies this byte from its source, and the Unicode getter tests it
            // the same way.
            if (*((byte*) b + 4) != 0)
            {
                return IntPtr.Zero;
            }
            // A zero slot means no copy yet. If the root holds null, StringToHGlobalAnsi returns
            // IntPtr.Zero, the slot stays 0 and the next call tries again.
            if (0 == *(int*) ((byte*) b + 12))
            {
                IntPtr ptr = Marshal.StringToHGlobalAnsi(GcRootGet((StringRoot*) ((byte*) b + 8)));
                *(int*) ((byte*) b + 12) = (int) ptr;
            }
            // The stored int is widened back to an IntPtr; the block stays owned by the scoped
            // string, and ScopedStringAssign frees it, so callers must not free it themselves.
            return (IntPtr) (*(int*) ((byte*) b + 12));
        }

        /// <summary>
        /// Same result as ScopedStringGetAnsiPointer, typed as sbyte* for the native char*
        /// parameters of the imports; null when the offset-4 byte is set or the managed string is
        /// null.
        /// </summary>
        internal unsafe static sbyte* ScopedStringGetAnsi(Bentley.Interop.ScopedString* b)
        {
            if (*((byte*) b + 4) != 0)
            {
                return null;
            }
            return (sbyte*) ScopedStringGetAnsiPointer(b).ToPointer();
        }

        /// <summary>
        /// Unicode counterpart of the ANSI getter: same offset-4 check and same GC root at byte 8,
        /// but its own cache slot at byte 16, so ANSI and Unicode copies can both exist at once and
        /// are built independently.
        /// </summary>
        internal unsafe static char* ScopedStringGetUnicode(Bentley.Interop.ScopedString* b)
        {
            if (*((byte*) b + 4) != 0)
            {
                return null;
            }
            // Built on first use with StringToHGlobalUni; a null managed string leaves the slot at
            // 0, so the result is null and the next call retries.
            if (0 == *(int*) ((byte*) b + 16))
            {
                IntPtr ptr = Marshal.StringToHGlobalUni(GcRootGet((StringRoot*) ((byte*) b + 8)));
                *(int*) ((byte*) b + 16) = (int) ptr;
            }
            return (char*) *(int*) ((byte*) b + 16);
        }

        /// <summary>
        /// File-watch callback that ignores which file changed and how, and only stores 1 into the
        /// byte arg points to. arg therefore has to point to a writable byte that outlives the
        /// watch; the callback never clears it, so whoever owns the byte resets it.
        /// </summary>
        internal unsafe static void OnWatchedFileChanged(char* wideFileName, MdlFileStatsChange* change, void* arg)
        {
            *(sbyte*) arg = 1;
        }

        /// <summary>
        /// Allocates a normal GCHandle with no target and stores its IntPtr in the root's first 4
        /// bytes. The handle stays allocated until GcRootDestruct, and GcRootAssign retargets it in
        /// place, so a root needs exactly one Construct before any Assign or Get.
        /// </summary>
        [DebuggerStepThrough]
        internal unsafe static StringRoot* GcRootConstruct(StringRoot* b)
        {
            *(int*) b = (int) GCHandle.ToIntPtr(GCHandle.Alloc(null));
            return b;
        }

        [DebuggerStepThrough]
        internal unsafe static void GcRootDestruct(StringRoot* b)
        {
            // Frees the handle and zeroes the slot. Once zeroed, another Destruct, Assign or Get
            // on this root makes GCHandle.FromIntPtr throw InvalidOperationException instead of
            // touching a freed handle.
            GCHandle.FromIntPtr(new IntPtr(*(int*) b)).Free();
            *(int*) b = 0;
        }

        [DebuggerStepThrough]
        internal unsafe static StringRoot* GcRootAssign(StringRoot* b, string t)
        {
            // GCHandle is a struct holding only the handle's address, so setting Target on this
            // local copy changes the shared handle entry the root refers to; no new handle is
            // allocated.
            GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*) b));
            handle.Target = t;
            return b;
        }

        internal unsafe static string GcRootGet(StringRoot* b)
        {
            // Returns null when the target is null, as it is right after GcRootConstruct without a
            // string; a non-string target would make the cast throw.
            return (string) GCHandle.FromIntPtr(new IntPtr(*(int*) b)).Target;
        }

        /// <summary>
        /// Sets bit 1 of the byte at offset 4 to val and keeps every other bit, using the idiom
        /// ((new ^ old) &amp; mask) ^ old. Example: old 5 (binary 101) with val true gives ((2 ^ 5)
        /// &amp; 2) ^ 5 = (7 &amp; 2) ^ 5 = 7; old 7 with val false gives ((0 ^ 7) &amp; 2) ^ 7 =
        /// 5.
        /// </summary>
        internal unsafe static void ModifyOpSetHighFlag(Bentley.Ustn.Element.ModifyOp* b, [MarshalAs(UnmanagedType.U1)] bool val)
        {
            *(sbyte*) ((byte*) b + 4) = (sbyte) (((((val ? 1 : 0) << 1) ^ *((byte*) b + 4)) & 2) ^ *((byte*) b + 4));
        }

        /// <summary>
        /// Same idiom on bit 0: old 6 (binary 110) with val true gives ((1 ^ 6) &amp; 1) ^ 6 = 7,
        /// keeping bits 1 and 2; with val false, old 7 becomes 6.
        /// </summary>
        internal unsafe static void ModifyOpSetLowFlag(Bentley.Ustn.Element.ModifyOp* b, [MarshalAs(UnmanagedType.U1)] bool val)
        {
            *(sbyte*) ((byte*) b + 4) = (sbyte) ((((val ? 1 : 0) ^ *((byte*) b + 4)) & 1) ^ *((byte*) b + 4));
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ModifyOpGetHighFlag(Bentley.Ustn.Element.ModifyOp* b)
        {
            // Masks bit 1 and shifts it down, so byte 6 (binary 110) reads true and byte 5 (binary
            // 101) reads false.
            return ((byte) ((*((byte*) b + 4) & 2) >> 1)) != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ModifyOpGetLowFlag(Bentley.Ustn.Element.ModifyOp* b)
        {
            // Tests bit 0 only; the flag in bit 1 does not affect the result.
            return ((byte) (*((byte*) b + 4) & 1)) != 0;
        }

        /// <summary>
        /// Default tool hooks: each ignores the tool and event and returns a fixed answer. Cleanup
        /// does nothing, and false comes back for every button, wheel, 3D-input, viewing, dynamics,
        /// AccuSnap, auto-locate, suspended and exit-on-reset query.
        /// </summary>
        internal unsafe static void ToolOnCleanup(global::MstnTool* b)
        {
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ToolOnButtonUp(global::MstnTool* b, global::MstnButtonEvent* ev)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ToolOnButtonDown(global::MstnTool* b, global::MstnButtonEvent* ev)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ToolOnMouseWheel(global::MstnTool* b, Bentley.Ustn.MstnMouseWheelEvent* ev)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ToolOn3DInput(global::MstnTool* b, Bentley.Ustn.Mstn3DInputEvent* e)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ToolIsViewingTool(global::MstnTool* b)
        {
            return false;
        }

        /// <summary>
        /// Reports failure for every index by casting BentleyStatus.BSIERROR to int.
        /// </summary>
        internal unsafe static int ToolGetHelpTopic(global::MstnTool* b, int index)
        {
            return (int) BentleyStatus.BSIERROR;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ToolWantDynamics(global::MstnTool* b)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ToolWantAccuSnap(global::MstnTool* b)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ToolWantAutoLocate(global::MstnTool* b)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ToolIsSuspended(global::MstnTool* b)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ToolExitOnReset(global::MstnTool* b)
        {
            return false;
        }

        /// <summary>
        /// Default element-set tool answers: yes to needing a point for selection and dynamics,
        /// AccuSnap, auto-locate, drag select and setup for modify; no to additional locate, fence,
        /// selection, reset handling, modifying the original and making a copy. The link-tool
        /// methods further down give their own answers for some of the same questions.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ElementSetToolNeedPointForSelection(global::MstnElementSetTool* b)
        {
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ElementSetToolNeedPointForDynamics(global::MstnElementSetTool* b)
        {
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ElementSetToolWantAdditionalLocate(global::MstnElementSetTool* b)
        {
            return false;
        }

        internal unsafe static void ElementSetToolDrawDecorations(global::MstnElementSetTool* b, global::ViewContext* context)
        {
        }

        /// <summary>
        /// Returns 0 without drawing anything, for any view context.
        /// </summary>
        internal unsafe static int ElementSetToolOnDynamicDraw(global::MstnElementSetTool* b, global::ViewContext* context)
        {
            return 0;
        }

        /// <summary>
        /// Reads the hit source from the tool's 4-byte slot 30 (byte 120).
        /// ElementSetToolSetHitSource writes the same slot, the element source uses slot 31 (byte
        /// 124) and the agenda starts at slot 32 (byte 128), so these offsets have to match the
        /// native tool layout.
        /// </summary>
        internal unsafe static HitSource ElementSetToolGetHitSource(global::MstnElementSetTool* b)
        {
            return *((HitSource*) (((int*) b) + 30));
        }

        /// <summary>
        /// Writes slot 30, the one ElementSetToolGetHitSource reads; the enum is stored as a 4-byte
        /// int.
        /// </summary>
        internal unsafe static void ElementSetToolSetHitSource(global::MstnElementSetTool* b, HitSource source)
        {
            *(((int*) b) + 30) = (int) source;
        }

        /// <summary>
        /// Returns ModelRefHighlight regardless of the tool's state.
        /// </summary>
        internal unsafe static global::MstnElementSetTool.RefLocateOption ElementSetToolGetReferenceLocateOption(global::MstnElementSetTool* b)
        {
            return global::MstnElementSetTool.RefLocateOption.ModelRefHighlight;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ElementSetToolWantAccuSnap(global::MstnElementSetTool* b)
        {
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ElementSetToolOnResetButton(global::MstnElementSetTool* b, global::MstnButtonEvent* ev)
        {
            return false;
        }

        internal unsafe static global::MstnElementSetTool.UsesDragSelect ElementSetToolAllowDragSelect(global::MstnElementSetTool* b)
        {
            return global::MstnElementSetTool.UsesDragSelect.Yes;
        }

        /// <summary>
        /// Pointer arithmetic here steps in units of the enum's size, not bytes, so 0x37 (55)
        /// counts enum-sized elements from the start of the tool; changing the cast would change
        /// the offset read.
        /// </summary>
        internal unsafe static global::MstnElementSetTool.UsesDragSelect ElementSetToolGetDragSelectMode(global::MstnElementSetTool* b)
        {
            return *(((global::MstnElementSetTool.UsesDragSelect*) b) + 0x37);
        }

        /// <summary>
        /// Returns the zero value of AgendaOperation for every tool.
        /// </summary>
        internal unsafe static AgendaOperation ElementSetToolGetAgendaOperation(global::MstnElementSetTool* b)
        {
            return 0;
        }

        internal unsafe static global::MstnElementSetTool.UsesFence ElementSetToolAllowFence(global::MstnElementSetTool* b)
        {
            return global::MstnElementSetTool.UsesFence.No;
        }

        internal unsafe static global::MstnElementSetTool.UsesSelection ElementSetToolAllowSelection(global::MstnElementSetTool* b)
        {
            return global::MstnElementSetTool.UsesSelection.NoSelection;
        }

        internal unsafe static global::MstnElementSetTool.ElemSource ElementSetToolGetElemSource(global::MstnElementSetTool* b)
        {
            // Reads slot 0x1f (31, byte 124), the slot ElementSetToolSetElemSource writes.
            return *((global::MstnElementSetTool.ElemSource*) (((int*) b) + 0x1f));
        }

        internal unsafe static void ElementSetToolSetElemSource(global::MstnElementSetTool* b, global::MstnElementSetTool.ElemSource source)
        {
            *(((int*) b) + 0x1f) = (int) source;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ElementSetToolIsModifyOriginal(global::MstnElementSetTool* b)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ElementSetToolWantMakeCopy(global::MstnElementSetTool* b)
        {
            return false;
        }

        internal unsafe static Bentley.Ustn.Element.ElementAgenda* ElementSetToolGetAgenda(global::MstnElementSetTool* b)
        {
            // Returns the address of the agenda embedded at slot 0x20 (32, byte 128) inside the
            // tool, not a copy, so it is valid only while the tool itself is alive.
            return (Bentley.Ustn.Element.ElementAgenda*) (((int*) b) + 0x20);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ElementSetToolWantAutoLocate(global::MstnElementSetTool* b)
        {
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ElementSetToolSetupForModify(global::MstnElementSetTool* b, global::MstnButtonEvent* ev, [MarshalAs(UnmanagedType.U1)] bool isDynamics)
        {
            return true;
        }

        internal unsafe static global::MstnElementSetTool.ClipResult ElementSetToolClipAgenda(global::MstnElementSetTool* b)
        {
            return global::MstnElementSetTool.ClipResult.NotClipped;
        }

        internal unsafe static uint ElementSetToolGetCopyCount(global::MstnElementSetTool* b)
        {
            return 1;
        }

        /// <summary>
        /// AddLinkToElemTool answers: true for needing a point for selection, false for dynamics
        /// and for additional locate.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool AddLinkToolNeedPointForSelection(Bentley.DesignLinksApp.AddLinkToElemTool* b)
        {
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool AddLinkToolWantDynamics(Bentley.DesignLinksApp.AddLinkToElemTool* b)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool AddLinkToolWantAdditionalLocate(Bentley.DesignLinksApp.AddLinkToElemTool* b)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool AddLinkToolIsPending(Bentley.DesignLinksApp.AddLinkToElemTool* b)
        {
            // Reads the byte at 0x108 (264), just past the form root at 256 and the list root at
            // 260 used by AddLinkToolReleaseManaged; any nonzero value counts as pending.
            return *(((byte*) b) + 0x108) != 0;
        }

        /// <summary>
        /// Disposes the managed objects the tool holds through two GC roots: the AddLinkToolForm
        /// root at byte 256 and the ArrayList root at byte 260. The handles themselves stay
        /// allocated and still refer to the disposed objects; freeing them is left to
        /// FormRootDestruct and ListRootDestruct, which need each root to still hold a valid
        /// handle.
        /// </summary>
        internal unsafe static void AddLinkToolReleaseManaged(Bentley.DesignLinksApp.AddLinkToElemTool* b)
        {
            FormRoot* formRoot = (FormRoot*) ((byte*) b + 256);
            // A null target, as after FormRootConstruct with no form, skips disposal; the form is
            // fetched again and null-checked before Dispose.
            if (FormRootGet(formRoot) != null)
            {
                IDisposable form = FormRootGet(formRoot);
                if (form != null)
                {
                    form.Dispose();
                }
            }
            ListRoot* listRoot = (ListRoot*) ((byte*) b + 260);
            if (ListRootGet(listRoot) != null)
            {
                // ListRootGet returns an ArrayList, and the as-cast yields null unless the list's
                // runtime type implements IDisposable, in which case the list is left untouched.
                IDisposable disposable = ListRootGet(listRoot) as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        /// <summary>
        /// Runs the base element-set post-install first and then enables locating elements in
        /// reference attachments; DropHandlerOnPostInstall follows the same order with its own
        /// base.
        /// </summary>
        internal unsafe static void AddLinkToolOnPostInstall(Bentley.DesignLinksApp.AddLinkToElemTool* b)
        {
            ElementSetToolOnPostInstall((global::MstnElementSetTool*) b);
            mdlLocate_enableReferenceAttachments();
        }

        /// <summary>
        /// ModifyElementsTool answers: no point needed for selection, no dynamics, no additional
        /// locate, no selection set or drag select, but auto-locate on; every located element is
        /// accepted, since ModifyToolAcceptElement returns true without inspecting the handle.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ModifyToolNeedPointForSelection(Bentley.DesignLinksApp.ModifyElementsTool* b)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ModifyToolWantDynamics(Bentley.DesignLinksApp.ModifyElementsTool* b)
        {
            return false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ModifyToolWantAdditionalLocate(Bentley.DesignLinksApp.ModifyElementsTool* b)
        {
            return false;
        }

        internal unsafe static global::MstnElementSetTool.UsesSelection ModifyToolAllowSelection(Bentley.DesignLinksApp.ModifyElementsTool* b)
        {
            return global::MstnElementSetTool.UsesSelection.NoSelection;
        }

        internal unsafe static global::MstnElementSetTool.UsesDragSelect ModifyToolAllowDragSelect(Bentley.DesignLinksApp.ModifyElementsTool* b)
        {
            return global::MstnElementSetTool.UsesDragSelect.No;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ModifyToolWantAutoLocate(Bentley.DesignLinksApp.ModifyElementsTool* b)
        {
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ModifyToolAcceptElement(Bentley.DesignLinksApp.ModifyElementsTool* b, Bentley.Ustn.Element.ElemHandle* eh, sbyte* cantAcceptReason)
        {
            return true;
        }

        /// <summary>
        /// OpenLinkTool allows drag select and turns dynamics off.
        /// </summary>
        internal unsafe static global::MstnElementSetTool.UsesDragSelect OpenLinkToolAllowDragSelect(Bentley.DesignLinksApp.OpenLinkTool* b)
        {
            return global::MstnElementSetTool.UsesDragSelect.Yes;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool OpenLinkToolWantDynamics(Bentley.DesignLinksApp.OpenLinkTool* b)
        {
            return false;
        }

        /// <summary>
        /// Returns BSIERROR for every element, so no element is reported as modified through this
        /// hook.
        /// </summary>
        internal unsafe static int OpenLinkToolOnElementModify(Bentley.DesignLinksApp.OpenLinkTool* b, Bentley.Ustn.Element.EditElemHandle* e)
        {
            return (int) BentleyStatus.BSIERROR;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool OpenLinkToolAcceptElement(Bentley.DesignLinksApp.OpenLinkTool* b, Bentley.Ustn.Element.ElemHandle* eh, sbyte* cantAcceptReason)
        {
            // Accepts an element only when EditLinkUtil.GetChildLinkCount reports exactly one
            // link: counts 0 and 2 are both rejected. cantAcceptReason is not written here.
            return 1 == Bentley.DesignLinksApp.EditLinkUtil.GetChildLinkCount(eh);
        }

        /// <summary>
        /// Tool destructors forward to the native element-set destructor with the tool cast to its
        /// base type; the cast relies on each tool starting with an MstnElementSetTool.
        /// </summary>
        internal unsafe static void ModifyToolDestruct(Bentley.DesignLinksApp.ModifyElementsTool* b)
        {
            ElementSetToolDestruct((global::MstnElementSetTool*) b);
        }

        internal unsafe static void OpenLinkToolDestruct(Bentley.DesignLinksApp.OpenLinkTool* b)
        {
            ElementSetToolDestruct((global::MstnElementSetTool*) b);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool CopyLinkToolWantDynamics(Bentley.DesignLinksApp.CopyLinkTool* b)
        {
            return false;
        }

        /// <summary>
        /// Like OpenLinkTool, reports BSIERROR for every element.
        /// </summary>
        internal unsafe static int CopyLinkToolOnElementModify(Bentley.DesignLinksApp.CopyLinkTool* b, Bentley.Ustn.Element.EditElemHandle* e)
        {
            return (int) BentleyStatus.BSIERROR;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool CopyLinkToolAcceptElement(Bentley.DesignLinksApp.CopyLinkTool* b, Bentley.Ustn.Element.ElemHandle* eh, sbyte* cantAcceptReason)
        {
            // Accepts any element with at least one link, unlike OpenLinkTool, which needs exactly
            // one: counts 1 and 3 pass, 0 fails.
            return Bentley.DesignLinksApp.EditLinkUtil.GetChildLinkCount(eh) > 0;
        }

        internal unsafe static void CopyLinkToolDestruct(Bentley.DesignLinksApp.CopyLinkTool* b)
        {
            ElementSetToolDestruct((global::MstnElementSetTool*) b);
        }

        /// <summary>
        /// Adds the links held in the ArrayList root at byte 148 to the element, using the
        /// EditContext embedded at byte 152; a false result from EditLinkUtil.AddLinks becomes
        /// BSIERROR and true becomes BSISUCCESS.
        /// </summary>
        internal unsafe static int PasteLinkToolOnElementModify(Bentley.DesignLinksApp.PasteLinkTool* b, Bentley.Ustn.Element.EditElemHandle* eeh)
        {
            return (int) (!Bentley.DesignLinksApp.EditLinkUtil.AddLinks((Bentley.DesignLinksApp.EditLinkUtil.EditContext*) ((byte*) b + 152), eeh, ListRootGet((ListRoot*) ((byte*) b + 148))) ? BentleyStatus.BSIERROR : BentleyStatus.BSISUCCESS);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool PasteLinkToolAcceptElement(Bentley.DesignLinksApp.PasteLinkTool* b, Bentley.Ustn.Element.ElemHandle* eh, sbyte* cantAcceptReason)
        {
            // Reads the element reference from the handle's first slot and lets
            // LinkToElement.IsLinkAllowedOnElement decide, passing cantAcceptReason on unchanged.
            return Bentley.DesignLinksApp.LinkToElement.IsLinkAllowedOnElement(ElemHandleGetElementRef(eh), cantAcceptReason);
        }

        internal unsafe static global::MstnElementSetTool.UsesDragSelect EditLinkToolAllowDragSelect(Bentley.DesignLinksApp.EditLinkTool* b)
        {
            return global::MstnElementSetTool.UsesDragSelect.Yes;
        }

        /// <summary>
        /// EditLinkUtil.EditLink is called with a null second argument; its true or false result
        /// maps to BSISUCCESS or BSIERROR.
        /// </summary>
        internal unsafe static int EditLinkToolOnElementModify(Bentley.DesignLinksApp.EditLinkTool* b, Bentley.Ustn.Element.EditElemHandle* eeh)
        {
            return (int) (!Bentley.DesignLinksApp.EditLinkUtil.EditLink(eeh, null) ? BentleyStatus.BSIERROR : BentleyStatus.BSISUCCESS);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool EditLinkToolAcceptElement(Bentley.DesignLinksApp.EditLinkTool* b, Bentley.Ustn.Element.ElemHandle* eh, sbyte* cantAcceptReason)
        {
            // Same exactly-one-link rule as OpenLinkToolAcceptElement.
            return 1 == Bentley.DesignLinksApp.EditLinkUtil.GetChildLinkCount(eh);
        }

        internal unsafe static void EditLinkToolDestruct(Bentley.DesignLinksApp.EditLinkTool* b)
        {
            ElementSetToolDestruct((global::MstnElementSetTool*) b);
        }

        /// <summary>
        /// Reads its EditContext at byte 148, the offset where PasteLinkTool keeps its list root,
        /// so each tool's offsets belong to that tool's own layout and cannot be reused across
        /// tools.
        /// </summary>
        internal unsafe static int DeleteLinkToolOnElementModify(Bentley.DesignLinksApp.DeleteLinkTool* b, Bentley.Ustn.Element.EditElemHandle* eeh)
        {
            return (int) (!Bentley.DesignLinksApp.EditLinkUtil.DeleteLink((Bentley.DesignLinksApp.EditLinkUtil.EditContext*) ((byte*) b + 148), eeh) ? BentleyStatus.BSIERROR : BentleyStatus.BSISUCCESS);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool DeleteLinkToolAcceptElement(Bentley.DesignLinksApp.DeleteLinkTool* b, Bentley.Ustn.Element.ElemHandle* eh, sbyte* cantAcceptReason)
        {
            // Any element with one or more links is accepted, the same rule as
            // CopyLinkToolAcceptElement.
            return Bentley.DesignLinksApp.EditLinkUtil.GetChildLinkCount(eh) > 0;
        }

        internal unsafe static void DeleteLinkToolDestruct(Bentley.DesignLinksApp.DeleteLinkTool* b)
        {
            ElementSetToolDestruct((global::MstnElementSetTool*) b);
        }

        /// <summary>
        /// Constructs the root already targeting t, saving a separate GcRootAssign; a null t gives
        /// the same state as the one-argument overload.
        /// </summary>
        internal unsafe static StringRoot* GcRootConstruct(StringRoot* b, string t)
        {
            *(int*) b = (int) GCHandle.ToIntPtr(GCHandle.Alloc(t));
            return b;
        }

        /// <summary>
        /// FormRoot works like StringRoot: a GCHandle IntPtr in the first 4 bytes, created here
        /// with no target.
        /// </summary>
        [DebuggerStepThrough]
        internal unsafe static FormRoot* FormRootConstruct(FormRoot* b)
        {
            *(int*) b = (int) GCHandle.ToIntPtr(GCHandle.Alloc(null));
            return b;
        }

        /// <summary>
        /// Copy constructor: allocates a second handle to the same form, so source and copy each
        /// own a handle and each must be destroyed separately; destroying one leaves the other
        /// valid.
        /// </summary>
        [SpecialName]
        internal unsafe static FormRoot* FormRootConstruct(FormRoot* b, FormRoot* r)
        {
            object target = GCHandle.FromIntPtr(new IntPtr(*(int*) r)).Target;
            *(int*) b = (int) GCHandle.ToIntPtr(GCHandle.Alloc(target));
            return b;
        }

        [DebuggerStepThrough]
        internal unsafe static void FormRootDestruct(FormRoot* b)
        {
            // Frees the handle and zeroes the slot; a second destroy of the same root fails in
            // GCHandle.FromIntPtr.
            GCHandle.FromIntPtr(new IntPtr(*(int*) b)).Free();
            *(int*) b = 0;
        }

        [DebuggerStepThrough]
        internal unsafe static FormRoot* FormRootAssign(FormRoot* b, Bentley.DesignLinksApp.AddLinkToolForm t)
        {
            GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*) b));
            handle.Target = t;
            return b;
        }

        internal unsafe static Bentley.DesignLinksApp.AddLinkToolForm FormRootGet(FormRoot* b)
        {
            // Returns null before any form is assigned; FormRootGetTarget below returns exactly
            // the same value.
            return (Bentley.DesignLinksApp.AddLinkToolForm) GCHandle.FromIntPtr(new IntPtr(*(int*) b)).Target;
        }

        internal unsafe static Bentley.DesignLinksApp.AddLinkToolForm FormRootGetTarget(FormRoot* b)
        {
            return (Bentley.DesignLinksApp.AddLinkToolForm) GCHandle.FromIntPtr(new IntPtr(*(int*) b)).Target;
        }

        /// <summary>
        /// ListRoot follows the same handle-in-first-4-bytes scheme, holding an ArrayList.
        /// </summary>
        [DebuggerStepThrough]
        internal unsafe static ListRoot* ListRootConstruct(ListRoot* b)
        {
            *(int*) b = (int) GCHandle.ToIntPtr(GCHandle.Alloc(null));
            return b;
        }

        /// <summary>
        /// Creates the handle already pointing at t; a null t gives an empty root.
        /// </summary>
        internal unsafe static ListRoot* ListRootConstruct(ListRoot* b, ArrayList t)
        {
            *(int*) b = (int) GCHandle.ToIntPtr(GCHandle.Alloc(t));
            return b;
        }

        [DebuggerStepThrough]
        internal unsafe static void ListRootDestruct(ListRoot* b)
        {
            GCHandle.FromIntPtr(new IntPtr(*(int*) b)).Free();
            *(int*) b = 0;
        }

        [DebuggerStepThrough]
        internal unsafe static ListRoot* ListRootAssign(ListRoot* b, ArrayList t)
        {
            GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*) b));
            handle.Target = t;
            return b;
        }

        internal unsafe static ArrayList ListRootGet(ListRoot* b)
        {
            // Cast to ArrayList; null when the root has no target. ListRootGetTarget returns the
            // same value.
            return (ArrayList) GCHandle.FromIntPtr(new IntPtr(*(int*) b)).Target;
        }

        internal unsafe static ArrayList ListRootGetTarget(ListRoot* b)
        {
            return (ArrayList) GCHandle.FromIntPtr(new IntPtr(*(int*) b)).Target;
        }

        /// <summary>
        /// Both holder destructors hand their pointer to FreeFormRoot or FreeListRoot without
        /// touching the holder here.
        /// </summary>
        internal unsafe static void FormRootHolderDestruct(Bentley.Managed.FormRootHolder* b)
        {
            FreeFormRoot(b);
        }

        internal unsafe static void ListRootHolderDestruct(Bentley.Managed.ListRootHolder* b)
        {
            FreeListRoot(b);
        }

        /// <summary>
        /// Drops the element descriptor held in 4-byte slot 3 (byte 12). It is freed through
        /// mdlElmdscr_freeAll only when the byte at 21 marks it as owned, and that byte is then
        /// cleared; either way the slot ends at 0. For example, a descriptor with byte 21 at 0 is
        /// just forgotten, leaving its memory to whoever owns it.
        /// </summary>
        internal unsafe static void ElemHandleFreeDescriptor(Bentley.Ustn.Element.ElemHandle* b)
        {
            int* descriptor = (int*) ((byte*) b + 12);
            if (0 != *descriptor)
            {
                if (*((byte*) b + 21) != 0)
                {
                    mdlElmdscr_freeAll((msElementDescr**) descriptor);
                    *((sbyte*) b + 21) = 0;
                }
                *descriptor = 0;
            }
        }

        /// <summary>
        /// Releases in a fixed order: the descriptor first, then the owned data when slot 1 (byte
        /// 4) is nonzero, and finally the references through ElemHandleClearRefs. ElemHandleAssign
        /// and both destructors rely on this to empty a handle before reuse.
        /// </summary>
        internal unsafe static void ElemHandleClear(Bentley.Ustn.Element.ElemHandle* b)
        {
            ElemHandleFreeDescriptor(b);
            if (0 != *(((int*) b) + 1))
            {
                ElemHandleReleaseOwned(b);
            }
            ElemHandleClearRefs(b);
        }

        /// <summary>
        /// Writes the handle's first 22 bytes: slot 0 the element ref, slot 1 (byte 4) zero, slot 2
        /// (byte 8) the model ref, slot 3 (byte 12) no descriptor, slot 4 (bytes 16 to 19) zero,
        /// byte 20 whether an element ref was given and byte 21 zero so no descriptor is owned.
        /// Nothing is freed first, so it must only run on uninitialized storage or an already
        /// cleared handle.
        /// </summary>
        internal unsafe static void ElemHandleInit(Bentley.Ustn.Element.ElemHandle* b, global::IElementRef* elRef, Bentley.Ustn.DgnModelRef* modelRef)
        {
            *((int*) b) = (int) elRef;
            *(((int*) b) + 1) = 0;
            *(((int*) b) + 2) = (int) modelRef;
            *(((int*) b) + 3) = 0;
            // With elRef null, byte 20 becomes 0; any non-null elRef sets it to 1.
            int hasElementRef = (elRef == null) ? 0 : 1;
            *(((sbyte*) b) + 20) = (sbyte) hasElementRef;
            *(((sbyte*) b) + 0x15) = 0;
            *(((int*) b) + 4) = 0;
        }

        /// <summary>
        /// Builds an empty handle: no element, no model, no descriptor.
        /// </summary>
        internal unsafe static Bentley.Ustn.Element.ElemHandle* ElemHandleConstruct(Bentley.Ustn.Element.ElemHandle* b)
        {
            ElemHandleInit(b, null, null);
            return b;
        }

        internal unsafe static void ElemHandleDestruct(Bentley.Ustn.Element.ElemHandle* b)
        {
            ElemHandleClear(b);
        }

        /// <summary>
        /// Wraps an existing element ref and model ref; with slot 1 and byte 21 at 0,
        /// ElemHandleClear frees no descriptor or owned data for it.
        /// </summary>
        internal unsafe static Bentley.Ustn.Element.ElemHandle* ElemHandleConstruct(Bentley.Ustn.Element.ElemHandle* b, global::IElementRef* elRef, Bentley.Ustn.DgnModelRef* modelRef)
        {
            ElemHandleInit(b, elRef, modelRef);
            return b;
        }

        /// <summary>
        /// Copy constructor: the target is fresh storage, so ElemHandleCopy fills it directly
        /// without clearing first.
        /// </summary>
        [SpecialName]
        internal unsafe static Bentley.Ustn.Element.ElemHandle* ElemHandleConstruct(Bentley.Ustn.Element.ElemHandle* b, Bentley.Ustn.Element.ElemHandle* from)
        {
            ElemHandleCopy(b, from);
            return b;
        }

        internal unsafe static Bentley.Ustn.Element.ElemHandle* ElemHandleAssign(Bentley.Ustn.Element.ElemHandle* b, Bentley.Ustn.Element.ElemHandle* from)
        {
            // Self-assignment returns early; otherwise ElemHandleClear would empty the handle and
            // ElemHandleCopy would then copy the already emptied source.
            if (b == from)
            {
                return b;
            }
            // The old contents are cleared first so a descriptor or owned data held by b is
            // released before being overwritten.
            ElemHandleClear(b);
            return ElemHandleCopy(b, from);
        }

        internal unsafe static global::IElementRef* ElemHandleGetElementRef(Bentley.Ustn.Element.ElemHandle* b)
        {
            // Reads slot 0, the element ref stored by ElemHandleInit; PasteLinkToolAcceptElement
            // uses it.
            return *((global::IElementRef**) b);
        }

        /// <summary>
        /// An EditElemHandle starts with the same layout as an ElemHandle, so the ElemHandle init
        /// and clear are reused through a cast.
        /// </summary>
        internal unsafe static Bentley.Ustn.Element.EditElemHandle* EditElemHandleConstruct(Bentley.Ustn.Element.EditElemHandle* b, global::IElementRef* elRef, Bentley.Ustn.DgnModelRef* modelRef)
        {
            ElemHandleInit((Bentley.Ustn.Element.ElemHandle*) b, elRef, modelRef);
            return b;
        }

        internal unsafe static void EditElemHandleDestruct(Bentley.Ustn.Element.EditElemHandle* b)
        {
            ElemHandleClear((Bentley.Ustn.Element.ElemHandle*) b);
        }

        /// <summary>
        /// View monitor hooks that ignore their arguments and do nothing when views open, are
        /// renamed or change.
        /// </summary>
        internal unsafe static void ViewMonitorOnViewOpen(Bentley.Ustn.IViewMonitor* b, global::Viewport* e)
        {
        }

        internal unsafe static void ViewMonitorOnViewRenamed(Bentley.Ustn.IViewMonitor* b, global::Viewport* e, Bentley.WString* j)
        {
        }

        internal unsafe static void ViewMonitorOnViewsChanged(Bentley.Ustn.IViewMonitor* b, int changeType)
        {
        }

        /// <summary>
        /// Copies every field of a scoped string. The GC root is reassigned to the same managed
        /// string. The target's own ANSI and Unicode caches are released and cleared, so they are
        /// rebuilt on next use and each scoped string owns its own blocks at offsets 12 and 16.
        /// </summary>
        internal unsafe static Bentley.Interop.ScopedString* ScopedStringAssign(Bentley.Interop.ScopedString* b, Bentley.Interop.ScopedString* e)
        {
            *((byte*) b + 4) = *((byte*) e + 4);
            // Uses the root-to-root GcRootAssign overload, which reads e's string and stores it in
            // b's existing handle, so b's root must already be constructed. Assigning a scoped
            // string to itself is harmless: the root keeps its string and the caches are rebuilt
            // on next use.
            GcRootAssign((StringRoot*) ((byte*) b + 8), (StringRoot*) ((byte*) e + 8));
            if (0 != *(int*) ((byte*) b + 12))
            {
                Marshal.FreeHGlobal((IntPtr) (*(int*) ((byte*) b + 12)));
            }
            *(int*) ((byte*) b + 12) = 0;
            if (0 != *(int*) ((byte*) b + 16))
            {
                Marshal.FreeHGlobal((IntPtr) (*(int*) ((byte*) b + 16)));
            }
            *(int*) ((byte*) b + 16) = 0;
            return b;
        }

        /// <summary>
        /// Finds the link tree leaf named by a moniker instance. The instance's
        /// XMLTAG_LinkTreeFullPath property gives the path passed to FindNode with true; null comes
        /// back for a null instance, for a path with no node, and for a node that is not an
        /// ILinkTreeLeaf, since the final as-cast yields null.
        /// </summary>
        internal static Bentley.DesignLinks.ILinkTreeLeaf FindLinkTreeLeaf(Bentley.DesignLinks.ILinkTree linkTree, Bentley.ECObjects.Instance.ECInstance monikerInstance)
        {
            if (null == monikerInstance)
            {
                return null;
            }
            Bentley.DesignLinks.ILinkTreeNode node;
            string str = monikerInstance.GetPropertyValue(Bentley.DesignLinks.DesignLinks.XMLTAG_LinkTreeFullPath).StringValue;
        
            node = linkTree.FindNode(str, true);
        
            if (null == node)
            {
                return null;
            }
            return node as Bentley.DesignLinks.ILinkTreeLeaf;
        }

        /// <summary>
        /// When input is locked, shows host error 0xa7e and returns true; otherwise returns false
        /// and shows nothing, so callers test the result before acting.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool ReportIfInputLocked()
        {
            if (IsInputLocked())
            {
                mdlOutput_errorNum(0xa7e);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the project tree named treeName owned by fileName. The tree already held by
        /// DesignLinksApp is reused only when its owning file and name both compare equal with
        /// string.Compare, which is case-sensitive, so Plan.dgn and plan.dgn do not match and lead
        /// to a fresh lookup. A freshly read tree is returned without being stored back as the
        /// app's ProjectTree.
        /// </summary>
        internal static Bentley.DesignLinks.ILinkTree GetProjectTree(string fileName, string treeName)
        {
            Bentley.DesignLinks.ILinkTree tree;
            Bentley.DesignLinks.ILinkTreeSpec spec;
            Bentley.DesignLinks.ILinkManager manager = Bentley.DesignLinks.DesignLinks.GetManager();
            tree = Bentley.DesignLinksApp.DesignLinksApp.Get().ProjectTree;
            if (null != tree && 0 == string.Compare(tree.GetOwningFile(), fileName) && 0 == string.Compare(tree.GetName(), treeName))
            {
                return tree;
            }
            // FindProjectTree takes the tree name first and the file name second, the reverse of
            // this method's parameters; a null spec means no such tree and ends the search with
            // null.
            spec = manager.FindProjectTree(treeName, fileName);
            if (null == spec)
            {
                return null;
            }
            return manager.ReadLinkTree(spec, false);
        }

        /// <summary>
        /// The view drop handler answers true for highlighting, locating and reference attachments.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool DropHandlerWantHighlight(Bentley.DesignLinksApp.DgnLinksViewDropHandler* b)
        {
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool DropHandlerWantLocate(Bentley.DesignLinksApp.DgnLinksViewDropHandler* b)
        {
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool DropHandlerWantReferences(Bentley.DesignLinksApp.DgnLinksViewDropHandler* b)
        {
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool DropHandlerCanAcceptDrop(Bentley.DesignLinksApp.DgnLinksViewDropHandler* b, uint* guiDropEffect, IDataObject* dataObject, global::MstnButtonEvent* ev)
        {
            // Accepts only when bit 2 (value 4) of the drop effect is set, whatever the data
            // object or button event: effect 5 (bits 0 and 2) is accepted, effect 3 (bits 0 and 1)
            // is not.
            return ((*guiDropEffect >> 2) & 1) != 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool DropHandlerAcceptElement(Bentley.DesignLinksApp.DgnLinksViewDropHandler* b, Bentley.Ustn.HitPath* path, sbyte* cantAcceptReason)
        {
            // Checks the element at index 0 of the hit path, cast to a display path, with the same
            // LinkToElement rule that PasteLinkToolAcceptElement uses.
            return Bentley.DesignLinksApp.LinkToElement.IsLinkAllowedOnElement(mdlDisplayPath_getElem((DisplayPath*) path, 0), cantAcceptReason);
        }

        /// <summary>
        /// Base view drop handler post-install first, then reference attachments are enabled for
        /// locating, the same order as AddLinkToolOnPostInstall.
        /// </summary>
        internal unsafe static void DropHandlerOnPostInstall(Bentley.DesignLinksApp.DgnLinksViewDropHandler* b)
        {
            ViewAuxDropHandlerOnPostInstall((ViewAuxDropHandler*) b);
            mdlLocate_enableReferenceAttachments();
        }

        /// <summary>
        /// Tidying with _Built true and size 0 frees any heap buffer and leaves an empty string in
        /// the inline buffer.
        /// </summary>
        internal unsafe static void StdWStringDestruct(std.StdWString* b)
        {
            StdWStringTidy(b, true, 0);
        }

        internal unsafe static StringRoot* GcRootAssign(StringRoot* b, StringRoot* r)
        {
            // Reads the source's string first, then stores it in b's own handle; b and r keep
            // separate handles to the same string.
            string value = GcRootGet(r);
            GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*) b));
            handle.Target = value;
            return b;
        }

        /// <summary>
        /// Returns a wide string to its small-buffer state. Bytes 4 to 19 hold either up to 8
        /// inline characters or, when the capacity at byte 24 is 8 or more, a pointer to a heap
        /// buffer. With _Built true and a heap buffer, the first _Newsize characters are copied
        /// inline, the heap block is freed, the capacity becomes 7 and the size _Newsize. Example:
        /// capacity 15 and _Newsize 3 keeps three characters inline and frees the heap block.
        /// </summary>
        internal unsafe static void StdWStringTidy(std.StdWString* b, [MarshalAs(UnmanagedType.U1)] bool _Built, uint _Newsize)
        {
            // With _Built false nothing is freed; only the capacity and size are reset.
            if (_Built && (8 <= ((uint) *(int*) ((byte*) b + 24))))
            {
                char* localBuffer = (char*) ((byte*) b + 4);
                // The heap pointer is read before the copy because the copy writes over the same
                // bytes at offset 4 that hold it.
                char* buf = (char*) *(int*) localBuffer;
                if (0 < _Newsize)
                {
                    // Skipped for _Newsize 0, as in StdWStringDestruct, since no characters need
                    // keeping.
                    WideMemoryCopy(localBuffer, 8, buf, _Newsize);
                }
                memutil_free(buf);
            }
            *(int*) ((byte*) b + 24) = 7;
            // Capacity 7 plus one terminator fills the 8-character inline buffer;
            // StdWStringSetSize then records _Newsize.
            StdWStringSetSize(b, _Newsize);
        }

        /// <summary>
        /// Picks the active character storage by the same capacity test as StdWStringTidy: capacity
        /// 7 returns the inline buffer at byte 4, capacity 15 returns the heap pointer stored
        /// there.
        /// </summary>
        internal unsafe static char* StdWStringBuffer(std.StdWString* b)
        {
            char* buffer;
            if (8 <= ((uint) *(int*) ((byte*) b + 24)))
            {
                buffer = (char*) *(int*) ((byte*) b + 4);
            }
            else
            {
                buffer = (char*) ((byte*) b + 4);
            }
            return buffer;
        }

        /// <summary>
        /// Two iterators are unequal when their first 4-byte slots differ; nothing past that slot
        /// is compared.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal unsafe static bool ModelRefListIteratorNotEqual(std.am* b, std.am* _Right)
        {
            return *((int*) b) != *((int*) _Right);
        }
                
        /// <summary>
        /// Decides from the two recorded startup reasons whether native startup may run. An unset
        /// DllMain reason (uint.MaxValue) allows it, as does any set vcclrit reason. Otherwise it
        /// is allowed only when the DllMain reason is neither 0 nor 1: reason 2 gives true, while
        /// reasons 0 and 1 give false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsNativeStartupAllowed()
        {
            int hasDllMainReason;
            if (__native_dllmain_reason == uint.MaxValue)
            {
                hasDllMainReason = 0;
            }
            else
            {
                hasDllMainReason = 1;
            }
            if (((byte) hasDllMainReason) == 0)
            {
                return true;
            }
            int hasVcclritReason;
            if (__native_vcclrit_reason == uint.MaxValue)
            {
                hasVcclritReason = 0;
            }
            else
            {
                hasVcclritReason = 1;
            }
            if (((byte) hasVcclritReason) != 0)
            {
                return true;
            }
            int allowed;
            if ((((byte) ((__native_dllmain_reason == 1) ? 1 : 0)) == 0) && (((byte) ((__native_dllmain_reason == 0) ? 1 : 0)) == 0))
            {
                allowed = 1;
            }
            else
            {
                allowed = 0;
            }
            return (((byte) allowed) != 0);
        }

        /// <summary>
        /// Boxes int.MaxValue into GC.KeepAlive and returns 0; the cookie is ignored.
        /// </summary>
        internal unsafe static int KeepAliveCallback(void* cookie)
        {
            GC.KeepAlive(int.MaxValue);
            return 0;
        }

        /// <summary>
        /// True when the per-process part exists and is not yet initialized, or when the native
        /// part exists, is not initialized and its startup state is still __uninitialized. For
        /// example, a native part whose startup state has moved past __uninitialized does not by
        /// itself require initialization.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool NeedsNativeInitialization()
        {
            int needed;
            if ((HasPerProcess() && !InitializedPerProcess) || (HasNative() && (!InitializedNative && (__native_startup_state == __enative_startup_state.__uninitialized))))
            {
                needed = 1;
            }
            else
            {
                needed = 0;
            }
            return (((byte) needed) != 0);
        }

        /// <summary>
        /// Resetters for the static flags and states declared at the top of the class; each writes
        /// the zero value of one field and nothing else.
        /// </summary>
        internal static void InitializeModuleFlag()
        {
            isModuleInitialized = 0;
        }

        internal static void InitializeUnloadFlag()
        {
            isUnloading = 0;
        }

        internal static void InitializeNativeFlag()
        {
            isNativeReady = false;
        }

        internal static void InitializeProcessState()
        {
            processState = 0;
        }

        internal static void InitializeNativeState()
        {
            nativeState = 0;
        }

        internal static void InitializeAppDomainState()
        {
            appDomainState = 0;
        }

        internal static void InitializeVtablesState()
        {
            vtablesState = 0;
        }

        /// <summary>
        /// Stores a failure message in the LanguageSupport root before the step runs; Initialize
        /// reports whatever text this root holds when a failure reaches it. The cast relies on the
        /// root being the first member of LanguageSupport, as LanguageSupportConstruct also does.
        /// </summary>
        internal unsafe static void InitializeDefaultAppDomain(LanguageSupport* b)
        {
            GcRootAssign((StringRoot*) b, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
            InitializeDefaultDomainState();
        }

        /// <summary>
        /// Same message-then-step pattern as InitializeDefaultAppDomain; the step registers
        /// DomainUnload as the unload handler.
        /// </summary>
        [DebuggerStepThrough]
        internal unsafe static void RegisterUnloadEvents(LanguageSupport* b)
        {
            GcRootAssign((StringRoot*) b, "The C++ module failed to load during registration for the unload events.\n");
            RegisterUnloadHandler(new EventHandler(Module1.DomainUnload));
        }

        /// <summary>
        /// Wrapper Cleanup uses for the same _app_exit_callback call that DomainUnload makes
        /// directly.
        /// </summary>
        internal static void RunAppExitCallback()
        {
            _app_exit_callback();
        }

        /// <summary>
        /// Runs the exit callback, marks the per-process part uninitialized and, only if native
        /// startup had run, calls _cexit and returns native startup to __uninitialized.
        /// InitializedNative is cleared either way; the cookie is unused and 0 is returned.
        /// </summary>
        internal static unsafe int NativeDllExit(void* cookie)
        {
            _exit_callback();
            InitializedPerProcess = false;
            if (NativeStarted)
            {
                _cexit();
                __native_startup_state = __enative_startup_state.__uninitialized;
                NativeStarted = false;
            }
            InitializedNative = false;
            return 0;
        }

        /// <summary>
        /// Handles unload once per module. It does nothing unless isModuleInitialized is nonzero,
        /// and the Interlocked.Exchange on isUnloading lets only the first caller through. The exit
        /// callback runs on that pass, while the default domain is released only when
        /// ModuleReferenceCount drops to 0: with a count of 2 it becomes 1, callbacks run and the
        /// domain is kept.
        /// </summary>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), PrePrepareMethod]
        internal static void DomainUnload(object source, EventArgs arguments)
        {
            if ((isModuleInitialized != 0) && (Interlocked.Exchange(ref isUnloading, 1) == 0))
            {
                bool flag = Interlocked.Decrement(ref ModuleReferenceCount) == 0;
                _app_exit_callback();
                if (flag)
                {
                    ReleaseDefaultDomainIfHeld();
                }
            }
        }

        /// <summary>
        /// Undoes a failed Initialize with the same decrement, exit callback and conditional
        /// release as DomainUnload, but without the isUnloading guard. A failure during cleanup is
        /// rethrown as a nested module load exception carrying innerException, the failure that led
        /// here.
        /// </summary>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), DebuggerStepThrough]
        internal unsafe static void Cleanup(LanguageSupport* b, Exception innerException)
        {
            try
            {
                bool flag = Interlocked.Decrement(ref ModuleReferenceCount) == 0;
                RunAppExitCallback();
                if (flag)
                {
                    ReleaseDefaultDomainIfHeld();
                }
            }
            catch (Exception exception)
            {
                ThrowNestedModuleLoadException(innerException, exception);
            }
            catch
            {
                // Catches thrown objects that are not Exception instances, passing null as the
                // second exception.
                ThrowNestedModuleLoadException(innerException, null);
            }
        }

        /// <summary>
        /// Loads the module for this domain. The failure message is set first, then
        /// ModuleReferenceCount is raised, then InitializeModuleForDomain runs. On any failure,
        /// Cleanup runs only if the count was raised, and a module load exception carrying the
        /// root's current message is thrown.
        /// </summary>
        [DebuggerStepThrough, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        internal unsafe static void Initialize(LanguageSupport* b)
        {
            bool flag = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                GcRootAssign((StringRoot*) b, "The C++ module failed to load.\n");
                // The empty try with the increment in its finally is the constrained-region idiom:
                // finally blocks are not interrupted by a thread abort, so the count and flag
                // change together and Cleanup never decrements a count that was not raised.
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                }
                finally
                {
                    Interlocked.Increment(ref ModuleReferenceCount);
                    flag = true;
                }
                InitializeModuleForDomain(b);
            }
            catch (Exception exception)
            {
                // flag is true only after the increment, so a failure in GcRootAssign skips
                // Cleanup and leaves the count unchanged.
                if (flag)
                {
                    Cleanup(b, exception);
                }
                ThrowModuleLoadException(GcRootGet((StringRoot*) b), exception);
            }
            catch
            {
                // Non-Exception throws take the same path with a null inner exception.
                if (flag)
                {
                    Cleanup(b, null);
                }
                ThrowModuleLoadException(GcRootGet((StringRoot*) b), null);
            }
        }

        /// <summary>
        /// LanguageSupport begins with a StringRoot, so constructing and destroying it means
        /// constructing and destroying that root; Construct has to run before Initialize assigns
        /// messages into it.
        /// </summary>
        internal unsafe static LanguageSupport* LanguageSupportConstruct(LanguageSupport* b)
        {
            GcRootConstruct((StringRoot*) b);
            return b;
        }

        internal unsafe static void LanguageSupportDestruct(LanguageSupport* b)
        {
            GcRootDestruct((StringRoot*) b);
        }

        /// <summary>
        /// Returns the stored default-domain handle boxed as a GCHandle, or null when no handle is
        /// stored.
        /// </summary>
        [DebuggerStepThrough]
        internal unsafe static ValueType GetDefaultDomain()
        {
            if (defaultDomainHandle != null)
            {
                return GCHandle.FromIntPtr(new IntPtr(defaultDomainHandle));
            }
            return null;
        }

        /// <summary>
        /// True when GetDomainObject returns a non-null object.
        /// </summary>
        [DebuggerStepThrough]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasDefaultDomain()
        {
            int hasDomain;
            if (GetDomainObject() == null)
            {
                hasDomain = 0;
            }
            else
            {
                hasDomain = 1;
            }
            return (((byte) hasDomain) != 0);
        }

        /// <summary>
        /// Counts one more user of the default domain, creating its object on first use. Two calls
        /// from empty give a count of 2, and two ReleaseDefaultDomainReference calls bring it back
        /// to 0 and clear the object.
        /// </summary>
        [DebuggerStepThrough]
        internal unsafe static void AddDefaultDomainReference()
        {
            if (!HasDefaultDomain())
            {
                object domainObject = new object();
                // A new domain object starts with no handle and a count reset to 0, so the
                // increment below makes it 1.
                defaultDomainHandle = null;
                SetDomainObject(domainObject);
                defaultDomainRefCount = 0;
            }
            defaultDomainRefCount++;
        }

        /// <summary>
        /// Adds a reference and reports whether a domain object now exists; each call needs a
        /// matching ReleaseDefaultDomainReference for the count to return to 0.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        [DebuggerStepThrough]
        internal static bool EnsureDefaultDomain()
        {
            AddDefaultDomainReference();
            return HasDefaultDomain();
        }

        [DebuggerStepThrough]
        internal static void ReleaseDefaultDomainReference()
        {
            // Pre-decrement: only the call that takes the count from 1 to 0 clears the domain
            // object; a call with the count already at 0 takes it to -1 and clears nothing.
            if (--defaultDomainRefCount == 0)
            {
                ClearDomainObject();
            }
        }

        /// <summary>
        /// Sets up the process exit list: a 128-byte block from AllocHGlobal, stored encoded, with
        /// end equal to start for an empty list and capacity 0x20 = 128 / 4 entries. Returns 1 on
        /// success and 0 when no default domain could be ensured, leaving the list untouched.
        /// </summary>
        [DebuggerStepThrough]
        internal unsafe static int _initatexit_m()
        {
            if (EnsureDefaultDomain() == true)
            {
                AtExitBegin = (delegate*<void>*) _encode_pointer(Marshal.AllocHGlobal(128).ToPointer());
                AtExitEnd = AtExitBegin;
                AtExitCapacity = 0x20;
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Same setup for the app-domain exit list in the fields declared above, except that it
        /// returns 1 even when no default domain exists and nothing was allocated.
        /// </summary>
        [DebuggerStepThrough]
        internal unsafe static int _initatexit_app_domain()
        {
            if (EnsureDefaultDomain() == true)
            {
                __onexitbegin_app_domain = (delegate*<void>*) _encode_pointer(Marshal.AllocHGlobal(128).ToPointer());
                __onexitend_app_domain = __onexitbegin_app_domain;
                __exit_list_size_app_domain = 0x20;
            }
            return 1;
        }

        [DebuggerStepThrough]
        internal static ModuleHandle GetThisModuleHandle()
        {
            // Uses ThisModule's type to find the module this code belongs to; ResolveMethodPointer
            // resolves tokens against it.
            return typeof(ThisModule).Module.ModuleHandle;
        }

        /// <summary>
        /// Treats the function pointer's value as a metadata token, resolves it to a method in this
        /// module and returns that method's native entry point. For example, a MethodDef token of
        /// the form 0x06xxxxxx resolves through the method table; a token that does not name a
        /// method in this module makes ResolveMethodHandle throw.
        /// </summary>
        [DebuggerStepThrough]
        internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
        {
            RuntimeMethodHandle handle = GetThisModuleHandle().ResolveMethodHandle((int) methodToken);
            return (delegate*<void*>) handle.GetFunctionPointer().ToPointer();
        }
    }
}
