using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Bentley.UI.Controls.WinForms;

namespace Bentley.DesignLinksApp
{
    using Bentley.MicroStation;
    using Bentley.Internal.MicroStation;
    using Bentley.Internal.MicroStation.Interop;
    using Bentley.DesignLinks;
    using Bentley.DesignExplorer;
    using Bentley.DesignExplorer.ElementExplorer;

    // The other half of Keyins: node selection and node jobs of the panel, the argument parsers of the
    // create keyins, and the element link keyins.
    public unsafe partial class Keyins
    {
        #region "Project keyins"

        /// <summary>
        /// "[name]": a new, empty link set (a root folder of that name, "Untitled" when none is given) stored in the
        /// active source's file for new sets; it becomes the active set when none is active. A name the file already
        /// holds is refused.
        /// </summary>
        public static void command_ProjectTreeCreate(string stringIn)
        {
            CommandAllowedContext context = new CommandAllowedContext(null);
            if (!context.IsCommandAllowed("PROJECT TREE CREATE"))
                return;

            DesignLinksApp app = DesignLinksApp.Get();
            string fileName = app.GetProjectFileName();
            if (string.IsNullOrEmpty(fileName))
                return;

            ILinkManager manager = DesignLinks.GetManager();
            List<string> words = UtilSplitArguments(stringIn);
            string treeName;
            if (0 < words.Count)
            {
                treeName = words[0];
                if (null != manager.FindProjectTree(treeName, fileName))
                {
                    DesignLinksApp.ShowMessage(mdlMessageBoxIcon.Error, "ERROR_LinkSetExists", treeName);
                    return;
                }
            }
            else
                treeName = manager.FindUniqueName(DesignLinksApp.GetResourceString("TXT_Untitled"), manager.ListProjectTrees(fileName));

            Bentley.DesignLinks.Adapter.LinkTree linkTree = new Bentley.DesignLinks.Adapter.LinkTree(LinkTreeKey.Project, treeName, fileName);
            ILinkTreeBranch folder = manager.CreateLinkSet(DesignLinks.LINKSET_TYPEKEY_Folder);
            ILinkTreeBranch root = linkTree.CreateBranch(folder.GetLinkSet(), folder.GetHandler(), null);
            root.SetName(treeName);
            linkTree.SetRoot(root);
            if (0 != manager.WriteLinkTree(linkTree))
                return;

            if (null == manager.GetActiveProject())
                manager.SetActiveProject(linkTree.GetTreeSpec());

            ManageLinkSetsDialog dialog = ManageLinkSetsDialog.Get();
            if (null != dialog)
            {
                dialog.ReloadLinkTreeList();
                dialog.SelectLinkTree(treeName, 0 == words.Count);
            }
        }

        /// <summary>
        /// Validates the links under the selected nodes (the whole active link set when none is selected): each
        /// invalid link gets its error message and its node is drawn again; the counts go to the message center.
        /// </summary>
        public static void command_ProjectValidate(string stringIn)
        {
            CommandAllowedContext context = new CommandAllowedContext(null);
            if (!context.IsCommandAllowed("PROJECT VALIDATE"))
                return;

            ILinkTree linkTree = DesignLinksApp.Get().ProjectTree;
            if (null == linkTree)
            {
                DesignLinksApp.ShowMessage(mdlMessageBoxIcon.Error, "ERROR_LinkSetNotActive");
                return;
            }

            ILinkManager manager = DesignLinks.GetManager();
            LogLinkValidation logger = new LogLinkValidation();
            List<NavigatorNode> selectedNodes = DesignLinksApp.Get().GetSelectedNodes(linkTree.GetTypeKey());
            if (null != selectedNodes && 0 < selectedNodes.Count)
                UtilValidateSelectedNodes(null, linkTree, logger, manager, true);
            else
                UtilValidateBranch(linkTree.GetRoot(), manager, logger);

            foreach (ILink link in logger.InvalidLinks)
                manager.SetLeafPropertyString(link.GetTreeNode() as ILinkTreeLeaf, LeafPropertyID.ERRORMESSAGE, DesignLinksApp.GetResourceString("ERROR_InvalidLinkTarget"));
            DesignLinksApp.Get().MessageCenter.ShowInfoMessage(string.Format(DesignLinksApp.GetResourceString("INFO_LinksValidated"), logger.ProcessedLinks.Count, logger.InvalidLinks.Count), null, false);
        }

        /// <summary>The links of the branch and its folders, validated (the tree shown in no panel).</summary>
        private static void UtilValidateBranch(ILinkTreeBranch branch, ILinkManager manager, LogLinkValidation logger)
        {
            if (null == branch)
                return;
            for (int i = 0; i < branch.GetChildCount(); i++)
            {
                ILinkTreeNode child = branch.GetChild(i);
                if (child is ILinkTreeBranch)
                {
                    UtilValidateBranch((ILinkTreeBranch)child, manager, logger);
                    continue;
                }
                ILinkTreeLeaf leaf = child as ILinkTreeLeaf;
                ILink link = null == leaf ? null : leaf.GetLink();
                if (null == link)
                    continue;
                manager.SetLeafPropertyString(leaf, LeafPropertyID.ERRORMESSAGE, null);
                manager.ValidateLinkTarget(link, true, true, logger);
                logger.Processed(link);
            }
        }

        /// <summary>"name": renames the selected node; with no name its name is edited in the panel.</summary>
        public static void command_ProjectRenameNode(string stringIn)
        {
            ILinkTree linkTree = DesignLinksApp.Get().ProjectTree;
            CommandAllowedContext context = new CommandAllowedContext(null);
            if (null == linkTree || !context.IsCommandAllowed("PROJECT RENAME"))
                return;

            NavigatorNode selected = DesignLinksApp.Get().GetSingleSelectedNode(linkTree.GetTypeKey());
            if (null == selected)
                return;
            List<string> words = UtilSplitArguments(stringIn);
            if (0 == words.Count)
            {
                selected.EditName();
                return;
            }

            ILinkTreeNode nodeData = DesignLinksApp.UtilNodeDataFromNavNode(selected);
            ILinkTreeNode treeNode = null == nodeData ? null : linkTree.FindNode(nodeData.GetPathName(), false);
            if (null != treeNode && 0 == DesignLinksApp.Get().SetLinkName(treeNode, string.Join(" ", words.ToArray())))
                util_linkNamesChanged(linkTree);
        }

        /// <summary>"[variable [filter [name]]]": a link to the files a configuration variable names; with no variable the dialog asks for it.</summary>
        public static void command_ProjectCreateLinkConfigVar(string stringIn)
        {
            CommandAllowedContext context = new CommandAllowedContext(null);
            if (!context.IsCommandAllowed("PROJECT CREATE LINK CONFIGVAR"))
                return;

            ILinkTree linkTree = DesignLinksApp.Get().ProjectTree;
            if (null == linkTree)
            {
                DesignLinksApp.ShowMessage(mdlMessageBoxIcon.Error, "ERROR_LinkSetNotActive");
                return;
            }

            List<string> words = UtilSplitArguments(stringIn);
            string cfgVar = 0 < words.Count ? words[0] : null;
            string filterString = 1 < words.Count ? words[1] : null;
            string cfgVarLinkName = 2 < words.Count ? words[2] : cfgVar;
            if (null == cfgVar && 0 != UtilHandleCreateConfigurationVariablelinkDialog(ref cfgVar, ref filterString, ref cfgVarLinkName))
                return;

            if (null != UtilCreateConfigurationVariableLink(linkTree, cfgVar, filterString, cfgVarLinkName))
                DesignLinksApp.Get().UtilSaveLinkTree(linkTree);
        }

        #endregion

        #region "Node selection"

        /// <summary>Selects only the node at the path ("\a\b") of the key's tree; editMode starts editing its name.</summary>
        public static void UtilSelectNode(string pathIn, LinkTreeKey keyIn, bool editMode)
        {
            NavigatorTree navigatorTree = null;
            NavigatorNode node = UtilFindNode(ref navigatorTree, pathIn, keyIn);
            if (null == node)
                return;
            navigatorTree.ClearSelectionWithHistory();
            navigatorTree.AddNavigatorNodeToSelection(node);
            node.EnsureVisible();
            if (editMode)
                node.EditName();
        }

        public static void UtilUnselectNode(string pathIn, LinkTreeKey keyIn)
        {
            NavigatorTree navigatorTree = null;
            NavigatorNode node = UtilFindNode(ref navigatorTree, pathIn, keyIn);
            if (null != node)
                navigatorTree.RemoveNavigatorNodeFromSelection(node);
        }

        public static void UtilAddNodeToSelection(string pathIn, LinkTreeKey keyIn)
        {
            NavigatorTree navigatorTree = null;
            NavigatorNode node = UtilFindNode(ref navigatorTree, pathIn, keyIn);
            if (null != node)
                navigatorTree.AddNavigatorNodeToSelection(node);
        }

        #endregion

        #region "Node jobs"

        /// <summary>Removes the selected nodes (not the root) from the tree and saves it.</summary>
        public static void UtilNodeDelete(ILinkTree linkTree)
        {
            List<NavigatorNode> selectedNodes = DesignLinksApp.Get().GetSelectedNodes(linkTree.GetTypeKey());
            if (null == selectedNodes || 0 == selectedNodes.Count)
                return;

            bool deleted = false;
            foreach (NavigatorNode selected in selectedNodes)
            {
                ILinkTreeNode nodeData = DesignLinksApp.UtilNodeDataFromNavNode(selected);
                if (null == nodeData)
                    continue;
                // The node is found again by its path, as the navigator may show another copy of the tree.
                ILinkTreeNode treeNode = linkTree.FindNode(nodeData.GetPathName(), false);
                ILinkTreeBranch parent = null == treeNode ? null : treeNode.GetParent();
                if (null == parent)
                    continue;
                if (0 == parent.DropChild(parent.FindChildIndex(treeNode)))
                    deleted = true;
            }

            if (deleted)
            {
                command_ProjectSelectionClear(null);
                DesignLinksApp.Get().UtilSaveLinkTree(linkTree);
            }
        }

        /// <summary>Shows the properties of the selected link's target file (its design file properties).</summary>
        public static void UtilNodeTargetProperties(ILinkTree linkTree)
        {
            ILink link = GetSelectedLink(linkTree);
            IFileDescriptor file = link as IFileDescriptor;
            if (null == file || string.IsNullOrEmpty(file.GetPath()))
                return;
            Session.Instance.Keyin("DGNFILE PROPERTIES \"" + file.GetPath() + "\"");
        }

        /// <summary>Hands the file links under the selected nodes to the print organizer's add-files keyin, which reads them from the temporary file.</summary>
        public static void UtilNodePrintOrganizer(ILinkTree linkTree)
        {
            List<NavigatorNode> selectedNodes = DesignLinksApp.Get().GetSelectedNodes(linkTree.GetTypeKey());
            if (null == selectedNodes)
                return;
            StringBuilder files = new StringBuilder();
            foreach (NavigatorNode selected in selectedNodes)
                AddFilePaths(DesignLinksApp.UtilNodeDataFromNavNode(selected), files);
            if (0 < files.Length)
                keyInCommandWithTempFile("PRINTORGANIZER ADDFILESDIALOG", files.ToString());
        }

        /// <summary>Nothing here takes this hand-off.</summary>
        public static void UtilNodeInterplotOrganizer(ILinkTree linkTree)
        {
        }

        private static void AddFilePaths(ILinkTreeNode node, StringBuilder files)
        {
            if (null == node)
                return;
            ILinkTreeBranch branch = node as ILinkTreeBranch;
            if (null != branch)
            {
                for (int i = 0; i < branch.GetChildCount(); i++)
                    AddFilePaths(branch.GetChild(i), files);
                return;
            }
            ILinkTreeLeaf leaf = node as ILinkTreeLeaf;
            IFileDescriptor file = null == leaf ? null : leaf.GetLink() as IFileDescriptor;
            if (null != file && !string.IsNullOrEmpty(file.GetPath()))
                files.AppendLine("\"" + file.GetPath() + "\"");
        }

        /// <summary>Sends the keyin as the user would type it.</summary>
        public static void keyInCommand(string keyin)
        {
            Session.Instance.Keyin(keyin);
        }

        /// <summary>Drawing title links need the detailing symbol properties: loads them; 0 when they are there.</summary>
        private static int loadDetailingSymbolEnabler()
        {
            return HostSession.ProcessKeyin("MDL SILENTLOAD DETAILINGSYMBOLS") ? 0 : 32768;
        }

        #endregion

        #region "Argument parsing"

        /// <summary>The words of a keyin's argument: separated by blanks, a word in double quotes may hold blanks.</summary>
        private static List<string> UtilSplitArguments(string stringIn)
        {
            List<string> words = new List<string>();
            if (null == stringIn)
                return words;
            StringBuilder word = null;
            bool quoted = false;
            foreach (char c in stringIn)
            {
                if ('"' == c)
                {
                    quoted = !quoted;
                    if (null == word)
                        word = new StringBuilder();
                }
                else if (!quoted && char.IsWhiteSpace(c))
                {
                    if (null != word)
                        words.Add(word.ToString());
                    word = null;
                }
                else
                {
                    if (null == word)
                        word = new StringBuilder();
                    word.Append(c);
                }
            }
            if (null != word)
                words.Add(word.ToString());
            return words;
        }

        /// <summary>"[file] name": the named link set (of the file, when one is given); with no argument the one selected in the manage dialog.</summary>
        public static ILinkTreeSpec projectTreeFromKeyin(string stringIn)
        {
            List<string> words = UtilSplitArguments(stringIn);
            if (2 <= words.Count)
            {
                ILinkTreeSpec spec = DesignLinks.GetManager().FindProjectTree(words[1], words[0]);
                if (null != spec)
                    return spec;
                return projectTreeFromName(words[1]);
            }
            return projectTreeFromName(0 == words.Count ? null : words[0]);
        }

        /// <summary>"name [newName]": the named link set and the second name, null when not given.</summary>
        public static ILinkTreeSpec projectTreeFromKeyin(ref string nameOut, ref string newNameOut, string stringIn)
        {
            List<string> words = UtilSplitArguments(stringIn);
            nameOut = 0 < words.Count ? words[0] : null;
            newNameOut = 1 < words.Count ? words[1] : null;
            return projectTreeFromName(nameOut);
        }

        /// <summary>Monikers of the named files (folders with foldersIn), relative names taken from the active file's folder; null when none is named.</summary>
        private static MSBaseMonikerList parseFileListArgument(string stringIn, bool foldersIn)
        {
            List<string> words = UtilSplitArguments(stringIn);
            if (0 == words.Count)
                return null;
            MSDocumentManager manager = MSDocumentManager.GetInstance();
            string activeFile = Session.Instance.GetActiveFileName();
            string basePath = string.IsNullOrEmpty(activeFile) ? Directory.GetCurrentDirectory() : Path.GetDirectoryName(activeFile);
            MSBaseMonikerList list = manager.CreateMSBaseMonikerList();
            foreach (string word in words)
            {
                string path = Path.IsPathRooted(word) ? word : Path.Combine(basePath, word);
                if (foldersIn)
                    list.Add(manager.MonikerFromFolderName(path, basePath, null));
                else
                    list.Add(manager.MonikerFromFileName(path, basePath, null));
            }
            return list;
        }

        /// <summary>
        /// "linkSet[\folder...] [file]" or "linkSet \folder [file]": the link set, the folder's path in it ("\a\b") and
        /// the file holding the set; the link set stays null when not given.
        /// </summary>
        public static void parseLinkLinkSetArguments(ref string linkSetName, ref string folderName, ref string fileName, string stringIn)
        {
            List<string> words = UtilSplitArguments(stringIn);
            linkSetName = null;
            folderName = null;
            fileName = null;
            if (0 == words.Count)
                return;
            int next = 1;
            int separator = words[0].IndexOf('\\');
            linkSetName = separator < 0 ? words[0] : words[0].Substring(0, separator);
            if (0 <= separator)
                folderName = words[0].Substring(separator);
            else if (1 < words.Count && words[1].StartsWith("\\"))
                folderName = words[next++];
            if (next < words.Count)
                fileName = words[next];
            if (0 == linkSetName.Length)
                linkSetName = null;
        }

        /// <summary>"file bookmark [number]"; 0 when file and bookmark are given.</summary>
        private static int parseBookmarkLinkArgument(ref string linkTarget, ref string bookmark, ref int match, string stringIn)
        {
            List<string> words = UtilSplitArguments(stringIn);
            if (2 > words.Count)
                return 32768;
            linkTarget = words[0];
            bookmark = words[1];
            if (2 < words.Count && !int.TryParse(words[2], out match))
                return 32768;
            return 0;
        }

        /// <summary>"file sheet"; 0 when both are given.</summary>
        private static int parseExcelSheetLinkArgument(ref string fileName, ref string sheetName, string stringIn)
        {
            List<string> words = UtilSplitArguments(stringIn);
            if (2 > words.Count)
                return 32768;
            fileName = words[0];
            sheetName = words[1];
            return 0;
        }

        /// <summary>"file model region"; 0 when all three are given.</summary>
        private static int parseDGNRegionLinkArgument(ref string fileName, ref string modelName, ref string regionName, string stringIn)
        {
            List<string> words = UtilSplitArguments(stringIn);
            if (3 > words.Count)
                return 32768;
            fileName = words[0];
            modelName = words[1];
            regionName = words[2];
            return 0;
        }

        /// <summary>"file model"; 0 when both are given.</summary>
        private static int parseModelLinkArgument(ref string fileName, ref string modelName, string stringIn)
        {
            List<string> words = UtilSplitArguments(stringIn);
            if (2 > words.Count)
                return 32768;
            fileName = words[0];
            modelName = words[1];
            return 0;
        }

        #endregion

        #region "Element links"

        /// <summary>
        /// The link tree of each selected element takes a copy of the links of the given tree's root; the elements'
        /// trees are kept by the link manager. A message tells when no element is selected.
        /// </summary>
        private static void UtilAddLinksToSelectedElements(ILinkTree sourceTree)
        {
            if (null == sourceTree || null == sourceTree.GetRoot())
                return;
            IList<Bentley.Internal.MicroStation.Elements.Element> elements = SelectionSet.Elements;
            if (0 == elements.Count)
            {
                DesignLinksApp.ShowMessage(mdlMessageBoxIcon.Error, "ERROR_NoElementSelected");
                return;
            }
            ILinkManager manager = DesignLinks.GetManager();
            ILinkTreeBranch sourceRoot = sourceTree.GetRoot();
            foreach (Bentley.Internal.MicroStation.Elements.Element element in elements)
            {
                ILinkTree elementTree = manager.GetElementLinkTree(element.ElementId, true);
                for (int i = 0; i < sourceRoot.GetChildCount(); i++)
                {
                    ILinkTreeLeaf leaf = sourceRoot.GetChild(i) as ILinkTreeLeaf;
                    if (null == leaf || LinkToElement.FindLink(leaf, elementTree))
                        continue;
                    ILinkTreeNode copy = leaf.Copy(elementTree.GetTreeSpec());
                    copy.SetName(elementTree.GetRoot().GetUniqueChildName(leaf.GetName()));
                    elementTree.GetRoot().AddChild(copy, -1);
                }
            }
        }

        /// <summary>The links of the nodes selected in the panel go on the selected elements, when the first may.</summary>
        public static void command_LinksAddElementBySelectedNodes(string stringIn)
        {
            ILinkTree linkTree = DesignLinksApp.Get().ProjectTree;
            if (null == linkTree)
            {
                DesignLinksApp.ShowMessage(mdlMessageBoxIcon.Error, "ERROR_LinkSetNotActive");
                return;
            }
            List<NavigatorNode> selectedNodes = DesignLinksApp.Get().GetSelectedNodes(linkTree.GetTypeKey());
            if (null == selectedNodes || 0 == selectedNodes.Count)
                return;
            CommandAllowedContext context = new CommandAllowedContext(selectedNodes[0]);
            if (!context.IsCommandAllowed("LINKS ADD ELEMENT BYSELECTEDNODES"))
                return;

            ILinkTree tree = DesignLinks.CreateLinkTreeFromMonikers(null);
            foreach (NavigatorNode selected in selectedNodes)
            {
                ILinkTreeLeaf leaf = DesignLinksApp.UtilNodeDataFromNavNode(selected) as ILinkTreeLeaf;
                if (null != leaf)
                    tree.GetRoot().AddChild(leaf.Copy(tree.GetTreeSpec()), -1);
            }
            UtilAddLinksToSelectedElements(tree);
        }

        /// <summary>"file ...": links to the files on the selected elements.</summary>
        public static void command_ElementCreateLink(string stringIn)
        {
            ILinkTree tree = parseFileLinkArgument(stringIn, false);
            if (null != tree)
                UtilAddLinksToSelectedElements(tree);
        }

        /// <summary>"folder ...": links to the folders on the selected elements.</summary>
        public static void command_ElementCreateFileLink(string stringIn)
        {
            ILinkTree tree = parseFileLinkArgument(stringIn, true);
            if (null != tree)
                UtilAddLinksToSelectedElements(tree);
        }

        /// <summary>An address link (kind 2: internet address, 1: keyin) on the selected elements.</summary>
        private static void elementCreateAddressLink(string stringIn, int addressKind)
        {
            if (string.IsNullOrEmpty(stringIn))
                return;
            ILinkTree tree = DesignLinks.CreateLinkTreeFromMonikers(null);
            string address = (1 == addressKind ? "ustnkeyin:" : "") + stringIn.Trim();
            if (null != UtilCreateURLLink(tree, address))
                UtilAddLinksToSelectedElements(tree);
        }

        /// <summary>"file model region": a region link on the selected elements.</summary>
        public static void command_ElementCreateLinkDGNRegion(string stringIn, RegionType regionType)
        {
            string fileName = null, modelName = null, regionName = null, monikerString = null, shortName = null;
            if (0 != parseDGNRegionLinkArgument(ref fileName, ref modelName, ref regionName, stringIn))
                return;
            ILinkTree tree = DesignLinks.CreateLinkTreeFromMonikers(null);
            if (0 != GetMonikerStringFromFullPath(ref monikerString, ref shortName, fileName, tree))
                return;
            if (null != UtilCreateRegionLink2(tree, monikerString, modelName, regionName, regionType))
                UtilAddLinksToSelectedElements(tree);
        }

        /// <summary>"file bookmark [number]": a heading or bookmark link on the selected elements.</summary>
        public static void command_ElementCreateLinkWordRegion(string stringIn, WordRegionType wordRegionTypeIn)
        {
            string linkTarget = null, bookmark = null, monikerString = null, fileName = null;
            int sequenceNumber = 0;
            if (0 != parseBookmarkLinkArgument(ref linkTarget, ref bookmark, ref sequenceNumber, stringIn))
                return;
            ILinkTree tree = DesignLinks.CreateLinkTreeFromMonikers(null);
            if (0 != GetMonikerStringFromFullPath(ref monikerString, ref fileName, linkTarget, tree))
                return;
            if (null != UtilCreateWordRegionLink(tree, fileName, monikerString, bookmark, wordRegionTypeIn, sequenceNumber))
                UtilAddLinksToSelectedElements(tree);
        }

        #endregion

        public partial class SelectLinksHandler
        {
            /// <summary>
            /// Puts the elements of the active model whose links (valid, invalid or any, by the mode) are on their
            /// link tree's root into the selection set, and tells how many were tested and selected.
            /// </summary>
            public void DoSelectLinks(SelectLinksMode mode)
            {
                SelectLinksContext context = new SelectLinksContext();
                context.mode = mode;
                ModelReference model = ModelReference.Active;
                ILinkManager manager = DesignLinks.GetManager();
                if (null != model)
                {
                    foreach (Bentley.Internal.MicroStation.Elements.Element element in model.GetElements())
                    {
                        context.numElementsTested++;
                        ILinkTree linkTree = manager.GetElementLinkTree(element.ElementId, false);
                        if (null == linkTree || 0 == linkTree.GetRoot().GetChildCount())
                            continue;
                        context.numElementsWithLinks++;
                        if ((0 != (mode & SelectLinksMode.Valid) && HasLinksByValidState(linkTree, true)) ||
                            (0 != (mode & SelectLinksMode.Invalid) && HasLinksByValidState(linkTree, false)))
                        {
                            SelectionSet.Add(element);
                            context.numElementsSelected++;
                        }
                    }
                }
                DesignLinksApp.Get().MessageCenter.ShowInfoMessage(string.Format(DesignLinksApp.GetResourceString("INFO_LinksSelected"), context.numElementsSelected, context.numElementsWithLinks, context.numElementsTested), null, false);
            }
        }

        public partial class DocumentsWithLinksByModel
        {
            /// <summary>Closes every document the links were grouped by (saving and putting back as each needs).</summary>
            private void ReleaseDocuments()
            {
                foreach (DocumentWithLinksByModel document in Values)
                    document.Close(null);
                foreach (MSDocumentMoniker moniker in Keys)
                    moniker.Dispose();
                Clear();
            }
        }
    }
}
