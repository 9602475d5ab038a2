// Stand-in for the design-links framework: what every node of a link tree keeps: its tree, parent, name, link (a link
// set for a branch), handler and properties.
namespace Bentley.DesignLinks
{
    public abstract class LinkTreeNode : ILinkTreeNode
    {
        private ILinkTree m_tree;
        private readonly ILink m_link;
        private readonly ILinkHandler m_handler;
        private string m_name;
        public ILinkTreeBranch Parent;

        protected LinkTreeNode (ILinkTree tree, ILink link, ILinkHandler handler, ILinkTreeBranch parent)
        {
            m_tree = tree;
            m_link = link;
            m_handler = handler;
            Parent = parent;
        }

        public ILinkTree GetTree ()
        {
            return m_tree;
        }

        /// <summary>A detached node joins the tree of the branch that takes it.</summary>
        internal virtual void JoinTree (ILinkTree tree, ILinkTreeBranch parent)
        {
            if (null == m_tree)
                m_tree = tree;
            if (null == Parent)
                Parent = parent;
        }

        internal void Detach ()
        {
            Parent = null;
        }

        public ILinkTreeBranch GetParent ()
        {
            return Parent;
        }

        public ILinkSet GetLinkSet ()
        {
            return m_link as ILinkSet;
        }

        public virtual ILinkTreeNode Copy (ILinkTreeSpec spec)
        {
            // A link of the stand-in is copied with the node, so that each node's link knows its own node.
            Link linkCopy = m_link is Link ? ((Link)m_link).CloneLink () : null;
            ILink link = null == linkCopy ? m_link : linkCopy;
            ILinkHandler handler = null == linkCopy ? m_handler : linkCopy.Handler;
            LinkTreeNode copy = link is ILinkSet ? new LinkTreeBranch (null, (ILinkSet)link, handler, null) : new LinkTreeLeaf (null, link, handler, null);
            if (null != linkCopy)
                linkCopy.SetTreeNode (copy);
            copy.m_name = m_name;
            if (null != m_properties)
                copy.m_properties = new System.Collections.Generic.Dictionary<string, string> (m_properties);
            return copy;
        }

        public ILink GetLink ()
        {
            return m_link;
        }

        public ILinkHandler GetHandler ()
        {
            return m_handler;
        }

        public string GetName ()
        {
            return m_name;
        }

        public int SetName (string name)
        {
            for (int i = 0; null != Parent && i < Parent.GetChildCount (); i++)
                if (this != Parent.GetChild (i) && name == Parent.GetChild (i).GetName ())
                    return -2202;
            m_name = name;
            return 0;
        }

        public string GetPropertyValue (string name)
        {
            string value;
            return null != m_properties && m_properties.TryGetValue (name, out value) ? value : null;
        }

        /// <summary>Sets the named property; null removes it.</summary>
        public void SetPropertyValue (string name, string value)
        {
            if (null == value)
            {
                if (null != m_properties)
                    m_properties.Remove (name);
                return;
            }
            if (null == m_properties)
                m_properties = new System.Collections.Generic.Dictionary<string, string> ();
            m_properties[name] = value;
        }

        private System.Collections.Generic.Dictionary<string, string> m_properties;

        public string GetPathName ()
        {
            return Bentley.DesignLinks.Adapter.LinkTree.GetFullPath (this);
        }
    }
}
