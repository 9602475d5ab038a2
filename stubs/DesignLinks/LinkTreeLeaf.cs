// Stand-in for the design-links framework: a node of a link tree holding one link (a branch also holds children).
namespace Bentley.DesignLinks
{
    public class LinkTreeLeaf : ILinkTreeLeaf
    {
        private ILinkTree m_tree;
        private readonly ILink m_link;
        private readonly ILinkHandler m_handler;
        private string m_name;
        public ILinkTreeBranch Parent;

        public LinkTreeLeaf (ILinkTree tree, ILink link, ILinkHandler handler, ILinkTreeBranch parent)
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
            LinkTreeLeaf copy = null == GetLinkSet () ? new LinkTreeLeaf (null, m_link, m_handler, null) : new LinkTreeBranch (null, GetLinkSet (), m_handler, null);
            copy.m_name = m_name;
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

        public void SetName (string name)
        {
            m_name = name;
        }

        public string GetPropertyValue (string name)
        {
            return null;
        }
    }
}
