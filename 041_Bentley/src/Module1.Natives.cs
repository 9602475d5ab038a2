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
    internal static void CombineExceptions(Exception innerException, Exception ex)
    {
        throw new ModuleLoadException(null == innerException ? "The C++ module failed to unload." : innerException.Message, ex ?? innerException);
    }

    /// <summary>Raises the module's load failure with its message and cause.</summary>
    internal static void LogErrorWithException(string message, Exception ex)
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
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern char* AppendCharString(char* p0, uint p1, char* p2, uint p3);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int AttachDetailingSymbol(IDetailingSymbol* p0, Bentley.Ustn.Element.EditElemHandle* p1, Bentley.Ustn.Element.ElemHandle* p2, Bentley.Ustn.DgnModelRef* p3);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern mdlDesc* blu(sbyte* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void bmf(Bentley.Ustn.DgnModelRef* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void bmn(Bentley.Ustn.Element.ElemHandle* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void bmo(Bentley.Ustn.Element.ElemHandle* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void bmt(Bentley.Ustn.Element.ElemHandle* p0, Bentley.Ustn.Element.ElemHandle* p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void bnd(SectionChangeGapsHandle* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void boc(std.ap* p0, uint p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool bod(std.ap* p0, uint p1, bool p2);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern char* bof(std.ap* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void bou(std.ap* p0, uint p1, uint p2);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void bov();
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void boy();
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void bpf(_dPoint3d* p0, uint p1, _dPoint3d* p2, std.fk* p3);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern SectionCalloutGapIntervalParam* bph(uint p0, int p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern _dPoint3d* bpo(uint p0, int p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DetailingHandleBase** bpw(DetailingHandleBase** p0, DetailingHandleBase** p1, DetailingHandleBase** p2, std.fl* p3);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern _dPoint3d* bpx(_dPoint3d* p0, _dPoint3d* p1, _dPoint3d* p2, std.fk* p3);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern ushort* bqi(Bentley.Ustn.Element.ElemHandle* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void brv(std.ap* p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int bsiGeom_planePlaneIntersection(_dPoint3d* p0, _dPoint3d* p1, _dPoint3d* p2, _dPoint3d* p3, _dPoint3d* p4, _dPoint3d* p5);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void buu();
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void bux();
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void buz();
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void bva(Bentley.Ustn.Element.ElemHandle* p0, uint p1, Bentley.Ustn.Element.ElemHandle* p2, std.gg* p3);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.Ustn.Element.ElemHandle* bve(uint p0, int p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern RegionLinkData** bvf(uint p0, int p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern ElemHandle* bvl(Bentley.Ustn.Element.ElemHandle* p0, Bentley.Ustn.Element.ElemHandle* p1, Bentley.Ustn.Element.ElemHandle* p2, std.gg* p3);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void bwl(DetailBoxHandle* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void bwq(DetailBoxCropDragHandle* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void bwr(DetailBoxCropDragHandle* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int bzp(Bentley.Ustn.Element.EditElemHandle* p0, int p1, int p2, bool p3, int p4, rotMatrix* p5, double* p6, double* p7, double* p8, double* p9, int p10);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ced(Bentley.ao* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void cek(msElementDescr* p0, msElementDescr* p1, changeTrackInfo* p2);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ceo(msElementDescr* p0, msElementDescr* p1, changeTrackInfo* p2);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IRegionLinkRef* cet(Bentley.Ustn.Element.ElemHandle* p0, XRegionType p1, int p2);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.Ustn.DgnModelRef* ceu(Bentley.Ustn.DgnModelRef* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern char* cez(char* p0, uint p1, char* p2, uint p3);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern char* cfa(char* p0, uint p1, char* p2, uint p3);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.Ustn.Element.ElemHandle* cfj(Bentley.Ustn.Element.ElemHandle* p0, Bentley.Ustn.Element.ElemHandle* p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void cfk(Bentley.Ustn.Element.ElemHandle* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void cfv();
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void cfw();
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern uint cgd(char* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* cge(IElementRef* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int cgn(uint p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void cgp(BoxHandle* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void cgq(BoxCropDragHandle* p0);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void CharToMSWChar(char* p0, sbyte* p1, uint p2);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void chc(DetailCalloutDef* p0, double p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double chd(DetailCalloutDef* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void che(DetailCalloutDef* p0, double p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double chf(DetailCalloutDef* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void chk(IDetailingSymbol* p0, _dPoint3d* p1, int p2, int p3);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void chl(IDetailingSymbol* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void chm(IDetailingSymbol* p0, rotMatrix* p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int chn(IDetailingSymbol* p0, Bentley.Ustn.Element.EditElemHandle* p1, Bentley.Ustn.Element.ElemHandle* p2, Bentley.Ustn.DgnModelRef* p3);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.Ustn.Element.ElemHandle* cho(Bentley.Ustn.Element.ElemHandle* p0, MissingHandlerPermissions p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void chz(BoxCropDragHandle* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double cio(int p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern bool cjx(int p0, DynamicViewSettings* p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern msElementDescr* cjy(Bentley.Ustn.Element.ElemHandle* p0, ElemDescrPool** p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int ckd(_dPoint3d* p0, _dPoint3d* p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int ckf(_dVec3d* p0, _dVec3d* p1);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern IViewClipElement* ckl(Bentley.Ustn.Element.ElemHandle* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ClearHandle(Bentley.Ustn.Element.ElemHandle* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ClearNativeState();
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern char* cmw(std.ap* p0);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern char* ConcatCharString(char* p0, uint p1, char* p2, uint p3);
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
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.Ustn.Element.ElemHandle* GetNextElemHandle(Bentley.Ustn.Element.ElemHandle* p0, Bentley.Ustn.Element.ElemHandle* p1);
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
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ResetNativeState();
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
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern std.ap* bob(std.ap* p0, std.ap* p1, uint p2, uint p3);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern std.ap* bob(std.ap* p0, char* p1, uint p2);
    [DllImport("detailingsymbol.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern std.ap* bru(std.ap* p0, char* p1, uint p2);
}
