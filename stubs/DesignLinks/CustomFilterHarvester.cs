// Stand-in for the design-links framework: gathers the links inside the bookmark trees that its filter lets it
// explore (a file link's: the design file's reference attachments), starting from a branch.
using System.Collections.Generic;
using Bentley.DesignLinks.Adapter;

namespace Bentley.DesignLinks
{
    public class CustomFilterHarvester
    {
        private readonly ILinkTreeHarvesterFilter m_filter;

        public CustomFilterHarvester (ILinkTreeHarvesterFilter filter)
        {
            m_filter = filter;
        }

        public string FileCacheKey { get; set; }

        /// <summary>A tree whose root holds the leaves found in the explored bookmark trees.</summary>
        public ILinkTree Yield (ILinkTreeBranch start)
        {
            LinkTree result = new LinkTree (LinkTreeKey.BookmarkTree, FileCacheKey, "");
            ILinkTreeBranch folder = DesignLinks.GetManager ().CreateLinkSet (DesignLinks.LINKSET_TYPEKEY_Folder);
            result.SetRoot (result.CreateBranch (folder.GetLinkSet (), folder.GetHandler (), null));
            Walk (start, result.GetRoot (), false, new HashSet<IBookmarkProvider> ());
            return result;
        }

        private void Walk (ILinkTreeBranch branch, ILinkTreeBranch found, bool inBookmarkTree, HashSet<IBookmarkProvider> explored)
        {
            for (int i = 0; null != branch && i < branch.GetChildCount (); i++)
            {
                ILinkTreeNode node = branch.GetChild (i);
                ILinkTreeBranch subBranch = node as ILinkTreeBranch;
                // A file link's design file holds its reference attachments for the filter to explore.
                FileLink fileLink = node.GetLink () as FileLink;
                IBookmarkProvider provider = null != fileLink ? new DesignFileBookmarks (fileLink.GetPath ()) : node.GetLink () as IBookmarkProvider;
                if (null != subBranch)
                    Walk (subBranch, found, inBookmarkTree, explored);
                else if (null != provider)
                {
                    if (explored.Add (provider) && (null == m_filter || m_filter.DoExplore (provider)))
                    {
                        ILinkTree tree = provider.LoadBookmarkTree ();
                        if (null != tree)
                            Walk (tree.GetRoot (), found, true, explored);
                    }
                }
                else if (inBookmarkTree)
                    found.AddChild (node, -1);
            }
        }
    }
}
