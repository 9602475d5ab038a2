/*
 * Expands bookmark-provider folders found while a link tree is being transformed. Match accepts
 * only leaves whose link is a bookmark provider reporting a visible folder. Apply then loads that
 * provider's bookmark tree and passes it back to the transformer. The m_foldersSeen map lasts
 * across calls, so each folder identifier is expanded at most once per handler instance.
 */
using System.Collections.Generic;
using Bentley.DesignLinks;
using Bentley.DesignLinks.Adapter;

namespace ModelManager
{
    class VirtualFolderHandler : ILinkTreeTemplate, ILinkTreeNodeMatch
    {
        /// <summary>
        /// Keyed by bookmark tree identifier. Nothing in this class clears it, so its entries build
        /// up for the life of the handler.
        /// </summary>
        public readonly Dictionary<string, IBookmarkProvider> m_foldersSeen = new Dictionary<string, IBookmarkProvider>();


        #region ILinkTreeNodeMatch Members

        /// <summary>
        /// Returns false for a node that is not a leaf, a leaf with no link, or a link that is not
        /// a bookmark provider.
        /// </summary>
        public virtual bool Match(ILinkTreeNode node)
        {
            ILinkTreeLeaf leaf = node as ILinkTreeLeaf;
            if (null == leaf)
                return false;

            ILink link = leaf.GetLink();
            if (null == link)
                return false;
            IBookmarkProvider provider = link as IBookmarkProvider;
            if (null == provider)
                return false;
            return provider.IsBookmarkTreeVisibleFolder();
        }

        /// <summary>
        /// Casts without checking, so it relies on the node having passed Match first. It always
        /// returns null; its only output is the transformer being applied to the loaded tree.
        /// </summary>
        public virtual IEnumerator<ILinkTreeNode> Apply(ILinkTreeNode node, LinkTreeTransformer transformer, ILinkTreeBranch parentProxy, ILinkTree treeProxy)
        {
            ILink link = (node as ILinkTreeLeaf).GetLink();
            IBookmarkProvider provider = link as IBookmarkProvider;
            string identifier = provider.GetBookmarkTreeIdentifier();
            // A null identifier returns before anything is recorded, so such folders are never
            // deduplicated.
            if (null == identifier)
                return null;

            // when doing the depth first search we can easily find the same folders multiple times
            if (m_foldersSeen.ContainsKey(identifier))
                return null;
            // The identifier is recorded before the copy-out and the load. A folder whose load
            // returns null therefore still counts as seen and is not tried again.
            m_foldersSeen.Add(identifier, provider);

            if (! link.IsTargetValid())
            {// Remote httlink, need Ensure Document
                DesignLinks.GetManager().CopyOutDocument(link);
            }

            ILinkTree linkTree = provider.LoadBookmarkTree(); // we expect that the ModelManager tree is the only instance of BookmarkProvider interface
            if (null == linkTree)
                return null;
            // The whole loaded tree goes through the transformer, so visible folders nested inside
            // it reach Apply again. The seen check stops any repeats.
            transformer.ApplyAll(linkTree);

            return null;
        }
        #endregion
    }
}
