/*
 * Declares the native entry points the view attributes dialog calls and hosts the small managed
 * functions that native objects call back into. Most declarations target ustation.dll; three come
 * from the C runtime in MSVCR80.dll. Native proxy objects reach their managed panels through a
 * GCHandle stored as a 32-bit int at offset 4 of the proxy. A ScopedString lazily caches unmanaged
 * ANSI and wide copies of a managed string. Module start-up and teardown share the allDomainsCount
 * counter, the domain reference count and a LanguageSupport string root that records which failure
 * message a load error reports.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security;
using System.Threading;
using System.Runtime.ConstrainedExecution;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Bentley.MicroStation.WinForms.ViewAttributesDialogInterface;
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
	/// <summary>
	/// FixedAddressValueType keeps each of these statics at one address for its whole lifetime, so
	/// native code may hold a pointer to it. uninitialized is moved from 0 to 1 by DomainUnload
	/// through Interlocked.Exchange, so only the first unload notification runs teardown;
	/// ResetUninitialized returns it to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int uninitialized;
	/// <summary>
	/// Progress of the vtable setup phase; ResetVtablesState returns it to
	/// Progress.State.NotStarted.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress.State initializedVtables;
	/// <summary>
	/// ResetIsDefaultDomain clears it to false; nothing else in this class writes it.
	/// </summary>
	[FixedAddressValueType]
	internal static bool isDefaultDomain;
	/// <summary>
	/// Progress of native initialization; ResetNativeState returns it to NotStarted.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress.State initializedNative;
	/// <summary>
	/// DomainUnload does nothing while this is 0, so an unload notification that arrives before
	/// initialization finishes cannot trigger teardown. ResetInitialized sets it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int initialized;
	/// <summary>
	/// Progress of per-process initialization; ResetPerProcessState returns it to NotStarted.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress.State initializedPerProcess;
	/// <summary>
	/// Progress of per-app-domain initialization; ResetPerAppDomainState returns it to NotStarted.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress.State initializedPerAppDomain;
	/// <summary>
	/// Capacity of the app-domain exit list, counted in entries. _initatexit_app_domain sets it to
	/// 32, which matches its 128-byte buffer at 4 bytes per entry.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;
	/// <summary>
	/// Start of the app-domain exit list. It is stored in the form returned by _encode_pointer, so
	/// it has to pass through _decode_pointer before anything dereferences it.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;
	/// <summary>
	/// End of the filled part of the exit list, also stored encoded. Right after
	/// _initatexit_app_domain it equals the start, and that equality is what marks the list as
	/// empty.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;
	/// <summary>
	/// Raw GCHandle value for the domain object. A null value makes GetDomainHandle return null
	/// instead of a handle. AcquireDomain clears it before installing a new domain object.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* domainHandle;
	/// <summary>
	/// Counts AcquireDomain calls not yet matched by ReleaseDomain. It is reset to 0 whenever a new
	/// domain object is created, and the object is released when the count falls back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int domainRefCount;

	/// <summary>
	/// C runtime helper that encodes a pointer for storage; the value means nothing until
	/// _decode_pointer turns it back. The reliability contract allows calls from constrained
	/// execution regions.
	/// </summary>
	[DllImport("MSVCR80.dll", EntryPoint = "_encode_pointer", CallingConvention = CallingConvention.Cdecl)]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static unsafe extern void* _encode_pointer(void* pointer);

	/// <summary>
	/// Reverses _encode_pointer. Exit-list fields such as __onexitbegin_app_domain hold encoded
	/// values and must pass through here before they are used as addresses.
	/// </summary>
	[DllImport("MSVCR80.dll", EntryPoint = "_decode_pointer", CallingConvention = CallingConvention.Cdecl)]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static unsafe extern void* _decode_pointer(void* pointer);

	/// <summary>
	/// Returns what a null pointer looks like after encoding. An encoded slot is tested for null
	/// against this value, not against a plain null.
	/// </summary>
	[DllImport("MSVCR80.dll", EntryPoint = "_encoded_null", CallingConvention = CallingConvention.Cdecl)]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static unsafe extern void* _encoded_null();

	/// <summary>
	/// Initializes a display-style event handler in memory supplied by the caller.
	/// AddDisplayStyleEventHandler and DropDisplayStyleEventHandler take the same handler type to
	/// start and stop event delivery.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "DisplayStyleEventHandlerConstruct", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern IDisplayStyleEventHandler* DisplayStyleEventHandlerConstruct(IDisplayStyleEventHandler* handler);

	/// <summary>
	/// Finds a display style by wide-character name in one design file. SetLastError makes the
	/// runtime capture the thread's last error right after the call, readable through
	/// Marshal.GetLastWin32Error.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "FindDisplayStyleByName", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DisplayStyle* FindDisplayStyleByName(char* name, MSDgnFile* dgnFile);

	/// <summary>
	/// Sends a key-in as an ANSI string together with a task id. mdlInput_sendKeyinExtended further
	/// down takes the identical parameter list.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlInput_sendSynchronizedKeyinExtended", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void mdlInput_sendSynchronizedKeyinExtended(sbyte* keyin, int position, int source, sbyte* taskId, int queue, int arg5, int arg6);

	/// <summary>
	/// Converts wide text into an ANSI buffer that the caller supplies and sizes in bytes with
	/// bufferSize.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "MSWCharToChar", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern sbyte* MSWCharToChar(sbyte* buffer, char* text, uint bufferSize);

	/// <summary>
	/// ThisCall entries take the native object as their first argument; here the member function
	/// runs on the editing context pointer.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "EditingContextGetViewNumber", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int EditingContextGetViewNumber(VADEditingContext* context);

	/// <summary>
	/// U1 marshaling reads the native result as a one-byte bool. Default bool marshaling would read
	/// a four-byte Win32 BOOL and could pick up stale upper bytes.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "EditingContextIsViewContext", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextIsViewContext(VADEditingContext* context);

	/// <summary>
	/// Returns the style's name as a native WString pointer. WideStringGetChars turns such a
	/// pointer into characters, as FindNamedViewListItem does with named-view names.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "DisplayStyleGetName", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern WString* DisplayStyleGetName(DisplayStyle* displayStyle);

	/// <summary>
	/// Lookup by unsigned index. DisplayStyleGetIndex gives the reverse mapping but returns a
	/// signed int.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "FindDisplayStyleByIndex", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DisplayStyle* FindDisplayStyleByIndex(uint index, MSDgnFile* dgnFile);

	/// <summary>
	/// Gives the model of a context. ModelRefGetDgnFile then reaches the design file behind it, and
	/// the settings-data variant below follows the same path.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "EditingContextGetModelRef", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DgnModelRef* EditingContextGetModelRef(VADEditingContext* context);

	/// <summary>
	/// Per-settings counterpart of EditingContextGetModelRef, for a VADSettingsData entry rather
	/// than the whole context.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "SettingsDataGetModelRef", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DgnModelRef* SettingsDataGetModelRef(VADSettingsData* settings);

	[DllImport("ustation.dll", EntryPoint = "ModelRefGetDgnFile", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern MSDgnFile* ModelRefGetDgnFile(DgnModelRef* modelRef);

	/// <summary>
	/// Reports whether a settings entry is usable; returned as a one-byte bool.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "SettingsDataIsValid", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool SettingsDataIsValid(VADSettingsData* settings);

	/// <summary>
	/// Settings for the context as a whole. An indexed overload further down shares the same entry
	/// name and pairs with EditingContextGetSettingsCount.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "EditingContextGetSettingsData", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern VADSettingsData* EditingContextGetSettingsData(VADEditingContext* context);

	/// <summary>
	/// Reaches the dynamic view settings held inside one settings entry, without constructing a
	/// copy.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "SettingsDataGetDynamicViewSettings", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DynamicViewSettings* SettingsDataGetDynamicViewSettings(VADSettingsData* settings);

	/// <summary>
	/// Registers a handler for display-style add, remove and change events.
	/// DropDisplayStyleEventHandler must run before the handler's memory is released.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "AddDisplayStyleEventHandler", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void AddDisplayStyleEventHandler(IDisplayStyleEventHandler* handler);

	[DllImport("ustation.dll", EntryPoint = "DropDisplayStyleEventHandler", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void DropDisplayStyleEventHandler(IDisplayStyleEventHandler* handler);

	[DllImport("ustation.dll", EntryPoint = "delete", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void delete(void* memory);

	/// <summary>
	/// Native allocator. The @ prefix is needed because new is a C# keyword; the entry point itself
	/// is plain "new".
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "new", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void* @new(uint size);

	/// <summary>
	/// Returns the character buffer of a native wide string. FindNamedViewListItem passes it a
	/// WString pointer cast to std.WideString and copies the text up to the terminating null.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "WideStringGetChars", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern char* WideStringGetChars(std.WideString* text);

	/// <summary>
	/// Releases a WString obtained from the native side. WStringDestroy instead ends a WString that
	/// was constructed in caller memory.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "WStringRelease", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void WStringRelease(WString* text);

	[DllImport("ustation.dll", EntryPoint = "WStringDestroy", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void WStringDestroy(WString* text);

	/// <summary>
	/// Default constructor for a WString in caller memory. The overload further down builds one
	/// from a char pointer, and each construct needs a matching WStringDestroy.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "WStringConstruct", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern WString* WStringConstruct(WString* text);

	/// <summary>
	/// Read-only contexts report true; returned as a one-byte bool.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "EditingContextIsReadOnly", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextIsReadOnly(VADEditingContext* context);

	/// <summary>
	/// Tests an element against a clip volume for the given pass. The trailing flag is marshaled as
	/// one byte, like the bool result.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "ElementPassesClipVolume", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool ElementPassesClipVolume(Element.ElemHandle* element, ClipVolumePass pass, [MarshalAs(UnmanagedType.U1)] bool flag);

	/// <summary>
	/// Returns an int rather than a marshaled bool.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlModelRef_is3D", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlModelRef_is3D(DgnModelRef* modelRef);

	/// <summary>
	/// Root model of the context, as opposed to the per-context model returned by
	/// EditingContextGetModelRef.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "EditingContextGetRootModelRef", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DgnModelRef* EditingContextGetRootModelRef(VADEditingContext* context);

	/// <summary>
	/// Writes dynamic view settings into an edit element handle for a model and returns an int
	/// status.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "DynamicViewSettingsSaveToElement", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int DynamicViewSettingsSaveToElement(DynamicViewSettings* settings, Element.EditElemHandle* element, DgnModelRef* modelRef);

	/// <summary>
	/// Ends the EditElemHandle that EditElemHandleConstruct started in caller memory. The two calls
	/// bracket one use of the handle.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "EditElemHandleDestroy", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void EditElemHandleDestroy(Element.EditElemHandle* element);

	[DllImport("ustation.dll", EntryPoint = "EditElemHandleConstruct", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern Element.EditElemHandle* EditElemHandleConstruct(Element.EditElemHandle* element);

	/// <summary>
	/// Destructor and constructor for DynamicViewSettings placed in caller memory. Every construct
	/// needs one destroy.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "DynamicViewSettingsDestroy", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void DynamicViewSettingsDestroy(DynamicViewSettings* settings);

	[DllImport("ustation.dll", EntryPoint = "DynamicViewSettingsConstruct", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DynamicViewSettings* DynamicViewSettingsConstruct(DynamicViewSettings* settings);

	/// <summary>
	/// View indexes are plain ints here. mdlView_isValidIndex, mdlView_isVisible and
	/// mdlView_getMaxCount use the same index space.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlView_isActive", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int mdlView_isActive(int viewIndex);

	/// <summary>
	/// Each bool parameter carries its own U1 marshaling, so all five flags cross as single bytes
	/// in the order shown. drawMode and the model reference list follow the first flag.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "ViewManagerUpdateView", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool ViewManagerUpdateView(IViewManager* viewManager, int viewIndex, [MarshalAs(UnmanagedType.U1)] bool flag1, MstnDrawMode drawMode, DgnModelRefList* modelRefs, [MarshalAs(UnmanagedType.U1)] bool flag2, [MarshalAs(UnmanagedType.U1)] bool flag3, [MarshalAs(UnmanagedType.U1)] bool flag4, [MarshalAs(UnmanagedType.U1)] bool flag5);

	/// <summary>
	/// Resynchronizes a viewport with its view information. Both flags are single bytes and the
	/// result is an int status.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "ViewportSynchWithViewInfo", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int ViewportSynchWithViewInfo(Viewport* viewport, [MarshalAs(UnmanagedType.U1)] bool flag1, [MarshalAs(UnmanagedType.U1)] bool flag2);

	[DllImport("ustation.dll", EntryPoint = "ViewInfoGetViewNumber", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int ViewInfoGetViewNumber(ViewInfo* viewInfo);

	/// <summary>
	/// Entry to the view manager. ViewManagerGetViewport and ViewManagerGetActiveViews take its
	/// pointer as their first argument.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "GetViewManager", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern IViewManager* GetViewManager();

	/// <summary>
	/// Maps a view index to its viewport. ViewportGetViewInfo then reaches the view information for
	/// that viewport.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "ViewManagerGetViewport", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern Viewport* ViewManagerGetViewport(IViewManager* viewManager, int viewIndex);

	/// <summary>
	/// Replaces a view's dynamic settings. The Get variant below is for reading, and the ForEdit
	/// variant further down returns them for changes.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "ViewInfoSetDynamicViewSettings", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void ViewInfoSetDynamicViewSettings(ViewInfo* viewInfo, DynamicViewSettings* settings);

	[DllImport("ustation.dll", EntryPoint = "ViewInfoGetDynamicViewSettings", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DynamicViewSettings* ViewInfoGetDynamicViewSettings(ViewInfo* viewInfo);

	/// <summary>
	/// Restarts whichever command is current. mdlState_setCurrentCommandName sets the name that
	/// command shows.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlState_restartCurrentCommand", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void mdlState_restartCurrentCommand();

	/// <summary>
	/// Creates a WString from an existing one and returns a pointer to the result.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "WStringCreate", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern WString* WStringCreate(WString* text);

	[DllImport("ustation.dll", EntryPoint = "mdlState_setCurrentCommandName", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void mdlState_setCurrentCommandName(char* name);

	/// <summary>
	/// Copies a style into another design file and returns the style inside that file. Its index
	/// there may differ from the source's, which DisplayStyleGetIndex can report.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "CopyDisplayStyleToFile", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DisplayStyle* CopyDisplayStyleToFile(DisplayStyle* displayStyle, MSDgnFile* dgnFile);

	[DllImport("ustation.dll", EntryPoint = "DisplayStyleGetIndex", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int DisplayStyleGetIndex(DisplayStyle* displayStyle);

	/// <summary>
	/// Sets an undo mark, so changes made after it can be undone as one step.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlUndo_mark", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void mdlUndo_mark();

	[DllImport("ustation.dll", EntryPoint = "GetMasterDgnFile", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern MSDgnFile* GetMasterDgnFile();

	/// <summary>
	/// Returns an int; compare it with zero to test whether a view index is valid.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlView_isValidIndex", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int mdlView_isValidIndex(int viewIndex);

	/// <summary>
	/// Ends an EditingContextPtr. Arrow and Get below both yield the raw context without changing
	/// ownership of the pointer object.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "EditingContextPtrDestroy", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void EditingContextPtrDestroy(EditingContextPtr* pointer);

	[DllImport("ustation.dll", EntryPoint = "EditingContextPtrArrow", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern VADEditingContext* EditingContextPtrArrow(EditingContextPtr* pointer);

	/// <summary>
	/// Reads the view index from a button event.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "ButtonEventGetViewNumber", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern int ButtonEventGetViewNumber(MstnButtonEvent* buttonEvent);

	/// <summary>
	/// Base cleanup for a tool. ApplyToViewToolOnRemoved calls it after notifying the dialog.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "MstnToolOnCleanup", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void MstnToolOnCleanup(MstnTool* tool);

	/// <summary>
	/// Shows a command name and a prompt, both passed as wide strings.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "OutputCommandAndPrompt", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void OutputCommandAndPrompt(char* command, char* prompt);

	/// <summary>
	/// Base post-install hook of a tool, called with the tool's base pointer.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "MstnToolOnPostInstall", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void MstnToolOnPostInstall(MstnTool* tool);

	/// <summary>
	/// Releases a native object through the host.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "ReleaseNativeObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void ReleaseNativeObject(void* instance);

	/// <summary>
	/// Base view-tool destructor. ApplyToViewToolDestroy calls it directly on the derived tool's
	/// pointer.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "MstnViewToolDestroy", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void MstnViewToolDestroy(MstnViewTool* tool);

	/// <summary>
	/// Builds the base view tool in caller memory from a command id and a prompt id.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "MstnViewToolConstruct", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern MstnViewTool* MstnViewToolConstruct(MstnViewTool* tool, int commandId, int promptId);

	/// <summary>
	/// Shows a short fly-over message from a wide string.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlOutput_flyoverMsgW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void mdlOutput_flyoverMsgW(char* message);

	/// <summary>
	/// Fills a caller-supplied int array through a raw pointer, so the caller decides how large
	/// that array is.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "ViewManagerGetActiveViews", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void ViewManagerGetActiveViews(IViewManager* viewManager, int* views);

	/// <summary>
	/// Marks a viewport for redraw.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "ViewportInvalidate", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void ViewportInvalidate(Viewport* viewport);

	[DllImport("ustation.dll", EntryPoint = "mdlTentPoint_clear", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void mdlTentPoint_clear();

	/// <summary>
	/// Sets whether a HUD marker category is visible under the given dynamic view settings. The
	/// visibility flag is a single byte.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "HUDMarkerCategorySetVisible", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void HUDMarkerCategorySetVisible(HUDMarkerCategory* category, [MarshalAs(UnmanagedType.U1)] bool visible, DynamicViewSettings* settings);

	/// <summary>
	/// Viewport to view info. Most ViewInfo entries here, such as ViewInfoGetDisplayStyle and
	/// ViewInfoGetGeomInfo, start from this pointer.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "ViewportGetViewInfo", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern ViewInfo* ViewportGetViewInfo(Viewport* viewport);

	[DllImport("ustation.dll", EntryPoint = "ViewInfoGetDynamicViewSettingsForEdit", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DynamicViewSettings* ViewInfoGetDynamicViewSettingsForEdit(ViewInfo* viewInfo);

	/// <summary>
	/// Converts a WString into an ANSI buffer of bufferSize bytes that the caller owns.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "WStringToAnsi", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern sbyte* WStringToAnsi(WString* text, sbyte* buffer, int bufferSize);

	[DllImport("ustation.dll", EntryPoint = "WStringLength", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern uint WStringLength(WString* text);

	/// <summary>
	/// WString constructor that copies from a null-terminated wide string; it is paired with
	/// WStringDestroy like the default constructor above.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "WStringConstruct", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern WString* WStringConstruct(WString* text, char* value);

	/// <summary>
	/// HUD manager access. HUDManagerGetMarkerTreeRoot gives the root of its marker tree.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "GetHUDManager", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern MstnHUDManager* GetHUDManager();

	[DllImport("ustation.dll", EntryPoint = "HUDManagerGetMarkerTreeRoot", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern HUDMarkerTreeRoot* HUDManagerGetMarkerTreeRoot(MstnHUDManager* manager);

	/// <summary>
	/// Visibility of a marker tree node, judged under the given dynamic view settings.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "HUDMarkerTreeNodeIsVisible", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool HUDMarkerTreeNodeIsVisible(HUDMarkerTreeNode* node, DynamicViewSettings* settings);

	[DllImport("ustation.dll", EntryPoint = "HUDMarkerCategoryIsVisible", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool HUDMarkerCategoryIsVisible(HUDMarkerCategory* category, DynamicViewSettings* settings);

	/// <summary>
	/// Writes the category name into a caller-supplied WString.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "HUDMarkerCategoryGetName", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern WString* HUDMarkerCategoryGetName(HUDMarkerCategory* category, WString* name);

	[DllImport("ustation.dll", EntryPoint = "HUDMarkerTreeNodeGetLabel", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern char* HUDMarkerTreeNodeGetLabel(HUDMarkerTreeNode* node);

	/// <summary>
	/// Child access by unsigned index. HUDMarkerCategoryGetChildCount gives the number of children,
	/// also unsigned.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "HUDMarkerCategoryGetChild", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern HUDMarkerTreeNode* HUDMarkerCategoryGetChild(HUDMarkerCategory* category, uint index);

	/// <summary>
	/// C++ runtime dynamic cast. A nonzero isReference makes a failed cast throw instead of
	/// returning null.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "__RTDynamicCast", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void* __RTDynamicCast(void* instance, int offset, void* sourceType, void* targetType, int isReference);

	[DllImport("ustation.dll", EntryPoint = "HUDMarkerCategoryGetChildCount", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern uint HUDMarkerCategoryGetChildCount(HUDMarkerCategory* category);

	/// <summary>
	/// SendMessageW uses StdCall, the Win32 convention for window messages; the other entries here
	/// use Cdecl or ThisCall.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "SendMessageW", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int SendMessageW(HWND__* window, uint message, uint wParam, int lParam);

	/// <summary>
	/// Ends a DisplayStyleList built by DisplayStyleListConstruct.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "DisplayStyleListDestroy", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void DisplayStyleListDestroy(DisplayStyleList* list);

	/// <summary>
	/// Begin and End write iterators into caller storage. Size and At give indexed access to the
	/// same vector, with indexes from 0 up to one less than the size.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "DisplayStyleVectorBegin", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.DisplayStyleIterator* DisplayStyleVectorBegin(std.DisplayStyleVector* vector, std.DisplayStyleIterator* result);

	[DllImport("ustation.dll", EntryPoint = "DisplayStyleVectorEnd", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.DisplayStyleIterator* DisplayStyleVectorEnd(std.DisplayStyleVector* vector, std.DisplayStyleIterator* result);

	[DllImport("ustation.dll", EntryPoint = "DisplayStyleVectorSize", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern uint DisplayStyleVectorSize(std.DisplayStyleVector* vector);

	/// <summary>
	/// Returns the address of the vector slot, so one more dereference is needed to reach the
	/// DisplayStyle.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "DisplayStyleVectorAt", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern DisplayStyle** DisplayStyleVectorAt(std.DisplayStyleVector* vector, uint index);

	/// <summary>
	/// Writes the style's display name into a caller-supplied WString. DisplayStyleGetName instead
	/// returns a pointer.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "DisplayStyleGetDisplayName", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern WString* DisplayStyleGetDisplayName(DisplayStyle* displayStyle, WString* name);

	/// <summary>
	/// Checks whether a style may be applied to a viewport and writes extra detail into the
	/// validity argument.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "DisplayStyleIsValidForViewport", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool DisplayStyleIsValidForViewport(DisplayStyle* displayStyle, Viewport* viewport, DisplayStyleApplyValiditiy* validity);

	/// <summary>
	/// Reports whether a style is usable for views; returned as a one-byte bool.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "DisplayStyleIsUsableForViews", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool DisplayStyleIsUsableForViews(DisplayStyle* displayStyle);

	[DllImport("ustation.dll", EntryPoint = "DisplayStyleIsFromLibrary", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool DisplayStyleIsFromLibrary(DisplayStyle* displayStyle);

	/// <summary>
	/// Builds the list of display styles for a design file in caller memory.
	/// DisplayStyleListDestroy ends it.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "DisplayStyleListConstruct", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DisplayStyleList* DisplayStyleListConstruct(DisplayStyleList* list, MSDgnFile* dgnFile);

	/// <summary>
	/// Sends the popup-closed notice for a raw dialog item.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlDialog_rItemPopupClosedSend", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlDialog_rItemPopupClosedSend(rawitemhdr* item);

	/// <summary>
	/// Finds a child item by type and id under a parent item. mdlDialog_rItemRootGet supplies the
	/// parent for a dialog found with mdlDialog_find.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlDialog_rItemChildGetByTypeAndId", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern rawitemhdr* mdlDialog_rItemChildGetByTypeAndId(rawitemhdr* parent, int type, int id, void* ownerTask, int arg4, int arg5);

	[DllImport("ustation.dll", EntryPoint = "mdlDialog_rItemRootGet", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern rawitemhdr* mdlDialog_rItemRootGet(guidialog* dialog);

	/// <summary>
	/// View window for an index. mdlWindow_isView goes the other way, writing the index through its
	/// first argument.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlWindow_viewWindowGet", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern mswindow* mdlWindow_viewWindowGet(int viewIndex);

	[DllImport("ustation.dll", EntryPoint = "mdlWindow_isView", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlWindow_isView(int* viewIndex, mswindow* window);

	[DllImport("ustation.dll", EntryPoint = "mdlDialog_find", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern guidialog* mdlDialog_find(int dialogId, void* ownerTask);

	/// <summary>
	/// Tool restart, install and active-view-tool lookup; each works on base tool pointers.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "MstnToolRestart", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void MstnToolRestart(MstnTool* tool);

	[DllImport("ustation.dll", EntryPoint = "GetActiveViewTool", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern MstnViewTool* GetActiveViewTool();

	[DllImport("ustation.dll", EntryPoint = "MstnToolInstallTool", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern int MstnToolInstallTool(MstnTool* tool);

	/// <summary>
	/// Sets a window's width and height extent.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlWindow_extentSet", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void mdlWindow_extentSet(mswindow* window, int width, int height);

	/// <summary>
	/// Reads a view's flags into caller storage. mdlView_setFlags writes them back for the same
	/// index.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlView_getFlags", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlView_getFlags(viewflags* flags, int viewIndex);

	/// <summary>
	/// Host heap pair: a block from dlmSystem_mdlMalloc has to be freed with dlmSystem_mdlFree.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "dlmSystem_mdlFree", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void dlmSystem_mdlFree(void* memory);

	[DllImport("ustation.dll", EntryPoint = "dlmSystem_mdlMalloc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void* dlmSystem_mdlMalloc(int size);

	/// <summary>
	/// Sets the modified flag of a settings entry; SettingsDataIsModified reads it back.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "SettingsDataSetModified", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void SettingsDataSetModified(VADSettingsData* settings, [MarshalAs(UnmanagedType.U1)] bool modified);

	/// <summary>
	/// This overload of DisplayStyleApplyTo applies a style to a viewflags block. The overload
	/// further down applies it to a ViewInfo within a design file.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "DisplayStyleApplyTo", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void DisplayStyleApplyTo(DisplayStyle* displayStyle, viewflags* flags);

	/// <summary>
	/// Geometry information of a view.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "ViewInfoGetGeomInfo", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern ViewGeomInfo* ViewInfoGetGeomInfo(ViewInfo* viewInfo);

	/// <summary>
	/// Returns the presentation change mask kept by the context.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "EditingContextGetPresentationChangeMask", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern VADPresentationPanelChangeMask* EditingContextGetPresentationChangeMask(VADEditingContext* context);

	/// <summary>
	/// Indexed settings lookup, used with the count from EditingContextGetSettingsCount.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "EditingContextGetSettingsData", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern VADSettingsData* EditingContextGetSettingsData(VADEditingContext* context, uint index);

	[DllImport("ustation.dll", EntryPoint = "EditingContextGetSettingsCount", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern uint EditingContextGetSettingsCount(VADEditingContext* context);

	/// <summary>
	/// Capability check by unsigned id, returned as an int.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlCapability_isEnabled", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int mdlCapability_isEnabled(uint capability);

	/// <summary>
	/// Reports whether a model supports display styles; returned as a one-byte bool.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "ModelRefSupportsDisplayStyles", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool ModelRefSupportsDisplayStyles(DgnModelRef* modelRef);

	/// <summary>
	/// C++ exception support entries. The filter matches a native exception against a catch type,
	/// and the register/unregister pair brackets the life of a caught exception object.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "__CxxUnregisterExceptionObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void __CxxUnregisterExceptionObject(void* exceptionObject, int state);

	[DllImport("ustation.dll", EntryPoint = "__CxxQueryExceptionSize", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int __CxxQueryExceptionSize();

	[DllImport("ustation.dll", EntryPoint = "__CxxDetectRethrow", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int __CxxDetectRethrow(void* exceptionPointers);

	[DllImport("ustation.dll", EntryPoint = "__CxxRegisterExceptionObject", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int __CxxRegisterExceptionObject(void* exceptionPointers, void* storage);

	[DllImport("ustation.dll", EntryPoint = "__CxxExceptionFilter", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int __CxxExceptionFilter(void* exceptionPointers, void* type, int adjectives, void* storage);

	/// <summary>
	/// Writes flags back to a view; usually follows mdlView_getFlags for the same index.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlView_setFlags", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlView_setFlags(viewflags* flags, int viewIndex);

	/// <summary>
	/// Sets the display style index kept in dynamic view settings. The getter further down returns
	/// it.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "DynamicViewSettingsSetDisplayStyleIndex", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void DynamicViewSettingsSetDisplayStyleIndex(DynamicViewSettings* settings, int index);

	/// <summary>
	/// Active design file, as distinct from GetMasterDgnFile above.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "GetActiveDgnFile", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern MSDgnFile* GetActiveDgnFile();

	/// <summary>
	/// Applies a style to view information within a design file.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "DisplayStyleApplyTo", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void DisplayStyleApplyTo(DisplayStyle* displayStyle, ViewInfo* viewInfo, MSDgnFile* dgnFile);

	/// <summary>
	/// Returns the display style currently held by the view information.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "ViewInfoGetDisplayStyle", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DisplayStyle* ViewInfoGetDisplayStyle(ViewInfo* viewInfo);

	/// <summary>
	/// Reads the modified flag set by SettingsDataSetModified.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "SettingsDataIsModified", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool SettingsDataIsModified(VADSettingsData* settings);

	/// <summary>
	/// EditingContextHasOption1 through 27 are separate native exports with the same shape: a
	/// context pointer in, a one-byte bool out.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "EditingContextHasOption1", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption1(VADEditingContext* context);

	[DllImport("ustation.dll", EntryPoint = "EditingContextHasOption2", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption2(VADEditingContext* context);

	[DllImport("ustation.dll", EntryPoint = "EditingContextHasOption3", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption3(VADEditingContext* context);

	[DllImport("ustation.dll", EntryPoint = "EditingContextHasOption4", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption4(VADEditingContext* context);

	[DllImport("ustation.dll", EntryPoint = "EditingContextHasOption5", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption5(VADEditingContext* context);

	[DllImport("ustation.dll", EntryPoint = "EditingContextHasOption6", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption6(VADEditingContext* context);

	[DllImport("ustation.dll", EntryPoint = "EditingContextHasOption7", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption7(VADEditingContext* context);

	[DllImport("ustation.dll", EntryPoint = "EditingContextHasOption8", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption8(VADEditingContext* context);

	[DllImport("ustation.dll", EntryPoint = "EditingContextHasOption9", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption9(VADEditingContext* context);

	[DllImport("ustation.dll", EntryPoint = "EditingContextHasOption10", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption10(VADEditingContext* context);

	[DllImport("ustation.dll", EntryPoint = "EditingContextHasOption11", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption11(VADEditingContext* context);

	[DllImport("ustation.dll", EntryPoint = "EditingContextHasOption12", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption12(VADEditingContext* context);

	[DllImport("ustation.dll", EntryPoint = "EditingContextHasOption13", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption13(VADEditingContext* context);

	[DllImport("ustation.dll", EntryPoint = "EditingContextHasOption14", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption14(VADEditingContext* context);

	[DllImport("ustation.dll", EntryPoint = "EditingContextHasOption15", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption15(VADEditingContext* context);

	[DllImport("ustation.dll", EntryPoint = "EditingContextHasOption16", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption16(VADEditingContext* context);

	[DllImport("ustation.dll", EntryPoint = "EditingContextHasOption17", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption17(VADEditingContext* context);

	[DllImport("ustation.dll", EntryPoint = "EditingContextHasOption18", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption18(VADEditingContext* context);

	[DllImport("ustation.dll", EntryPoint = "EditingContextHasOption19", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption19(VADEditingContext* context);

	[DllImport("ustation.dll", EntryPoint = "EditingContextHasOption20", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption20(VADEditingContext* context);

	[DllImport("ustation.dll", EntryPoint = "EditingContextHasOption21", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption21(VADEditingContext* context);

	[DllImport("ustation.dll", EntryPoint = "EditingContextHasOption22", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption22(VADEditingContext* context);

	/// <summary>
	/// Reads the display style index from dynamic view settings; it is a signed int.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "DynamicViewSettingsGetDisplayStyleIndex", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int DynamicViewSettingsGetDisplayStyleIndex(DynamicViewSettings* settings);

	/// <summary>
	/// Returns an int rather than a marshaled bool.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlModelRef_isSheet", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlModelRef_isSheet(DgnModelRef* modelRef);

	[DllImport("ustation.dll", EntryPoint = "EditingContextHasOption23", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption23(VADEditingContext* context);

	/// <summary>
	/// Returns a pointer to the settings entry's view flags, without making a copy.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "SettingsDataGetViewFlags", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern viewflags* SettingsDataGetViewFlags(VADSettingsData* settings);

	[DllImport("ustation.dll", EntryPoint = "render_getMptoolsTaskId", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern mdlDesc* render_getMptoolsTaskId();

	[DllImport("ustation.dll", EntryPoint = "EditingContextHasOption24", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption24(VADEditingContext* context);

	/// <summary>
	/// Iterator protocol for model reference lists: Begin and End fill caller iterators, then
	/// NotEqual, Deref and Increment walk the list.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "ModelRefListIteratorDeref", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern DgnModelRef** ModelRefListIteratorDeref(std.ModelRefListIteratorBase* iterator);

	[DllImport("ustation.dll", EntryPoint = "ModelRefListIteratorIncrement", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.ModelRefListIteratorBase* ModelRefListIteratorIncrement(std.ModelRefListIteratorBase* iterator);

	/// <summary>
	/// Returns the raw context like EditingContextPtrArrow and leaves ownership with the pointer
	/// object.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "EditingContextPtrGet", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern VADEditingContext* EditingContextPtrGet(EditingContextPtr* pointer);

	/// <summary>
	/// Setters for numbered options on a context; each value is marshaled as one byte.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "EditingContextSetOption1", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void EditingContextSetOption1(VADEditingContext* context, [MarshalAs(UnmanagedType.U1)] bool value);

	/// <summary>
	/// Updates a reference from a saved view.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlRefFile_updateFromSavedView", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void mdlRefFile_updateFromSavedView(referenceFile* reference);

	[DllImport("ustation.dll", EntryPoint = "ModelRefListIteratorNotEqual", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool ModelRefListIteratorNotEqual(std.ModelRefListIteratorBase* left, std.ModelRefListIteratorBase* right);

	[DllImport("ustation.dll", EntryPoint = "ModelRefListBegin", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.ModelRefListIterator* ModelRefListBegin(std.ModelRefList* list, std.ModelRefListIterator* result);

	[DllImport("ustation.dll", EntryPoint = "ModelRefListEnd", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.ModelRefListIterator* ModelRefListEnd(std.ModelRefList* list, std.ModelRefListIterator* result);

	/// <summary>
	/// Position of a model reference within a list.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "DgnModelRefListIndexOf", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern int DgnModelRefListIndexOf(DgnModelRefList* list, DgnModelRef* modelRef);

	[DllImport("ustation.dll", EntryPoint = "EditingContextSetOption2", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void EditingContextSetOption2(VADEditingContext* context, [MarshalAs(UnmanagedType.U1)] bool value);

	[DllImport("ustation.dll", EntryPoint = "EditingContextSetOption3", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void EditingContextSetOption3(VADEditingContext* context, [MarshalAs(UnmanagedType.U1)] bool value);

	/// <summary>
	/// Builds a reference editing context into caller storage for a model and a model list.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "CreateReferenceEditingContext", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern EditingContextPtr* CreateReferenceEditingContext(EditingContextPtr* result, DgnModelRef* modelRef, [MarshalAs(UnmanagedType.U1)] bool flag, DgnModelRefList* modelRefs);

	/// <summary>
	/// Model list lifecycle: create and free take the address of the list pointer, while add takes
	/// the list itself.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlModelRefList_free", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlModelRefList_free(DgnModelRefList** list);

	[DllImport("ustation.dll", EntryPoint = "mdlModelRefList_add", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlModelRefList_add(DgnModelRefList* list, DgnModelRef* modelRef);

	[DllImport("ustation.dll", EntryPoint = "mdlModelRefList_create", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlModelRefList_create(DgnModelRefList** list);

	/// <summary>
	/// Reads a named reference parameter into untyped storage. Its size must match what
	/// parameterName denotes, and mdlRefFile_setParameters writes one back the same way.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlRefFile_getParameters", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlRefFile_getParameters(void* parameter, int parameterName, DgnModelRef* modelRef);

	[DllImport("ustation.dll", EntryPoint = "mdlRefFile_setParameters", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlRefFile_setParameters(void* parameter, int parameterName, DgnModelRef* modelRef);

	/// <summary>
	/// Reference file information for a model.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlRefFile_getInfo", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern referenceFile* mdlRefFile_getInfo(DgnModelRef* modelRef);

	/// <summary>
	/// View handler of a settings entry. ViewHandlerApplySettings applies flags and dynamic
	/// settings through that handler.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "SettingsDataGetViewHandler", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern Element.ViewHandler* SettingsDataGetViewHandler(VADSettingsData* settings);

	[DllImport("ustation.dll", EntryPoint = "ViewHandlerApplySettings", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void ViewHandlerApplySettings(Element.ViewHandler* viewHandler, DgnModelRef* modelRef, viewflags* flags, DynamicViewSettings* settings);

	/// <summary>
	/// Upper bound on the number of views.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlView_getMaxCount", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int mdlView_getMaxCount();

	/// <summary>
	/// Reference file behind a model. mdlRefFile_getRefParameters reads parameters from it.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "ModelRefGetReferenceFile", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern referenceFile* ModelRefGetReferenceFile(DgnModelRef* modelRef);

	[DllImport("ustation.dll", EntryPoint = "mdlRefFile_getRefParameters", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlRefFile_getRefParameters(void* parameter, int parameterName, referenceFile* reference);

	[DllImport("ustation.dll", EntryPoint = "EditingContextHasOption25", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption25(VADEditingContext* context);

	/// <summary>
	/// Installs a host callback by function type and returns a pointer.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlSystem_setFunction", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void* mdlSystem_setFunction(int functionType, void* function);

	[DllImport("ustation.dll", EntryPoint = "EditingContextHasOption26", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption26(VADEditingContext* context);

	/// <summary>
	/// Takes no arguments and returns a one-byte bool.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "IsFeatureAvailable", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern bool IsFeatureAvailable();

	[DllImport("ustation.dll", EntryPoint = "EditingContextHasOption27", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool EditingContextHasOption27(VADEditingContext* context);

	/// <summary>
	/// Vector of reference synch options: construct and destroy in caller memory, PushBack appends,
	/// and At indexes.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "ReferenceSynchOptionVectorConstruct", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.ReferenceSynchOptionVector* ReferenceSynchOptionVectorConstruct(std.ReferenceSynchOptionVector* vector);

	[DllImport("ustation.dll", EntryPoint = "ReferenceSynchOptionVectorDestroy", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void ReferenceSynchOptionVectorDestroy(std.ReferenceSynchOptionVector* vector);

	[DllImport("ustation.dll", EntryPoint = "ReferenceSynchOptionVectorAt", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern ReferenceSynchOption* ReferenceSynchOptionVectorAt(std.ReferenceSynchOptionVector* vector, uint index);

	[DllImport("ustation.dll", EntryPoint = "ReferenceSynchOptionVectorPushBack", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void ReferenceSynchOptionVectorPushBack(std.ReferenceSynchOptionVector* vector, ReferenceSynchOption* option);

	/// <summary>
	/// Copies the state of one context into another.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "EditingContextCopyFrom", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void EditingContextCopyFrom(VADEditingContext* context, VADEditingContext* source);

	/// <summary>
	/// Set and get for the current application descriptor.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlSystem_setCurrMdlDesc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern mdlDesc* mdlSystem_setCurrMdlDesc(mdlDesc* descriptor);

	[DllImport("ustation.dll", EntryPoint = "mdlSystem_getCurrMdlDesc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern mdlDesc* mdlSystem_getCurrMdlDesc();

	/// <summary>
	/// Updates a single view by index.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlView_updateSingle", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int mdlView_updateSingle(int viewIndex);

	/// <summary>
	/// Synchronizes dialog synonyms for a given id.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlDialog_synonymsSynch", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlDialog_synonymsSynch(uint synonymId, int arg1, void* ownerTask);

	/// <summary>
	/// Synchronizes a view with the host's control block.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlView_synchWithTCB", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void mdlView_synchWithTCB(int viewIndex);

	/// <summary>
	/// Marks lighting as modified and returns an unsigned value.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "light_markModified", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern uint light_markModified();

	/// <summary>
	/// Sends a message-center entry with a priority, a brief and a detailed text.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlOutput_messageCenterExW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlOutput_messageCenterExW(int priority, char* brief, char* detailed, int openAlert, int arg4);

	/// <summary>
	/// Returns an int for visibility of a view.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlView_isVisible", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int mdlView_isVisible(int viewIndex);

	/// <summary>
	/// Index of the selected view.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlWindow_getSelectedViewIndex", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern int mdlWindow_getSelectedViewIndex();

	/// <summary>
	/// Looks up an application descriptor by task id.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlSystem_findMdlDesc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern mdlDesc* mdlSystem_findMdlDesc(sbyte* taskId);

	/// <summary>
	/// Wide string list: construct and destroy in caller memory, iterate with Begin, End, NotEqual,
	/// Deref and Increment, and use Clear and Sort in place.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "WStringListConstruct", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.WStringList* WStringListConstruct(std.WStringList* list);

	[DllImport("ustation.dll", EntryPoint = "WStringListDestroy", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void WStringListDestroy(std.WStringList* list);

	[DllImport("ustation.dll", EntryPoint = "WStringListIteratorDeref", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern WString* WStringListIteratorDeref(std.WStringListIteratorBase* iterator);

	[DllImport("ustation.dll", EntryPoint = "WStringListIteratorIncrement", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.WStringListIteratorBase* WStringListIteratorIncrement(std.WStringListIteratorBase* iterator);

	[DllImport("ustation.dll", EntryPoint = "WStringListIteratorNotEqual", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool WStringListIteratorNotEqual(std.WStringListIteratorBase* left, std.WStringListIteratorBase* right);

	/// <summary>
	/// Non-synchronized key-in with the same parameter list as
	/// mdlInput_sendSynchronizedKeyinExtended.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlInput_sendKeyinExtended", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void mdlInput_sendKeyinExtended(sbyte* keyin, int position, int source, sbyte* taskId, int queue, int arg5, int arg6);

	/// <summary>
	/// List models: create with a column count, read rows by index up to mdlListModel_getRowCount,
	/// then cells by index. destroyValues decides whether cell values are freed as well.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlListModel_destroy", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlListModel_destroy(listModel* model, int destroyValues);

	[DllImport("ustation.dll", EntryPoint = "mdlListCell_getStringValueW2", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern char* mdlListCell_getStringValueW2(listCell* cell);

	[DllImport("ustation.dll", EntryPoint = "mdlListRow_getCellAtIndex", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern listCell* mdlListRow_getCellAtIndex(listRow* row, int index);

	[DllImport("ustation.dll", EntryPoint = "mdlListModel_getRowAtIndex", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern listRow* mdlListModel_getRowAtIndex(listModel* model, int index);

	[DllImport("ustation.dll", EntryPoint = "mdlListModel_getRowCount", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlListModel_getRowCount(listModel* model);

	/// <summary>
	/// Sorts a list model by column; the ascending flag is a single byte.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "ListModelSortByColumn", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int ListModelSortByColumn(listModel* model, int column, [MarshalAs(UnmanagedType.U1)] bool ascending);

	[DllImport("ustation.dll", EntryPoint = "mdlListModel_create", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern listModel* mdlListModel_create(int columnCount);

	[DllImport("ustation.dll", EntryPoint = "WStringListClear", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void WStringListClear(std.WStringList* list);

	[DllImport("ustation.dll", EntryPoint = "WStringListBegin", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.WStringListIterator* WStringListBegin(std.WStringList* list, std.WStringListIterator* result);

	[DllImport("ustation.dll", EntryPoint = "WStringListEnd", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.WStringListIterator* WStringListEnd(std.WStringList* list, std.WStringListIterator* result);

	[DllImport("ustation.dll", EntryPoint = "WStringListSort", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void WStringListSort(std.WStringList* list);

	/// <summary>
	/// Getter writes into a caller char buffer. The setter takes a WString and returns a
	/// BentleyStatus, and the description and view name below follow the same scheme.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "DynamicViewSettingsGetName", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void DynamicViewSettingsGetName(DynamicViewSettings* settings, char* name);

	[DllImport("ustation.dll", EntryPoint = "DynamicViewSettingsSetName", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern BentleyStatus DynamicViewSettingsSetName(DynamicViewSettings* settings, WString* name);

	[DllImport("ustation.dll", EntryPoint = "DynamicViewSettingsGetDescription", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void DynamicViewSettingsGetDescription(DynamicViewSettings* settings, char* description);

	[DllImport("ustation.dll", EntryPoint = "DynamicViewSettingsSetDescription", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern BentleyStatus DynamicViewSettingsSetDescription(DynamicViewSettings* settings, WString* description);

	[DllImport("ustation.dll", EntryPoint = "ViewInfoGetName", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void ViewInfoGetName(ViewInfo* viewInfo, char* name);

	[DllImport("ustation.dll", EntryPoint = "ViewInfoSetName", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern BentleyStatus ViewInfoSetName(ViewInfo* viewInfo, WString* name);

	/// <summary>
	/// Lexicographic comparison of two wide strings.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlString_lexicographicCompareW", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlString_lexicographicCompareW(char* left, char* right);

	/// <summary>
	/// Named-view user preferences.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlView_getNamedViewUserPrefs", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern namedVwUserPrefs* mdlView_getNamedViewUserPrefs();

	/// <summary>
	/// Builds a named-view traverse handler in caller memory. TraverseNamedViews walks named views
	/// through such a handler.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "NamedViewTraverseHandlerConstruct", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern INamedViewTraverseHandler* NamedViewTraverseHandlerConstruct(INamedViewTraverseHandler* handler);

	/// <summary>
	/// Named view list: construct and destroy in caller memory, Begin and End iterators, PushBack
	/// of NamedViewPtr.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "NamedViewListConstruct", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.NamedViewList* NamedViewListConstruct(std.NamedViewList* list);

	[DllImport("ustation.dll", EntryPoint = "NamedViewListDestroy", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void NamedViewListDestroy(std.NamedViewList* list);

	[DllImport("ustation.dll", EntryPoint = "NamedViewListBegin", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.NamedViewListIterator* NamedViewListBegin(std.NamedViewList* list, std.NamedViewListIterator* result);

	[DllImport("ustation.dll", EntryPoint = "NamedViewListEnd", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.NamedViewListIterator* NamedViewListEnd(std.NamedViewList* list, std.NamedViewListIterator* result);

	[DllImport("ustation.dll", EntryPoint = "NamedViewListPushBack", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void NamedViewListPushBack(std.NamedViewList* list, NamedViewPtr* namedView);

	/// <summary>
	/// Ends a NamedViewCollection built with NamedViewCollectionConstruct.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "NamedViewCollectionDestroy", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void NamedViewCollectionDestroy(NamedViewCollection* collection);

	/// <summary>
	/// Wraps an INamedView. The addRef flag decides whether the pointer takes its own reference;
	/// the copy overload below builds from another pointer.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "NamedViewPtrConstruct", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern NamedViewPtr* NamedViewPtrConstruct(NamedViewPtr* pointer, INamedView* namedView, [MarshalAs(UnmanagedType.U1)] bool addRef);

	[DllImport("ustation.dll", EntryPoint = "NamedViewPtrConstruct", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern NamedViewPtr* NamedViewPtrConstruct(NamedViewPtr* pointer, NamedViewPtr* source);

	/// <summary>
	/// Ends a NamedViewPtr. Get, Arrow and Deref all return the raw view without changing the
	/// pointer.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "NamedViewPtrDestroy", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void NamedViewPtrDestroy(NamedViewPtr* pointer);

	[DllImport("ustation.dll", EntryPoint = "NamedViewPtrGet", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern INamedView* NamedViewPtrGet(NamedViewPtr* pointer);

	[DllImport("ustation.dll", EntryPoint = "NamedViewPtrArrow", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern INamedView* NamedViewPtrArrow(NamedViewPtr* pointer);

	[DllImport("ustation.dll", EntryPoint = "NamedViewPtrDeref", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern INamedView* NamedViewPtrDeref(NamedViewPtr* pointer);

	/// <summary>
	/// Reports whether the pointer holds a view.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "NamedViewPtrIsValid", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool NamedViewPtrIsValid(NamedViewPtr* pointer);

	[DllImport("ustation.dll", EntryPoint = "NamedViewListIteratorDeref", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern NamedViewPtr* NamedViewListIteratorDeref(std.NamedViewListIterator* iterator);

	/// <summary>
	/// Post-increment writes the iterator's old position into result; dummy only selects the
	/// postfix form.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "NamedViewListIteratorPostIncrement", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.NamedViewListIterator* NamedViewListIteratorPostIncrement(std.NamedViewListIterator* iterator, std.NamedViewListIterator* result, int dummy);

	[DllImport("ustation.dll", EntryPoint = "NamedViewListIteratorNotEqual", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool NamedViewListIteratorNotEqual(std.NamedViewListIteratorBase* left, std.NamedViewListIteratorBase* right);

	/// <summary>
	/// Property mask pointer: destroy ends it and Arrow reaches the mask for
	/// NamedViewPropMaskHasChanges.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "NamedViewPropMaskPtrDestroy", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void NamedViewPropMaskPtrDestroy(NamedViewPropMaskPtr* pointer);

	[DllImport("ustation.dll", EntryPoint = "NamedViewPropMaskPtrArrow", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern NamedViewPropMask* NamedViewPropMaskPtrArrow(NamedViewPropMaskPtr* pointer);

	/// <summary>
	/// Equality of two native wide strings; returned as a one-byte bool.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "WideStringEquals", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool WideStringEquals(std.WideString* left, std.WideString* right);

	/// <summary>
	/// Writes a model's name into a caller char buffer.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlModelRef_getModelName", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlModelRef_getModelName(DgnModelRef* modelRef, char* name);

	/// <summary>
	/// Root model of a view by index.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlView_getRootModel", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DgnModelRef* mdlView_getRootModel(int viewIndex);

	/// <summary>
	/// Model iteration: mdlModelIterator_create over a design file, mdlModelIterator_getNext per
	/// item, mdlModelIterator_free at the end.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlModelIterator_free", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void mdlModelIterator_free(DgnIndexIterator* iterator);

	[DllImport("ustation.dll", EntryPoint = "mdlModelItem_getExtendedModelType", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern dgnModelTypeExtended mdlModelItem_getExtendedModelType(DgnIndexItem* item);

	[DllImport("ustation.dll", EntryPoint = "modelItem_getNameP", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern char* modelItem_getNameP(DgnIndexItem* item);

	/// <summary>
	/// Item data goes out through separate pointers for id, type, two ints and a scale.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlModelItem_getData", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void mdlModelItem_getData(DgnIndexItem* item, int* modelId, int* modelType, int* arg3, int* arg4, double* scale);

	[DllImport("ustation.dll", EntryPoint = "mdlModelIterator_getNext", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DgnIndexItem* mdlModelIterator_getNext(DgnIndexIterator* iterator);

	/// <summary>
	/// Reads a configuration variable by name into an ANSI buffer limited to size.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlSystem_getCfgVar", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int mdlSystem_getCfgVar(sbyte* value, sbyte* name, int size);

	/// <summary>
	/// Model reference list in caller memory: construct, iterate, destroy.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "ModelRefListDestroy", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void ModelRefListDestroy(std.ModelRefList* list);

	[DllImport("ustation.dll", EntryPoint = "ModelRefListConstruct", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern std.ModelRefList* ModelRefListConstruct(std.ModelRefList* list);

	/// <summary>
	/// Active model and its root parent. mdlModelRef_getDgnFile reaches the design file used by the
	/// model iterator.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlModelRef_getActive", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DgnModelRef* mdlModelRef_getActive();

	[DllImport("ustation.dll", EntryPoint = "mdlModelRef_getRootParent", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DgnModelRef* mdlModelRef_getRootParent(DgnModelRef* modelRef);

	[DllImport("ustation.dll", EntryPoint = "mdlModelRef_getDgnFile", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DgnFile* mdlModelRef_getDgnFile(DgnModelRef* modelRef);

	[DllImport("ustation.dll", EntryPoint = "mdlModelIterator_create", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DgnIndexIterator* mdlModelIterator_create(DgnFile* dgnFile);

	/// <summary>
	/// Finds a model item by id. ViewInfoGetRootModelId supplies such an id for a view.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlDgnFileObj_getModelItemByID", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DgnIndexItem* mdlDgnFileObj_getModelItemByID(DgnFile* dgnFile, int modelId);

	[DllImport("ustation.dll", EntryPoint = "ViewInfoGetRootModelId", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern int ViewInfoGetRootModelId(ViewInfo* viewInfo);

	/// <summary>
	/// Writes an item's name into a caller char buffer of the given size.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "mdlModelItem_getName", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern void mdlModelItem_getName(DgnIndexItem* item, char* name, int size);

	/// <summary>
	/// Returns the name of a design file.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "DgnFileGetFileName", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern char* DgnFileGetFileName(DgnFile* dgnFile);

	/// <summary>
	/// Design file of the view information.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "ViewInfoGetDgnFile", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern MSDgnFile* ViewInfoGetDgnFile(ViewInfo* viewInfo);

	/// <summary>
	/// View information of a named view.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "NamedViewGetViewInfo", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern ViewInfo* NamedViewGetViewInfo(INamedView* namedView);

	[DllImport("ustation.dll", EntryPoint = "NamedViewPropMaskHasChanges", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool NamedViewPropMaskHasChanges(NamedViewPropMask* mask);

	/// <summary>
	/// Compares two named views and writes a mask pointer into result. NamedViewPropMaskHasChanges
	/// reports whether any property differs.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "NamedViewCompare", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern NamedViewPropMaskPtr* NamedViewCompare(INamedView* namedView, NamedViewPropMaskPtr* result, INamedView* other);

	[DllImport("ustation.dll", EntryPoint = "TraverseNamedViews", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	public static unsafe extern bool TraverseNamedViews(INamedViewTraverseHandler* handler);

	[DllImport("ustation.dll", EntryPoint = "NamedViewGetName", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern WString* NamedViewGetName(INamedView* namedView);

	/// <summary>
	/// Builds a named view collection for a design file in caller memory, with two one-byte flags.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "NamedViewCollectionConstruct", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern NamedViewCollection* NamedViewCollectionConstruct(NamedViewCollection* collection, DgnFile* dgnFile, [MarshalAs(UnmanagedType.U1)] bool flag1, [MarshalAs(UnmanagedType.U1)] bool flag2);

	/// <summary>
	/// Wraps a raw context in an EditingContextPtr; addRef decides whether a new reference is
	/// taken.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "EditingContextPtrConstruct", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern EditingContextPtr* EditingContextPtrConstruct(EditingContextPtr* pointer, VADEditingContext* context, [MarshalAs(UnmanagedType.U1)] bool addRef);

	/// <summary>
	/// Viewport accessors for root model, flags and view handler. CreateViewEditingContext takes
	/// those same kinds of values.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "ViewportGetRootModel", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern DgnModelRef* ViewportGetRootModel(Viewport* viewport);

	[DllImport("ustation.dll", EntryPoint = "ViewportGetViewFlags", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern viewflags* ViewportGetViewFlags(Viewport* viewport);

	/// <summary>
	/// Builds a view editing context into caller storage from a view index, model, view handler,
	/// flags and dynamic settings.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "CreateViewEditingContext", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static unsafe extern EditingContextPtr* CreateViewEditingContext(EditingContextPtr* result, int viewIndex, DgnModelRef* modelRef, Element.ViewHandler* viewHandler, viewflags* flags, DynamicViewSettings* settings);

	[DllImport("ustation.dll", EntryPoint = "ViewportGetViewHandler", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern Element.ViewHandler* ViewportGetViewHandler(Viewport* viewport);

	/// <summary>
	/// Returns an identifier of the current fiber.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "_getFiberPtrId", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static unsafe extern void* _getFiberPtrId();

	/// <summary>
	/// Module load and exit helpers. ThrowModuleLoadException serves Initialize,
	/// ThrowNestedModuleLoadException serves Cleanup, RegisterModuleUninitializer serves
	/// RegisterUnloadEvents and _cexit serves UninitializeDefaultDomain.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "_amsg_exit", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void _amsg_exit(int errorCode);

	[DllImport("ustation.dll", EntryPoint = "__security_init_cookie", CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern void __security_init_cookie();

	/// <summary>
	/// Sleep is StdCall and measured in milliseconds.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "Sleep", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void Sleep(uint milliseconds);

	[DllImport("ustation.dll", EntryPoint = "ThrowModuleLoadException", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void ThrowModuleLoadException(string message, Exception innerException);

	[DllImport("ustation.dll", EntryPoint = "ThrowModuleLoadException", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void ThrowModuleLoadException(string message);

	[DllImport("ustation.dll", EntryPoint = "RaiseLoadFailure", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void RaiseLoadFailure();

	[DllImport("ustation.dll", EntryPoint = "ThrowNestedModuleLoadException", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException);

	/// <summary>
	/// Registers an EventHandler that runs when the module is uninitialized.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "RegisterModuleUninitializer", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void RegisterModuleUninitializer(EventHandler handler);

	[DllImport("ustation.dll", EntryPoint = "_cexit", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void _cexit();

	/// <summary>
	/// Filter for unwinding native frames; it receives the exception pointers.
	/// </summary>
	[DllImport("ustation.dll", EntryPoint = "__FrameUnwindFilter", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* exceptionPointers);

	[DllImport("ustation.dll", EntryPoint = "terminate", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	public static extern void terminate();

	/// <summary>
	/// The int at offset 4 of the proxy is a GCHandle placed there by CommonPanelRootAssign, and
	/// its target is the common panel. A new style triggers a full SynchronizeWithSettings, and the
	/// style pointer is never read. If the handle still has the null target from
	/// CommonPanelRootConstruct, the call throws NullReferenceException, so Assign has to run
	/// before any event can reach the proxy.
	/// </summary>
	internal unsafe static void DynamicViewProxyOnStyleAdded(DynamicViewPanels.DisplayStyleEventHandlerProxy* proxy, DisplayStyle* displayStyle) {
		((DynamicViewPanels.DynamicViewSettingsCommonPanel)((GCHandle)new IntPtr(*(int*)((long)proxy + 4))).Target).SynchronizeWithSettings();
	}

	/// <summary>
	/// Removal is handled like addition: the panel rereads all settings instead of dropping one
	/// entry, so it needs no record of which style disappeared.
	/// </summary>
	internal unsafe static void DynamicViewProxyOnStyleRemoved(DynamicViewPanels.DisplayStyleEventHandlerProxy* proxy, DisplayStyle* displayStyle) {
		((DynamicViewPanels.DynamicViewSettingsCommonPanel)((GCHandle)new IntPtr(*(int*)((long)proxy + 4))).Target).SynchronizeWithSettings();
	}

	/// <summary>
	/// A changed style also just resynchronizes the panel and ignores updatedDisplayStyle. All
	/// three callbacks have the same effect and differ only in which native event fires them.
	/// </summary>
	internal unsafe static void DynamicViewProxyOnStyleChanged(DynamicViewPanels.DisplayStyleEventHandlerProxy* proxy, DisplayStyle* updatedDisplayStyle) {
		((DynamicViewPanels.DynamicViewSettingsCommonPanel)((GCHandle)new IntPtr(*(int*)((long)proxy + 4))).Target).SynchronizeWithSettings();
	}

	/// <summary>
	/// Frees the GCHandle at offset 4 and zeroes that word, so the panel can be collected. No
	/// further callbacks may reach the proxy afterwards, because converting the zero handle back to
	/// a GCHandle throws.
	/// </summary>
	internal unsafe static void DynamicViewProxyDestroy(DynamicViewPanels.DisplayStyleEventHandlerProxy* proxy) {
		CommonPanelRootDestroy((CommonPanelRoot*)((long)proxy + 4));
	}

	/// <summary>
	/// Allocates a normal GCHandle with no target and stores its value as a 32-bit int in the first
	/// word of root. The handle exists from construction on, so CommonPanelRootAssign only has to
	/// change its target. Each construct needs exactly one CommonPanelRootDestroy, or the handle is
	/// never freed.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static CommonPanelRoot* CommonPanelRootConstruct(CommonPanelRoot* root) {
		*(int*)root = (int)(IntPtr)GCHandle.Alloc(null);
		// Returns the same pointer it was given, so construction can be chained.
		return root;
	}

	/// <summary>
	/// Frees the handle stored in root and writes 0 back. A second destroy on the same root would
	/// convert IntPtr.Zero to a GCHandle, which throws InvalidOperationException.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void CommonPanelRootDestroy(CommonPanelRoot* root) {
		((GCHandle)new IntPtr(*(int*)root)).Free();
		*(int*)root = 0;
	}

	/// <summary>
	/// Points the existing handle at panel without allocating a new one. Because the handle is a
	/// normal one, the panel stays reachable from native memory until the root is destroyed, even
	/// when no managed reference to it remains.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static CommonPanelRoot* CommonPanelRootAssign(CommonPanelRoot* root, DynamicViewPanels.DynamicViewSettingsCommonPanel panel) {
		// GCHandle is a struct, but setting Target on this copy updates the shared handle slot, so
		// every reader of the stored int sees the new panel.
		GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
		handle.Target = panel;
		return root;
	}

	/// <summary>
	/// The ApplyToViewTool pointer is passed straight to the base view-tool destructor, so the
	/// tool's memory must begin with its MstnViewTool part.
	/// </summary>
	internal unsafe static void ApplyToViewToolDestroy(Core.ApplyToViewTool* tool) {
		MstnViewToolDestroy((MstnViewTool*)tool);
	}

	/// <summary>
	/// An open dialog is told first that the tool is going away. When the dialog is closed, that
	/// step is skipped, but the base cleanup still runs in both cases.
	/// </summary>
	internal unsafe static void ApplyToViewToolOnRemoved(Core.ApplyToViewTool* tool) {
		if (Core.ViewAttributesDialogAddIn.Instance.IsDialogOpen()) {
			Core.ViewAttributesDialogAddIn.Instance.Dialog.OnApplyToViewToolRemoved();
		}
		// Runs after the dialog notification, so OnApplyToViewToolRemoved executes before the base
		// cleanup has happened.
		MstnToolOnCleanup((MstnTool*)tool);
	}

	/// <summary>
	/// Layout read here: a flag byte at offset 4, the StringRoot handle at 8, the cached ANSI
	/// buffer at 12 and the cached wide buffer at 16. A nonzero flag makes the function return null
	/// and leaves both caches untouched.
	/// </summary>
	internal unsafe static char* ScopedStringGetWide(ScopedString* scopedString) {
		if (*(byte*)((long)scopedString + 4) != 0) {
			return null;
		}
		// Zero in the wide slot means no copy exists yet. The string is copied once and the
		// address is kept, so later calls return the same buffer even if the root's target changes
		// in between. A null string makes Marshal.StringToHGlobalUni return zero, so the slot
		// stays 0 and each call returns null.
		if (0 == *(int*)((long)scopedString + 16)) {
			// The buffer comes from the process heap via Marshal.StringToHGlobalUni, so whatever
			// code releases it must use Marshal.FreeHGlobal.
			IntPtr buffer = Marshal.StringToHGlobalUni(StringRootGet((StringRoot*)((long)scopedString + 8)));
			*(int*)((long)scopedString + 16) = (int)buffer;
		}
		// The cached address is stored and read back as a 32-bit int.
		return (char*)(*(int*)((long)scopedString + 16));
	}

	/// <summary>
	/// Reads the handle's target and casts it to string. A null target, as left by
	/// StringRootConstruct, yields null; a target that is not a string throws InvalidCastException.
	/// </summary>
	internal unsafe static string StringRootGet(StringRoot* root) {
		return (string)((GCHandle)new IntPtr(*(int*)root)).Target;
	}

	/// <summary>
	/// Frees the handle and zeroes the word, after which the string can be collected; a second
	/// destroy would throw.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void StringRootDestroy(StringRoot* root) {
		((GCHandle)new IntPtr(*(int*)root)).Free();
		*(int*)root = 0;
	}

	/// <summary>
	/// Same pattern as CommonPanelRootConstruct: a normal GCHandle with no target, stored as a
	/// 32-bit int in the first word.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static StringRoot* StringRootConstruct(StringRoot* root) {
		*(int*)root = (int)(IntPtr)GCHandle.Alloc(null);
		return root;
	}

	/// <summary>
	/// Retargets the existing handle to value. Initialize, InitializeDefaultAppDomain and
	/// RegisterUnloadEvents write messages into the LanguageSupport root this way, and Initialize
	/// reports whichever message is stored when a failure reaches it.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static StringRoot* StringRootAssign(StringRoot* root, string value) {
		// As with the panel root, setting Target on the struct copy updates the shared handle
		// slot.
		GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
		handle.Target = value;
		return root;
	}

	/// <summary>
	/// Walks the subtree depth-first and gives every descendant the same enabled state; node itself
	/// keeps its state. For a node with children A and B where A has a child A1, the order is A,
	/// A1, B. A leaf runs the loop zero times, which ends the recursion.
	/// </summary>
	internal static void SetChildNodesEnabled(Core.TriStateTreeNode node, [MarshalAs(UnmanagedType.U1)] bool isEnabled) {
		for (int i = 0; i < node.Nodes.Count; i++) {
			// Every child has to be a TriStateTreeNode. Any other TreeNode throws
			// InvalidCastException, and the children visited before it keep their new state.
			Core.TriStateTreeNode triStateTreeNode = (Core.TriStateTreeNode)node.Nodes[i];
			triStateTreeNode.SetIsEnabled(isEnabled);
			SetChildNodesEnabled(triStateTreeNode, isEnabled);
		}
	}

	/// <summary>
	/// Presentation counterpart of the dynamic-view proxy: offset 4 holds a GCHandle, set by
	/// PresentationPanelRootAssign, whose target is a PresentationGroupPanel. Any style event
	/// rereads the panel's settings, and the handle needs a non-null target before events arrive.
	/// </summary>
	internal unsafe static void PresentationProxyOnStyleAdded(Core.DisplayStyleEventHandlerProxy* proxy, DisplayStyle* displayStyle) {
		((Core.PresentationGroupPanel)((GCHandle)new IntPtr(*(int*)((long)proxy + 4))).Target).SynchronizeWithSettings();
	}

	/// <summary>
	/// Removal leads to the same full resynchronization as addition; the displayStyle argument is
	/// not read.
	/// </summary>
	internal unsafe static void PresentationProxyOnStyleRemoved(Core.DisplayStyleEventHandlerProxy* proxy, DisplayStyle* displayStyle) {
		((Core.PresentationGroupPanel)((GCHandle)new IntPtr(*(int*)((long)proxy + 4))).Target).SynchronizeWithSettings();
	}

	/// <summary>
	/// A change also resynchronizes the whole panel; updatedDisplayStyle is not read.
	/// </summary>
	internal unsafe static void PresentationProxyOnStyleChanged(Core.DisplayStyleEventHandlerProxy* proxy, DisplayStyle* updatedDisplayStyle) {
		((Core.PresentationGroupPanel)((GCHandle)new IntPtr(*(int*)((long)proxy + 4))).Target).SynchronizeWithSettings();
	}

	/// <summary>
	/// Frees the panel handle at offset 4 through PresentationPanelRootDestroy. No callback may run
	/// on the proxy after this.
	/// </summary>
	internal unsafe static void PresentationProxyDestroy(Core.DisplayStyleEventHandlerProxy* proxy) {
		PresentationPanelRootDestroy((PresentationPanelRoot*)((long)proxy + 4));
	}

	/// <summary>
	/// Allocates a normal GCHandle with no target, stored as a 32-bit int, which
	/// PresentationPanelRootAssign retargets later.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static PresentationPanelRoot* PresentationPanelRootConstruct(PresentationPanelRoot* root) {
		*(int*)root = (int)(IntPtr)GCHandle.Alloc(null);
		return root;
	}

	/// <summary>
	/// Frees the handle and zeroes the word; a second destroy on the same root would throw.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void PresentationPanelRootDestroy(PresentationPanelRoot* root) {
		((GCHandle)new IntPtr(*(int*)root)).Free();
		*(int*)root = 0;
	}

	/// <summary>
	/// Points the existing handle at the panel and keeps it reachable until
	/// PresentationPanelRootDestroy runs.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static PresentationPanelRoot* PresentationPanelRootAssign(PresentationPanelRoot* root, Core.PresentationGroupPanel panel) {
		GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
		handle.Target = panel;
		return root;
	}

	/// <summary>
	/// Passes the old and new view indexes to the dialog only while it is open. A change that
	/// happens while the dialog is closed is not stored and is not delivered later.
	/// </summary>
	internal static void OnSelectedViewChanged(int oldViewIndex, int newViewIndex) {
		if (Core.ViewAttributesDialogAddIn.Instance.IsDialogOpen()) {
			Core.ViewAttributesDialogAddIn.Instance.Dialog.OnSelectedViewChanged(oldViewIndex, newViewIndex);
		}
	}

	/// <summary>
	/// Sorts tab pages by caption with a case-insensitive, culture-aware comparison. "display" and
	/// "Display" give 0, and "Clip" sorts before "display". string.Compare places a null Text
	/// before any string.
	/// </summary>
	internal static int CompareSeedOptionsTabPages(ViewAttributesDialogInterface.ViewSeedOptionsTabPage lhs, ViewAttributesDialogInterface.ViewSeedOptionsTabPage rhs) {
		return string.Compare(lhs.Text, rhs.Text, true);
	}

	/// <summary>
	/// ANSI counterpart of ScopedStringGetWide. The flag check repeats the one in
	/// ScopedStringGetAnsiPointer, so a flagged string yields null either way.
	/// </summary>
	internal unsafe static sbyte* ScopedStringGetAnsi(ScopedString* scopedString) {
		if (*(byte*)((long)scopedString + 4) != 0) {
			return null;
		}
		IntPtr buffer = ScopedStringGetAnsiPointer(scopedString);
		return (sbyte*)(void*)buffer;
	}

	/// <summary>
	/// Returns IntPtr zero for a flagged string. Otherwise the ANSI copy is built once with
	/// Marshal.StringToHGlobalAnsi and cached at offset 12, in the same ScopedString that holds the
	/// wide cache.
	/// </summary>
	internal unsafe static IntPtr ScopedStringGetAnsiPointer(ScopedString* scopedString) {
		if (*(byte*)((long)scopedString + 4) != 0) {
			return (IntPtr)0;
		}
		// Zero in the ANSI slot means no copy yet. A null string also leaves it 0, so the
		// conversion is retried on every call and keeps returning zero.
		if (0 == *(int*)((long)scopedString + 12)) {
			IntPtr buffer = Marshal.StringToHGlobalAnsi(StringRootGet((StringRoot*)((long)scopedString + 8)));
			*(int*)((long)scopedString + 12) = (int)buffer;
		}
		return (IntPtr)(*(int*)((long)scopedString + 12));
	}

	/// <summary>
	/// Copies the native name up to its terminating null and returns the first list item whose
	/// NamedViewName is equal to it, comparing ordinally and case-sensitively. An empty list or no
	/// match returns null; among duplicate names only the first is found.
	/// </summary>
	internal unsafe static SavedViewsPanels.NamedViewListItem FindNamedViewListItem(WString* namedViewName, List<SavedViewsPanels.NamedViewListItem> list) {
		string name = new string(WideStringGetChars((std.WideString*)namedViewName));
		foreach (SavedViewsPanels.NamedViewListItem item in list) {
			if (item.NamedViewName == name) {
				return item;
			}
		}
		return null;
	}

	/// <summary>
	/// The traverser keeps its named view list at offset 4, and destroying it ends that list in
	/// place.
	/// </summary>
	internal unsafe static void NamedViewTraverserDestroy(SavedViewsPanels.NamedViewTraverser* traverser) {
		NamedViewListDestroy((std.NamedViewList*)((long)traverser + 4));
	}

	/// <summary>
	/// True when the DllMain reason is uint.MaxValue, or when the other reason is anything other
	/// than uint.MaxValue. Otherwise it is false for reasons 0 and 1, which for DllMain are process
	/// detach and attach. For example, a DllMain reason of 2 with the other reason at uint.MaxValue
	/// gives true, and a reason of 1 gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLoadPermitted() {
		if (__native_dllmain_reason == uint.MaxValue) {
			return true;
		}
		if (__native_vcclrit_reason != uint.MaxValue) {
			return true;
		}
		return __native_dllmain_reason != 1 && __native_dllmain_reason != 0;
	}

	/// <summary>
	/// Ignores cookie and always returns 0. The GC.KeepAlive call has no other effect on state.
	/// </summary>
	internal static unsafe int KeepAliveCallback(void* cookie) {
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// True when per-process setup exists but has not run, or when native setup exists, has not
	/// run, and native start-up is still uninitialized. A native part whose start-up has already
	/// begun does not count as needing initialization.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsInitialization() {
		if ((HasPerProcess() && !hasPerProcess) || (HasNative() && !hasNative && __native_startup_state == __enative_startup_state.__uninitialized)) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Clearing initialized makes DomainUnload ignore later unload notifications until it is set
	/// again.
	/// </summary>
	internal static void ResetInitialized() {
		initialized = 0;
	}

	/// <summary>
	/// Clearing uninitialized lets the next DomainUnload call win the exchange and run teardown
	/// again.
	/// </summary>
	internal static void ResetUninitialized() {
		uninitialized = 0;
	}

	internal static void ResetIsDefaultDomain() {
		isDefaultDomain = false;
	}

	/// <summary>
	/// Each of these Reset methods returns one phase to NotStarted; they do not undo any work that
	/// phase already did.
	/// </summary>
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

	/// <summary>
	/// Stores the failure message for default app domain initialization in the LanguageSupport root
	/// before doing the work. If that work throws while Initialize is on the stack, this message is
	/// the one reported.
	/// </summary>
	internal unsafe static void InitializeDefaultAppDomain(LanguageSupport* __that_this) {
		StringRootAssign((StringRoot*)__that_this, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		InitializeDefaultAppDomainCore();
	}

	/// <summary>
	/// Records its own failure message, then registers DomainUnload with
	/// RegisterModuleUninitializer, so teardown runs when the module is unloaded.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void RegisterUnloadEvents(LanguageSupport* __that_this) {
		StringRootAssign((StringRoot*)__that_this, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(new EventHandler(DomainUnload));
	}

	/// <summary>
	/// Runs only the app-domain exit callbacks. Default-domain teardown is left to the caller once
	/// the domain count reaches zero.
	/// </summary>
	internal static void UninitializeAppDomain() {
		_app_exit_callback();
	}

	/// <summary>
	/// Runs the process-level exit callbacks and clears hasPerProcess. Native state is reset last
	/// so a later load sees it as uninitialized; cookie is ignored and 0 is always returned.
	/// </summary>
	internal unsafe static int UninitializeDefaultDomain(void* cookie) {
		_exit_callback();
		hasPerProcess = false;
		// Only when a native shutdown is pending: _cexit runs the C runtime's exit processing
		// without ending the process, then the start-up state returns to uninitialized and the
		// pending flag clears.
		if (hasNativeShutdownPending) {
			_cexit();
			__native_startup_state = __enative_startup_state.__uninitialized;
			hasNativeShutdownPending = false;
		}
		hasNative = false;
		return 0;
	}

	/// <summary>
	/// Marked for preparation ahead of time and carrying a reliability contract, so it can run
	/// while the domain is unloading.
	/// </summary>
	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void DomainUnload(object source, EventArgs arguments) {
		// Runs only after initialization, and only for the first caller to swap uninitialized from
		// 0 to 1. A repeated notification sees 1 and returns without teardown.
		if (initialized != 0 && Interlocked.Exchange(ref uninitialized, 1) == 0) {
			// The decrement decides who tears down the default domain. With two domains loaded the
			// count starts at 2: the first unload leaves 1 and skips it, and the second reaches 0
			// and runs it.
			bool wasLastReference = Interlocked.Decrement(ref allDomainsCount) == 0;
			// App-domain exit callbacks always run before default-domain teardown, even for the
			// last domain.
			_app_exit_callback();
			if (wasLastReference) {
				UninitializeDefaultDomainCallback();
			}
		}
	}

	/// <summary>
	/// Undoes the count that Initialize added, using the same last-domain rule as DomainUnload.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void Cleanup(LanguageSupport* __that_this, Exception innerException) {
		try {
			bool wasLastReference = Interlocked.Decrement(ref allDomainsCount) == 0;
			UninitializeAppDomain();
			if (wasLastReference) {
				UninitializeDefaultDomainCallback();
			}
		} catch (Exception ex) {
			ThrowNestedModuleLoadException(innerException, ex);
		} catch {
			ThrowNestedModuleLoadException(innerException, null);
		}
	}

	/// <summary>
	/// Records a generic failure message, counts the domain, then runs the core initialization. Any
	/// failure undoes the count through Cleanup and is rethrown as a module load exception carrying
	/// the stored message.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void Initialize(LanguageSupport* __that_this) {
		// Tells the catch blocks whether the count was actually raised. Calling Cleanup without it
		// would decrement a count that was never incremented.
		bool incremented = false;
		// Prepares the constrained region so its code is compiled before entry and cannot fail to
		// load halfway.
		RuntimeHelpers.PrepareConstrainedRegions();
		try {
			StringRootAssign((StringRoot*)__that_this, "The C++ module failed to load.\n");
			// An empty try with a finally: the finally cannot be interrupted by a thread abort, so
			// the increment and the incremented flag are always set together.
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
			} finally {
				Interlocked.Increment(ref allDomainsCount);
				incremented = true;
			}
			// InitializeCore runs after the count is raised, so a failure inside it is always
			// matched by a Cleanup.
			InitializeCore(__that_this);
		} catch (Exception ex) {
			if (incremented) {
				Cleanup(__that_this, ex);
			}
			// The message read back is whatever the last StringRootAssign on this root stored,
			// which identifies the phase that failed.
			ThrowModuleLoadException(StringRootGet((StringRoot*)__that_this), ex);
		} catch {
			if (incremented) {
				Cleanup(__that_this, null);
			}
			ThrowModuleLoadException(StringRootGet((StringRoot*)__that_this), null);
		}
	}

	/// <summary>
	/// LanguageSupport begins with a StringRoot, so constructing it allocates the handle that later
	/// holds the failure messages.
	/// </summary>
	internal unsafe static LanguageSupport* LanguageSupportConstruct(LanguageSupport* languageSupport) {
		StringRootConstruct((StringRoot*)languageSupport);
		return languageSupport;
	}

	/// <summary>
	/// Frees the message handle; LanguageSupportConstruct must have run first.
	/// </summary>
	internal unsafe static void LanguageSupportDestroy(LanguageSupport* languageSupport) {
		StringRootDestroy((StringRoot*)languageSupport);
	}

	/// <summary>
	/// Returns the domain handle boxed as a ValueType, or null when no handle value is stored,
	/// which a GCHandle alone could not express.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static ValueType GetDomainHandle() {
		if (domainHandle != null) {
			return GCHandle.FromIntPtr(new IntPtr(domainHandle));
		}
		return null;
	}

	/// <summary>
	/// True when a domain object exists.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasDomain() {
		return GetDomainObject() != null;
	}

	/// <summary>
	/// Creates a domain object only when none exists, clears domainHandle and sets the count to 0,
	/// then increments. The first call therefore leaves the count at 1, and each later call adds 1
	/// to the same object.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void AcquireDomain() {
		if (!HasDomain()) {
			object domainObject = new object();
			domainHandle = null;
			SetDomainObject(domainObject);
			domainRefCount = 0;
		}
		domainRefCount++;
	}

	/// <summary>
	/// Acquires and then confirms that a domain object is present. The _initatexit functions
	/// allocate their exit lists only when this returns true.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AcquireAndCheckDomain() {
		AcquireDomain();
		return HasDomain();
	}

	/// <summary>
	/// Each AcquireDomain needs exactly one ReleaseDomain. The object is released only on the call
	/// that brings the count to exactly 0; a release with the count already at 0 makes it -1 and
	/// releases nothing.
	/// </summary>
	[DebuggerStepThrough]
	internal static void ReleaseDomain() {
		domainRefCount--;
		if (domainRefCount == 0) {
			ReleaseDomainObject();
		}
	}

	/// <summary>
	/// Sets up the exit list tracked by the __onexit*_m fields. Both ends store the same encoded
	/// start, so the list begins empty.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m() {
		if (AcquireAndCheckDomain() == true) {
			// 128 bytes hold 32 entries of 4 bytes, matching the size of 32 recorded below.
			IntPtr hGlobal = Marshal.AllocHGlobal(128);
			__onexitbegin_m = (delegate*<void>*)_encode_pointer(hGlobal.ToPointer());
			__onexitend_m = __onexitbegin_m;
			__exit_list_size_m = 32u;
			// Returns 1 when the list was created and 0 when no domain object could be obtained;
			// in that case the list fields are not touched.
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Same setup as _initatexit_m for the app-domain list, but it returns 1 even when the domain
	/// check fails and nothing is allocated.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain() {
		if (AcquireAndCheckDomain() == true) {
			// 128 bytes give room for the 32 entries recorded in __exit_list_size_app_domain.
			IntPtr hGlobal = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(hGlobal.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	/// <summary>
	/// The module that declares ThisModule, whose handle ResolveMethod uses to resolve method
	/// tokens.
	/// </summary>
	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle() {
		return typeof(ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// Treats the value of methodToken as a metadata token, not as a callable address. Its low 32
	/// bits go to ResolveMethodHandle on this module, and the resolved method's entry point is
	/// returned as the function pointer.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveMethod(delegate*<void*> methodToken) {
		ModuleHandle moduleHandle = GetThisModuleHandle();
		return (delegate*<void*>)moduleHandle.ResolveMethodHandle((int)(void*)methodToken).GetFunctionPointer().ToPointer();
	}
}
