using System.Runtime.InteropServices;
using System.Security;
using Bentley.PrintPreparation;

/// <summary>
/// The host C API functions the glue calls, bound to the host library.
/// </summary>
internal unsafe partial class Module1
{
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void dlmSystem_mdlFree(void* memory);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void* memutil_malloc(uint size, int tag);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void memutil_free(void* memory);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void* mdlSystem_getCurrMdlDesc();
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void mdlAccuSnap_enableSnap(int enable);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void mdlAutoLocate_enable(int enableAutoLocate, int enableHilite, int enableSnap);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void mdlDialog_closeCommandQueue(guidialog* db);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern guidialog* mdlDialog_find(int dialogId, void* mdlDesc);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern guidialog* mdlDialog_find(int dialogId, int mdlDesc);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern guidialog* mdlDialog_open(uint rscFileHandle, int dialogId);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern guidialog* mdlDialog_getToolSettings();
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern dialogitem* mdlDialog_itemGetByTypeAndId(guidialog* db, int itemType, int itemId, int startIndex);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern int mdlDialog_itemSetEnabledState(guidialog* db, int itemIndex, int enabled, int redraw);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void mdlDialog_itemsSynch(guidialog* db);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern rawitemhdr* mdlDialog_rItemBaseGetByIndex(guidialog* db, int index);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern rawitemhdr* mdlDialog_rItemChildGetByTypeAndId(rawitemhdr* parent, int itemType, int itemId, int instance, int recurse, int deep);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void mdlDialog_rItemDraw(rawitemhdr* item);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void mdlDialog_rItemEnabledStateSet(rawitemhdr* item, int enabled, int redraw);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern int mdlDialog_rItemHide(rawitemhdr* item, int redraw);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void mdlDialog_rItemShow(rawitemhdr* item);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void mdlDialog_rItemSynch(rawitemhdr* item);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern int mdlDialog_toolBoxChildSetEnabledByTypeAndId(guidialog* db, int itemType, int itemId, int instance, int enabled, int redraw);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void mdlDialog_treeMakeRowVisible(rawitemhdr* tree, int row);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void mdlDialog_treeModelUpdated(rawitemhdr* tree, int redraw);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void mdlDialog_treeSelectCells(rawitemhdr* tree, int startRow, int endRow, int startColumn, int endColumn, int select, int redraw);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern int mdlElement_setSymbology(msElementUnion* element, uint* color, uint* weight, int* style);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void mdlElmdscr_freeAll(msElementDescr** descr);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern int mdlListModel_destroy(listModel* model, int destroyValues);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern listRow* mdlListModel_getFirstRow(listModel* model);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern listRow* mdlListModel_getNextRow(listModel* model, listRow* row);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void* mdlListRow_getAppData(listRow* row);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void mdlLocate_clear();
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void mdlLocate_normal();
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void mdlLocate_setCursor();
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern int mdlLocate_setFunction(MDL_LOCATE_Callbacks type, void* function);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern int mdlModelRef_activateAndDisplay(Bentley.Ustn.DgnModelRef* modelRef);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern int mdlModelRef_areSame(Bentley.Ustn.DgnModelRef* first, Bentley.Ustn.DgnModelRef* second);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void mdlModelRef_freeChildren(Bentley.Ustn.DgnModelRef* modelRef);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern int mdlModelRef_getModelType(Bentley.Ustn.DgnModelRef* modelRef);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void mdlOutput_rscPrintf(int messageField, uint rscFileHandle, int listId, int stringIndex);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern int mdlRefFile_reload(Bentley.Ustn.DgnModelRef* modelRef, int reloadNested, int redraw);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void mdlState_restartCurrentCommand();
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern int mdlState_setFunction(int type, void* function);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void mdlState_startDefaultCommand();
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern int mdlState_startModifyCommand(void* reset, void* accept, void* dynamics, void* show, void* clean, int messageId, int promptId, int modifyOriginal, int pointsRequired);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern int mdlState_startPrimitive(void* dataPoint, void* reset, int messageId, int promptId);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void mdlTMatrix_getIdentity(transform* transformP);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void mdlTMatrix_transformPoint(_dPoint3d* point, transform* transformP);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern TransElemDescr* mdlTransient_addElemDescr(TransElemDescr* transients, msElementDescr* descr, int displayable, uint viewMask, int drawMode, int drawNow, int maskElement, int displaySymbology);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern TransElemDescr* mdlTransient_free(TransElemDescr** transients, int eraseFirst);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern int mdlTreeModel_destroy(guiTreeModel* model, int destroyValues);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern int mdlTreeModel_getDisplayRowIndex(guiTreeModel* model, guiTreeNode* node);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern int mdlTreeNode_expand(guiTreeNode* node);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void* mdlTreeNode_getAppData(guiTreeNode* node);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern guiTreeNode* mdlTreeNode_getParent(guiTreeNode* node);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern int mdlTreeNode_isExpanded(guiTreeNode* node);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void mdlVec_zero(_dVec3d* vector);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern int mdlWindow_getDocked(int window);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern void mdlWindow_organizeApplicationArea();
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern int mdlXMLDomElement_getAttribute(uint* value, int valueSize, CXmlNode* node, char* attributeName, int valueType);
    [DllImport("ustation.dll"), SuppressUnmanagedCodeSecurity] public static extern int mdlView_updateSingle(int view);
}
