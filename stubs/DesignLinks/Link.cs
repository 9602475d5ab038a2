// Stand-in for the design-links framework: what every link keeps: its handler and the node that holds it.
namespace Bentley.DesignLinks
{
    public abstract class Link : ILink
    {
        private ILinkTreeNode m_treeNode;
        public readonly ILinkHandler Handler;

        protected Link ()
        {
            Handler = new LinkHandler (this);
            m_treeNode = new LinkTreeLeaf (null, this, Handler, null);
        }

        public ILinkTreeNode GetTreeNode ()
        {
            return m_treeNode;
        }

        public void SetTreeNode (ILinkTreeNode node)
        {
            m_treeNode = node;
        }

        public abstract string GetTypeKey ();
        public abstract bool IsTargetValid ();
    }
}
