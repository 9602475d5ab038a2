/*
 * Static helpers that connect native structures with managed code. They copy and destroy publish
 * and package option structures at fixed byte offsets, search native wide strings, and keep
 * managed strings behind GCHandles stored in native memory. They also walk DGN models and element
 * descriptors under memory checks, and run the module's startup and shutdown sequence. State is
 * shared through static fields: DomainCount, RetryCount and InitState for startup and exit,
 * StoredCount with the lock object, and the exit-list pointers. A handle must be allocated through
 * AllocHandle or PinHandle before SetHandleTarget or GetHandleTarget use it, and released with
 * FreeHandle.
 */
using Bentley;
using Bentley.DGNECPlugin;
using Bentley.EC.Persistence;
using Bentley.ECObjects.Instance;
using Bentley.Interop;
using Bentley.MicroStation.IModel;
using Bentley.Ustn;
using Bentley.Ustn.Element;
using Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Threading;

internal partial class Module1
{
	/// <summary>
	/// Copies field by field across a 64-byte span: single bytes at 0–12, 20 and 28–30, ints at 16,
	/// 24 and 60, and the WString at 32. Bytes 13–15, 21–23 and 31 are not written. Returns p so
	/// calls can chain.
	/// </summary>
	internal unsafe static PublishOptions *CopyPublishOptions(PublishOptions *p, PublishOptions *s)
	{
		*(byte *)p = *(byte *)s;
		*((byte *)p + 1) = *((byte *)s + 1);
		*((byte *)p + 2) = *((byte *)s + 2);
		*((byte *)p + 3) = *((byte *)s + 3);
		*((byte *)p + 4) = *((byte *)s + 4);
		*((byte *)p + 5) = *((byte *)s + 5);
		*((byte *)p + 6) = *((byte *)s + 6);
		*((byte *)p + 7) = *((byte *)s + 7);
		*((byte *)p + 8) = *((byte *)s + 8);
		*((byte *)p + 9) = *((byte *)s + 9);
		*((byte *)p + 10) = *((byte *)s + 10);
		*((byte *)p + 11) = *((byte *)s + 11);
		*((byte *)p + 12) = *((byte *)s + 12);
		*(int *)((byte *)p + 16) = *(int *)((byte *)s + 16);
		*((byte *)p + 20) = *((byte *)s + 20);
		*(int *)((byte *)p + 24) = *(int *)((byte *)s + 24);
		*((byte *)p + 28) = *((byte *)s + 28);
		*((byte *)p + 29) = *((byte *)s + 29);
		*((byte *)p + 30) = *((byte *)s + 30);
		// The 28-byte WString covers offsets 32 to 59, which is why the last int sits at 60.
		Module1.CopyWString((WString *)((byte *)p + 32), (WString *)((byte *)s + 32));
		*(int *)((byte *)p + 60) = *(int *)((byte *)s + 60);
		return p;
	}

	/// <summary>
	/// Copies the byte at offset 0, then copies the protection options embedded at offset 4 through
	/// their own copy helper.
	/// </summary>
	internal unsafe static PackageOptions *CopyPackageOptions(PackageOptions *p, PackageOptions *s)
	{
		*(byte *)p = *(byte *)s;
		Module1.CopyPackageProtectionOptions((PackageProtectionOptions *)((byte *)p + 4), (PackageProtectionOptions *)((byte *)s + 4));
		return p;
	}

	/// <summary>
	/// Layout as copied here: an int at 0, a 28-byte string buffer at 4–31, WStrings at 32, 60 and
	/// 92, and bytes at 88 and 89. Each string member goes through a string helper, and bytes 90–91
	/// are not written.
	/// </summary>
	internal unsafe static PackageProtectionOptions *CopyPackageProtectionOptions(PackageProtectionOptions *p, PackageProtectionOptions *s)
	{
		*(int *)p = *(int *)s;
		Module1.AppendStringObject((std.PackedStringBuffer *)((byte *)p + 4), (std.PackedStringBuffer *)((byte *)s + 4));
		Module1.CopyWString((WString *)((byte *)p + 32), (WString *)((byte *)s + 32));
		Module1.CopyWString((WString *)((byte *)p + 60), (WString *)((byte *)s + 60));
		*((byte *)p + 88) = *((byte *)s + 88);
		*((byte *)p + 89) = *((byte *)s + 89);
		Module1.CopyWString((WString *)((byte *)p + 92), (WString *)((byte *)s + 92));
		return p;
	}

	/// <summary>
	/// Destroys in place, and bit 0 of s also frees the memory. For example, s = 1 destroys and
	/// frees, while s = 0 only destroys. p is returned in both cases.
	/// </summary>
	internal unsafe static void *DestroyPublishableModels(PublishableModels *p, uint s)
	{
		Module1.DestructPublishableModels(p);
		if ((s & 1U) != 0U)
		{
			@delete(p);
		}
		return p;
	}

	/// <summary>
	/// The model info begins with a WString at offset 0, and that string is the only member
	/// released here.
	/// </summary>
	internal unsafe static void ReleasePublishableModelInfo(PublishableModelInfo *p)
	{
		Module1.ReleaseWString((WString *)p);
	}

	/// <summary>
	/// Follows the same rule as DestroyPublishableModels: the WString at offset 0 is released, and
	/// the memory is freed only when bit 0 of s is set.
	/// </summary>
	internal unsafe static void *DestroyPublishableModelInfo(PublishableModelInfo *p, uint s)
	{
		Module1.ReleaseWString((WString *)p);
		if ((s & 1U) != 0U)
		{
			@delete(p);
		}
		return p;
	}

	/// <summary>
	/// Reads the 32-bit value at offset 1240 and returns it as the ViewInfo pointer without
	/// checking it.
	/// </summary>
	internal unsafe static ViewInfo *GetViewInfo(NonVisibleViewport *p)
	{
		return (ViewInfo *)*(int *)((byte *)p + 1240);
	}

	internal unsafe static void SetViewportRect(NonVisibleViewport *p, _bsiRect *rect, MstnCoordSystem sys)
	{
	}

	internal unsafe static int GetViewportFlags(NonVisibleViewport *p)
	{
		return 0;
	}

	internal unsafe static int ClampViewportIndex(NonVisibleViewport *p, int index)
	{
		return index;
	}

	internal unsafe static uint ToUnsignedViewportIndex(NonVisibleViewport *p, int index)
	{
		return (uint)index;
	}

	internal unsafe static int GetInvalidViewportIndex(NonVisibleViewport *p)
	{
		return -1;
	}

	/// <summary>
	/// Closing only refreshes the viewport: the non-visible viewport is passed to RefreshViewport
	/// as an MstnViewport.
	/// </summary>
	internal unsafe static void CloseViewport(NonVisibleViewport *p)
	{
		Module1.RefreshViewport((MstnViewport *)p);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasVisibleElements(VisibleElementCollector *p)
	{
		return false;
	}

	/// <summary>
	/// WString.AssignFrom copies through here. The destination is treated as a std.StdWString and
	/// handed to AssignStringBuffer, and p is returned so assignments can chain.
	/// </summary>
	internal unsafe static WString *AssignWString(WString *p, std.StdWString *@in)
	{
		Module1.AssignStringBuffer((std.StdWString *)p, @in);
		return p;
	}

	internal unsafe static int CollectDesignLinkSourceFiles(DesignLinksSourceFileCollector *p, SourceFiles *files)
	{
		// The int at offset 4 of the collector goes to RunSourceFileCollector as its second
		// argument, and that call's result is returned unchanged.
		return Module1.RunSourceFileCollector(p, *(int *)((byte *)p + 4), files);
	}

	/// <summary>
	/// Reverse search: returns the last index at or before _Off where the _Count characters at _Ptr
	/// occur, or uint.MaxValue when there is none. The string length is read from the int at offset
	/// 20.
	/// </summary>
	internal unsafe static uint FindStringOffset(std.StdWString *p, char *_Ptr, uint _Off, uint _Count)
	{
		uint size = (uint)(*(int *)((byte *)p + 20));
		if (_Count == 0U)
		{
			// An empty pattern matches at _Off, clamped to the length. For example, length 5 with
			// _Off 9 gives 5.
			return (_Off < size) ? _Off : size;
		}
		if (_Count <= size)
		{
			// lastStart is the latest index where a full match can begin. For example, length 10
			// and _Count 3 give 7, so an _Off of 20 starts the search at 7.
			uint lastStart = size - _Count;
			uint start;
			if (_Off < lastStart)
			{
				start = _Off;
			}
			else
			{
				start = lastStart;
			}
			// The offset is in bytes at two per character, so index 7 lies 14 bytes into the
			// buffer.
			char* ptr = (char*)((byte*)Module1.GetWStringBuffer(p) + (int)(start * 2U));
			// A position counts as a match only when ArePathsEqual holds and CompareWideText over
			// _Count characters returns zero. Otherwise the search steps back one character.
			while (!Module1.ArePathsEqual(ptr, _Ptr) || Module1.CompareWideText(ptr, _Ptr, _Count) != 0)
			{
				// The current position has already been compared when this test runs, so index 0
				// is checked before the search gives up.
				if (ptr == Module1.GetWStringBuffer(p))
				{
					return uint.MaxValue;
				}
				ptr--;
			}
			// The pointer difference is counted in characters, so the result is an index and not a
			// byte offset.
			return (uint)(ptr - Module1.GetWStringBuffer(p));
		}
		// A pattern longer than the string cannot match.
		return uint.MaxValue;
	}

	/// <summary>
	/// When the byte at offset 4 is set, the length is 0. Otherwise it is the length of the string
	/// held by the handle at offset 8.
	/// </summary>
	internal unsafe static uint GetScopedStringLength(ScopedString *p)
	{
		if (*((byte *)p + 4) == 0)
		{
			return (uint)Module1.GetHandleTargetText((StringRoot *)((byte *)p + 8)).Length;
		}
		return 0U;
	}

	/// <summary>
	/// When the byte at offset 4 is set, the result is null. Otherwise the first call copies the
	/// handle's string into unmanaged memory and caches the address at offset 16. Later calls
	/// return that cached copy even if the handle's target has since changed.
	/// </summary>
	internal unsafe static char *GetScopedStringPointer(ScopedString *p)
	{
		if (*((byte *)p + 4) != 0)
		{
			return null;
		}
		if (0 == *(int *)((byte *)p + 16))
		{
			IntPtr buffer = Marshal.StringToHGlobalUni(Module1.GetHandleTarget((StringRoot *)((byte *)p + 8)));
			*(int *)((byte *)p + 16) = buffer.ToInt32();
		}
		return (char *)*(int *)((byte *)p + 16);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool MatchesExpandedConfigVar(sbyte* name, sbyte* value)
	{
		// Compares the expanded value with value one byte at a time, up to a shared terminator.
		// For example, "abc" against "abc" gives true, but "abc" against "ab" stops at 'c' against
		// 0 and gives false. An unknown variable gives false.
		sbyte* expanded = mdlSystem_getExpandedCfgVar(name);
		bool result = false;
		if (expanded != null)
		{
			sbyte* expandedChar = expanded;
			sbyte* valueChar = value;
			while (*expandedChar == *valueChar)
			{
				if (*expandedChar == 0)
				{
					result = true;
					break;
				}
				expandedChar++;
				valueChar++;
			}
		}
		// The expansion buffer is freed on every path before returning.
		mdlSystem_freeCfgVarBuffer(expanded);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AddInstanceToList(InstanceArgs instanceArgs, LoadModifiers loadModifiers, object userObj)
	{
		// Appends the instance to the list passed as userObj and always returns false.
		List<IECInstance> list = userObj as ECInstanceList;
		list.Add(instanceArgs.ECInstance);
		return false;
	}

	/// <summary>
	/// Destroys the handle in place, and frees its memory only when bit 0 of s is set, the same
	/// rule as the other destroy helpers.
	/// </summary>
	internal unsafe static void *DestroyElemHandle(ElemHandle *p, uint s)
	{
		Module1.DestructElemHandle(p);
		if ((s & 1U) != 0U)
		{
			@delete(p);
		}
		return p;
	}

	/// <summary>
	/// Creates new scan criteria bound to dgnModelRefP, sets their return type, and hands the
	/// pointer to the caller.
	/// </summary>
	internal unsafe static scanCriteria *CreateScanCriteria(DgnModelRef *dgnModelRefP)
	{
		scanCriteria *ptr = mdlScanCriteria_create();
		mdlScanCriteria_setModel(ptr, dgnModelRefP);
		mdlScanCriteria_setReturnType(ptr, 1, 0, 1);
		return ptr;
	}

	/// <summary>
	/// Depth-first walk. The element reference at offset 20 is processed first. If the ushort at
	/// offset 40 equals 2, each child in the list headed at offset 12 is then visited recursively,
	/// following the next pointer at each descriptor's offset 0.
	/// </summary>
	internal unsafe static void TraverseElementDescriptors(msElementDescr *pCurrentDescr, DgnModelRef *targetModelRefP)
	{
		// Only the first standard logical element is recorded; once s_dgnFileHeaderElmRef is set,
		// later elements leave it unchanged.
		if (DgnPersistence.s_dgnFileHeaderElmRef == null && DgnPersistence.IsStandardLogicalElement(*(int *)((byte *)pCurrentDescr + 20)))
		{
			DgnPersistence.s_dgnFileHeaderElmRef = *(int *)((byte *)pCurrentDescr + 20);
		}
		DgnPersistence.TraverseMSElements(*(int *)((byte *)pCurrentDescr + 20), targetModelRefP);
		// Element id and type are looked up only when debug logging is on, so they cost nothing
		// otherwise.
		if (PublishDgnUtils.IsDebugEnabled)
		{
			ulong elementId = elementRef_getElemID(*(int *)((byte *)pCurrentDescr + 20));
			int elementType = elementRef_getElemType(*(int *)((byte *)pCurrentDescr + 20));
			PublishDgnUtils.Log.debug("Processing element with ID = " + elementId + " of Type " + elementType);
		}
		if (*(ushort *)((byte *)pCurrentDescr + 40) == 2)
		{
			msElementDescr* ptr = (msElementDescr *)*(int *)((byte *)pCurrentDescr + 12);
			if (ptr != null)
			{
				do
				{
					Module1.TraverseElementDescriptors(ptr, targetModelRefP);
					ptr = (msElementDescr *)*(int *)ptr;
				}
				while (ptr != null);
			}
		}
	}

	/// <summary>
	/// Returns ProcessModelFile's status, or 0 when pre-processing fails. It returns 32768 when
	/// post-processing fails or anything throws.
	/// </summary>
	internal unsafe static int dgnPersistence_processModel(DgnModelRef *currentModelRefP, Bentley.DgnFile *dgnFileObjP)
	{
		string fileName = new string(dgnFileObj_wGetName(dgnFileObjP));
		int status = 0;
		try
		{
			byte b;
			// Because of short-circuiting, ProcessModelFile runs only after pre-processing
			// succeeds. b becomes 1 only when both succeed and the status is non-zero.
			if (DgnPersistence.ModelPreProcessOperations(currentModelRefP, fileName) && (status = Module1.ProcessModelFile(currentModelRefP, fileName)) != 0)
			{
				b = 1;
			}
			else
			{
				b = 0;
			}
			// Post-processing runs even when pre-processing failed, and receives b as its success
			// flag.
			if (!DgnPersistence.ModelPostProcessOperations(currentModelRefP, b != 0))
			{
				status = 32768;
			}
		}
		catch (Exception ex)
		{
			// On this path post-processing is skipped, and both the message and the stack trace
			// are logged.
			PublishDgnUtils.Log.error(ex.Message);
			PublishDgnUtils.Log.error(ex.StackTrace);
			status = 32768;
		}
		return status;
	}

	/// <summary>
	/// The requested size is ignored: every call hands off to HandleDepletedMemory(false) and
	/// returns 0.
	/// </summary>
	internal static int heapMemoryDepletionCallback(uint size)
	{
		DgnPersistence.HandleDepletedMemory(false);
		return 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool isAddressSpaceAvailable(uint bytes)
	{
		// A zero request returns true without querying. Any other request depends only on whether
		// getAvailableVirtualMemory exceeds AddressSpaceBuffer.
		return 0U == bytes || Module1.getAvailableVirtualMemory() > DgnPersistence.AddressSpaceBuffer;
	}

	/// <summary>
	/// The first call runs an extra 200 test only when the process size in MiB is negative, which a
	/// non-negative size never is. Every call runs the 100 test, and MemoryTestForcesCollection is cleared afterwards.
	/// </summary>
	internal static void handleHeapMemoryDepletion()
	{
		if (Module1.FirstMemoryTestPending)
		{
			if (Process.GetCurrentProcess().VirtualMemorySize64 / 1048576L < 0L)
			{
				DgnPersistence.InitializeManagedMemoryTest(200);
				if (!Module1.isAddressSpaceAvailable(DgnPersistence.AddressSpaceBuffer) || !DgnPersistence.TestAvailableManagedMemory(Module1.MemoryTestForcesCollection))
				{
					DgnPersistence.HandleDepletedMemory(false);
				}
			}
			Module1.FirstMemoryTestPending = false;
		}
		DgnPersistence.InitializeManagedMemoryTest(100);
		// Because of short-circuiting, the managed-memory test is skipped once the address-space
		// check has already failed. Either failure leads to HandleDepletedMemory.
		if (!Module1.isAddressSpaceAvailable(DgnPersistence.AddressSpaceBuffer) || !DgnPersistence.TestAvailableManagedMemory(Module1.MemoryTestForcesCollection))
		{
			DgnPersistence.HandleDepletedMemory(false);
		}
		Module1.MemoryTestForcesCollection = false;
	}

	internal static void clearPerFileCache()
	{
		DgnPersistence.CleanUp();
	}

	[DebuggerStepThrough]
	internal unsafe static StringRoot* AllocHandle(StringRoot* p)
	{
		// GCHandle.Alloc(null) creates a normal handle with no target. Its value is stored as a
		// 32-bit int at offset 0, where FreeHandle, SetHandleTarget and both getters read it back.
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(int*)p = handle.ToInt32();
		return p;
	}

	[DebuggerStepThrough]
	internal unsafe static void FreeHandle(StringRoot* p)
	{
		// After the handle is freed, the slot is zeroed.
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)p);
		gcHandle.Free();
		*(int*)p = 0;
	}

	[DebuggerStepThrough]
	internal unsafe static StringRoot* SetHandleTarget(StringRoot* p, string s)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)p);
		// Replaces the target of the handle stored at offset 0, so AllocHandle must have run
		// first.
		gcHandle.Target = s;
		return p;
	}

	internal unsafe static string GetHandleTarget(StringRoot* p)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)p);
		// The target is cast to string: a null target gives null, and any other type throws
		// InvalidCastException.
		return (string)gcHandle.Target;
	}

	internal unsafe static string GetHandleTargetText(StringRoot* p)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)p);
		return (string)gcHandle.Target;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNativeRuntimeActive()
	{
		bool result;
		// Returns false only when __native_vcclrit_reason is uint.MaxValue and
		// __native_dllmain_reason is 0 or 1. For example, a dllmain reason of 1 gives false, while
		// 2 gives true.
		if (__native_dllmain_reason == uint.MaxValue || Module1.__native_vcclrit_reason != uint.MaxValue || (__native_dllmain_reason != 1U && __native_dllmain_reason != 0U))
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// The cookie is ignored, and the method always returns 0.
	/// </summary>
	internal unsafe static int KeepAliveCookie(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNativeStartupPending()
	{
		bool result;
		// Pending means either the default domain has not finished domain startup, or native
		// startup is owed, not done, and still uninitialized.
		if ((Module1.IsDefaultDomain() && !Module1.DomainStartupDone) || Module1.IsNativeStartupOwed() && !Module1.NativeStartupDone && Module1.__native_startup_state == __enative_startup_state.__uninitialized)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	internal static void ResetPendingFlag()
	{
		// With RetryCount at zero, OnProcessExit skips its callbacks entirely.
		Module1.RetryCount = 0;
	}

	internal static void ResetExitSignal()
	{
		// Setting InitState back to 0 lets the next OnProcessExit win its exchange and run again.
		Module1.InitState = 0;
	}

	internal static void ResetStartupFlag()
	{
		Module1.IsInitialized = false;
	}

	internal static void ResetProgressInfo()
	{
		Module1.LastProgress = Progress.State.Uninitialized;
	}

	internal static void ResetProgressDetail()
	{
		Module1.PendingProgress = Progress.State.Uninitialized;
	}

	internal static void ResetProgressLog()
	{
		Module1.FinalProgress = Progress.State.Uninitialized;
	}

	internal static void ResetProgressSummary()
	{
		Module1.CurrentProgress = Progress.State.Uninitialized;
	}

	internal unsafe static void OnDefaultAppDomainLoadFailed(LanguageSupport *p)
	{
		// The message is stored before ThrowDefaultDomainLoadFailure runs, so later reporting can read it back from the
		// handle.
		Module1.SetHandleTarget((StringRoot *)p, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		Module1.ThrowDefaultDomainLoadFailure();
	}

	[DebuggerStepThrough]
	internal unsafe static void OnUnloadEventRegistrationFailed(LanguageSupport *p)
	{
		// Replaces the message held in the handle, then registers OnProcessExit as the module
		// uninitializer.
		Module1.SetHandleTarget((StringRoot *)p, "The C++ module failed to load during registration for the unload events.\n");
		Module1.RegisterModuleUninitializer(new EventHandler(Module1.OnProcessExit));
	}

	internal static void InvokeAppExitCallback()
	{
		Module1._app_exit_callback();
	}

	/// <summary>
	/// _cexit runs only when CRuntimeExitOwed is set, and the startup state goes back to uninitialized, so a
	/// later load can start again.
	/// </summary>
	internal unsafe static int RunExitCallbacks(void* cookie)
	{
		// Clearing DomainStartupDone lets IsNativeStartupPending report the default domain as
		// pending again.
		Module1._exit_callback();
		Module1.DomainStartupDone = false;
		if (Module1.CRuntimeExitOwed)
		{
			Module1._cexit();
			Module1.__native_startup_state = __enative_startup_state.__uninitialized;
			Module1.CRuntimeExitOwed = false;
		}
		// NativeStartupDone is cleared whether or not _cexit ran.
		Module1.NativeStartupDone = false;
		return 0;
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[PrePrepareMethod]
	internal static void OnProcessExit(object source, EventArgs arguments)
	{
		// The exchange on InitState lets only the first exit notification run the callbacks, and
		// only when RetryCount is non-zero. RunModuleExitCallbacks runs when the DomainCount counter reaches zero.
		if (Module1.RetryCount != 0 && Interlocked.Exchange(ref Module1.InitState, 1) == 0)
		{
			bool wasLastReference = Interlocked.Decrement(ref Module1.DomainCount) == 0;
			// The app exit callback runs for each notification that passes the gate. Only the last
			// reference also runs the module callbacks.
			Module1._app_exit_callback();
			if (wasLastReference)
			{
				Module1.RunModuleExitCallbacks();
			}
		}
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal unsafe static void CleanupFailedRegistration(LanguageSupport *p, Exception innerException)
	{
		try
		{
			// Undoes the DomainCount increment made in StartNativeModule. Any exception here is chained
			// onto the original one rather than replacing it.
			bool wasLastReference = Interlocked.Decrement(ref Module1.DomainCount) == 0;
			Module1.InvokeAppExitCallback();
			if (wasLastReference)
			{
				Module1.RunModuleExitCallbacks();
			}
		}
		catch (Exception source)
		{
			// A CLS exception becomes the source alongside the original one. Anything else thrown
			// is passed as a null source.
			Module1.ThrowNestedModuleLoadException(innerException, source);
		}
		catch
		{
			Module1.ThrowNestedModuleLoadException(innerException, null);
		}
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal unsafe static void StartNativeModule(LanguageSupport *p)
	{
		bool incremented = false;
		// The increment sits in a finally block of a constrained region, so it cannot be
		// interrupted half done. incremented then tells the catch blocks whether it must be undone.
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			// This message stays in the handle so the catch blocks can report it if InitializePerAppDomain throws.
			Module1.SetHandleTarget((StringRoot *)p, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref Module1.DomainCount);
				incremented = true;
			}
			// If InitializePerAppDomain throws, the counter has already been raised, so the catch
			// blocks must lower it again.
			Module1.InitializePerAppDomain(p);
		}
		catch (Exception innerException)
		{
			if (incremented)
			{
				Module1.CleanupFailedRegistration(p, innerException);
			}
			// Reports whichever message the handle holds at the moment of failure. A
			// SetHandleTarget call on the same handle before then changes what is reported.
			Module1.ThrowModuleLoadException(Module1.GetHandleTarget((StringRoot *)p), innerException);
		}
		catch
		{
			if (incremented)
			{
				Module1.CleanupFailedRegistration(p, null);
			}
			Module1.ThrowModuleLoadException(Module1.GetHandleTarget((StringRoot *)p), null);
		}
	}

	/// <summary>
	/// Allocates the GCHandle in the first slot of LanguageSupport. StartNativeModule's
	/// SetHandleTarget needs it live, and UnpinHandle releases it.
	/// </summary>
	internal unsafe static LanguageSupport *PinHandle(LanguageSupport *p)
	{
		Module1.AllocHandle((StringRoot *)p);
		return p;
	}

	internal unsafe static void UnpinHandle(LanguageSupport *p)
	{
		Module1.FreeHandle((StringRoot *)p);
	}

	[DebuggerStepThrough]
	internal unsafe static ValueType GetStoredHandleValue()
	{
		// Returns the boxed GCHandle rebuilt from StoredPointer, or null when no pointer is
		// stored.
		if (Module1.StoredPointer != null)
		{
			IntPtr value = new IntPtr(StoredPointer);
			return GCHandle.FromIntPtr(value);
		}
		return null;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool HasLockObject()
	{
		return Module1.GetLockObject() != null;
	}

	/// <summary>
	/// Creates the lock object on first use and counts its users. DecrementLockCount releases it
	/// through FreeLockObject once the count falls back to zero.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void EnsureLockObject()
	{
		if (!Module1.HasLockObject())
		{
			object lockObject = new object();
			Module1.StoredPointer = null;
			Module1.SetLockObject(lockObject);
			Module1.StoredCount = 0;
		}
		Module1.StoredCount = Module1.StoredCount + 1;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLockObject()
	{
		// With no lock object, nothing is entered and false is returned. Call TryExitLockObject
		// only after a true result, because Monitor.Exit throws SynchronizationLockException when
		// the thread does not own the lock.
		bool result = false;
		if (Module1.HasLockObject())
		{
			Monitor.Enter(Module1.GetLockObject());
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitLockObject()
	{
		bool result = false;
		if (Module1.HasLockObject())
		{
			Monitor.Exit(Module1.GetLockObject());
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EnsureLockObjectAvailable()
	{
		// Each call adds one to StoredCount, and a matching DecrementLockCount is needed before
		// the lock object is released.
		Module1.EnsureLockObject();
		return Module1.HasLockObject();
	}

	[DebuggerStepThrough]
	internal static void DecrementLockCount()
	{
		// This undoes one increment from EnsureLockObject, and the object is released when the
		// count returns to zero.
		Module1.StoredCount = Module1.StoredCount - 1;
		if (Module1.StoredCount == 0)
		{
			Module1.FreeLockObject();
		}
	}

	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		bool b = true;
		int result = 0;
		// When no lock object can be made, nothing is allocated and 0 is returned.
		if (Module1.EnsureLockObjectAvailable() == b)
		{
			// 128 bytes hold 32 four-byte entries, matching __exit_list_size. Begin and end start equal, so the
			// list is empty.
			IntPtr exitList = Marshal.AllocHGlobal(128);
			// The list start is stored in encoded form, as returned by _encode_pointer, and the
			// end starts out equal to it.
			Module1.__onexitbegin_m = Module1._encode_pointer(exitList.ToPointer());
			Module1.__onexitend_m = Module1.__onexitbegin_m;
			Module1.__exit_list_size = 32U;
			result = 1;
		}
		return result;
	}

	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		bool b = true;
		// Unlike _initatexit_m, this version returns 1 even when no lock object is available.
		if (Module1.EnsureLockObjectAvailable() == b)
		{
			IntPtr exitList = Marshal.AllocHGlobal(128);
			Module1.__onexitbegin_app_domain = Module1._encode_pointer(exitList.ToPointer());
			Module1.__onexitend_app_domain = Module1.__onexitbegin_app_domain;
			Module1.__exit_list_size_app_domain = 32U;
		}
		return 1;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		// The ThisModule type is used to find the module that holds this code.
		return typeof(ThisModule).Module.ModuleHandle;
	}

	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
	{
		// The incoming value is treated as a metadata token. It is resolved in this module, and
		// the method's native entry point is returned.
		ModuleHandle moduleHandle = Module1.GetThisModuleHandle();
		RuntimeMethodHandle methodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
		IntPtr functionPointer = methodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
