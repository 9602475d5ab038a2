// Stand-in for the design-links framework: a template that keeps folders (link sets) and, when asked, links too.
using System.Collections.Generic;

namespace Bentley.DesignLinks.Adapter
{
    public class FolderLinkFilterTemplate : ILinkTreeTemplate
    {
        private readonly bool m_keepLinks;

        public FolderLinkFilterTemplate (bool keepLinks)
        {
            m_keepLinks = keepLinks;
        }

        public IEnumerator<ILinkTreeNode> Apply (ILinkTreeNode node, LinkTreeTransformer transformer, ILinkTreeBranch parentProxy, ILinkTree treeProxy)
        {
            List<ILinkTreeNode> kept = new List<ILinkTreeNode> ();
            if (node is ILinkTreeBranch || m_keepLinks)
                kept.Add (node);
            return kept.GetEnumerator ();
        }
    }
}
