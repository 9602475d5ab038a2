// Stand-in for the design-links framework: walks a link tree depth first and applies every template whose match
// accepts a node.
using System.Collections.Generic;

namespace Bentley.DesignLinks.Adapter
{
    public class LinkTreeTransformer
    {
        private readonly List<KeyValuePair<ILinkTreeNodeMatch, ILinkTreeTemplate>> m_templates = new List<KeyValuePair<ILinkTreeNodeMatch, ILinkTreeTemplate>> ();

        public void AddTemplate (ILinkTreeNodeMatch match, ILinkTreeTemplate template)
        {
            m_templates.Add (new KeyValuePair<ILinkTreeNodeMatch, ILinkTreeTemplate> (match, template));
        }

        public void ApplyAll (ILinkTree tree)
        {
            if (null != tree && null != tree.GetRoot ())
                Apply (tree.GetRoot (), tree);
        }

        /// <summary>
        /// A copy of the tree without the nodes a template drops: a node some template's match accepts stays only
        /// when that template hands it back; the rest of the tree is copied as it is.
        /// </summary>
        public ILinkTree Apply (ILinkTree tree)
        {
            ILinkTree result = LinkTree.CopyOf (tree);
            if (null != result.GetRoot ())
                Prune (result.GetRoot (), result);
            return result;
        }

        private void Prune (ILinkTreeBranch branch, ILinkTree tree)
        {
            for (int i = branch.GetChildCount () - 1; i >= 0; i--)
            {
                ILinkTreeNode child = branch.GetChild (i);
                bool keep = true;
                foreach (KeyValuePair<ILinkTreeNodeMatch, ILinkTreeTemplate> entry in m_templates)
                {
                    if (!entry.Key.Match (child))
                        continue;
                    IEnumerator<ILinkTreeNode> kept = entry.Value.Apply (child, this, branch, tree);
                    keep = null != kept && kept.MoveNext ();
                    if (!keep)
                        break;
                }
                if (!keep)
                    branch.DropChild (i);
                else if (child is ILinkTreeBranch)
                    Prune ((ILinkTreeBranch)child, tree);
            }
        }

        private void Apply (ILinkTreeNode node, ILinkTree tree)
        {
            foreach (KeyValuePair<ILinkTreeNodeMatch, ILinkTreeTemplate> entry in m_templates)
                if (entry.Key.Match (node))
                    entry.Value.Apply (node, this, null, tree);
            ILinkTreeBranch branch = node as ILinkTreeBranch;
            if (null != branch)
                for (int i = 0; i < branch.GetChildCount (); i++)
                    Apply (branch.GetChild (i), tree);
        }
    }
}
