using System;
using System.Runtime.InteropServices;

/// <summary>
/// The host's C functions the part calls, declared on the host's C library.
/// </summary>
internal unsafe partial class Module1
{
    internal const uint U_ACTIONGROUP_MODIFY = 2;
    internal const uint U_ACTIONGROUP_MODIFY2 = 3;
    internal const uint U_ACTIONGROUP_MODIFYREPLACE = 4;
    internal const uint U_ACTIONGROUP_VIEW = 5;

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlInput_startDispatchLoop();
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlInput_endDispatchLoop();
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlInput_vbaMainLoop();
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlInput_sendCommand(int commandNumber, int literalIn, int taskId, int kind, int extra);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlInput_sendKeyinExtended(sbyte* keyin, int literalIn, int position, int taskId, InputProcessWait wait, int kind, int extra);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.Ustn.DgnModelRef* mdlModelRef_getActive();
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.Ustn.DgnModelRef* mdlModelRef_getRootParent(Bentley.Ustn.DgnModelRef* modelRef);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.DgnFile* mdlModelRef_getDgnFile(Bentley.Ustn.DgnModelRef* modelRef);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.DgnCache* mdlModelRef_getDgnCache(Bentley.Ustn.DgnModelRef* modelRef);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* mdlModelRef_getDgnModel(Bentley.Ustn.DgnModelRef* modelRef);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlModelRef_getModelID(Bentley.Ustn.DgnModelRef* modelRef);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DgnModelRefType mdlModelRef_getType(Bentley.Ustn.DgnModelRef* modelRef);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlModelRef_getModelFlag(Bentley.Ustn.DgnModelRef* modelRef, int flag);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlModelRef_isActiveModel(Bentley.Ustn.DgnModelRef* modelRef);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlModelRef_isReference(Bentley.Ustn.DgnModelRef* modelRef);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool mdlModelRef_isInVisibleChain(Bentley.Ustn.DgnModelRef* modelRef);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool mdlModelRef_isClip(Bentley.Ustn.DgnModelRef* modelRef);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlModelRef_areSame(Bentley.Ustn.DgnModelRef* modelRef1, Bentley.Ustn.DgnModelRef* modelRef2);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.DgnFile* modelRef_getDgnFile(Bentley.Ustn.DgnModelRef* modelRef);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.Ustn.DgnModelRef* linkUtil_getReviewedModelFromReviewModel(Bentley.Ustn.DgnModelRef* modelRef);
    [DllImport("ustation.dll", EntryPoint = "sy", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.DgnFile* GetModelRefDgnFile(Bentley.Ustn.DgnModelRef* modelRef);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int dgnFileObj_isOverlay(Bentley.DgnFile* dgnFile);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int dgnFileObj_isReadOnly(Bentley.DgnFile* dgnFile);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern char* dgnFileObj_wGetName(Bentley.DgnFile* dgnFile);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern char* dgnFile_getFileName(Bentley.DgnFile* dgnFile);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.DgnFile* mdlDgnFileObj_getMasterFile();
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.DgnCache* getDgnCacheAttachment(Bentley.DgnFile* dgnFile, int modelId, [MarshalAs(UnmanagedType.U1)] bool load);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int dgnCache_isFilled(Bentley.DgnCache* dgnCache, DgnCacheSections sections);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern uint elementRef_getFilePos(global::IElementRef* elemRef);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool elementRef_isAssociative(global::IElementRef* elemRef);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool elementRef_isAssociativeInstance(global::IElementRef* elemRef);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlElementRef_checkLevelLock(global::IElementRef* elemRef, Bentley.Ustn.DgnModelRef* modelRef);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DisplayPath* mdlDisplayPath_new(global::IElementRef* elemRef, Bentley.Ustn.DgnModelRef* modelRef);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlDisplayPath_release(DisplayPath* path);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlDisplayPath_setFlags(DisplayPath* path, int flags);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlDisplayPath_setDrawMode(DisplayPath* path, int drawMode);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlDisplayPath_drawInViews(DisplayPath* path, int viewMask, MstnDrawMode drawMode, DrawPurpose purpose);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlDisplayPath_getCount(DisplayPath* path);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern DisplayPath* mdlLocate_getCurrPath();
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlDisplaySet_clear(Bentley.Ustn.DgnModelRef* modelRef);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlSelect_addElementByRef(global::IElementRef* elemRef, Bentley.Ustn.DgnModelRef* modelRef, int display, SelectionSetAction action, int hilite);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlSelect_removeElement(uint filePos, Bentley.Ustn.DgnModelRef* modelRef, int display);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlSelect_freeAll();

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlUndo_startGroup();
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlUndo_endGroup();

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlRefFile_detachExtended(Bentley.Ustn.DgnModelRef* modelRef, int option);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int reference_addModelRefToSelectionList(Bentley.Ustn.DgnModelRef* modelRef);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern dgndimstyle* mdlDimStyle_getActive();
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int DesignerNET_getDirectModel(void* modelInfo);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void CopyToWideCharBuffer(char* buffer, int bufferSize, [MarshalAs(UnmanagedType.LPWStr)] string value);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlModelRef_is3D(Bentley.Ustn.DgnModelRef* modelRef);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlModelRef_isDefault(Bentley.Ustn.DgnModelRef* modelRef);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlModelRef_activateAndDisplay(Bentley.Ustn.DgnModelRef* modelRef);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlModelRef_deleteModel(Bentley.Ustn.DgnModelRef* modelRef, int deleteOptions);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlModelRefList_find(Bentley.Ustn.DgnModelRefList* list, Bentley.Ustn.DgnModelRef* modelRef);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlModelRefList_add(Bentley.Ustn.DgnModelRefList* list, Bentley.Ustn.DgnModelRef* modelRef);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlLevel_isActive(uint levelId);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlLevelError_outputToMessageCenter(int priority, int status);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlWindow_getSelectedViewIndex();
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern ReferenceInformationInternal* mdlRefFile_getReferenceInformation(Bentley.Ustn.DgnModelRef* modelRef);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlRefFile_displayRefBoundary(ReferenceInformationInternal* info, MstnDrawMode drawMode);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlRefFile_updateReference(Bentley.Ustn.DgnModelRef* modelRef, MstnDrawMode drawMode);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlDisplaySet_addElement(IElementRef* elementRef, Bentley.Ustn.DgnModelRef* modelRef);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlDisplaySet_removeElement(IElementRef* elementRef, Bentley.Ustn.DgnModelRef* modelRef);
}
