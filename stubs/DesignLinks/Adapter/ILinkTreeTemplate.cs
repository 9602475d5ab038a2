// Stand-in for the design-links framework: what a transformer does with a matched node; returns the proxy nodes
// it adds, or null for none.
using System.Collections.Generic;

namespace Bentley.DesignLinks.Adapter
{
    public interface ILinkTreeTemplate
    {
        IEnumerator<ILinkTreeNode> Apply (ILinkTreeNode node, LinkTreeTransformer transformer, ILinkTreeBranch parentProxy, ILinkTree treeProxy);
    }
}
