// Stand-in for the design-links framework: a node of a link tree holding one link (a branch also holds children).
namespace Bentley.DesignLinks
{
    public class LinkTreeLeaf : ILinkTreeLeaf
    {
        private readonly ILinkTree m_tree;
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
