using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security;
using System.Threading;
using System.Runtime.ConstrainedExecution;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Bentley;
using Bentley.Ustn;
using Bentley.Interop;
using CrtImplementationDetails;
using Element = Bentley.Ustn.Element;
using Core = Bentley.ViewAttributesDialog.Core;
using DynamicViewPanels = Bentley.ViewAttributesDialog.DynamicViewSettings;
using SavedViewsPanels = Bentley.ViewAttributesDialog.SavedViewsPanels;
using ViewAttributesDialogInterface = Bentley.MicroStation.WinForms.ViewAttributesDialogInterface;

[SuppressUnmanagedCodeSecurity]
internal static unsafe partial class Module1
{
	[FixedAddressValueType]
	internal static int uninitialized;
	[FixedAddressValueType]
	internal static Progress.State initializedVtables;
	[FixedAddressValueType]
	internal static bool isDefaultDomain;
	[FixedAddressValueType]
	internal static Progress.State initializedNative;
	[FixedAddressValueType]
	internal static int initialized;
	[FixedAddressValueType]
	internal static Progress.State initializedPerProcess;
	[FixedAddressValueType]
	internal static Progress.State initializedPerAppDomain;
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;
	[FixedAddressValueType]
	internal static unsafe void* domainHandle;
	[FixedAddressValueType]
	internal static int domainRefCount;

	[DllImport("MSVCR80.dll", EntryPoint = "_encode_pointer", CallingConvention = CallingConvention.Cdecl)]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static unsafe extern void* _encode_pointer(void* pointer);

	[DllImport("MSVCR80.dll", EntryPoint = "_decode_pointer", CallingConvention = CallingConvention.Cdecl)]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static unsafe extern void* _decode_pointer(void* pointer);

	[DllImport("MSVCR80.dll", EntryPoint = "_encoded_null", CallingConvention = CallingConvention.Cdecl)]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static unsafe extern void* _encoded_null();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern IDisplayStyleEventHandler* DisplayStyleEventHandlerConstruct(IDisplayStyleEventHandler* handler);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DisplayStyle* FindDisplayStyleByName(char* name, MSDgnFile* dgnFile);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void mdlInput_sendSynchronizedKeyinExtended(sbyte* keyin, int position, int source, sbyte* taskId, int queue, int arg5, int arg6);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern sbyte* MSWCharToChar(sbyte* buffer, char* text, uint bufferSize);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int EditingContextGetViewNumber(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextIsViewContext(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern WString* DisplayStyleGetName(DisplayStyle* displayStyle);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DisplayStyle* FindDisplayStyleByIndex(uint index, MSDgnFile* dgnFile);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DgnModelRef* EditingContextGetModelRef(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DgnModelRef* SettingsDataGetModelRef(VADSettingsData* settings);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern MSDgnFile* ModelRefGetDgnFile(DgnModelRef* modelRef);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool SettingsDataIsValid(VADSettingsData* settings);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern VADSettingsData* EditingContextGetSettingsData(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DynamicViewSettings* SettingsDataGetDynamicViewSettings(VADSettingsData* settings);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void AddDisplayStyleEventHandler(IDisplayStyleEventHandler* handler);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void DropDisplayStyleEventHandler(IDisplayStyleEventHandler* handler);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void delete(void* memory);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void* @new(uint size);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern char* WideStringGetChars(std.WideString* text);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void WStringRelease(WString* text);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void WStringDestroy(WString* text);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern WString* WStringConstruct(WString* text);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextIsReadOnly(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool ElementPassesClipVolume(Element.ElemHandle* element, ClipVolumePass pass, [MarshalAs(UnmanagedType.U1)] bool flag);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlModelRef_is3D(DgnModelRef* modelRef);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DgnModelRef* EditingContextGetRootModelRef(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int DynamicViewSettingsSaveToElement(DynamicViewSettings* settings, Element.EditElemHandle* element, DgnModelRef* modelRef);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void EditElemHandleDestroy(Element.EditElemHandle* element);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern Element.EditElemHandle* EditElemHandleConstruct(Element.EditElemHandle* element);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void DynamicViewSettingsDestroy(DynamicViewSettings* settings);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DynamicViewSettings* DynamicViewSettingsConstruct(DynamicViewSettings* settings);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int mdlView_isActive(int viewIndex);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool ViewManagerUpdateView(IViewManager* viewManager, int viewIndex, [MarshalAs(UnmanagedType.U1)] bool flag1, MstnDrawMode drawMode, DgnModelRefList* modelRefs, [MarshalAs(UnmanagedType.U1)] bool flag2, [MarshalAs(UnmanagedType.U1)] bool flag3, [MarshalAs(UnmanagedType.U1)] bool flag4, [MarshalAs(UnmanagedType.U1)] bool flag5);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int ViewportSynchWithViewInfo(Viewport* viewport, [MarshalAs(UnmanagedType.U1)] bool flag1, [MarshalAs(UnmanagedType.U1)] bool flag2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int ViewInfoGetViewNumber(ViewInfo* viewInfo);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern IViewManager* GetViewManager();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern Viewport* ViewManagerGetViewport(IViewManager* viewManager, int viewIndex);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void ViewInfoSetDynamicViewSettings(ViewInfo* viewInfo, DynamicViewSettings* settings);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DynamicViewSettings* ViewInfoGetDynamicViewSettings(ViewInfo* viewInfo);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void mdlState_restartCurrentCommand();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern WString* WStringCreate(WString* text);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void mdlState_setCurrentCommandName(char* name);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DisplayStyle* CopyDisplayStyleToFile(DisplayStyle* displayStyle, MSDgnFile* dgnFile);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int DisplayStyleGetIndex(DisplayStyle* displayStyle);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void mdlUndo_mark();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern MSDgnFile* GetMasterDgnFile();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int mdlView_isValidIndex(int viewIndex);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void EditingContextPtrDestroy(EditingContextPtr* pointer);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern VADEditingContext* EditingContextPtrArrow(EditingContextPtr* pointer);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern int ButtonEventGetViewNumber(MstnButtonEvent* buttonEvent);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void MstnToolOnCleanup(MstnTool* tool);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void OutputCommandAndPrompt(char* command, char* prompt);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void MstnToolOnPostInstall(MstnTool* tool);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void ReleaseNativeObject(void* instance);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void MstnViewToolDestroy(MstnViewTool* tool);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern MstnViewTool* MstnViewToolConstruct(MstnViewTool* tool, int commandId, int promptId);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void mdlOutput_flyoverMsgW(char* message);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void ViewManagerGetActiveViews(IViewManager* viewManager, int* views);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void ViewportInvalidate(Viewport* viewport);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void mdlTentPoint_clear();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void HUDMarkerCategorySetVisible(HUDMarkerCategory* category, [MarshalAs(UnmanagedType.U1)] bool visible, DynamicViewSettings* settings);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern ViewInfo* ViewportGetViewInfo(Viewport* viewport);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DynamicViewSettings* ViewInfoGetDynamicViewSettingsForEdit(ViewInfo* viewInfo);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern sbyte* WStringToAnsi(WString* text, sbyte* buffer, int bufferSize);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern uint WStringLength(WString* text);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern WString* WStringConstruct(WString* text, char* value);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern MstnHUDManager* GetHUDManager();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern HUDMarkerTreeRoot* HUDManagerGetMarkerTreeRoot(MstnHUDManager* manager);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool HUDMarkerTreeNodeIsVisible(HUDMarkerTreeNode* node, DynamicViewSettings* settings);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool HUDMarkerCategoryIsVisible(HUDMarkerCategory* category, DynamicViewSettings* settings);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern WString* HUDMarkerCategoryGetName(HUDMarkerCategory* category, WString* name);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern char* HUDMarkerTreeNodeGetLabel(HUDMarkerTreeNode* node);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern HUDMarkerTreeNode* HUDMarkerCategoryGetChild(HUDMarkerCategory* category, uint index);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void* __RTDynamicCast(void* instance, int offset, void* sourceType, void* targetType, int isReference);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern uint HUDMarkerCategoryGetChildCount(HUDMarkerCategory* category);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int SendMessageW(HWND__* window, uint message, uint wParam, int lParam);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void DisplayStyleListDestroy(DisplayStyleList* list);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.DisplayStyleIterator* DisplayStyleVectorBegin(std.DisplayStyleVector* vector, std.DisplayStyleIterator* result);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.DisplayStyleIterator* DisplayStyleVectorEnd(std.DisplayStyleVector* vector, std.DisplayStyleIterator* result);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern uint DisplayStyleVectorSize(std.DisplayStyleVector* vector);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern DisplayStyle** DisplayStyleVectorAt(std.DisplayStyleVector* vector, uint index);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern WString* DisplayStyleGetDisplayName(DisplayStyle* displayStyle, WString* name);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool DisplayStyleIsValidForViewport(DisplayStyle* displayStyle, Viewport* viewport, DisplayStyleApplyValiditiy* validity);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool DisplayStyleIsUsableForViews(DisplayStyle* displayStyle);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool DisplayStyleIsFromLibrary(DisplayStyle* displayStyle);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DisplayStyleList* DisplayStyleListConstruct(DisplayStyleList* list, MSDgnFile* dgnFile);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlDialog_rItemPopupClosedSend(rawitemhdr* item);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern rawitemhdr* mdlDialog_rItemChildGetByTypeAndId(rawitemhdr* parent, int type, int id, void* ownerTask, int arg4, int arg5);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern rawitemhdr* mdlDialog_rItemRootGet(guidialog* dialog);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern mswindow* mdlWindow_viewWindowGet(int viewIndex);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlWindow_isView(int* viewIndex, mswindow* window);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern guidialog* mdlDialog_find(int dialogId, void* ownerTask);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void MstnToolRestart(MstnTool* tool);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern MstnViewTool* GetActiveViewTool();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern int MstnToolInstallTool(MstnTool* tool);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void mdlWindow_extentSet(mswindow* window, int width, int height);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlView_getFlags(viewflags* flags, int viewIndex);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void dlmSystem_mdlFree(void* memory);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void* dlmSystem_mdlMalloc(int size);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void SettingsDataSetModified(VADSettingsData* settings, [MarshalAs(UnmanagedType.U1)] bool modified);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void DisplayStyleApplyTo(DisplayStyle* displayStyle, viewflags* flags);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern ViewGeomInfo* ViewInfoGetGeomInfo(ViewInfo* viewInfo);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern VADPresentationPanelChangeMask* EditingContextGetPresentationChangeMask(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern VADSettingsData* EditingContextGetSettingsData(VADEditingContext* context, uint index);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern uint EditingContextGetSettingsCount(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int mdlCapability_isEnabled(uint capability);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool ModelRefSupportsDisplayStyles(DgnModelRef* modelRef);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void __CxxUnregisterExceptionObject(void* exceptionObject, int state);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int __CxxQueryExceptionSize();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int __CxxDetectRethrow(void* exceptionPointers);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int __CxxRegisterExceptionObject(void* exceptionPointers, void* storage);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int __CxxExceptionFilter(void* exceptionPointers, void* type, int adjectives, void* storage);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlView_setFlags(viewflags* flags, int viewIndex);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void DynamicViewSettingsSetDisplayStyleIndex(DynamicViewSettings* settings, int index);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern MSDgnFile* GetActiveDgnFile();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void DisplayStyleApplyTo(DisplayStyle* displayStyle, ViewInfo* viewInfo, MSDgnFile* dgnFile);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DisplayStyle* ViewInfoGetDisplayStyle(ViewInfo* viewInfo);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool SettingsDataIsModified(VADSettingsData* settings);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption1(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption2(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption3(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption4(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption5(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption6(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption7(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption8(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption9(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption10(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption11(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption12(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption13(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption14(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption15(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption16(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption17(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption18(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption19(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption20(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption21(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption22(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int DynamicViewSettingsGetDisplayStyleIndex(DynamicViewSettings* settings);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlModelRef_isSheet(DgnModelRef* modelRef);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption23(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern viewflags* SettingsDataGetViewFlags(VADSettingsData* settings);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern mdlDesc* render_getMptoolsTaskId();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption24(VADEditingContext* context);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern DgnModelRef** ModelRefListIteratorDeref(std.ModelRefListIteratorBase* iterator);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.ModelRefListIteratorBase* ModelRefListIteratorIncrement(std.ModelRefListIteratorBase* iterator);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern VADEditingContext* EditingContextPtrGet(EditingContextPtr* pointer);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void EditingContextSetOption1(VADEditingContext* context, [MarshalAs(UnmanagedType.U1)] bool value);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void mdlRefFile_updateFromSavedView(referenceFile* reference);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool ModelRefListIteratorNotEqual(std.ModelRefListIteratorBase* left, std.ModelRefListIteratorBase* right);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.ModelRefListIterator* ModelRefListBegin(std.ModelRefList* list, std.ModelRefListIterator* result);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.ModelRefListIterator* ModelRefListEnd(std.ModelRefList* list, std.ModelRefListIterator* result);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern int DgnModelRefListIndexOf(DgnModelRefList* list, DgnModelRef* modelRef);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void EditingContextSetOption2(VADEditingContext* context, [MarshalAs(UnmanagedType.U1)] bool value);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void EditingContextSetOption3(VADEditingContext* context, [MarshalAs(UnmanagedType.U1)] bool value);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern EditingContextPtr* CreateReferenceEditingContext(EditingContextPtr* result, DgnModelRef* modelRef, [MarshalAs(UnmanagedType.U1)] bool flag, DgnModelRefList* modelRefs);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlModelRefList_free(DgnModelRefList** list);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlModelRefList_add(DgnModelRefList* list, DgnModelRef* modelRef);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlModelRefList_create(DgnModelRefList** list);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlRefFile_getParameters(void* parameter, int parameterName, DgnModelRef* modelRef);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlRefFile_setParameters(void* parameter, int parameterName, DgnModelRef* modelRef);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern referenceFile* mdlRefFile_getInfo(DgnModelRef* modelRef);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern Element.ViewHandler* SettingsDataGetViewHandler(VADSettingsData* settings);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void ViewHandlerApplySettings(Element.ViewHandler* viewHandler, DgnModelRef* modelRef, viewflags* flags, DynamicViewSettings* settings);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int mdlView_getMaxCount();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern referenceFile* ModelRefGetReferenceFile(DgnModelRef* modelRef);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlRefFile_getRefParameters(void* parameter, int parameterName, referenceFile* reference);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption25(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void* mdlSystem_setFunction(int functionType, void* function);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption26(VADEditingContext* context);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool IsFeatureAvailable();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption27(VADEditingContext* context);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.ReferenceSynchOptionVector* ReferenceSynchOptionVectorConstruct(std.ReferenceSynchOptionVector* vector);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void ReferenceSynchOptionVectorDestroy(std.ReferenceSynchOptionVector* vector);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern ReferenceSynchOption* ReferenceSynchOptionVectorAt(std.ReferenceSynchOptionVector* vector, uint index);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void ReferenceSynchOptionVectorPushBack(std.ReferenceSynchOptionVector* vector, ReferenceSynchOption* option);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void EditingContextCopyFrom(VADEditingContext* context, VADEditingContext* source);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern mdlDesc* mdlSystem_setCurrMdlDesc(mdlDesc* descriptor);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern mdlDesc* mdlSystem_getCurrMdlDesc();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int mdlView_updateSingle(int viewIndex);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlDialog_synonymsSynch(uint synonymId, int arg1, void* ownerTask);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void mdlView_synchWithTCB(int viewIndex);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern uint light_markModified();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlOutput_messageCenterExW(int priority, char* brief, char* detailed, int openAlert, int arg4);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int mdlView_isVisible(int viewIndex);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int mdlWindow_getSelectedViewIndex();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern mdlDesc* mdlSystem_findMdlDesc(sbyte* taskId);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.WStringList* WStringListConstruct(std.WStringList* list);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void WStringListDestroy(std.WStringList* list);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern WString* WStringListIteratorDeref(std.WStringListIteratorBase* iterator);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.WStringListIteratorBase* WStringListIteratorIncrement(std.WStringListIteratorBase* iterator);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool WStringListIteratorNotEqual(std.WStringListIteratorBase* left, std.WStringListIteratorBase* right);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void mdlInput_sendKeyinExtended(sbyte* keyin, int position, int source, sbyte* taskId, int queue, int arg5, int arg6);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlListModel_destroy(listModel* model, int destroyValues);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern char* mdlListCell_getStringValueW2(listCell* cell);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern listCell* mdlListRow_getCellAtIndex(listRow* row, int index);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern listRow* mdlListModel_getRowAtIndex(listModel* model, int index);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlListModel_getRowCount(listModel* model);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int ListModelSortByColumn(listModel* model, int column, [MarshalAs(UnmanagedType.U1)] bool ascending);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern listModel* mdlListModel_create(int columnCount);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void WStringListClear(std.WStringList* list);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.WStringListIterator* WStringListBegin(std.WStringList* list, std.WStringListIterator* result);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.WStringListIterator* WStringListEnd(std.WStringList* list, std.WStringListIterator* result);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void WStringListSort(std.WStringList* list);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void DynamicViewSettingsGetName(DynamicViewSettings* settings, char* name);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern BentleyStatus DynamicViewSettingsSetName(DynamicViewSettings* settings, WString* name);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void DynamicViewSettingsGetDescription(DynamicViewSettings* settings, char* description);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern BentleyStatus DynamicViewSettingsSetDescription(DynamicViewSettings* settings, WString* description);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void ViewInfoGetName(ViewInfo* viewInfo, char* name);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern BentleyStatus ViewInfoSetName(ViewInfo* viewInfo, WString* name);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlString_lexicographicCompareW(char* left, char* right);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern namedVwUserPrefs* mdlView_getNamedViewUserPrefs();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern INamedViewTraverseHandler* NamedViewTraverseHandlerConstruct(INamedViewTraverseHandler* handler);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.NamedViewList* NamedViewListConstruct(std.NamedViewList* list);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void NamedViewListDestroy(std.NamedViewList* list);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.NamedViewListIterator* NamedViewListBegin(std.NamedViewList* list, std.NamedViewListIterator* result);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.NamedViewListIterator* NamedViewListEnd(std.NamedViewList* list, std.NamedViewListIterator* result);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void NamedViewListPushBack(std.NamedViewList* list, NamedViewPtr* namedView);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void NamedViewCollectionDestroy(NamedViewCollection* collection);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern NamedViewPtr* NamedViewPtrConstruct(NamedViewPtr* pointer, INamedView* namedView, [MarshalAs(UnmanagedType.U1)] bool addRef);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern NamedViewPtr* NamedViewPtrConstruct(NamedViewPtr* pointer, NamedViewPtr* source);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void NamedViewPtrDestroy(NamedViewPtr* pointer);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern INamedView* NamedViewPtrGet(NamedViewPtr* pointer);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern INamedView* NamedViewPtrArrow(NamedViewPtr* pointer);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern INamedView* NamedViewPtrDeref(NamedViewPtr* pointer);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool NamedViewPtrIsValid(NamedViewPtr* pointer);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern NamedViewPtr* NamedViewListIteratorDeref(std.NamedViewListIterator* iterator);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.NamedViewListIterator* NamedViewListIteratorPostIncrement(std.NamedViewListIterator* iterator, std.NamedViewListIterator* result, int dummy);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool NamedViewListIteratorNotEqual(std.NamedViewListIteratorBase* left, std.NamedViewListIteratorBase* right);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void NamedViewPropMaskPtrDestroy(NamedViewPropMaskPtr* pointer);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern NamedViewPropMask* NamedViewPropMaskPtrArrow(NamedViewPropMaskPtr* pointer);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool WideStringEquals(std.WideString* left, std.WideString* right);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlModelRef_getModelName(DgnModelRef* modelRef, char* name);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DgnModelRef* mdlView_getRootModel(int viewIndex);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void mdlModelIterator_free(DgnIndexIterator* iterator);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern dgnModelTypeExtended mdlModelItem_getExtendedModelType(DgnIndexItem* item);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern char* modelItem_getNameP(DgnIndexItem* item);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void mdlModelItem_getData(DgnIndexItem* item, int* modelId, int* modelType, int* arg3, int* arg4, double* scale);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DgnIndexItem* mdlModelIterator_getNext(DgnIndexIterator* iterator);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlSystem_getCfgVar(sbyte* value, sbyte* name, int size);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void ModelRefListDestroy(std.ModelRefList* list);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.ModelRefList* ModelRefListConstruct(std.ModelRefList* list);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DgnModelRef* mdlModelRef_getActive();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DgnModelRef* mdlModelRef_getRootParent(DgnModelRef* modelRef);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DgnFile* mdlModelRef_getDgnFile(DgnModelRef* modelRef);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DgnIndexIterator* mdlModelIterator_create(DgnFile* dgnFile);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DgnIndexItem* mdlDgnFileObj_getModelItemByID(DgnFile* dgnFile, int modelId);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int ViewInfoGetRootModelId(ViewInfo* viewInfo);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void mdlModelItem_getName(DgnIndexItem* item, char* name, int size);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern char* DgnFileGetFileName(DgnFile* dgnFile);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern MSDgnFile* ViewInfoGetDgnFile(ViewInfo* viewInfo);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern ViewInfo* NamedViewGetViewInfo(INamedView* namedView);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool NamedViewPropMaskHasChanges(NamedViewPropMask* mask);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern NamedViewPropMaskPtr* NamedViewCompare(INamedView* namedView, NamedViewPropMaskPtr* result, INamedView* other);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool TraverseNamedViews(INamedViewTraverseHandler* handler);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern WString* NamedViewGetName(INamedView* namedView);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern NamedViewCollection* NamedViewCollectionConstruct(NamedViewCollection* collection, DgnFile* dgnFile, [MarshalAs(UnmanagedType.U1)] bool flag1, [MarshalAs(UnmanagedType.U1)] bool flag2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern EditingContextPtr* EditingContextPtrConstruct(EditingContextPtr* pointer, VADEditingContext* context, [MarshalAs(UnmanagedType.U1)] bool addRef);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DgnModelRef* ViewportGetRootModel(Viewport* viewport);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern viewflags* ViewportGetViewFlags(Viewport* viewport);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern EditingContextPtr* CreateViewEditingContext(EditingContextPtr* result, int viewIndex, DgnModelRef* modelRef, Element.ViewHandler* viewHandler, viewflags* flags, DynamicViewSettings* settings);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern Element.ViewHandler* ViewportGetViewHandler(Viewport* viewport);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void* _getFiberPtrId();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void _amsg_exit(int errorCode);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern void __security_init_cookie();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void Sleep(uint milliseconds);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void ThrowModuleLoadException(string message, Exception innerException);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void ThrowModuleLoadException(string message);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void RaiseLoadFailure();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void RegisterModuleUninitializer(EventHandler handler);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void _cexit();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void terminate();

	/// <summary>
	/// The managed panel lives in a GCHandle stored 4 bytes into the native proxy. Every display
	/// style event makes the panel resynchronize with its settings, and the style argument is not
	/// used.
	/// </summary>
	internal unsafe static void DynamicViewProxyOnStyleAdded(DynamicViewPanels.DisplayStyleEventHandlerProxy* proxy, DisplayStyle* displayStyle) {
		((DynamicViewPanels.DynamicViewSettingsCommonPanel)((GCHandle)new IntPtr(*(int*)((long)proxy + 4))).Target).SynchronizeWithSettings();
	}

	internal unsafe static void DynamicViewProxyOnStyleRemoved(DynamicViewPanels.DisplayStyleEventHandlerProxy* proxy, DisplayStyle* displayStyle) {
		((DynamicViewPanels.DynamicViewSettingsCommonPanel)((GCHandle)new IntPtr(*(int*)((long)proxy + 4))).Target).SynchronizeWithSettings();
	}

	internal unsafe static void DynamicViewProxyOnStyleChanged(DynamicViewPanels.DisplayStyleEventHandlerProxy* proxy, DisplayStyle* updatedDisplayStyle) {
		((DynamicViewPanels.DynamicViewSettingsCommonPanel)((GCHandle)new IntPtr(*(int*)((long)proxy + 4))).Target).SynchronizeWithSettings();
	}

	internal unsafe static void DynamicViewProxyDestroy(DynamicViewPanels.DisplayStyleEventHandlerProxy* proxy) {
		// Frees the GCHandle at offset 4, the same slot the event callbacks read, so no events may
		// arrive after this call.
		CommonPanelRootDestroy((CommonPanelRoot*)((long)proxy + 4));
	}

	[DebuggerStepThrough]
	internal unsafe static CommonPanelRoot* CommonPanelRootConstruct(CommonPanelRoot* root) {
		*(int*)root = (int)(IntPtr)GCHandle.Alloc(null);
		return root;
	}

	[DebuggerStepThrough]
	internal unsafe static void CommonPanelRootDestroy(CommonPanelRoot* root) {
		((GCHandle)new IntPtr(*(int*)root)).Free();
		*(int*)root = 0;
	}

	[DebuggerStepThrough]
	internal unsafe static CommonPanelRoot* CommonPanelRootAssign(CommonPanelRoot* root, DynamicViewPanels.DynamicViewSettingsCommonPanel panel) {
		// Only the target is replaced; the handle stays the same, so native code keeps a valid
		// slot and never needs a new allocation.
		GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
		handle.Target = panel;
		return root;
	}

	internal unsafe static void ApplyToViewToolDestroy(Core.ApplyToViewTool* tool) {
		MstnViewToolDestroy((MstnViewTool*)tool);
	}

	internal unsafe static void ApplyToViewToolOnRemoved(Core.ApplyToViewTool* tool) {
		// The dialog is told about the tool only while it is open. The tool's own cleanup runs
		// either way.
		if (Core.ViewAttributesDialogAddIn.Instance.IsDialogOpen()) {
			Core.ViewAttributesDialogAddIn.Instance.Dialog.OnApplyToViewToolRemoved();
		}
		MstnToolOnCleanup((MstnTool*)tool);
	}

	internal unsafe static char* ScopedStringGetWide(ScopedString* scopedString) {
		// When the flag byte at offset 4 is set, no string is handed out and the caller gets null.
		if (*(byte*)((long)scopedString + 4) != 0) {
			return null;
		}
		// The wide copy is made on first use and cached at offset 16, so repeated calls return the
		// same buffer. The ANSI copy lives separately at offset 12.
		if (0 == *(int*)((long)scopedString + 16)) {
			IntPtr intPtr = Marshal.StringToHGlobalUni(StringRootGet((StringRoot*)((long)scopedString + 8)));
			*(int*)((long)scopedString + 16) = (int)intPtr;
		}
		return (char*)(*(int*)((long)scopedString + 16));
	}

	internal unsafe static string StringRootGet(StringRoot* root) {
		// Returns null if no value has been assigned yet, because the handle is created with a
		// null target.
		return (string)((GCHandle)new IntPtr(*(int*)root)).Target;
	}

	[DebuggerStepThrough]
	internal unsafe static void StringRootDestroy(StringRoot* root) {
		((GCHandle)new IntPtr(*(int*)root)).Free();
		*(int*)root = 0;
	}

	[DebuggerStepThrough]
	internal unsafe static StringRoot* StringRootConstruct(StringRoot* root) {
		*(int*)root = (int)(IntPtr)GCHandle.Alloc(null);
		return root;
	}

	[DebuggerStepThrough]
	internal unsafe static StringRoot* StringRootAssign(StringRoot* root, string value) {
		GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
		handle.Target = value;
		return root;
	}

	/// <summary>
	/// Sets every descendant, depth first, to the same state; the node passed in keeps its own
	/// state. A node with no children leaves the tree unchanged.
	/// </summary>
	internal static void SetChildNodesEnabled(Core.TriStateTreeNode node, [MarshalAs(UnmanagedType.U1)] bool isEnabled) {
		for (int i = 0; i < node.Nodes.Count; i++) {
			// Every child must be a TriStateTreeNode, or the cast throws.
			Core.TriStateTreeNode triStateTreeNode = (Core.TriStateTreeNode)node.Nodes[i];
			triStateTreeNode.SetIsEnabled(isEnabled);
			SetChildNodesEnabled(triStateTreeNode, isEnabled);
		}
	}

	/// <summary>
	/// Same layout as the dynamic-view proxy: the panel handle is at offset 4, and every event
	/// makes the panel resynchronize.
	/// </summary>
	internal unsafe static void PresentationProxyOnStyleAdded(Core.DisplayStyleEventHandlerProxy* proxy, DisplayStyle* displayStyle) {
		((Core.PresentationGroupPanel)((GCHandle)new IntPtr(*(int*)((long)proxy + 4))).Target).SynchronizeWithSettings();
	}

	internal unsafe static void PresentationProxyOnStyleRemoved(Core.DisplayStyleEventHandlerProxy* proxy, DisplayStyle* displayStyle) {
		((Core.PresentationGroupPanel)((GCHandle)new IntPtr(*(int*)((long)proxy + 4))).Target).SynchronizeWithSettings();
	}

	internal unsafe static void PresentationProxyOnStyleChanged(Core.DisplayStyleEventHandlerProxy* proxy, DisplayStyle* updatedDisplayStyle) {
		((Core.PresentationGroupPanel)((GCHandle)new IntPtr(*(int*)((long)proxy + 4))).Target).SynchronizeWithSettings();
	}

	internal unsafe static void PresentationProxyDestroy(Core.DisplayStyleEventHandlerProxy* proxy) {
		// Frees the panel handle at offset 4, so no events may reach this proxy after this call.
		PresentationPanelRootDestroy((PresentationPanelRoot*)((long)proxy + 4));
	}

	[DebuggerStepThrough]
	internal unsafe static PresentationPanelRoot* PresentationPanelRootConstruct(PresentationPanelRoot* root) {
		*(int*)root = (int)(IntPtr)GCHandle.Alloc(null);
		return root;
	}

	[DebuggerStepThrough]
	internal unsafe static void PresentationPanelRootDestroy(PresentationPanelRoot* root) {
		((GCHandle)new IntPtr(*(int*)root)).Free();
		*(int*)root = 0;
	}

	[DebuggerStepThrough]
	internal unsafe static PresentationPanelRoot* PresentationPanelRootAssign(PresentationPanelRoot* root, Core.PresentationGroupPanel panel) {
		GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
		handle.Target = panel;
		return root;
	}

	internal static void OnSelectedViewChanged(int oldViewIndex, int newViewIndex) {
		// Selection changes that happen while the dialog is closed are dropped, not queued.
		if (Core.ViewAttributesDialogAddIn.Instance.IsDialogOpen()) {
			Core.ViewAttributesDialogAddIn.Instance.Dialog.OnSelectedViewChanged(oldViewIndex, newViewIndex);
		}
	}

	internal static int CompareSeedOptionsTabPages(ViewAttributesDialogInterface.ViewSeedOptionsTabPage lhs, ViewAttributesDialogInterface.ViewSeedOptionsTabPage rhs) {
		// Ordering ignores case, so "Alpha" and "alpha" compare equal and their relative order
		// after sorting is not defined by this method.
		return string.Compare(((TabPage)lhs).Text, ((TabPage)rhs).Text, true);
	}

	internal unsafe static sbyte* ScopedStringGetAnsi(ScopedString* scopedString) {
		if (*(byte*)((long)scopedString + 4) != 0) {
			return null;
		}
		IntPtr intPtr = ScopedStringGetAnsiPointer(scopedString);
		return (sbyte*)(void*)intPtr;
	}

	internal unsafe static IntPtr ScopedStringGetAnsiPointer(ScopedString* scopedString) {
		if (*(byte*)((long)scopedString + 4) != 0) {
			return (IntPtr)0;
		}
		// The ANSI copy is made on first use and cached at offset 12. Characters that have no ANSI
		// form are converted by the marshaller's default rules.
		if (0 == *(int*)((long)scopedString + 12)) {
			IntPtr intPtr = Marshal.StringToHGlobalAnsi(StringRootGet((StringRoot*)((long)scopedString + 8)));
			*(int*)((long)scopedString + 12) = (int)intPtr;
		}
		return (IntPtr)(*(int*)((long)scopedString + 12));
	}

	internal unsafe static SavedViewsPanels.NamedViewListItem FindNamedViewListItem(WString* namedViewName, List<SavedViewsPanels.NamedViewListItem> list) {
		// The native wide string is copied into a managed string for comparison.
		string text = new string(WideStringGetChars((std.WideString*)namedViewName));
		foreach (SavedViewsPanels.NamedViewListItem item in list) {
			// Matching is exact and case-sensitive, and the first match in list order wins. Null
			// means no item has that name.
			if (item.NamedViewName == text) {
				return item;
			}
		}
		return null;
	}

	internal unsafe static void NamedViewTraverserDestroy(SavedViewsPanels.NamedViewTraverser* traverser) {
		// The list lives 4 bytes into the traverser and is destroyed in place.
		NamedViewListDestroy((std.NamedViewList*)((long)traverser + 4));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLoadPermitted() {
		// A value of uint.MaxValue means no native entry reason was recorded, and loading is
		// allowed. Reasons 0 and 1 block loading here unless a vcclrit reason is set.
		if (__native_dllmain_reason == uint.MaxValue) {
			return true;
		}
		if (__native_vcclrit_reason != uint.MaxValue) {
			return true;
		}
		return __native_dllmain_reason != 1 && __native_dllmain_reason != 0;
	}

	/// <summary>
	/// Does no work of its own. It returns 0 so it can be used as a callback, and the KeepAlive
	/// call keeps the method body from being optimized away.
	/// </summary>
	internal static unsafe int KeepAliveCallback(void* cookie) {
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsInitialization() {
		// Initialization is needed when per-process or native state exists but has not been set up
		// yet in this process; native state also requires that native startup has not begun.
		if ((HasPerProcess() && !hasPerProcess) || (HasNative() && !hasNative && __native_startup_state == __enative_startup_state.__uninitialized)) {
			return true;
		}
		return false;
	}

	internal static void ResetInitialized() {
		initialized = 0;
	}

	internal static void ResetUninitialized() {
		uninitialized = 0;
	}

	internal static void ResetIsDefaultDomain() {
		isDefaultDomain = false;
	}

	internal static void ResetPerProcessState() {
		initializedPerProcess = Progress.State.NotStarted;
	}

	internal static void ResetNativeState() {
		initializedNative = Progress.State.NotStarted;
	}

	internal static void ResetPerAppDomainState() {
		initializedPerAppDomain = Progress.State.NotStarted;
	}

	internal static void ResetVtablesState() {
		initializedVtables = Progress.State.NotStarted;
	}

	internal unsafe static void InitializeDefaultAppDomain(LanguageSupport* __that_this) {
		// If default-domain setup throws, this text becomes the message of the load exception.
		StringRootAssign((StringRoot*)__that_this, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		InitializeDefaultAppDomainCore();
	}

	[DebuggerStepThrough]
	internal unsafe static void RegisterUnloadEvents(LanguageSupport* __that_this) {
		StringRootAssign((StringRoot*)__that_this, "The C++ module failed to load during registration for the unload events.\n");
		// From here on, DomainUnload runs when the domain unloads and performs the per-domain and
		// last-domain shutdown.
		RegisterModuleUninitializer(new EventHandler(DomainUnload));
	}

	internal static void UninitializeAppDomain() {
		_app_exit_callback();
	}

	/// <summary>
	/// Order matters. The managed exit callbacks run first, then the native runtime is shut down,
	/// but only if a native shutdown was left pending. After that the startup state goes back to
	/// uninitialized so a later load can start over.
	/// </summary>
	internal unsafe static int UninitializeDefaultDomain(void* cookie) {
		_exit_callback();
		hasPerProcess = false;
		if (hasNativeShutdownPending) {
			_cexit();
			__native_startup_state = __enative_startup_state.__uninitialized;
			hasNativeShutdownPending = false;
		}
		hasNative = false;
		return 0;
	}

	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void DomainUnload(object source, EventArgs arguments) {
		// Runs only once per domain and only after initialization finished; the exchange stops a
		// second unload event from running the exit callbacks again or decrementing the domain
		// count twice.
		if (initialized != 0 && Interlocked.Exchange(ref uninitialized, 1) == 0) {
			// The last domain to unload is the one that drops the count to zero, and only that
			// domain runs the process-wide shutdown. The value is read before the per-domain
			// callbacks run.
			bool flag = Interlocked.Decrement(ref allDomainsCount) == 0;
			// Per-domain exit callbacks run before the process-wide ones, so domain-level objects
			// are gone before shared native state is torn down.
			_app_exit_callback();
			if (flag) {
				UninitializeDefaultDomainCallback();
			}
		}
	}

	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void Cleanup(LanguageSupport* __that_this, Exception innerException) {
		try {
			// Same rule as DomainUnload: only the call that brings the count to zero also shuts
			// down the process-wide state.
			bool flag = Interlocked.Decrement(ref allDomainsCount) == 0;
			UninitializeAppDomain();
			if (flag) {
				UninitializeDefaultDomainCallback();
			}
		} catch (Exception ex) {
			ThrowNestedModuleLoadException(innerException, ex);
		} catch {
			ThrowNestedModuleLoadException(innerException, null);
		}
	}

	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void Initialize(LanguageSupport* __that_this) {
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try {
			// Each later stage overwrites this text with its own, so by the time an exception is
			// caught the text already names the stage that failed.
			StringRootAssign((StringRoot*)__that_this, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			// The empty try with the increment in finally keeps a thread abort from landing
			// between the increment and setting the flag. Because of that, the flag is true
			// exactly when the count was raised, and Cleanup lowers it only in that case.
			try {
			} finally {
				Interlocked.Increment(ref allDomainsCount);
				flag = true;
			}
			InitializeCore(__that_this);
		} catch (Exception ex) {
			// The domain count is undone only if it was raised. Otherwise a failure before the
			// increment would push the count below the number of live domains.
			if (flag) {
				Cleanup(__that_this, ex);
			}
			// The message is whatever text the failing step stored last, so the exception names
			// the stage that failed.
			ThrowModuleLoadException(StringRootGet((StringRoot*)__that_this), ex);
		} catch {
			if (flag) {
				Cleanup(__that_this, null);
			}
			ThrowModuleLoadException(StringRootGet((StringRoot*)__that_this), null);
		}
	}

	internal unsafe static LanguageSupport* LanguageSupportConstruct(LanguageSupport* languageSupport) {
		StringRootConstruct((StringRoot*)languageSupport);
		return languageSupport;
	}

	internal unsafe static void LanguageSupportDestroy(LanguageSupport* languageSupport) {
		StringRootDestroy((StringRoot*)languageSupport);
	}

	[DebuggerStepThrough]
	internal unsafe static ValueType GetDomainHandle() {
		// Returns null when no handle is stored, so callers have to check the result before
		// casting.
		if (domainHandle != null) {
			return (ValueType)GCHandle.FromIntPtr(new IntPtr(domainHandle));
		}
		return null;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasDomain() {
		return GetDomainObject() != null;
	}

	[DebuggerStepThrough]
	internal unsafe static void AcquireDomain() {
		// The first acquire creates a fresh domain object and restarts the count at 0, so the
		// increment below leaves it at 1.
		if (!HasDomain()) {
			object obj = new object();
			domainHandle = null;
			SetDomainObject(obj);
			domainRefCount = 0;
		}
		domainRefCount++;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AcquireAndCheckDomain() {
		AcquireDomain();
		return HasDomain();
	}

	[DebuggerStepThrough]
	internal static void ReleaseDomain() {
		// Each acquire must be matched by exactly one release. The domain object is released only
		// when the last holder lets go, and an extra release would drive the count negative.
		domainRefCount--;
		if (domainRefCount == 0) {
			ReleaseDomainObject();
		}
	}

	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m() {
		if (AcquireAndCheckDomain() == true) {
			// 128 bytes hold 32 pointer-sized exit entries on a 4-byte-pointer build, which
			// matches the list size of 32 set below. Begin and end start equal, so the list starts
			// empty.
			IntPtr hGlobal = Marshal.AllocHGlobal(128);
			// The list start is stored encoded, so any reader has to decode it before walking the
			// entries.
			__onexitbegin_m = (delegate*<void>*)_encode_pointer(hGlobal.ToPointer());
			__onexitend_m = __onexitbegin_m;
			__exit_list_size_m = 32u;
			return 1;
		}
		// Returns 0 when no domain object could be obtained, and in that case no exit list is
		// allocated.
		return 0;
	}

	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain() {
		if (AcquireAndCheckDomain() == true) {
			// Same 128-byte, 32-entry layout as the module list, but this list holds the callbacks
			// for the app domain.
			IntPtr hGlobal = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(hGlobal.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		// Unlike _initatexit_m, this always reports success, even when no domain was acquired and
		// no list was allocated.
		return 1;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle() {
		return typeof(ThisModule).Module.ModuleHandle;
	}

	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveMethod(delegate*<void*> methodToken) {
		ModuleHandle moduleHandle = GetThisModuleHandle();
		// The value passed in is a metadata token, not a real pointer. It is resolved against this
		// module and replaced with the method's native entry address.
		return (delegate*<void*>)moduleHandle.ResolveMethodHandle((int)(void*)methodToken).GetFunctionPointer().ToPointer();
	}
}
