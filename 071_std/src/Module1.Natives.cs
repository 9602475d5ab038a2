using System;
using System.Runtime.InteropServices;
using System.Threading;
using Bentley;
using Bentley.MicroStation.IModel;
using Bentley.Ustn;
using Bentley.Ustn.Element;
using Core;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("071_std.Tests")]

/// <summary>
/// What the publisher's glue calls but does not hold: its native functions (the host's C API from ustation.dll, the
/// C++ runtime's from msvcrt.dll, kernel32's, the publisher's own under their short names from its native
/// library), the C++ runtime's module start-up state, and the module's statics.
/// </summary>
internal unsafe partial class Module1
{
    internal enum __enative_startup_state
    {
        __uninitialized = 0,
        __initializing = 1,
        __initialized = 2,
    }

    internal static __enative_startup_state __native_startup_state;
    internal static uint __native_dllmain_reason = uint.MaxValue;
    internal static uint __native_vcclrit_reason = uint.MaxValue;
    /// <summary>This domain's start-up ran (DomainStartupDone), the native start-up ran (NativeStartupDone), the C runtime must be ended (CRuntimeExitOwed).</summary>
    internal static bool DomainStartupDone, NativeStartupDone, CRuntimeExitOwed;
    /// <summary>Domains that hold the module; exit handling wanted (RetryCount) and done (InitState).</summary>
    internal static int DomainCount, RetryCount, InitState;
    internal static bool IsInitialized;
    internal static Progress.State LastProgress, PendingProgress, FinalProgress, CurrentProgress;
    /// <summary>The first memory test still to run (FirstMemoryTestPending) and the test's forced-collection flag (MemoryTestForcesCollection).</summary>
    internal static bool FirstMemoryTestPending = true, MemoryTestForcesCollection;
    /// <summary>The GCHandle of the module's lock object (null: none) and how many initializations use it.</summary>
    internal static void* StoredPointer;
    internal static int StoredCount;
    /// <summary>The module's at-exit list (begin kept encoded, end, capacity) and the domain's.</summary>
    internal static delegate*<void>* __onexitbegin_m;
    internal static delegate*<void>* __onexitend_m;
    internal static uint __exit_list_size;
    internal static delegate*<void>* __onexitbegin_app_domain;
    internal static delegate*<void>* __onexitend_app_domain;
    internal static uint __exit_list_size_app_domain;
    /// <summary>The configuration variables the protection permissions define: the licence and the export right.</summary>
    internal static sbyte* lj = (sbyte*)Marshal.StringToHGlobalAnsi("MS_PROTECTION_LICENSE");
    internal static sbyte* lh = (sbyte*)Marshal.StringToHGlobalAnsi("MS_PROTECTION_EXPORT");

    internal static object GetLockObject()
    {
        return StoredPointer == null ? null : GCHandle.FromIntPtr(new IntPtr(StoredPointer)).Target;
    }

    internal static void SetLockObject(object value)
    {
        StoredPointer = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    }

    internal static void FreeLockObject()
    {
        if (StoredPointer != null)
            GCHandle.FromIntPtr(new IntPtr(StoredPointer)).Free();
        StoredPointer = null;
    }

    /// <summary>Runs the domain's at-exit callbacks, last registered first, and empties the list.</summary>
    internal static void _app_exit_callback()
    {
        if (__onexitbegin_app_domain == null)
            return;
        while (__onexitend_app_domain > __onexitbegin_app_domain)
        {
            __onexitend_app_domain--;
            if (*__onexitend_app_domain != null)
                (*__onexitend_app_domain)();
        }
    }

    internal static void _exit_callback()
    {
        _app_exit_callback();
    }

    /// <summary>The last domain left: the module's own at-exit callbacks run and its start-up state is reset.</summary>
    internal static void RunModuleExitCallbacks()
    {
        if (__onexitbegin_m != null)
        {
            while (__onexitend_m > __onexitbegin_m)
            {
                __onexitend_m--;
                if (*__onexitend_m != null)
                    (*__onexitend_m)();
            }
        }
        __onexitbegin_m = __onexitend_m = null;
        __exit_list_size = 0;
        __native_startup_state = __enative_startup_state.__uninitialized;
    }

    /// <summary>Raises the first failure with the one met while undoing it as its cause.</summary>
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception source)
    {
        throw new ModuleLoadException(null == innerException ? "The C++ module failed to unload." : innerException.Message, source ?? innerException);
    }

    internal static void ThrowModuleLoadException(string message, Exception ex)
    {
        throw new ModuleLoadException(message, ex);
    }

    internal static void RegisterModuleUninitializer(EventHandler handler)
    {
        AppDomain.CurrentDomain.ProcessExit += handler;
        AppDomain.CurrentDomain.DomainUnload += handler;
    }

    /// <summary>The default domain could not be set up.</summary>
    internal static void ThrowDefaultDomainLoadFailure()
    {
        throw new ModuleLoadException("The C++ module failed to load while attempting to initialize the default appdomain.", null);
    }

    /// <summary>Whether this is the process's default domain.</summary>
    internal static bool IsDefaultDomain()
    {
        return AppDomain.CurrentDomain.IsDefaultAppDomain();
    }

    /// <summary>Whether the module's native start-up is owed in this domain.</summary>
    internal static bool IsNativeStartupOwed()
    {
        return !DomainStartupDone;
    }

    /// <summary>Sets up the module for the domain: its at-exit lists, its start-up state and its exit handling.</summary>
    internal static void InitializePerAppDomain(LanguageSupport* p)
    {
        _initatexit_m();
        _initatexit_app_domain();
        __native_startup_state = __enative_startup_state.__initialized;
        NativeStartupDone = true;
        RetryCount = 1;
        RegisterModuleUninitializer(new EventHandler(OnProcessExit));
    }

    /// <summary>The C++ runtime's failure to load or unload a module.</summary>
    internal class ModuleLoadException : Exception
    {
        internal ModuleLoadException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    [DllImport("msvcrt.dll", EntryPoint = "??3@YAXPAX@Z", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void delete(void* p);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void AppendString(std.PackedStringBuffer* p0, sbyte* p1);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern sbyte* GetStringData(std.PackedStringBuffer* p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int protectApp_checkValidPassword(sbyte* p0, bool p1);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void _cexit();
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double _difftime64(long p0, long p1);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern delegate*<void>* _encode_pointer(void* p0);
    [DllImport("imodelpublisher.dll", EntryPoint = "acl", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void DecrementConstIterator(std.Container.const_iterator* p0);
    [DllImport("imodelpublisher.dll", EntryPoint = "acm", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void IncrementConstIterator(std.Container.const_iterator* p0);
    [DllImport("imodelpublisher.dll", EntryPoint = "adn", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.WString* CopyConstructWStringRange(std.HandleComparer p0, std.HandleComparer p1, Bentley.WString* p2, std.StdSharedHolder* p3);
    [DllImport("imodelpublisher.dll", EntryPoint = "ady", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void DestroySourceRecord(ProvenanceSourceRecord* p0);
    [DllImport("imodelpublisher.dll", EntryPoint = "adz", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.WString* CopyConstructWStrings(Bentley.WString* p0, Bentley.WString* p1, Bentley.WString* p2, std.StdSharedHolder* p3);
    [DllImport("imodelpublisher.dll", EntryPoint = "aea", CallingConvention = CallingConvention.Cdecl)]
    internal static extern TemporaryFileRemover** CopyConstructRemoverPointers(TemporaryFileRemover** p0, TemporaryFileRemover** p1, TemporaryFileRemover** p2, std.StdPairBase* p3);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int aex();
    [DllImport("imodelpublisher.dll", EntryPoint = "agg", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void DestroyNamedViewSettings(Bentley.NamedViewSettings* p0);
    [DllImport("imodelpublisher.dll", EntryPoint = "ags", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ThrowNamedViewVectorTooLong();
    [DllImport("imodelpublisher.dll", EntryPoint = "agu", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void FillConstructNamedViewSettings(Bentley.NamedViewSettings* p0, uint p1, Bentley.NamedViewSettings* p2, std.StdLockGuard* p3);
    [DllImport("imodelpublisher.dll", EntryPoint = "agy", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.NamedViewSettings* AllocateNamedViewSettings(uint p0, void* p1);
    [DllImport("imodelpublisher.dll", EntryPoint = "ahc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void AssignNamedViewSettings(Bentley.NamedViewSettings* p0, Bentley.NamedViewSettings* p1);
    [DllImport("imodelpublisher.dll", EntryPoint = "ahf", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.NamedViewSettings* CopyConstructNamedViewSettings(Bentley.NamedViewSettings* p0, Bentley.NamedViewSettings* p1, Bentley.NamedViewSettings* p2, std.StdLockGuard* p3);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void aho(Bentley.MicroStation.IModel.PackageProtectionOptions* p0);
    [DllImport("imodelpublisher.dll", EntryPoint = "ahz", CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool IsRunningUnderWow64();
    [DllImport("imodelpublisher.dll", EntryPoint = "ail", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void DestructPublishableModels(PublishableModels* p0);
    [DllImport("imodelpublisher.dll", EntryPoint = "ajf", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int RunSourceFileCollector(DesignLinksSourceFileCollector* p0, int p1, SourceFiles* p2);
    [DllImport("imodelpublisher.dll", EntryPoint = "ake", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int ProcessModelFile(Bentley.Ustn.DgnModelRef* p0, string p1);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern TemporaryFileRemover** AllocateRemoverPointers(uint p0, void* p1);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.WString* AllocateWStrings(uint p0, void* p1);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void AppendStringObject(std.PackedStringBuffer* p0, std.PackedStringBuffer* p1);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool ArePathsEqual(char* p0, char* p1);
    [DllImport("imodelpublisher.dll", EntryPoint = "ass", CallingConvention = CallingConvention.Cdecl)]
    internal static extern char* GetWStringBuffer(std.StdWString* p0);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void AssignFontFilter(std.StdMapNodeHandle* p0, std.StdMapNodeHandle* p1);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void AssignStringObject(std.PackedStringBuffer* p0, std.PackedStringBuffer* p1);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void AssignStringView(std.StringView* p0, std.StringView* p1);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void buildFileListForDgn(Bentley.MicroStation.IModel.SourceFiles* p0, Bentley.DgnFile* p1);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ClearElementHandle(Bentley.Ustn.Element.ElemHandle* p0);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ClearFilesToEmbed(Bentley.FilesToEmbedList* p0);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int CompareWideText(char* p0, char* p1, uint p2);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* dgnCache_getEOF(Bentley.DgnCache* p0, DgnCacheSections p1);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int dgnFileObj_validateFile(int p0, void* p1, void* p2, void* p3, void* p4, void* p5, char* p6);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern char* dgnFileObj_wGetName(Bentley.DgnFile* p0);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void DisposeElemHandle(Bentley.Ustn.Element.ElemHandle* p0);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void DisposeString(std.PackedStringBuffer* p0);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void DisposeStringObject(std.PackedStringBuffer* p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern ulong elementRef_getElemID(int p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int elementRef_getElemType(int p0);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int ExtractEmbeddedFile(Bentley.DgnFile* p0, Bentley.EmbeddedFileEntry* p1, char* p2);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void fileOps_deleteFile(sbyte* p0);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void FillWStrings(Bentley.WString* p0, uint p1, Bentley.WString* p2, std.StdSharedHolder* p3);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void FlushNativeLog();
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern char* FormatWideText(char* p0, uint p1, char* p2, uint p3);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern char* FormatWideTextChecked(char* p0, uint p1, char* p2, uint p3);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* GetActiveDocument(void* p0);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern uint getAvailableVirtualMemory();
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* GetCacheElementList(Bentley.DgnCache* p0);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* GetCacheElementListCopy(Bentley.DgnCache* p0);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int GetFileFlagsByIndex(Bentley.DgnFile* p0, uint p1);
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int GetFileSizeEx(int p0, _LARGE_INTEGER* p1);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern char* GetFileToEmbedName(Bentley.FilesToEmbedList* p0, uint p1);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* GetSessionManager();
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern uint GetWideTextLength(char* p0);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void GrowString(std.BasicWString* p0, uint p1, uint p2);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void InitializeContainer(std.Container* p0);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void InitializeEmbedTree(std.EmbedTree* p0);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool IsDocumentReadOnly(void* p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlCapability_set(uint p0, byte p1);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.DgnFile* mdlDgnFileObj_getMasterFile();
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IDgnFileLoadContext* mdlDgnFileObj_getReloadContext(Bentley.DgnFile* p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlDgnFileObj_isProtected(Bentley.DgnFile* p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern dialogitem* mdlDialog_itemGetByTypeAndId(guidialog* p0, int p1, int p2, int p3);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlDialog_itemHide(guidialog* p0, int p1, int p2);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlDialog_itemShow(guidialog* p0, int p1);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern guidialog* mdlDialog_statusAreaGet();
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlElmdscr_freeAll(msElementDescr** p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.DgnCache* mdlModelRef_getCache(Bentley.Ustn.DgnModelRef* p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern scanCriteria* mdlScanCriteria_create();
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlScanCriteria_setModel(scanCriteria* p0, Bentley.Ustn.DgnModelRef* p1);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlScanCriteria_setReturnType(scanCriteria* p0, int p1, int p2, int p3);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlSystem_defineCfgVar(sbyte* p0, sbyte* p1, int p2);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlSystem_deleteCfgVar(sbyte* p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlSystem_deleteCfgVarAtLevel(sbyte* p0, int p1);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlSystem_freeCfgVarBuffer(sbyte* p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlSystem_getCfgVar(sbyte* p0, sbyte* p1, int p2);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern sbyte* mdlSystem_getExpandedCfgVar(sbyte* p0);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int memmove_s(void* p0, uint p1, void* p2, uint p3);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void memutil_free(void* p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* memutil_malloc(uint p0, int p1);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.DgnFile* msDgnFile_getOpenFileByName(char* p0, int p1);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void msDgnFile_release(Bentley.DgnFile* p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern sbyte* MSWCharToChar(sbyte* p0, char* p1, uint p2);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int packageFile_saveUnprotectedFileAndEmbedReferences(bool* p0, Bentley.DgnFile* p1, Bentley.Ustn.MSDocument* p2, Bentley.Ustn.MSDocument* p3);
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int ReadFile(int p0, void* p1, uint p2, uint* p3, void* p4);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void RefreshViewport(MstnViewport* p0);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ReleaseContainer(std.Container* p0);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ReleaseEmbedTree(std.EmbedTree* p0);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ReleaseXAttributeNode(Bentley.Ustn.Element.XAttributeHandle.Node* p0);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ResetNativeState();
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int RetargetElementList(EmbeddedFileRetargetter* p0, void* p1, void* p2, bool p3);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int SetPackageCertificate(Bentley.MicroStation.IModel.PackageProtectionOptions* p0, char* p1, char* p2);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int SetPackageExpiration(Bentley.MicroStation.IModel.PackageProtectionOptions* p0, char* p1);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void SetStringLength(std.BasicWString* p0, uint p1);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern sbyte* strncpy(sbyte* p0, sbyte* p1, uint p2);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern sbyte* strrchr(sbyte* p0, int p1);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ThrowRecordLengthError();
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ThrowRemoverLengthError();
    [DllImport("imodelpublisher.dll", EntryPoint = "uk", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ConstructXAttributeHandle(Bentley.Ustn.Element.XAttributeHandle* p0, Bentley.IElementRef* p1, Bentley.Ustn.Element.XAttributeHandlerId p2, uint p3);
    [DllImport("imodelpublisher.dll", EntryPoint = "up", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ReleaseWString(Bentley.WString* p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool util_isSupportedFileFormat(char* p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.DgnFile* util_openDgnFile(char* p0, bool p1, bool p2);
    [DllImport("imodelpublisher.dll", EntryPoint = "vb", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void DestructElemHandle(Bentley.Ustn.Element.ElemHandle* p0);
    [DllImport("imodelpublisher.dll", EntryPoint = "vg", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void CopyWString(Bentley.WString* p0, Bentley.WString* p1);
    [DllImport("imodelpublisher.dll", EntryPoint = "vv", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void DestroyNodeValue(std.NodeValueHolder* p0);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern char* wcsncpy(char* p0, char* p1, uint p2);
    [DllImport("imodelpublisher.dll", EntryPoint = "xl", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void AssignStringBuffer(std.StdWString* p0, std.StdWString* p1);
    [DllImport("imodelpublisher.dll", EntryPoint = "yi", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ConstructNamedViewSettingsCopy(Bentley.NamedViewSettings* p0, Bentley.NamedViewSettings* p1);
    [DllImport("imodelpublisher.dll", EntryPoint = "zc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void DestroyStringHolder(std.StringHolder* p0);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int SetLicenseType(PackageProtectionOptions* p0, LicenseType p1);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern std.BasicWString* AssignChars(std.BasicWString* p0, char* p1, uint p2);
    [DllImport("imodelpublisher.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern std.BasicWString* AppendCharsToString(std.BasicWString* p0, char* p1, uint p2);
}
