using System;
using System.Runtime.InteropServices;
using Bentley.Ustn;
using Bentley.Internal.MicroStation;

/// <summary>
/// The native functions the glue calls: the host's C API (mdl*) and the base routines of the host's document, moniker
/// and document manager blocks, which the add-in's blocks fall back to.
/// </summary>
internal unsafe partial class Module1
{
	// The handle of the add-in's open resource file; none is open until the host opens one.
	internal static uint lm;

	// Host C API.
	[DllImport("ustation.dll")]
	internal static extern int mdlResource_closeFile(uint rscFileHandle);

	[DllImport("ustation.dll")]
	internal static extern int mdlSystem_setFunction(int type, void* function);

	[DllImport("ustation.dll")]
	internal static extern sbyte* mdlSystem_getCurrTaskID();

	[DllImport("ustation.dll")]
	internal static extern int mdlState_registerStringIds(int commandStringId, int promptStringId);

	[DllImport("ustation.dll")]
	internal static extern int mdlOutput_rscPrintf(int field, uint rscFileHandle, int messageListId, int messageId);

	[DllImport("ustation.dll")]
	internal static extern void mdlDialog_cmdNumberQueue(int atFront, int cmdNumber, sbyte* taskId, int fromKeyin);

	[DllImport("ustation.dll")]
	internal static extern void mdlDialog_textPDMItemSetEnabled(ditem_pulldownmenuitem* menuItem, int enabled);

	[DllImport("ustation.dll")]
	internal static extern void mdlDialog_textPDMItemSetMark(ditem_pulldownmenuitem* menuItem, int markType);

	[DllImport("ustation.dll")]
	internal static extern int mdlSession_isReferenceActiveOnly();

	[DllImport("ustation.dll")]
	internal static extern void mdlOutput_errorNum(int messageNumber);

	[DllImport("ustation.dll")]
	internal static extern int mdlVersion_getProductID();

	[DllImport("ustation.dll")]
	internal static extern int mdlLicense_isLicenseDisabled();

	[DllImport("ustation.dll")]
	internal static extern void mdlSystem_startBusyCursor();

	// The add-in's own native half: its hooks and the loader's checks.
	[DllImport("ustation.dll")]
	internal static extern void pwspHook_publishHooks();

	[DllImport("ustation.dll", EntryPoint = "pwspHook_unpublishHooks")]
	internal static extern void ou();

	[DllImport("ustation.dll", EntryPoint = "pwspHook_checkLoadConflicts")]
	internal static extern int os();

	// Base routines of the host's document block.
	[DllImport("ustation.dll", EntryPoint = "MSDocument_GetDocState")]
	internal static extern MSDocumentState aaa(MSDocument* document);

	[DllImport("ustation.dll", EntryPoint = "MSDocument_GetAvailableAccess")]
	internal static extern MSDocumentAccess aab(MSDocument* document);

	[DllImport("ustation.dll", EntryPoint = "MSDocument_GetPermissions")]
	internal static extern MSDocumentPermissions aac(MSDocument* document);

	[DllImport("ustation.dll", EntryPoint = "MSDocument_CompareDocument")]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool aad(MSDocument* document, MSDocument* other);

	[DllImport("ustation.dll", EntryPoint = "MSDocument_IsReadOnly")]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool aae(MSDocument* document);

	[DllImport("ustation.dll", EntryPoint = "MSDocument_SetDocumentTime")]
	internal static extern int aaf(MSDocument* document, long newTime);

	[DllImport("ustation.dll", EntryPoint = "MSDocument_GetDocumentCommitTime")]
	internal static extern int aag(MSDocument* document, long* commitTime);

	[DllImport("ustation.dll", EntryPoint = "MSDocument_OnNewFileCreated")]
	internal static extern int aah(MSDocument* document);

	[DllImport("ustation.dll", EntryPoint = "MSDocument_Put")]
	internal static extern int aan(MSDocument* document, MSDocumentPutMode putMode);

	[DllImport("ustation.dll", EntryPoint = "MSDocument_NeedsRefresh")]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool xe(MSDocument* document);

	[DllImport("ustation.dll", EntryPoint = "MSDocument_IsDmsDocument")]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool xf(MSDocument* document);

	[DllImport("ustation.dll", EntryPoint = "MSDocument_Fetch")]
	internal static extern int xg(MSDocument* document, MSDocumentFetchMode fetchMode);

	[DllImport("ustation.dll", EntryPoint = "MSDocument_PutMode")]
	internal static extern int xh(MSDocument* document, MSDocumentPutMode putMode);

	[DllImport("ustation.dll", EntryPoint = "MSDocument_GetMyAccess")]
	internal static extern MSDocumentAccess xi(MSDocument* document);

	[DllImport("ustation.dll", EntryPoint = "MSDocumentList_Release")]
	internal static extern void xp(MSDocumentList* documentList);

	// Base routines of the host's moniker blocks.
	[DllImport("ustation.dll", EntryPoint = "MSDocumentMoniker_Compare")]
	internal static extern int zq(MSDocumentMoniker* moniker, MSBaseMoniker* other);

	[DllImport("ustation.dll", EntryPoint = "MSFolderMoniker_Compare")]
	internal static extern int aaw(MSFolderMoniker* moniker, MSBaseMoniker* other);

	// Base routines of the host's document manager block.
	[DllImport("ustation.dll", EntryPoint = "MSDocumentManager_ProcessDocumentName")]
	internal static extern int xb(MSDocumentManager* manager, char* documentName);

	[DllImport("ustation.dll", EntryPoint = "MSDocumentManager_AddDmsConnection")]
	internal static extern int wy(MSDocumentManager* manager);

	[DllImport("ustation.dll", EntryPoint = "MSDocumentManager_FollowLink")]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool wz(MSDocumentManager* manager, int* link, void* linkData);

	[DllImport("ustation.dll", EntryPoint = "MSDocumentManager_CreateMonikerFromString")]
	internal static extern MSDocumentMoniker* abb(MSDocumentManager* manager, char* monikerString, char* basePath, sbyte* envvar, [MarshalAs(UnmanagedType.U1)] bool fullPathFirst);

	[DllImport("ustation.dll", EntryPoint = "MSDocumentManager_CreateFolderMonikerFromString")]
	internal static extern MSFolderMoniker* abc(MSDocumentManager* manager, char* monikerString, char* basePath, sbyte* envvar, [MarshalAs(UnmanagedType.U1)] bool fullPathFirst);

	[DllImport("ustation.dll", EntryPoint = "MSDocumentManager_CreateMonikerList")]
	internal static extern MSDocumentMonikerList* abt(MSDocumentManager* manager, stringList* names, char* basePath, char* dirCfgVar);

	[DllImport("ustation.dll", EntryPoint = "MSDocumentManager_CreateMonikerFromStreamName")]
	internal static extern MSDocumentMoniker* abv(MSDocumentManager* manager, char* streamName);

	[DllImport("ustation.dll", EntryPoint = "MSDocumentManager_GetActiveDocument")]
	internal static extern MSDocument* zw(MSDocumentManager* manager);

	[DllImport("ustation.dll", EntryPoint = "MSDocumentManager_GetManager")]
	internal static extern MSDocumentManager* zv();

	// The add-in's monikers: construction over a block from @new, and the check that the moniker names nothing.
	[DllImport("ustation.dll", EntryPoint = "SPDocumentMoniker_Construct")]
	internal static extern SPDocumentMoniker* te(SPDocumentMoniker* block, char* monikerString, char* basePath, sbyte* envvar, [MarshalAs(UnmanagedType.U1)] bool fullPathFirst);

	[DllImport("ustation.dll", EntryPoint = "SPDocumentMoniker_IsEmpty")]
	internal static extern int tn(SPDocumentMoniker* moniker);

	[DllImport("ustation.dll", EntryPoint = "SPFolderMoniker_Construct")]
	internal static extern SPFolderMoniker* tp(SPFolderMoniker* block, char* monikerString, char* basePath, sbyte* envvar, [MarshalAs(UnmanagedType.U1)] bool fullPathFirst);

	[DllImport("ustation.dll", EntryPoint = "SPFolderMoniker_IsEmpty")]
	internal static extern int ty(SPFolderMoniker* moniker);

	/// <summary>A zeroed native block of the given size (C++ operator new).</summary>
	internal static void* @new(uint size)
	{
		IntPtr block = Marshal.AllocHGlobal((int)size);
		byte* bytes = (byte*)block;
		for (uint i = 0; i < size; i++)
			bytes[i] = 0;
		return (void*)block;
	}

	/// <summary>Frees a block from @new (C++ operator delete).</summary>
	internal static void delete(void* block)
	{
		if (null != block)
			Marshal.FreeHGlobal((IntPtr)block);
	}
}
