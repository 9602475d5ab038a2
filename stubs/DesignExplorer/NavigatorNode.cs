// Stand-in for the design-explorer framework: a node of a navigator tree. Its domain adapter (the part's Nav*
// object) answers the handler interfaces it implements; children are asked for on first use and kept.
using System.Collections.Generic;
using Bentley.UI.Controls.WinForms;

namespace Bentley.DesignExplorer
{
    public class NavigatorNode
    {
        private readonly INavigatorTreeProvider m_provider;
        private readonly object m_domainAdapter;
        private List<NavigatorNode> m_children;
        private int m_sortPriority;
        public NavigatorNode Parent;
        public NavigatorNode PrimaryNode;
        public bool SortChildrenOfNode;
        public bool SortChildrenOnExpand;
        public bool UnfillChildrenOnCollapse;
        public NavigatorOrganizeStyle OrganizeStyle;
        public string OrganizePropertyName;

        /// <summary>A grouping node the organizer made, standing for no object of its own.</summary>
        public bool IsOrganizer;
        /// <summary>A second domain adapter whose children are shown under the node (see ProxyChildHints).</summary>
        public object ProxyDomainAdapter;
        public ProxyHints ProxyChildHints;
        public System.Windows.Forms.TreeNode TreeNode;

        public NavigatorNode (INavigatorTreeProvider provider, object domainAdapter)
        {
            m_provider = provider;
            m_domainAdapter = domainAdapter;
            if (null != provider)
                provider.RegisterNode (this);
        }

        public INavigatorTreeProvider Provider { get { return m_provider; } }
        public object DomainAdapter { get { return m_domainAdapter; } }
        public NavigatorTree NavigatorTree { get { return null == m_provider ? null : m_provider.NavigatorTree; } }

        public object DomainObject
        {
            get
            {
                IDomainObjectHandler handler = m_domainAdapter as IDomainObjectHandler;
                return null == handler ? null : handler.GetDomainObject (this);
            }
        }

        public string Name
        {
            get
            {
                IGetNameHandler handler = m_domainAdapter as IGetNameHandler;
                return null == handler ? null : handler.GetName (this);
            }
        }

        public int SortPriority { get { return m_sortPriority; } }

        /// <summary>The same, for the unsigned priorities callers keep.</summary>
        public void SetSortPriority (uint priority)
        {
            SetSortPriority ((int) priority);
        }

        public void SetSortPriority (int priority)
        {
            m_sortPriority = priority;
        }

        public bool AreChildrenFilled { get { return null != m_children; } }

        /// <summary>The property instances the domain adapter's property generator gives; empty when it has none.</summary>
        public Bentley.ECObjects.Instance.ECInstanceList PropertyList
        {
            get
            {
                IPropertyGenerator generator = m_domainAdapter as IPropertyGenerator;
                Bentley.ECObjects.Instance.ECInstanceList list = null == generator ? null : generator.GetPropertyList (this);
                return list ?? new Bentley.ECObjects.Instance.ECInstanceList ();
            }
        }

        /// <summary>The children, asked of the domain adapter on first use.</summary>
        public List<NavigatorNode> Children
        {
            get
            {
                if (null == m_children)
                    FillChildren ();
                return m_children;
            }
        }

        public int ChildCount { get { return null == Children ? 0 : m_children.Count; } }

        /// <summary>The index-th child; null past the last.</summary>
        public NavigatorNode GetChild (int index)
        {
            return index >= 0 && index < ChildCount ? m_children[index] : null;
        }

        public bool IsSelected
        {
            get { return null != NavigatorTree && NavigatorTree.GetSelectedNavigatorNodes ().Contains (this); }
        }

        public int IndexUnderParent { get { return null == Parent ? -1 : Parent.Children.IndexOf (this); } }

        public bool IsBeingEdited ()
        {
            return null != NavigatorTree && NavigatorTree.EditedNode == this;
        }

        /// <summary>True when the domain adapter or the proxy domain adapter can give the node children.</summary>
        internal bool CanHaveChildren
        {
            get
            {
                IChildHandler handler = m_domainAdapter as IChildHandler;
                IChildHandler proxyHandler = ProxyDomainAdapter as IChildHandler;
                return (null != handler && handler.CanHaveChildren (this)) || (null != proxyHandler && proxyHandler.CanHaveChildren (this));
            }
        }

        /// <summary>Fills the children from the domain adapter (and the proxy domain adapter) unless they are filled.</summary>
        public void FillChildren ()
        {
            if (null != m_children)
                return;
            IChildHandler handler = ProxyHints.RemoveOriginalChildren == ProxyChildHints && null != ProxyDomainAdapter ? null : m_domainAdapter as IChildHandler;
            m_children = null == handler || !handler.CanHaveChildren (this) ? new List<NavigatorNode> () : handler.GetChildren (this, ChildrenType.All) ?? new List<NavigatorNode> ();
            IChildHandler proxyHandler = ProxyDomainAdapter as IChildHandler;
            if (null != proxyHandler && proxyHandler.CanHaveChildren (this))
                m_children.AddRange (proxyHandler.GetChildren (this, ChildrenType.All) ?? new List<NavigatorNode> ());
            foreach (NavigatorNode child in m_children)
                child.Parent = this;
            if (SortChildrenOfNode)
                m_children.Sort ((a, b) => a.m_sortPriority != b.m_sortPriority ? a.m_sortPriority.CompareTo (b.m_sortPriority) : string.Compare (a.Name, b.Name, System.StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>Forgets the children; they are asked for again on next use.</summary>
        /// <summary>Fills the children again.</summary>
        public void Reload ()
        {
            RefillChildren ();
        }

        public void RefillChildren ()
        {
            if (null != m_children)
                foreach (NavigatorNode child in m_children)
                    if (null != m_provider)
                        m_provider.DeregisterNode (child);
            m_children = null;
            if (null != TreeNode)
            {
                // A node expanded while it had no children reads as collapsed, yet shows what is added to it.
                bool expanded = TreeNode.IsExpanded || 0 == TreeNode.Nodes.Count;
                TreeNode.Nodes.Clear ();
                TreeNode.Nodes.Add (new System.Windows.Forms.TreeNode ());
                if (expanded && null != NavigatorTree)
                    NavigatorTree.FillTreeNode (TreeNode);
            }
        }

        /// <summary>Hilites the node's object when its domain adapter can.</summary>
        public NavigatorNode FirstChild { get { return GetChild (0); } }

        /// <summary>The node this one is shown under.</summary>
        public NavigatorNode EffectiveParent { get { return Parent; } }

        public bool IsExpanded { get { return null != TreeNode && TreeNode.IsExpanded; } }

        /// <summary>Shows the node's children in the tree.</summary>
        public void Expand ()
        {
            System.Windows.Forms.TreeNode treeNode = null == NavigatorTree ? null : NavigatorTree.ShowNode (this);
            if (null != treeNode)
            {
                NavigatorTree.FillTreeNode (treeNode);
                treeNode.Expand ();
            }
        }

        public void EnsureVisible ()
        {
            System.Windows.Forms.TreeNode treeNode = null == NavigatorTree ? null : NavigatorTree.ShowNode (this);
            if (null != treeNode)
                treeNode.EnsureVisible ();
        }

        /// <summary>Starts editing the node's name in the tree; the domain adapter's ISetNameHandler takes the new name.</summary>
        public void EditName ()
        {
            System.Windows.Forms.TreeNode treeNode = null == NavigatorTree ? null : NavigatorTree.ShowNode (this);
            if (null == treeNode)
                return;
            NavigatorTree.EditedNode = this;
            treeNode.TreeView.LabelEdit = true;
            treeNode.BeginEdit ();
        }

        public void HiliteDomainObject ()
        {
            IDomainObjectHiliteHandler handler = m_domainAdapter as IDomainObjectHiliteHandler;
            if (null != handler)
                handler.Hilite ();
        }

        public void DehiliteDomainObject ()
        {
            IDomainObjectHiliteHandler handler = m_domainAdapter as IDomainObjectHiliteHandler;
            if (null != handler)
                handler.Dehilite ();
        }

        public void Refresh ()
        {
            Refresh (false);
        }

        /// <summary>The names from the root down to this node, joined by the tree's path delimiter.</summary>
        public string PathName
        {
            get
            {
                char delimiter = null == NavigatorTree ? '\\' : NavigatorTree.PathDelimiter;
                return null == Parent ? Name : Parent.PathName + delimiter + Name;
            }
        }

        /// <summary>Sets a property of the node's domain object through its property handler, as text.</summary>
        public bool SetNativeECProperty (string propertyName, object value)
        {
            IPropertyHandler handler = m_domainAdapter as IPropertyHandler;
            return null != handler && handler.SetPropertyString (this, propertyName, System.Convert.ToString (value, System.Globalization.CultureInfo.InvariantCulture));
        }

        public virtual void Refresh (bool refreshPropertiesIn)
        {
            if (null != NavigatorTree)
                NavigatorTree.OnNodeRefreshed (this);
        }
    }
}
