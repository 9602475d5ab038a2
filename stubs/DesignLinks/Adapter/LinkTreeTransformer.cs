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
