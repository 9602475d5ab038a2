using System;
using System.Runtime.InteropServices;
using System.Threading;
using Bentley;
using Bentley.Memory;
using Bentley.Ustn;
using Bentley.Ustn.Element;
using Bentley.DesignLinks;
using Bentley.DesignLinks.Native;
using RuntimeSupport;
using std;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("041_Bentley.Tests")]

/// <summary>
/// What the module's glue calls but does not hold: its native functions (the host's C API from ustation.dll, the
/// C++ runtime's from msvcrt.dll, the module's own under their short names from its native library), the C++
/// runtime's module start-up state, and the module's statics.
/// </summary>
internal unsafe partial class Module1
{
    /// <summary>The drawing seed list the detailing tools share; null until a tool creates it.</summary>
    internal static DetailingSymbolDrawingSeedList* seedList;
    /// <summary>How many domains hold the module.</summary>
    internal static int activeCount;
    /// <summary>The GCHandle of the module's lock object (null: none) and how many initializations use it.</summary>
    internal static void* ContextPointer;
    internal static int ContextFlags;
    /// <summary>The module's at-exit list (begin kept encoded, end, capacity) and the domain's.</summary>
    internal static delegate*<void>* exitListBegin;
    internal static delegate*<void>* exitListEnd;
    internal static uint exitListSize;
    internal static delegate*<void>* __onexitbegin_app_domain;
    internal static delegate*<void>* __onexitend_app_domain;
    internal static uint __exit_list_size_app_domain;

    internal static object GetLockTarget()
    {
        return ContextPointer == null ? null : GCHandle.FromIntPtr(new IntPtr(ContextPointer)).Target;
    }

    internal static void StoreLockObject(object value)
    {
        ContextPointer = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    }

    internal static void FreeLockObject()
    {
        if (ContextPointer != null)
            GCHandle.FromIntPtr(new IntPtr(ContextPointer)).Free();
        ContextPointer = null;
    }

    /// <summary>Runs the domain's at-exit callbacks, last registered first, and empties the list.</summary>
    internal static void OnAppExit()
    {
        if (__onexitbegin_app_domain == null)
            return;
        while (__onexitend_app_domain > __onexitbegin_app_domain)
        {
            __onexitend_app_domain--;
            delegate*<void> callback = *__onexitend_app_domain;
            if (callback != null)
                callback();
        }
    }

    /// <summary>The last domain left: the module's own at-exit callbacks run and its lists are freed.</summary>
    internal static void CleanupLastModule()
    {
        if (exitListBegin != null)
        {
            while (exitListEnd > exitListBegin)
            {
                exitListEnd--;
                if (*exitListEnd != null)
                    (*exitListEnd)();
            }
        }
        exitListBegin = exitListEnd = null;
        exitListSize = 0;
    }

    /// <summary>Raises the first failure with the one met while undoing it as its cause.</summary>
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception ex)
    {
        throw new ModuleLoadException(null == innerException ? "The C++ module failed to unload." : innerException.Message, ex ?? innerException);
    }

    /// <summary>Raises the module's load failure with its message and cause.</summary>
    internal static void ThrowModuleLoadException(string message, Exception ex)
    {
        throw new ModuleLoadException(message, ex);
    }

    /// <summary>Sets up the module for the domain: its at-exit lists.</summary>
    internal static void RunModuleInitialization(LanguageSupport* p)
    {
        _initatexit_m();
        _initatexit_app_domain();
    }

    /// <summary>The C++ runtime's failure to load or unload a module.</summary>
    internal class ModuleLoadException : Exception
    {
        internal ModuleLoadException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>The link's part id, the text of its PartId property; null when it has none.</summary>
    internal static string getPartIdStringOnLink(ILinkTreeNode linkLeaf)
    {
        return linkLeaf.GetPropertyValue("PartId");
    }

    [DllImport("msvcrt.dll", EntryPoint = "??2@YAPAXI@Z", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* @new(uint size);

    [DllImport("msvcrt.dll", EntryPoint = "??3@YAXPAX@Z", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void delete(void* p);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern delegate*<void>* _encode_pointer(void* p0);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int _wcsicmp(char* p0, char* p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void AddDrawingSeed(DrawingSeedList* p0, WString* p1, DrawingSeedDim p2);
    [DllImport("detailingsymbol.dll", EntryPoint = "AppendCharString", CallingConvention = CallingConvention.Cdecl)]
    internal static extern char* CopyWideChars(char* p0, uint p1, char* p2, uint p3);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int AttachDetailingSymbol(IDetailingSymbol* p0, Bentley.Ustn.Element.EditElemHandle* p1, Bentley.Ustn.Element.ElemHandle* p2, Bentley.Ustn.DgnModelRef* p3);
    [DllImport("detailingsymbol.dll", EntryPoint = "blu", CallingConvention = CallingConvention.Cdecl)]
    internal static extern mdlDesc* FindMdlDesc(sbyte* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void bmf(Bentley.Ustn.DgnModelRef* p0);
    [DllImport("detailingsymbol.dll", EntryPoint = "bmn", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ClearElemHandleState(Bentley.Ustn.Element.ElemHandle* p0);
    [DllImport("detailingsymbol.dll", EntryPoint = "bmo", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void DestructElemHandle(Bentley.Ustn.Element.ElemHandle* p0);
    [DllImport("detailingsymbol.dll", EntryPoint = "bmt", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void AssignElemHandle(Bentley.Ustn.Element.ElemHandle* p0, Bentley.Ustn.Element.ElemHandle* p1);
    [DllImport("detailingsymbol.dll", EntryPoint = "bnd", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void DestructSectionChangeGapsHandle(SectionChangeGapsHandle* p0);
    [DllImport("detailingsymbol.dll", EntryPoint = "boc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void WStringBuffer_SetSize(std.WStringBuffer* p0, uint p1);
    [DllImport("detailingsymbol.dll", EntryPoint = "bod", CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool WStringBuffer_MakeRoom(std.WStringBuffer* p0, uint p1, bool p2);
    [DllImport("detailingsymbol.dll", EntryPoint = "bof", CallingConvention = CallingConvention.Cdecl)]
    internal static extern char* WStringBuffer_GetConstChars(std.WStringBuffer* p0);
    [DllImport("detailingsymbol.dll", EntryPoint = "bou", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void WStringBuffer_Reallocate(std.WStringBuffer* p0, uint p1, uint p2);
    [DllImport("detailingsymbol.dll", EntryPoint = "bov", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void GapIntervalVector_ThrowLengthError();
    [DllImport("detailingsymbol.dll", EntryPoint = "boy", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void PointVector_ThrowLengthError();
    [DllImport("detailingsymbol.dll", EntryPoint = "bpf", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void UninitializedFillPoints(_dPoint3d* p0, uint p1, _dPoint3d* p2, std.PointAllocator* p3);
    [DllImport("detailingsymbol.dll", EntryPoint = "bph", CallingConvention = CallingConvention.Cdecl)]
    internal static extern SectionCalloutGapIntervalParam* AllocateGapIntervalParams(uint p0, int p1);
    [DllImport("detailingsymbol.dll", EntryPoint = "bpo", CallingConvention = CallingConvention.Cdecl)]
    internal static extern _dPoint3d* AllocatePoints(uint p0, int p1);
    [DllImport("detailingsymbol.dll", EntryPoint = "bpw", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DetailingHandleBase** UninitializedCopyDetailingHandles(DetailingHandleBase** p0, DetailingHandleBase** p1, DetailingHandleBase** p2, std.HandleAllocator* p3);
    [DllImport("detailingsymbol.dll", EntryPoint = "bpx", CallingConvention = CallingConvention.Cdecl)]
    internal static extern _dPoint3d* UninitializedCopyPoints(_dPoint3d* p0, _dPoint3d* p1, _dPoint3d* p2, std.PointAllocator* p3);
    [DllImport("detailingsymbol.dll", EntryPoint = "bqi", CallingConvention = CallingConvention.Cdecl)]
    internal static extern ushort* GetElementData(Bentley.Ustn.Element.ElemHandle* p0);
    [DllImport("detailingsymbol.dll", EntryPoint = "brv", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void WStringBuffer_Clear(std.WStringBuffer* p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int bsiGeom_planePlaneIntersection(_dPoint3d* p0, _dPoint3d* p1, _dPoint3d* p2, _dPoint3d* p3, _dPoint3d* p4, _dPoint3d* p5);
    [DllImport("detailingsymbol.dll", EntryPoint = "buu", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ElementRefVector_ThrowLengthError();
    [DllImport("detailingsymbol.dll", EntryPoint = "bux", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ElemHandleVector_ThrowLengthError();
    [DllImport("detailingsymbol.dll", EntryPoint = "buz", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void RegionLinkVector_ThrowLengthError();
    [DllImport("detailingsymbol.dll", EntryPoint = "bva", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void UninitializedFillElemHandles(Bentley.Ustn.Element.ElemHandle* p0, uint p1, Bentley.Ustn.Element.ElemHandle* p2, std.ElemHandleAllocator* p3);
    [DllImport("detailingsymbol.dll", EntryPoint = "bve", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.Ustn.Element.ElemHandle* AllocateElemHandles(uint p0, int p1);
    [DllImport("detailingsymbol.dll", EntryPoint = "bvf", CallingConvention = CallingConvention.Cdecl)]
    internal static extern RegionLinkData** AllocateRegionLinks(uint p0, int p1);
    [DllImport("detailingsymbol.dll", EntryPoint = "bvl", CallingConvention = CallingConvention.Cdecl)]
    internal static extern ElemHandle* UninitializedCopyElemHandles(Bentley.Ustn.Element.ElemHandle* p0, Bentley.Ustn.Element.ElemHandle* p1, Bentley.Ustn.Element.ElemHandle* p2, std.ElemHandleAllocator* p3);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void bwl(DetailBoxHandle* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void bwq(DetailBoxCropDragHandle* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void bwr(DetailBoxCropDragHandle* p0);
    [DllImport("detailingsymbol.dll", EntryPoint = "bzp", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int CreateSectionChangeGapsElement(Bentley.Ustn.Element.EditElemHandle* p0, int p1, int p2, bool p3, int p4, rotMatrix* p5, double* p6, double* p7, double* p8, double* p9, int p10);
    [DllImport("detailingsymbol.dll", EntryPoint = "ced", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ReleaseRefCountedObject(Bentley.RefCountedObject* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void cek(msElementDescr* p0, msElementDescr* p1, changeTrackInfo* p2);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ceo(msElementDescr* p0, msElementDescr* p1, changeTrackInfo* p2);
    [DllImport("detailingsymbol.dll", EntryPoint = "cet", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IRegionLinkRef* GetRegionLinkRef(Bentley.Ustn.Element.ElemHandle* p0, XRegionType p1, int p2);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.Ustn.DgnModelRef* ceu(Bentley.Ustn.DgnModelRef* p0);
    [DllImport("detailingsymbol.dll", EntryPoint = "cez", CallingConvention = CallingConvention.Cdecl)]
    internal static extern char* CopyCharString(char* p0, uint p1, char* p2, uint p3);
    [DllImport("detailingsymbol.dll", EntryPoint = "cfa", CallingConvention = CallingConvention.Cdecl)]
    internal static extern char* MoveCharString(char* p0, uint p1, char* p2, uint p3);
    [DllImport("detailingsymbol.dll", EntryPoint = "cfj", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.Ustn.Element.ElemHandle* CopyConstructElemHandle(Bentley.Ustn.Element.ElemHandle* p0, Bentley.Ustn.Element.ElemHandle* p1);
    [DllImport("detailingsymbol.dll", EntryPoint = "cfk", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ReleaseElemHandleSlot(Bentley.Ustn.Element.ElemHandle* p0);
    [DllImport("detailingsymbol.dll", EntryPoint = "cfv", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void WStringBuffer_ThrowLengthError();
    [DllImport("detailingsymbol.dll", EntryPoint = "cfw", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void WStringBuffer_ThrowOutOfRange();
    [DllImport("detailingsymbol.dll", EntryPoint = "cgd", CallingConvention = CallingConvention.Cdecl)]
    internal static extern uint GetCharStringLength(char* p0);
    [DllImport("detailingsymbol.dll", EntryPoint = "cge", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* GetElementRefElement(IElementRef* p0);
    [DllImport("detailingsymbol.dll", EntryPoint = "cgn", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int GetViewportNumber(uint p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void cgp(BoxHandle* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void cgq(BoxCropDragHandle* p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void CharToMSWChar(char* p0, sbyte* p1, uint p2);
    [DllImport("detailingsymbol.dll", EntryPoint = "chc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void SetCalloutTopHeight(DetailCalloutDef* p0, double p1);
    [DllImport("detailingsymbol.dll", EntryPoint = "chd", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double GetCalloutTopHeight(DetailCalloutDef* p0);
    [DllImport("detailingsymbol.dll", EntryPoint = "che", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void SetCalloutBottomHeight(DetailCalloutDef* p0, double p1);
    [DllImport("detailingsymbol.dll", EntryPoint = "chf", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double GetCalloutBottomHeight(DetailCalloutDef* p0);
    [DllImport("detailingsymbol.dll", EntryPoint = "chk", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void SetSymbolPoints(IDetailingSymbol* p0, _dPoint3d* p1, int p2, int p3);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void chl(IDetailingSymbol* p0);
    [DllImport("detailingsymbol.dll", EntryPoint = "chm", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void SetSymbolRotation(IDetailingSymbol* p0, rotMatrix* p1);
    [DllImport("detailingsymbol.dll", EntryPoint = "chn", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int CreateSymbolElement(IDetailingSymbol* p0, Bentley.Ustn.Element.EditElemHandle* p1, Bentley.Ustn.Element.ElemHandle* p2, Bentley.Ustn.DgnModelRef* p3);
    [DllImport("detailingsymbol.dll", EntryPoint = "cho", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.Ustn.Element.ElemHandle* GetElemHandler(Bentley.Ustn.Element.ElemHandle* p0, MissingHandlerPermissions p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void chz(BoxCropDragHandle* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double cio(int p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool cjx(int p0, DynamicViewSettings* p1);
    [DllImport("detailingsymbol.dll", EntryPoint = "cjy", CallingConvention = CallingConvention.Cdecl)]
    internal static extern msElementDescr* GetElemDescr(Bentley.Ustn.Element.ElemHandle* p0, ElemDescrPool** p1);
    [DllImport("detailingsymbol.dll", EntryPoint = "ckd", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int PointsEqual(_dPoint3d* p0, _dPoint3d* p1);
    [DllImport("detailingsymbol.dll", EntryPoint = "ckf", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int VectorsEqual(_dVec3d* p0, _dVec3d* p1);
    [DllImport("detailingsymbol.dll", EntryPoint = "ckl", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IViewClipElement* AsViewClipElement(Bentley.Ustn.Element.ElemHandle* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ClearHandle(Bentley.Ustn.Element.ElemHandle* p0);
    [DllImport("detailingsymbol.dll", EntryPoint = "ClearNativeState", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ThrowStringOutOfRange();
    [DllImport("detailingsymbol.dll", EntryPoint = "cmw", CallingConvention = CallingConvention.Cdecl)]
    internal static extern char* WStringBuffer_GetChars(std.WStringBuffer* p0);
    [DllImport("detailingsymbol.dll", EntryPoint = "ConcatCharString", CallingConvention = CallingConvention.Cdecl)]
    internal static extern char* MoveWideChars(char* p0, uint p1, char* p2, uint p3);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void CopyScopedRef(Bentley.ScopedRef* p0, Bentley.ScopedRef* p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DrawingSeedDescriptor* CreateDrawingSeedDescriptor(DrawingSeedList* p0, char* p1, listModel* p2);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void dependency_remapIdsInReferenceAttachments(Bentley.Ustn.DgnModelRef* p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int dgnFileObj_isOverlay(Bentley.DgnFile* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void EndAddView(AddViewTool* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int FindDrawingSeed(DrawingSeedList* p0, listModel* p1, char* p2);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void FreeStringBuffer(StringBuffer* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DetailSymbolStyleTypes GetDetailingSymbolStyleType(SymbolType p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void GetElementTemplateItem(ElementTemplate* p0, int p1);
    [DllImport("detailingsymbol.dll", EntryPoint = "GetNextElemHandle", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.Ustn.Element.ElemHandle* CopyConstructHandle(Bentley.Ustn.Element.ElemHandle* p0, Bentley.Ustn.Element.ElemHandle* p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern char* GetSeedName(DetailingSymbolDrawingSeedList* p0);
    [DllImport("kernel32.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern uint GetTempFileNameA(sbyte* p0, sbyte* p1, uint p2, sbyte* p3);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void Grow(WideString* p0, uint p1, uint p2);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool IsCacheAvailable();
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int jmdlEmbeddedDPoint3dArray_getCount(void* p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern _dPoint3d* jmdlEmbeddedDPoint3dArray_getPtr(void* p0, int p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool LocateMarker(OpenSavedViewFromMarkerTool* p0, MstnButtonEvent* p1);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlAccuDraw_setEnabledState(int p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlAccuSnap_enableLocate(int p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlAccuSnap_enableSnap(int p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlDialog_cmdNumQueueExt(int p0, int p1, sbyte* p2, int p3, int p4);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlDialog_cmdNumSyncQueueExt(int p0, int p1, sbyte* p2, int p3, int p4);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern listModel* mdlDialog_comboBoxGetListModelP(rawitemhdr* p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern guidialog* mdlDialog_find(int p0, int p1);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern guidialog* mdlDialog_getToolSettings();
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern uint mdlDialog_getToolSettingsCmdNumber();
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern dialogitem* mdlDialog_itemGetByTypeAndId(guidialog* p0, int p1, int p2, int p3);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlDialog_itemsSynch(guidialog* p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern rawitemhdr* mdlDialog_rItemBaseGetByTypeAndId(guidialog* p0, int p1, int p2, int p3, int p4);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlDialog_rItemEnabledStateSet(int p0, int p1, int p2);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlDialog_rItemHide(int p0, int p1);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlDialog_rItemShow(int p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlElmdscr_freeAll(msElementDescr** p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.Ustn.DgnModelRef* mdlModelRef_getActive();
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.DgnFile* mdlModelRef_getDgnFile(Bentley.Ustn.DgnModelRef* p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern dgnModelTypeExtended mdlModelRef_getExtendedModelType(Bentley.Ustn.DgnModelRef* p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlModelRef_inMasterFile(Bentley.Ustn.DgnModelRef* p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlOutput_rscPrintf(int p0, uint p1, int p2, int p3);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlParse_cmdNumberFromKeyinString(uint* p0, mdlDesc* p1, sbyte* p2);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlState_startDefaultCommand();
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int memmove_s(void* p0, uint p1, void* p2, uint p3);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void memutil_free(void* p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* memutil_malloc(uint p0, int p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool ModelRefIsReadOnly(Bentley.Ustn.DgnModelRef* p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern sbyte* MSWCharToChar(sbyte* p0, char* p1, uint p2);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool OpenFromLocatedMarker(OpenSavedViewFromMarkerTool* p0, MstnButtonEvent* p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void openFromSelectedMarker(Bentley.Ustn.Element.EditElemHandle* p0, bool p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool ProcessAddViewPoint(AddViewTool* p0, _dPoint3d* p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool ProcessGapPoint(CreateGapTool* p0, _dPoint3d* p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool ProcessRotatePoint(RotateViewTool* p0, _dPoint3d* p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void registerTools();
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ReleaseDetailingSymbol(IDetailingSymbol* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ReleaseElemHandle(Bentley.Ustn.Element.ElemHandle* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ReleaseScopedRef(Bentley.ScopedRef* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ResetElementSetTool(MstnElementSetTool* p0);
    [DllImport("detailingsymbol.dll", EntryPoint = "ResetNativeState", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ThrowStringLengthError();
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void SetDetailingSymbolOrigin(IDetailingSymbol* p0, _dPoint3d* p1, int p2, int p3);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void SetElemHandleDescr(Bentley.Ustn.Element.ElemHandle* p0, msElementDescr* p1, bool p2, bool p3);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int setInfo(DetailingHandleBase* p0, DetailCalloutDef* p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void SetSize(WideString* p0, uint p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void SetVolumeDefFlags(VolumeDef* p0, uint p1);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* toolSubsystem_allocSmallBlock(uint p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void toolSubsystem_freeSmallBlock(byte* p0, uint p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void WStringCopy(WString* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void FreeBuffer(TitleInfoBuffer* p0);
    [DllImport("detailingsymbol.dll", EntryPoint = "bob", CallingConvention = CallingConvention.Cdecl)]
    internal static extern std.WStringBuffer* WStringBuffer_AssignFrom(std.WStringBuffer* p0, std.WStringBuffer* p1, uint p2, uint p3);
    [DllImport("detailingsymbol.dll", EntryPoint = "bob", CallingConvention = CallingConvention.Cdecl)]
    internal static extern std.WStringBuffer* WStringBuffer_AssignFrom(std.WStringBuffer* p0, char* p1, uint p2);
    [DllImport("detailingsymbol.dll", EntryPoint = "bru", CallingConvention = CallingConvention.Cdecl)]
    internal static extern std.WStringBuffer* WStringBuffer_Append(std.WStringBuffer* p0, char* p1, uint p2);
}
