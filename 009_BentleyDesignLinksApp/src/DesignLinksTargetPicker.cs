using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Bentley.DesignLinks;
using Bentley.DesignExplorer;
using Bentley.DesignExplorer.ElementExplorer;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Interop;

namespace Bentley.DesignLinksApp
{
    /// <summary>
    /// The picker of link targets: the host's file dialog, each picked file made a file link of a temporary tree
    /// whose nodes go back in the state's selectedNodesOut. Also reads the link data behind a panel node and puts
    /// bookmark proxies on the nodes of links that hold bookmarks.
    /// </summary>
    internal class DesignLinksTargetPicker
    {
        private TargetPickerState m_state;
        private DesignLinksApp m_app;

        public DesignLinksTargetPicker(TargetPickerState state, DesignLinksApp app)
        {
            m_state = state;
            m_app = app;
        }

        public DialogResult OpenDialog()
        {
            string defaultDir = MdlConfigVar.GetExpandedConfigVar(m_state.fileOpenDefaultDir);
            if (string.IsNullOrEmpty(defaultDir))
                defaultDir = m_state.fileOpenBasePath;
            MSDocumentOpenDialogParams dialogParams = new MSDocumentOpenDialogParams();
            FileListAttr attributes = FileListAttr.OpenDialog | (m_state.allowMultiSelect ? FileListAttr.MultipleSelect : FileListAttr.Default);
            dialogParams.SetDialogTitle(m_state.fileOpenDialogTitle);
            dialogParams.SetDefaultDir(defaultDir);
            dialogParams.SetOpenCreate(attributes);
            MSDocumentManager manager = MSDocumentManager.GetInstance();
            MSDocumentList documents = manager.OpenDocumentListEditDialog(dialogParams, null, attributes, m_state.fileOpenDefaultDir, defaultDir, MSDocumentOpenMode.ReadOnly);
            dialogParams.Dispose();
            if (null == documents || 0 == documents.GetCount())
                return DialogResult.Cancel;

            MSBaseMonikerList monikers = manager.CreateMSBaseMonikerList();
            for (int i = 0; i < documents.GetCount(); i++)
                monikers.Add(documents.GetEntry(i).GetMoniker());
            documents.Dispose();
            ILinkTree tree = Bentley.DesignLinks.DesignLinks.CreateLinkTreeFromMonikers(monikers);
            monikers.Dispose();

            ILinkTreeBranch root = tree.GetRoot();
            m_state.selectedNodesOut = new ArrayList();
            for (int i = 0; i < root.GetChildCount(); i++)
                m_state.selectedNodesOut.Add(root.GetChild(i));
            return DialogResult.OK;
        }

        /// <summary>
        /// The link tree node a panel node shows (the root for a tree header), with its link or link set and the key
        /// of its tree; null for a node of no link tree. The node belongs to its tree, so removeTree is false.
        /// </summary>
        public static ILinkTreeNode UtilNodeDataFromNavNode(ref ILink link, ref ILinkSet linkSet, ref bool removeTree, ref LinkTreeKey key, NavigatorNode navNode)
        {
            removeTree = false;
            if (null == navNode)
                return null;
            ILinkTreeNode nodeData = null;
            NavDgnLinkNode linkNode = navNode.DomainAdapter as NavDgnLinkNode;
            if (null != linkNode)
                nodeData = linkNode.LinkTreeNode;
            else
            {
                NavDgnLinkHeader header = navNode.DomainAdapter as NavDgnLinkHeader;
                if (null != header && null != header.LinkTree)
                    nodeData = header.LinkTree.GetRoot();
            }
            if (null == nodeData)
                return null;
            link = nodeData.GetLink();
            linkSet = nodeData.GetLinkSet();
            ILinkTree tree = nodeData.GetTree();
            if (null != tree)
                key = tree.GetTypeKey();
            return nodeData;
        }

        /// <summary>Nodes of links that hold a visible bookmark tree get a header proxy that shows it.</summary>
        public static void InstallBookmarkProxies(List<NavigatorNode> nodes)
        {
            if (null == nodes)
                return;
            foreach (NavigatorNode node in nodes)
            {
                NavDgnLinkLeaf leaf = node.DomainAdapter as NavDgnLinkLeaf;
                IBookmarkProvider provider = null == leaf || null == leaf.TreeLeaf ? null : leaf.TreeLeaf.GetLink() as IBookmarkProvider;
                if (null != provider && null == node.ProxyDomainAdapter && provider.IsBookmarkTreeVisibleFolder())
                    node.ProxyDomainAdapter = new NavDgnLinkHeader(provider, false);
            }
        }
    }
}
