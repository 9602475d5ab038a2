// Stand-in for the design-links framework: a template that hands each matched leaf's link to Collect.
using System.Collections.Generic;

namespace Bentley.DesignLinks.Adapter
{
    public abstract class LinkCollectorTemplate : ILinkTreeTemplate
    {
        public abstract IEnumerator<ILinkTreeNode> Collect (ILink link, LinkTreeTransformer transformer, ILinkTreeBranch proxyParent, ILinkTree treeProxy);

        public IEnumerator<ILinkTreeNode> Apply (ILinkTreeNode node, LinkTreeTransformer transformer, ILinkTreeBranch parentProxy, ILinkTree treeProxy)
        {
            ILinkTreeLeaf leaf = node as ILinkTreeLeaf;
            return null == leaf || null == leaf.GetLink () ? null : Collect (leaf.GetLink (), transformer, parentProxy, treeProxy);
        }
    }
}
