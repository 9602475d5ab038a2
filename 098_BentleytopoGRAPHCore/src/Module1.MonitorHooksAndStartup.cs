/*
 * Holds two groups of static helpers on Module1: callbacks for session, transaction and view
 * monitors, most of which take no action or answer false, and the plumbing that starts and stops
 * the module's native runtime. Startup stores a failure message in a GCHandle cell, raises
 * _referenceCount and then runs InitializeModule. On failure, ReleaseAfterFailure undoes that
 * reference and the message in the cell becomes the text of the thrown load exception. Shutdown
 * runs the exit callbacks and, once the count reaches zero, dispatches the process-unload event. A
 * cell must go through AllocateHandleCell before SetHandleMessage, GetHandleMessage or
 * FreeHandleCell use it.
 */
using System;
using System.Reflection;
using System.Diagnostics;
using System.Threading;
using Bentley;
using Bentley.Ustn;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using Bentley.Ustn.Element;
using Bentley.topoGRAPH.Core;
using CrtImplementationDetails;
using NativeInterop;

internal partial class Module1
{
	/// <summary>
	/// Writes the value read through _Val into each of _Count consecutive slots starting at _First;
	/// a _Count of zero writes nothing.
	/// </summary>
	internal unsafe static void FillPointers(HINSTANCE__** _First, uint _Count, HINSTANCE__** _Val)
	{
		HINSTANCE__** current = _First;
		for (uint remaining = _Count; remaining > 0u; remaining--)
		{
			*current = *_Val;
			current++;
		}
	}

	/// <summary>
	/// Copies the pointers in [_First, _Last) so that the block ends just before _Dest, and returns
	/// the block's new start; the tag parameters only select this overload and are never read.
	/// </summary>
	internal unsafe static HINSTANCE__** MoveRangeBackward(HINSTANCE__** _First, HINSTANCE__** _Last, HINSTANCE__** _Dest, random_access_iterator_tag iteratorCategory, _Scalar_ptr_iterator_tag pointerCategory, _Range_checked_iterator_tag rangeCategory)
	{
		int byteCount = (int)((byte*)_Last - (byte*)_First);
		// The byte length is rounded down to a multiple of 4, so for example 13 bytes becomes 12,
		// and result is then _Dest minus 12.
		int slotBytes = byteCount >> 2 << 2;
		HINSTANCE__** result = (HINSTANCE__**)((byte*)_Dest - slotBytes);
		// An empty range gives zero bytes, so nothing is copied and result equals _Dest; memmove_s
		// copes with source and destination overlapping.
		if (slotBytes > 0)
		{
			memmove_s(result, (uint)slotBytes, _First, (uint)slotBytes);
		}
		return result;
	}

	/// <summary>
	/// Does the same copy as MoveRangeBackward, but the block starts at _Dest and the return value
	/// is the address just past it; checkedIterator and the tags are not read.
	/// </summary>
	internal unsafe static HINSTANCE__** MoveRangeForward(HINSTANCE__** _First, HINSTANCE__** _Last, HINSTANCE__** _Dest, NativeHandleA* checkedIterator, _Scalar_ptr_iterator_tag pointerCategory, _Range_checked_iterator_tag rangeCategory)
	{
		uint byteCount = (uint)((byte*)_Last - (byte*)_First);
		int slotBytes = (int)(byteCount >> 2 << 2);
		HINSTANCE__** result = (HINSTANCE__**)((byte*)_Dest + slotBytes);
		if (slotBytes > 0)
		{
			memmove_s(_Dest, (uint)slotBytes, _First, (uint)slotBytes);
		}
		return result;
	}

	/// <summary>
	/// Hands the string to TidyString as a NativeString and returns the same pointer so calls can
	/// chain.
	/// </summary>
	internal unsafe static WString* ResetWString(WString* _this)
	{
		TidyString((NativeString*)_this);
		return _this;
	}

	/// <summary>
	/// Passes start 0 and the largest possible count to AssignString, then returns _this for
	/// chaining.
	/// </summary>
	internal unsafe static WString* AssignWString(WString* _this, WString* source)
	{
		AssignString((NativeString*)_this, (NativeString*)source, 0u, uint.MaxValue);
		return _this;
	}

	/// <summary>
	/// Each QueryCan handler from here to QueryCanExitApplication ignores its monitor and answers
	/// false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool QueryCanEndSession(SessionMonitor* monitor)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool QueryCanOpenFile(SessionMonitor* monitor)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool QueryCanChangeModel(SessionMonitor* monitor)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool QueryCanSwitchView(SessionMonitor* monitor)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool QueryCanExitApplication(SessionMonitor* monitor)
	{
		return false;
	}

	/// <summary>
	/// The notification handlers from here to OnViewChanged have empty bodies and return without
	/// reading their arguments.
	/// </summary>
	internal unsafe static void NotifyFileChanging(TGSessionMonitor* monitor, MSDgnFile* file, [MarshalAs(UnmanagedType.U1)] bool changingFiles)
	{
	}

	internal unsafe static void OnActiveModelChanging(TGSessionMonitor* monitor, DgnModelRef* newModelRef, DgnModelRef* oldModelRef)
	{
	}

	internal unsafe static void OnActiveModelChanged(TGSessionMonitor* monitor, DgnModelRef* newModelRef, DgnModelRef* oldModelRef)
	{
	}

	internal unsafe static void OnFileOpened(TGSessionMonitor* monitor, MSDgnFile* file)
	{
	}

	internal unsafe static void OnFileClosed(TGSessionMonitor* monitor, MSDgnFile* file)
	{
	}

	internal unsafe static void OnSessionStateChanged(TGSessionMonitor* monitor, DocumentHandle* document)
	{
	}

	/// <summary>
	/// Reads two 32-bit fields straight from the handle's memory: the one at offset 0 and the one
	/// at byte offset 12. It reports non-null if either is nonzero, and false only when both are
	/// zero, so handle must point to readable memory.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsNonNullElementHandle(ElemHandle* handle)
	{
		int result;
		if (*(int*)handle != 0 || 0 != *(int*)((byte*)handle + 12))
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	internal unsafe static void OnElementReplaced(TGTxnMonitor* monitor, msElementDescr* newDscr, msElementDescr* oldDscr, changeTrackInfo* info, int* cantBeUndoneFlag)
	{
	}

	internal unsafe static void OnXAttributeChanged(TGTxnMonitor* monitor, XAttributeHandle* attr, changeTrackInfo* info, int* cantBeUndoneFlag)
	{
	}

	internal unsafe static void OnElementChangedByUndoRedo(TGTxnMonitor* monitor, msElementDescr* afterUndoRedo, msElementDescr* beforeUndoRedo, CHANGE_TRACK_Action action, [MarshalAs(UnmanagedType.U1)] bool isUndo, CHANGE_TRACK_Source source, changeTrackInfo* info)
	{
	}

	internal unsafe static void OnXAttributeChangedByUndoRedo(TGTxnMonitor* monitor, XAttributeHandle* xattr, CHANGE_TRACK_Action action, [MarshalAs(UnmanagedType.U1)] bool isUndo, CHANGE_TRACK_Source source, changeTrackInfo* info)
	{
	}

	internal unsafe static void OnUndoRedoCompleted(TGTxnMonitor* monitor, [MarshalAs(UnmanagedType.U1)] bool isUndo)
	{
	}

	internal unsafe static void OnTransactionStarted(TGTxnMonitor* monitor)
	{
	}

	internal unsafe static void OnTransactionEnding(TGTxnMonitor* monitor)
	{
	}

	internal unsafe static void OnTransactionFinished(TGTxnMonitor* monitor)
	{
	}

	internal unsafe static void OnViewOpened(TGViewMonitor* monitor, Viewport* viewport)
	{
	}

	internal unsafe static void OnViewClosed(TGViewMonitor* monitor, Viewport* viewport)
	{
	}

	internal unsafe static void OnViewActivated(TGViewMonitor* monitor, Viewport* viewport)
	{
	}

	internal unsafe static void OnViewNameChanged(TGViewMonitor* monitor, Viewport* viewport, WString* name)
	{
	}

	internal unsafe static void OnViewChanged(TGViewMonitor* monitor, int changeType)
	{
	}

	internal unsafe static void UpdateViewTransients(ViewTransients* transients, ViewContext* context, [MarshalAs(UnmanagedType.U1)] bool isPreUpdate)
	{
		// Work runs only after the update, never in the pre-update pass, and only when viewContext_isPick reports
		// zero for the context.
		if (!isPreUpdate && !(0 != (long)viewContext_isPick(context)))
		{
			viewContext_drawTransients(context);
		}
	}

	/// <summary>
	/// Returns true when the DLL-main reason is uint.MaxValue, or when the vcclrit reason is
	/// anything other than uint.MaxValue. Otherwise it is true only for a DLL-main reason other
	/// than 0 and 1; for example, reason 1 gives false and reason 2 gives true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CanRunNativeInitializers()
	{
		bool result;
		if (__native_dllmain_reason == uint.MaxValue)
		{
			result = true;
		}
		else
		{
			if (__native_vcclrit_reason != uint.MaxValue)
			{
				result = true;
			}
			else
			{
				result = __native_dllmain_reason != 1 && __native_dllmain_reason != 0;
			}
		}
		return result;
	}

	internal unsafe static int ReleaseCookie(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// True when managed execution is allowed and the native runtime is not exiting. It is also
	/// true when code can run in the default appdomain, C++ exit has not started and native startup
	/// is still __uninitialized.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNativeStartupPending()
	{
		int result;
		if ((CanUseExecuteManaged() && !_iscrt_exiting) || (CanExecuteCodeInDefaultAppDomain() && !_cppExiting && __native_startup_state == __enative_startup_state.__uninitialized))
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// Each reset helper from here to ResetUnloadProgress puts one static back to zero, false or
	/// NotStarted. Clearing retryCount makes OnAppDomainUnload skip its work, and clearing
	/// exitCallbackFired lets it run once more.
	/// </summary>
	internal static void ResetUnloadRegistration()
	{
		retryCount = 0;
	}

	internal static void ResetExitFlag()
	{
		exitCallbackFired = 0;
	}

	internal static void ClearInitializedFlag()
	{
		isInitialized = false;
	}

	internal static void ResetStartupProgress()
	{
		lastProgress = Progress.State.NotStarted;
	}

	internal static void ResetRegistrationState()
	{
		currentProgress = Progress.State.NotStarted;
	}

	internal static void ResetShutdownProgress()
	{
		finalProgress = Progress.State.NotStarted;
	}

	internal static void ResetUnloadProgress()
	{
		initialProgress = Progress.State.NotStarted;
	}

	/// <summary>
	/// Puts this step's failure text in the cell first, so that GetHandleMessage on the same cell
	/// returns it if ReportCallbackTearDown throws.
	/// </summary>
	internal unsafe static void ReportAppDomainInitFailure(LanguageSupport* languageSupport)
	{
		SetHandleMessage((NativeHandleCell*)languageSupport, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		ReportCallbackTearDown();
	}

	/// <summary>
	/// Records the failure text, then passes OnAppDomainUnload to RegisterModuleUninitializer.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void ReportUnloadRegistrationFailure(LanguageSupport* languageSupport)
	{
		SetHandleMessage((NativeHandleCell*)languageSupport, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(new EventHandler(OnAppDomainUnload));
	}

	internal static void RunAppExitCallback()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs _exit_callback and clears the exiting flags. Only when the atexit lock was set up does
	/// it call _cexit and put native startup back to __uninitialized, which lets
	/// IsNativeStartupPending report pending again. The cookie is not read and the result is always
	/// 0.
	/// </summary>
	internal unsafe static int ExitNativeRuntime(void* cookie)
	{
		_exit_callback();
		_iscrt_exiting = false;
		if (_atexitLockIsInitialized)
		{
			_cexit();
			__native_startup_state = __enative_startup_state.__uninitialized;
			_atexitLockIsInitialized = false;
		}
		_cppExiting = false;
		return 0;
	}

	/// <summary>
	/// Acts only when retryCount is nonzero, and the Interlocked.Exchange lets only the first
	/// caller through even if unload events arrive concurrently. That caller drops one reference
	/// and runs _app_exit_callback.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[PrePrepareMethod]
	internal static void OnAppDomainUnload(object source, EventArgs arguments)
	{
		if (retryCount != 0 && Interlocked.Exchange(ref exitCallbackFired, 1) == 0)
		{
			// Example: with _referenceCount at 1 the decrement gives 0, so this run also
			// dispatches process unload; with 2 it gives 1 and it does not.
			bool lastReference = Interlocked.Decrement(ref _referenceCount) == 0;
			_app_exit_callback();
			if (lastReference)
			{
				DispatchEventOnProcessUnload();
			}
		}
	}

	/// <summary>
	/// Undoes the reference raised by InitializeLanguageSupport and runs the exit callback. If that
	/// throws, the new error is nested with innerException through ThrowNestedModuleLoadException,
	/// so neither error is lost.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void ReleaseAfterFailure(LanguageSupport* languageSupport, Exception innerException)
	{
		try
		{
			bool lastReference = Interlocked.Decrement(ref _referenceCount) == 0;
			RunAppExitCallback();
			if (lastReference)
			{
				DispatchEventOnProcessUnload();
			}
		}
		catch (Exception ex)
		{
			ThrowNestedModuleLoadException(innerException, ex);
		}
		catch
		{
			ThrowNestedModuleLoadException(innerException, null);
		}
	}

	/// <summary>
	/// The exception thrown on failure uses whatever message the cell holds at that moment, so a
	/// more specific SetHandleMessage call made during InitializeModule replaces the generic text
	/// set here.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void InitializeLanguageSupport(LanguageSupport* languageSupport)
	{
		bool referenceRaised = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetHandleMessage((NativeHandleCell*)languageSupport, "The C++ module failed to load.\n");
			// The increment and the flag sit in the finally of an empty try, so an asynchronous
			// abort cannot separate them; referenceRaised then tells the catch blocks whether a
			// decrement is owed.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref _referenceCount);
				referenceRaised = true;
			}
			InitializeModule(languageSupport);
		}
		catch (Exception ex)
		{
			if (referenceRaised)
			{
				ReleaseAfterFailure(languageSupport, ex);
			}
			ThrowModuleLoadException(GetHandleMessage((NativeHandleCell*)languageSupport), ex);
		}
		catch
		{
			if (referenceRaised)
			{
				ReleaseAfterFailure(languageSupport, null);
			}
			ThrowModuleLoadException(GetHandleMessage((NativeHandleCell*)languageSupport), null);
		}
	}

	internal unsafe static LanguageSupport* AllocateLanguageSupport(LanguageSupport* languageSupport)
	{
		AllocateHandleCell((NativeHandleCell*)languageSupport);
		return languageSupport;
	}

	internal unsafe static void FreeLanguageSupport(LanguageSupport* languageSupport)
	{
		FreeHandleCell((NativeHandleCell*)languageSupport);
	}

	/// <summary>
	/// Creates a normal GCHandle with no target and stores its IntPtr form in the first
	/// pointer-sized slot of handle. SetHandleMessage fills the target later, and each allocation
	/// needs a matching FreeHandleCell.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static NativeHandleCell* AllocateHandleCell(NativeHandleCell* handle)
	{
		GCHandle cellHandle = GCHandle.Alloc(null);
		IntPtr cellPointer = GCHandle.ToIntPtr(cellHandle);
		*(void**)handle = cellPointer.ToPointer();
		return handle;
	}

	/// <summary>
	/// The slot is set to null after the free; GCHandle.FromIntPtr throws when given a zero value.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void FreeHandleCell(NativeHandleCell* handle)
	{
		IntPtr cellPointer = new IntPtr(*(void**)handle);
		GCHandle cellHandle = GCHandle.FromIntPtr(cellPointer);
		cellHandle.Free();
		*(void**)handle = null;
	}

	[DebuggerStepThrough]
	internal unsafe static NativeHandleCell* SetHandleMessage(NativeHandleCell* handle, string message)
	{
		IntPtr cellPointer = new IntPtr(*(void**)handle);
		GCHandle cellHandle = GCHandle.FromIntPtr(cellPointer);
		cellHandle.Target = message;
		return handle;
	}

	/// <summary>
	/// Returns null if no message has been set since the cell was allocated.
	/// </summary>
	internal unsafe static string GetHandleMessage(NativeHandleCell* handle)
	{
		IntPtr cellPointer = new IntPtr(*(void**)handle);
		GCHandle cellHandle = GCHandle.FromIntPtr(cellPointer);
		return (string)cellHandle.Target;
	}

	/// <summary>
	/// Returns the GCHandle rebuilt from appDomainHandle, boxed, or null when that field is null.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static ValueType GetAppDomainHandleTarget()
	{
		if (appDomainHandle != null)
		{
			IntPtr intPtr = new IntPtr(appDomainHandle);
			return GCHandle.FromIntPtr(intPtr);
		}
		return null;
	}

	/// <summary>
	/// Returns true when GetPlatformProcessHandle yields a non-null value, that is, once the
	/// process handle has been set.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsHandleTargetNull()
	{
		return GetPlatformProcessHandle() != null;
	}

	/// <summary>
	/// When no process handle exists yet, it creates a fresh object, passes it to
	/// SetAndPinPlatformProcessHandle and restarts initRefCount at 0. Every call then adds one, so
	/// the first call leaves the count at 1 and each call is balanced by one ReleaseInitRef.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void InitializeAppDomainHandle()
	{
		if (!IsHandleTargetNull())
		{
			object target = new object();
			appDomainHandle = null;
			SetAndPinPlatformProcessHandle(target);
			initRefCount = 0;
		}
		initRefCount++;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryInitializeHandle()
	{
		InitializeAppDomainHandle();
		return IsHandleTargetNull();
	}

	[DebuggerStepThrough]
	internal static void ReleaseInitRef()
	{
		// When the count falls back to 0, the process handle is released through
		// FreeAndUnPinPlatformProcessHandle.
		initRefCount--;
		if (initRefCount == 0)
		{
			FreeAndUnPinPlatformProcessHandle();
		}
	}

	/// <summary>
	/// Proceeds only when the handle is available. It reserves 128 bytes of unmanaged memory,
	/// stores its encoded start as both the first page and the next free slot, and records a size
	/// of 32. It returns 1 on success and 0 otherwise.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		int result = 0;
		if (TryInitializeHandle() == true)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			_initialAtExitPageWrapper = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
			_nextAtExitSlotWrapper = _initialAtExitPageWrapper;
			_atexitAllocationSize = 32u;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Performs the same setup for the appdomain exit list, but returns 1 whether or not the list
	/// was set up.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		if (TryInitializeHandle() == true)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// Treats the incoming pointer value as a metadata method token, resolves it against the module
	/// that holds ThisModule, and returns that method's native entry point.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
	{
		ModuleHandle moduleHandle = GetThisModuleHandle();
		RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
		IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
