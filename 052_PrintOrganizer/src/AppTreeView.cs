/*
 * Shows a print set as a WinForms tree and keeps it in step with the document. Each TreeNode
 * carries a TreeNodeData in its Tag that links it to an IPrintSetItem, and every add, rename,
 * delete or move is applied to both the node and the owning IFolder, so a node's Index matches its
 * item's position in Items. PopulateTree rebuilds the tree from DocumentManager's document. Menu
 * and toolbar handlers act on m_targetNode, which is set by right click, by selection and by
 * PopulateTree. Drag and drop sorts incoming data into a DragDropType, draws an
 * AppTreeViewInsertionMark during DragOver with two timers for auto-scroll and folder expansion,
 * and on drop either moves nodes or defers OnAddFiles through BeginInvoke. AppListView is kept
 * current by repopulating it or by redrawing items found by node id.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Bentley.MicroStation.Print;

namespace PrintOrganizer
{
    /// <summary>
    /// Observer/tree control of documents and views.
    /// </summary>
    internal sealed class AppTreeView : TreeView
    {
        /// <summary>
        /// Same signature as OnAddFiles. Drop handlers pass an instance of it to BeginInvoke, so
        /// the add-files dialog runs later from the message loop rather than inside the drag-drop
        /// callback.
        /// </summary>
        private delegate bool AddPrintDefDelegate();

        private delegate void BeginEditLabelDelegate();

        /// <summary>
        /// Set by each constructor and returned by GetInstance, so with several instances the most
        /// recently constructed one wins.
        /// </summary>
        private static AppTreeView s_this;
        /// <summary>
        /// Shared counter behind GetNextNodeId. It is pre-incremented, so the first id is 1, and it
        /// is not reset by PopulateTree, so ids stay distinct across rebuilds within a process.
        /// </summary>
        private static int s_nodeId;

        private AppForm m_parentForm;
        /// <summary>
        /// True only while PopulateTree runs. treeView_AfterSelect returns early while it is set,
        /// so selecting the new root does not repopulate the list or the toolbar halfway through
        /// the rebuild.
        /// </summary>
        private bool m_ignoreNotifications;
        /// <summary>
        /// The node that context-menu and toolbar commands act on. Right click sets it without
        /// changing the selection, AfterSelect and PopulateTree also set it, and several command
        /// handlers reset it to SelectedNode when they finish.
        /// </summary>
        private TreeNode m_targetNode;
        /// <summary>
        /// Drop cue for the current drag, created in treeView_ItemDrag or treeView_DragEnter.
        /// Setting its Node to null hides the cue, and the drop handlers read its Node and Position
        /// to decide where items land.
        /// </summary>
        private AppTreeViewInsertionMark m_insertionMark;
        /// <summary>
        /// Selection saved when a drag starts. It is restored on drag leave, on cancel and after
        /// list or tree drops, and DragDropUninitialize clears it.
        /// </summary>
        private TreeNode m_previousSelectedNode;
        /// <summary>
        /// Non-null only for tree-to-tree drags. It is highlighted while dragged and is the single
        /// node that DoTreeNodeDrop moves.
        /// </summary>
        private TreeNode m_draggedNode;
        /// <summary>
        /// Last node the cursor was over during DragOver. The DoXxxDragOver helpers compare against
        /// it to skip redrawing the cue, and FolderTimer_Tick expands a folder only if the cursor
        /// is still over this node.
        /// </summary>
        private TreeNode m_previousDropNode;
        /// <summary>
        /// Node whose new label failed LabelIsValid. BeginEditLabel reopens editing on it, and
        /// treeView_QueryContinueDrag clears it and cancels any drag that starts while it is set.
        /// </summary>
        private TreeNode m_labelEditErrorNode;
        /// <summary>
        /// Attached to each node that CreatePrintSetItemNode builds, so SetContextMenu has to run
        /// before PopulateTree for the nodes to get the menu.
        /// </summary>
        private ContextMenuStrip m_contextMenuStrip;
        /// <summary>
        /// Auto-scroll timer. It runs only between DragDropInitialize and DragDropUninitialize.
        /// </summary>
        private System.Windows.Forms.Timer m_scrollTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Hover-to-expand timer. DoTreeNodeDragOver starts it over a collapsed folder, and
        /// FolderTimer_Tick stops itself on each tick, so it fires once per hover.
        /// </summary>
        private System.Windows.Forms.Timer m_folderTimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Sets up drag timers and subscribes to the form's closing event so the control's width
        /// can be saved. Nodes are only created later, by PopulateTree.
        /// </summary>
        public AppTreeView(AppForm parentForm)
        {
            s_this = this;

            m_parentForm = parentForm;
            m_ignoreNotifications = false;

            // A backslash separator means TreeNode.FullPath joins folder labels with "\\".
            PathSeparator = "\\";

            m_previousSelectedNode = null;
            m_insertionMark = null;

            // Drag and drop
            m_scrollTimer.Interval = 200;
            // At 200 ms, a cursor held near the top or bottom edge scrolls by one node about five
            // times a second.
            m_scrollTimer.Tick += new EventHandler(this.ScrollTimer_Tick);

            m_folderTimer.Interval = 750;
            // At 750 ms, hovering that long over a collapsed folder during a tree-node drag
            // expands it.
            m_folderTimer.Tick += new EventHandler(this.FolderTimer_Tick);

            m_draggedNode = null;
            m_previousDropNode = null;

            // Right click operations
            m_targetNode = null;

            // respond to App Form events
            m_parentForm.FormIsClosing += new EventHandler(this.FormIsClosingHandler);
        }

        /// <summary>
        /// Gets the current instance of the app tree control object.
        /// </summary>
        /// <returns>the app tree control</returns>
        public static AppTreeView GetInstance()
        {
            // Returns null until the first AppTreeView has been constructed.
            return s_this;
        }

        /// <summary>
        /// Gets the root node of the tree
        /// </summary>
        public TreeNode RootNode
        {
            // The print set node that PopulateTree adds first. On an empty tree the Nodes[0]
            // indexer throws, so callers need the tree populated.
            get { return Nodes[0]; }
        }

        /// <summary>
        /// Gets active folder node and sets the selected folder.
        /// </summary>
        public TreeNode ActiveFolder
        {
            // Picks the folder that new items go into. With no nodes it returns null, with no
            // selection it returns the root, a selected folder or print set is returned as is, and
            // a selected print definition gives its parent folder.
            get
            {
                TreeNode activeFolder = null;

                if (Nodes.Count > 0)
                {
                    activeFolder = RootNode;

                    if (null != SelectedNode)
                    {
                        activeFolder = SelectedNode;

                        if (PrintSetItemType.PrintDefinition == GetNodeType(activeFolder))
                        {
                            activeFolder = activeFolder.Parent;
                        }
                    }
                }

                return activeFolder;
            }
            set
            {
                // Ignores null and print definition nodes, so assigning a print definition leaves
                // the selection unchanged. Otherwise the node is selected, which raises
                // AfterSelect and repopulates the list.
                if (null != value && PrintSetItemType.PrintDefinition != GetNodeType(value))
                {
                    SelectedNode = value;
                }
            }
        }

        public TreeNode TargetNode
        {
            get { return m_targetNode; }
            set { m_targetNode = value; }
        }

        #region Event Handling

        /// <summary>
        /// Detaches itself before storing the width, so a later close does not run it again. The
        /// value goes under "AppTreeViewWidth", the key Initialize reads.
        /// </summary>
        public void FormIsClosingHandler(object sender, EventArgs e)
        {
            if (sender is AppForm)
            {
                App.Form.FormIsClosing -= this.FormIsClosingHandler;

                App.GetInstance().PersistentSettings.SetIntValue("AppTreeViewWidth", Width);
            }
        }

        public void SetContextMenu(ContextMenuStrip ctxMenu)
        {
            m_contextMenuStrip = ctxMenu;
        }

        /// <summary>
        /// Lays out the tree context menu for m_targetNode. Every item first gets a default state,
        /// then items are hidden by node type. Print definitions lose expand, collapse and add
        /// folder. Folders and the root get print enablement from DocumentManager, and the root
        /// also loses delete and rename. Cut, copy, paste and Create PDF stay hidden in every path,
        /// and Properties stays visible only for print definitions.
        /// </summary>
        public void ContextMenuOpening(object sender, CancelEventArgs e,
            ToolStripMenuItem menuItemExpandAll,
            ToolStripMenuItem menuItemCollapseAll,
            ToolStripMenuItem menuItemAddFolder,
            ToolStripSeparator menuItemSeparator1,
            ToolStripMenuItem menuItemPrint,
            ToolStripMenuItem menuItemPrintPreview,
            ToolStripMenuItem menuItemCreatePDF,
            ToolStripSeparator menuItemSeparator2,
            ToolStripMenuItem menuItemCut,
            ToolStripMenuItem menuItemCopy,
            ToolStripMenuItem menuItemPaste,
            ToolStripSeparator menuItemSeparator3,
            ToolStripMenuItem menuItemDelete,
            ToolStripMenuItem menuItemRename,
            ToolStripSeparator menuItemSeparator4,
            ToolStripMenuItem menuItemProperties)
        {
            if (m_targetNode == null)
            {
                menuItemExpandAll.Visible = false;
                menuItemCollapseAll.Visible = false;
                menuItemAddFolder.Visible = false;
                menuItemSeparator1.Visible = false;
                menuItemPrint.Visible = false;
                menuItemPrintPreview.Visible = false;
                menuItemCreatePDF.Visible = false;
                menuItemSeparator2.Visible = false;
                menuItemCut.Visible = false;
                menuItemCopy.Visible = false;
                menuItemPaste.Visible = false;
                menuItemSeparator3.Visible = false;
                menuItemDelete.Visible = false;
                menuItemRename.Visible = false;
                menuItemSeparator4.Visible = false;
                menuItemProperties.Visible = false;
            }

            // update menu item visibility
            menuItemExpandAll.Visible = true;
            menuItemExpandAll.Enabled = true;
            menuItemCollapseAll.Visible = true;
            menuItemCollapseAll.Enabled = true;
            menuItemAddFolder.Visible = true;
            menuItemAddFolder.Enabled = true;
            menuItemSeparator1.Visible = true;
            menuItemPrint.Visible = true;
            menuItemPrint.Enabled = true;
            menuItemPrintPreview.Visible = true;
            menuItemPrintPreview.Enabled = true;
            menuItemCreatePDF.Visible = false;
            menuItemCreatePDF.Enabled = true;
            menuItemSeparator2.Visible = true;
            menuItemCut.Visible = false;
            menuItemCut.Enabled = false;
            menuItemCopy.Visible = false;
            menuItemCopy.Enabled = false;
            menuItemPaste.Visible = false;
            menuItemPaste.Enabled = false;
            menuItemSeparator3.Visible = false;
            menuItemDelete.Visible = true;
            menuItemDelete.Enabled = true;
            menuItemRename.Visible = true;
            menuItemRename.Enabled = true;
            menuItemSeparator4.Visible = true;
            menuItemProperties.Visible = true;
            menuItemProperties.Enabled = true;

            // GetNodeType reads the print set item's ItemType through the node's TreeNodeData.
            PrintSetItemType nodeType = GetNodeType(m_targetNode);

            // A print definition has no children, so the folder commands are hidden. This path
            // returns before DocumentManager is asked, so the print items keep the Enabled value
            // set above.
            if (PrintSetItemType.PrintDefinition == nodeType)
            {
                menuItemExpandAll.Visible = false;
                menuItemCollapseAll.Visible = false;
                menuItemAddFolder.Visible = false;
                menuItemSeparator1.Visible = false;
                return;
            }

            // print, print preview, and create PDF can be done at any level
            DocumentManager docMgr = DocumentManager.GetInstance();
            // Enablement comes from DocumentManager's own update handlers, not from the clicked
            // node, so it matches the toolbar state.
            menuItemPrint.Enabled = docMgr.OnUpdateItemPrint();
            menuItemPrintPreview.Enabled = docMgr.OnUpdateItemPrintPreview();
            menuItemCreatePDF.Enabled = docMgr.OnUpdateItemCreatePDF();

            // root node
            if (nodeType == PrintSetItemType.PrintSet)
            {
                menuItemDelete.Visible = false;
                menuItemRename.Visible = false;
                menuItemSeparator2.Visible = false;
                menuItemSeparator3.Visible = false;
            }

            // Reached only for folders and the root. Properties applies to print definitions only,
            // matching OnUpdateItemProperties.
            menuItemSeparator4.Visible = false;
            menuItemProperties.Visible = false;
        }

        #region Submenu commands

        /// <summary>
        /// Expands the target's whole subtree. m_targetNode must be non-null because Equals is
        /// called on it.
        /// </summary>
        public void OnItemExpandAll()
        {
            ExpandAllNodes(m_targetNode);

            // target node may be restored to selected node
            if (!m_targetNode.Equals(SelectedNode))
            {
                m_targetNode = SelectedNode;
            }
        }

        /// <summary>
        /// The selection is saved first because collapsing the branch that holds the selected node
        /// can move the selection. The list is repopulated only when the selection changed.
        /// </summary>
        public void OnItemCollapseAll()
        {
            TreeNode selectedNode = SelectedNode;

            CollapseAllNodes(m_targetNode);

            if (!selectedNode.Equals(SelectedNode))
            {
                AppListView.GetInstance().PopulateList();
            }

            // target node may be restored to selected node
            if (!m_targetNode.Equals(SelectedNode))
            {
                m_targetNode = SelectedNode;
            }
        }

        /// <summary>
        /// Adding a folder is always allowed. AddFolder falls back to the root through ActiveFolder
        /// when nothing is selected.
        /// </summary>
        public bool OnUpdateItemAddFolder()
        {
            return true;
        }

        // Called by event handler
        public bool OnAddFolder()
        {
            return AddFolder();
        }

        #region For creating new folder
        /// <summary>
        /// Interactive form: uses the localized default name in ActiveFolder, selects the new node,
        /// scrolls to it and starts label editing so the user can type the real name.
        /// </summary>
        public bool AddFolder()
        {
            return AddFolder(LocalizableStrings.LABEL_DefaultFolderName, ActiveFolder, true, true, true);
        }

        /// <summary>
        /// Programmatic form: no selection, no scrolling and no label edit.
        /// </summary>
        public bool AddFolder(string folderName, TreeNode parentFolder)
        {
            return AddFolder(folderName, parentFolder, false, false, false);
        }

        /// <summary>
        /// Returns false for an empty name, a null parent, or when the document's CreateFolder
        /// returns null. The name is made unique among the parent's folder children first. For
        /// example, "Folder" with siblings "Folder" and "Folder3" becomes "Folder4". The item is
        /// appended to the parent IFolder and the node is appended to the parent node, so both
        /// lists keep the same order.
        /// </summary>
        public bool AddFolder(string folderName, TreeNode parentFolder, bool select, bool ensureVisible, bool editLabel)
        {
            if (string.IsNullOrEmpty(folderName) || null == parentFolder)
            {
                return false;
            }

            bool successful = false;
            string validFolderName = GetUniqueName(parentFolder, folderName, null);

            DocumentManager docMgr = DocumentManager.GetInstance();
            IFolder folder = docMgr.GetDocument().CreateFolder(validFolderName);

            if (null != folder)
            {
                // The parent node's item must be an IFolder (a folder or the print set). A print
                // definition parent would give null here.
                IFolder pFolder = GetNodeData(parentFolder).PrintSetItem as IFolder;

                pFolder.Items.Add(folder);

                TreeNode node = CreatePrintSetItemNode(validFolderName, folder);

                AddPrintSetItemNode(node, parentFolder, select, ensureVisible, editLabel);
                AppListView.GetInstance().PopulateList();
                successful = true;
            }

            return successful;
        }
        #endregion

        public bool OnUpdateItemAddFiles()
        {
            return true;
        }

        /// <summary>
        /// Shows the create-print-definitions dialog seeded with the form's DroppedObjectList. On
        /// OK, each chosen file or model becomes print definitions in ActiveFolder through AddFile,
        /// with a modeless progress form and queued messages. Always returns true, including on
        /// cancel.
        /// </summary>
        public bool OnAddFiles()
        {
            DialogResult result = DialogResult.Cancel;

            // present "create print definitions from files" dialog
            CreatePrintDefsDialog createPrintDefsDlg = new CreatePrintDefsDialog(App.Form.DroppedObjectList);

            createPrintDefsDlg.StartPosition = FormStartPosition.CenterParent;

            result = createPrintDefsDlg.ShowDialog(App.Form);

            // Cleared as soon as the dialog closes, whatever the result, so the next drop or menu
            // command starts empty. The dialog's own DropObjList is what gets used below.
            App.Form.DroppedObjectList.Clear();

            if (DialogResult.OK == result)
            {
                // get the format info from browser
                IPrintStyle formatInfo = createPrintDefsDlg.MergedPrintStyle;

                // get the file fspecs
                System.Collections.Generic.List<DropObject> fspecList = createPrintDefsDlg.DropObjList;

                // let's do this
                if (null != fspecList && 0 < fspecList.Count)
                {
                    // Messages raised while the definitions are created are held and shown
                    // together by FlushQueue at the end.
                    MessageHandler.GetInstance().BeginQueue();

                    // Created here with a form so that AddFile, which reuses an existing
                    // BackgroundOperation, runs each file under this one progress window. It is
                    // set back to null once the loop ends.
                    App.BackgroundOperation = new BackgroundOperation();
                    App.BackgroundOperation.OperationText = Utilities.GetResourceString("MESSAGE_AddPrintDefsOperation");
                    App.BackgroundOperation.CreateForm();
                    App.BackgroundOperation.ShowFormModeless();

                    // Suspends tree painting while nodes are added, so the tree repaints once at
                    // EndUpdate.
                    GetInstance().BeginUpdate();

                    bool oneOrMoreAdded = false;

                    // put new print defs in active folder
                    foreach (DropObject tempDO in fspecList)
                    {
                        // A drop object without a model name is a whole file, and it uses the
                        // merged style unchanged.
                        if (null == tempDO.ModelName)
                        {
                            // oneOrMoreAdded is passed as AddFile's repopulateList and is false
                            // here, so AddFile skips its own list refresh and the single
                            // PopulateList after the loop does it.
                            AddFile(tempDO.SourceFileSpec, formatInfo, ActiveFolder, oneOrMoreAdded);
                        }
                        else
                        {
                            // A clone for each drop object keeps this model's and view's settings
                            // out of the shared formatInfo and out of the next iteration.
                            IPrintStyle tempFormatInfo = formatInfo.Clone() as IPrintStyle;

                            ICadPrintStyleSection cadSection = null;
                            cadSection = tempFormatInfo.GetSection(PrintStyleSectionType.CadSpecificInfo) as ICadPrintStyleSection;

                            if (null == cadSection)
                            {
                                cadSection = tempFormatInfo.AddSection(PrintStyleSectionType.CadSpecificInfo) as ICadPrintStyleSection;
                            }

                            // Replaces any model list with just this model and sets OneForEach
                            // mode, so print definitions come from this one model.
                            cadSection.ModelNames.Clear();

                            cadSection.ModelNames.Add(tempDO.ModelName);
                            cadSection.SetModelNamesModified();

                            cadSection.PrintDefsCreationFromModelMode = PrintDefsCreationFromModelMode.OneForEach;

                            IQueryPrintStyleSection querySection = null;
                            querySection = tempFormatInfo.GetSection(PrintStyleSectionType.QueryConstrainedFilesSpecificInfo) as IQueryPrintStyleSection;

                            if (null == querySection)
                            {
                                querySection = tempFormatInfo.AddSection(PrintStyleSectionType.QueryConstrainedFilesSpecificInfo) as IQueryPrintStyleSection;
                            }

                            // The query section gets the same model, so query definitions built
                            // from this style target it too.
                            querySection.ModelName = tempDO.ModelName;

                            // The view is set only when the drop object names one. Otherwise the
                            // value carried over in the clone stays.
                            if (null != tempDO.ViewName)
                            {
                                cadSection.ViewName = tempDO.ViewName;
                            }

                            AddFile(tempDO.SourceFileSpec, tempFormatInfo, ActiveFolder, oneOrMoreAdded);
                        }
                    }

                    App.BackgroundOperation.CloseForm();
                    App.BackgroundOperation = null;

                    GetInstance().EndUpdate();

                    // Redraw the list after OnAddFile operates on the folder from the document.
                    if (!oneOrMoreAdded)
                    {
                        AppListView.GetInstance().PopulateList();
                    }

                    MessageHandler.GetInstance().FlushQueue();
                }
            }
            // Disposed only after MergedPrintStyle and DropObjList have been read.
            createPrintDefsDlg.Dispose();

            return true;
        }

        //-----------------------------------------------------------------------------------
        // Add a new file

        public bool AddFile(Bentley.Print.FileSpec fileFspec, TreeNode folder)
        {
            // Creates definitions without a print style and refreshes the list afterwards.
            return AddFile(fileFspec, null, folder);
        }

        public bool AddFile(Bentley.Print.FileSpec fileFspec, IPrintStyle printStyle, TreeNode folder)
        {
            // Same as the full overload with repopulateList set to true.
            return AddFile(fileFspec, printStyle, folder, true);
        }

        /// <summary>
        /// Optionally applies the style's generic section to the document, makes sure the style has
        /// a query section named after it, then runs CreatePrintDefinitionsThreadProc through
        /// App.BackgroundOperation. The resulting definitions are appended to the folder's IFolder
        /// and added as nodes. OperationThreadParams carries the file spec in slot 0, the style in
        /// slot 1 and the result array in slot 2.
        /// </summary>
        public bool AddFile(Bentley.Print.FileSpec fileFspec, IPrintStyle printStyle, TreeNode folder, bool repopulateList)
        {
            bool successful = false;

            MessageHandler mh = MessageHandler.GetInstance();
            DocumentManager docMgr = DocumentManager.GetInstance();

            // The MS_PRINTORGANIZER_ADDFILES_APPLY_PRINTSTYLEGLOBALSECTION config variable
            // controls whether the generic print style section is applied to the document.
            bool useGlobalPrintStyleSection = Utilities.GetConfigVarBoolValue("MS_PRINTORGANIZER_ADDFILES_APPLY_PRINTSTYLEGLOBALSECTION", true);
            // The configuration variable defaults to true, so the generic section is applied
            // unless it is set to false, and only when the style has that section.
            if (useGlobalPrintStyleSection && null != printStyle)
            {
                if (printStyle.SectionExists(PrintStyleSectionType.GenericInfo))
                {
                    docMgr.ApplyPrintStyle(printStyle, true, false, null);
                }
            }

            // Make sure the print style name is set in the query section that will be used when
            // creating query definitions.
            if (null != printStyle)
            {
                // A missing query section is added, so query definitions made from this style
                // always carry the style's name.
                IQueryPrintStyleSection querySection = printStyle.GetSection(PrintStyleSectionType.QueryConstrainedFilesSpecificInfo) as IQueryPrintStyleSection;
                if (null == querySection)
                {
                    querySection = printStyle.AddSection(PrintStyleSectionType.QueryConstrainedFilesSpecificInfo) as IQueryPrintStyleSection;
                }
                if (null != querySection)
                {
                    querySection.PrintStyleName = printStyle.Name;
                }
            }

            // Reuses the operation that OnAddFiles created with its progress form. A direct caller
            // gets a new one without a form.
            if (null == App.BackgroundOperation)
                App.BackgroundOperation = new BackgroundOperation();

            mh.BeginQueue();

            App.BackgroundOperation.ThreadStart = new ThreadStart(CreatePrintDefinitionsThreadProc);
            App.BackgroundOperation.OperationThreadParams = new object[3];
            App.BackgroundOperation.OperationThreadParams[0] = fileFspec;
            App.BackgroundOperation.OperationThreadParams[1] = printStyle;
            // The thread proc reads the print set from OperationPrintSet, not from
            // DocumentManager.
            App.BackgroundOperation.OperationPrintSet = docMgr.GetDocument();

            // The code below reads slot 2 as soon as this call returns.
            App.BackgroundOperation.StartOperationThread(true);

            mh.FlushQueue();

            // The result may be an empty array in some cases, e.g. when creating cad
            // definitions for files that contain no models or containers that can be printed.
            IPrintDefinition[] printDefArray = (IPrintDefinition[])App.BackgroundOperation.OperationThreadParams[2];
            if (null != printDefArray && 0 < printDefArray.Length)
            {
                foreach (IPrintDefinition printDef in printDefArray)
                {
                    if (null != printDef)
                    {
                        // add print def(s) to the active folder and create nodes for them
                        IFolder pFolder = GetNodeData(folder).PrintSetItem as IFolder;

                        pFolder.Items.Add(printDef);

                        // set print def name before creating the treenode
                        printDef.UpdateName();

                        TreeNode node = CreatePrintSetItemNode(printDef.Name, printDef);

                        // Passed as ensureVisible, not as select, so new nodes are scrolled into
                        // view only when they land in the folder the user is looking at.
                        bool bSelect = folder.Equals(ActiveFolder);

                        AddPrintSetItemNode(node, folder, false, bSelect, false);
                    }
                }

                if (repopulateList)
                    AppListView.GetInstance().PopulateList();
            }

            return successful;
        }

        public bool OnAddActiveFile()
        {
            // Wraps the active design file in a single DropObject and sends it through the same
            // dialog path as a drop.
            string fileName = Bentley.Internal.MicroStation.Session.Instance.GetActiveFileName();

            DropObject dropObj = new DropObject(fileName);

            if (dropObj != null)
            {

                App.Form.DroppedObjectList.Clear();
                App.Form.DroppedObjectList.Add(dropObj);

                OnAddFiles();
            }

            return true;
        }

        /// <summary>
        /// Runs on the background thread. Print definitions are created inside the host's critical
        /// section. The finally block always leaves the section, stores the result (null if
        /// creation threw) in slot 2, and reports success to End only when a result exists.
        /// </summary>
        private void CreatePrintDefinitionsThreadProc()
        {
            IPrintSet printSet = App.BackgroundOperation.OperationPrintSet;
            Bentley.Print.FileSpec fileFspec = (Bentley.Print.FileSpec)App.BackgroundOperation.OperationThreadParams[0];
            IPrintStyle printStyle = (IPrintStyle)App.BackgroundOperation.OperationThreadParams[1];

            IPrintDefinition[] printDefs = null;

            try
            {
                App.BackgroundOperation.EnterMstnCriticalSection();

                printDefs = printSet.CreatePrintDefinitions(fileFspec, printStyle);
            }
            finally
            {
                App.BackgroundOperation.LeaveMstnCriticalSection();

                App.BackgroundOperation.OperationThreadParams[2] = printDefs;

                App.BackgroundOperation.End(null != printDefs);
            }
        }

        /// <summary>
        /// Rename is offered for every node except the root.
        /// </summary>
        public bool OnUpdateItemRename()
        {
            bool enable = false;

            if (null != m_targetNode)
            {
                if (RootNode != m_targetNode)
                {
                    enable = true;
                }
            }

            return enable;
        }

        /// <summary>
        /// True for a CAD print definition, or for a folder with at least one CAD definition
        /// anywhere below it, since only CAD definitions can be renamed by expression in
        /// RenameNodes.
        /// </summary>
        public bool OnUpdateItemRenameByExpression()
        {
            if (null != m_targetNode)
            {
                TreeNodeData nodeData = GetNodeData(m_targetNode);
                if (null == nodeData)
                    return false;

                // a cad print def can be renamed by expression
                if (nodeData.PrintSetItem is ICadPrintDefinition)
                {
                    return true;
                }
                // If there is at least one cad print definition,
                // then do the evaluation.
                else if (nodeData.PrintSetItem is IFolder)
                {
                    List<IPrintDefinition> printDefList = GetPrintDefinitions(m_targetNode, true);
                    foreach (IPrintDefinition printDef in printDefList)
                    {
                        if (printDef is ICadPrintDefinition)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Only reports availability. It returns true for a query definition, or for a folder with
        /// a query definition anywhere below it, and changes nothing.
        /// </summary>
        public bool OnConvertToCADPrintDefinitions()
        {
            if (null != m_targetNode)
            {
                TreeNodeData nodeData = GetNodeData(m_targetNode);
                if (null == nodeData)
                    return false;

                // convert any query def to a cad print def
                if (nodeData.PrintSetItem is IQueryPrintDefinition)
                {
                    return true;
                }
                // If there is at least one query definition,
                // then do the conversion.
                else if (nodeData.PrintSetItem is IFolder)
                {
                    List<IPrintDefinition> printDefList = GetPrintDefinitions(m_targetNode, true);
                    foreach (IPrintDefinition printDef in printDefList)
                    {
                        if (printDef is IQueryPrintDefinition)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns false for an empty list or a null expression, otherwise true. For each node,
        /// every print definition below it is collected. Only CAD definitions are renamed, using
        /// the expression evaluated against the definition. A null result gives the
        /// invalid-expression label and an empty string gives the no-value label. The tree node and
        /// any matching list item are then redrawn from the new name.
        /// </summary>
        public bool RenameNodes(System.Collections.Generic.List<TreeNode> nodeList, PrintDefNameExpression printDefExpr)
        {
            if (null == nodeList || 0 == nodeList.Count || null == printDefExpr)
                return false;

            foreach (TreeNode pNode in nodeList)
            {
                System.Collections.Generic.List<TreeNode> printDefList = new System.Collections.Generic.List<TreeNode>();
                // printDefList contains TreeNodes
                GetPrintDefinitionNodes(pNode, true, printDefList);

                if (printDefList.Count > 0)
                {
                    foreach (TreeNode node in printDefList)
                    {
                        TreeNodeData nodeData = GetNodeData(node);
                        ICadPrintDefinition cadPrintDefinition = nodeData.PrintSetItem as ICadPrintDefinition;
                        if (cadPrintDefinition != null)
                        {
                            object value = Bentley.Internal.MicroStation.NamedExpressionManager.EvaluateExpression(printDefExpr.Expression, cadPrintDefinition, null);
                            if (null == value)
                            {
                                cadPrintDefinition.Name = LocalizableStrings.LABEL_InvalidExpression;
                            }
                            else
                            {
                                string newName = value.ToString();
                                if (newName == string.Empty)
                                {
                                    newName = LocalizableStrings.LABEL_NoValue;
                                }                                
                                cadPrintDefinition.Name = newName;
                            }

                            // RedrawNode copies the item's new Name into the node text.
                            RedrawNode(node);

                            // OPTIONAL: update associated list item, if any
                            ListViewItem item = AppListView.GetInstance().FindItem(nodeData.NodeId);
                            if (null != item)
                            {
                                AppListView.GetInstance().RedrawItem(item.Index);
                            }
                        }
                    }
                }
            }

            return true;
        }

        // called by event handler
        public void OnItemRename()
        {
            if (null != TargetNode)
            {
                if (RootNode != TargetNode)
                {
                    TargetNode.BeginEdit();
                }
            }
        }

        // called by event handler
        public void OnItemRenameByExpression(PrintDefNameExpression printDefExpr)
        {
            if (null == printDefExpr || null == m_targetNode)
                return;

            List<TreeNode> nodeList = new System.Collections.Generic.List<TreeNode>();

            nodeList.Add(m_targetNode);

            RenameNodes(nodeList, printDefExpr);

            // target node may be restored to selected node
            if (!m_targetNode.Equals(SelectedNode))
            {
                m_targetNode = SelectedNode;
            }
        }

        /// <summary>
        /// Any node except the root, whose type is PrintSet, can be deleted.
        /// </summary>
        public bool OnUpdateItemDelete()
        {
            if (null == m_targetNode)
                return false;

            if (PrintSetItemType.PrintSet == GetNodeType(m_targetNode))
                return false;

            return true;
        }

        // Called by event handler
        public void OnItemDelete()
        {
            if (null != m_targetNode && PrintSetItemType.PrintSet != GetNodeType(m_targetNode))
            {
                System.Collections.Generic.List<TreeNode> nodeList = new System.Collections.Generic.List<TreeNode>();

                nodeList.Add(m_targetNode);

                DeleteNodes(nodeList);

                // prevent possible access violation: remove deleted items from "selection set"
                DocumentManager.GetInstance().ClearSelectionSet();
                App.Form.UpdateToolbarItems();

                // target node may be restored to selected node
                if (!m_targetNode.Equals(SelectedNode))
                {
                    m_targetNode = SelectedNode;
                }
            }
        }

        public bool OnUpdateItemCut()
        {
            return true;
        }

        public void OnItemCut()
        {
            MessageHandler.ShowNotImplementedMessage();
        }

        public bool OnUpdateItemCopy()
        {
            return true;
        }

        public void OnItemCopy()
        {
            MessageHandler.ShowNotImplementedMessage();
        }

        public bool OnUpdateItemPaste()
        {
            return true;
        }

        public void OnItemPaste()
        {
            MessageHandler.ShowNotImplementedMessage();
        }

        /// <summary>
        /// The root has no parent, and the first child cannot go higher.
        /// </summary>
        public bool CanMoveUp(TreeNode node)
        {
            if (null == node || null == node.Parent)
                return false;

            return node.Index != 0;
        }

        // Called by event handler
        public bool OnUpdateItemMoveUp()
        {
            return CanMoveUp(m_targetNode);
        }

        /// <summary>
        /// Moves the target one place up through MoveNodeWithinFolder, which reorders the IFolder
        /// and then the nodes. For example, a node at index 3 goes to 2. The target must be
        /// non-null.
        /// </summary>
        public void OnItemMoveUp()
        {
            int destinationIndex;

            TreeNode folder = m_targetNode.Parent;

            if (null == folder)
                return;

            if (m_targetNode.Index > 0)
            {
                // move up by one index
                destinationIndex = m_targetNode.Index - 1;

                BeginUpdate();
                MoveNodeWithinFolder(m_targetNode, destinationIndex);
                folder.Nodes[destinationIndex].EnsureVisible();
                // Selecting the moved node raises AfterSelect, which retargets m_targetNode and
                // repopulates the list.
                SelectNode(folder.Nodes[destinationIndex]);
                EndUpdate();
            }

            // update toolbar buttons after possible selection change
            App.Form.UpdateToolbarItems();
        }

        // Called by event handler
        public bool OnUpdateItemMoveToTop()
        {
            // Move to top is allowed exactly when move up is.
            return OnUpdateItemMoveUp();
        }

        // Called by event handler
        public void OnItemMoveToTop()
        {
            int destinationIndex;

            TreeNode folder = m_targetNode.Parent;

            if (null == folder)
                return;

            App.BeginWaitCursor();

            // A node already at index 0 is left where it is.
            if (m_targetNode.Index > 0)
            {
                // move to top
                destinationIndex = 0;

                BeginUpdate();
                MoveNodeWithinFolder(m_targetNode, destinationIndex);
                folder.Nodes[destinationIndex].EnsureVisible();
                SelectNode(folder.Nodes[destinationIndex]);
                EndUpdate();

                App.EndWaitCursor();

                // update toolbar buttons after possible selection change
                App.Form.UpdateToolbarItems();
            }
        }

        /// <summary>
        /// The last child, at Count-1, cannot go lower. For example, with 4 children the node at
        /// index 3 returns false.
        /// </summary>
        public bool CanMoveDown(TreeNode node)
        {
            if (null == node || null == node.Parent)
                return false;

            return node.Index != node.Parent.Nodes.Count - 1;
        }

        // Called by event handler
        public bool OnUpdateItemMoveDown()
        {
            return CanMoveDown(m_targetNode);
        }

        // Called by event handler
        public void OnItemMoveDown()
        {
            // Moves the target one place down. The target must be non-null.
            int destinationIndex;

            TreeNode folder = m_targetNode.Parent;

            if (null == folder)
                return;

            // note: test for >= last (-1)
            if (m_targetNode.Index < folder.Nodes.Count - 1)
            {
                // move down by one index
                destinationIndex = m_targetNode.Index + 1;

                BeginUpdate();
                MoveNodeWithinFolder(m_targetNode, destinationIndex);
                folder.Nodes[destinationIndex].EnsureVisible();
                SelectNode(folder.Nodes[destinationIndex]);
                EndUpdate();
            }

            // update toolbar buttons after possible selection change
            App.Form.UpdateToolbarItems();
        }

        // Called by event handler
        public bool OnUpdateItemMoveToBottom()
        {
            return OnUpdateItemMoveDown();
        }

        // Called by event handler
        public void OnItemMoveToBottom()
        {
            int destinationIndex;

            TreeNode folder = m_targetNode.Parent;

            if (null == folder)
                return;

            App.BeginWaitCursor();

            // note: test for >= last (-1)
            if (m_targetNode.Index < folder.Nodes.Count - 1)
            {
                // move to bottom
                destinationIndex = folder.Nodes.Count - 1;

                BeginUpdate();
                MoveNodeWithinFolder(m_targetNode, destinationIndex);
                folder.Nodes[destinationIndex].EnsureVisible();
                SelectNode(folder.Nodes[destinationIndex]);
                EndUpdate();

                App.EndWaitCursor();

                // update toolbar buttons after possible selection change
                App.Form.UpdateToolbarItems();
            }
        }

        /// <summary>
        /// Reverses a folder's children by swapping pairs from both ends inward, optionally
        /// reversing each child folder first. For example, 5 children give swapCount 2, so 0 and 4
        /// swap, then 1 and 3, and the middle child stays. Print definitions and empty folders are
        /// left alone.
        /// </summary>
        private void ReverseNodeContents(TreeNode node, bool recurse)
        {
            if (null == node)
                return;

            if (PrintSetItemType.PrintDefinition == GetNodeType(node))
                return;

            int nodeCount = node.GetNodeCount(false);
            if (0 >= nodeCount)
                return;

            if (recurse)
            {
                foreach (TreeNode childNode in node.Nodes)
                {
                    ReverseNodeContents(childNode, recurse);
                }
            }

            int swapCount = nodeCount / 2;

            if (0 < swapCount)
            {
                // Children are indexed 0..nodeCount-1, so these are the first and last positions.
                int i = node.Nodes[0].Index;
                int j = node.Nodes[nodeCount - 1].Index;
                TreeNode folder = node.Nodes[0].Parent;

                for (int n = 0; (i != j) && (n < swapCount); i++, j--, n++)
                {
                    // SwapNodes reorders the IFolder as well, so the document order is reversed
                    // along with the tree.
                    SwapNodes(folder, i, j);
                }
            }
        }

        /// <summary>
        /// Reverse needs a folder or root with at least one child. m_targetNode must be non-null
        /// for GetNodeCount.
        /// </summary>
        public bool OnUpdateItemReverse()
        {
            if (PrintSetItemType.PrintDefinition == GetNodeType(m_targetNode))
                return false;

            if (0 >= m_targetNode.GetNodeCount(false))
                return false;

            return true;
        }

        // Called by event handler
        public void OnItemReverse()
        {
            // Only the target's own children are reversed (recurse is false). Subfolder contents
            // keep their order.
            if (PrintSetItemType.PrintDefinition == GetNodeType(m_targetNode) ||
                0 >= m_targetNode.GetNodeCount(false))
                return;

            App.BeginWaitCursor();

            BeginUpdate();
            //	update refreshes treeview, populatelist repopulates listview
            ReverseNodeContents(m_targetNode, false);
            EndUpdate();

            AppListView appListView = AppListView.GetInstance();

            appListView.BeginUpdate();
            // The list shows the selected branch, so it is rebuilt to show the new order.
            appListView.PopulateList();
            appListView.EndUpdate();

            App.EndWaitCursor();
        }

        /// <summary>
        /// Properties are offered only for print definitions.
        /// </summary>
        public bool OnUpdateItemProperties()
        {
            if (PrintSetItemType.PrintDefinition != GetNodeType(m_targetNode))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// PrintDefinitionType.Undefined tells EditProperties to pick the UI provider from the
        /// definition itself.
        /// </summary>
        public void OnItemProperties()
        {
            if (PrintSetItemType.PrintDefinition == GetNodeType(m_targetNode))
            {
                List<TreeNode> nodeList = new List<TreeNode>();

                nodeList.Add(m_targetNode);

                EditProperties(nodeList, PrintDefinitionType.Undefined);

                // target node may be restored to selected node
                if (!m_targetNode.Equals(SelectedNode))
                {
                    m_targetNode = SelectedNode;
                }
            }
        }

        /// <summary>
        /// Returns the distinct PrintDefinitionType values of all print definitions under the given
        /// nodes, in the order first seen. Returns null for an empty input and an empty list when
        /// no definitions are found.
        /// </summary>
        public List<PrintDefinitionType> GetSelectedTypes(List<TreeNode> nodeList)
        {
            if (null == nodeList || 0 == nodeList.Count)
                return null;

            List<PrintDefinitionType> typeList = new List<PrintDefinitionType>();

            // We need the node types from the visible nodes, not necessarily the
            // actual items in the print set manager.
            List<TreeNode> newNodeList = new List<TreeNode>();
            foreach (TreeNode pNode in nodeList)
            {
                // printDefList contains TreeNodes
                List<TreeNode> printDefList = new List<TreeNode>();

                GetPrintDefinitionNodes(pNode, true, printDefList);

                if (printDefList.Count > 0)
                {
                    foreach (TreeNode node in printDefList)
                    {
                        newNodeList.Add(node);
                    }

                    printDefList.Clear();
                }
            }

            foreach (TreeNode node in newNodeList)
            {
                TreeNodeData nodeData = GetNodeData(node);

                // Every collected node is a print definition, so the cast to IPrintDefinition
                // holds.
                IPrintDefinition printDef = (IPrintDefinition)nodeData.PrintSetItem;

                if (!typeList.Contains(printDef.PrintDefinitionType))
                {
                    typeList.Add(printDef.PrintDefinitionType);
                }
            }

            return typeList;
        }
        /// <summary>
        /// Expands the nodes to the print definitions beneath them. With one definition, the
        /// provider's dialog edits the live definition and a copy is kept for cancel. With several,
        /// the provider builds a print style from all of them and it is applied to each CAD or
        /// query definition. Nothing happens when no definitions are found.
        /// </summary>
        public void EditProperties(List<TreeNode> nodeList, PrintDefinitionType type)
        {
	        if (null == nodeList || 0 == nodeList.Count)
		        return;

            AppListView appListView = AppListView.GetInstance();
            ProviderManager providerMgr = ProviderManager.GetInstance();
            DocumentManager docMgr = DocumentManager.GetInstance();
            
	        // otherwise, use selected nodes
	        List<TreeNode> newNodeList = new List<TreeNode>();
	        foreach(TreeNode node in nodeList)
	        {
		        List<TreeNode> printDefList = new List<TreeNode>();
                GetPrintDefinitionNodes(node, true, printDefList);
		        if (printDefList.Count > 0)
		        {
			        foreach(TreeNode node2 in printDefList)
			        {
				        newNodeList.Add(node2);
			        }
			        printDefList.Clear();
		        }
	        }

	        if (0 == newNodeList.Count)
		        return;

	        // change property of individual node
	        if (1 == newNodeList.Count)
	        {
		        TreeNode treeNode = newNodeList[0];
		        TreeNodeData nodeData = GetNodeData(treeNode);
                
		        IPrintDefinition oldPrintDef = (IPrintDefinition)nodeData.PrintSetItem;

                // set up for cancel operation
                IPrintDefinition origPrintDef = (IPrintDefinition)oldPrintDef.Copy(false);                

		        IUiDataProvider provider = providerMgr.GetProvider(oldPrintDef);

                // A true result means the edit was accepted and false means cancel, as the two
                // branches below show.
                bool useContinuePage = provider.EditProperties(docMgr.GetDocument().Printer, oldPrintDef, EditPropertiesDialogContext.PrintOrganizerForm);
                
                // update the output list as necessary
                if (useContinuePage)
		        {
                    // dispose of original definition (ok to close it)
                    origPrintDef.Close();

			        RedrawNode(treeNode);

			        // OPTIONAL: update associated list item, if any
			        ListViewItem item = AppListView.GetInstance().FindItem(nodeData.NodeId);
			        if (null != item)
			        {
				        appListView.RedrawItem(item.Index);
			        }
		        }
		        else // cancel operation: instead, restore node and drop new def
		        {
			        // get folder item containing IPrintSetItem object and replace with original
			        IFolder folder = oldPrintDef.ParentFolder;
                    // Replaces the item at the node's Index. This relies on the node order
                    // matching the IFolder's Items order, which the add and move methods maintain.
                    folder.Items[treeNode.Index] = origPrintDef;

                    // update the node
			        nodeData.PrintSetItem = origPrintDef;

                    // close modified definition
			        oldPrintDef.Close();
		        }
	        }
	        // change property of multiple nodes
	        else
	        {
		        // build list of print defs from new node list
		        List<IPrintDefinition> printDefList = new List<IPrintDefinition>();
		        foreach(TreeNode treeNode in newNodeList)
		        {
			        TreeNodeData nodeData = GetNodeData(treeNode);
			        printDefList.Add((IPrintDefinition)nodeData.PrintSetItem);
		        }

		        // formats are well-defined for cad and query definitions, but for mixture, who knows?
		        IUiDataProvider provider = (type == PrintDefinitionType.Undefined)?providerMgr.GetProvider(printDefList[0]):providerMgr.GetProvider(type);

                // A null style means the user cancelled, and no definition is changed.
                IPrintStyle newPrintStyle = provider.CreatePrintStyle(
                    CreatePrintStyleContext.ModifyPrintDefinitions, 
                    CreatePrintStyleDialogContext.PrintOrganizerForm, 
                    docMgr.GetDocument().Printer, 
                    printDefList,
                    null);


                if (null != newPrintStyle)
		        {
                    appListView.BeginUpdate();                                        
                    MessageHandler.GetInstance().BeginQueue();

			        foreach(TreeNode treeNode in newNodeList)
			        {
				        TreeNodeData nodeData = treeNode.Tag as TreeNodeData;

				        IPrintDefinition pDef = (IPrintDefinition)nodeData.PrintSetItem;
                        ICadPrintDefinition pCadDef = pDef as ICadPrintDefinition;
                        IQueryPrintDefinition pQueryDef = pDef as IQueryPrintDefinition;
                        // Definitions that are neither CAD nor query definitions keep applyChanges
                        // false and are not redrawn.
                        bool applyChanges = false;
                        if (null != pCadDef)
                        {
                            applyChanges = pCadDef.ApplyPrintStyle(newPrintStyle);
                        }
                        else if (null != pQueryDef)
                        {
                            applyChanges = pQueryDef.ApplyPrintStyle(newPrintStyle);
                        }

                        if (applyChanges)
				        {
					        RedrawNode(treeNode);

					        // OPTIONAL: update associated list item, if any
					        ListViewItem item = AppListView.GetInstance().FindItem(nodeData.NodeId);
					        if (null != item)
					        {
						        appListView.RedrawItem(item.Index);
					        }
                        }
			        }

                    MessageHandler.GetInstance().FlushQueue();
	                appListView.EndUpdate();
		        }

		        printDefList.Clear();
	        }
        }

        /// <summary>
        /// Browsing up is possible only from a selected Folder. The root (PrintSet) and print
        /// definitions do not qualify.
        /// </summary>
        public bool OnUpdateItemBrowseUp()
        {
            bool bUp = false;
            if (SelectedNode != null &&
                PrintSetItemType.Folder == GetNodeType(SelectedNode))
                bUp = true;

            return bUp;
        }

        public void OnItemBrowseUp()
        {
            if (SelectedNode != null &&
                PrintSetItemType.Folder == GetNodeType(SelectedNode))
                SelectNode(SelectedNode.Parent);

            App.Form.UpdateToolbarItems();
        }
        
        #region ApplyFormat methods

        // applies print style/print def styles to target and children
        public bool ApplyPrintStyle(IPrintStyle printStyle)
        {
            List<TreeNode> nodeList = new List<TreeNode>();
            nodeList.Add(TargetNode);
            return ApplyPrintStyle(nodeList, printStyle);
        }

        // applies print style/print def styles to list and children
        public bool ApplyPrintStyle(List<TreeNode> nodeList, IPrintStyle printStyle)
        {
            if (null == nodeList || 0 == nodeList.Count ||
                null == printStyle || printStyle.IsEmpty)
            {
                return false;
            }

            AppListView appListView = AppListView.GetInstance();

            appListView.BeginUpdate();

            MessageHandler.GetInstance().BeginQueue();

            // otherwise, use selected nodes
            foreach (TreeNode node in nodeList)
            {
                List<TreeNode> printDefList = new List<TreeNode>();
                GetPrintDefinitionNodes(node, true, printDefList);
                if (printDefList.Count > 0)
                {
                    foreach (TreeNode node2 in printDefList)
                    {
                        TreeNodeData nodeData = GetNodeData(node2);

                        IPrintDefinition pDef = (IPrintDefinition)nodeData.PrintSetItem;
                        IQueryPrintDefinition pQueryDef = pDef as IQueryPrintDefinition;

                        // query defs only get the print style associated
                        if (null == pQueryDef)
                        {
                            pDef.ApplyPrintStyle(printStyle);
                        }
                        else
                        {
                            pQueryDef.AssociatePrintStyle(printStyle);
                        }

                        RedrawNode(node2);

                        // OPTIONAL: update associated list item, if any
                        ListViewItem item = AppListView.GetInstance().FindItem(nodeData.NodeId);
                        if (null != item)
                        {
                            appListView.RedrawItem(item.Index);
                        }
                    }
                }
            }

            MessageHandler.GetInstance().FlushQueue();

            appListView.EndUpdate();

            return true;
        }
        #endregion
        #endregion
        #endregion

        public void treeView_Enter(Object sender, EventArgs e)
        {
            // Marks this tree as the active view so toolbar state follows it rather than the list
            // view.
            App.Form.ActiveView = this;

            App.Form.UpdateToolbarItems();
        }

        public void treeView_NodeMouseClick(Object sender,
            TreeNodeMouseClickEventArgs e)
        {
            // Right click only retargets the context menu and leaves the selection alone.
            // Left-click selection reaches m_targetNode through treeView_AfterSelect.
            if (MouseButtons.Right == e.Button)
            {
                m_targetNode = e.Node;
            }
        }


        public void treeView_NodeMouseDoubleClick(Object sender,
            TreeNodeMouseClickEventArgs e)
        {
            // A double click opens Properties for print definitions. OnItemProperties acts on
            // m_targetNode, which AfterSelect has set from the click.
            if (PrintSetItemType.PrintDefinition == GetNodeType(e.Node))
            {
                OnItemProperties();
            }
        }

        public void treeView_BeforeLabelEdit(object sender,
            NodeLabelEditEventArgs e)
        {
            // The root is the only node without a parent.
            if (null == e.Node.Parent)
            {
                e.CancelEdit = true;	// do not allow editing of root name
                return;
            }
        }

        /// <summary>
        /// Does nothing if the m_labelEditErrorNode is null.
        /// </summary>
        public void BeginEditLabel()
        {
            if (null != m_labelEditErrorNode)
            {
                m_labelEditErrorNode.BeginEdit();
            }
        }

        /// <summary>
        /// A null label means the edit was cancelled. An unchanged label is ignored. A valid label
        /// renames both the item and the node and refreshes the list. An invalid label cancels the
        /// edit, records the node and reopens editing, so the user has to fix the name or press
        /// Escape.
        /// </summary>
        public void treeView_AfterLabelEdit(object sender,
                                            NodeLabelEditEventArgs e)
        {
            if (null == e.Label)	// cancel: keep existing label
            {
                return;
            }

            // string.Compare here is case-sensitive, so changing "plans" to "Plans" still counts
            // as a rename.
            if (0 == string.Compare(e.Label, e.Node.Text))	// reset: keep existing label
            {
                return;
            }

            if (LabelIsValid(e.Node, e.Label))
            {
                // set name, internally and in tree, plus redraw
                SetNodeName(e.Node, e.Label, true);

                AppListView.GetInstance().PopulateList();
            }
            else
            {
                e.CancelEdit = true;

                // mark this node and restart editing its label
                m_labelEditErrorNode = e.Node;
                e.Node.BeginEdit(); 
            }
        }

        public void treeView_AfterSelect(Object sender,
            TreeViewEventArgs e)
        {
            // Set only while PopulateTree rebuilds the tree.
            if (m_ignoreNotifications)
            {
                return;
            }

            // NOTE: important or right click context menu fails
            m_targetNode = e.Node;

            // populate ListView of the node and all subnodes
            AppListView.GetInstance().PopulateList();

            // update toolbar buttons
            App.Form.UpdateToolbarItems();
        }

        public void treeView_ItemDrag(object sender,
            ItemDragEventArgs e)
        {
            // create insertion mark before drag begin so node color will work
            m_insertionMark = new AppTreeViewInsertionMark(DragDropType.TreeNodeDrop,
                                                           (TreeNode)e.Item);

            // reset so DragDropInitialize saves the current selection
            m_previousSelectedNode = null;

            // this calls dragenter handler, which calls draginitialize handler
            DragDropInitialize((TreeNode)e.Item);

            // Only Move is allowed for tree-node drags.
            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// Classifies the incoming data. External and list-view drops get a cue with no dragged
        /// node, the Copy effect (Move for list items), and the selection is saved and then cleared
        /// so only the cue marks the target. Tree drags keep Move. Unknown data gets None, and the
        /// current selection is remembered so DragLeave can restore it.
        /// </summary>
        public void treeView_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.AllowedEffect;						// default effect for copy

            DragDropType dropType = GetDragDropType(e);

            // determine type of drag
            switch (dropType)
            {
                case DragDropType.FileDrop:				// allow copy
                case DragDropType.PrintDefinitionDrop:
                case DragDropType.ProjectLinksDrop:
                case DragDropType.PrintSetDrop:
                case DragDropType.ListViewItemsDrop:
                case DragDropType.MicroStationModelsDialogDrop:
                    // Cleared so that DragDropInitialize saves the selection before it is set to
                    // null below.
                    m_previousSelectedNode = null;

                    if (DragDropType.ListViewItemsDrop == dropType)
                    {
                        AppListView appListView = AppListView.GetInstance();
                        List<TreeNode> selNodes = new List<TreeNode>();
                        foreach (ListViewItem item in appListView.SelectedItems)
                        {
                            // Each list item's Tag is a TreeNodeData whose Owner is its tree node,
                            // so the list selection maps back to tree nodes.
                            selNodes.Add(((TreeNodeData)item.Tag).Owner);
                        }
                        m_insertionMark = new AppTreeViewInsertionMark(
                            dropType, selNodes);
                    }
                    else
                    {
                        m_insertionMark = new AppTreeViewInsertionMark(
                            dropType, (TreeNode)null);
                    }

                    if (DragDropType.ListViewItemsDrop == dropType)
                    {
                        e.Effect = DragDropEffects.Move;
                    }
                    else
                    {
                        e.Effect = DragDropEffects.Copy;
                    }

                    DragDropInitialize(null);

                    // Cleared so the highlight shows only the cue. It is restored on leave, cancel
                    // or list drop.
                    SelectedNode = null;

                    break;
                case DragDropType.TreeNodeDrop:
                    e.Effect = DragDropEffects.Move;

                    //NOTE: m_previousSelectedNode set in treeView_ItemDrag
                    DragDropInitialize(m_draggedNode);
                    break;
                default:
                    // treat unknown drop (text, whatever) as an error 
                    e.Effect = DragDropEffects.None;					// cursor -> "no entry" during menu press

                    m_previousSelectedNode = SelectedNode;

                    break;
            }
        }

        /// <summary>
        /// Hides the cue, removes the drag highlight and restores the saved selection, with the
        /// list view's IgnoreNotifications set around the restore. Then both timers stop.
        /// </summary>
        public void treeView_DragLeave(object sender, EventArgs e)
        {
            if (null != m_insertionMark)
            {
                m_insertionMark.Node = null;
            }

            DeHighlightNode(m_draggedNode);

            AppListView.GetInstance().IgnoreNotifications = true;
            SelectedNode = m_previousSelectedNode;
            AppListView.GetInstance().IgnoreNotifications = false;

            // scroll timer off
            DragDropUninitialize();
        }

        /// <summary>
        /// Recomputed on every mouse move. Screen coordinates are converted to client ones, the cue
        /// picks the nearest drop node, and the data is classified again to choose the effect and
        /// where the cue goes.
        /// </summary>
        public void treeView_DragOver(object sender, DragEventArgs e)
        {
            // no insertion mark means no need to draw anything
            if (null == m_insertionMark)
                return;

            // get point and nearest node (for auto-scrolling, we rely on scrolltimer)
            Point p = PointToClient(new Point(e.X, e.Y));
            // The nearest node is found even when the cursor is between rows or below the last
            // node.
            TreeNode dropNode = m_insertionMark.NearestDropNode(p);

            // NOTE: action governed by value of dropType
            DragDropType dropType = GetDragDropType(e);

            if (dropType == DragDropType.Unknown)
            {
                e.Effect = DragDropEffects.None;
                m_insertionMark.Node = null;
                return;
            }

            if (null != dropNode)
            {
                switch (dropType)
                {
                    case DragDropType.FileDrop:
                    case DragDropType.ProjectLinksDrop:
                    case DragDropType.MicroStationModelsDialogDrop:
                        e.Effect = DragDropEffects.Copy;
                        DoFileDragOver(dropNode, e);
                        break;
                    case DragDropType.PrintSetDrop:
                        // A print set file gets the Copy effect, but no cue is positioned for it.
                        e.Effect = DragDropEffects.Copy;
                        // file type drop only
                        break;
                    case DragDropType.ListViewItemsDrop:
                        e.Effect = DragDropEffects.Move;	// SHIFT allowed
                        DoListViewItemsDragOver(dropNode, e);
                        break;
                    case DragDropType.TreeNodeDrop:
                        e.Effect = DragDropEffects.Move;	// SHIFT allowed
                        DoTreeNodeDragOver(dropNode, e);
                        break;
                    default:
                        e.Effect = DragDropEffects.None;	// cursor -> "no entry" during drag
                        m_insertionMark.Node = null;
                        break;
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;	// cursor -> "no entry" during drag				
                m_insertionMark.Node = null;
            }
        }

        /// <summary>
        /// Cancels a tree drag when a rejected label edit is pending or when the mouse leaves the
        /// parent form, and then restores the same state as DragLeave. It acts only when the sender
        /// is an AppTreeView.
        /// </summary>
        public void treeView_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            AppTreeView sourceView = sender as AppTreeView;
            if (null != sourceView)
            {
                bool bCancel = false;

                if (null != m_labelEditErrorNode)
                {
                    m_labelEditErrorNode = null;
                    bCancel = true;
                }

                if (false == bCancel)
                {
                    Form parentForm = sourceView.FindForm();
                    // MousePosition is in screen coordinates while DesktopBounds is measured from
                    // the working area, so the working-area origin is subtracted before comparing.
                    Point ptWorkingAreaStart = SystemInformation.WorkingArea.Location;

                    if (Control.MousePosition.X - ptWorkingAreaStart.X < parentForm.DesktopBounds.Left ||
                        Control.MousePosition.X - ptWorkingAreaStart.X > parentForm.DesktopBounds.Right ||
                        Control.MousePosition.Y - ptWorkingAreaStart.Y < parentForm.DesktopBounds.Top ||
                        Control.MousePosition.Y - ptWorkingAreaStart.Y > parentForm.DesktopBounds.Bottom)
                    {
                        bCancel = true;
                    }
                }

                if (bCancel)
                {
                    e.Action = DragAction.Cancel;

                    DeHighlightNode(m_draggedNode);

                    AppListView.GetInstance().IgnoreNotifications = true;

                    SelectedNode = m_previousSelectedNode;

                    AppListView.GetInstance().IgnoreNotifications = false;

                    // scroll timer off
                    DragDropUninitialize();
                }
            }
        }

        /// <summary>
        /// Sends the drop to its handler by type. Files, project links and model selections go
        /// through DroppedObjectList and a deferred OnAddFiles. List and tree drops move nodes
        /// immediately. Drag state is always cleared afterwards.
        /// </summary>
        public void treeView_DragDrop(object sender, DragEventArgs e)
        {
            if (m_insertionMark != null)
            {
                DragDropType dropType = GetDragDropType(e);

                if (dropType == DragDropType.FileDrop)
                {
                    DoFileDrop((string[])e.Data.GetData(DataFormats.FileDrop));
                }
                else if (dropType == DragDropType.ProjectLinksDrop)
                {
                    DoProjectLinksDrop(e.Data.GetData("Bentley.MicroStation.Print.ProjectLinksDropObjectList") as List<DropObject>);
                }
                else if (dropType == DragDropType.PrintDefinitionDrop)
                {
                    List<IPrintDefinition> printDefDropObjects = e.Data.GetData("Bentley.MicroStation.Print.IPrintDefinitionList") as List<IPrintDefinition>;
                    Utilities.DoPrintDefDrop(printDefDropObjects);
                }
                else if (dropType == DragDropType.PrintSetDrop)
                {
                    string[] fileNames = (string[])e.Data.GetData(DataFormats.FileDrop);

                    // A print set drop is only classified for a single file, so the first entry is
                    // that file.
                    Utilities.DoPrintSetDrop(fileNames[0]);
                }
                else if (dropType == DragDropType.MicroStationModelsDialogDrop)
                {
                    // When dragging and dropping a selection to an empty Print Organizer window,
                    // the resulting drop effect is none instead of copy. This causes the data to only
                    // be mstn specific and not managed.
                    if (e.Data.GetDataPresent("Bentley.MicroStation.Print.MicroStationModelsDialogDropObjectList"))
                    {
                        DoMicroStationModelsDialogDrop(e.Data.GetData("Bentley.MicroStation.Print.MicroStationModelsDialogDropObjectList") as List<DropObject>);
                    }
                    else
                    {
                        DoMicroStationModelsDialogDrop(App.Form.MstnDropData.GetData("Bentley.MicroStation.Print.MicroStationModelsDialogDropObjectList") as List<DropObject>);
                        App.Form.MstnDropData = null;
                    }
                }
                else if (dropType == DragDropType.ListViewItemsDrop)
                {
                    DoListViewItemsDrop(sender, e);
                }
                else if (dropType == DragDropType.TreeNodeDrop)
                {
                    DoTreeNodeDrop(sender, e);
                }
            }

            DragDropUninitialize();
        }

        // Assigns a new focus.
        private void DragDropInitialize(TreeNode draggedNode)
        {
            // Also seeds m_previousDropNode, so the first DragOver over the dragged node itself
            // counts as no change.
            m_draggedNode = draggedNode;	// only non-null when dragging from tree to tree
            m_previousDropNode = draggedNode;

            // Only the first call in a drag saves the selection. Callers null the field first when
            // they want it re-captured.
            if (null == m_previousSelectedNode)
            {
                m_previousSelectedNode = SelectedNode;
            }

            // save and highlight dragged node (if any)
            if (null != m_draggedNode)
            {
                HighlightNode(m_draggedNode);

                SelectedNode = null;
            }

            // The scroll timer runs for the whole drag and is stopped in DragDropUninitialize.
            m_scrollTimer.Enabled = true;	// start here or endless loop
        }

        // Restores normal operation.
        private void DragDropUninitialize()
        {
            // m_draggedNode and m_insertionMark are not reset here. The next drag sets both again.
            m_previousSelectedNode = null;
            m_previousDropNode = null;

            m_scrollTimer.Enabled = false;
            m_folderTimer.Enabled = false;

            App.Form.MstnDropData = null;
        }

        /// <summary>
        /// The order of checks matters. A file list comes first: a single print set or job file is
        /// a PrintSetDrop, and any entry that is not an existing directory makes it a FileDrop, so
        /// dragging only directories gives Unknown. Private formats come next, then Html or text
        /// data that carries valid host formats, and finally the WinForms TreeNode and ListView
        /// selection formats.
        /// </summary>
        private DragDropType GetDragDropType(DragEventArgs e)
        {
            // determine type of drag
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {				
                // get filenames, may be different
                string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop);

                // a single print set or job file is a print set drop
                Bentley.Print.FileSpec tempFileFspec = new Bentley.Print.FileSpec(filenames[0].Trim(), true);
                if (1 == filenames.Length)
                {
                    if (App.PrintManager.IsPsetFile(tempFileFspec) || App.PrintManager.IsJobFile(tempFileFspec))
                    {
                        return DragDropType.PrintSetDrop;
                    }
                }

                // not an invalid drop type if files dragged from Windows Explorer
                foreach (string filename in filenames)
                {
                    if (!Directory.Exists(filename))
                    {
                        return DragDropType.FileDrop;
                    }
                }
            }
            else
            {
                if (e.Data.GetDataPresent("Bentley.MicroStation.Print.ProjectLinksDropObjectList"))
                {
                    return DragDropType.ProjectLinksDrop;
                }
                else if (e.Data.GetDataPresent("Bentley.MicroStation.Print.MicroStationModelsDialogDropObjectList"))
                {
                    return DragDropType.MicroStationModelsDialogDrop;
                }
                else if ((null != App.Form.MstnDropData) && 
                    App.Form.MstnDropData.GetDataPresent("Bentley.MicroStation.Print.MicroStationModelsDialogDropObjectList"))
                {
                    return DragDropType.MicroStationModelsDialogDrop;
                }
                else if (e.Data.GetDataPresent(DataFormats.Html) || e.Data.GetDataPresent(DataFormats.UnicodeText))
                {
                    // MicroStation Project Links and Design Links Module Selections both use MicroStation private
                    // formats. If we receive an Html or UnicodeText text format, then make sure there are 
                    // MicroStation private formats.
                    if (!Utilities.DataObjectHasValidMicroStationFormats(e.Data))
                    {
                        return DragDropType.Unknown;
                    }

                    // Now, we need to check the format for containing model files from the MicroStation Models Dialog.
                    string format = e.Data.GetDataPresent(DataFormats.Html) ? DataFormats.Html : DataFormats.UnicodeText;
                    DragDropType returnType = Utilities.ExtractLinkSetDragData(e, format);
                    if (DragDropType.Unknown == returnType)
                    {
                        returnType = Utilities.ExtractMicroStationModelsDialogDragData(e, format);
                    }

                    // Print definition data arriving as text is rejected here, so the tree shows
                    // the no-entry cursor for it.
                    if (DragDropType.PrintDefinitionDrop == returnType)
                    {
                        returnType = DragDropType.Unknown;
                    }
                    return returnType;
                }
                else
                {
                    // A dragged TreeNode or list selection is stored under its full type name,
                    // which is what these strings match.
                    string[] allFormats = e.Data.GetFormats();

                    foreach (string format in allFormats)
                    {
                        if (format.Equals("System.Windows.Forms.TreeNode"))
                        {
                            return DragDropType.TreeNodeDrop;
                        }
                        else if (format.Equals("System.Windows.Forms.ListView+SelectedListViewItemCollection"))
                        {
                            return DragDropType.ListViewItemsDrop;
                        }
                    }
                }
            }

            return DragDropType.Unknown;
        }

        /// <summary>
        /// Files always go into a folder. Over a print definition, its parent folder is the target.
        /// The cue is moved only when the target folder changes.
        /// </summary>
        private void DoFileDragOver(TreeNode dropNode, DragEventArgs e)
        {
            if (null == dropNode)
                return;

            TreeNode parentNode = dropNode;
            if (PrintSetItemType.PrintDefinition == GetNodeType(dropNode))
            {
                parentNode = dropNode.Parent;
            }

            if (!parentNode.Equals(m_previousDropNode))
            {
                // update the cue position
                m_insertionMark.Position = LocationHints.IntoItem;
                m_insertionMark.Node = parentNode;
            }

            m_previousDropNode = parentNode;
        }

        /// <summary>
        /// Uses the same into-folder rule as file drags. List items are moved, not copied, on drop.
        /// </summary>
        private void DoListViewItemsDragOver(TreeNode dropNode, DragEventArgs e)
        {
            if (null == dropNode)
            {
                return;
            }

            TreeNode parentNode = dropNode;
            if (PrintSetItemType.PrintDefinition == GetNodeType(dropNode))
            {
                parentNode = dropNode.Parent;
            }

            if (!parentNode.Equals(m_previousDropNode))
            {
                // update the cue position
                m_insertionMark.Position = LocationHints.IntoItem;
                m_insertionMark.Node = parentNode;
            }

            m_previousDropNode = parentNode;
        }

        /// <summary>
        /// Places the cue for a tree-node drag and hides it where a drop would leave the node in
        /// the same place. That happens over the previous sibling when it is a print definition,
        /// and over the parent when the dragged node is its first child. Otherwise the cue goes
        /// after a print definition, before the first child of an expanded non-empty folder, or
        /// after a collapsed or empty folder, which also starts the expand timer.
        /// </summary>
        private void DoTreeNodeDragOver(TreeNode dropNode, DragEventArgs e)
        {
            if (null == dropNode)
                return;

            if (!dropNode.Equals(m_previousDropNode))
            {
                // Stopped on each change of hover node, so only unbroken hovering over one folder
                // lets it fire.
                m_folderTimer.Enabled = false;

                // right before?
                bool bIgnore = false;

                // m_draggedNode is non-null for TreeNodeDrop, which is the only case that reaches
                // here.
                if (dropNode.Equals(m_draggedNode.PrevNode))
                {
                    if (PrintSetItemType.PrintDefinition == GetNodeType(dropNode))
                    {
                        bIgnore = true;
                    }
                    else if (!dropNode.IsExpanded)
                    {
                        // A collapsed previous-sibling folder gets no cue, but the timer can still
                        // open it for a drop inside.
                        bIgnore = true;
                        m_folderTimer.Enabled = true;
                    }
                }
                    // right after?
                else if (null != m_draggedNode.Parent && m_draggedNode.Parent.Equals(dropNode) &&
                    m_draggedNode.Parent.FirstNode.Equals(m_draggedNode))
                {
                    bIgnore = true;
                }

                if (!bIgnore)
                {
                    // if mouse is on print def, draw after
                    if (PrintSetItemType.PrintDefinition == GetNodeType(dropNode))
                    {
                        m_insertionMark.Position = LocationHints.AfterItem;
                        m_insertionMark.Node = dropNode;
                    }
                        // if node list is not empty and expanded, draw before first node
                    else if (dropNode.Nodes.Count > 0 && dropNode.IsExpanded)
                    {
                        m_insertionMark.Position = LocationHints.BeforeItem;
                        m_insertionMark.Node = dropNode.Nodes[0];
                    }
                        // draw after folder NODE
                    else
                    {
                        m_insertionMark.Position = LocationHints.AfterItem;
                        m_insertionMark.Node = dropNode;

                        // if expandable (and not expanded), start timer
                        m_folderTimer.Enabled = true;
                    }
                }
                else
                {
                    m_insertionMark.Node = null;
                }
            }

            m_previousDropNode = dropNode;
        }

        private void DoFileDrop(string[] filenames)
        {
            if (null == filenames || filenames.Length < 1)
                return;

            // The target is read before the cue is cleared.
            TreeNode node = m_insertionMark.Node;
            m_insertionMark.Node = null;

            App.Form.DroppedObjectList.Clear();
            foreach (string filename in filenames)
            {
                // Directories are skipped, so only files reach the dialog.
                if (!Directory.Exists(filename))
                {
                    App.Form.DroppedObjectList.Add(new DropObject(filename));
                }
            }

            // OnAddFiles puts definitions into ActiveFolder, so the drop folder is selected first.
            // A print definition or null node leaves the selection unchanged.
            ActiveFolder = node;

            // OnAddFiles is deferred to the message loop; calling it from this
            // message pump would lock it up.
            this.BeginInvoke(new AddPrintDefDelegate(OnAddFiles));
        }

        /// <summary>
        /// Same flow as DoFileDrop, but the drop objects come already built from the project links
        /// data.
        /// </summary>
        private void DoProjectLinksDrop(List<DropObject> dropObjects)
        {
            if (null == dropObjects || dropObjects.Count < 1)
                return;

            TreeNode node = m_insertionMark.Node;
            m_insertionMark.Node = null;

            App.Form.DroppedObjectList.Clear();
            foreach (DropObject dropObj in dropObjects)
            {
                App.Form.DroppedObjectList.Add(dropObj);
            }

            ActiveFolder = node;

            // Deferred to ensure the tree view does not mark the scene without updating.
            this.BeginInvoke(new AddPrintDefDelegate(OnAddFiles));
        }

        private void DoMicroStationModelsDialogDrop(List<DropObject> dropObjects)
        {
            // The target folder is taken from the cue, and null is allowed. The null check on the
            // list happens in the called method.
            TreeNode node = m_insertionMark.Node;
            m_insertionMark.Node = null;

            DoMicroStationModelsDialogDropObjectsDrop(dropObjects, node);
        }

        /// <summary>
        /// Queues the dropped models for OnAddFiles, skipping any listed in UnsavedModels. When
        /// some were skipped, a Yes/No box asks whether to go on with the rest. If all were
        /// skipped, an OK-only box is shown, and since OK is not Yes, nothing is created. For
        /// example, 3 models with 1 unsaved queue 2 and ask.
        /// </summary>
        public void DoMicroStationModelsDialogDropObjectsDrop(List<DropObject> dropObjects, TreeNode dropFolder)
        {
            if (null == dropObjects || dropObjects.Count < 1)
                return;

            App.Form.DroppedObjectList.Clear();
            bool unsavedModelsFound = false;

            // skip unsaved models
            foreach (DropObject pDropObj in dropObjects)
            {
                if (App.GetInstance().UnsavedModels.Contains(pDropObj.ModelName))
                {
                    unsavedModelsFound = true;
                }
                else
                {
                    App.Form.DroppedObjectList.Add(pDropObj);
                }
            }

            DialogResult userSelection = DialogResult.Yes;
            if (unsavedModelsFound)
            {
                if (App.Form.DroppedObjectList.Count > 0)
                {
                    // This message box is shown when at least one valid model (for Print Organizer)
                    // is selected including one or more models that have not been saved.
                    userSelection = MessageBox.Show(LocalizableStrings.MESSAGE_UnsavedModelsDrop, LocalizableStrings.LABEL_AppName, MessageBoxButtons.YesNo);
                }
                else
                {
                    // This message box is shown when only unsaved models are selected.
                    userSelection = MessageBox.Show(LocalizableStrings.MESSAGE_UnsavedModelsDrop2, LocalizableStrings.LABEL_AppName, MessageBoxButtons.OK);
                }
            }

            // The No case is the cancel which should not create print definitions.
            if (DialogResult.Yes == userSelection)
            {
                // A null folder keeps the current ActiveFolder.
                if (null != dropFolder)
                {
                    ActiveFolder = dropFolder;
                }

                // Deferred to ensure the tree view does not mark the scene without updating.
                this.BeginInvoke(new AddPrintDefDelegate(OnAddFiles));
            }
        }

        /// <summary>
        /// Maps the selected list items back to tree nodes and moves them to the cue's node and
        /// position when the effect is Move. Then it clears the cue and restores the saved
        /// selection.
        /// </summary>
        private void DoListViewItemsDrop(object sender, DragEventArgs e)
        {
            if (null != m_insertionMark.Node)
            {
                AppListView appListView = AppListView.GetInstance();
                List<TreeNode> selNodes = new List<TreeNode>();
                foreach (ListViewItem item in appListView.SelectedItems)
                {
                    selNodes.Add(((TreeNodeData)item.Tag).Owner);
                }

                if (e.Effect == DragDropEffects.Move)
                {
                    BeginUpdate();
                    MoveNodes(m_insertionMark.Node, selNodes,
                        m_insertionMark.Position);
                    EndUpdate();

                    selNodes.Clear();
                }
            }

            m_insertionMark.Node = null;

            // reselect original selection when done
            SelectedNode = m_previousSelectedNode;
        }

        /// <summary>
        /// Moves the single dragged node relative to the cue, then removes its highlight and
        /// restores the selection saved at drag start.
        /// </summary>
        private void DoTreeNodeDrop(object sender, DragEventArgs e)
        {
            if (null != m_insertionMark.Node)
            {
                System.Collections.Generic.List<TreeNode> nodeList = new System.Collections.Generic.List<TreeNode>();

                nodeList.Add(m_draggedNode);

                if (e.Effect == DragDropEffects.Move)
                {
                    BeginUpdate();

                    MoveNodes(m_insertionMark.Node, nodeList, m_insertionMark.Position);

                    EndUpdate();

                    nodeList.Clear();
                }
            }

            // reselect original selection when done
            DeHighlightNode(m_draggedNode);

            SelectedNode = m_previousSelectedNode;

            m_insertionMark.Node = null;
        }

        /// <summary>
        /// Runs once per hover because it disables itself first. If the cursor is still over the
        /// same Folder node, a non-empty folder is expanded and the cue moves before its first
        /// child, while an empty folder gets an into-folder cue. The root (PrintSet) is never
        /// auto-expanded.
        /// </summary>
        private void FolderTimer_Tick(object sender, EventArgs e)
        {
            m_folderTimer.Enabled = false;

            Point p = PointToClient(Control.MousePosition);
            TreeNode hoverNode = m_insertionMark.NearestDropNode(p);

            // mouse might beat us here
            if (hoverNode == null)
            {
                return;
            }

            // still the same folder node?
            if (hoverNode.Equals(m_previousDropNode) &&
                GetNodeType(hoverNode) == PrintSetItemType.Folder)
            {
                // remove insertion mark, if any
                m_insertionMark.Node = null;

                // presume any node expandable, ie, expand requested
                if (hoverNode.Nodes.Count > 0)
                {
                    if (false == hoverNode.IsExpanded)
                    {
                        hoverNode.Expand();
                    }

                    // move into node
                    m_insertionMark.Position = LocationHints.BeforeItem;
                    m_insertionMark.Node = hoverNode.Nodes[0];
                }
                else
                {
                    // restore drop node insertion mark
                    m_insertionMark.Position = LocationHints.IntoItem;
                    m_insertionMark.Node = hoverNode;
                }
            }
        }

        /// <summary>
        /// Each tick, a cursor within one item height of the top edge reveals the previous visible
        /// node and one near the bottom reveals the next. For example, with ItemHeight 18 and a
        /// client height of 300, y below 18 scrolls up and y above 282 scrolls down. Nothing
        /// happens when the cursor is not over a node.
        /// </summary>
        private void ScrollTimer_Tick(object sender, EventArgs e)
        {
            Point p = PointToClient(Control.MousePosition);
            TreeNode node = GetNodeAt(p);
            if (null == node)
                return;

            int height = ItemHeight;

            if (p.Y < height)
            {
                if (null != node.PrevVisibleNode)
                {
                    node = node.PrevVisibleNode;
                    node.EnsureVisible();
                    Refresh();
                }
            }
            else if (p.Y > ClientSize.Height - height)
            {
                if (null != node.NextVisibleNode)
                {
                    node = node.NextVisibleNode;
                    node.EnsureVisible();
                    Refresh();
                }
            }
        }

        public void SetFocus()
        {
            // Takes keyboard focus and marks this tree as the active view, like treeView_Enter.
            Focus();

            App.Form.ActiveView = this;
        }

        public void Initialize()
        {
            // Default image indexes for nodes. CreatePrintSetItemNode sets indexes per node, so
            // these apply only to nodes that do not set their own.
            ImageIndex = 0;
            SelectedImageIndex = 1;

            // reset from saved size, if any
            Width = App.GetInstance().PersistentSettings.GetIntValue("AppTreeViewWidth", Width);

            // provide space for >"<
            ItemHeight += 2;
        }

        public void OnInitialUpdate()
        {
        }

        public void OnUpdate(object sender)
        {
        }

        /// <summary>
        /// Removes nodes only. The print set items are not touched.
        /// </summary>
        public void DeleteContents()
        {
            Nodes.Clear();
        }

        public void DeleteNodeContents(TreeNode node)
        {
            // Children are copied first because DeleteNodes removes them from node.Nodes, which
            // would break a foreach over that collection.
            System.Collections.Generic.List<TreeNode> nodeList = new System.Collections.Generic.List<TreeNode>();
            foreach (TreeNode child in node.Nodes)
            {
                nodeList.Add(child);
            }

            DeleteNodes(nodeList);

            nodeList.Clear();
        }

        private int GetNextNodeId()
        {
            // Pre-increment, so ids start at 1.
            return ++s_nodeId;
        }

        /// <summary>
        /// Builds a node that is not yet in the tree. Its Tag holds a TreeNodeData with a new id,
        /// which AppListView.FindItem uses to locate the matching list item. Folders and the print
        /// set use images 0 and 1, CAD definitions 2 and query definitions 4. Returns null for an
        /// empty name.
        /// </summary>
        public TreeNode CreatePrintSetItemNode(string name, IPrintSetItem psItem)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            TreeNode node = new TreeNode();

            TreeNodeData nodeData = new TreeNodeData(node,  GetNextNodeId(), psItem);

            node.Text = name;
            node.Tag = nodeData;

            if (psItem.ItemType == PrintSetItemType.Folder ||
                psItem.ItemType == PrintSetItemType.PrintSet)
            {
                node.ImageIndex = 0;
                node.SelectedImageIndex = 1;
            }
            else
            {
                IPrintDefinition printDefinition = psItem as IPrintDefinition;
                if (printDefinition is ICadPrintDefinition)
                {
                    node.ImageIndex = 2;
                    node.SelectedImageIndex = 2;    
                }
                else if (printDefinition is IQueryPrintDefinition)
                {
                    node.ImageIndex = 4;
                    node.SelectedImageIndex = 4;
                }
            }

            // Nodes get the tree's colors, which HighlightNode compares against to decide whether
            // a node may be highlighted.
            node.ContextMenuStrip = m_contextMenuStrip;
            node.ForeColor = ForeColor;
            node.BackColor = BackColor;

            return node;
        }

        /// <summary>
        /// Appends a node under parent, or at top level when parent is null, without touching any
        /// IFolder. select raises AfterSelect unless notifications are suppressed. editLabel starts
        /// an in-place edit, otherwise the tree takes focus. Returns false only for a null node.
        /// </summary>
        public bool AddPrintSetItemNode(TreeNode node, TreeNode parent,
			bool select, bool ensureVisible, bool editLabel)
        {
            if (null == node)
            {
                return false;
            }

            if (null == parent)
            {
                Nodes.Add(node);
            }
            else
            {
                parent.Nodes.Add(node);
            }

            if (select)
            {
                SelectNode(node);
            }

            if (ensureVisible && !node.IsVisible)
            {
                node.EnsureVisible();
            }

            if (editLabel)
            {
                node.BeginEdit();
            }

            if (!editLabel)
            {
                Focus();
            }

            return true;
        }

        /// <summary>
        /// Like AddPrintSetItemNode but at a given position. An index outside 0..count-1 appends.
        /// For example, with 3 children, index 3 or -1 appends and index 1 inserts before the
        /// current second child. The caller must place the IFolder item at the same position.
        /// </summary>
        public bool InsertPrintSetItemNode(TreeNode node, TreeNode parent,
            int index, bool select, bool ensureVisible, bool editLabel)
        {
            int nodeCount;
            
            if (null == node)
            {
                return false;
            }

            if (null == parent)
            {
                nodeCount = Nodes.Count;
                
                if (0 > index  || index >= nodeCount)
                {
                    Nodes.Add(node);
                }
                else
                {
                    Nodes.Insert(index, node);
                }
            }
            else
            {
                nodeCount = parent.Nodes.Count;

                if (0 > index || index >= nodeCount)
                {
                    parent.Nodes.Add(node);
                }
                else
                {
                    parent.Nodes.Insert(index, node);
                }
            }

            if (select)
            {
                SelectNode(node);
            }

            if (ensureVisible && !node.IsVisible)
            {
                node.EnsureVisible();
            }

            if (editLabel)
            {
                node.BeginEdit();
            }

            if (!editLabel)
            {
                Focus();
            }

            return true;
        }

        /// <summary>
        /// Recursively adds a node for the item and, for folders and print sets, for each child in
        /// Items order, so node indexes match item positions. Any other item type is added as a
        /// print definition leaf.
        /// </summary>
        private void CreateNodes(TreeNode parent, IPrintSetItem printSetItem)
        {
	        if (null == printSetItem)
	        {
		        return;
	        }

	        TreeNode node;

	        if( (printSetItem.ItemType == PrintSetItemType.Folder) ||
		        (printSetItem.ItemType == PrintSetItemType.PrintSet) )
	        {
		        IFolder pFolder = printSetItem as IFolder;
		        if (0 == pFolder.Items.Count)
		        {
			        // empty folder node
			        node = CreatePrintSetItemNode(pFolder.Name, printSetItem);

			        AddPrintSetItemNode(node, parent, false, false, false);
		        }
		        else
		        {
			        node = CreatePrintSetItemNode(pFolder.Name, printSetItem);

			        AddPrintSetItemNode(node, parent, false, false, false);

			        foreach ( IPrintSetItem pTemp in pFolder.Items )
			        {
				        CreateNodes(node, pTemp);
			        }
		        }
	        }
	        else
	        {
		        IPrintDefinition printDef = printSetItem as IPrintDefinition;
		        node = CreatePrintSetItemNode(printDef.Name, printSetItem);

		        AddPrintSetItemNode(node, parent, false, false, false);
	        }
        }

        /// <summary>
        /// Clears the tree and rebuilds it from DocumentManager's document. Painting and both
        /// views' notifications are suspended meanwhile. The root is added selected and visible,
        /// then expanded and made the target. With no document the tree stays empty. Always returns
        /// true.
        /// </summary>
        public bool PopulateTree()
        {
            bool successful = true;

            AppListView listView = AppListView.GetInstance();
            listView.IgnoreNotifications = true;

            BeginUpdate();
            // Set before the root is selected, so the selection does not trigger a list
            // repopulation mid-build.
            m_ignoreNotifications = true;

            DeleteContents();

            IPrintSet printSet = DocumentManager.GetInstance().GetDocument();

            if (null != printSet)
            {
                IPrintSetItem rootPrintSetItem = printSet;

                TreeNode node = CreatePrintSetItemNode(rootPrintSetItem.Name, rootPrintSetItem);

                // print set == selected node initially
                AddPrintSetItemNode(node, null, true, true, false);

                IFolder pFolder = printSet;
                foreach (IPrintSetItem psItem in pFolder.Items)
                {
                    CreateNodes(node, psItem);
                }

                // always expand root
                node.Expand();

                m_targetNode = node;
            }

            m_ignoreNotifications = false;
            this.EndUpdate();

            // The list is not repopulated here, so callers refresh it as they need.
            listView.IgnoreNotifications = false;

            return successful;
        }

        /// <summary>
        /// True when the node is a print definition or holds one, either anywhere below (recurse)
        /// or among its direct children.
        /// </summary>
        public bool IsOrContainsAPrintDefinition(TreeNode node, bool recurse)
        {
            if (null == node)
                return false;

            if (PrintSetItemType.PrintDefinition == GetNodeType(node))
            {
                return true;
            }

            if (recurse)
            {
                foreach (TreeNode childNode in node.Nodes)
                {
                    bool isPrintDef = IsOrContainsAPrintDefinition(childNode, recurse);
                    if (isPrintDef)
                    {
                        return true;
                    }
                }
            }
            else
            {
                foreach (TreeNode childNode in node.Nodes)
                {
                    if (PrintSetItemType.PrintDefinition == GetNodeType(childNode))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the items behind the nodes found by GetPrintDefinitionNodes, in depth-first
        /// order.
        /// </summary>
        public System.Collections.Generic.List<IPrintDefinition> GetPrintDefinitions(TreeNode node, bool recurse)
        {
            System.Collections.Generic.List<TreeNode> nodeList = new System.Collections.Generic.List<TreeNode>();
            System.Collections.Generic.List<IPrintDefinition> printDefList = new System.Collections.Generic.List<IPrintDefinition>();

            GetPrintDefinitionNodes(node, recurse, nodeList);

            foreach (TreeNode treeNode in nodeList)
            {
                printDefList.Add(GetNodeData(treeNode).PrintSetItem as IPrintDefinition);
            }

            return printDefList;
        }

        /// <summary>
        /// Appends to the caller's list without clearing it. A print definition node adds itself.
        /// With recurse it walks the subtree depth-first, otherwise it checks only direct children.
        /// </summary>
        public void GetPrintDefinitionNodes(TreeNode node, bool recurse, System.Collections.Generic.List<TreeNode> nodeList)
        {
            if (null == node || null == nodeList)
                return;

            if (PrintSetItemType.PrintDefinition == GetNodeType(node))
            {
                nodeList.Add(node);
                return;
            }

            if (recurse)
            {
                foreach (TreeNode childNode in node.Nodes)
                {
                    GetPrintDefinitionNodes(childNode, recurse, nodeList);
                }
            }
            else
            {
                foreach (TreeNode childNode in node.Nodes)
                {
                    if (PrintSetItemType.PrintDefinition == GetNodeType(childNode))
                    {
                        nodeList.Add(childNode);
                    }
                }
            }
        }

        /// <summary>
        /// With recurse, only Folder nodes that have no children are collected, while folders with
        /// children are walked into. For example, root→A(empty) and B→C(empty) give A and C.
        /// Without recurse, every direct child Folder is collected whatever it holds.
        /// </summary>
        public void GetFolderNodes(TreeNode node, bool recurse, System.Collections.Generic.List<TreeNode> nodeList)
        {
            if (null == node)
                return;

            if (recurse)
            {
                if (0 == node.Nodes.Count)
                {
                    if (PrintSetItemType.Folder == GetNodeType(node))
                    {
                        nodeList.Add(node);
                        return;
                    }
                }
                else
                {
                    foreach (TreeNode childNode in node.Nodes)
                    {
                        GetFolderNodes(childNode, recurse, nodeList);
                    }
                }
            }
            else
            {
                foreach (TreeNode childNode in node.Nodes)
                {
                    if (PrintSetItemType.Folder == GetNodeType(childNode))
                    {
                        nodeList.Add(childNode);
                    }
                }
            }
        }

        /// <summary>
        /// Rejects a blank label. For print definitions it rejects \ / : * ? " &lt; &gt;. For other
        /// nodes it rejects a name that matches a folder sibling case-insensitively. Each failure
        /// shows its own error box. Print definition names are not checked for uniqueness.
        /// </summary>
        public bool LabelIsValid(TreeNode node, string newName)
        {
            bool bValid = true;
            
            if (newName.Length > 0)
            {
                PrintSetItemType nodeType = GetNodeType(node);

                if (PrintSetItemType.PrintDefinition == nodeType)
                {
                    char[] invalidCharSet = { '\\', '/', ':', '*', '?', '\"', '<', '>' };
					if (-1 != newName.IndexOfAny(invalidCharSet))
					{
						bValid = false;
                        MessageBox.Show(Utilities.FormatString(
                            "MESSAGE_InvalidCharactersInLabel", "\\ / : * ? \" < >"), 
                            LocalizableStrings.LABEL_AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}

                if (bValid && nodeType != PrintSetItemType.PrintDefinition)
                {
					// Verifies that this is a unique name for this series.
                    string uniqueName = GetUniqueName(node.Parent, newName, node.Text);
                    // GetUniqueName returns the candidate unchanged only when it is free, so any
                    // difference means the name is taken.
                    if (0 != string.Compare(uniqueName,newName, true))
                    {
                        string temp = Utilities.FormatString("MESSAGE_LabelInUse", newName);
                        MessageBox.Show(temp, LocalizableStrings.LABEL_AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        bValid = false;
                    }
                }
            }
            else
            {
                MessageBox.Show(LocalizableStrings.MESSAGE_BlankLabel, LocalizableStrings.LABEL_AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                bValid = false;
            }

            return bValid;
        }

        /// <summary>
        /// Among the folder's non-print-definition children, compared case-insensitively, returns
        /// the candidate if no child has exactly that name. Otherwise it appends a number: 2, or
        /// one more than the largest numeric suffix seen. For example, "Folder" with "folder",
        /// "Folder2" and "Folder7" gives "Folder8". A child named "Folder5" alone does not count as
        /// taken, so "Folder" is returned. A null folder means ActiveFolder.
        /// </summary>
        public string GetUniqueName(TreeNode folder, string candidateName, string nameToIgnore)
        {
            bool nameFound = false;

            int nextIndex = 2;

            // context node or target node?
            TreeNode workerNode = (null == folder)?ActiveFolder:folder;
           
            if (0 == workerNode.Nodes.Count)
            {
                nameFound = false;
            }
            else
            {
                int nodeCount = workerNode.Nodes.Count;
                int candidateLength = candidateName.Length;

                for (int i = 0; i < nodeCount; i++)
                {
                    TreeNode node = workerNode.Nodes[i];					
					string pointName = node.Text;
                    PrintSetItemType nodeType = GetNodeType(node);

					if( nodeType != PrintSetItemType.PrintDefinition )
					{
						// Skips the sibling whose name equals nameToIgnore, such as the node being
						// renamed.
						if (string.IsNullOrEmpty(nameToIgnore) || string.Compare(nameToIgnore, pointName, true) != 0)
						{
							if (string.Compare(candidateName, pointName, true) == 0)
							{
                                nameFound = true;
							}
							else if (pointName.Length > candidateLength && 
                                string.Compare(candidateName, pointName.Substring(0, candidateLength), true) == 0)
							{
                                string remainder = pointName.Substring(candidateLength);
                                int tempNextIndex;

                                if (int.TryParse(remainder, out tempNextIndex))
                                {
                                    // Ignoring the targeted i.e., original names,
                                    // the name is a match. Is the remainder (Name{remainder})
                                    // a next index higher than any other match?
                                    if (tempNextIndex >= nextIndex)
                                    {
                                        nextIndex = tempNextIndex + 1;
                                    }
                                }
							}
						}
					}
				}
	        }

	        if (nameFound)
	        {
                return string.Format("{0}{1}", candidateName, nextIndex);
	        }

	        return candidateName;
        }

        /// <summary>
        /// Refreshes the text of every print definition under the folder from its item's current
        /// name.
        /// </summary>
        public void RedrawPrintDefinitionNodes(TreeNode folder, bool recurse)
        {
	        System.Collections.Generic.List<TreeNode> nodeList = new System.Collections.Generic.List<TreeNode>();
            GetPrintDefinitionNodes(folder, recurse, nodeList);

	        if (null == nodeList || 0 == nodeList.Count)
		        return;

	        foreach (TreeNode node in nodeList)
	        {
		        RedrawNode(node);
	        }
        }

        /// <summary>
        /// Copies the item's name into the node text, so names changed on items (by an expression,
        /// UpdateName or a style) show in the tree.
        /// </summary>
        public void RedrawNode(TreeNode node)
        {
	        if (null == node)
		        return;

	        IPrintSetItem printSetItem = GetNodeData(node).PrintSetItem;
	        node.Text = printSetItem.Name;
        }

        /// <summary>
        /// Null is ignored here, whereas assigning SelectedNode = null clears the selection.
        /// </summary>
        public void SelectNode(TreeNode node)
        {
            if (null == node)
            {
                return;
            }

            SelectedNode = node;
        }

        public void SelectAndExpandNode(TreeNode node)
        {
            if (null == node)
            {
                return;
            }

            SelectedNode = node;
            SelectedNode.Expand();
        }

        public void ExpandAllNodes(TreeNode node)
        {
            if (null == node)
            {
                return;
            }

            // Expands the node and all of its descendants.
            node.ExpandAll();
        }

        public void CollapseAllNodes(TreeNode node)
        {
            if (null == node)
            {
                return;
            }

            // With ignoreChildren false, the node's descendants are collapsed as well.
            node.Collapse(false);
        }

        /// <summary>
        /// Splits the nodes into print definitions and others. When the form is visible and folders
        /// are included, a Yes/No confirmation is asked. Print definitions are deleted in every
        /// case, folders only if not declined. Returns true for any non-empty list, even when
        /// folders were kept.
        /// </summary>
        public bool DeleteNodes(System.Collections.Generic.List<TreeNode> nodeList)
        {
	        bool bCheck = true;
            if (null == nodeList || nodeList.Count == 0)
                return false;

            AppListView appListView = AppListView.GetInstance();

            System.Collections.Generic.List<TreeNode> printDefList = new System.Collections.Generic.List<TreeNode>();
            System.Collections.Generic.List<TreeNode> otherList = new System.Collections.Generic.List<TreeNode>();

            foreach (TreeNode pNode in nodeList)
            {
				if (GetNodeType(pNode) == PrintSetItemType.PrintDefinition)
				{
					printDefList.Add(pNode);
				}
				else
				{
					otherList.Add(pNode);
				}
            }

            // No prompt is shown when the form is hidden, so folders are deleted without asking.
            if (App.GetInstance().IsFormVisible && otherList.Count > 0)
            {
                DialogResult result = MessageBox.Show(LocalizableStrings.MESSAGE_ConfirmDeleteFolders,
                    LocalizableStrings.LABEL_AppName,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                if (result == DialogResult.No)
                {
                    bCheck = false;
                }
            }

            foreach (TreeNode node in printDefList)
            {
                DeleteNode(node);
            }

            if (bCheck)
            {
                foreach (TreeNode node in otherList)
                {
                    DeleteNode(node);
                }
            }


            return true;
        }


        /// <summary>
        /// Removes the matching list items, then the node from its parent, then the item from the
        /// parent's IFolder. For a folder in ViewAll mode, the list items of every definition below
        /// it are removed. The root, having no parent, is left alone.
        /// </summary>
        public void DeleteNode(TreeNode node)
        {
	        if (null == node)
	        {
		        return;
	        }

	        IPrintSetItem printSetItem = GetNodeData(node).PrintSetItem;

	        TreeNode parent = node.Parent;

	        if (null != parent)
	        {
		        AppListView appListView = AppListView.GetInstance();
                ListViewItem item;

		        if (printSetItem.ItemType == PrintSetItemType.Folder && appListView.ViewAll)
		        {
			        // remove list items of all print definitions in the folder branch
                    List<TreeNode> nodeList = new List<TreeNode>();
			        GetPrintDefinitionNodes(node, true, nodeList);
			        foreach (TreeNode pNode in nodeList)
			        {
                        item = appListView.FindItem(GetNodeData(pNode).NodeId);

				        if (null != item)
				        {
					        appListView.DeleteItem(item);
				        }
			        }
		        }
		        else
		        {
			        // remove view list item only: not deleting folder
			        item = appListView.FindItem(GetNodeData(node).NodeId);

			        if (null != item)
			        {
				        appListView.DeleteItem(item);
			        }
		        }					

		        // delete file and subsequent nodes (if any)
		        parent.Nodes.Remove(node);

		        // remove print set node item from container (can collapse renumbered nodes)
		        IFolder pFolder = GetNodeData(parent).PrintSetItem as IFolder;
                pFolder.Items.Remove(printSetItem);
	        }
        }

        public string GetNodeName(TreeNode node)
        {
            if (null != node)
            {
                return node.Text;
            }

            return null;
        }

        /// <summary>
        /// Does nothing for a null node, an empty name or text equal to the new name
        /// (case-sensitive). Otherwise it sets the node text, and also the item's Name when
        /// modifyPrintSetItemName is true.
        /// </summary>
        public void SetNodeName(TreeNode node, string newName, bool modifyPrintSetItemName)
        {
            if (null == node || string.IsNullOrEmpty(newName) || 0 == string.Compare(newName, node.Text))
            {
                return;
            }

            if (modifyPrintSetItemName)
            {
                IPrintSetItem printSetItem = GetNodeData(node).PrintSetItem;

                printSetItem.Name = newName;
            }

            node.Text = newName;
        }

        /// <summary>
        /// Returns Undefined for null. Otherwise the Tag must hold a TreeNodeData, as every node
        /// from CreatePrintSetItemNode does.
        /// </summary>
        public PrintSetItemType GetNodeType(TreeNode node)
        {
            if (null == node)
            {
                return PrintSetItemType.Undefined;
            }

            TreeNodeData nodeData = (TreeNodeData)node.Tag;
            return nodeData.PrintSetItem.ItemType;
        }

        public TreeNodeData GetNodeData(TreeNode node)
        {
            if (null == node)
            {
                return null;
            }

            return (TreeNodeData)node.Tag;
        }

        // Handles keywords embedded in a name rather than just looking for the word.
        public TreeNode FindNode(TreeNode folder, string searchPattern)
        {
            // searchPattern is a regular expression matched anywhere in the text, so "Sheet"
            // matches "A-Sheet-1". Only direct children are searched and the first match is
            // returned. An invalid pattern makes the Regex constructor throw, which is caught, and
            // the result is null.
            if (null == folder || string.IsNullOrEmpty(searchPattern))
                return null;

            try
            {
                Regex regex = new Regex(searchPattern);
                foreach (TreeNode childNode in folder.Nodes)
                {
                    if (regex.IsMatch(childNode.Text))
                    {
                        return childNode;
                    }
                }
            }
            catch
            {
                // ignore exception (regular expression may be bad)
            }
            return null;
        }

        // Handles keywords embedded in a name rather than just looking for the word.
        public System.Collections.Generic.List<TreeNode> FindNodes(TreeNode folder, string searchPattern)
        {
            // Returns null for a null folder or an empty pattern. Otherwise returns a list of
            // matching direct children, which is empty for no matches or an invalid pattern.
            if (null == folder || string.IsNullOrEmpty(searchPattern))
                return null;

            System.Collections.Generic.List<TreeNode> nodeList = new System.Collections.Generic.List<TreeNode>();

            try
            {
                Regex regex = new Regex(searchPattern);
                foreach (TreeNode childNode in folder.Nodes)
                {
                    if (regex.IsMatch(childNode.Text))
                    {
                        nodeList.Add(childNode);
                    }
                }
            }
            catch
            {
                // ignore exception (regular expression may be bad)
            }
            return nodeList;
        }

        /// <summary>
        /// Moves the item in the document with MoveFromFolder, then moves the node to the same
        /// position. The valid index range is 0..count inclusive, where count appends. For example,
        /// a destination with 3 children accepts 0 to 3. Returns false for null arguments, an
        /// out-of-range index or a root node.
        /// </summary>
        public bool MoveNodeToAnotherFolder(TreeNode node, TreeNode tvDestinationFolder, int destinationIndex)
        {
	        if( (null == node) || (null == tvDestinationFolder) )
	        {
		        return false;
	        }

	        bool bTryMove = false;

	        int count = 0;
	        if (tvDestinationFolder.Nodes.Count > 0)
	        {
		        count = tvDestinationFolder.Nodes.Count;
	        }
	        if (destinationIndex >= 0 && destinationIndex <= count)
	        {
		        TreeNode folder = node.Parent;
		        if (null != folder)
		        {
			        IPrintSetItem printSetItem = GetNodeData(node).PrintSetItem;

			        IFolder sfolder = GetNodeData(folder).PrintSetItem as IFolder;
			        IFolder dfolder = GetNodeData(tvDestinationFolder).PrintSetItem as IFolder;

			        dfolder.MoveFromFolder(sfolder, destinationIndex, printSetItem);
                    folder.Nodes.Remove(node);
                    tvDestinationFolder.Nodes.Insert(destinationIndex, node);
			       
                    bTryMove = true;
		        }
	        }

	        return bTryMove;
        }

        /// <summary>
        /// Reorders the IFolder, then removes and reinserts the node, so destinationIndex is the
        /// node's final position. For example, [A,B,C,D] moving A to 2 becomes [B,C,A,D]. The index
        /// must be within 0..Count-1, and a root node returns false.
        /// </summary>
        public bool MoveNodeWithinFolder(TreeNode node, int destinationIndex)
        {
	        if (null == node)
	        {
		        return false;
	        }

	        bool bMove = false;

	        TreeNode folder = node.Parent;

	        if (null != folder)
	        {
		        // destinationIndex should be >= 0 and <= max index of destination node list
		        int max = folder.Nodes.Count - 1;
		        if (destinationIndex >= 0 && destinationIndex <= max)
		        {
			        IFolder pFolder = GetNodeData(folder).PrintSetItem as IFolder;
			        pFolder.MoveWithinFolder(node.Index, destinationIndex);

			        folder.Nodes.Remove(node);
                    folder.Nodes.Insert(destinationIndex, node);

                    bMove = true;
		        }
	        }

	        return bMove;
        }

        /// <summary>
        /// True only when the user answers Yes to moving the node under its new name.
        /// </summary>
        private bool DoRenameNodePrompt(string detinationFolderName, string nodeNameToMove, string newNodeName)
        {
	        string str = Utilities.FormatString("MESSAGE_RenameNodePrompt", detinationFolderName, nodeNameToMove, newNodeName);
            DialogResult result = MessageBox.Show(str, LocalizableStrings.LABEL_AppName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
	        if (result != DialogResult.Yes)
	        {
		        return false;
	        }

	        return true;
        }

        /// <summary>
        /// Moves nodes into or next to targetNode. IntoItem appends them to the target in list
        /// order. For example, a target with 2 children receives X and Y at 2 and 3. A folder whose
        /// name clashes gets a unique name after a confirmation, and one the user declines is
        /// skipped without using up an index. BeforeItem and AfterItem place the nodes in the
        /// target's parent: nodes already there are reindexed, and others are renamed as needed and
        /// moved in.
        /// </summary>
        public void MoveNodes(TreeNode targetNode, System.Collections.Generic.List<TreeNode> nodeList, LocationHints hints)
        {
	        if (null == targetNode)
	        {
		        return;
	        }

	        if (null == nodeList || nodeList.Count <= 0)
	        {
		        return;
	        }

	        // BeginUpdate calls nest, so inside a caller's BeginUpdate the tree repaints only at
	        // the outermost EndUpdate.
	        BeginUpdate();

	        int index;
	        if (hints == LocationHints.IntoItem)
	        {
		        index = targetNode.Nodes.Count;

		        // rename folders and file nodes as required and move to target
		        foreach (TreeNode node in nodeList)
		        {
			        // name applies to folder and directory in Windows Explorer
			        if (GetNodeType(node) != PrintSetItemType.PrintDefinition)
			        {
				        string oldName = GetNodeName(node);
				        string newName = GetUniqueName(targetNode, oldName, null);

				        bool bTryMove = true;
                       
				        if (0 != string.Compare(newName, oldName, true))
				        {
					        bTryMove = DoRenameNodePrompt(GetNodeName(targetNode), oldName, newName);
				        }

				        if (!bTryMove)
				        {
					        continue;
				        }

				        // sets name in tree: renames and moves file AND its children
				        SetNodeName(node, newName, true);
			        }
			        else
			        {
				        // reset name, forces Print Organizer modifier on node name
				        SetNodeName(node, GetNodeName(node), false);
			        }

			        // move into folder (and update index)
			        MoveNodeToAnotherFolder(node, targetNode, index);
			        index++;
		        }
	        }
	        else
	        {
		        // if insert after, use this
		        TreeNode pFolder = targetNode.Parent;
		        // A root target with Before or After has no parent folder, so nothing moves.
		        // EndUpdate is still called to keep the update count balanced.
		        if (null == pFolder)
		        {
			        EndUpdate();
			        return;
		        }

		        // get maximum target index in destination folder
		        int max = pFolder.Nodes.Count - 1;

		        // convert to insert before
		        int targetIndex = (hints == LocationHints.AfterItem)?targetNode.Index:targetNode.Index - 1;
		        index = targetIndex;

		        foreach (TreeNode node in nodeList)
		        {
			        // already in this folder: just reindex
			        if (node.Parent.Equals(pFolder))
			        {
				        // if target index is less than source index, increment destination because
				        // placement index is dependent on source index/existing node count.
				        // Destination index may be out of bounds if user tries to place file after last item.
				        bool indexHasIncremented = (targetIndex < node.Index)?true:false;
				        if (targetIndex < max)
				        {
					        if (indexHasIncremented)
					        {
						        index++;
					        }
				        }

				        MoveNodeWithinFolder(node, index);
			        }
			        else
			        {
				        // name applies to both folder and file
				        if (GetNodeType(node) != PrintSetItemType.PrintDefinition)
				        {
					        string oldName = GetNodeName(node);
					        string newName = GetUniqueName(pFolder, oldName, null);

					        bool bTryMove = true;
					        if (0 != string.Compare(newName, oldName, true))
					        {
						        bTryMove = DoRenameNodePrompt(GetNodeName(pFolder), oldName, newName);
					        }

					        if (!bTryMove)
					        {
						        continue;
					        }

					        // sets name in tree
					        SetNodeName(node, newName, true);
				        }
				        else
				        {
					        // reset name, forces Print Organizer modifier on node name
					        SetNodeName(node, GetNodeName(node), false);
				        }

				        // increment index and move into folder
				        index++;

				        MoveNodeToAnotherFolder(node, pFolder, index);
			        }
		        }
	        }

	        EndUpdate();
        }

        /// <summary>
        /// Exchanges two children with two moves. For [A,B,C,D,E], swapping 0 and 4 moves E to 0,
        /// giving [E,A,B,C,D], then moves A from 1 to 4, giving [E,B,C,D,A]. Equal indexes return
        /// true at once, and an out-of-range index returns false.
        /// </summary>
        public bool SwapNodes(TreeNode folder, int node1Index, int node2Index)
        {
	        if (null == folder)
	        {
		        return false;
	        }
	        if (node1Index == node2Index)
	        {
		        return true;
	        }
	
	        bool bSwapped = false;
            int max = folder.Nodes.Count - 1;
            if (node1Index >= 0 && node1Index <= max &&
                node2Index >= 0 && node2Index <= max)
            {
		        
				// a move never fails here
                bSwapped = MoveNodeWithinFolder(folder.Nodes[node2Index], node1Index);
				
		        if( node2Index > node1Index )
                {
					// index incremented after move, so move up
                    bSwapped = MoveNodeWithinFolder(folder.Nodes[node1Index + 1], node2Index);
                }
				else
                {
					// index remains same after move, so move back
                    bSwapped = MoveNodeWithinFolder(folder.Nodes[node1Index - 1], node2Index);
                }
            }

	        return bSwapped;
        }

        /// <summary>
        /// Hit-tests the point, and on a miss steps vertically by half an item height until it
        /// finds a node or leaves the client area. It starts half a step on the opposite side of
        /// the search direction. For example, with ItemHeight 18, y=100 and searchDown, it tries
        /// 91, 100, 109 and so on.
        /// </summary>
        public TreeNode FindNearestNodeAt(int clientX, int clientY, bool searchDown)
        {
            if (0 == Nodes.Count)
                return null;

            TreeViewHitTestInfo info = HitTest(clientX, clientY);

            // exact: target within tree node
            if (null != info.Node)
            {
                return info.Node;
            }

            Point p = new Point(clientX, clientY);

            // Midpoint: scan + and - that amount, ie, work outward to succeed: If hit a node, return that node instead
            int delta = ItemHeight / 2;
            p.Y = searchDown?p.Y - delta:p.Y + delta;
            while (p.Y > ClientRectangle.Top && p.Y < ClientRectangle.Bottom)
            {
                info = HitTest(p.X, p.Y);
                if (null != info.Node)
                {
                    return info.Node;
                }

                // increment and restart
                p.Y = searchDown?p.Y + delta:p.Y - delta;
            }

            return null;
        }

        /// <summary>
        /// Returns the node under the point if there is one, otherwise the nearer result of the two
        /// directional searches. When both are found, it compares the first result's Top minus y
        /// with y minus the second result's Top and keeps the first result when that distance is
        /// not larger.
        /// </summary>
        public TreeNode FindNearestNodeAt(int clientX, int clientY)
        {
            TreeNode target = null;

            // locate nearest node, if any:  prefer (closest to cue mouse position) when equal
            TreeNode targetNorth = null;
            TreeNode targetSouth = null;

            target = GetNodeAt(clientX, clientY);

            if (null != target)
            {
                return target;
            }

            // user is not pointing at a node, but could be aiming "outside canvas"?
            targetNorth = FindNearestNodeAt(clientX, clientY, true);
            targetSouth = FindNearestNodeAt(clientX, clientY, false);

            if (null == targetNorth && null == targetSouth)
            {
                target = null;
            }
            else if (null != targetNorth && null == targetSouth)
            {
                target = targetNorth;
            }
            else if (null == targetNorth && null != targetSouth)
            {
                target = targetSouth;
            }
            else
            {
                Rectangle rNorth = targetNorth.Bounds;
                Rectangle rSouth = targetSouth.Bounds;

                int distNorth = rNorth.Top - clientY;
                int distSouth = clientY - rSouth.Top;

                if (distNorth <= distSouth)
                {
                    target = targetNorth;
                }
                else
                {
                    target = targetSouth;
                }
            }

            return target;
        }

        /// <summary>
        /// Highlights only a node still in the tree's own back color, so custom-colored or already
        /// highlighted nodes are left as they are.
        /// </summary>
        public void HighlightNode(TreeNode node)
        {
	        if (null == node)
	        {
		        return;
	        }

	        Color c = BackColor;
	        if (c.ToArgb() == node.BackColor.ToArgb())
	        {
		        node.BackColor = SystemColors.Highlight;
		        node.ForeColor = SystemColors.HighlightText;
	        }
        }

        /// <summary>
        /// Restores the tree colors only when the node shows the system highlight that
        /// HighlightNode applied.
        /// </summary>
        public void DeHighlightNode(TreeNode node)
        {
	        if (null == node)
	        {
		        return;
	        }

	        Color c = node.BackColor;
	        if (c.ToArgb() == SystemColors.Highlight.ToArgb())
	        {
		        node.ForeColor = ForeColor;
		        node.BackColor = BackColor;
	        }
        }
    }
}
