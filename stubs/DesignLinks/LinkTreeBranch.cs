// Stand-in for the design-links framework: a node of a link tree holding a link set and its children in order.
using System.Collections.Generic;

namespace Bentley.DesignLinks
{
    public class LinkTreeBranch : LinkTreeLeaf, ILinkTreeBranch
    {
        private readonly List<ILinkTreeNode> m_children = new List<ILinkTreeNode> ();

        public LinkTreeBranch (ILinkTree tree, ILinkSet linkSet, ILinkHandler handler, ILinkTreeBranch parent)
            : base (tree, linkSet, handler, parent)
        {
        }

        public int GetChildCount ()
        {
            return m_children.Count;
        }

        public ILinkTreeNode GetChild (int index)
        {
            return m_children[index];
        }

        public void AddChild (ILinkTreeNode child, int index)
        {
            m_children.Insert (index, child);
        }
    }
}
