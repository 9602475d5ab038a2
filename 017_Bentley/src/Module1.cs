/*
 * Connects native document-manager hooks to managed code. Native structures keep a GCHandle value
 * in a 4-byte "root" slot, so they can refer to a managed string or an SPManagedDocument.
 * InitStringRoot or InitDocumentRoot must fill the slot before Set, Get or Dereference run, and
 * the matching Free call must come last. The SPDocument handlers read the DocumentRoot at offset
 * 56 of the native document. If a managed document is attached they pass the call to it; otherwise
 * they fall back to the matching MSDocument_ function or return 32768. InitializeApplication
 * publishes the hooks and OnUnload unpublishes them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Bentley.ECObjects.Schema;
using Bentley.Interop;
using Bentley.MicroStation.StartPoint;
using Bentley.Ustn;
using Bentley.Internal.MicroStation;

internal unsafe partial class Module1
{
	/// <summary>
	/// Returns a UTF-16 pointer for the scoped string, or null when the byte at offset 4 is
	/// non-zero. The first call copies the root's string (offset 8) into unmanaged memory and
	/// caches that address at offset 16. Later calls return the cached copy, so a string set
	/// afterwards with SetStringRoot does not show through this pointer.
	/// </summary>
	internal static char* GetScopedStringUnicode(ScopedString* scopedString)
	{
		byte* bytes = (byte*)scopedString;
		if (*(bytes + 4) != 0)
		{
			return null;
		}
		if (0 == *(int*)(bytes + 16))
		{
			// If the root has no target, StringToHGlobalUni returns IntPtr.Zero and the cache
			// stays 0, so the next call tries the conversion again.
			IntPtr unicodeString = Marshal.StringToHGlobalUni(GetStringRoot((StringRoot*)(bytes + 8)));
			*(int*)(bytes + 16) = unicodeString.ToInt32();
		}
		// The cached 32-bit value is turned back into a char pointer; it is only as wide as the
		// int slot.
		return (char*)*(int*)(bytes + 16);
	}

	/// <summary>
	/// Allocates a normal GCHandle with no target and stores its value in the first 4 bytes of the
	/// root. Every later Set, Get or Free on this root depends on that stored value.
	/// </summary>
	[DebuggerStepThrough]
	internal static StringRoot* InitStringRoot(StringRoot* root)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(int*)root = handle.ToInt32();
		return root;
	}

	[DebuggerStepThrough]
	internal static void FreeStringRoot(StringRoot* root)
	{
		// Rebuilds the GCHandle from the stored int so that it can be freed. The slot is then
		// zeroed; turning 0 back into a GCHandle throws InvalidOperationException, so no accessor
		// may use the root after this call.
		IntPtr intPtr = new IntPtr(*(int*)root);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(int*)root = 0;
	}

	[DebuggerStepThrough]
	internal static StringRoot* SetStringRoot(StringRoot* root, string value)
	{
		IntPtr intPtr = new IntPtr(*(int*)root);
		GCHandle gCHandle = (GCHandle)intPtr;
		// Only the handle's target changes. The handle value in the slot stays the same, so native
		// code holding the root still reaches the new string, and the normal handle keeps that
		// string alive.
		gCHandle.Target = value;
		return root;
	}

	/// <summary>
	/// Returns null when nothing has been set since InitStringRoot.
	/// </summary>
	internal static string GetStringRoot(StringRoot* root)
	{
		IntPtr intPtr = new IntPtr(*(int*)root);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (string)gCHandle.Target;
	}

	/// <summary>
	/// ANSI version of GetScopedStringUnicode. It caches the copy at offset 12 instead of 16, so
	/// the ANSI and Unicode copies are separate and each is made at most once while its conversion
	/// succeeds.
	/// </summary>
	internal static IntPtr GetScopedStringAnsiPtr(ScopedString* scopedString)
	{
		byte* bytes = (byte*)scopedString;
		if (*(bytes + 4) != 0)
		{
			return IntPtr.Zero;
		}
		if (0 == *(int*)(bytes + 12))
		{
			IntPtr intPtrAnsi = Marshal.StringToHGlobalAnsi(GetStringRoot((StringRoot*)(bytes + 8)));
			*(int*)(bytes + 12) = intPtrAnsi.ToInt32();
		}
		return new IntPtr(*(int*)(bytes + 12));
	}

	/// <summary>
	/// Checks the offset-4 flag and then calls GetScopedStringAnsiPtr, which checks it again.
	/// Either way a set flag gives null.
	/// </summary>
	internal static sbyte* GetScopedStringAnsi(ScopedString* scopedString)
	{
		if (*((byte*)scopedString + 4) != 0)
		{
			return null;
		}
		IntPtr intPtr = GetScopedStringAnsiPtr(scopedString);
		return (sbyte*)intPtr.ToPointer();
	}

	internal static void ReleaseDocumentList(SPDocumentList* documentList)
	{
		MSDocumentList_Release((MSDocumentList*)documentList);
	}

	/// <summary>
	/// Calls mdlResource_closeFile only when ResourceFileHandle is non-zero, and returns 0 on both
	/// paths. The handle field is not reset here.
	/// </summary>
	internal static int CloseResourceFile()
	{
		if (ResourceFileHandle != 0u)
		{
			mdlResource_closeFile(ResourceFileHandle);
		}
		return 0;
	}

	/// <summary>
	/// Undoes the pwspHook_publishHooks call made by InitializeApplication.
	/// </summary>
	internal static void OnUnload()
	{
		pwspHook_unpublishHooks();
	}

	/// <summary>
	/// Gives UnloadFunctionPointer to mdlSystem_setFunction, so the host can reach the unload path.
	/// </summary>
	internal static void RegisterSystemFunction()
	{
		mdlSystem_setFunction(15, UnloadFunctionPointer);
	}

	internal static int InitializeApplication()
	{
		// When pwspHook_checkLoadConflicts reports non-zero, a message is printed, a command is queued and 32768 is
		// returned. In that case no string ids, system function or hooks are registered.
		if (0 != pwspHook_checkLoadConflicts())
		{
			mdlOutput_rscPrintf(1, 0u, 6905, 6901);
			mdlDialog_cmdNumberQueue(0, 2030174208, mdlSystem_getCurrTaskID(), 1);
			return 32768;
		}
		// Runs only after the conflict check passes. String ids come first, then the system
		// function, then the hooks.
		mdlState_registerStringIds(6901, 6903);
		RegisterSystemFunction();
		pwspHook_publishHooks();
		return 0;
	}

	/// <summary>
	/// Enables the item only while connected. When it is enabled, the mark is 2 in SharePoint
	/// integrated mode and 1 in any other mode. A disconnected item keeps whatever mark it already
	/// had. If either pointer is null, nothing is changed.
	/// </summary>
	internal static void SetIntegrationMenuItemState(ditem_pulldownmenuitem* mbarItemP, textpdm_item* textPDMInfo, [MarshalAs(UnmanagedType.U1)] bool isConnected)
	{
		int enabled = 0;
		if (textPDMInfo != null && mbarItemP != null)
		{
			if (isConnected)
			{
				enabled = 1;
			}
			mdlDialog_textPDMItemSetEnabled(mbarItemP, enabled);
			if (enabled == 1)
			{
				int mark = 2;
				if (global::Bentley.MicroStation.StartPoint.MSSession.IntegratedMode != eIntegratedMode.SharePoint)
				{
					mark = 1;
				}
				mdlDialog_textPDMItemSetMark(mbarItemP, mark);
			}
		}
	}

	/// <summary>
	/// Works the opposite way to the connected items: the item is enabled while not connected and
	/// disabled while connected.
	/// </summary>
	internal static void SetDisconnectedMenuItemState(ditem_pulldownmenuitem* mbarItemP, textpdm_item* textPDMInfo, [MarshalAs(UnmanagedType.U1)] bool isConnected)
	{
		int enabled = 1;
		if (textPDMInfo != null && mbarItemP != null)
		{
			if (isConnected)
			{
				enabled = 0;
			}
			mdlDialog_textPDMItemSetEnabled(mbarItemP, enabled);
		}
	}

	/// <summary>
	/// Enabled only when connected and CheckForActiveReferenceMode(true) returns false.
	/// </summary>
	internal static void SetConnectedMenuItemState(ditem_pulldownmenuitem* mbarItemP, textpdm_item* textPDMInfo, [MarshalAs(UnmanagedType.U1)] bool isConnected)
	{
		int enabled = 0;
		if (textPDMInfo != null && mbarItemP != null)
		{
			if (!global::Bentley.MicroStation.StartPoint.MSSession.CheckForActiveReferenceMode(true) && isConnected)
			{
				enabled = 1;
			}
			mdlDialog_textPDMItemSetEnabled(mbarItemP, enabled);
		}
	}

	/// <summary>
	/// Uses the same conditions as SetConnectedMenuItemState and also requires InIntegratedMode()
	/// to be true.
	/// </summary>
	internal static void SetIntegratedMenuItemState(ditem_pulldownmenuitem* mbarItemP, textpdm_item* textPDMInfo, [MarshalAs(UnmanagedType.U1)] bool isConnected)
	{
		int enabled = 0;
		if (textPDMInfo != null && mbarItemP != null)
		{
			if (!global::Bentley.MicroStation.StartPoint.MSSession.CheckForActiveReferenceMode(true) && isConnected && global::Bentley.MicroStation.StartPoint.MSSession.InIntegratedMode())
			{
				enabled = 1;
			}
			mdlDialog_textPDMItemSetEnabled(mbarItemP, enabled);
		}
	}

	/// <summary>
	/// Reads the DocumentRoot at offset 56 of the native SPDocument. It returns null when no
	/// managed document was attached with SetManagedDocument. The root must already have been
	/// initialised with InitDocumentRoot.
	/// </summary>
	internal static SPManagedDocument GetManagedDocument(SPDocument* document)
	{
		DocumentRoot* ptr = (DocumentRoot*)((byte*)document + 56);
		return GetDocumentRoot(ptr);
	}

	internal static void SetManagedDocument(SPDocument* document, SPManagedDocument spManagedDocument)
	{
		DocumentRoot* ptr = (DocumentRoot*)((byte*)document + 56);
		SetDocumentRoot(ptr, spManagedDocument);
	}

	/// <summary>
	/// This is the pattern used by most SPDocument handlers. GetDocumentRoot tests whether a
	/// managed document exists, DereferenceDocumentRoot reads the same handle again for the call,
	/// and with no managed document the base MSDocument function answers.
	/// </summary>
	internal static MSDocumentState GetDocState(SPDocument* document)
	{
		Log.BeginFunction("SPDocument::_GetDocState");
		DocumentRoot* ptr = (DocumentRoot*)((byte*)document + 56);
		SPManagedDocument sPManagedDocument = GetDocumentRoot(ptr);
		if (sPManagedDocument != null)
		{
			return DereferenceDocumentRoot(ptr).GetDocState();
		}
		return MSDocument_GetDocState((MSDocument*)document);
	}

	internal static MSDocumentAccess GetAvailableAccess(SPDocument* document)
	{
		Log.BeginFunction("SPDocument::_GetAvailableAccess");
		DocumentRoot* ptr = (DocumentRoot*)((byte*)document + 56);
		SPManagedDocument sPManagedDocument = GetDocumentRoot(ptr);
		if (sPManagedDocument != null)
		{
			return DereferenceDocumentRoot(ptr).GetAvailableAccess();
		}
		return MSDocument_GetAvailableAccess((MSDocument*)document);
	}

	/// <summary>
	/// For any attached managed document the result is ReadDocument | WriteDocument; the
	/// dereferenced document is not asked.
	/// </summary>
	internal static MSDocumentPermissions GetPermissions(SPDocument* document)
	{
		Log.BeginFunction("SPDocument::_GetPermissions");
		DocumentRoot* ptr = (DocumentRoot*)((byte*)document + 56);
		SPManagedDocument sPManagedDocument = GetDocumentRoot(ptr);
		if (sPManagedDocument != null)
		{
			DereferenceDocumentRoot(ptr);
			return MSDocumentPermissions.ReadDocument | MSDocumentPermissions.WriteDocument;
		}
		return MSDocument_GetPermissions((MSDocument*)document);
	}

	/// <summary>
	/// Returns true for every document and every readOnly value.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CanGetFileHandle(SPDocument* document, [MarshalAs(UnmanagedType.U1)] bool readOnly)
	{
		Log.BeginFunction("SPDocument::_CanGetFileHandle");
		return true;
	}

	internal static int OnNewFileCreated(SPDocument* document)
	{
		Log.BeginFunction("SPDocument::_OnNewFileCreated");
		byte* bytes = (byte*)document;
		// The bytes at 68 and 69 flag pending save-as work. If both are zero, MSDocument_OnNewFileCreated handles the
		// event. Otherwise MSFileSaveAsPost runs and both flags are cleared, so it runs once for
		// each time a flag is set.
		if (*(bytes + 68) == 0 && *(bytes + 69) == 0)
		{
			return MSDocument_OnNewFileCreated((MSDocument*)document);
		}
		int status = StartPointUstationHooks.MSFileSaveAsPost(document);
		*(sbyte*)(bytes + 68) = 0;
		*(sbyte*)(bytes + 69) = 0;
		return status;
	}

	/// <summary>
	/// saveReason minus 1 selects the case in both switches. The first switch chooses a name to
	/// log, and reasons outside 1 to 12 leave text null. The second switch decides whether the
	/// document is put to the server. For example, saveReason 5 gives case 4, which logs
	/// DGNSAVE_FILE_COMPRESS and takes the user path.
	/// </summary>
	internal static void OnFileSaved(SPDocument* document, DgnSaveReasons saveReason)
	{
		string text = null;
		Log.BeginFunction("_OnFileSaved");
		switch ((int)saveReason - 1)
		{
		case 0:
			text = "DgnSaveReasons::DGNSAVE_USER_INITIATED";
			break;
		case 1:
			text = "DgnSaveReasons::DGNSAVE_APPL_INITIATED";
			break;
		case 2:
			text = "DgnSaveReasons::DGNSAVE_REFFILE_SAVE";
			break;
		case 3:
			text = "DgnSaveReasons::DGNSAVE_FILE_CLOSE";
			break;
		case 4:
			text = "DgnSaveReasons::DGNSAVE_FILE_COMPRESS";
			break;
		case 5:
			text = "DgnSaveReasons::DGNSAVE_FILE_SAVE_AS";
			break;
		case 6:
			text = "DgnSaveReasons::DGNSAVE_AUTO_TIME";
			break;
		case 7:
			text = "DgnSaveReasons::DGNSAVE_PRE_COMMIT";
			break;
		case 8:
			text = "DgnSaveReasons::DGNSAVE_SAVE_SETTINGS";
			break;
		case 9:
			text = "DgnSaveReasons::DGNSAVE_BACKUP";
			break;
		case 10:
			text = "DgnSaveReasons::DGNSAVE_ENCRYPT";
			break;
		case 11:
			text = "DgnSaveReasons::DGNSAVE_PRECOMPRESS";
			break;
		}
		Log.DisplayMessage(text);
		switch ((int)saveReason - 1)
		{
		// Cases 0, 4 and 9 put to the server unless DisableUserServerSaves() returns true.
		case 0:
		case 4:
		case 9:
			Log.Trace("User initiated event");
			if (!global::Bentley.MicroStation.StartPoint.MSSession.DisableUserServerSaves())
			{
				MSDocument_Put((MSDocument*)document, MSDocumentPutMode.PUT_MODE_SERVER);
			}
			break;
		// Application-side reasons put to the server only when EnableApplServerSaves() returns
		// true.
		case 1:
		case 2:
		case 6:
		case 7:
		case 10:
		case 11:
			Log.Trace("App initiated event");
			if (global::Bentley.MicroStation.StartPoint.MSSession.EnableApplServerSaves())
			{
				MSDocument_Put((MSDocument*)document, MSDocumentPutMode.PUT_MODE_SERVER);
			}
			break;
		// Close, save-as and save-settings reasons are only logged and never put.
		case 3:
		case 5:
		case 8:
			break;
		}
		Log.EndFunction("_OnFileSaved");
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsRefresh(SPDocument* document)
	{
		Log.BeginFunction("SPDocument::_NeedsRefresh");
		DocumentRoot* ptr = (DocumentRoot*)((byte*)document + 56);
		SPManagedDocument sPManagedDocument = GetDocumentRoot(ptr);
		if (sPManagedDocument != null)
		{
			return DereferenceDocumentRoot(ptr).NeedsRefresh();
		}
		return MSDocument_NeedsRefresh((MSDocument*)document);
	}

	/// <summary>
	/// fetchMode 4 is turned away with 32768, and neither the managed document nor the base is
	/// asked. Other modes go to the managed Fetch with a second argument of 0, or to
	/// MSDocument_Fetch.
	/// </summary>
	internal static int Fetch(SPDocument* document, MSDocumentFetchMode fetchMode)
	{
		Log.BeginFunction("SPDocument::_Fetch");
		if ((int)fetchMode != 4)
		{
			DocumentRoot* ptr = (DocumentRoot*)((byte*)document + 56);
			SPManagedDocument sPManagedDocument = GetDocumentRoot(ptr);
			if (sPManagedDocument != null)
			{
				return DereferenceDocumentRoot(ptr).Fetch(fetchMode, 0);
			}
			return MSDocument_Fetch((MSDocument*)document, fetchMode);
		}
		return 32768;
	}

	internal static int Put(SPDocument* document, MSDocumentPutMode putMode)
	{
		Log.BeginFunction("SPDocument::_Put");
		// Only put modes 1 to 3 are accepted; any other value returns 32768. On the path without a
		// managed document, 32768 is returned after MSDocument_PutMode whatever MSDocument_PutMode does.
		if ((int)putMode > 0 && (int)putMode <= 3)
		{
			DocumentRoot* ptr = (DocumentRoot*)((byte*)document + 56);
			SPManagedDocument sPManagedDocument = GetDocumentRoot(ptr);
			if (sPManagedDocument != null)
			{
				// The managed document's Put result is returned unchanged.
				return DereferenceDocumentRoot(ptr).Put(putMode);
			}
			MSDocument_PutMode((MSDocument*)document, putMode);
			return 32768;
		}
		return 32768;
	}

	/// <summary>
	/// Returns 32768 for every input and never touches the document or the options.
	/// </summary>
	internal static int Delete(SPDocument* document, MSDocumentDeleteOptions deleteOptions)
	{
		return 32768;
	}

	internal static MSDocumentAccess GetMyAccess(SPDocument* document)
	{
		Log.BeginFunction("SPDocument::_GetMyAccess");
		DocumentRoot* ptr = (DocumentRoot*)((byte*)document + 56);
		SPManagedDocument sPManagedDocument = GetDocumentRoot(ptr);
		// The managed access is used only once the document has a server filename. Before that, MSDocument_GetMyAccess
		// answers.
		if (sPManagedDocument != null && DereferenceDocumentRoot(ptr).ServerFilename != null)
		{
			return DereferenceDocumentRoot(ptr).GetCurrentUserAccess();
		}
		return MSDocument_GetMyAccess((MSDocument*)document);
	}

	/// <summary>
	/// Reads the byte at offset 60 of the native document: 0 gives false and any other value gives
	/// true. The base MSDocument_IsDmsDocument is reached only through CallBaseQuery.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsDmsDocument(SPDocument* document)
	{
		Log.BeginFunction("SPDocument::_IsDmsDocument");
		int isDms;
		if (*((byte*)document + 60) == 0)
		{
			isDms = 0;
		}
		else
		{
			isDms = 1;
		}
		return isDms != 0;
	}

	/// <summary>
	/// There is no MSDocument fallback here, so without a managed document the result is 32768.
	/// PutByOptions works the same way.
	/// </summary>
	internal static int FetchByOptions(SPDocument* document, MSDocumentFetchOptions fetchOptions)
	{
		Log.BeginFunction("SPDocument::_FetchByOptions");
		DocumentRoot* ptr = (DocumentRoot*)((byte*)document + 56);
		SPManagedDocument sPManagedDocument = GetDocumentRoot(ptr);
		if (sPManagedDocument != null)
		{
			return DereferenceDocumentRoot(ptr).FetchByOptions(fetchOptions);
		}
		return 32768;
	}

	internal static int PutByOptions(SPDocument* document, MSDocumentPutOptions putOptions)
	{
		Log.BeginFunction("SPDocument::_PutByOptions");
		DocumentRoot* ptr = (DocumentRoot*)((byte*)document + 56);
		SPManagedDocument sPManagedDocument = GetDocumentRoot(ptr);
		if (sPManagedDocument != null)
		{
			return DereferenceDocumentRoot(ptr).PutByOptions(putOptions);
		}
		return 32768;
	}

	/// <summary>
	/// Returns 0 when a managed document is attached, without asking it, and 32768 when none is
	/// attached.
	/// </summary>
	internal static int OnWriteLockReleased(SPDocument* document)
	{
		Log.BeginFunction("SPDocument::_OnWriteLockReleased");
		DocumentRoot* ptr = (DocumentRoot*)((byte*)document + 56);
		SPManagedDocument sPManagedDocument = GetDocumentRoot(ptr);
		if (sPManagedDocument != null)
		{
			DereferenceDocumentRoot(ptr);
			return 0;
		}
		return 32768;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsReadOnly(SPDocument* document)
	{
		Log.BeginFunction("SPDocument::_IsReadOnly");
		DocumentRoot* ptr = (DocumentRoot*)((byte*)document + 56);
		SPManagedDocument sPManagedDocument = GetDocumentRoot(ptr);
		if (sPManagedDocument != null)
		{
			return DereferenceDocumentRoot(ptr).IsReadOnly;
		}
		return MSDocument_IsReadOnly((MSDocument*)document);
	}

	/// <summary>
	/// Same mode check and routing as the two-argument Put. A non-null comment is first copied into
	/// a managed string and stored as CheckInComment so the managed Put can use it. A null comment
	/// leaves any earlier CheckInComment in place.
	/// </summary>
	internal static int Put(SPDocument* document, MSDocumentPutMode putMode, char* comment)
	{
		Log.BeginFunction("SPDocument::_Put");
		if ((int)putMode > 0 && (int)putMode <= 3)
		{
			DocumentRoot* ptr = (DocumentRoot*)((byte*)document + 56);
			SPManagedDocument sPManagedDocument = GetDocumentRoot(ptr);
			if (sPManagedDocument != null)
			{
				if (comment != null)
				{
					DereferenceDocumentRoot(ptr).CheckInComment = new string(comment);
				}
				return DereferenceDocumentRoot(ptr).Put(putMode);
			}
			MSDocument_PutMode((MSDocument*)document, putMode, comment);
			return 32768;
		}
		return 32768;
	}

	/// <summary>
	/// Does nothing for any document or save reason.
	/// </summary>
	internal static void OnFileSavedDefault(SPDocument* document, DgnSaveReasons saveReason)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CompareDocument(SPDocument* document, MSDocument* other)
	{
		return MSDocument_CompareDocument((MSDocument*)document, other);
	}

	internal static int SetDocumentTime(SPDocument* document, long newTime)
	{
		return MSDocument_SetDocumentTime((MSDocument*)document, newTime);
	}

	internal static int GetDocumentCommitTime(SPDocument* document, long* commitTime)
	{
		return MSDocument_GetDocumentCommitTime((MSDocument*)document, commitTime);
	}

	/// <summary>
	/// Asks the base MSDocument for its DMS answer and skips the offset-60 flag that IsDmsDocument
	/// reads.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CallBaseQuery(SPDocument* document)
	{
		return MSDocument_IsDmsDocument((MSDocument*)document);
	}

	/// <summary>
	/// The folder version of IsDmsDocument. It reads the byte at offset 44 of the native folder,
	/// where any non-zero value gives true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool FolderIsDmsDocument(SPFolder* folder)
	{
		Log.BeginFunction("SPFolder::_IsDmsDocument");
		int isDms;
		if (*((byte*)folder + 44) == 0)
		{
			isDms = 0;
		}
		else
		{
			isDms = 1;
		}
		return isDms != 0;
	}

	/// <summary>
	/// The watch-list handlers do no work: create returns null, and update, process and release
	/// return 0.
	/// </summary>
	internal static MSDocumentWatchList* CreateWatchList(SPDocumentManager* manager)
	{
		return null;
	}

	internal static int UpdateWatchList(SPDocumentManager* manager, MSDocumentWatchList* watchList, MSDocument* spec, [MarshalAs(UnmanagedType.U1)] bool add)
	{
		return 0;
	}

	internal static int ProcessWatchList(SPDocumentManager* manager, MSDocumentWatchList* watchList)
	{
		return 0;
	}

	internal static int ReleaseWatchList(SPDocumentManager* manager, MSDocumentWatchList* watchList)
	{
		return 0;
	}

	internal static MSDocumentMoniker* CreateMonikerFromString(SPDocumentManager* manager, char* monikerString, char* basePath, sbyte* envvar, [MarshalAs(UnmanagedType.U1)] bool fullPathFirst)
	{
		// The flag is set only after ConstructSPDocumentMoniker returns. If ConstructSPDocumentMoniker throws, the finally block frees the
		// 216-byte block; a normal return keeps it.
		SPDocumentMoniker* block = (SPDocumentMoniker*)@new(216u);
		bool flag = false;
		SPDocumentMoniker* moniker;
		try
		{
			if (block != null)
			{
				moniker = ConstructSPDocumentMoniker(block, monikerString, basePath, envvar, fullPathFirst);
				flag = true;
			}
			else
			{
				moniker = null;
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				delete(block);
			}
		}
		// A non-zero result from IsSPDocumentMonikerEmpty discards this moniker in favour of MSDocumentManager_CreateMonikerFromString.
		if (0 != IsSPDocumentMonikerEmpty(moniker))
		{
			return MSDocumentManager_CreateMonikerFromString((MSDocumentManager*)manager, monikerString, basePath, envvar, fullPathFirst);
		}
		// A non-empty moniker is returned as the base moniker type. The 216-byte block is not
		// freed here.
		return (MSDocumentMoniker*)moniker;
	}

	/// <summary>
	/// Any exception is passed to Utilities.HandleAllExceptions and null is returned, so callers
	/// must check for null.
	/// </summary>
	internal static MSDocument* GetActiveDocument()
	{
		try
		{
			return MSDocumentManager_GetActiveDocument(MSDocumentManager_GetManager());
		}
		catch (Exception ex)
		{
			Utilities.HandleAllExceptions(ex);
			return null;
		}
	}

	/// <summary>
	/// Returns null when there is no active SPDocument or when that document has no managed
	/// document attached.
	/// </summary>
	internal static SPManagedDocument GetActiveManagedDocument()
	{
		SPDocument* ptr = GetActiveSPDocument();
		if (ptr != null)
		{
			return GetManagedDocument(ptr);
		}
		return null;
	}

	/// <summary>
	/// The add-in gets the link first, and MSDocumentManager_FollowLink runs only if the add-in
	/// returns false. Both log calls happen before any of this work.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool FollowLink(SPDocumentManager* manager, int* link, void* linkData)
	{
		Log.BeginFunction("SPDocumentManager::_FollowLink");
		Log.EndFunction("SPDocumentManager::_FollowLink");
		if (!FollowLinkInAddIn(manager, link, linkData))
		{
			return MSDocumentManager_FollowLink((MSDocumentManager*)manager, link, linkData);
		}
		return true;
	}

	internal static int AddDmsConnection(SPDocumentManager* manager)
	{
		Log.BeginFunction("SPDocumentManager::_AddDmsConnection");
		// When already connected, 0 is returned without calling MSDocumentManager_AddDmsConnection.
		if (ECOMProvider.IsConnected())
		{
			return 0;
		}
		return MSDocumentManager_AddDmsConnection((MSDocumentManager*)manager);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsActiveDocumentMoniker(SPDocumentManager* manager, SPDocumentMoniker* spMoniker)
	{
		// Returns false when there is no active document, before any moniker comparison.
		SPDocument* ptr = GetActiveSPDocument();
		if (ptr == null)
		{
			return false;
		}
		return MSDocument_IsMoniker(ptr, spMoniker);
	}

	internal static MSFolderMoniker* CreateFolderMonikerFromString(SPDocumentManager* manager, char* monikerString, char* basePath, sbyte* envvar, [MarshalAs(UnmanagedType.U1)] bool fullPathFirst)
	{
		// Same allocation and cleanup rule as CreateMonikerFromString: the block is freed only if
		// SPFolderMoniker_Construct throws.
		SPFolderMoniker* block = (SPFolderMoniker*)@new(216u);
		bool flag = false;
		SPFolderMoniker* moniker;
		try
		{
			if (block != null)
			{
				moniker = SPFolderMoniker_Construct(block, monikerString, basePath, envvar, fullPathFirst);
				flag = true;
			}
			else
			{
				moniker = null;
				flag = true;
			}
		}
		finally
		{
			if (!flag)
			{
				delete(block);
			}
		}
		// An empty folder moniker falls back to the base manager, the same way document monikers
		// do.
		if (0 != SPFolderMoniker_IsEmpty(moniker))
		{
			return MSDocumentManager_CreateFolderMonikerFromString((MSDocumentManager*)manager, monikerString, basePath, envvar, fullPathFirst);
		}
		return (MSFolderMoniker*)moniker;
	}

	internal static int PutDocumentsByOptions(SPDocumentManager* manager, Dictionary<string, SPManagedDocument> spMgdDocList, MSDocumentPutOptions putOptions, char* comment)
	{
		// Option 0 goes to PutDocumentsCheckedOut, 1 checks in, 2 puts to the server with the comment, and anything
		// else returns 32768.
		switch ((int)putOptions)
		{
		case 0:
			return PutDocumentsCheckedOut(manager, spMgdDocList);
		case 1:
			return PutDocumentsInMode(manager, spMgdDocList, MSDocumentPutMode.PUT_MODE_CHECKIN, comment);
		case 2:
			return PutDocumentsInMode(manager, spMgdDocList, MSDocumentPutMode.PUT_MODE_SERVER, comment);
		}
		return 32768;
	}

	/// <summary>
	/// This method and the ones after it down to CompareFolderMoniker cast the SP pointer to its MS
	/// base type and return the base call's result unchanged.
	/// </summary>
	internal static int ProcessDocumentName(SPDocumentManager* manager, char* documentName)
	{
		return MSDocumentManager_ProcessDocumentName((MSDocumentManager*)manager, documentName);
	}

	internal static MSDocumentMonikerList* CreateMonikerList(SPDocumentManager* manager, stringList* names, char* basePath, char* dirCfgVar)
	{
		return MSDocumentManager_CreateMonikerList((MSDocumentManager*)manager, names, basePath, dirCfgVar);
	}

	internal static MSDocumentMoniker* CreateMonikerFromStreamName(SPDocumentManager* manager, char* streamName)
	{
		return MSDocumentManager_CreateMonikerFromStreamName((MSDocumentManager*)manager, streamName);
	}

	internal static int CompareDocumentMoniker(SPDocumentMoniker* moniker, MSBaseMoniker* other)
	{
		return MSDocumentMoniker_Compare((MSDocumentMoniker*)moniker, other);
	}

	internal static int CompareFolderMoniker(SPFolderMoniker* moniker, MSBaseMoniker* other)
	{
		return MSFolderMoniker_Compare((MSFolderMoniker*)moniker, other);
	}

	/// <summary>
	/// Sets the "{0:G}" format only when the parsed value has non-zero seconds and a non-zero hour
	/// or minute. So 10:30:15 gets the format, while 00:00:15 and 10:30:00 do not. A missing or
	/// null FieldValue does nothing, and text that DateTime.Parse cannot read in the current
	/// culture throws FormatException.
	/// </summary>
	internal static void SetDateTimeFormat(IECProperty dateTimeProperty, Hashtable field)
	{
		if (null != field["FieldValue"])
		{
			DateTime dateTime = DateTime.Parse(field["FieldValue"].ToString());
			if (dateTime.Second != 0 && (dateTime.Minute != 0 || dateTime.Hour != 0))
			{
				global::Bentley.ECObjects.UI.ECPropertyPane.SetFormatString(dateTimeProperty, "{0:G}");
			}
		}
	}

	/// <summary>
	/// Passes the native arguments to Mdl.Main and returns its status.
	/// </summary>
	internal static int MdlMain(int argc, sbyte** argv)
	{
		return global::Bentley.MicroStation.StartPoint.Mdl.Main(argc, argv);
	}

	/// <summary>
	/// The document version of InitStringRoot. Its handle later holds the SPManagedDocument read
	/// through offset 56 of an SPDocument.
	/// </summary>
	[DebuggerStepThrough]
	internal static DocumentRoot* InitDocumentRoot(DocumentRoot* root)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(int*)root = handle.ToInt32();
		return root;
	}

	[DebuggerStepThrough]
	internal static void FreeDocumentRoot(DocumentRoot* root)
	{
		IntPtr value = new IntPtr(*(int*)root);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(int*)root = 0;
	}

	[DebuggerStepThrough]
	internal static DocumentRoot* SetDocumentRoot(DocumentRoot* root, SPManagedDocument document)
	{
		IntPtr value = new IntPtr(*(int*)root);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Target = document;
		return root;
	}

	internal static SPManagedDocument GetDocumentRoot(DocumentRoot* root)
	{
		IntPtr value = new IntPtr(*(int*)root);
		GCHandle gCHandle = (GCHandle)value;
		return (SPManagedDocument)gCHandle.Target;
	}

	/// <summary>
	/// Reads the same handle as GetDocumentRoot and returns the same object. The handlers call it
	/// after GetDocumentRoot has shown that the target is not null.
	/// </summary>
	internal static SPManagedDocument DereferenceDocumentRoot(DocumentRoot* root)
	{
		IntPtr value = new IntPtr(*(int*)root);
		GCHandle gCHandle = (GCHandle)value;
		return (SPManagedDocument)gCHandle.Target;
	}
}
