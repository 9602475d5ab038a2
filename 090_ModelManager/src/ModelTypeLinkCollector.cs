using System;
using System.Collections.Generic;
using Bentley.DesignLinks;
using Bentley.DesignLinks.Adapter;

namespace ModelManager
{
    class ModelTypeLinkCollector : LinkCollectorTemplate
    {
        private Dictionary<string, IModelLink> m_collected;

        public ModelTypeLinkCollector()
        {
            m_collected = new Dictionary<string, IModelLink>();
        }

        /// <summary>
        /// Only one model per key is yielded, in dictionary order, not visiting order.
        /// </summary>
        public IEnumerator<IModelLink> Models { get { return m_collected.Values.GetEnumerator(); } }

        public override IEnumerator<ILinkTreeNode> Collect(ILink link, LinkTreeTransformer transformer, ILinkTreeBranch proxyParent, ILinkTree treeProxy)
        {
            IModelLink modelLink = link as IModelLink; // its a model node

            ILinkTree linkTree = modelLink.GetTreeNode().GetTree(); // attach root gives link to subtree
            // Bookmark subtrees already carry their data, so only links outside them are copied
            // out when their target is invalid.
            if(null == linkTree.GetBookmarkProviderNode() && ! modelLink.IsTargetValid())
            {   // if we are inside subtree constructed form BookmarkTree data, we don't need copy out
                DesignLinks.GetManager().CopyOutDocument(modelLink); 
            }
            
            // The key joins path and model name with "#" and is lower-cased, so a later link to
            // the same model differs only in case and replaces the earlier one.
            string modelname = modelLink.GetPath() + "#" + modelLink.GetModelName();
            m_collected[modelname.ToLower()] = modelLink;
            // Returning null adds no proxy nodes; the collector only records models.
            return null;
        }
    }
}
