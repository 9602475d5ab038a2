// Stand-in for the design-links framework: a node of a link tree holding a link set and its children in order.
using System.Collections.Generic;

namespace Bentley.DesignLinks
{
    public class LinkTreeBranch : LinkTreeNode, ILinkTreeBranch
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

        public int AddChild (ILinkTreeNode child, int index)
        {
            int held = m_children.IndexOf (child);
            if (-1 != held)
            {
                m_children.RemoveAt (held);
                if (held < index)
                    index--;
            }
            if (index < 0 || index > m_children.Count)
                index = m_children.Count;
            m_children.Insert (index, child);
            LinkTreeNode node = child as LinkTreeNode;
            if (null != node)
                node.JoinTree (GetTree (), this);
            return 0;
        }

        internal override void JoinTree (ILinkTree tree, ILinkTreeBranch parent)
        {
            bool joins = null == GetTree ();
            base.JoinTree (tree, parent);
            if (joins && null != tree)
                foreach (ILinkTreeNode child in m_children)
                {
                    LinkTreeNode node = child as LinkTreeNode;
                    if (null != node)
                        node.JoinTree (tree, this);
                }
        }

        public int FindChildIndex (ILinkTreeNode child)
        {
            return m_children.IndexOf (child);
        }

        public int DropChild (int index)
        {
            if (index < 0 || index >= m_children.Count)
                return -1;
            LinkTreeNode node = m_children[index] as LinkTreeNode;
            if (null != node && this == node.Parent)
                node.Detach ();
            m_children.RemoveAt (index);
            return 0;
        }

        public ILinkTreeNode DeepCopy (ILinkTreeSpec spec)
        {
            ILinkTreeBranch copy = (ILinkTreeBranch)Copy (spec);
            foreach (ILinkTreeNode child in m_children)
            {
                ILinkTreeBranch branch = child as ILinkTreeBranch;
                copy.AddChild (null == branch ? child.Copy (spec) : branch.DeepCopy (spec), -1);
            }
            return copy;
        }

        public string GetUniqueChildName (string name)
        {
            string unique = name;
            for (int n = 2; m_children.Exists (c => string.Equals (c.GetName (), unique, System.StringComparison.OrdinalIgnoreCase)); n++)
                unique = string.Format ("{0} ({1})", name, n);
            return unique;
        }
    }
}
