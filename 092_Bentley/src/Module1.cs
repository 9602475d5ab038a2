/*
 * Static helpers that connect the add-in to the MDL native API by reading and writing native
 * structs at fixed byte offsets. Element handles are filled by the two AssignElemHandle overloads
 * and torn down by ReleaseElementHandle, which relies on the ownership byte those overloads set.
 * Dialogs are found, opened and closed by resource id. Tools are started through mdlState calls
 * that register callback pointers kept in static fields. A shared table of function records,
 * functionItems with functionItemCount entries, is searched by GUID string and cleared when a
 * client task exits. XmlDom and XmlNode structs are built in caller memory by the wrappers at the
 * end.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Bentley;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Memory;
using Bentley.PrintPreparation;
using Bentley.Ustn;
using Bentley.Ustn.Element;

internal unsafe partial class Module1
{
    internal static void HandleTaskExit(void* pMdlDesc, int exitReason, sbyte* pTaskId)
    {
        // Work is done only when both a task id and a descriptor are given. Descriptor references
        // are cleared from the function table before client functions are unloaded, so no record
        // keeps pointing at the exiting descriptor.
        if (pTaskId != null && pMdlDesc != null)
        {
            ClearDescriptorReferences((mdlDesc*)pMdlDesc);
            UnloadClientFunctions((mdlDesc*)pMdlDesc);
        }
    }

    internal static bool HasElement(ElemHandle* e)
    {
        // True when either the element-ref slot at offset 0 or the descriptor slot at offset 12 is
        // set, matching the layout AssignElemHandle writes; a handle with a descriptor but no
        // persistent ref still counts as holding an element.
        return *(int*)e != 0 || *(int*)((byte*)e + 12) != 0;
    }

    internal static void ReleaseEditElement(EditElemHandle* e)
    {
        ReleaseElementHandle((ElemHandle*)e);
    }

    internal static void ReleaseElement(ElemHandle* e)
    {
        ReleaseElementHandle(e);
    }

    /// <summary>
    /// The descriptor is freed first. The handler is cleared only when the int at offset 4 is
    /// non-zero, and the remaining references are cleared last.
    /// </summary>
    internal static void ReleaseElementHandle(ElemHandle* e)
    {
        FreeElementDescriptor(e);
        if (*(int*)((byte*)e + 4) != 0)
        {
            ClearElementHandler(e);
        }
        ClearElementHandleRefs(e);
    }

    internal static void FreeElementDescriptor(ElemHandle* e)
    {
        // Offset 12 holds the descriptor and byte 21 the ownership flag set by AssignElemHandle.
        // The descriptor chain is freed only when it is owned; a borrowed one is just dropped.
        // Both the flag and the slot are reset, so a second release finds nothing to free.
        msElementDescr** descrP = (msElementDescr**)((byte*)e + 12);
        if (*descrP != null)
        {
            if (*((byte*)e + 21) != 0)
            {
                mdlElmdscr_freeAll(descrP);
                *((byte*)e + 21) = 0;
            }
            *descrP = null;
        }
    }

    internal static NativeValueType* PlacementNew(NativeValueType* e, NativeValueType* location)
    {
        return e;
    }

    internal static void FreeXmlDom(CXmlDom** xmlDomRefP)
    {
        // The caller's pointer is nulled after the free, so later code sees no DOM rather than a
        // freed one.
        mdlXMLDom_free(*xmlDomRefP);
        *xmlDomRefP = null;
    }

    internal static void LoadXmlDom(CXmlDom** domRef, DgnModelRef* modelRef)
    {
        try
        {
            // isLoadingXmlDom is true only while the read runs; the finally block resets it even
            // if ReadXmlDomForModel throws.
            isLoadingXmlDom = true;
            ReadXmlDomForModel(domRef, modelRef);
        }
        finally
        {
            isLoadingXmlDom = false;
        }
    }

    internal static void InitBuffers()
    {
        // Only the first call resets the buffer state; later calls leave an allocated buffer
        // alone. FreeBuffers leaves buffersInitialized set.
        if (!buffersInitialized)
        {
            bufferSize = 0;
            buffer = null;
            buffersInitialized = true;
        }
    }

    internal static void FreeBuffers()
    {
        // Freeing resets both the size and the pointer, so calling FreeBuffers twice frees the
        // buffer once.
        if (buffer != null)
        {
            free(buffer);
            bufferSize = 0;
            buffer = null;
        }
    }

    internal static rawitemhdr* FindDialogItem(guidialog* pDb, uint itemType, int itemId)
    {
        // A null dialog means the main dialog; if that dialog is not open, the lookup returns
        // null. The child search starts from the dialog's first base item.
        if (pDb == null)
        {
            pDb = mdlDialog_find(10000, null);
            if (pDb == null)
            {
                return null;
            }
        }
        return mdlDialog_rItemChildGetByTypeAndId(mdlDialog_rItemBaseGetByIndex(pDb, 0), (int)itemType, itemId, 0, 0, 1);
    }

    internal static void DestroyTreeModel()
    {
        mdlTreeModel_destroy(treeModel, 1);
    }

    internal static bool SelectTemplateRow(rawitemhdr* pTreeRih, PrintPrepTemplate* templateRef)
    {
        // Returns false when the template has no tree node, and the selection is left as it was.
        guiTreeNode* node = FindTemplateNode(templateRef);
        if (node == null)
        {
            return false;
        }

        guiTreeNode* parent = mdlTreeNode_getParent(node);
        // A collapsed parent is expanded, and the dialog is told the model changed, before the
        // display row index is read, so the index is taken while the node's row is shown.
        if (mdlTreeNode_isExpanded(parent) == 0)
        {
            mdlTreeNode_expand(parent);
            mdlDialog_treeModelUpdated(pTreeRih, 1);
        }

        int rowIndex = mdlTreeModel_getDisplayRowIndex(treeModel, node);
        // isSelectingTemplateRow is true only during the selection call and is cleared before the
        // row is scrolled into view.
        isSelectingTemplateRow = true;
        mdlDialog_treeSelectCells(pTreeRih, rowIndex, rowIndex, 0, 0, 1, 1);
        isSelectingTemplateRow = false;
        mdlDialog_treeMakeRowVisible(pTreeRih, rowIndex);
        return true;
    }

    internal static void OpenMainDialog(sbyte* unparsedP)
    {
        if (mdlDialog_find(10000, null) == null)
        {
            mdlDialog_open(0u, 10000);
        }
    }

    internal static void CloseMainDialog(sbyte* unparsedP)
    {
        guidialog* db = mdlDialog_find(10000, null);
        if (db != null)
        {
            mdlDialog_closeCommandQueue(db);
        }
    }

    internal static void ToggleMainDialog(sbyte* unparsedP)
    {
        // Closes the main dialog when it is open and opens it otherwise.
        guidialog* db = mdlDialog_find(10000, null);
        if (db != null)
        {
            mdlDialog_closeCommandQueue(db);
        }
        else
        {
            mdlDialog_open(0u, 10000);
        }
    }

    internal static void SetMainDialogItemsEnabled(int enabled)
    {
        guidialog* db = mdlDialog_find(10000, null);
        // Nothing happens when the main dialog is closed; otherwise the same enabled value goes to
        // both tool box children.
        if (db != null)
        {
            mdlDialog_toolBoxChildSetEnabledByTypeAndId(db, 1766879088, 10005, 0, enabled, 1);
            mdlDialog_toolBoxChildSetEnabledByTypeAndId(db, 1766026584, 10002, 0, enabled, 1);
        }
    }

    internal static void ResetPrintPanel(sbyte* unparsedP)
    {
        ResetPrintPanelItems();
    }

    internal static int printprepApi_saveXmlConfig(sbyte* pFilename)
    {
        // Returns the same status value that LookupFunctionIndex uses for a failed lookup,
        // whatever the file name.
        return 32768;
    }

    internal static uint GetMaxAllocationSize(NativeValueType* e)
    {
        return 2147483647u;
    }

    internal static char* AllocateChars(NativeValueType* e, uint count)
    {
        // The byte size is count shifted left by one, two bytes per char: 10 chars request 20
        // bytes.
        return (char*)memutil_malloc(count << 1, 1299005804);
    }

    internal static void FreeChars(NativeValueType* e, char* ptr, uint count)
    {
        // The count is not needed here because memutil_free takes only the pointer.
        memutil_free(ptr);
    }

    internal static NativeValueType* PlacementNew(NativeValueType* e)
    {
        return e;
    }

    internal static char* GetWideChars(WString* e)
    {
        return WStringCStr((std.NativeWString*)e);
    }

    internal static void FreeWideString(WString* e)
    {
        WStringDestroy((std.NativeWString*)e);
    }

    internal static WString* AssignWideString(WString* e, char* input)
    {
        WStringAssign((std.NativeWString*)e, input);
        return e;
    }

    private static bool WideStringEquals(char* first, char* second)
    {
        // Both strings must be zero-terminated. The loop advances while chars match and succeeds
        // only when both strings end together: for "ab" and "abc", the third step compares 0 with
        // 'c' and returns false.
        while (*first == *second)
        {
            if (*first == 0)
            {
                return true;
            }
            first++;
            second++;
        }
        return false;
    }

    internal static printprepfuncitemex* FindFunctionItemByGuid(char* pwGuid)
    {
        for (int i = 0; i < functionItemCount; i++)
        {
            printprepfuncitemex* item = functionItems + i;
            // Casting the record to char* compares the GUID string stored at the start of each
            // record. The first match in table order is returned, or null if there is none.
            if (WideStringEquals((char*)item, pwGuid))
            {
                return item;
            }
        }
        return null;
    }

    internal static void ClearDescriptorReferences(mdlDesc* pClientDescr)
    {
        for (int i = 0; i < functionItemCount; i++)
        {
            byte* item = (byte*)(functionItems + i);
            // Each record whose descriptor pointer at byte 760 is the exiting client has that
            // pointer nulled and the int at byte 764 zeroed. Records of other clients are
            // untouched.
            if (*(mdlDesc**)(item + 760) == pClientDescr)
            {
                *(mdlDesc**)(item + 760) = null;
                *(int*)(item + 764) = 0;
            }
        }
    }

    internal static int LookupFunctionIndex(int* pIndex, char* pwGuid)
    {
        // Defaults are index -1 and status 32768. A match at, say, entry 2 sets index 2 and status
        // 0, and the loop stops at the first match.
        int status = 32768;
        *pIndex = -1;
        for (int i = 0; i < functionItemCount; i++)
        {
            if (WideStringEquals((char*)(functionItems + i), pwGuid))
            {
                *pIndex = i;
                status = 0;
                break;
            }
        }
        return status;
    }

    internal static int GetFunctionCount()
    {
        return functionItemCount;
    }

    internal static printprepfuncitemex* GetFunctionItem(int index)
    {
        printprepfuncitemex* item = null;
        // An index outside 0 to functionItemCount - 1 returns null instead of a pointer past the
        // table.
        if (index >= 0 && index < functionItemCount)
        {
            item = functionItems + index;
        }
        return item;
    }

    internal static void ResetActiveModel(DgnModelRef* modelRef)
    {
        RefreshActiveModelData();
    }

    internal static void OnModelStateChanged(sbyte* fileNameP, int state)
    {
        // Only state 0 refreshes the active model data; other states are ignored.
        if (state == 0)
        {
            ResetActiveModel(mdlModelRef_getActive());
            RefreshActiveModelData();
        }
    }

    internal static int FindMatchingElement(msElementUnion* pElement, int* pFound, int operation, uint offset, msElementDescr* pElemDscr)
    {
        // A frame element sets *pFound and returns 32768; any other element returns 0 and leaves
        // *pFound unchanged.
        if (IsFrameElement(pElement) != 0)
        {
            *pFound = 1;
            return 32768;
        }
        return 0;
    }

    internal static void HandleChangeTrackAction(msElementDescr* pAfterUndoRedo, msElementDescr* pBeforeUndoRedo, CHANGE_TRACK_Action action, int isUndo, changeTrackInfo* pInfo)
    {
        // A descriptor present only after the change is treated as an add, and one present only
        // before it as a remove. When both are present, or neither, nothing is applied.
        if (pAfterUndoRedo != null)
        {
            if (pBeforeUndoRedo == null)
            {
                ApplyAddOperation(pAfterUndoRedo);
            }
        }
        else if (pBeforeUndoRedo != null)
        {
            ApplyRemoveOperation(pBeforeUndoRedo);
        }
    }

    internal static void HandleUndoRedoChange(msElementDescr* pNewDescr, msElementDescr* pOldDescr, changeTrackInfo* pInfo, int* pCantBeUndoneFlag)
    {
        // Ignored while change tracking is suspended. The first int of the info is the action: 1
        // removes the old descriptor, 2 adds the new one, and any other value does nothing.
        if (IsChangeTrackingSuspended() == 0)
        {
            int action = *(int*)pInfo;
            if (action == 1)
            {
                ApplyRemoveOperation(pOldDescr);
            }
            else if (action == 2)
            {
                ApplyAddOperation(pNewDescr);
            }
        }
    }

    internal static void RefreshXmlDomForModel()
    {
        CXmlDom* dom = GetActiveXmlDom();
        // The DOM is loaded for the active model only when it is not already loaded, so repeated
        // calls do not reload it.
        if (IsXmlDomLoaded(dom) == 0)
        {
            LoadXmlDomForModel(dom, mdlModelRef_getActive());
        }
    }

    internal static void ApplyAddOperation(msElementDescr* pDescr)
    {
        // Add and remove differ only in the callback passed to mdlElmdscr_operation; both pass no
        // user data and the same option value.
        mdlElmdscr_operation(pDescr, (void*)addElementCallback, null, 11);
    }

    internal static void ApplyRemoveOperation(msElementDescr* pDescr)
    {
        mdlElmdscr_operation(pDescr, (void*)removeElementCallback, null, 11);
    }

    internal static void SetToolItemEnabled(int itemType, int itemId, int enabled)
    {
        guidialog* db = mdlDialog_getToolSettings();
        dialogitem* item = mdlDialog_itemGetByTypeAndId(db, itemType, itemId, 0);
        if (item != null)
        {
            // Nothing changes when the tool settings dialog has no such item. The enable call
            // takes the int stored at offset 8 of the found item.
            mdlDialog_itemSetEnabledState(db, *(int*)((byte*)item + 8), enabled, 1);
        }
    }

    internal static uint GetFrameItemFlags(FrameItem* e)
    {
        return *(uint*)((byte*)e + 36);
    }

    /// <summary>
    /// Fills the struct at fixed offsets: units at 0, printable offset at 8, printable size at 24
    /// and total size at 40, each a 2D point in the given units.
    /// </summary>
    internal static FormSizeInfo* FillFormSizeInfo(FormSizeInfo* e, Bentley.MicroStation.Print.IPrinterForm printerForm, Bentley.Print.Units units)
    {
        *(int*)e = (int)units;
        *(Bentley.Geometry.DPoint2d*)((byte*)e + 8) = printerForm.GetPrintableOffset(units);
        *(Bentley.Geometry.DPoint2d*)((byte*)e + 24) = printerForm.GetPrintableSize(units);
        *(Bentley.Geometry.DPoint2d*)((byte*)e + 40) = printerForm.GetTotalSize(units);
        return e;
    }

    internal static void HandleDockedWindowMessage(dialogmessage* dmP)
    {
        *(int*)dmP = 1;
        // The message is marked handled up front and unmarked for any message type other than 1.
        // For type 1 the application area is reorganised only when the window is docked.
        if (*(int*)((byte*)dmP + 4) != 1)
        {
            *(int*)dmP = 0;
        }
        else if (mdlWindow_getDocked(*(int*)((byte*)dmP + 8)) != 0)
        {
            mdlWindow_organizeApplicationArea();
        }
    }

    internal static int DeleteRowAppData(listRow* pRow)
    {
        // The row's app data is treated as a FormSizeInfo and deleted only when present; the
        // callback returns 0 either way.
        FormSizeInfo* info = (FormSizeInfo*)mdlListRow_getAppData(pRow);
        if (info != null)
        {
            delete(info);
        }
        return 0;
    }

    internal static void DestroyListModel(listModel* pListModel)
    {
        listRow* row = mdlListModel_getFirstRow(pListModel);
        // The app data of every row is deleted before the model itself is destroyed, since after
        // destruction the rows can no longer be walked.
        while (row != null)
        {
            delete(mdlListRow_getAppData(row));
            row = mdlListModel_getNextRow(pListModel, row);
        }
        mdlListModel_destroy(pListModel, 1);
    }

    internal static void HandleItemMessage(dialogitemmessage* dimP)
    {
        *(int*)dimP = 0;
        // The message starts marked unhandled. Only message type 71 with a non-zero field at byte
        // 32 restarts the current command.
        if (*(int*)((byte*)dimP + 4) == 71 && *(int*)((byte*)dimP + 32) != 0)
        {
            mdlState_restartCurrentCommand();
        }
    }

    internal static int HideDialogItem(guidialog* dbP, int itemType, int itemId, int ignoreFocusOut)
    {
        dialogitem* item = mdlDialog_itemGetByTypeAndId(dbP, itemType, itemId, 0);
        if (item != null)
        {
            // The raw item header sits at byte 52 of the dialog item. A missing item returns 1;
            // otherwise the result of the hide call is returned.
            return mdlDialog_rItemHide(*(rawitemhdr**)((byte*)item + 52), 1);
        }
        return 1;
    }

    internal static void ShowDialogItem(guidialog* dbP, int itemType, int itemId)
    {
        dialogitem* item = mdlDialog_itemGetByTypeAndId(dbP, itemType, itemId, 0);
        if (item != null)
        {
            // A missing item is ignored; otherwise the raw header at byte 52 is shown and then
            // synched.
            mdlDialog_rItemShow(*(rawitemhdr**)((byte*)item + 52));
            mdlDialog_rItemSynch(*(rawitemhdr**)((byte*)item + 52));
        }
    }

    internal static void OpenSecondaryDialog(sbyte* unparsedP)
    {
        if (mdlDialog_find(510000, null) == null)
        {
            // The default command is started before the secondary dialog opens, and neither
            // happens when that dialog is already open.
            mdlState_startDefaultCommand();
            mdlDialog_open(0u, 510000);
        }
    }

    internal static void SetDialogItemVisible(guidialog* pDb, int itemType, int itemId, int visible)
    {
        dialogitem* item = GetDialogItem(pDb, itemType, itemId);
        if (item != null)
        {
            rawitemhdr* rawItem = *(rawitemhdr**)((byte*)item + 52);
            // Showing also enables and redraws the item; hiding leaves its enabled state as it
            // was.
            if (visible != 0)
            {
                mdlDialog_rItemShow(rawItem);
                mdlDialog_rItemEnabledStateSet(rawItem, 1, 1);
                mdlDialog_rItemDraw(rawItem);
            }
            else
            {
                mdlDialog_rItemHide(rawItem, 1);
            }
        }
    }

    internal static void OpenPreviewDialog(sbyte* pUnparsed)
    {
        if (mdlDialog_find(520000, null) == null)
        {
            mdlDialog_open(0u, 520000);
        }
    }

    internal static int ModifyScannedElement(IElementRef* elemRef, void* areaKey, scanCriteria* pScanCriteria)
    {
        // Each scanned element is modified in its scan model by modifyAreaCallback, with areaKey
        // passed as the callback argument; the scan callback always returns 0.
        mdlModify_elementSingle(mdlScanCriteria_getModel(pScanCriteria), elementRef_getFilePos(elemRef), 1, 2, (void*)modifyAreaCallback, areaKey, 0);
        return 0;
    }

    internal static void StartModifyCommand(sbyte* unparsedP)
    {
        // The tool starts only when the active model type is 1; any other type falls back to the
        // default command.
        if (mdlModelRef_getModelType(mdlModelRef_getActive()) != 1)
        {
            mdlState_startDefaultCommand();
        }
        else
        {
            // The modify command is registered first, then the dynamics function. Locate is then
            // reset and given its prelocate filter and hilite callbacks before auto-locate is
            // switched on.
            mdlState_startModifyCommand(null, (void*)modifyAcceptCallback, null, null, null, 0, 0, 1, 0);
            mdlState_setFunction(5, (void*)modifyDynamicsCallback);
            mdlLocate_clear();
            mdlLocate_normal();
            mdlLocate_setCursor();
            mdlLocate_setFunction(MDL_LOCATE_Callbacks.LOCATE_GLOBAL_PRELOCATE, (void*)locateFilterCallback);
            mdlLocate_setFunction(MDL_LOCATE_Callbacks.LOCATE_HILITE, (void*)locateHiliteCallback);
            mdlAutoLocate_enable(1, 1, 1);
        }
    }

    internal static int AcceptFrameElement(msElementUnion* pElement, int* pAccept, int operation, uint offset, msElementDescr* pDescr)
    {
        // Same test as FindMatchingElement: a frame element sets *pAccept and returns 32768, and
        // other elements return 0.
        if (IsFrameElement(pElement) != 0)
        {
            *pAccept = 1;
            return 32768;
        }
        return 0;
    }

    internal static void ClosePreviewDialog()
    {
        guidialog* db = mdlDialog_find(520000, null);
        if (db != null)
        {
            mdlDialog_closeCommandQueue(db);
        }
    }

    internal static void CompleteDataPoint(_dPoint3d* pPoint, int view)
    {
        // The final point is handled with draw mode 0, and then the current command is restarted.
        HandleFrameDataPoint(pPoint, view, 0);
        mdlState_restartCurrentCommand();
    }

    internal static void ProcessDataPoint(_dPoint3d* pPoint, int view, int drawMode)
    {
        HandleFrameDataPoint(pPoint, view, drawMode);
    }

    internal static EditElemHandle* WrapEditElement(EditElemHandle* e, msElementDescr* descr, bool owned, bool isUnmodified)
    {
        AssignElemHandle((ElemHandle*)e, descr, owned, isUnmodified);
        return e;
    }

    /// <summary>
    /// Writes the handle fields: element ref at 0, an int cleared at 4, model ref at 8, descriptor
    /// at 12, an int cleared at 16, persistent flag at 20 and owned flag at 21. The owned flag is
    /// the one FreeElementDescriptor checks.
    /// </summary>
    internal static void AssignElemHandle(ElemHandle* e, msElementDescr* elDscr, bool owned, bool isPersistent)
    {
        *(msElementDescr**)((byte*)e + 12) = elDscr;
        *(bool*)((byte*)e + 20) = isPersistent;
        // The element ref is read from byte 20 of the descriptor only for a persistent handle with
        // a descriptor; a non-persistent handle gets a null ref even when the descriptor carries
        // one. The model ref comes from byte 16 of the descriptor.
        IElementRef* elRef = (isPersistent && elDscr != null) ? *(IElementRef**)((byte*)elDscr + 20) : null;
        *(IElementRef**)e = elRef;
        *(int*)((byte*)e + 4) = 0;
        DgnModelRef* modelRef = elDscr != null ? *(DgnModelRef**)((byte*)elDscr + 16) : null;
        *(DgnModelRef**)((byte*)e + 8) = modelRef;
        *(bool*)((byte*)e + 21) = owned;
        *(int*)((byte*)e + 16) = 0;
    }

    internal static void StartIdleCommand()
    {
        mdlState_startDefaultCommand();
    }

    internal static void StartPlacementTool(sbyte* unparsedP)
    {
        if (mdlModelRef_getModelType(mdlModelRef_getActive()) != 1)
        {
            mdlState_startDefaultCommand();
        }
        else
        {
            // The point count, the stored points and the state-data int at byte 420 are reset
            // before the primitive starts, so a restart does not see points from a previous run.
            placementPointCount = 0;
            ClearPlacementPoints();
            *(int*)((byte*)statedataP + 420) = 0;
            mdlState_startPrimitive((void*)placementDataPointCallback, (void*)placementResetCallback, 30, 3);
            mdlState_setFunction(4, (void*)placementDynamicsCallback);
            mdlAccuSnap_enableSnap(1);
        }
    }

    internal static void ResetPlacementTool()
    {
        // Both callback slots are cleared and dynamics is turned off before the tool is started
        // again from scratch.
        mdlState_setFunction(4, null);
        mdlState_setFunction(1, null);
        SetPlacementDynamics(0);
        StartPlacementTool(null);
    }

    internal static void StartSecondaryTool(sbyte* unparsedP)
    {
        if (mdlModelRef_getModelType(mdlModelRef_getActive()) != 1)
        {
            mdlState_startDefaultCommand();
        }
        else
        {
            // Uses the same model-type gate as the placement tool, but with the secondary
            // callbacks and no point reset.
            mdlState_startPrimitive((void*)secondaryDataPointCallback, (void*)secondaryResetCallback, 13, 3);
            mdlState_setFunction(4, (void*)secondaryDynamicsCallback);
            mdlAccuSnap_enableSnap(1);
        }
    }

    internal static void CompletePointPlacement(_dPoint3d* pointP, int view)
    {
        // Dynamics and the slot-1 callback are removed before the last point is placed with draw
        // mode 0 and the command is restarted.
        mdlState_setFunction(4, null);
        mdlState_setFunction(1, null);
        PlacePoint(pointP, view, 0);
        mdlState_restartCurrentCommand();
    }

    internal static void ProcessPointPlacement(_dPoint3d* pointP, int view, int drawMode)
    {
        PlacePoint(pointP, view, drawMode);
    }

    internal static WString* GetFrameAreaName(FrameArea* e)
    {
        // The name is a WString embedded at byte 56 and is returned by address, so callers read or
        // change it in place.
        return (WString*)((byte*)e + 56);
    }

    /// <summary>
    /// Sets the int at 0 to 0 and the doubles at 56 and 64 to the values behind fc_zeroP and fc_1P.
    /// It stores the shape at 72, an identity transform at 80 and a zero vector at 32, then sets
    /// the active vertex to -1.
    /// </summary>
    internal static ShapeHelper* InitShapeHelper(ShapeHelper* e, FrameShape* shape)
    {
        *(int*)e = 0;
        *(double*)((byte*)e + 56) = *fc_zeroP;
        *(double*)((byte*)e + 64) = *fc_1P;
        *(FrameShape**)((byte*)e + 72) = shape;
        mdlTMatrix_getIdentity((transform*)((byte*)e + 80));
        mdlVec_zero((_dVec3d*)((byte*)e + 32));
        SetActiveVertex(e, -1);
        return e;
    }

    internal static _dPoint3d* TransformShapePoint(ShapeHelper* e, _dPoint3d* point)
    {
        // The shape point is written into point and then transformed by the helper's transform at
        // byte 80, so the caller's point is overwritten with the result.
        WriteShapePoint(*(FrameShape**)((byte*)e + 72), point);
        mdlTMatrix_transformPoint(point, (transform*)((byte*)e + 80));
        return point;
    }

    internal static void ResetFrameState()
    {
        // activeFrame is deleted and nulled only if it is set; the cache is cleared in either
        // case.
        if (activeFrame != null)
        {
            delete(activeFrame);
            activeFrame = null;
        }
        ClearFrameCache();
    }

    internal static string FormatDetailsKey(int parentKey, int childKey)
    {
        // Parent 3 and child 7 give "Details_3_7".
        return string.Format("Details_{0}_{1}", parentKey, childKey);
    }

    internal static void StartMarkDetailCommand(sbyte* pUnparsed)
    {
        // The command starts only in frame mode, with runtime info present and an instance created
        // from the detail class; any failed check returns without showing a prompt.
        if (!IsFrameModeActive())
        {
            return;
        }

        FrameRuntimeInfo* runtimeInfo = GetFrameRuntimeInfo();
        if (runtimeInfo == null)
        {
            return;
        }

        ECClass detailClass = GetDetailClass(runtimeInfo);
        ECInstance instance = detailClass.CreateInstance() as ECInstance;
        if (instance != null)
        {
            InitDetailInstance(instance, detailClass);
            // The instance is initialised before the command takes it. The command text comes from
            // GetResourceString(1, 306), and the prompt is set to empty.
            Bentley.Interop.MicroStationDGN.Application app = Bentley.MicroStation.InteropServices.Utilities.ComApp;
            MarkDetailCommand command = new MarkDetailCommand(Mdl.GetAddin(), instance);
            app.CommandState.StartPrimitive(command, false);
            app.ShowCommand(GetResourceString(1, 306));
            app.ShowPrompt("");
        }
    }

    [DebuggerStepThrough]
    internal static msclr.GcBoxHandle* SetHandleTarget(msclr.GcBoxHandle* e, object target)
    {
        // The first pointer-sized field holds a GCHandle as an IntPtr. The existing handle is
        // retargeted in place, so no new handle is allocated and the box keeps the same value.
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(nint*)e));
        handle.Target = target;
        return e;
    }

    internal static object GetHandleTarget(msclr.GcBoxHandle* e)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(nint*)e));
        return handle.Target;
    }

    internal static void SyncToolSettingItems()
    {
        // Item synch runs only when a tool settings dialog exists.
        guidialog* db = mdlDialog_getToolSettings();
        if (db != null)
        {
            mdlDialog_itemsSynch(db);
        }
    }

    internal static void StartFrameCommand()
    {
        // Without frame mode or runtime info, the default command is started instead. Otherwise
        // the state-data int at byte 420 and the step counter are reset, the reset and dynamics
        // callbacks are registered, and resource message 301 is printed.
        if (!IsFrameModeActive())
        {
            mdlState_startDefaultCommand();
        }
        else if (GetFrameRuntimeInfo() == null)
        {
            mdlState_startDefaultCommand();
        }
        else
        {
            *(int*)((byte*)statedataP + 420) = 0;
            frameCommandStep = 0u;
            mdlState_setFunction(1, (void*)frameResetCallback);
            mdlState_setFunction(4, (void*)frameDynamicsCallback);
            mdlOutput_rscPrintf(2, 0u, 2, 301);
        }
    }

    internal static EditElemHandle* WrapEditElement(EditElemHandle* e)
    {
        // Builds an empty handle with no ref, no model and no descriptor, so HasElement returns
        // false for it.
        AssignElemHandle((ElemHandle*)e, null, null);
        return e;
    }

    /// <summary>
    /// Fills the handle from a ref with no descriptor. The handle is persistent only when the ref
    /// is non-null and is never owned, so releasing it frees no descriptor.
    /// </summary>
    internal static void AssignElemHandle(ElemHandle* e, IElementRef* elRef, DgnModelRef* modelRef)
    {
        *(IElementRef**)e = elRef;
        *(int*)((byte*)e + 4) = 0;
        *(DgnModelRef**)((byte*)e + 8) = modelRef;
        *(msElementDescr**)((byte*)e + 12) = null;
        *(bool*)((byte*)e + 20) = elRef != null;
        *((byte*)e + 21) = 0;
        *(int*)((byte*)e + 16) = 0;
    }

    internal static WString* ResetWideString(WString* e)
    {
        WStringInit((std.NativeWString*)e);
        return e;
    }

    internal static int ApplyElementSymbology(msElementUnion* pElement, uint* pColor, DgnModelRef* modelRef, msElementDescr* pElmDscr, msElementDescr** ppNewDscr, ModifyElementSource elemSource)
    {
        // The colour is applied through the element symbology, and the callback always returns 1.
        mdlElement_setSymbology(pElement, pColor, null, null);
        return 1;
    }

    internal static void ScanFrameModifier(FrameModifier* e)
    {
        ScanFrames((FrameScanner*)e);
    }

    internal static void StartEditTextCommand(sbyte* pUnparsed)
    {
        // Nothing starts without an active text element or when no instance is found for it. Both
        // the command text and the prompt come from resource strings with id 310.
        if (activeTextElement != null)
        {
            ECInstance instance = GetTextInstance(activeTextElement, false);
            if (instance != null)
            {
                Bentley.Interop.MicroStationDGN.Application app = Bentley.MicroStation.InteropServices.Utilities.ComApp;
                EditTextCommand command = new EditTextCommand(Mdl.GetAddin(), instance);
                app.CommandState.StartPrimitive(command, false);
                app.ShowCommand(GetResourceString(1, 310));
                app.ShowPrompt(GetResourceString(2, 310));
            }
        }
    }

    internal static void NoOpCommand(sbyte* pUnparsed)
    {
    }

    internal static sbyte* CopyWideToNarrow(WString* e, sbyte* output, int maxOutBytes)
    {
        uint outSize;
        // A zero limit sizes the output from the string itself at two bytes per char plus two for
        // the terminator, so a 5-char string gives 12. A non-zero limit is used as given.
        if (maxOutBytes == 0)
        {
            outSize = WStringLength((std.NativeWString*)e) * 2u + 2u;
        }
        else
        {
            outSize = (uint)maxOutBytes;
        }
        return MSWCharToChar(output, WStringBuffer((std.NativeWString*)e), outSize);
    }

    internal static int FreeTreeNodeAppData(guiTreeNode* pNode, void* pUserData)
    {
        void* appData = mdlTreeNode_getAppData(pNode);
        // App data is freed when present, and the function returns 0 in both cases.
        if (appData != null)
        {
            dlmSystem_mdlFree(appData);
        }
        return 0;
    }

    internal static bool TryBuildFileName(WFilename* e)
    {
        // WFilename holds four 512-byte parts at offsets 0, 512, 1024 and 1536 and the built name
        // at 2048. The result is whether that built name exists.
        char* fullName = (char*)((byte*)e + 2048);
        mdlFile_buildNameW(fullName, (char*)e, (char*)((byte*)e + 512), (char*)((byte*)e + 1024), (char*)((byte*)e + 1536));
        return FileNameExists(fullName);
    }

    internal static char* BuildFileNameBuffer(WFilename* e)
    {
        // Does the same build as TryBuildFileName but returns the built name in place without
        // checking that it exists.
        char* fullName = (char*)((byte*)e + 2048);
        mdlFile_buildNameW(fullName, (char*)e, (char*)((byte*)e + 512), (char*)((byte*)e + 1024), (char*)((byte*)e + 1536));
        return fullName;
    }

    internal static bool TryExpandConfigVar(WString* expanded, sbyte* expression)
    {
        // On success the expanded text is copied and the config buffer freed. On failure the
        // output is cleared, so it never keeps an older value.
        sbyte* value = mdlSystem_expandCfgVar(expression);
        if (value != null)
        {
            AssignFromNarrowString(expanded, value);
            mdlSystem_freeCfgVarBuffer(value);
            return true;
        }
        WStringClear((std.NativeWString*)expanded);
        return false;
    }

    internal static void AssignFromNarrowString(WString* e, sbyte* input)
    {
        if (input == null)
        {
            WStringClear((std.NativeWString*)e);
            return;
        }

        sbyte* inputEnd = input;
        while (*inputEnd != 0)
        {
            inputEnd++;
        }
        // The size counts the terminator: "abc" gives 4, and the string is resized to that size
        // before conversion.
        uint size = (uint)(inputEnd - input + 1);

        WStringResize((std.NativeWString*)e, size);
        CharToMSWChar(WStringBuffer((std.NativeWString*)e), input, size);

        // The length stored at byte 20 is the count of chars before the first zero after
        // conversion, 3 for "abc", not the resized size.
        char* chars = WStringBuffer((std.NativeWString*)e);
        char* charsEnd = chars;
        while (*charsEnd != 0)
        {
            charsEnd++;
        }
        *(int*)((byte*)e + 20) = (int)(charsEnd - chars);
    }

    internal static _dPoint3d* ReadShapePoint(FrameShape* e, _dPoint3d* point)
    {
        // ReadShapePoint and WriteShapePoint differ only in which GetShapePoints argument receives
        // point: the third here, the second in WriteShapePoint.
        GetShapePoints(e, null, point, null);
        return point;
    }

    internal static _dPoint3d* WriteShapePoint(FrameShape* e, _dPoint3d* point)
    {
        GetShapePoints(e, point, null, null);
        return point;
    }

    internal static void TransformShapePoints(FrameShape* e, transform* pTransform)
    {
        // The vertex array pointer at byte 8 and the vertex buffer at byte 4 supply the points and
        // their count; the inside test and shape creation below read the same pair.
        mdlTMatrix_transformPointArray(*(_dPoint3d**)((byte*)e + 8), pTransform, (int)VertexCount((std.ShapeVertexBuffer*)((byte*)e + 4)));
    }

    internal static int IsPointInsideShape(FrameShape* e, _dPoint3d* pTestPoint)
    {
        return mdlPolygon_pointInsideXY(pTestPoint, *(_dPoint3d**)((byte*)e + 8), (int)VertexCount((std.ShapeVertexBuffer*)((byte*)e + 4)), 0d);
    }

    internal static int CreateShapeElement(FrameShape* e, msElementUnion* pElement)
    {
        return mdlShape_create(pElement, null, *(_dPoint3d**)((byte*)e + 8), (int)VertexCount((std.ShapeVertexBuffer*)((byte*)e + 4)), 1);
    }

    internal static XmlDom* WrapXmlDom(XmlDom* e, CXmlDom* xmlDomRef, bool freeDom)
    {
        *e = new XmlDom(xmlDomRef, freeDom);
        return e;
    }

    internal static XmlDom* LoadXmlDomFromFile(XmlDom* e, WString* xmlFilename)
    {
        *e = new XmlDom(xmlFilename);
        return e;
    }

    internal static void ReleaseXmlDom(XmlDom* e)
    {
        e->Dispose();
    }

    internal static XmlNode* WrapXmlNode(XmlNode* e, CXmlNode* xmlNodeRef, bool freeNode)
    {
        *e = new XmlNode(xmlNodeRef, freeNode);
        return e;
    }
}
