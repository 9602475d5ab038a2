/*
 * Shows a modal organizer dialog that lists the user's checked-out documents, grouped by server
 * folder, and writes chosen documents back to the server by check-in, server-copy update or undo
 * check-out. The constructor sets the cancel button and initial option from the launch trigger,
 * keeps the caller's dictionaries and subscribes handlers; the dialog then calls back into this
 * class while it is shown. Filling the tree groups documents into DocumentLibrary objects held in
 * docLibs, and selecting a node looks its text up in docLibs, fills the list and sets
 * currentDocLib, which CheckInType reads. Checking an item runs a status test (cached on the
 * document), an active-document rule and, in overwrite mode, a version pattern. Apply records
 * successful documents in the shared appliedItems, and OK copies the checked documents into
 * SelectedItems.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Drawing;

using Bentley.EC;
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Operations;
using Bentley.EC.Persistence.Query;
using Bentley.Collections;

using Bentley.MicroStation.ECIntegration;
using Bentley.EC.AbstractUI;

namespace Bentley.MicroStation.StartPoint
{
    /// <summary>
    /// The checked-out documents that share one server folder. Name is both the key in docLibs and
    /// the text of the library's tree node, and node lookups depend on the two staying equal.
    /// </summary>
    public class DocumentLibrary
    {
        /// <summary>
        /// Used for both the normal and the selected image of the library's tree node.
        /// </summary>
        public int ImageIndex = 0;
        /// <summary>
        /// Only when this is true does the versioning group get enabled and CheckInType follow the
        /// dialog's choice; otherwise check-in is treated as major.
        /// </summary>
        public bool MinorVersionEnabled = false;
        /// <summary>
        /// Keyed by the same keys as the dictionary the library was grouped from; a repeated key
        /// replaces the earlier document.
        /// </summary>
        public Dictionary<string, SPManagedDocument> CheckedOutItems = new Dictionary<string,SPManagedDocument>();
        /// <summary>
        /// Set by GroupFilesByDocLib for the first library it creates only; that library's node is
        /// checked and becomes the tree's selected node.
        /// </summary>
        public bool DefaultSelected = false;
        public string Name;

        public DocumentLibrary(string name)
        {
            Name = name;
        }
    }

    public partial class SessionFileManagerDialog
    {
        /// <summary>
        /// Owns the controls and raises the events handled below; the check-in properties read its
        /// current state each time they are called.
        /// </summary>
        private OrganizerDialog2007 m_sessionFileManager;

        /// <summary>
        /// Source of the default tree; the all-files tree uses AllCheckedOutDocuments instead.
        /// </summary>
        private Dictionary<string, SPManagedDocument> checkedOutItemList;
        /// <summary>
        /// Filled lazily by AllCheckedOutDocuments on first read, then reused.
        /// </summary>
        private Dictionary<string,SPManagedDocument> m_allCheckedOutDocuments = null;
        /// <summary>
        /// Filled by the OK handler, keyed by lower-cased local filename.
        /// </summary>
        private Dictionary<string, SPManagedDocument> m_selectedItems;
        /// <summary>
        /// May be null; null is treated as "no document is active" by the selection rules.
        /// </summary>
        Dictionary<string, SPManagedDocument> activeItemList;
        /// <summary>
        /// Shared with the caller: Apply adds each document that succeeded, and
        /// CanSelectItemBasedOnStatus greys out documents already in it so an operation is not
        /// applied twice.
        /// </summary>
        Dictionary<string, SPManagedDocument> appliedItems;

        /// <summary>
        /// Replaced on every tree fill, keyed by library name, which is also the tree node text
        /// used for lookups.
        /// </summary>
        Dictionary<string, DocumentLibrary> docLibs;

        /// <summary>
        /// Decides the cancel button, the initial option and whether active documents can be
        /// selected.
        /// </summary>
        eOrganizerEventTrigger eventTrigger;

        /// <summary>
        /// Set each time the list is filled; null when the selected node is not a library, which
        /// makes CheckInType fall back to major.
        /// </summary>
        DocumentLibrary currentDocLib = null;

        public SessionFileManagerDialog(string dialogTitle,
                                        Dictionary<string, SPManagedDocument> checkedOutItemList,
                                        Dictionary<string, SPManagedDocument> activeItemList,
                                        Dictionary<string, SPManagedDocument> appliedItems,
                                        eOrganizerEventTrigger eventTrigger)
        {
            // The title must be set on the dialog before it is shown; the event handlers below
            // only run once ShowDialog is called.
            this.m_sessionFileManager = new OrganizerDialog2007();

            m_sessionFileManager.Title = dialogTitle;

            this.eventTrigger = eventTrigger;
            switch (eventTrigger)
            {
                // Session File Manager is launched manually
                case eOrganizerEventTrigger.SessionFileManager:
                    {
                        m_sessionFileManager.ShowCancelButton = true;
                        m_sessionFileManager.InitialCheckInOption = OrganizerDialog2007.SFM_CheckInOption.UpdateServerCopy;
                    }
                    break;

                // Session File Manager is launched by closing active file, so it is mandatory
                // for user to update all of the active and CheckOut items
                case eOrganizerEventTrigger.FileClose:
                case eOrganizerEventTrigger.NewFile:
                case eOrganizerEventTrigger.OpenFile:
                case eOrganizerEventTrigger.SaveAs:
                case eOrganizerEventTrigger.SaveCopyAs:
                    {
                        m_sessionFileManager.ShowCancelButton = false;
                        m_sessionFileManager.InitialCheckInOption = OrganizerDialog2007.SFM_CheckInOption.CheckIn;
                    }
                    break;

                // Any other trigger leaves the dialog's own defaults for the cancel button and
                // initial option.
                default:
                    break;
            }

            // These are references to the caller's dictionaries, so entries added to appliedItems
            // here are visible to the caller after the dialog closes.
            this.checkedOutItemList = checkedOutItemList;
            this.activeItemList = activeItemList;
            this.appliedItems = appliedItems;
            this.m_selectedItems = new Dictionary<string, SPManagedDocument>();

            // Starting empty means a node lookup made before any tree fill finds nothing and
            // returns null rather than failing.
            this.docLibs = new Dictionary<string, DocumentLibrary>();

            // register all event handlers
            m_sessionFileManager.OnOKButtonClick += new OrganizerDialog2007.OKButtonClickHandler(OKButtonClickEventHanlder);
            m_sessionFileManager.OnApplyButtonClick += new OrganizerDialog2007.ApplyButtonClickHandler(ApplyButtonClickEventHandler);
            m_sessionFileManager.OnPopulateTreeView += new OrganizerDialog2007.PopulateTreeViewHandler(FillTreeViewEventHandler);
            m_sessionFileManager.OnPopulateListView += new OrganizerDialog2007.PopulateListViewHandler(FillListViewEventHandler);
            m_sessionFileManager.OnListViewItemCheck += new OrganizerDialog2007.ListViewItemCheckHandler(OnListViewItemCheckEventHandler);
            m_sessionFileManager.OnVersionBtnChecked += new OrganizerDialog2007.VersionBtnCheckedHandler(VersionBtnCheckedEventHandler);
            m_sessionFileManager.OnAdjustCheckedItems += new OrganizerDialog2007.AdjustCheckedItemsHandler(AdjustCheckedItemsEventHandler);
            m_sessionFileManager.AdjustVersioningGroupDisplay += new OrganizerDialog2007.AdjustVersioningGroupDisplayHandler(AdjustVersioningGroupDisplayEventHandler);
            // The all-files tree is built from every document in the session checked out to the
            // current user, not just the list passed in.
            m_sessionFileManager.OnPopulateTreeViewForAllFiles += new OrganizerDialog2007.PopulateTreeViewForAllFilesHandler(FillTreeViewForAllFilesEventHandler);

        }

        // Shows the dialog
        public DialogResult ShowDialog()
        {
            // Blocks until the dialog closes; all handlers run during this call, and SelectedItems
            // is only filled if OK was pressed.
            return m_sessionFileManager.ShowDialog();
        }

        #region SFM event handlers

        /// <summary>
        /// Regroups checkedOutItemList each time it is called and swaps docLibs for the new
        /// grouping, so later node lookups match the nodes just created.
        /// </summary>
        private void FillTreeViewEventHandler(TreeView rootNode)
        {
            Dictionary<string, DocumentLibrary> docLibs;
            docLibs = GroupFilesByDocLib(checkedOutItemList);
            this.docLibs = docLibs;
            CreateTreeNodesFromDocumentLibraries(rootNode, docLibs);
        }

        // Handler to be called when item is checked
        private void OnListViewItemCheckEventHandler(ListViewItem listViewItem, out bool Checked)
        {
            // The status test also computes and caches the document's status, so the coloring on
            // the next line sees the computed value.
            Checked = CanSelectItemBasedOnStatus(listViewItem);
            SetItemColorBasedOnStatus(listViewItem);
            // If item can be checked based on it
            if (Checked)
            {
                // Default tooltip for a selectable item; the later steps overwrite it when they
                // veto the check.
                listViewItem.ToolTipText = Utilities.GetLocalizedString("Warning_PushUnChangedFile");

                // An active document can still be refused here, for example when launched manually
                // with an option other than UpdateServerCopy.
                Checked = AdjustItemSelectionForActiveDocument(listViewItem);

                if (Checked && eCheckInType.Overwrite == this.CheckInType)
                {
                    // Column 2 holds the current document version written by
                    // CreateListViewItemFromDocument; it is empty when version info was not shown,
                    // and an empty string never matches.
                    string localText = listViewItem.SubItems[2].Text;

                    // Check if local copy if its a minor version, disable in Overwrite checkin mode
                    Regex minorVersionRx = new Regex(@"^\d+(\.0)$");
                    if (minorVersionRx.IsMatch(localText))
                    {
                        Checked = false;
                        listViewItem.ToolTipText = Utilities.GetLocalizedString("Warning_SFM_CanNotOverrideMinorVersion");
                    }
                }
            }
        }

        /// <summary>
        /// Copies the document of each checked item into m_selectedItems; items with no document
        /// are skipped, and the dictionary is not cleared, so it keeps entries from earlier calls.
        /// </summary>
        private void OKButtonClickEventHanlder(ListView.CheckedListViewItemCollection checkedLvItems)
        {
            foreach (ListViewItem lvItem in checkedLvItems)
            {
                SPManagedDocument msspDoc = (SPManagedDocument)lvItem.Tag;
                if (null != msspDoc)
                {
                    try
                    {
                        // Add throws ArgumentException on a key already present; it is caught so
                        // the first document for a filename stays and the loop goes on, for
                        // example two items whose local names differ only in case.
                        m_selectedItems.Add(msspDoc.LocalFilename.ToLower(), msspDoc);
                    }
                    catch (ArgumentException)
                    {
                        Log.Error("An element with Key " + msspDoc.LocalFilename.ToLower() + "already exists.");
                    }
                }
            }

        }

        /// <summary>
        /// Enabled only when the node maps to a library with minor versions and the option is
        /// CheckIn or UpdateServerCopy; the root node, unknown nodes and LeaveCheckedOut or
        /// UndoCheckOut all give false.
        /// </summary>
        private void AdjustVersioningGroupDisplayEventHandler(TreeNode SelectedNode, out bool enableVersioningGroup)
        {
            enableVersioningGroup = false;

            DocumentLibrary docLib = GetSelectedDocumentLibraryFromTreeNode(SelectedNode);
            if (null != docLib && docLib.MinorVersionEnabled)
            {
                switch (this.CheckInOption)
                {
                    case eCheckInOption.CheckIn:
                    case eCheckInOption.UpdateServerCopy:
                        enableVersioningGroup = true;
                        break;

                    default:
                        enableVersioningGroup = false;
                        break;
                }
            }
        }
        /// <summary>
        /// In overwrite mode, items whose current version ends in ".0" are unchecked first; then
        /// the next-version column of every row is rewritten for the new check-in type.
        /// </summary>
        private void VersionBtnCheckedEventHandler(ListView listView)
        {
            if (eCheckInType.Overwrite == this.CheckInType)
            {
                UncheckListViewItemsWhenVersionConditionMet(listView);
            }

            ChangeNextVersionValueInListView(listView);
        }

        /// <summary>
        /// Same as the default tree fill, but over every document in the session that is checked
        /// out to the current user.
        /// </summary>
        private void FillTreeViewForAllFilesEventHandler(TreeView treeView)
        {
            Dictionary<string, DocumentLibrary> docLibs;
            docLibs = GroupFilesByDocLib(this.AllCheckedOutDocuments);
            this.docLibs = docLibs;
            CreateTreeNodesFromDocumentLibraries(treeView, docLibs);
        }

        /// <summary>
        /// Re-runs the status and active-document tests on each checked item and unchecks any that
        /// fail; the overwrite version pattern is not part of this pass.
        /// </summary>
        private void AdjustCheckedItemsEventHandler(ListView.CheckedListViewItemCollection checkedItems)
        {
            foreach (ListViewItem lvItem in checkedItems)
            {
                bool result = CanSelectItemBasedOnStatus(lvItem);
                SetItemColorBasedOnStatus(lvItem);

                if (result)
                {
                    result = AdjustItemSelectionForActiveDocument(lvItem);
                    if (result)
                    {
                        continue;
                    }
                }

                lvItem.Checked = false;
            }

        }
        #endregion // end of SFM event handlers

        #region Helper functions

        /// <summary>
        /// The documents by library: the server folder each one lies in.
        /// </summary>
        private Dictionary<string, DocumentLibrary> GroupFilesByDocLib(Dictionary<string, SPManagedDocument> documents)
        {
            // A new dictionary each call, so libraries from an earlier grouping are not carried
            // over.
            Dictionary<string, DocumentLibrary> libraries = new Dictionary<string, DocumentLibrary>();
            foreach (KeyValuePair<string, SPManagedDocument> item in documents)
            {
                // Falls back to the dictionary key when the document has no server filename.
                string server = item.Value.ServerFilename ?? item.Key;
                int slash = server.LastIndexOf('/');
                // The library name is everything before the last '/': "sites/proj/Docs/a.dgn"
                // gives "sites/proj/Docs"; with no '/' or only a leading one, as in "/a.dgn", the
                // whole string is the name.
                string name = slash > 0 ? server.Substring(0, slash) : server;
                DocumentLibrary docLib;
                if (!libraries.TryGetValue(name, out docLib))
                {
                    docLib = new DocumentLibrary(name);
                    // True only while the dictionary is still empty, so exactly one library, the
                    // first one created, is the default.
                    docLib.DefaultSelected = (0 == libraries.Count);
                    libraries.Add(name, docLib);
                }
                // The indexer, not Add, so a key seen again replaces the earlier document instead
                // of throwing.
                docLib.CheckedOutItems[item.Key] = item.Value;
            }
            return libraries;
        }

        /// <summary>
        /// The root (the repository) holds a node per library.
        /// </summary>
        private void CreateTreeNodesFromDocumentLibraries(TreeView treeView, Dictionary<string, DocumentLibrary> libraries)
        {
            // The root node carries the repository location, or empty text when there is no
            // connection; it is not a library, so selecting it normally finds no DocumentLibrary.
            TreeNode rootNode = new TreeNode(null == StartPointUstationHooks.CurrentRepositoryConnection ? "" : StartPointUstationHooks.CurrentRepositoryConnection.RepositoryIdentifier.Location);
            treeView.Nodes.Add(rootNode);
            foreach (DocumentLibrary docLib in libraries.Values)
            {
                TreeNode treeNode = CreateTreeNodeFromDocumentLibrary(docLib);
                rootNode.Nodes.Add(treeNode);
                // Selecting the default library's node lets the dialog fill the list for it
                // without the user clicking.
                if (docLib.DefaultSelected)
                    treeView.SelectedNode = treeNode;
            }
        }

        /// <summary>
        /// Every document of the session that is checked out to the user.
        /// </summary>
        public Dictionary<string, SPManagedDocument> AllCheckedOutDocuments
        {
            get
            {
                // Built once per dialog instance; later changes to the session's file list are not
                // reflected.
                if (null == m_allCheckedOutDocuments)
                {
                    m_allCheckedOutDocuments = new Dictionary<string, SPManagedDocument>();
                    if (null != MSSession.DesignFilesList)
                    {
                        foreach (KeyValuePair<string, SPManagedDocument> item in MSSession.DesignFilesList)
                        {
                            // Only documents checked out to the current user are kept, under the
                            // same keys as in the session list.
                            if (item.Value.IsCheckedOutToCurrentUser())
                                m_allCheckedOutDocuments[item.Key] = item.Value;
                        }
                    }
                }
                return m_allCheckedOutDocuments;
            }
        }

        /// <summary>
        /// Lists the documents of the library the tree node names.
        /// </summary>
        private void FillListViewEventHandler(TreeNode selectedNode, ListView listView, out bool enableVersioningGroup)
        {
            // Cleared first so the list shows only the documents of the node just selected.
            listView.Items.Clear();
            DocumentLibrary docLib = GetSelectedDocumentLibraryFromTreeNode(selectedNode);
            // Must be set before the items are built, because CreateListViewItemFromDocument reads
            // CheckInType, which depends on currentDocLib.
            currentDocLib = docLib;
            AdjustVersioningGroupDisplayEventHandler(selectedNode, out enableVersioningGroup);
            // For a node that is not a library the list stays empty and the versioning group stays
            // disabled.
            if (null == docLib)
                return;
            foreach (SPManagedDocument msspDoc in docLib.CheckedOutItems.Values)
            {
                ListViewItem lvItem = CreateListViewItemFromDocument(msspDoc, enableVersioningGroup);
                lvItem.Tag = msspDoc;
                // Coloring uses whatever status the document already has; a document whose status
                // is still unknown keeps the default look until an item check evaluates it.
                SetItemColorBasedOnStatus(lvItem);
                listView.Items.Add(lvItem);
            }
        }

        /// <summary>
        /// Applies the chosen option (check in, update the server copy, undo the check-out) to the
        /// checked documents; allApply tells whether every one of them succeeded.
        /// </summary>
        private void ApplyButtonClickEventHandler(ListView.CheckedListViewItemCollection checkedLvItems, out bool allApply)
        {
            // Stays true for an empty selection; a single non-zero status from Put makes it false,
            // while the loop still goes on with the remaining documents.
            allApply = true;
            foreach (ListViewItem lvItem in checkedLvItems)
            {
                SPManagedDocument msspDoc = lvItem.Tag as SPManagedDocument;
                if (null == msspDoc)
                    continue;
                int status;
                // The comment is copied onto the document whatever option is chosen.
                msspDoc.CheckInComment = this.CheckInComment;
                switch (this.CheckInOption)
                {
                    case eCheckInOption.CheckIn:
                        // Only a full check-in passes the check-in type on to the document.
                        msspDoc.CheckInType = this.CheckInType;
                        status = msspDoc.Put(Bentley.Internal.MicroStation.MSDocumentPutMode.Commit);
                        break;
                    case eCheckInOption.UpdateServerCopy:
                        status = msspDoc.Put(Bentley.Internal.MicroStation.MSDocumentPutMode.UpdateTemp);
                        break;
                    case eCheckInOption.UndoCheckOut:
                        status = msspDoc.Put(Bentley.Internal.MicroStation.MSDocumentPutMode.Discard);
                        break;
                    default:
                        // Options with no server action, such as LeaveCheckedOut, count as success
                        // with status 0 and are therefore added to appliedItems.
                        status = 0;
                        break;
                }
                // Same lower-cased filename key the OK handler uses; a document already present is
                // simply replaced.
                if (0 == status)
                    appliedItems[msspDoc.LocalFilename.ToLower()] = msspDoc;
                else
                    allApply = false;
            }
        }

        /// <summary>
        /// Null in gives null out; otherwise the node text is the library name, which
        /// GetSelectedDocumentLibraryFromTreeNode later uses as the key.
        /// </summary>
        private TreeNode CreateTreeNodeFromDocumentLibrary(DocumentLibrary docLib)
        {
            TreeNode treeNode = null;

            if (null != docLib)
            {
                treeNode = new TreeNode(docLib.Name);

                treeNode.ImageIndex = docLib.ImageIndex;
                treeNode.SelectedImageIndex = treeNode.ImageIndex;

                if (docLib.DefaultSelected)
                {
                    treeNode.Checked = true;
                }
            }

            return treeNode;
        }

        /// <summary>
        /// Builds a row with four columns: local filename, server file name, current version and
        /// next version. Both version columns stay empty unless version info is wanted and the
        /// server file exists.
        /// </summary>
        private ListViewItem CreateListViewItemFromDocument(SPManagedDocument msspDoc, bool displayVersionInfo)
        {
            ListViewItem lvItem;

            string localPartNum, localPartNumAttr, localPartVersionAttr, serverPartVersion;
            string serverPartVersionAttr;
            string tempString = "";

            localPartVersionAttr = tempString;
            localPartNumAttr = tempString;
            serverPartVersionAttr = msspDoc.ServerFilename;

            // Only the file name part of the server path is shown, without its folder.
            serverPartVersionAttr = System.IO.Path.GetFileName(serverPartVersionAttr);


            if (displayVersionInfo && !msspDoc.ServerFileDoesNotExist)
            {
                if (msspDoc.ECFileNode.ExtendedData.ContainsKey("DocumentVersion"))
                {
                    localPartVersionAttr = Convert.ToString(msspDoc.ECFileNode.ExtendedData["DocumentVersion"]);
                }

                // The next-version column follows the check-in type; in Overwrite mode it reads
                // DocumentVersion, so columns 2 and 3 show the same value.
                switch (this.CheckInType)
                {
                    case eCheckInType.MajorCheckIn:
                        if (msspDoc.ECFileNode.ExtendedData.ContainsKey("MajorDocumentVersion"))
                        {
                            localPartNumAttr = Convert.ToString(msspDoc.ECFileNode.ExtendedData["MajorDocumentVersion"]);
                        }
                        break;

                    case eCheckInType.MinorCheckIn:
                        if (msspDoc.ECFileNode.ExtendedData.ContainsKey("MinorDocumentVersion"))
                        {
                            localPartNumAttr = Convert.ToString(msspDoc.ECFileNode.ExtendedData["MinorDocumentVersion"]);
                        }
                        break;

                    case eCheckInType.Overwrite:
                        if (msspDoc.ECFileNode.ExtendedData.ContainsKey("DocumentVersion"))
                        {
                            localPartNumAttr = Convert.ToString(msspDoc.ECFileNode.ExtendedData["DocumentVersion"]);
                        }
                        break;

                    default:
                        break;
                }
            }

            localPartNum = msspDoc.LocalFilename;
            lvItem = new ListViewItem(localPartNum);
            lvItem.Tag = msspDoc;
            lvItem.SubItems.Add(serverPartVersionAttr);
            lvItem.SubItems.Add(localPartVersionAttr);
            lvItem.SubItems.Add(localPartNumAttr);

            return lvItem;
        }

        /// <summary>
        /// Works out a document's status only while it is still unknown, then stores it on the
        /// document, so later calls reuse it without touching the disk or server again.
        /// </summary>
        private void CheckAndSetDocStatus(SPManagedDocument msspDoc)
        {
            if ((null != msspDoc)
                && (eDocStatus.DOCSTATUS_Unknown == msspDoc.DocStatus))
            {
                // Check if local file exist
                if (!msspDoc.LocalCopyDoesNotExist
                    && (!System.IO.File.Exists(msspDoc.LocalFilename)))
                {
                    msspDoc.LocalCopyDoesNotExist = true;
                }

                // Then we check the availability of local and server copies
                if (msspDoc.LocalCopyDoesNotExist)
                {
                    // With no local copy, the server decides between LocalServerFileMissing
                    // (server copy absent too) and LocalFileMissing.
                    bool serverCopyExists = ECOMProvider.IsServerFileExist(msspDoc);

                    if (!serverCopyExists)
                    {
                        msspDoc.DocStatus = eDocStatus.DOCSTATUS_LocalServerFileMissing;
                    }
                    else
                    {
                        msspDoc.DocStatus = eDocStatus.DOCSTATUS_LocalFileMissing;
                    }
                }
                else 
                {
                    // If local copy is available, but server copy (or file) does not exist
                    if (!ECOMProvider.IsServerFileExist(msspDoc))
                    {
                        if (msspDoc.LocalCopyDoesNotExist)
                        {
                            msspDoc.DocStatus = eDocStatus.DOCSTATUS_LocalServerFileMissing;
                        }
                        else
                        {
                            msspDoc.DocStatus = eDocStatus.DOCSTATUS_ServerFileMissing;
                        }
                    }
                    // If the local copy was modified
                    else if (ECOMProvider.IsLocalCopySynchronized(msspDoc.ECFileNode))
                    {
                        msspDoc.DocStatus = eDocStatus.DOCSTATUS_LocalFileNotModified;
                    }
                    else
                    {
                        msspDoc.DocStatus = eDocStatus.DOCSTATUS_LocalFileModified;
                    }
                }
            }
        }

        /// <summary>
        /// Looks the node text up in docLibs; returns null for the root node, for any text that is
        /// not a library name, and before the tree has been filled.
        /// </summary>
        private DocumentLibrary GetSelectedDocumentLibraryFromTreeNode(TreeNode selectedNode)
        {
            DocumentLibrary retDocLib = null;

            if (docLibs.TryGetValue(selectedNode.Text, out retDocLib))
            {
                return retDocLib;
            }

            return null;
        }

        /// <summary>
        /// Returns true only for documents whose status is local modified or not modified, that
        /// have not been applied yet and, when the session works on the active file alone, that are
        /// active; it also sets grey color or tooltips on the way.
        /// </summary>
        private bool CanSelectItemBasedOnStatus(ListViewItem lvItem)
        {
            bool CanBeChecked = false;

            SPManagedDocument msspDoc = (SPManagedDocument)lvItem.Tag;

            CheckAndSetDocStatus(msspDoc);
            
            // A status still unknown after evaluation means the item cannot be checked.
            if (eDocStatus.DOCSTATUS_Unknown == msspDoc.DocStatus)
            {
                return false;
            }

            // If the operation was already applied to this document
            // we can't apply it twice
            if (appliedItems.ContainsValue(msspDoc))
            {
                Color itemColor = Color.Gray;
                lvItem.ForeColor = itemColor;
                lvItem.ToolTipText = Utilities.GetLocalizedString("Warning_SFM_OperationApplied");
            }
            else
            {
                switch (msspDoc.DocStatus)
                {
                    // If the local copy of the document is modified, Check-In the new version
                    case eDocStatus.DOCSTATUS_LocalFileModified:
                    case eDocStatus.DOCSTATUS_LocalFileNotModified:
                        CanBeChecked = true;
                        break;

                    default:
                        break;
                }

                // Only apply applicable only on active file
                if (MSSession.WorkOnOnlyActiveFile()
                    && ((null == activeItemList) || !activeItemList.ContainsValue(msspDoc)))
                {
                    CanBeChecked = false;
                    lvItem.ToolTipText = Utilities.GetLocalizedString("Message_OnlyActiveDocCanBeSelected");
                }
            }

            return CanBeChecked;
        }

        /// <summary>
        /// Maps the cached status to a color and tooltip; statuses not listed leave the item
        /// unchanged.
        /// </summary>
        private void SetItemColorBasedOnStatus(ListViewItem lvItem)
        {
            switch (((SPManagedDocument)lvItem.Tag).DocStatus)
            {
                // If local copy was changed after check-out
                case eDocStatus.DOCSTATUS_LocalFileModified:
                {
                    Color itemForeColor = lvItem.ForeColor;
                    // The item turns black and gets one "*" on the server-name column only when it
                    // is not already black, so repeated calls on a black item do not add more
                    // stars; each later change back to black adds another.
                    if (Color.Black != itemForeColor)
                    {
                        Color BlackColor = System.Drawing.Color.Black;
                        lvItem.ForeColor = BlackColor;
                        lvItem.SubItems[1].Text += "*";
                    }

                    lvItem.ToolTipText = Utilities.GetLocalizedString("Warning_SFM_LocalFileChanged");
                }
                break;

                // If local copy was not changed after check-out
                case eDocStatus.DOCSTATUS_LocalFileNotModified:
                {
                    Color greyColor = System.Drawing.Color.Gray;
                    lvItem.ForeColor = greyColor;
                    lvItem.ToolTipText = Utilities.GetLocalizedString("Warning_SFM_LocalFileNotChanged");
                }
                break;

                // If we can't find the server file
                case eDocStatus.DOCSTATUS_ServerFileMissing:
                {
                    // Set red color for missing files
                    Color redColor = Color.Red;
                    lvItem.ForeColor = redColor;

                    lvItem.ToolTipText = Utilities.GetLocalizedString("Warning_SFM_ServerFileDoesNotExistShort");
                }
                break;

                // If local file is missing
                case eDocStatus.DOCSTATUS_LocalFileMissing:
                {
                    // Set red color for missing files
                    Color redColor = Color.Red;
                    lvItem.ForeColor = redColor;

                    lvItem.ToolTipText = Utilities.GetLocalizedString("Warning_SFM_LocalCopyDoesNotExist");
                }
                break;

                case eDocStatus.DOCSTATUS_LocalServerFileMissing:
                    {
                        // Set red color for missing files
                        Color redColor = Color.Red;
                        lvItem.ForeColor = redColor;

                        lvItem.ToolTipText = Utilities.GetLocalizedString("Warning_SFM_BothLocalAndServerFileMissing");
                        break;
                    }

                default:
                    break;
            }
        }

        /// <summary>
        /// Unchecks every checked row whose current-version column is digits followed by ".0",
        /// using the same pattern as the per-item check handler.
        /// </summary>
        private void UncheckListViewItemsWhenVersionConditionMet(ListView listView)
        {
            foreach (ListViewItem entry in listView.CheckedItems)
            {
                string localText = entry.SubItems[2].Text;

                // Check if local copy if its a minor version, disable in Overwrite checkin mode
                Regex minorVersionRx = new Regex(@"^\d+(\.0)$");
                if (minorVersionRx.IsMatch(localText))
                {
                    entry.Checked = false;
                }
            }
        }

        /// <summary>
        /// Picks the version property for the current check-in type, then rewrites column 3 of
        /// every row with that property's value.
        /// </summary>
        private void ChangeNextVersionValueInListView(ListView listView)
        {
            string propName = null;
            switch (this.CheckInType)
            {
                case eCheckInType.MinorCheckIn:
                    {
                        propName = "MinorDocumentVersion";
                        break;
                    }
                case eCheckInType.MajorCheckIn:
                    {
                        propName = "MajorDocumentVersion";
                        break;
                    }
                case eCheckInType.Overwrite:
                    {
                        propName = "DocumentVersion";
                        break;
                    }
                default:
                    break;
            }

            foreach (ListViewItem lvItem in listView.Items)
            {
                SPManagedDocument msspDoc = (SPManagedDocument)lvItem.Tag;

                string localText = null;
                // Rows with no document, or whose document lacks the property, get a sub item with
                // null text.
                if ((null != msspDoc) && (msspDoc.ECFileNode.ExtendedData.ContainsKey(propName)))
                {
                    localText = Convert.ToString(msspDoc.ECFileNode.ExtendedData[propName]);
                }

                // Replaces the fourth column in place, which relies on
                // CreateListViewItemFromDocument having added all four columns.
                lvItem.SubItems[3] = new ListViewItem.ListViewSubItem(lvItem, localText);
            }
        }

        /// <summary>
        /// Documents outside the active list are always allowed. An active document is refused only
        /// when launched manually and the option is not UpdateServerCopy; when launched by a file
        /// close, open or save it may be selected.
        /// </summary>
        private bool AdjustItemSelectionForActiveDocument(ListViewItem lvItem)
        {
            SPManagedDocument msspDoc = (SPManagedDocument)lvItem.Tag;

            if ((null != msspDoc) && ((null == activeItemList) || (!activeItemList.ContainsValue(msspDoc))))
            {
                return true;
            }

            bool selectItem = true;
            if (eventTrigger == eOrganizerEventTrigger.SessionFileManager)
            {
                // Unable to check or apply announce because file can not be checked in.
                if (this.CheckInOption != eCheckInOption.UpdateServerCopy)
                {
                    selectItem = false;
                    // The tooltip tells apart a document held by a reference write lock from any
                    // other active document.
                    if (msspDoc.HasRefWriteLock)
                    {
                        lvItem.ToolTipText = Utilities.GetLocalizedString("Message_ReleaseWriteLockBeforeCheckIn");
                    }
                    else
                    {
                        lvItem.ToolTipText = Utilities.GetLocalizedString("Message_ActiveDocCannotBeSelected");
                    }
                }
            }

            return selectItem;
        }
        #endregion // end of helper functions


        /// <summary>
        /// Filled only by the OK handler, so it is empty after a cancel.
        /// </summary>
        public Dictionary<string, SPManagedDocument> SelectedItems
        {
            get { return this.m_selectedItems; }
        }

        /// <summary>
        /// Follows the dialog's choice only for a current library with minor versions; any other
        /// case gives MajorCheckIn, and a dialog value not mapped below gives Default.
        /// </summary>
        public eCheckInType CheckInType
        {
            get
            {
                eCheckInType checkInType = eCheckInType.Default;

                if ((null != currentDocLib) && currentDocLib.MinorVersionEnabled)
                {
                    switch (m_sessionFileManager.CheckInType)
                    {
                        case OrganizerDialog2007.SFM_CheckInType.MinorCheckIn:
                            checkInType = eCheckInType.MinorCheckIn;
                            break;

                        case OrganizerDialog2007.SFM_CheckInType.MajorCheckIn:
                            checkInType = eCheckInType.MajorCheckIn;
                            break;

                        case OrganizerDialog2007.SFM_CheckInType.Overwrite:
                            checkInType = eCheckInType.Overwrite;
                            break;

                        default:
                            break;
                    }
                }
                else
                {
                    checkInType = eCheckInType.MajorCheckIn;
                }

                return checkInType;
            }
        }

        /// <summary>
        /// Read at apply time, so the comment typed when Apply is pressed is the one stored.
        /// </summary>
        public string CheckInComment
        {
            get
            {
                return m_sessionFileManager.CheckInComment;
            }
        }

        /// <summary>
        /// Maps the dialog's option onto the session type each time it is read, so handlers follow
        /// the user's latest choice; an unmapped value gives Default, which Apply treats as a
        /// success without any server action.
        /// </summary>
        public eCheckInOption CheckInOption
        {
            get
            {
                eCheckInOption checkInOption = eCheckInOption.Default;

                switch (m_sessionFileManager.CheckInOption)
                {
                    case OrganizerDialog2007.SFM_CheckInOption.CheckIn:
                        checkInOption = eCheckInOption.CheckIn;
                        break;

                    case OrganizerDialog2007.SFM_CheckInOption.LeaveCheckedOut:
                        checkInOption = eCheckInOption.LeaveCheckedOut;
                        break;

                    case OrganizerDialog2007.SFM_CheckInOption.UndoCheckOut:
                        checkInOption = eCheckInOption.UndoCheckOut;
                        break;

                    case OrganizerDialog2007.SFM_CheckInOption.UpdateServerCopy:
                        checkInOption = eCheckInOption.UpdateServerCopy;
                        break;

                    default:
                        break;
                }

                return checkInOption;
            }
        }
    }
}
