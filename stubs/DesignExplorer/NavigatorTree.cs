// Stand-in for the UI control library (design-explorer framework's tree): the tree a provider fills, with its
// selection of nodes and its events, shown in a WinForms TreeView whose nodes are filled as they are expanded.
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.DesignExplorer;

namespace Bentley.UI.Controls.WinForms
{
    public class NavigatorTree
    {
        private readonly NamedImageList m_namedImageList = new NamedImageList ();
        private readonly List<NavigatorNode> m_selection = new List<NavigatorNode> ();
        private readonly INavigatorTreeProvider m_provider;
        private NavigatorNode m_root;
        public bool IgnoreSelectStateChange;
        public bool AllowEdit;
        public NavigatorNode EditedNode;
        public bool RebuildSelectionOnReload = true;
        public bool RebuildExpansionOnReload = true;
        public bool IsRootNodeInvisible;
        public NavigatorTreeViewType ViewType;
        private MultiSelectTreeView m_treeView;

        public event NavigatorTreeEventHandler RefreshTreeNode;
        public event NavigatorTreeEventHandler SelectChanged;
        public event NavigatorTreeEventHandler SelectClear;
        public event NavigatorTreeEventHandler SelectRemove;
        public event NavigatorTreeEventHandler SelectAdd;
        public event NavigatorTreeEventHandler SelectChanging;
        /// <summary>Raised with the nodes about to be shown under a node.</summary>
        public event NavigatorTreeEventHandler RegisterNode;
        public event NavigatorTreeEventHandler ExpandNode;
        public event NavigatorTreeEventHandler CollapseNode;
        /// <summary>Raised after Reload dropped the nodes.</summary>
        public event NavigatorTreeEventHandler ReloadTree;
        /// <summary>Refresh only the nodes' text and images (no refill); kept for the tree's owner to set.</summary>
        public bool QuickRefresh = true;
        /// <summary>Children are shown sorted by their sort priority and name.</summary>
        public bool SortChildren;

        public NavigatorTree (INavigatorTreeProvider provider)
        {
            m_provider = provider;
            provider.NavigatorTree = this;
        }

        public NamedImageList NamedImageList { get { return m_namedImageList; } }

        public NavigatorNode Root
        {
            get
            {
                if (null == m_root)
                    m_root = m_provider.CreateRoot ();
                return m_root;
            }
        }

        /// <summary>Drops the nodes; the root is made again on next use.</summary>
        public void Reload ()
        {
            m_root = null;
            ClearSelection ();
            if (null != m_treeView)
                Populate ();
            Raise (ReloadTree, (NavigatorNode)null);
        }

        /// <summary>Drops the nodes and the selection without making the root again.</summary>
        public void Unload ()
        {
            m_root = null;
            m_selection.Clear ();
            if (null != m_treeView)
                m_treeView.Nodes.Clear ();
        }

        /// <summary>The TreeView showing the nodes; made and filled from the root on first use.</summary>
        public MultiSelectTreeView TreeView
        {
            get
            {
                if (null == m_treeView)
                {
                    m_treeView = new MultiSelectTreeView ();
                    m_treeView.HideSelection = false;
                    m_treeView.ImageList = m_namedImageList.ImageList;
                    m_treeView.BeforeExpand += delegate (object sender, TreeViewCancelEventArgs e) { FillTreeNode (e.Node); };
                    m_treeView.AfterSelect += OnAfterSelect;
                    m_treeView.AfterLabelEdit += OnAfterLabelEdit;
                    m_treeView.AfterCollapse += delegate (object sender, TreeViewEventArgs e) { Raise (CollapseNode, e.Node.Tag as NavigatorNode); };
                    Populate ();
                }
                return m_treeView;
            }
        }

        public Control WinformsControl
        {
            get { return TreeView; }
        }

        internal void DisposeTreeView ()
        {
            if (null != m_treeView)
                m_treeView.Dispose ();
            m_treeView = null;
        }

        private void Populate ()
        {
            m_treeView.Nodes.Clear ();
            NavigatorNode root = Root;
            if (null == root)
                return;
            if (IsRootNodeInvisible || NavigatorTreeViewType.Flat == ViewType)
                AddTreeNodes (m_treeView.Nodes, root.Children);
            else
                m_treeView.Nodes.Add (CreateTreeNode (root));
        }

        private void AddTreeNodes (TreeNodeCollection treeNodes, List<NavigatorNode> nodes)
        {
            if (null == nodes || 0 == nodes.Count)
                return;
            Raise (RegisterNode, new NavigatorTreeEventArgs (new List<NavigatorNode> (nodes)));
            foreach (NavigatorNode node in nodes)
                treeNodes.Add (CreateTreeNode (node));
        }

        private TreeNode CreateTreeNode (NavigatorNode node)
        {
            TreeNode treeNode = new TreeNode (node.Name ?? "");
            treeNode.Tag = node;
            node.TreeNode = treeNode;
            IDisplayImageHandler imageHandler = node.DomainAdapter as IDisplayImageHandler;
            if (null != imageHandler)
            {
                treeNode.ImageIndex = imageHandler.GetImageIndex (node, ImageType.Normal);
                treeNode.SelectedImageIndex = imageHandler.GetImageIndex (node, ImageType.Selected);
            }
            IItemCheckedHandler checkedHandler = node.DomainAdapter as IItemCheckedHandler;
            if (null != checkedHandler)
                treeNode.Checked = checkedHandler.IsChecked (node);
            if (NavigatorTreeViewType.Flat != ViewType && node.CanHaveChildren)
                treeNode.Nodes.Add (new TreeNode ());
            return treeNode;
        }

        /// <summary>Puts the node's children in place of the empty node that stands for them until it is expanded.</summary>
        internal void FillTreeNode (TreeNode treeNode)
        {
            NavigatorNode node = treeNode.Tag as NavigatorNode;
            if (null == node || 1 != treeNode.Nodes.Count || null != treeNode.Nodes[0].Tag)
                return;
            treeNode.Nodes.Clear ();
            AddTreeNodes (treeNode.Nodes, node.Children);
            Raise (ExpandNode, node);
        }

        /// <summary>The node's TreeNode, its ancestors expanded to show it; null when the node is not in the tree.</summary>
        internal TreeNode ShowNode (NavigatorNode node)
        {
            TreeView treeView = TreeView;
            if (null == node.TreeNode || treeView != node.TreeNode.TreeView)
            {
                TreeNode parentTreeNode = null == node.Parent ? null : ShowNode (node.Parent);
                if (null != parentTreeNode)
                {
                    FillTreeNode (parentTreeNode);
                    parentTreeNode.Expand ();
                }
            }
            return null != node.TreeNode && treeView == node.TreeNode.TreeView ? node.TreeNode : null;
        }

        private void OnAfterSelect (object sender, TreeViewEventArgs e)
        {
            NavigatorNode node = null == e.Node ? null : e.Node.Tag as NavigatorNode;
            if (IgnoreSelectStateChange || null == node)
                return;
            ClearSelection ();
            AddNavigatorNodeToSelection (node);
        }

        private void OnAfterLabelEdit (object sender, NodeLabelEditEventArgs e)
        {
            NavigatorNode node = e.Node.Tag as NavigatorNode;
            EditedNode = null;
            ISetNameHandler handler = null == node ? null : node.DomainAdapter as ISetNameHandler;
            if (null == e.Label || null == handler || 0 != handler.SetName (node, e.Label))
                e.CancelEdit = true;
        }

        /// <summary>Puts the node under the parent at the index (-1: at the end) and shows it if the parent's children are shown.</summary>
        public void AddNavigatorNode (object sender, NavigatorNode parent, NavigatorNode node, int index)
        {
            if (null == node)
                return;
            node.Parent = parent;
            if (null != parent && parent.AreChildrenFilled)
            {
                List<NavigatorNode> children = parent.Children;
                children.Insert (index < 0 || index > children.Count ? children.Count : index, node);
            }
            if (null == m_treeView)
                return;
            TreeNodeCollection treeNodes = null;
            if (null == parent || (parent == m_root && (IsRootNodeInvisible || NavigatorTreeViewType.Flat == ViewType)))
                treeNodes = m_treeView.Nodes;
            else if (null != parent.TreeNode && m_treeView == parent.TreeNode.TreeView && !(1 == parent.TreeNode.Nodes.Count && null == parent.TreeNode.Nodes[0].Tag))
                treeNodes = parent.TreeNode.Nodes;
            if (null == treeNodes)
                return;
            Raise (RegisterNode, new NavigatorTreeEventArgs (node));
            treeNodes.Insert (index < 0 || index > treeNodes.Count ? treeNodes.Count : index, CreateTreeNode (node));
        }

        public void AddNavigatorNode (NavigatorNode parent, NavigatorNode node, int index)
        {
            AddNavigatorNode (null, parent, node, index);
        }

        public void AddNavigatorNodesToSelectionRaw (List<NavigatorNode> nodes)
        {
            foreach (NavigatorNode node in nodes)
                AddNavigatorNodeToSelectionRaw (node);
        }

        /// <summary>Shows the nodes' names and images again.</summary>
        public void Refresh (object refreshProperties)
        {
            if (null != m_treeView)
                RefreshTreeNodes (m_treeView.Nodes);
        }

        private void RefreshTreeNodes (TreeNodeCollection treeNodes)
        {
            foreach (TreeNode treeNode in treeNodes)
            {
                NavigatorNode node = treeNode.Tag as NavigatorNode;
                if (null == node)
                    continue;
                treeNode.Text = node.Name ?? "";
                IDisplayImageHandler imageHandler = node.DomainAdapter as IDisplayImageHandler;
                if (null != imageHandler)
                    treeNode.ImageIndex = imageHandler.GetImageIndex (node, ImageType.Normal);
                RefreshTreeNodes (treeNode.Nodes);
            }
        }

        public void RemoveNavigatorNodes (List<NavigatorNode> nodes)
        {
            foreach (NavigatorNode node in nodes)
                RemoveNavigatorNode (node);
        }

        public void SetSelection (List<NavigatorNode> nodes)
        {
            ClearSelection ();
            AddNavigatorNodesToSelection (nodes);
        }

        /// <summary>Adds the node to the selection without raising the selection events.</summary>
        public void AddNavigatorNodeToSelectionRaw (NavigatorNode node)
        {
            if (!m_selection.Contains (node))
                m_selection.Add (node);
        }

        public NavigatorNode RootNavigatorNode
        {
            get { return Root; }
        }

        public void AddNavigatorNodesToSelection (List<NavigatorNode> nodes)
        {
            foreach (NavigatorNode node in nodes)
                AddNavigatorNodeToSelection (node);
        }

        /// <summary>Takes the node out of its parent's children and out of the selection.</summary>
        public void RemoveNavigatorNode (NavigatorNode node)
        {
            if (null != node.Parent && node.Parent.AreChildrenFilled)
                node.Parent.Children.Remove (node);
            if (null != node.TreeNode)
                node.TreeNode.Remove ();
            RemoveNavigatorNodeFromSelection (node);
        }

        /// <summary>Separates the names of a node's path (see GetNavigatorNodeByPathName).</summary>
        public char PathDelimiter = '\\';

        /// <summary>The node whose path (names joined by PathDelimiter, from the root or from its children) is
        /// pathName; null when none. Children are filled on the way down; autoExpandAncestors expands them.</summary>
        public NavigatorNode GetNavigatorNodeByPathName (string pathName, bool autoExpandAncestors)
        {
            if (null == pathName || null == Root)
                return null;
            string[] names = pathName.Split (PathDelimiter);
            int first = names[0] == Root.Name && (1 < names.Length || null == Root.Children.Find (n => n.Name == names[0])) ? 1 : 0;
            NavigatorNode node = Root;
            for (int i = first; i < names.Length && null != node; i++)
            {
                if (autoExpandAncestors)
                    node.Expand ();
                node = null == node.Children ? null : node.Children.Find (n => n.Name == names[i]);
            }
            return node;
        }

        public List<NavigatorNode> GetSelectedNavigatorNodes ()
        {
            return new List<NavigatorNode> (m_selection);
        }

        public void AddNavigatorNodeToSelection (NavigatorNode node)
        {
            if (m_selection.Contains (node))
                return;
            Raise (SelectChanging, node);
            m_selection.Add (node);
            Raise (SelectAdd, node);
            Raise (SelectChanged, node);
        }

        public void RemoveNavigatorNodeFromSelection (NavigatorNode node)
        {
            if (m_selection.Remove (node))
                Raise (SelectRemove, node);
        }

        /// <summary>Clears the selection (the tree keeps no selection history of its own).</summary>
        public void ClearSelectionWithHistory ()
        {
            ClearSelection ();
        }

        /// <summary>The nodes whose children are shown expanded, parents before children.</summary>
        public List<NavigatorNode> GetExpandedNavigatorNodes ()
        {
            List<NavigatorNode> expanded = new List<NavigatorNode> ();
            if (null != m_root)
                AddExpanded (m_root, expanded);
            return expanded;
        }

        private static void AddExpanded (NavigatorNode node, List<NavigatorNode> expanded)
        {
            if (!node.IsExpanded || !node.AreChildrenFilled)
                return;
            expanded.Add (node);
            foreach (NavigatorNode child in node.Children)
                AddExpanded (child, expanded);
        }

        /// <summary>Shows the nodes' names and images again.</summary>
        public void RedrawNavigatorNodes (List<NavigatorNode> nodes)
        {
            foreach (NavigatorNode node in nodes)
            {
                if (null != node.TreeNode)
                    node.TreeNode.Text = node.Name ?? "";
                OnNodeRefreshed (node);
            }
        }

        public void ClearSelection ()
        {
            m_selection.Clear ();
            Raise (SelectClear, (NavigatorNode)null);
        }

        public void OnNodeRefreshed (NavigatorNode node)
        {
            Raise (RefreshTreeNode, node);
        }

        private void Raise (NavigatorTreeEventHandler handler, NavigatorNode node)
        {
            Raise (handler, new NavigatorTreeEventArgs (node));
        }

        private void Raise (NavigatorTreeEventHandler handler, NavigatorTreeEventArgs args)
        {
            if (null != handler)
                handler (this, args);
        }
    }
}
