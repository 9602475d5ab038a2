/*
 * Implements the key-in commands of the design links application and the helpers they share. Most
 * creation commands follow one path. They check that the command is allowed and that a project
 * link tree is active, then parse the argument or show a dialog. They resolve a file to a moniker
 * string and create a link through the link manager. The link goes into the tree at a point chosen
 * from the current navigator selection, after which the tree is saved and the new node is often
 * selected. Other commands open and close the explorer and manage dialogs, rename, copy or delete
 * link sets, and validate or select links.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Security.Cryptography;

namespace Bentley.DesignLinksApp
{
    using Bentley.MicroStation;
    using Bentley.Internal.MicroStation;
    using Bentley.Internal.MicroStation.Interop;
    using Bentley.DesignLinks;
    using Bentley.DesignExplorer;
    using Bentley.DesignExplorer.ElementExplorer;
    using Bentley.ECObjects.Instance;
    using Bentley.Properties;
    using Bentley.UI.Controls.WinForms;

    public unsafe partial class Keyins
    {
        #region "Utilities"

        /// <summary>
        /// Resolves a backslash-led path such as "\Folder\Link" to a navigator node in the dialog
        /// for keyIn. navigatorTree is set to that dialog's tree as soon as the dialog is found,
        /// even if the node then isn't. The result is null for an empty path, a missing dialog, a
        /// path with no backslash, or one that does not start with a backslash.
        /// </summary>
        private static NavigatorNode UtilFindNode(ref NavigatorTree navigatorTree, string pathIn, LinkTreeKey keyIn)
        {
            if (string.IsNullOrEmpty(pathIn))
                return null;

            TreeDialogBase dialog = DesignLinksApp.GetTreeDialog(keyIn);
            if (null == dialog)
                return null;

            navigatorTree = dialog.NavTree;

            // Trace: for "\Folder\Link" lastSeparator is 7, the parent path is "Folder" and the
            // looked-up path is "Folder\Link". For "\Link" lastSeparator is 0, no parent is
            // expanded and "Link" is looked up.
            int lastSeparator = pathIn.LastIndexOf("\\");
            if (-1 == lastSeparator)
                return null;
            if ('\\' != pathIn[0])
                return null;

            // Index 0 holds the leading separator, so only a value above 1 leaves a parent name of
            // at least one character between the two separators.
            if (1 < lastSeparator)
            {
                // Expand the parent so the node is loaded.
                string parentPath = pathIn.Substring(1, lastSeparator - 1);
                NavigatorNode parentNode = navigatorTree.GetNavigatorNodeByPathName(parentPath, false);
                if (null != parentNode)
                    parentNode.Expand();
            }

            // The leading backslash is dropped here, as it was for the parent, so both lookups are
            // given paths without it.
            string nodePath = pathIn.Substring(1);
            return navigatorTree.GetNavigatorNodeByPathName(nodePath, false);
        }

        /// <summary>
        /// Clears the selection, with history, of the dialog for keyIn; nothing happens when that
        /// dialog is not open.
        /// </summary>
        private static void UtilClearSelection(LinkTreeKey keyIn)
        {
            TreeDialogBase dialog = DesignLinksApp.GetTreeDialog(keyIn);
            if (null != dialog)
                dialog.NavTree.ClearSelectionWithHistory();
        }

        /// <summary>
        /// Maps a branch onto the same path in tree. The branch's path name is looked up in tree,
        /// and the found node is returned if it is a branch. If the path is missing or names a
        /// leaf, the input branch is returned unchanged, so a non-null input always gives a
        /// non-null branch.
        /// </summary>
        private static ILinkTreeBranch GetTreeBranchFromProjectTree(ILinkTreeBranch treeBranchIn, ILinkTree tree)
        {
            string pathName = treeBranchIn.GetPathName();
            ILinkTreeNode node = tree.FindNode(pathName, true);
            if (null == node)
                return treeBranchIn;

            ILinkTreeBranch branch = node as ILinkTreeBranch;
            if (null != branch)
                return branch;

            return treeBranchIn;
        }

        /// <summary>
        /// Chooses where a new node goes in linkTree, using only the first navigator node selected
        /// in that tree's dialog. With nothing selected, the result is the root at index 0. A
        /// selected folder gives that folder at index 0. A selected link gives its parent folder at
        /// the position right after it. Any other kind of selected node keeps the root and 0. Both
        /// outputs are overwritten, so their incoming values do not matter.
        /// </summary>
        private static void UtilFindTreeInsertionPoint(ref ILinkTreeBranch treeBranch, ref int index, ILinkTree linkTree)
        {
            List<NavigatorNode> selectedNodes = DesignLinksApp.Get().GetSelectedNodes(linkTree.GetTypeKey());
            index = 0;
            treeBranch = linkTree.GetRoot();

            if (null == selectedNodes || 0 >= selectedNodes.Count)
                return;

            NavigatorNode navNode = selectedNodes[0];
            if (null == navNode)
                return;

            object domainAdapter = navNode.DomainAdapter;
            NavDgnLinkBranch branchAdapter = domainAdapter as NavDgnLinkBranch;
            if (null != branchAdapter)
            {
                // Insert at the top of the selected folder.
                index = 0;
                // The folder is re-found by path in linkTree, so the branch that receives the node
                // belongs to the tree being edited.
                treeBranch = GetTreeBranchFromProjectTree(branchAdapter.TreeBranch, linkTree);
            }
            else
            {
                NavDgnLinkLeaf leafAdapter = domainAdapter as NavDgnLinkLeaf;
                if (null != leafAdapter)
                {
                    // Insert right after the selected link.
                    ILinkTreeNode leaf = leafAdapter.TreeLeaf;
                    ILinkTreeBranch parentBranch = leaf.GetParent();
                    // Example: a link at child index 2 gives index 3, so the new node lands
                    // directly below it. The index is taken in the leaf's own parent and then
                    // applied to the branch found by the same path in linkTree.
                    index = parentBranch.FindChildIndex(leaf) + 1;
                    treeBranch = GetTreeBranchFromProjectTree(parentBranch, linkTree);
                }
            }
        }

        /// <summary>
        /// Creates a link of type linkKey and puts it first (index 0) under parent, ignoring the
        /// selection. A null name becomes the localized untitled text and is then made unique among
        /// parent's children. Returns null if the manager creates no leaf, the leaf has no link, or
        /// AddChild gives a non-zero status.
        /// </summary>
        public static ILink UtilCreateLink(ILinkTreeBranch parent, string linkKey, string name)
        {
            ILinkTreeLeaf leaf = DesignLinks.GetManager().CreateLink(linkKey);
            if (null == leaf)
                return null;

            ILink link = leaf.GetLink();
            if (null == link)
                return null;

            if (null == name)
                name = DesignLinksApp.GetResourceString("TXT_Untitled");

            // Uniqueness is judged against parent's current children, so two calls with the same
            // name give two different names.
            name = parent.GetUniqueChildName(name);
            leaf.SetName(name);
            if (0 != parent.AddChild(leaf, 0))
                return null;

            return link;
        }

        /// <summary>
        /// Second half of a deferred creation. It finds the insertion point from the selection,
        /// lets the link suggest its own name for that branch, makes the name unique there and adds
        /// the link's tree node. Callers set the link's target fields first, so the suggested name
        /// can be built from them; the model, region, Excel and Word creators all call this last.
        /// </summary>
        public static void DoDeferredChildAdd(ILinkTree linkTree, ILink link)
        {
            ILinkTreeBranch treeBranch = null;
            int index = -1;
            string name;

            UtilFindTreeInsertionPoint(ref treeBranch, ref index, linkTree);
            name = link.BuildSuggestedName(treeBranch, false);
            name = treeBranch.GetUniqueChildName(name);
            link.GetTreeNode().SetName(name);
            // The index comes from UtilFindTreeInsertionPoint, so the node lands at the top of a
            // selected folder or just after a selected link.
            treeBranch.AddChild(link.GetTreeNode(), index);
        }

        /// <summary>
        /// Maps a region type to a link type key: DRAWING gives "Drawing", values above zero up to
        /// REFERENCE give the region key, and anything else gives null. DRAWING is tested first, so
        /// it wins even if its value lies inside that range.
        /// </summary>
        public static string UtilGetLinkTypeFromRegionType(RegionType regionType)
        {
            if (RegionType.DRAWING == regionType)
                return "Drawing";

            if (0 < regionType && regionType <= RegionType.REFERENCE)
                return DesignLinks.LINK_TYPEKEY_Region;

            return null;
        }

        /// <summary>
        /// Works like UtilCreateLink but places the link at the selection's insertion point. When
        /// linkTree is null or deferChildAdd is true, the link is returned unnamed and outside any
        /// tree. The caller then sets its target and calls DoDeferredChildAdd. Null is returned
        /// when creation fails or AddChild returns non-zero.
        /// </summary>
        public static ILink UtilCreateLink2(ILinkTree linkTree, string linkKey, string name, bool deferChildAdd)
        {
            ILinkTreeLeaf leaf = DesignLinks.GetManager().CreateLink(linkKey);
            if (null == leaf)
                return null;

            ILink link = leaf.GetLink();
            if (null == link)
                return null;

            // The untitled default and uniqueness are only applied when the link is placed here; a
            // deferred link gets its name later from BuildSuggestedName.
            if (null != linkTree && !deferChildAdd)
            {
                ILinkTreeBranch treeBranch = null;
                int index = -1;
                UtilFindTreeInsertionPoint(ref treeBranch, ref index, linkTree);

                if (null == name)
                    name = DesignLinksApp.GetResourceString("TXT_Untitled");

                name = treeBranch.GetUniqueChildName(name);
                leaf.SetName(name);
                if (0 != treeBranch.AddChild(leaf, index))
                    return null;
            }

            return link;
        }

        /// <summary>
        /// Creates a link set of type linkSetKey as a branch at the selection's insertion point,
        /// with its name made unique there. The insertion point is found before creation, so the
        /// selection in effect when the call started decides the place. Returns null on any failed
        /// step.
        /// </summary>
        public static ILinkSet UtilCreateLinkSet(ILinkTree linkTree, string linkSetKey, string name)
        {
            ILinkTreeBranch treeBranch = null;
            int index = -1;
            ILinkManager manager = DesignLinks.GetManager();

            UtilFindTreeInsertionPoint(ref treeBranch, ref index, linkTree);

            ILinkTreeBranch linkSetBranch = manager.CreateLinkSet(linkSetKey);
            if (null == linkSetBranch)
                return null;

            ILinkSet linkSet = linkSetBranch.GetLinkSet();
            if (null == linkSet)
                return null;

            if (null == name)
                name = DesignLinksApp.GetResourceString("TXT_Untitled");

            name = treeBranch.GetUniqueChildName(name);
            linkSetBranch.SetName(name);
            if (0 != treeBranch.AddChild(linkSetBranch, index))
                return null;

            return linkSet;
        }

        /// <summary>
        /// Creates a link set, queues selection of it in the project dialog and saves the tree.
        /// When linkSetName is null or empty, the queued task is built with edit mode on. Nothing
        /// is queued if the tree's dialog is not a ProjectDialog. Nothing is queued or saved if
        /// creation fails.
        /// </summary>
        public static void UtilCreateAndSaveLinkSet(ILinkTree linkTree, string linkSetKey, string linkSetName)
        {
            ILinkSet linkSet = UtilCreateLinkSet(linkTree, linkSetKey, linkSetName);
            if (null == linkSet)
                return;

            // The path name is read from the new node so that the queued task can find it again by
            // path.
            string pathName = linkSet.GetTreeNode().GetPathName();
            DesignLinksApp app = DesignLinksApp.Get();
            ProjectDialog dialog = DesignLinksApp.GetTreeDialog(linkTree.GetTypeKey()) as ProjectDialog;
            if (null != dialog)
            {
                // Select the new link set once the tree is reloaded; edit its name if none was given.
                dialog.PushTreeReloadTask(new SelectNodeTask(pathName, linkTree.GetTypeKey(), string.IsNullOrEmpty(linkSetName)));
            }
            app.UtilSaveLinkTree(linkTree);
        }

        /// <summary>
        /// Returns the link behind the single selected navigator node of linkTree. The result is
        /// null when no single node is selected, the node is not a link leaf, or it has no tree
        /// leaf.
        /// </summary>
        public static ILink GetSelectedLink(ILinkTree linkTree)
        {
            NavigatorNode navNode = DesignLinksApp.Get().GetSingleSelectedNode(linkTree.GetTypeKey());
            if (null != navNode)
            {
                NavDgnLinkLeaf node = navNode.DomainAdapter as NavDgnLinkLeaf;
                if (null != node)
                {
                    ILinkTreeLeaf leaf = node.TreeLeaf;
                    if (null != leaf)
                        return leaf.GetLink();
                }
            }
            return null;
        }

        /// <summary>
        /// Follows the single selected link through the manager; a multiple selection or a selected
        /// folder does nothing.
        /// </summary>
        public static void UtilNodeFollow(ILinkTree linkTree)
        {
            ILink link = GetSelectedLink(linkTree);
            if (null != link)
                DesignLinks.GetManager().FollowLink(link, true);
        }

        /// <summary>
        /// Opens a modal property form over all selected nodes of linkTree, then commits or rolls
        /// back the edits. A modal copy of the instances is taken first so that the state from
        /// before the dialog is kept. The form title gets " : name" only when exactly one node is
        /// selected.
        /// </summary>
        public static void UtilNodeProperties(ILinkTree linkTree)
        {
            List<NavigatorNode> selectedNodes = DesignLinksApp.Get().GetSelectedNodes(linkTree.GetTypeKey());
            if (null == selectedNodes || 0 >= selectedNodes.Count)
                return;

            ECInstanceListSet instances = new ECInstanceListSet();
            foreach (NavigatorNode selected in selectedNodes)
                instances.Add(selected.PropertyList);

            // The copy must be made before ShowDialog, because the form edits the instances in
            // place.
            object modalCopy = PropertyManager.MakeModalCopy(instances);
            GenericPropertyForm form = new GenericPropertyForm(instances, 300, 190);
            form.SetHelpInfo(MdlConfigVar.GetExpandedConfigVar("_USTN_HELPNAMESPACE"),
                             MdlConfigVar.GetExpandedConfigVar("_USTN_HELPTAG_DESIGNLINKPROPS"));

            form.Text = DesignLinksApp.GetResourceString("FORM_NAME_LinkProperties");
            if (1 == selectedNodes.Count)
            {
                ILinkTreeNode nodeData = DesignLinksApp.UtilNodeDataFromNavNode(selectedNodes[0]);
                if (null != nodeData)
                    form.Text = form.Text + " : " + nodeData.GetName();
            }

            // Property change recording brackets the dialog, and its end is told to keep the
            // changes for any result but Cancel.
            DesignLinksApp.Get().StartRecordPropertyChanges(instances, true);
            DialogResult result = form.ShowDialog();
            DesignLinksApp.Get().EndRecordPropertyChanges(DialogResult.Cancel != result);
            form.Dispose();

            // Cancel passes the live instances first and the copy second to AcceptModalCopy. Any
            // other result passes them the other way round and saves the tree, so the file is only
            // written after an accepted dialog.
            if (DialogResult.Cancel == result)
            {
                PropertyManager.AcceptModalCopy(instances, modalCopy);
            }
            else
            {
                PropertyManager.AcceptModalCopy(modalCopy, instances);
                DesignLinksApp.Get().UtilSaveLinkTree(linkTree);
            }
        }

        /// <summary>
        /// Writes args as one line to a new temporary file. It then keys in cmd followed by @ and
        /// the quoted temp path, for example cmd @"&lt;temp path&gt;", so the argument reaches the
        /// command through the file. The file is deleted after the key-in returns. Any exception is
        /// caught and dropped, and the steps after the throwing one, including the delete, are not
        /// run.
        /// </summary>
        public static void keyInCommandWithTempFile(string cmd, string args)
        {
            string tempFileName = Path.GetTempFileName();
            FileInfo tempFile = new FileInfo(tempFileName);
            try
            {
                StreamWriter writer = tempFile.CreateText();
                writer.WriteLine(args);
                writer.Close();
                // The writer is closed before the key-in so the file's content is flushed when the
                // command reads it.
                keyInCommand(cmd + " @\"" + tempFileName + "\"");
                tempFile.Delete();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies each link tree node in nodeList into linkTree at the selection's insertion point.
        /// Each copy is named by its link's suggestion, made unique in the target branch. The tree
        /// is saved once if any node was added, and one added node is then selected in the project
        /// tree. Entries that are not link tree nodes, or that fail to copy, are skipped. Null or
        /// empty input does nothing.
        /// </summary>
        public static void copyNodeListIntoLinkTree(ILinkTree linkTree, ArrayList nodeList)
        {
            if (null == nodeList || null == linkTree)
                return;

            int count = nodeList.Count;
            if (0 == count)
                return;

            bool nodeAdded = false;
            ILinkTreeNode firstAdded = null;
            ILinkTreeSpec treeSpec = linkTree.GetTreeSpec();

            // The list is walked from the end because every copy goes to the same insertion index.
            // That index is recomputed each pass from a selection that stays put. For [A, B, C] at
            // index k: C lands at k, B at k pushes C to k+1, then A, giving A, B, C in list order.
            for (int index = count - 1; index >= 0; index--)
            {
                int insertIndex = -1;
                ILinkTreeBranch treeBranch = null;
                ILinkTreeNode sourceNode = nodeList[index] as ILinkTreeNode;
                if (null == sourceNode)
                    continue;

                ILinkTreeNode newNode = sourceNode.Copy(treeSpec);
                if (null == newNode)
                    continue;

                UtilFindTreeInsertionPoint(ref treeBranch, ref insertIndex, linkTree);
                // The name is suggested by the source link but against the target branch, so
                // uniqueness is judged where the copy will live.
                string name = (sourceNode as ILinkTreeLeaf).GetLink().BuildSuggestedName(treeBranch, false);
                name = treeBranch.GetUniqueChildName(name);
                newNode.SetName(name);
                if (0 == treeBranch.AddChild(newNode, insertIndex))
                {
                    // firstAdded is the first success of this backward walk, which is the last
                    // successfully copied entry in list order.
                    if (null == firstAdded)
                        firstAdded = newNode;
                    nodeAdded = true;
                }
            }

            if (!nodeAdded)
                return;

            string pathName = null;
            if (null != firstAdded)
                pathName = firstAdded.GetPathName();

            // The tree is saved first and the node selected by path afterwards; the selection
            // always uses the project tree key.
            DesignLinksApp.Get().UtilSaveLinkTree(linkTree);
            if (null != pathName)
                UtilSelectNode(pathName, LinkTreeKey.Project, false);
        }

        /// <summary>
        /// Returns the first FileListEntry whose document moniker the document manager compares
        /// equal to moniker, or null. Items that are not FileListEntry objects are skipped. Each
        /// entry's moniker is fetched fresh and disposed after its comparison; the caller's moniker
        /// is only read.
        /// </summary>
        private static FileListEntry FindFileInList(ArrayList fileList, MSDocumentMoniker moniker)
        {
            int count = fileList.Count;
            MSDocumentManager manager = MSDocumentManager.GetInstance();

            for (int index = 0; index < count; index++)
            {
                FileListEntry entry = fileList[index] as FileListEntry;
                if (null == entry)
                    continue;

                MSDocumentMoniker entryMoniker = entry.m_document.GetMoniker();
                bool found = (0 == manager.CompareMonikers(entryMoniker, moniker));
                if (null != entryMoniker)
                    entryMoniker.Dispose();

                if (found)
                    return entry;
            }
            return null;
        }

        /// <summary>
        /// This and the following command_Project wrappers each act on the active project tree and
        /// do nothing when none is active.
        /// </summary>
        public static void command_ProjectProperties(string stringIn)
        {
            ILinkTree linkTree = DesignLinksApp.Get().ProjectTree;
            if (null != linkTree)
                UtilNodeProperties(linkTree);
        }

        /// <summary>
        /// Routes to UtilNodeTargetProperties for the selected project nodes.
        /// </summary>
        public static void command_ProjectTargetProperties(string stringIn)
        {
            ILinkTree linkTree = DesignLinksApp.Get().ProjectTree;
            if (null != linkTree)
                UtilNodeTargetProperties(linkTree);
        }

        /// <summary>
        /// Routes to UtilNodePrintOrganizer for the project tree.
        /// </summary>
        public static void command_ProjectPrintOrganizer(string stringIn)
        {
            ILinkTree linkTree = DesignLinksApp.Get().ProjectTree;
            if (null != linkTree)
                UtilNodePrintOrganizer(linkTree);
        }

        /// <summary>
        /// Routes to UtilNodeInterplotOrganizer for the project tree.
        /// </summary>
        public static void command_ProjectInterplotOrganizer(string stringIn)
        {
            ILinkTree linkTree = DesignLinksApp.Get().ProjectTree;
            if (null != linkTree)
                UtilNodeInterplotOrganizer(linkTree);
        }

        public static void command_ProjectFollow(string stringIn)
        {
            ILinkTree linkTree = DesignLinksApp.Get().ProjectTree;
            if (null != linkTree)
                UtilNodeFollow(linkTree);
        }

        /// <summary>
        /// Reloads the single selected project node, but only when UtilInvalidateBookmarkTree
        /// reports true for it.
        /// </summary>
        public static void command_ProjectTreeRefresh(string stringIn)
        {
            NavigatorNode selected = DesignLinksApp.Get().GetSingleSelectedNode(LinkTreeKey.Project);
            if (DesignLinksApp.UtilInvalidateBookmarkTree(selected))
                selected.Reload();
        }

        /// <summary>
        /// Invalidates bookmark data under every currently expanded node, then reloads the whole
        /// link tree once instead of reloading each node.
        /// </summary>
        public static void command_ProjectInvalidateBookmarks(string stringIn)
        {
            TreeDialogBase dialog = ProjectDialog.Get();
            if (null == dialog)
                return;

            NavigatorTree navTree = dialog.NavTree;
            if (null == navTree)
                return;

            foreach (NavigatorNode expanded in navTree.GetExpandedNavigatorNodes())
                DesignLinksApp.UtilInvalidateBookmarkTree(expanded);

            dialog.ReloadLinkTree();
        }

        /// <summary>
        /// Redraws one node of the project dialog's tree through the list-based redraw; nothing
        /// happens without the dialog or its tree.
        /// </summary>
        public static void redrawNavNode(NavigatorNode navNode)
        {
            TreeDialogBase dialog = ProjectDialog.Get();
            if (null == dialog)
                return;

            NavigatorTree navTree = dialog.NavTree;
            if (null == navTree)
                return;

            List<NavigatorNode> nodes = new List<NavigatorNode>();
            nodes.Add(navNode);
            navTree.RedrawNavigatorNodes(nodes);
        }

        #endregion

		#region public Keyins CommandTable Methods
		/// <summary>
		/// Creates the project explorer dialog if needed and shows it, passing false where the
		/// close command passes true.
		/// </summary>
		public static void command_OpenProjectDialog(string b)
		{
			ProjectExplorerDialog dialog = ProjectExplorerDialog.GetOrCreate();
			dialog.BuildAndShowDialog(null, false);
		}

		/// <summary>
		/// On the dialog's first load, it is built and shown. On later calls, a dialog that is not
		/// displayed is disposed, unless its window content exists and is collapsed in auto-hide,
		/// in which case it is kept. A displayed dialog is never touched.
		/// </summary>
		public static void command_OpenProjectDialogFirstTime(string b)
        {
            ProjectExplorerDialog dialog = ProjectExplorerDialog.GetOrCreate();
            if (null != dialog)
            {
                if (dialog.FirstLoad)
                {
					dialog.BuildAndShowDialog(null, false);
				}
                else
                {
                    if (!dialog.IsDisplayed())
                    {
                        if (null == dialog.WindowContent)
                        {
                            ((System.IDisposable)(dialog)).Dispose();
                        }
                        else
                        {
                            if (!dialog.WindowContent.AutoHideCollapsed)
							{
                                ((System.IDisposable)(dialog)).Dispose();
							}
                        }
                    }
                }
			}
		}

		/// <summary>
		/// Acts only on an existing dialog, calling BuildAndShowDialog with true; it never creates
		/// one.
		/// </summary>
		public static void command_CloseProjectDialog(string b)
		{
			ProjectExplorerDialog dialog = ProjectExplorerDialog.Get();
			if (null != dialog) dialog.BuildAndShowDialog(null, true);
		}

		/// <summary>
		/// With no dialog, one is created and shown; otherwise the change is handed to
		/// ToggleOrCloseDialogGUIState.
		/// </summary>
		public static void command_ToggleProjectDialog(string b)
		{
            ProjectExplorerDialog dialog = ProjectExplorerDialog.Get();
            if (null == dialog)
            {
                dialog = ProjectExplorerDialog.GetOrCreate();
                dialog.BuildAndShowDialog(null, false);
            }
			else dialog.ToggleOrCloseDialogGUIState();
		}

        public static void command_OpenProjectManageDialog(string stringIn)
        {
            ManageLinkSetsDialog.CreateInstance();
        }


        public static void command_CloseProjectManageDialog(string stringIn)
        {
            ManageLinkSetsDialog.Discard();
        }

        /// <summary>
        /// Toggles by existence: if Get returns an instance, it is discarded, otherwise one is
        /// created.
        /// </summary>
        public static void command_ToggleProjectManageDialog(string stringIn)
        {
            if (null == ManageLinkSetsDialog.Get())
            {
                ManageLinkSetsDialog.CreateInstance();
            }
            else
            {
                ManageLinkSetsDialog.Discard();
            }
        } 

        #endregion

        #region "Project Keyins"

        /// <summary>
        /// Forwards an empty argument, which takes the URL command's dialog path.
        /// </summary>
        public static void command_ProjectCreateLink(string stringIn)
        {
            command_ProjectCreateURLLink("");
        }


        
        /// <summary>
        /// Checks the key-in permission and requires an active project tree, then copies whatever
        /// the target picker returns into that tree. A null result from the picker does nothing.
        /// </summary>
        public static void command_ProjectCreateLinkFromFile(string stringIn)
        {
			CommandAllowedContext context = new CommandAllowedContext(null);
			if (!context.IsCommandAllowed("PROJECT CREATE LINK FROMFILE"))
				return;

            ILinkTree linkTree = DesignLinksApp.Get().ProjectTree;
            if (null == linkTree) 
            {
                DesignLinksApp.ShowMessage(mdlMessageBoxIcon.Error, "ERROR_LinkSetNotActive");
                return;
            }
            
            ArrayList nodeList = ProjectDialog.ProcessDesignLinksTargetPicker();
            if (null != nodeList) 
                copyNodeListIntoLinkTree(linkTree, nodeList);
        }


        /// <summary>
        /// An empty argument becomes null, so the new folder gets the untitled name and is selected
        /// in edit mode by UtilCreateAndSaveLinkSet.
        /// </summary>
        public static void command_ProjectCreateLinkFolder(string stringIn)
        {
			CommandAllowedContext context = new CommandAllowedContext(null);
			if (!context.IsCommandAllowed("PROJECT CREATE LINKFOLDER"))
				return;

            ILinkTree linkTree = DesignLinksApp.Get().ProjectTree;
            if (null == linkTree) return;
            if (string.IsNullOrEmpty(stringIn))
            {
                stringIn = null;
            }
            UtilCreateAndSaveLinkSet(linkTree, DesignLinks.LINKSET_TYPEKEY_Folder, stringIn);
        }


        /// <summary>
        /// Resolves portableName to a document moniker relative to the link tree's owning file,
        /// with no base path when linkTree is null, passing MS_RFDIR as the configuration variable.
        /// It outputs the moniker string and short display name. Returns 0 on success, or the
        /// non-zero value 32768 when no moniker is found, leaving both outputs unchanged. The
        /// moniker is disposed before returning.
        /// </summary>
        static private int GetMonikerStringFromFullPath(ref string monikerString,
                                                        ref string fileName,
                                                        string portableName,
                                                        ILinkTree linkTree)
        {
			MSDocumentManager manager = MSDocumentManager.GetInstance();

            string path = null;
            if (null != linkTree)
                path = linkTree.GetOwningFile();

            MSDocumentMoniker moniker = manager.MonikerFromFileName(portableName, path, "MS_RFDIR");
			
            if (null == moniker) 
                return 32768;

            fileName = moniker.GetShortDisplayName();
            monikerString = moniker.GetMonikerString();
            moniker.Dispose();
            return 0;
        }

        /// <summary>
        /// Parses a file list argument into monikers and builds a temporary link tree from them.
        /// The moniker list is disposed once the tree exists; null is returned if parsing yields no
        /// list.
        /// </summary>
        private static ILinkTree parseFileLinkArgument(string stringIn, bool createFolderLink) 
        {
            MSBaseMonikerList list = parseFileListArgument(stringIn, createFolderLink);
            if (null == list) return null;

            ILinkTree tree = DesignLinks.CreateLinkTreeFromMonikers(list);
            list.Dispose();

            return tree;
        }

		/// <summary>
		/// With no argument, this falls back to the picker command. Otherwise it builds a temporary
		/// tree from the parsed files and copies the root's direct children into the project tree.
		/// The permission check comes after the empty-argument branch, so that branch relies on the
		/// picker command's own check.
		/// </summary>
		public static void command_ProjectCreateFileLink(string stringIn)
		{
            ILinkTree linkTree = DesignLinksApp.Get().ProjectTree;
            if (null == linkTree) 
            {
                DesignLinksApp.ShowMessage(mdlMessageBoxIcon.Error, "ERROR_LinkSetNotActive");
                return;
            }

            if (string.IsNullOrEmpty(stringIn))
            {
                command_ProjectCreateLinkFromFile(stringIn);
                return;
            }

			CommandAllowedContext context = new CommandAllowedContext(null);
			if (!context.IsCommandAllowed("PROJECT CREATE LINK FILE"))
				return;

            ILinkTree tree = parseFileLinkArgument(stringIn, false);
            if (null == tree) return;
            ILinkTreeBranch fileBranch = tree.GetRoot();
            if (null == fileBranch) return;
            
            int cChildren = fileBranch.GetChildCount();

            // The list stays null when the root has no children, and copyNodeListIntoLinkTree then
            // returns at once on null.
            ArrayList list = null;

            for (int iChild = 0; iChild < cChildren; iChild++)
            {
                if (null == list) list = new ArrayList();
                list.Add(fileBranch.GetChild(iChild));
            }
            copyNodeListIntoLinkTree(linkTree, list);
		}

        /// <summary>
        /// Creates a folder link named after the moniker's short display name and stores the full
        /// moniker string on it. The link is placed at the selection's insertion point straight
        /// away.
        /// </summary>
        private static IFolderLink UtilCreateFolderLink(ILinkTree parent, MSFolderMoniker moniker)
        {
            IFolderLink link = null;
			string folderName = null,
				type;

            string dgnPath    = moniker.GetMonikerString();
            string shortName  = moniker.GetShortDisplayName();
            type = DesignLinks.LINK_TYPEKEY_Folder;
            // Backslashes become forward slashes because tree path names in this code use the
            // backslash as a separator. For example, "Sub\Dir" becomes "Sub/Dir".
            folderName = shortName.Replace('\\', '/');
            link = UtilCreateLink2(parent, type, folderName, false) as IFolderLink;
            if (null != link)
            {
                link.SetMonikerString(dgnPath);
            }

            return link;
        }


        /// <summary>
        /// Creates one folder link per folder. With no argument, the folders come from a folder
        /// dialog that allows creating folders; otherwise they come from the parsed argument. The
        /// tree is saved once, and only when the list held at least one entry.
        /// </summary>
        public static void command_ProjectCreateFolderLink(string stringIn)
        {
            ILinkTree linkTree = DesignLinksApp.Get().ProjectTree;
            if (null == linkTree) 
            {
                DesignLinksApp.ShowMessage(mdlMessageBoxIcon.Error, "ERROR_LinkSetNotActive");
                return;
            }

            CommandAllowedContext context = new CommandAllowedContext(null);
            if (!context.IsCommandAllowed("PROJECT CREATE LINK FOLDER"))
                return;

			MSDocumentManager manager = MSDocumentManager.GetInstance();

            MSBaseMonikerList filelist = null;
            if (String.IsNullOrEmpty(stringIn))
            {
                MSDocumentOpenDialogParams openDialogParams = new MSDocumentOpenDialogParams();
                openDialogParams.SetOpenCreate(FileListAttr.ALLOW_CREATE_FOLDER);
                openDialogParams.SetDialogTitle(DesignLinksApp.GetResourceString("FORM_NAME_FolderLinkCreator"));

                MSFolderMoniker newFolder
                    = manager.OpenFolderDialog(openDialogParams, FileListAttr.ALLOW_CREATE_FOLDER, 
                                               null, MSDocumentOpenMode.Write);
                // The dialog parameters are disposed right after the dialog; the chosen folder is
                // added to a new list and then disposed.
                openDialogParams.Dispose();
			
                if (null != newFolder)
                {
                    filelist = manager.CreateMSBaseMonikerList();
                    filelist.Add(newFolder);
                    newFolder.Dispose();
                }
            }
            else
            {
                filelist = parseFileListArgument(stringIn, true);
              
            }

            if (null != filelist)
            {
                // Each entry is cast to a folder moniker and disposed after its link is made; the
                // list itself is disposed after the loop.
                int count = filelist.GetCount();
                for (int i = 0; i < count; i++)
                {
                    MSFolderMoniker folder = filelist.GetEntry(i) as MSFolderMoniker;
                    UtilCreateFolderLink(linkTree, folder);
                    if (null != folder) folder.Dispose();
                }
                filelist.Dispose();
                if (count > 0)
                {
                    DesignLinksApp.Get().UtilSaveLinkTree(linkTree);
                }
            }
        }

		/// <summary>
		/// Shows the create-link form preset to linkSelectionType and creates the link it
		/// describes. A cancelled form ends the command. If the returned type equals the localized
		/// link set label, a link to a link set is made; any other type makes a URL link from the
		/// entered address. A created link triggers a save and selection of its node.
		/// </summary>
		public static void UtilHandleCreateLinkDialog(string linkSelectionType)
		{
			URLForm form;
			string urlAddress = null;
			string linkSetName, folderName;
			string newLinkSelectionType = null;

			linkSetName = null;
			folderName = null;

			ILinkTree parent = DesignLinksApp.Get().ProjectTree;
			if (null == parent)
				return;

			form = new URLForm();

			form.LinkType = linkSelectionType;

			// Show dialog box (as modal dialog box) to enter url
			if (DialogResult.OK == form.ShowDialog())
			{
				urlAddress = form.Link;
				linkSetName = form.LinkSetName;
				folderName = form.FolderPath;
				newLinkSelectionType = form.LinkType;
			}
			else
			{
                form.Dispose();
				return;
			}

            form.Dispose();

			ILink createdLink = null;
			// The type is matched against the localized label text, so it must equal the resource
			// string exactly.
			if (null != newLinkSelectionType &&
				string.Compare(newLinkSelectionType, DesignLinksApp.GetResourceString("LABEL_Linkset")) == 0)
			{
				string badEndChars = null;
				string toAdd;
				toAdd = "\"";
				// The address is wrapped in double quotes before being parsed as link set
				// arguments. Parsing only runs when the form gave no link set name, and the third
				// parsed value is passed on as the file name argument.
				urlAddress = toAdd + urlAddress + toAdd;

				if (null == linkSetName)
				{
					parseLinkLinkSetArguments(ref linkSetName, ref folderName, ref badEndChars, urlAddress);
				}

				// Without a link set name, from either the form or the parse, nothing is created.
				if (null == linkSetName)
				{
					return;
				}
				createdLink = UtilCreateLinkLinkSet(parent, linkSetName, folderName, badEndChars);

			}
			else
			{
				createdLink = UtilCreateURLLink(parent, urlAddress);
			}

            if (null != createdLink)
            {
                DesignLinksApp.Get().UtilSaveLinkTree(parent);
                UtilSelectNode(createdLink.GetTreeNode().GetPathName(), parent.GetTypeKey(), false);
            }
			
		}

        /// <summary>
        /// Creates a URL link named by the address and placed at once, then sets the address. If
        /// SetAddress rejects it, the node is removed from its parent branch (when a tree was
        /// given) and null is returned. A null address skips SetAddress and keeps the link.
        /// </summary>
        public static IURLLink UtilCreateURLLink(ILinkTree parent, String urlAddress)
        {
            IURLLink          urlLink;
            ILinkTreeBranch   branch;
			ILinkTreeNode     node;
            int              index;
			string linkType = DesignLinks.LINK_TYPEKEY_URLLink;
            urlLink = UtilCreateLink2(parent, linkType, urlAddress, false) as IURLLink;

            // A failed link creation leaves urlLink null, and null is returned.
            if (null != urlAddress && null != urlLink && !urlLink.SetAddress(urlAddress))
            {
                if (null != parent)
                {
                    node = urlLink.GetTreeNode();
                    branch = node.GetParent();
                    // The index is looked up at drop time because the node was inserted at a
                    // selection-derived index.
                    index = branch.FindChildIndex(node);
                    branch.DropChild(index);
                }

                urlLink = null;
            }

            return urlLink;
        } // UtilCreateURLLink


		/// <summary>
		/// Needs an active tree and the URL permission. An empty argument opens the form on the URL
		/// label. Otherwise the argument itself is the address, and a created link is saved and
		/// selected.
		/// </summary>
		public static void command_ProjectCreateURLLink(string stringIn)
		{
			DesignLinksApp app = DesignLinksApp.Get();

			ILinkTree parent = app.ProjectTree;
			CommandAllowedContext context = new CommandAllowedContext(null);
			if (parent == null || !context.IsCommandAllowed("PROJECT CREATE LINK URL"))
				return;


			if (string.IsNullOrEmpty(stringIn))
			{
				UtilHandleCreateLinkDialog(DesignLinksApp.GetResourceString("LABEL_Url"));
			}
			else
			{
				ILink createdLink = UtilCreateURLLink(parent, stringIn);
                if (null != createdLink)
                {
                    DesignLinksApp.Get().UtilSaveLinkTree(parent);
                    UtilSelectNode(createdLink.GetTreeNode().GetPathName(), parent.GetTypeKey(), false);
                }
			}
		}
		
        /// <summary>
        /// Only the dialog path checks the KEYIN permission here. A given argument is prefixed with
        /// "ustnkeyin:" and made into a URL link, so "abc" becomes the address "ustnkeyin:abc" and
        /// passes through the URL command's checks.
        /// </summary>
        public static void command_ProjectCreateKeyinLink(string stringIn)
        {
            if (string.IsNullOrEmpty(stringIn))
            {
				CommandAllowedContext context = new CommandAllowedContext(null);
				if (!context.IsCommandAllowed("PROJECT CREATE LINK KEYIN"))
					return;

                UtilHandleCreateLinkDialog(DesignLinksApp.GetResourceString("LABEL_KeyIn"));
            }
            else
            { 
                command_ProjectCreateURLLink("ustnkeyin:" + stringIn);
            }
        }

        /// <summary>
        /// Deletes the selected nodes through UtilNodeDelete, but only with an active project tree
        /// and the delete permission.
        /// </summary>
        public static void command_ProjectDeleteNode(string b)
        {
			ILinkTree linkTree = DesignLinksApp.Get().ProjectTree;
			CommandAllowedContext context = new CommandAllowedContext(null);
			if (null == linkTree || !context.IsCommandAllowed("PROJECT DELETE"))
				return;

			UtilNodeDelete(linkTree);
        }

		/// <summary>
		/// Finds a link set spec. With a name, only the active tree list source is searched, and an
		/// error naming the set is shown if nothing matches or there is no active source. Without a
		/// name, the first selected set in the manage dialog is used. That path returns null
		/// without the dialog or any listed sets, and shows a warning when none is selected.
		/// </summary>
		public static ILinkTreeSpec projectTreeFromName(string projectName)
		{
			ILinkTreeSpec foundSpec = null;

			if (null != projectName)
			{
				ITreeListSource treeListSource = DesignLinksApp.Get().ActiveTreeListSource;
				if (null != treeListSource)
					foundSpec = treeListSource.FindLinkTree(projectName);
				if (null == foundSpec)
				{
					DesignLinksApp.ShowMessage(mdlMessageBoxIcon.Error, "ERROR_LinkSetNotFound", projectName);
					return null;
				}

				return foundSpec;
			}

			ManageLinkSetsDialog dialog = ManageLinkSetsDialog.Get();
			if (null == dialog) return null;
			ArrayList projectList = dialog.GetTrees();
			if (null == projectList || 0 >= projectList.Count) return null;

			ArrayList list = dialog.GetSelectedTrees();
			if (null == list || 0 >= list.Count)
			{
				DesignLinksApp.ShowMessage(mdlMessageBoxIcon.Warning, "WARNING_NoLinkSetSpecified");
				return null;
			}

			foundSpec = list[0] as ILinkTreeSpec;
			if (null == foundSpec) return null;
            string projectTreeName;
            projectTreeName = foundSpec.GetTreeName();

			return foundSpec;
		
		}

		/// <summary>
		/// Makes the spec parsed from the key-in the active project.
		/// </summary>
		public static void command_ProjectTreeActive(string stringIn)
		{
			ILinkTreeSpec foundSpec;

			foundSpec = projectTreeFromKeyin(stringIn);
			ILinkManager manager = DesignLinks.GetManager();
			manager.SetActiveProject(foundSpec);
		}


		/// <summary>
		/// Rename is carried out as delete plus write under the new name. The old set is already
		/// deleted before the write, so on a write failure the set is written back under its old name.
		/// </summary>
		public static void command_ProjectTreeRename(string stringIn)
		{
			// Both an active tree and permission to modify trees are required.
			CommandAllowedContext context = new CommandAllowedContext(null);
			if ( !context.HaveActiveTree() || !context.IsTreeModifyAllowed() ) return;

			string oldName = null,
				newName = null;

			ILinkTreeSpec foundSpec = projectTreeFromKeyin(ref oldName, ref newName, stringIn);
			if (null == foundSpec) return;

			// With no new name, the command only selects the set in the manage dialog; an empty
			// new name does nothing.
			if (null == newName)
			{
				// Select the link set in the list.
				ManageLinkSetsDialog manageDialog = ManageLinkSetsDialog.Get();
				if (null != manageDialog)
				{
					manageDialog.SelectLinkTree(foundSpec.GetTreeName(), true);
				}
				return;
			}
			else if (0 == newName.Length)
			{
				return;
			}

			// makeActive records whether the set being renamed is the active project, so that the
			// active setting can move to the renamed spec afterwards.
			bool makeActive = false;

			ILinkManager manager = DesignLinks.GetManager();

			// Check to see if the tree is active
			if ( 0 == foundSpec.CompareTo(manager.GetActiveProject()) )
			{
				makeActive = true;
			}
			// The tree is read into memory before the delete, because its content is needed for
			// the write once the stored copy is gone.
			ILinkTree linkTree = manager.ReadLinkTree(foundSpec, false);
			if (null == linkTree) return;

			// An existing set with the new name in the same file stops the rename before anything
			// changes.
			ILinkTreeSpec existingSpec = manager.FindProjectTree(newName, foundSpec.GetFilePath());
			if (null != existingSpec)
			{
				DesignLinksApp.ShowMessage(mdlMessageBoxIcon.Error, "ERROR_LinkSetExists", existingSpec.GetTreeName());
				return;
			}

			// The undo mark and command name are set only after all checks pass, just before the
			// first change.
			Bentley.Internal.MicroStation.Session.Instance.SetUndoMark();
			Bentley.Internal.MicroStation.Session.Instance.SetCurrentCommandName(DesignLinksApp.GetResourceString("TOOLNAME_RenameLinkSet"));

			// rename = delete old + create new
			int hCode = manager.DeleteProjectTree(foundSpec);
			// if the deletion failed return
			if (0 != hCode) return;

			// Only the name changes; the tree read above keeps its content and is written under
			// the new spec.
			linkTree.SetProjectTreeSpec(newName, null);

			hCode = manager.WriteLinkTree(linkTree);
			if (0 == hCode)
			{
				if (makeActive) manager.SetActiveProject(linkTree.GetTreeSpec());
				DesignLinksApp.ShowMessage(mdlMessageBoxIcon.Information, "INFO_LinkSetRenamed", oldName, linkTree.GetName());

				// Get the currently selected project name and select it in the list
				ManageLinkSetsDialog manageDialog = ManageLinkSetsDialog.Get();
				if (null != manageDialog)
				{
					manageDialog.SelectLinkTree(linkTree.GetName(), false);
				}
				return;
			}
			else
			{
				// Put the link set back under its original name.
				linkTree.SetProjectTreeSpec(foundSpec.GetTreeName(), null);
				// The set becomes active again only if this fallback write succeeds.
				if (0 == manager.WriteLinkTree(linkTree) && makeActive)
					manager.SetActiveProject(linkTree.GetTreeSpec());
			}
		}

		/// <summary>
		/// Writes a copy of a link set under a new name in the same file. With no new name given,
		/// the name is the localized copy prefix followed by the set's name, and only then is the
		/// copy selected in the manage dialog. If the source set was active, the copy becomes
		/// active after a successful write.
		/// </summary>
		public static void command_ProjectTreeCopy(string stringIn)
		{
			if ( !new CommandAllowedContext(null).IsTreeModifyAllowed() )
				return;

			ILinkTree linkTree;
            ILinkManager manager;

			string projectName,
				newName;
			projectName = null;
			newName = null;

			ILinkTreeSpec foundSpec = projectTreeFromKeyin(ref projectName, ref newName, stringIn);
			if (null == foundSpec) return;

			bool selectNewSpec = false;

			if (null == newName)
			{
				string copyPrefix = DesignLinksApp.GetResourceString("MISC_CopyPrefix");
				if (null == projectName)
					projectName = foundSpec.GetTreeName();
				// For a prefix P and a set named Plan, the copy is named P followed by Plan.
				newName = copyPrefix + projectName;
				selectNewSpec = true;  // Select the copy in the list
			}

			bool makeActive = false;
            manager = DesignLinks.GetManager();

			// Check to see if the tree is active
			if ( 0 == foundSpec.CompareTo(manager.GetActiveProject()) )
			{
				makeActive = true;
			}

			linkTree = manager.ReadLinkTree(foundSpec, false);
			if (null == linkTree) return;

			// A name clash stops the copy before the undo mark is set.
			ILinkTreeSpec existingSpec = manager.FindProjectTree(newName, foundSpec.GetFilePath());
			if (null != existingSpec)
			{
				DesignLinksApp.ShowMessage(mdlMessageBoxIcon.Error, "ERROR_LinkSetExists", existingSpec.GetTreeName());
				return;
			}
			
			// Renaming the in-memory tree and writing it produces the copy; the stored source set
			// is not deleted.
			linkTree.SetProjectTreeSpec(newName, null);

			Bentley.Internal.MicroStation.Session.Instance.SetUndoMark();
			Bentley.Internal.MicroStation.Session.Instance.SetCurrentCommandName(DesignLinksApp.GetResourceString("TOOLNAME_CopyLinkSet"));

			int hCode = manager.WriteLinkTree(linkTree);
			if (0 == hCode)
			{
				if (makeActive) manager.SetActiveProject(linkTree.GetTreeSpec());
				DesignLinksApp.ShowMessage(mdlMessageBoxIcon.Information, "INFO_LinkSetCopied", projectName, linkTree.GetName());

				// Select the copied link set in the list.
				ManageLinkSetsDialog manageDialog = ManageLinkSetsDialog.Get();
				if (null != manageDialog)
				{
					manageDialog.SelectLinkTree(linkTree.GetName(), selectNewSpec);
				}
				return;
			}
		}

		/// <summary>
		/// Deletes the link set named by the key-in after setting an undo mark. A status of 0
		/// reports deletion, -181 is reported as not found, and any other status as not deleted.
		/// </summary>
		public static void command_ProjectTreeDelete(string stringIn)
		{
            if (!new CommandAllowedContext(null).IsTreeModifyAllowed())
                return;

            ILinkTreeSpec foundSpec = projectTreeFromKeyin(stringIn);
            if (null == foundSpec)
                return;
             
            ILinkManager manager = DesignLinks.GetManager();

            Bentley.Internal.MicroStation.Session.Instance.SetUndoMark();
            Bentley.Internal.MicroStation.Session.Instance.SetCurrentCommandName(DesignLinksApp.GetResourceString("TOOLNAME_DeleteLinkSet"));

            int status = manager.DeleteProjectTree(foundSpec);
            if (0 == status)
                DesignLinksApp.ShowMessage(mdlMessageBoxIcon.Information, "INFO_LinkSetDeleted", foundSpec.GetTreeName());
            else if (-181 == status)
                DesignLinksApp.ShowMessage(mdlMessageBoxIcon.Error, "ERROR_LinkSetNotFound", foundSpec.GetTreeName());
            else
                DesignLinksApp.ShowMessage(mdlMessageBoxIcon.Error, "ERROR_LinkSetNotDeleted", foundSpec.GetTreeName());
		}


        /// <summary>
        /// Tests, ignoring case, whether name is among the strings of nameList; non-string items
        /// are skipped and a null list gives false.
        /// </summary>
        static private bool NameListContains (ArrayList nameList, string name)
        {
            if (null != nameList)
            {
                int count;
                int index;
                count = nameList.Count;
                for (index = 0; index < count; ++index)
                {
                    string node = nameList[index] as string;
                    if (null != node)
                    {
                        if (0 == String.Compare(name, node, true))
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Lists the tree names of every link set spec the manager finds in fileName. Returns an
        /// empty list, never null, when there are none.
        /// </summary>
        public static ArrayList CreateListOfTreeNames(string fileName)
        {
            int count;
			int index;
			ArrayList specList = DesignLinks.GetManager().ListProjectTrees(fileName);
			ILinkTreeSpec spec;
			ArrayList nameList = new ArrayList();
			
            if (null != specList)
                count = specList.Count; 
            else
                count = 0;

            for (index = 0; index < count; ++index)
            {
                spec = specList[index] as ILinkTreeSpec;
                if (null != spec)
                {
                    nameList.Add(spec.GetTreeName());
                }
            }
            return nameList;
        }

        /// <summary>
        /// Shows the import warning form for sourceName, seeded with the stored replace preference,
        /// and sets the conflict strategy from the result. The replace preference is updated unless
        /// the form was cancelled.
        /// </summary>
        static private void PromptUserForConflictStrategy (string sourceName, ref Keyins.ImportContext context)
        {
            DialogResult result;
            ImportWarningState state = new ImportWarningState();
            state.Replace = context.ReplaceUserPref;
            state.LinkTreeName = sourceName;
            ImportWarningForm form = new ImportWarningForm(state);
            result = form.ShowDialog();
			form.Dispose();

            if (DialogResult.Cancel != result) 
                context.ReplaceUserPref = state.Replace;

            switch (result)
            {
            // OK applies the choice to all further conflicts: ReplaceAll is 0x104 and RenameAll is
            // 0x102. Yes applies it to this conflict only, No skips just this source, and Cancel
            // or any other result gives SkipAll (0x101).
            case DialogResult.OK:
                context.ConflictStrategy = state.Replace ? Keyins.ConflictStrategy.ReplaceAll
                                                         : Keyins.ConflictStrategy.RenameAll;
                break;
            case DialogResult.Cancel:
                context.ConflictStrategy = Keyins.ConflictStrategy.SkipAll;
                break;
            case DialogResult.Yes:
                context.ConflictStrategy = state.Replace ? Keyins.ConflictStrategy.Replace : Keyins.ConflictStrategy.Rename;
                break;
            case DialogResult.No:
                context.ConflictStrategy = Keyins.ConflictStrategy.Skip;
                break;
            default:
                context.ConflictStrategy = Keyins.ConflictStrategy.SkipAll;
                break;
            }
        }

        /// <summary>
        /// Determine import action from user.
        /// This method can change two variables: the destination tree list and the conflict strategy.
        /// The last strategy will be saved and transmitted to a next links source.
        /// Thus the user will be asked once for a group of sources.
        /// </summary>
        static private Keyins.ImportAction HandleImportNameConflicts (ref bool conflictDetected, ref string destName, string sourceName, ref Keyins.ImportContext context)
        {
            // conflictDetected is reset first, so it reports on this source only.
            conflictDetected = false;

            // With no destination names there can be no clash, so the source name is used as is.
            if (null != context.DestTreeList && 0 < context.DestTreeList.Count)
            {
                
                if (false == NameListContains(context.DestTreeList, sourceName))
                {
                    // no conflict
                    destName = sourceName;
                    return ImportAction.Import;
                }

                conflictDetected = true;
                // The user is only asked while the ApplyToAll bit (0x100) is clear. Unknown (0),
                // Skip, Rename and Replace all prompt, while ReplaceAll, RenameAll and SkipAll
                // reuse the stored choice.
                if (0 == ((int)context.ConflictStrategy & (int)Keyins.ConflictStrategy.ApplyToAll))
                    PromptUserForConflictStrategy(sourceName, ref context);
                Console.WriteLine("Strategy: {0}", context.ConflictStrategy.ToString());

                // Skip returns SkipUser and SkipAll returns Cancel. Rename and RenameAll both
                // carry the Rename bit (0x002) and get a unique name, which is added to the
                // destination list so that a later source cannot be given the same name. Replace
                // and ReplaceAll leave destName as the caller passed it.
                switch (context.ConflictStrategy)
                {
                case Keyins.ConflictStrategy.Skip:
                    return ImportAction.SkipUser;
                case Keyins.ConflictStrategy.SkipAll:
                    return ImportAction.Cancel;
                default:
                    if (0 != ((int)context.ConflictStrategy & (int)Keyins.ConflictStrategy.Rename))
                    {
                        string uniqueName;
                        uniqueName = DesignLinks.GetManager().FindUniqueName(sourceName, context.DestTreeList);
                        destName = uniqueName;
                        context.DestTreeList.Add(uniqueName);
                    }
                    break;
                }

                // These strategies imply importing
                return ImportAction.Import; 
            }
            else
            {
                destName = sourceName;
                return ImportAction.Import;
            }
        }

        /// <summary>
        /// Each of the four project document commands calls one document operation and, when it
        /// returns 0, reloads the manage dialog's link set list; this one forces a save.
        /// </summary>
        public static void command_ProjectDocumentCheckIn(string stringIn)
        {
			CommandAllowedContext context = new CommandAllowedContext(null);
			if (!context.IsCommandAllowed("PROJECT DOCUMENT CHECKIN"))
				return;

            MSDocument document = (DesignLinksApp.Get().ProjectDocument);

            if (0 == document.PutByOptions(MSDocumentPutOptions.FORCE_SAVE))
            {
                ManageLinkSetsDialog dialog = ManageLinkSetsDialog.Get();
                if (null != dialog)
                    dialog.ReloadLinkTreeList();
			}
        }

        /// <summary>
        /// Uses the update-server-copy put mode instead of a check-in.
        /// </summary>
        public static void command_ProjectDocumentUpdateServer(string stringIn)
        {
			CommandAllowedContext context = new CommandAllowedContext(null);
			if (!context.IsCommandAllowed("PROJECT DOCUMENT UPDATESERVER"))
				return;

            MSDocument document = (DesignLinksApp.Get().ProjectDocument);

            if (0 == document.Put (MSDocumentPutMode.UpdateServerCopy))
            {
                ManageLinkSetsDialog dialog = ManageLinkSetsDialog.Get();
                if (null != dialog)
                    dialog.ReloadLinkTreeList();
			}
        }


        /// <summary>
        /// Fetches the project document in check-out mode.
        /// </summary>
        public static void command_ProjectDocumentCheckOut(string stringIn)
        {
			CommandAllowedContext context = new CommandAllowedContext(null);
			if (!context.IsCommandAllowed("PROJECT DOCUMENT CHECKOUT"))
				return;

            MSDocument document = DesignLinksApp.Get().ProjectDocument;

            if (0 == document.Fetch(MSDocumentFetchMode.CHECKOUT))
            {
                ManageLinkSetsDialog dialog = ManageLinkSetsDialog.Get();
                if (null != dialog)
                    dialog.ReloadLinkTreeList();
			}
        }

        /// <summary>
        /// Fetches the project document with the force-fetch option.
        /// </summary>
        public static void command_ProjectDocumentRefreshLocal(string stringIn)
        {
			CommandAllowedContext context = new CommandAllowedContext(null);
			if (!context.IsCommandAllowed("PROJECT DOCUMENT REFRESHLOCAL"))
				return;

            MSDocument document = DesignLinksApp.Get().ProjectDocument;

            if (0 == document.FetchByOptions(MSDocumentFetchOptions.FORCE_FETCH))
            {
                ManageLinkSetsDialog dialog = ManageLinkSetsDialog.Get();
                if (null != dialog)
                    dialog.ReloadLinkTreeList();
			}
        }

        /// <summary>
        /// Creates an unplaced model link and sets its model name and moniker string. It then
        /// places the link with DoDeferredChildAdd, so its suggested name reflects those fields.
        /// Without a tree, the link is returned unplaced.
        /// </summary>
        public static IModelLink UtilCreateModelLink2(ILinkTree linkTree, string monikerString, string modelName)
        {
			IModelLink modelLink;
			string linkKey;
			linkKey = DesignLinks.LINK_TYPEKEY_Model;
			modelLink = UtilCreateLink2(linkTree, linkKey, null, true) as IModelLink;
            if (null != modelLink)
            {
                modelLink.SetModelName(modelName);
                modelLink.SetMonikerString(monikerString);
                if (null != linkTree)
                    DoDeferredChildAdd(linkTree, modelLink);
            }
            return modelLink; 
        }

		/// <summary>
		/// Parses file and model from the argument, resolves the file to a moniker string, creates
		/// the model link and saves. fileName is first the input path and, after resolving, the
		/// short display name.
		/// </summary>
		public static void command_ProjectCreateLinkDGNModel(string stringIn)
		{
			ILinkTree linkTree = DesignLinksApp.Get().ProjectTree;
            if (null == linkTree) 
            {
                DesignLinksApp.ShowMessage(mdlMessageBoxIcon.Error, "ERROR_LinkSetNotActive");
                return;
            }
            
			CommandAllowedContext context = new CommandAllowedContext(null);
			if (!context.IsCommandAllowed("PROJECT CREATE LINK DGNMODEL"))
				return;

			int hCode;

			string fileName = null,
				modelName = null,
				monikerString = null;

			// A non-zero parse result means a malformed argument, and the command stops without a
			// message.
			if (0 != parseModelLinkArgument(ref fileName, ref modelName, stringIn))
				return; // Not formatted correctly

			hCode = GetMonikerStringFromFullPath(ref monikerString, ref fileName, fileName, linkTree);

			if (0 == hCode)
			{
				IModelLink link = UtilCreateModelLink2(linkTree, monikerString, modelName);
				if (null != link)
				{
					DesignLinksApp.Get().UtilSaveLinkTree(linkTree);
				}
			}
		}

		/// <summary>
		/// Creates a region link with the type key for regionType, sets its model, moniker and
		/// target, then places it. For a view target, the view object is fetched so its icon can be
		/// copied as the link's image name, and is released afterwards.
		/// </summary>
		public static IRegionLink UtilCreateRegionLink2 (ILinkTree linkTree, string monikerString,
                                                         string modelName, string regionName,
                                                         RegionType regionType)
        {
            IRegionLink regionLink;
			string linkType;
			linkType = UtilGetLinkTypeFromRegionType(regionType);
			regionLink = UtilCreateLink2(linkTree, linkType, null, true) as IRegionLink;
            if (null != regionLink)
            {
                regionLink.SetModelName(modelName);
                regionLink.SetMonikerString(monikerString);
                regionLink.SetTarget(regionType, regionName);
                if (null != linkTree)
                    DoDeferredChildAdd(linkTree, regionLink);
            }
            // Views
            if (regionType == RegionType.View)
            {
                Bentley.Internal.MicroStation.Elements.View view = regionLink.GetTargetObject() as Bentley.Internal.MicroStation.Elements.View;
                if (null != view)
                {
                    regionLink.SetImageName(view.ViewIcon);
                    regionLink.ReleaseTargetObject(view);
                }
            }
			return regionLink;
        }

		/// <summary>
		/// Shared body of the DGN view, reference and drawing commands. A reference type with a
		/// blank region name is refused.
		/// </summary>
		public static void command_ProjectCreateLinkDGNRegion(string stringIn, RegionType regionType)
		{
			ILinkTree linkTree = DesignLinksApp.Get().ProjectTree;
            if (null == linkTree) 
            {
                DesignLinksApp.ShowMessage(mdlMessageBoxIcon.Error, "ERROR_LinkSetNotActive");
                return;
            }
            
			CommandAllowedContext context = new CommandAllowedContext(null);
			if (!context.IsCommandAllowed("PROJECT CREATE LINK DGN"))
				return;

			int hCode;

			string modelName = null,
				monikerString = null,
				regionName = null,
				fileName = null;

			if (0 != parseDGNRegionLinkArgument(ref fileName, ref modelName, ref regionName, stringIn))
				return; // Not formatted correctly

			if (string.IsNullOrEmpty(regionName.Trim()) && RegionType.REFERENCE == regionType)
			{
				return;	// Doesn't allow model reference links
			}

			hCode = GetMonikerStringFromFullPath(ref monikerString, ref fileName, fileName, linkTree);

			if (0 == hCode)
			{
				IRegionLink link = UtilCreateRegionLink2(linkTree, monikerString, modelName, regionName, regionType);
				if (null != link)
				{
					DesignLinksApp.Get().UtilSaveLinkTree(linkTree);
				}
			}
		}

		public static void command_ProjectCreateLinkDGNView(string stringIn)
		{
			command_ProjectCreateLinkDGNRegion(stringIn, RegionType.View);
		}

		public static void command_ProjectCreateLinkDGNReference(string stringIn)
		{
			command_ProjectCreateLinkDGNRegion(stringIn, RegionType.REFERENCE);
		}

		/// <summary>
		/// The detailing symbol enabler must load with status 0 before a drawing title link is
		/// made.
		/// </summary>
		public static void command_ProjectCreateLinkDrawingTitle(string stringIn)
		{
            if (0 != loadDetailingSymbolEnabler())
            {
                return;
            }

            command_ProjectCreateLinkDGNRegion(stringIn, RegionType.DRAWING);
		}

        /// <summary>
        /// Creates a PDF bookmark link named "file, bookmark", for instance "plan.pdf, Intro", and
        /// places it at once. It then sets the moniker string and a bookmark target with the match
        /// value.
        /// </summary>
        private static IPDFRegionLink UtilCreatePDFBookmark(ILinkTree parent, string fileName,
											 string monikerString, string bookmarkIn, int match)
        {
            IPDFRegionLink pdfRegionLink;
			string name, linkType;

			linkType = DesignLinks.LINK_TYPEKEY_PDFRegion;

			name = String.Format("{0}, {1}", fileName, bookmarkIn);
			pdfRegionLink = UtilCreateLink2(parent, linkType, name, false) as IPDFRegionLink;
            if (null != pdfRegionLink)
            {
                pdfRegionLink.SetMonikerString(monikerString);
                pdfRegionLink.SetTarget(PDFRegionType.BOOKMARK, bookmarkIn, match);
            }

            return pdfRegionLink;
        }

        /// <summary>
        /// Parses the target, bookmark and match value, resolves the target file, creates the link
        /// and saves. fileName receives the short display name from the resolve step.
        /// </summary>
        public static void command_ProjectCreateLinkPDFBookmark(string stringIn)
        {
            ILinkTree linkTree = DesignLinksApp.Get().ProjectTree;
            if (null == linkTree) 
            {
                DesignLinksApp.ShowMessage(mdlMessageBoxIcon.Error, "ERROR_LinkSetNotActive");
                return;
            }
            
			CommandAllowedContext context = new CommandAllowedContext(null);
			if (!context.IsCommandAllowed("PROJECT CREATE LINK PDFBOOKMARK"))
                return;

            int hCode;
			string linkTarget = null,
				monikerString = null,
				bookmark = null,
				fileName = null;
            int match = 0;

            if (0 != parseBookmarkLinkArgument(ref linkTarget, ref bookmark, ref match, stringIn))
                return;

            hCode = GetMonikerStringFromFullPath(ref monikerString, ref fileName, linkTarget, linkTree);
           
            if (0 == hCode)
            {
                IPDFRegionLink link = UtilCreatePDFBookmark(linkTree, fileName, monikerString, bookmark, match);
                if (null != link)
                {
                    DesignLinksApp.Get().UtilSaveLinkTree(linkTree);
                }
            }
        }

		/// <summary>
		/// Finds the spec for linkSetName, in fileName when one is given, or across the tree list
		/// sources otherwise. When folderName is non-empty, the set is read and the folder must
		/// exist in it as a branch. If it does not, null is returned even though the set exists.
		/// </summary>
		private static ILinkTreeSpec UtilFindLinkTreeSpec(string linkSetName, string folderName, string fileName)
		{
			Debug.Assert(null != linkSetName);

			ILinkTreeSpec inSpec;
			ILinkManager manager = DesignLinks.GetManager();

			if (null == fileName)
				inSpec = UtilFindLinkTreeSpec(linkSetName);
			else
				inSpec = manager.FindProjectTree(linkSetName, fileName);

			if (null != inSpec && null != folderName && 0 < folderName.Length)
			{
				ILinkTreeNode node;
				ILinkTree linkTree;
				linkTree = manager.ReadLinkTree(inSpec, false);
				if (null == linkTree) return null; // Shouldn't ever happen.
				node = linkTree.FindNode(folderName, false);
				if (null == node || null == (node as ILinkTreeBranch))
				{
					// There is specified linkset, but specified folder name is invalid.
					return null;
				}
			}
			return inSpec;
		}

		/// <summary>
		/// Searches the active tree list source first, then every other source in list order,
		/// returning the first match. Returns null if nothing matches or there is no source list.
		/// </summary>
		private static ILinkTreeSpec UtilFindLinkTreeSpec(string linkSetName)
		{
			int index;
			ILinkTreeSpec linkSetSpec;
			List<ITreeListSource> linkTreeSources;
			ITreeListSource activeSource;
			ITreeListSource treeListSource;

			activeSource = DesignLinksApp.Get().ActiveTreeListSource;
			if (null != activeSource)
			{
				linkSetSpec = activeSource.FindLinkTree(linkSetName);
				if (null != linkSetSpec)
					return linkSetSpec;
			}

			linkTreeSources = DesignLinksApp.Get().LinkTreeSources;
			if (null == linkTreeSources)
				return null;

			for (index = 0; index < linkTreeSources.Count; index++)
			{
				treeListSource = linkTreeSources[index];
				if (activeSource != treeListSource)
				{
					linkSetSpec = treeListSource.FindLinkTree(linkSetName);
					if (null != linkSetSpec)
						return linkSetSpec;
				}
			}

			return null;
		}

        /// <summary>
        /// Creates a link that points to a link set, optionally to a folder in it. The node is
        /// named "set:folder", for example "Main:Sheets", or just the set name when there is no
        /// folder. The set name and file path stored on the link come from the found spec, and the
        /// folder comes from the argument.
        /// </summary>
        public static ILinkLinkSet UtilCreateLinkLinkSet(ILinkTree parent, string linkSetName,
														 string folderName, string fileName)
        {
            if (null == linkSetName)
                return null;

            ILinkLinkSet    linkLinkSet;
            ILinkTreeSpec   linkSetSpec;
            string name;

            linkSetSpec = UtilFindLinkTreeSpec(linkSetName, folderName, fileName);
            if (null == linkSetSpec)
                return null;

            if (String.IsNullOrEmpty(folderName))
                name = linkSetName;
            else
                name = linkSetName + ":" + folderName;

            linkLinkSet = UtilCreateLink2(parent, DesignLinks.LINK_TYPEKEY_LinkLinkSet, name, false) as ILinkLinkSet;
            if (null == linkLinkSet)
            {
                return null;
            }
            
            linkLinkSet.LinkSetName = linkSetSpec.GetTreeName();
            linkLinkSet.LinkSetPath = folderName;
            linkLinkSet.SetPath( linkSetSpec.GetFilePath() );

            return linkLinkSet;
        }

        /// <summary>
        /// Parses the set, folder and file from the argument, creates the link in the active tree,
        /// and saves only when the link was created.
        /// </summary>
        public static void command_ProjectCreateLinkLinkSet(string stringIn)
        {
			CommandAllowedContext context = new CommandAllowedContext(null);
			if (!context.IsCommandAllowed("PROJECT CREATE LINK LINKSET"))
                return;

            if (string.IsNullOrEmpty(stringIn))
            {
                UtilHandleCreateLinkDialog(DesignLinksApp.GetResourceString("LABEL_Linkset"));
            }
            
            ILinkTree linkTree = DesignLinksApp.Get().ProjectTree;
            if (null == linkTree) 
            {
                DesignLinksApp.ShowMessage(mdlMessageBoxIcon.Error, "ERROR_LinkSetNotActive");
                return;
            }
            
			string linkTreeName = null,
				folderName = null,
				fileName = null;

            parseLinkLinkSetArguments(ref linkTreeName, ref folderName, ref fileName, stringIn);
            if (null == linkTreeName)
                return;

            if (null != UtilCreateLinkLinkSet(linkTree, linkTreeName, folderName, fileName))
            {
                DesignLinksApp.Get().UtilSaveLinkTree(linkTree);
            }
        }

        /// <summary>
        /// Shows the configuration variable form, which fills the three ref values. Returns the
        /// success status for OK and 32768 otherwise. The form is disposed in the finally block on
        /// either path.
        /// </summary>
        public static int UtilHandleCreateConfigurationVariablelinkDialog(ref string cfgVar, ref string filterString, ref string cfgVarLinkName)
        {
            CfgVarLinkForm form = null;
            try
            {
                form = new CfgVarLinkForm();
                if (DialogResult.OK != form.ShowDialog(ref cfgVar, ref filterString, ref cfgVarLinkName))
                    return 32768;
            }
            finally
            {
                if (null != form)
                    form.Dispose();
            }
            return (int)(DesignLinks.Status.SUCCESS);
        }

        /// <summary>
        /// Returns null for an empty variable name. Otherwise it creates a configuration variable
        /// link named configVarLinkName, places it at once, and initializes it with the variable
        /// and filter.
        /// </summary>
        public static IConfigurationVariableLink UtilCreateConfigurationVariableLink(ILinkTree parent, string configVar, string filterString, string configVarLinkName)
        {
            if (string.IsNullOrEmpty(configVar))
                return null;

            IConfigurationVariableLink linkTarget;
			string linkType = DesignLinks.LINK_TYPEKEY_ConfigurationVariable;
			linkTarget = UtilCreateLink2(parent, linkType, configVarLinkName, false) as IConfigurationVariableLink;
            if (null == linkTarget)
            {
                return null;
            }

            linkTarget.Initialize(configVar, filterString);
            return linkTarget;
        }

        /// <summary>
        /// Deferred creation like the model link: the moniker and sheet name are set before
        /// placement so the suggested name can use them.
        /// </summary>
        private static IExcelSheetLink UtilCreateExcelSheetLink (ILinkTree parent, string fileName, 
                                                                 string monikerString, string sheetNameIn)

        {
			IExcelSheetLink excelSheetLink;
			string linkType;

			linkType = DesignLinks.LINK_TYPEKEY_ExcelSheet;
			excelSheetLink = UtilCreateLink2(parent, linkType, null, true) as IExcelSheetLink;
            if (null != excelSheetLink)
            {
                excelSheetLink.SetMonikerString(monikerString);
                excelSheetLink.SetSheetName(sheetNameIn);
                if (null != parent)
                    DoDeferredChildAdd(parent, excelSheetLink);
            }

            return excelSheetLink;
        }

        /// <summary>
        /// Parses the file and sheet, resolves the file to a moniker string, creates the sheet link
        /// and saves.
        /// </summary>
        public static void command_ProjectCreateLinkExcelSheet(string stringIn)
		{
			CommandAllowedContext context = new CommandAllowedContext(null);
			if (!context.IsCommandAllowed("PROJECT CREATE LINK EXCELSHEET"))
				return;

			ILinkTree linkTree = DesignLinksApp.Get().ProjectTree;
            if (null == linkTree) 
            {
                DesignLinksApp.ShowMessage(mdlMessageBoxIcon.Error, "ERROR_LinkSetNotActive");
                return;
            }
            
            int hCode;
			string fileName = null,
				monikerString = null,
				sheetName = null;

            if (0 != parseExcelSheetLinkArgument(ref fileName, ref sheetName, stringIn))
                return;

            hCode = GetMonikerStringFromFullPath(ref monikerString, ref fileName, fileName, linkTree);

            if (0 == hCode)
            {
                IExcelSheetLink Link = UtilCreateExcelSheetLink(linkTree, fileName, monikerString, sheetName);
                if (null != Link)
                {
                    DesignLinksApp.Get().UtilSaveLinkTree(linkTree);
                }
            }
		}


        /// <summary>
        /// Picks the link type key from the Word region type and returns null for any other type.
        /// If SetTarget rejects the target, the result becomes null and the link is never placed.
        /// </summary>
        private static IWordRegionLink UtilCreateWordRegionLink (ILinkTree parent, string fileName, 
                                                                 string monikerString, string bookmarkIn, 
                                                                 WordRegionType wordRegionTypeIn, int sequenceNumberIn)
        {
            IWordRegionLink wordRegionLink;
			string linkType;

			switch(wordRegionTypeIn)
			{
				case WordRegionType.Bookmark:
					linkType = DesignLinks.LINK_TYPEKEY_WordRegion;
					break;
				case WordRegionType.Heading:
					linkType = DesignLinks.LINK_TYPEKEY_WordHeading;
					break;
				default:
					return null;
			}
			wordRegionLink = UtilCreateLink2(parent, linkType, null, true) as IWordRegionLink;
            if (null != wordRegionLink)
            {
                wordRegionLink.SetMonikerString(monikerString);
                if (!wordRegionLink.SetTarget(wordRegionTypeIn, bookmarkIn, sequenceNumberIn))
                {
                    wordRegionLink = null;
                }
                if (null != parent && null != wordRegionLink)
                    DoDeferredChildAdd(parent, wordRegionLink);
            }

            return wordRegionLink;
        }

        public static void command_ProjectCreateLinkWordRegion(string stringIn, WordRegionType wordRegionTypeIn)
        {
			CommandAllowedContext context = new CommandAllowedContext(null);
			if (!context.IsCommandAllowed("PROJECT CREATE LINK WORD"))
				return;

            ILinkTree linkTree = DesignLinksApp.Get().ProjectTree;
            if (null == linkTree) 
            {
                DesignLinksApp.ShowMessage(mdlMessageBoxIcon.Error, "ERROR_LinkSetNotActive");
                return;
            }
            
            int hCode;
			string linkTarget = null,
				monikerString = null,
				bookmark = null,
				fileName = null;
            int sequenceNumber = 0;

            // The third parsed value, used as the match value for PDF bookmarks, serves here as
            // the sequence number of the Word target.
            if (0 != parseBookmarkLinkArgument(ref linkTarget, ref bookmark, ref sequenceNumber, stringIn))
                return;

            hCode = GetMonikerStringFromFullPath(ref monikerString, ref fileName, linkTarget, linkTree);

            if (0 == hCode)
            {
                IWordRegionLink link = UtilCreateWordRegionLink(linkTree, fileName, monikerString, bookmark, wordRegionTypeIn, sequenceNumber);
                if (null != link)
                {
                    DesignLinksApp.Get().UtilSaveLinkTree(linkTree);
                }
            }
        }

        public static void command_ProjectCreateLinkWordBookmark(string stringIn)
        {
            command_ProjectCreateLinkWordRegion(stringIn, WordRegionType.Bookmark);
        }
        
        public static void command_ProjectCreateLinkWordHeading(string stringIn)
        {
            command_ProjectCreateLinkWordRegion(stringIn, WordRegionType.Heading);
        }                    


        /// <summary>
        /// Adds the node at the given path to the project selection; an empty argument does
        /// nothing.
        /// </summary>
        public static void command_ProjectSelectionAdd(string stringIn)
        {
            ILinkTree linkTree = DesignLinksApp.Get().ProjectTree;
            if (null == linkTree)
                return;

            if (null != stringIn && 0 != stringIn.Length)
                UtilAddNodeToSelection(stringIn, linkTree.GetTypeKey());
        }


        /// <summary>
        /// An empty argument clears the whole selection; a path unselects only that node.
        /// </summary>
        public static void command_ProjectSelectionClear(string stringIn)
        {
            ILinkTree linkTree = DesignLinksApp.Get().ProjectTree;
            if (null == linkTree)
                return;

            if (null == stringIn || 0 == stringIn.Length)
            {
                UtilClearSelection(linkTree.GetTypeKey());
            }
            else
            {
                UtilUnselectNode(stringIn, linkTree.GetTypeKey());
            }
        }

        /// <summary>
        /// Change source to Library
        /// </summary>
        /// <param name="b"></param>
        public static void command_ProjectTreesourceLibrary(string b)
        {
            // The Library, Active and Selected sources sit at the fixed positions 0, 1 and 2 of
            // LinkTreeSources.
            List<ITreeListSource> sources;
            sources = DesignLinksApp.Get().LinkTreeSources;
            DesignLinksApp.Get().SetActiveTreeListSource(sources[0], false);
        }

        /// <summary>
        /// Change source to Active
        /// </summary>
        /// <param name="b"></param>
        public static void command_ProjectTreesourceActive(string b)
        {
            List<ITreeListSource> sources;
            sources = DesignLinksApp.Get().LinkTreeSources;
            DesignLinksApp.Get().SetActiveTreeListSource(sources[1], false);
        }

        /// <summary>
        /// change Tree context source to Selected
        /// </summary>
        /// <param name="stringIn"></param>
        public static void command_ProjectTreesourceSelect(string stringIn)
        {
            ITreeListSource source;

            source = DesignLinksApp.Get().LinkTreeSources[2];
            if (string.IsNullOrEmpty(stringIn))
            {
                // With no argument, the source asks the user for its context; otherwise it parses
                // the argument. A non-zero result from either stops the command.
                if (0 != source.QueryUserSuppliedContext())
                    return;
            }
            else
            {
                if (0 != source.ParseUserSuppliedContext(stringIn))
                    return;
            }
            // The same source given another file raises no change of source, so its change is
            // passed on directly.
            if (source == DesignLinksApp.Get().ActiveTreeListSource)
                DesignLinksApp.Get().TreeListSourceChanged(false);
            else
                DesignLinksApp.Get().SetActiveTreeListSource(source, false);
        }


        /// <summary>
        /// Select all .
        /// </summary>
        /// <param name="stringIn"></param>
        public static void command_SelectLinksAll(string stringIn)
        {
            new SelectLinksHandler().DoSelectLinks(SelectLinksMode.All);
        }

        /// <summary>
        /// Select those that have valid links.
        /// </summary>
        /// <param name="stringIn"></param>
        public static void command_SelectLinksValid(string stringIn)
        {
            new SelectLinksHandler().DoSelectLinks(SelectLinksMode.Valid);
        }

        /// <summary>
        /// Select elements that match invalid links.
        /// </summary>
        /// <param name="stringIn"></param>
        public static void command_SelectLinksInvalid(string stringIn)
        {
            new SelectLinksHandler().DoSelectLinks(SelectLinksMode.Invalid);
        }

        public static void command_NotImplemented(string stringIn)
        {
            DesignLinksApp.ShowMessage(mdlMessageBoxIcon.Error, "ERROR_CommandNotImplemented");
        }

        public static void command_FileSettingsDialog(string stringIn)
        {
            // Make sure the dialog is instantiated, and show file properties.
            ProjectExplorerDialog dialog = ProjectExplorerDialog.GetOrCreate();
			if (null != dialog)
				dialog.DialogPropertiesAction();
        }

		/// <summary>
		/// Writes str as the error message property of each processed link's leaf. With onlyIfNull
		/// set, a leaf that already has a message keeps it, and only leaves without one receive
		/// str.
		/// </summary>
		public static void setLeafProperty(ILinkManager manager, List<ILink> processed, string str, bool onlyIfNull)
		{
			foreach (ILink link in processed)
			{
				ILinkTreeLeaf leaf = link.GetTreeNode() as ILinkTreeLeaf;
				if (onlyIfNull && (null != manager.GetLeafPropertyString(leaf, LeafPropertyID.ERRORMESSAGE)))
					continue;
				manager.SetLeafPropertyString(leaf, LeafPropertyID.ERRORMESSAGE, str);
			}
		}

        ////
        //// Third party support begin
        ////
        /// <summary>
        /// Create links for external applications. Such as dgn files, worddocument, powerpoint, etc.
        /// </summary>
        public static void command_ElementCreateLinkFromFile(string stringIn)
        {
            // The element commands forward to element-level handlers, with the region, Word or
            // address kind chosen here.
            command_ElementCreateLink(stringIn);
        }


        public static void command_ElementCreateFolderLink(string stringIn)
        {
            command_ElementCreateFileLink(stringIn);
        }

        /// <summary>
        /// Create an address link for a web page address
        /// </summary>
        /// <param name="stringIn"></param>
        public static void command_ElementCreateURLLink(string stringIn)
        {
            // The URL and key-in element commands differ only in the integer kind they pass: 2
            // here, 1 for key-ins.
            elementCreateAddressLink(stringIn, 2);
        }

        /// <summary>
        /// Create a link that can key in a MicroStation command
        /// </summary>
        /// <param name="stringIn"></param>
        public static void command_ElementCreateKeyinLink(string stringIn)
        {
            elementCreateAddressLink(stringIn, 1);
        }

        /// <summary>
        /// Create design region links
        /// </summary>
		/// <param name="stringIn"></param>
        public static void command_ElementCreateLinkDGNView(string stringIn)
        {
            command_ElementCreateLinkDGNRegion(stringIn, RegionType.View);
        }

        public static void command_ElementCreateLinkDGNReference(string stringIn)
        {
            command_ElementCreateLinkDGNRegion(stringIn, RegionType.REFERENCE);
        }
        
        public static void command_ElementCreateLinkDrawingTitle(string stringIn)
        {
            if (0 != loadDetailingSymbolEnabler())
            {
                return;
            }

            command_ElementCreateLinkDGNRegion(stringIn, RegionType.DRAWING);
        }

        public static void command_ElementCreateLinkWordBookmark(string stringIn)
        {
            command_ElementCreateLinkWordRegion(stringIn, WordRegionType.Bookmark);
        }
        
        public static void command_ElementCreateLinkWordHeading(string stringIn)
        {
            command_ElementCreateLinkWordRegion(stringIn, WordRegionType.Heading);
        }				

        public static void command_ElementCreateLinkConfigurationVariable(string stringIn)
        {
			// Not supported yet
        }
        //
        // Third party support end
        //
        #endregion

        public class SelectNodeTask : TreeDialogTask
        {
			/// <summary>
			/// The path, tree key and edit flag are captured at construction, so the node is found
			/// by path when the task runs, not through a held node reference.
			/// </summary>
			private string m_nodePath;
			private LinkTreeKey m_linkTreeKey;
			private bool m_editMode;

            public SelectNodeTask(string nodePath, LinkTreeKey linkTreeKey, bool editMode)
            {
                this.m_nodePath = nodePath;
                this.m_linkTreeKey = linkTreeKey;
                this.m_editMode = editMode;
            }

			/// <summary>
			/// Selects the stored path in the stored tree, entering edit mode when the flag is set.
			/// </summary>
			public virtual void DoWork()
			{
                Keyins.UtilSelectNode(m_nodePath, m_linkTreeKey, m_editMode);
			}
        }

        #region "ModelListEntry"
        public class ModelListEntry
        {
            public unsafe Bentley.Ustn.DgnModelRef * modelRef;
        }
		#endregion

        #region "FileListEntry"
        /// <summary>
        /// Describes one file in a batch: its document, its file object, and flags for whether it
        /// must be saved and checked in.
        /// </summary>
        public unsafe class FileListEntry
        {
            public MSDocument m_document;
            public DgnFileObject m_fileObj;
            public bool m_needToSave;
            public bool m_needToCheckIn;
        }
		#endregion

        /// <summary>
        /// One row of an import log: the source and destination set names, the strategy used and
        /// the status.
        /// </summary>
        public class ImportLogEntry
        {
            public string SourceTreeName;
            public string DestTreeName;
            public ConflictStrategy ConflictStrategy;
            public int Status;
        }

        #region "DocumentsWithLinksByModel"
        /// <summary>
        /// Groups the links of one document by model name, together with the document, its native
        /// file pointer and a check-in flag.
        /// </summary>
        public class DocumentWithLinksByModel
            : Dictionary<string, List<ILink>>
        {
            public MSDocument m_doc;
            public bool m_needsCheckin;
			public unsafe DgnFile* m_file;

			/// <summary>
			/// Returns the list for modelName, adding an empty one the first time, so callers can
			/// append without checking.
			/// </summary>
			public List<ILink> GetLinksForModel(string modelName)
			{
                List<ILink> linksList = null;
				if (!this.TryGetValue(modelName, out linksList))
				{
					linksList = new List<ILink>();
					this[modelName] = linksList;
				}
				return linksList;
			}
			
			/// <summary>
			/// Saves the native file if it has pending changes, then releases it. When
			/// m_needsCheckin is set, the document is checked in with the comment if the save
			/// happened, and only its server copy is updated otherwise. The document is then
			/// disposed, and success is always returned.
			/// </summary>
			public unsafe int Close(string checkInComment) 
			{
				bool needsCheckin = false;

				if (null != m_file)
				{
					bool hasPendingChanges;
					hasPendingChanges = (0 == MicroStation.Native.NativeCalls.DgnFileObj_hasPendingChanges(m_file))?false:true;
					needsCheckin = hasPendingChanges;
					if ( needsCheckin && (0 != MicroStation.Native.NativeCalls.File_save(m_file, DgnSaveReasons.SAVE_REASON_INTERNAL_AUTOSAVE_BEFORE_CALLBACK_ISSUED, MicroStation.Native.NativeCalls.OSTime_getCurrentMillis() )) )
					{
						// A failed save counts as having no changes, so the document then gets a
						// server copy update instead of a check-in.
						needsCheckin = false;	// Some kind of failure?
					}
					MicroStation.Native.NativeCalls.DgnFileObj_releaseFile(m_file);
					// Clearing the pointer makes a second Close skip the file steps.
					m_file = null;
				}

                if (m_needsCheckin) 
                {
                    if (!needsCheckin)
                    {
                        m_doc.Put(MSDocumentPutMode.UpdateServerCopy);
                    }
                    else
                    {
                        m_doc.Put(MSDocumentPutMode.CheckIn, checkInComment);
                    }
                }
                
                if (null != m_doc)
                {
                    m_doc.Dispose();
                    m_doc = null;
                }

                return (int)DesignLinks.Status.SUCCESS;
            }
		}

		/// <summary>
		/// Each All value combines ApplyToAll (0x100) with one action bit, so ReplaceAll is 0x104,
		/// RenameAll 0x102 and SkipAll 0x101. HandleImportNameConflicts tests these bits with
		/// bitwise AND.
		/// </summary>
		[Flags]
		public enum ConflictStrategy
		{
			Unknown = 0,
			ReplaceAll = (ApplyToAll | Replace),
			RenameAll = (ApplyToAll | Rename),
			SkipAll = (ApplyToAll | Skip),
			ApplyToAll = 0x100,
			Replace = 0x004,
			Rename  = 0x002,
			Skip  = 0x001,
		};

		/// <summary>
		/// Result of a conflict check: Import goes ahead, SkipUser is returned for Skip, and Cancel
		/// is returned for SkipAll.
		/// </summary>
		public enum ImportAction
		{
			Cancel = 2,
			SkipUser = 1,
			Import = 0
		};

        /// <summary>
        /// State carried across the sources of one import: the destination names, which grow as
        /// renames are chosen, the destination file, the current strategy and the replace
        /// preference shown in the prompt.
        /// </summary>
        public struct ImportContext
        {
            public ArrayList DestTreeList;
            public string DestFileName;
            public ConflictStrategy ConflictStrategy;
            public bool ReplaceUserPref;
        }

        /// <summary>
        /// Compares monikers through the document manager. Hashing uses the file name, so monikers
        /// that compare equal must have equal file names, or lookups keyed by this comparer will
        /// miss.
        /// </summary>
        public class DocumentMonikerComparer
            : IEqualityComparer<MSDocumentMoniker>
        { 
            public bool Equals(MSDocumentMoniker x, MSDocumentMoniker y)
            {
				MSDocumentManager docMgr = MSDocumentManager.GetInstance();
                return (0 == docMgr.CompareMonikers(x, y)) ? true : false;
            }
            public int GetHashCode(MSDocumentMoniker m)
            {
                return m.GetFileName().GetHashCode();
            }
        }

		public partial class DocumentsWithLinksByModel
            : Dictionary<MSDocumentMoniker, DocumentWithLinksByModel>
            , IDisposable
		{
			/// <summary>
			/// Uses the moniker comparer, so keys match by document through CompareMonikers rather
			/// than by object reference.
			/// </summary>
			public DocumentsWithLinksByModel()
                : base(new DocumentMonikerComparer())
			{
			}

			// This is slow because of key comparison.
			public DocumentWithLinksByModel GetModelsForFile(IModelLink mlink)
			{
				MSDocumentMoniker docMoniker;
                DocumentWithLinksByModel linksByModel = null;
                docMoniker = (mlink as IFileDescriptor).CreateMonikerObject();
				if (!this.TryGetValue(docMoniker, out linksByModel))
				{
					linksByModel = new DocumentWithLinksByModel();
					this[docMoniker] = linksByModel;
				}
				else if (null != docMoniker)
					docMoniker.Dispose();

				return linksByModel;
			}

			/// <summary>
			/// Collects model links recursively. A leaf with a model link is added under its file
			/// and model name, and a leaf with any other link is ignored. A node that is not a link
			/// leaf is searched through its children.
			/// </summary>
			public void AddLinks(NavigatorNode navNode)
			{
				IModelLink modelLink;

                NavDgnLinkLeaf node = navNode.DomainAdapter as NavDgnLinkLeaf;
                if (null != node)
                {
                    modelLink = node.TreeLeaf.GetLink() as IModelLink;
                    if (null != modelLink)
                    {
                        string modelName = modelLink.GetModelName();
                        GetModelsForFile(modelLink).GetLinksForModel(modelName).Add(node.TreeLeaf.GetLink());
                    }
                }
                else
                {
                    List<NavigatorNode> children = navNode.Children;
                    if (null != children)
                    {
                        foreach (NavigatorNode child in children)
                            AddLinks(child);
                    }
                }
			}

			/// <summary>
			/// Disposing releases the documents; a call with disposing false does nothing.
			/// </summary>
			protected virtual void Dispose(bool disposing)
			{
				if (disposing)
					ReleaseDocuments();
			}

			/// <summary>
			/// Standard dispose pattern; the finalizer is suppressed after the documents are
			/// released.
			/// </summary>
			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		}

        /// <summary>
        /// Holds the selection mode plus counters for elements tested, elements carrying links and
        /// elements selected.
        /// </summary>
        public struct SelectLinksContext
        {
            public SelectLinksMode mode;
            public int numElementsTested,
				numElementsWithLinks,
				numElementsSelected;      
        }

		/// <summary>
		/// All equals Valid | Invalid, that is 0x1 | 0x2 = 0x3.
		/// </summary>
		public enum SelectLinksMode
		{
			Invalid = 0x2,
			Valid   = 0x1,
			All     = 0x3,
		};


        public partial class SelectLinksHandler
        {
			/// <summary>
			/// Checks whether the root of the tree has a link whose target validity matches.
			/// </summary>
			/// <param name="linkTree"></param>
			/// <param name="bValid"></param>
            private bool HasLinksByValidState(ILinkTree linkTree, bool bValid)
            {
                // Only direct children of the root are checked, and only leaves, so links inside
                // folders are not looked at. Returns true at the first link whose IsTargetValid
                // equals bValid.
                int i, count;
                ILinkTreeBranch treeBranch;

                ILink link;
                ILinkTreeLeaf leaf;

                treeBranch = linkTree.GetRoot();
                count = treeBranch.GetChildCount();

                for (i = 0; i < count; i++ )
                {
                    leaf = treeBranch.GetChild(i) as ILinkTreeLeaf;
                    if (null == leaf) continue;
                    link = leaf.GetLink();
                    if (null == link) continue;
                    if (link.IsTargetValid() == bValid)
                        return true;
                }
                return false;
            }
        }
        #endregion

        //*****************************************************

        public static void UtilValidateNode(
			List<ILink> processed,
			NavigatorNode navNode, 
			ILinkManager manager,
			LogLinkValidation logger, 
			bool doValidate
			)
		{
			// Validates the link of a leaf node, then every node below it. Each link's error
			// message is cleared before validation, and a failed validation redraws the node.
			// Every link seen is added to processed (when given) and reported to logger, whether
			// or not doValidate is set.
			ILink link = null;

            NavDgnLinkLeaf node = navNode.DomainAdapter as NavDgnLinkLeaf;
            if (null != node)
            {
                ILinkTreeLeaf leaf = node.TreeLeaf;
                if (null != leaf)
                    link = leaf.GetLink();

                if (null == link)
                    return;

                manager.SetLeafPropertyString(leaf, LeafPropertyID.ERRORMESSAGE, null);

                if (doValidate && !manager.ValidateLinkTarget(link, true, true, logger))
                {
                    redrawNavNode(navNode);
                }
                if (null != processed)
                    processed.Add(link);
                logger.Processed(link);
            }

            // Children are walked for every node, leaf or not.
            List<NavigatorNode> children = navNode.Children;
            if (null != children)
            {
                foreach (NavigatorNode child in children)
                    UtilValidateNode(processed, child, manager, logger, doValidate);
            }
		}
		
        /// <summary>
        /// Runs UtilValidateNode on each selected node of linkTree. A link under two selected
        /// nodes, such as a folder and one of its links, is processed once for each.
        /// </summary>
        public static void UtilValidateSelectedNodes(
            List<ILink> processed,
			ILinkTree linkTree, 
			LogLinkValidation logger, 
			ILinkManager manager,
			bool doValidate
        )
        {
            List<NavigatorNode> selectedNodes = DesignLinksApp.Get().GetSelectedNodes(linkTree.GetTypeKey());
            if (null != selectedNodes)
            {
                foreach (NavigatorNode selected in selectedNodes)
                    UtilValidateNode(processed, selected, manager, logger, doValidate);
            }
        }

		/// <summary>
		/// Acts only when the project dialog and its navigator tree exist: the project selection is
		/// cleared and then linkTree is saved. Without the dialog, nothing is saved.
		/// </summary>
		public static void util_linkNamesChanged(ILinkTree linkTree)
		{
            TreeDialogBase dialog = ProjectDialog.Get();
			if (null != dialog && null != dialog.NavTree)
			{
				// Clear the selection list - it may change.
				command_ProjectSelectionClear(null);

                DesignLinksApp.Get().UtilSaveLinkTree(linkTree);

            }
        }

	} // end of class
} // end of namespace
