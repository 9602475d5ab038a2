// Stand-in for the UI control library (design-explorer framework's tree): the tree a provider fills, with its
// selection of nodes and its events.
using System.Collections.Generic;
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

        public event NavigatorTreeEventHandler RefreshTreeNode;
        public event NavigatorTreeEventHandler SelectChanged;
        public event NavigatorTreeEventHandler SelectClear;
        public event NavigatorTreeEventHandler SelectRemove;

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
            RemoveNavigatorNodeFromSelection (node);
        }

        public List<NavigatorNode> GetSelectedNavigatorNodes ()
        {
            return new List<NavigatorNode> (m_selection);
        }

        public void AddNavigatorNodeToSelection (NavigatorNode node)
        {
            if (m_selection.Contains (node))
                return;
            m_selection.Add (node);
            Raise (SelectChanged, node);
        }

        public void RemoveNavigatorNodeFromSelection (NavigatorNode node)
        {
            if (m_selection.Remove (node))
                Raise (SelectRemove, node);
        }

        public void ClearSelection ()
        {
            m_selection.Clear ();
            Raise (SelectClear, null);
        }

        public void OnNodeRefreshed (NavigatorNode node)
        {
            Raise (RefreshTreeNode, node);
        }

        private void Raise (NavigatorTreeEventHandler handler, NavigatorNode node)
        {
            if (null != handler)
                handler (this, new NavigatorTreeEventArgs (node));
        }
    }
}
