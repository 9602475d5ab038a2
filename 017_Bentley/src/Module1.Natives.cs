using System;
using System.Runtime.InteropServices;
using Bentley.Ustn;
using Bentley.MicroStation.StartPoint;
using Bentley.Internal.MicroStation;

/// <summary>
/// The native functions the glue calls: the host's C API (mdl*) and the base routines of the host's document, moniker
/// and document manager blocks, which the add-in's blocks fall back to.
/// </summary>
internal unsafe partial class Module1
{
	// The handle of the add-in's open resource file; none is open until the host opens one.
	internal static uint ResourceFileHandle;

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
	internal static extern void pwspHook_unpublishHooks();

	[DllImport("ustation.dll", EntryPoint = "pwspHook_checkLoadConflicts")]
	internal static extern int pwspHook_checkLoadConflicts();

	// Base routines of the host's document block.
	[DllImport("ustation.dll", EntryPoint = "MSDocument_GetDocState")]
	internal static extern MSDocumentState MSDocument_GetDocState(MSDocument* document);

	[DllImport("ustation.dll", EntryPoint = "MSDocument_GetAvailableAccess")]
	internal static extern MSDocumentAccess MSDocument_GetAvailableAccess(MSDocument* document);

	[DllImport("ustation.dll", EntryPoint = "MSDocument_GetPermissions")]
	internal static extern MSDocumentPermissions MSDocument_GetPermissions(MSDocument* document);

	[DllImport("ustation.dll", EntryPoint = "MSDocument_CompareDocument")]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool MSDocument_CompareDocument(MSDocument* document, MSDocument* other);

	[DllImport("ustation.dll", EntryPoint = "MSDocument_IsReadOnly")]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool MSDocument_IsReadOnly(MSDocument* document);

	[DllImport("ustation.dll", EntryPoint = "MSDocument_SetDocumentTime")]
	internal static extern int MSDocument_SetDocumentTime(MSDocument* document, long newTime);

	[DllImport("ustation.dll", EntryPoint = "MSDocument_GetDocumentCommitTime")]
	internal static extern int MSDocument_GetDocumentCommitTime(MSDocument* document, long* commitTime);

	[DllImport("ustation.dll", EntryPoint = "MSDocument_OnNewFileCreated")]
	internal static extern int MSDocument_OnNewFileCreated(MSDocument* document);

	[DllImport("ustation.dll", EntryPoint = "MSDocument_Put")]
	internal static extern int MSDocument_Put(MSDocument* document, MSDocumentPutMode putMode);

	[DllImport("ustation.dll", EntryPoint = "MSDocument_NeedsRefresh")]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool MSDocument_NeedsRefresh(MSDocument* document);

	[DllImport("ustation.dll", EntryPoint = "MSDocument_IsDmsDocument")]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool MSDocument_IsDmsDocument(MSDocument* document);

	[DllImport("ustation.dll", EntryPoint = "MSDocument_Fetch")]
	internal static extern int MSDocument_Fetch(MSDocument* document, MSDocumentFetchMode fetchMode);

	[DllImport("ustation.dll", EntryPoint = "MSDocument_PutMode")]
	internal static extern int MSDocument_PutMode(MSDocument* document, MSDocumentPutMode putMode);

	[DllImport("ustation.dll", EntryPoint = "MSDocument_GetMyAccess")]
	internal static extern MSDocumentAccess MSDocument_GetMyAccess(MSDocument* document);

	[DllImport("ustation.dll", EntryPoint = "MSDocumentList_Release")]
	internal static extern void MSDocumentList_Release(MSDocumentList* documentList);

	// Base routines of the host's moniker blocks.
	[DllImport("ustation.dll", EntryPoint = "MSDocumentMoniker_Compare")]
	internal static extern int MSDocumentMoniker_Compare(MSDocumentMoniker* moniker, MSBaseMoniker* other);

	[DllImport("ustation.dll", EntryPoint = "MSFolderMoniker_Compare")]
	internal static extern int MSFolderMoniker_Compare(MSFolderMoniker* moniker, MSBaseMoniker* other);

	// Base routines of the host's document manager block.
	[DllImport("ustation.dll", EntryPoint = "MSDocumentManager_ProcessDocumentName")]
	internal static extern int MSDocumentManager_ProcessDocumentName(MSDocumentManager* manager, char* documentName);

	[DllImport("ustation.dll", EntryPoint = "MSDocumentManager_AddDmsConnection")]
	internal static extern int MSDocumentManager_AddDmsConnection(MSDocumentManager* manager);

	[DllImport("ustation.dll", EntryPoint = "MSDocumentManager_FollowLink")]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool MSDocumentManager_FollowLink(MSDocumentManager* manager, int* link, void* linkData);

	[DllImport("ustation.dll", EntryPoint = "MSDocumentManager_CreateMonikerFromString")]
	internal static extern MSDocumentMoniker* MSDocumentManager_CreateMonikerFromString(MSDocumentManager* manager, char* monikerString, char* basePath, sbyte* envvar, [MarshalAs(UnmanagedType.U1)] bool fullPathFirst);

	[DllImport("ustation.dll", EntryPoint = "MSDocumentManager_CreateFolderMonikerFromString")]
	internal static extern MSFolderMoniker* MSDocumentManager_CreateFolderMonikerFromString(MSDocumentManager* manager, char* monikerString, char* basePath, sbyte* envvar, [MarshalAs(UnmanagedType.U1)] bool fullPathFirst);

	[DllImport("ustation.dll", EntryPoint = "MSDocumentManager_CreateMonikerList")]
	internal static extern MSDocumentMonikerList* MSDocumentManager_CreateMonikerList(MSDocumentManager* manager, stringList* names, char* basePath, char* dirCfgVar);

	[DllImport("ustation.dll", EntryPoint = "MSDocumentManager_CreateMonikerFromStreamName")]
	internal static extern MSDocumentMoniker* MSDocumentManager_CreateMonikerFromStreamName(MSDocumentManager* manager, char* streamName);

	[DllImport("ustation.dll", EntryPoint = "MSDocumentManager_GetActiveDocument")]
	internal static extern MSDocument* MSDocumentManager_GetActiveDocument(MSDocumentManager* manager);

	[DllImport("ustation.dll", EntryPoint = "MSDocumentManager_GetManager")]
	internal static extern MSDocumentManager* MSDocumentManager_GetManager();

	// The add-in's folder monikers: construction over a block from @new, and the check that the moniker names nothing.
	[DllImport("ustation.dll", EntryPoint = "SPFolderMoniker_Construct")]
	internal static extern SPFolderMoniker* SPFolderMoniker_Construct(SPFolderMoniker* block, char* monikerString, char* basePath, sbyte* envvar, [MarshalAs(UnmanagedType.U1)] bool fullPathFirst);

	[DllImport("ustation.dll", EntryPoint = "SPFolderMoniker_IsEmpty")]
	internal static extern int SPFolderMoniker_IsEmpty(SPFolderMoniker* moniker);

	[DllImport("ustation.dll", EntryPoint = "MSDocument_PutMode")]
	internal static extern int MSDocument_PutMode(MSDocument* document, MSDocumentPutMode putMode, char* comment);

	[DllImport("ustation.dll", EntryPoint = "MSDocument_IsMoniker")]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool MSDocument_IsMoniker(SPDocument* document, SPDocumentMoniker* moniker);

	// The host's part of the document manager block.
	[DllImport("ustation.dll", EntryPoint = "SPDocumentManager_Construct")]
	static extern SPDocumentManager* ConstructDocumentManagerBase(SPDocumentManager* block, sbyte* taskId);

	// Sets the local file a document block is open from (the host opens that file).
	[DllImport("ustation.dll", EntryPoint = "MSDocument_SetFileName")]
	static extern void SetDocumentFileName(SPDocument* document, char* fileName);

	// Makes the add-in's document manager the host's (null gives the host its own back).
	[DllImport("ustation.dll", EntryPoint = "MSDocumentManager_SetManager")]
	internal static extern void MSDocumentManager_SetManager(MSDocumentManager* manager);

	[DllImport("ustation.dll", EntryPoint = "MSDocumentManager_CloseAll")]
	internal static extern void MSDocumentManager_CloseAll();

	[DllImport("ustation.dll")]
	internal static extern void* mdlSystem_getCurrMdlDesc();

	[DllImport("ustation.dll")]
	internal static extern int mdlSystem_getWorkerMode();

	[DllImport("ustation.dll")]
	internal static extern byte* mdlSystem_getModes();

	[DllImport("ustation.dll")]
	internal static extern DgnModelRef* mdlModelRef_getActive();

	[DllImport("ustation.dll")]
	internal static extern Bentley.DgnFile* mdlModelRef_getDgnFile(DgnModelRef* modelRef);

	[DllImport("ustation.dll")]
	internal static extern int dgnFileObj_getTargetFormat(Bentley.DgnFile* file);

	[DllImport("ustation.dll")]
	internal static extern Bentley.DgnCache* mdlModelRef_getCache(DgnModelRef* modelRef);

	[DllImport("ustation.dll")]
	internal static extern IElementRef* dgnCache_findElemByID(Bentley.DgnCache* cache, ulong elemID);

	[DllImport("ustation.dll")]
	internal static extern int mdlElmdscr_getByElemRef(msElementDescr** edPP, IElementRef* elemRef, DgnModelRef* modelRef, int expandSharedCells, int a);

	[DllImport("ustation.dll")]
	internal static extern referenceFile* mdlRefFile_getInfo(DgnModelRef* modelRef);

	[DllImport("ustation.dll")]
	internal static extern int mdlRefFile_detach(DgnModelRef* modelRef);

	// Makes each reference of the model relative, asking queryChange (QueryChangeFunction) about each.
	[DllImport("ustation.dll")]
	internal static extern int mdlRefFile_makeAllRelative(DgnModelRef* modelRef, void* queryChange);

	// The host's modes block (mgds_modes); byte 5 is the read-only mode.
	internal static byte* mgds_modesP
	{
		get { return mdlSystem_getModes(); }
	}

	delegate int UnloadFunction();
	static readonly UnloadFunction s_unloadFunction = new UnloadFunction(UnloadApplication);

	static int UnloadApplication()
	{
		OnUnload();
		return 0;
	}

	// The unload function the host calls before it unloads the add-in (system function 15).
	internal static void* UnloadFunctionPointer
	{
		get { return (void*)Marshal.GetFunctionPointerForDelegate(s_unloadFunction); }
	}

	/// <summary>The active document of the host's manager, as the add-in's block.</summary>
	internal static SPDocument* GetActiveSPDocument()
	{
		return (SPDocument*)MSDocumentManager_GetActiveDocument(MSDocumentManager_GetManager());
	}

	/// <summary>The add-in follows no links itself: false hands the link to the host's manager.</summary>
	internal static bool FollowLinkInAddIn(SPDocumentManager* manager, int* link, void* linkData)
	{
		return false;
	}

	internal static global::Bentley.MicroStation.StartPoint.SPManagedDocument GetSPManagedDocument(SPDocument* document)
	{
		return GetManagedDocument(document);
	}

	/// <summary>The host moniker of a library folder: made from its server name.</summary>
	internal static MSFolderMoniker* GetSPFolderMoniker(SPDocumentManager* manager, global::Bentley.MicroStation.StartPoint.SPManagedFolder spMgdFolder)
	{
		if (null == spMgdFolder)
			return null;
		fixed (char* name = spMgdFolder.ServerFoldername)
			return CreateFolderMonikerFromString(manager, name, null, null, false);
	}

	/// <summary>Stores each document's changes on the server and keeps it checked out; the first failure is returned.</summary>
	internal static int PutDocumentsCheckedOut(SPDocumentManager* manager, System.Collections.Generic.Dictionary<string, global::Bentley.MicroStation.StartPoint.SPManagedDocument> spMgdDocList)
	{
		int status = 0;
		foreach (global::Bentley.MicroStation.StartPoint.SPManagedDocument spMgdDoc in spMgdDocList.Values)
		{
			int docStatus = spMgdDoc.PutByOptions(MSDocumentPutOptions.CheckOut);
			if (0 == status)
				status = docStatus;
		}
		return status;
	}

	/// <summary>Puts each document in the mode with the comment; the first failure is returned.</summary>
	internal static int PutDocumentsInMode(SPDocumentManager* manager, System.Collections.Generic.Dictionary<string, global::Bentley.MicroStation.StartPoint.SPManagedDocument> spMgdDocList, MSDocumentPutMode putMode, char* comment)
	{
		int status = 0;
		foreach (global::Bentley.MicroStation.StartPoint.SPManagedDocument spMgdDoc in spMgdDocList.Values)
		{
			if (null != comment)
				spMgdDoc.CheckInComment = new string(comment);
			int docStatus = spMgdDoc.Put(putMode);
			if (0 == status)
				status = docStatus;
		}
		return status;
	}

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

	// The add-in's document manager and document classes: the tables of the functions the host calls (manager: create
	// moniker, document from moniker, create dialog; document: fetch, put, file saved, new file created), kept alive
	// with their delegates.
	delegate MSDocumentMoniker* CreateMonikerFunction(SPDocumentManager* manager, char* monikerString, char* basePath, sbyte* envvar, [MarshalAs(UnmanagedType.U1)] bool fullPathFirst);
	delegate SPDocument* DocumentFromMonikerFunction(SPDocumentManager* manager, SPDocumentMoniker* moniker, int defFileId, MSDocumentOpenMode openMode);
	delegate int DocumentFetchFunction(SPDocument* document, MSDocumentFetchMode fetchMode);
	delegate int DocumentPutFunction(SPDocument* document, MSDocumentPutMode putMode);
	delegate void DocumentSavedFunction(SPDocument* document, DgnSaveReasons saveReason);
	delegate SPDocument* CreateNewDocumentDialogFunction(SPDocumentManager* manager, MSDocumentOpenDialogParams* @params, int options);
	delegate int DocumentFunction(SPDocument* document);

	static readonly Delegate[] s_managerFunctions = { new CreateMonikerFunction(CreateMonikerFromString), new DocumentFromMonikerFunction(DocumentFromMoniker),
	                                                  new CreateNewDocumentDialogFunction(CreateNewDocumentDialog) };
	static readonly Delegate[] s_documentFunctions = { new DocumentFetchFunction(FetchDocument), new DocumentPutFunction(Put), new DocumentSavedFunction(OnFileSaved),
	                                                   new DocumentFunction(NewFileCreated) };
	static IntPtr s_managerTable, s_documentTable;

	static IntPtr FunctionTable(Delegate[] functions)
	{
		IntPtr table = Marshal.AllocHGlobal(IntPtr.Size * functions.Length);
		for (int i = 0; i < functions.Length; i++)
			Marshal.WriteIntPtr(table, i * IntPtr.Size, Marshal.GetFunctionPointerForDelegate(functions[i]));
		return table;
	}

	/// <summary>The add-in's document manager over the block: the host's part, then the add-in's table of functions.</summary>
	internal static SPDocumentManager* ConstructSPDocumentManager(SPDocumentManager* block, sbyte* taskId)
	{
		ConstructDocumentManagerBase(block, taskId);
		if (IntPtr.Zero == s_managerTable)
		{
			s_managerTable = FunctionTable(s_managerFunctions);
			s_documentTable = FunctionTable(s_documentFunctions);
		}
		block->vtable = s_managerTable;
		return block;
	}

	/// <summary>
	/// The moniker holds the name only when it names a document of the connected library in integrated mode; else it
	/// is empty and the host's own moniker is made.
	/// </summary>
	internal static SPDocumentMoniker* ConstructSPDocumentMoniker(SPDocumentMoniker* block, char* monikerString, char* basePath, sbyte* envvar, [MarshalAs(UnmanagedType.U1)] bool fullPathFirst)
	{
		InitStringRoot((StringRoot*)&block->monikerRoot);
		string name = null == monikerString ? null : new string(monikerString);
		if (null != name && MSSession.InIntegratedMode() && ECOMProvider.IsConnected()
			&& null != ECOMProvider.GetNodeByMoniker(name))
		{
			SetStringRoot((StringRoot*)&block->monikerRoot, name);
		}
		return block;
	}

	internal static int IsSPDocumentMonikerEmpty(SPDocumentMoniker* moniker)
	{
		return null == moniker || null == GetStringRoot((StringRoot*)&moniker->monikerRoot) ? 1 : 0;
	}

	/// <summary>A new document block of the library holding the managed document.</summary>
	static SPDocument* NewDocument(SPManagedDocument spMgdDoc)
	{
		SPDocument* document = (SPDocument*)@new((uint)sizeof(SPDocument));
		*(IntPtr*)document = s_documentTable;
		InitDocumentRoot((DocumentRoot*)&document->managedDocumentRoot);
		SetManagedDocument(document, spMgdDoc);
		*((byte*)document + 60) = 1;
		return document;
	}

	/// <summary>The library document the moniker names.</summary>
	internal static SPDocument* DocumentFromMoniker(SPDocumentManager* manager, SPDocumentMoniker* moniker, int defFileId, MSDocumentOpenMode openMode)
	{
		SPManagedDocument spMgdDoc = new SPManagedDocument();
		spMgdDoc.ServerFilename = GetStringRoot((StringRoot*)&moniker->monikerRoot);
		return NewDocument(spMgdDoc);
	}

	/// <summary>
	/// Save as: the new library document the create dialog names, with a pending save as (its local file is uploaded
	/// once written, see OnNewFileCreated). Null outside integrated mode, on cancel, or for a name already in the
	/// library.
	/// </summary>
	internal static SPDocument* CreateNewDocumentDialog(SPDocumentManager* manager, MSDocumentOpenDialogParams* @params, int options)
	{
		SPManagedDocument spMgdDoc = null;
		try
		{
			DocumentCreateDialog dialog = new DocumentCreateDialog(@params, options);
			if (eDialogResult.Handled == dialog.ShowDialog())
				spMgdDoc = dialog.ReturnedSPManagedDocument;
		}
		catch (Exception ex)
		{
			StartPointUstationHooks.HandleExceptions(null, "Error_MSFileSaveAs", ex);
		}
		if (null == spMgdDoc || MSDocumentState.DoesNotExist != spMgdDoc.DocumentCreateState || null == spMgdDoc.LocalFilename)
			return null;
		spMgdDoc.DocumentCreateState = MSDocumentState.NonEC;
		SPDocument* document = NewDocument(spMgdDoc);
		document->saveAsPending = 1;
		fixed (char* fileName = spMgdDoc.LocalFilename)
			SetDocumentFileName(document, fileName);
		return document;
	}

	/// <summary>The document's file was written; once stored, it joins the session.</summary>
	internal static int NewFileCreated(SPDocument* document)
	{
		int status = OnNewFileCreated(document);
		if (0 == status)
			MSSession.AddSPManagedDocumentToList(GetManagedDocument(document));
		return status;
	}

	/// <summary>Fetches the document; once fetched, its local file is the one the host opens, and it joins the session.</summary>
	internal static int FetchDocument(SPDocument* document, MSDocumentFetchMode fetchMode)
	{
		int status = Fetch(document, fetchMode);
		SPManagedDocument spMgdDoc = GetManagedDocument(document);
		if (0 == status && null != spMgdDoc && null != spMgdDoc.LocalFilename)
		{
			fixed (char* fileName = spMgdDoc.LocalFilename)
				SetDocumentFileName(document, fileName);
			MSSession.AddSPManagedDocumentToList(spMgdDoc);
		}
		return status;
	}
}
