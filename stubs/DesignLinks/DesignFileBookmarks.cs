// Stand-in for the design-links framework: what a design file holds for a harvester to look into: its bookmark tree
// holds a Reference link for each reference attachment of its models (as the host's session holds the file).
using System.IO;
using Bentley.DesignLinks.Adapter;
using Bentley.Internal.MicroStation;

namespace Bentley.DesignLinks
{
    internal class DesignFileBookmarks : IBookmarkProvider
    {
        private readonly string m_path;

        public DesignFileBookmarks (string path)
        {
            m_path = path;
        }

        public bool IsBookmarkTreeVisibleFolder ()
        {
            return false;
        }

        public string GetBookmarkTreeIdentifier ()
        {
            return m_path;
        }

        /// <summary>Each leaf is named by the file, then the file it attaches: "road.dgn (site.dgn)".</summary>
        public ILinkTree LoadBookmarkTree ()
        {
            LinkTree tree = new LinkTree (LinkTreeKey.BookmarkTree, Path.GetFileName (m_path), m_path);
            ILinkTreeBranch folder = DesignLinks.GetManager ().CreateLinkSet (DesignLinks.LINKSET_TYPEKEY_Folder);
            ILinkTreeBranch root = tree.CreateBranch (folder.GetLinkSet (), folder.GetHandler (), null);
            tree.SetRoot (root);
            foreach (ReferenceAttachment reference in HostSession.GetReferenceAttachments (m_path))
            {
                ReferenceLink link = (ReferenceLink)DesignLinks.GetManager ().CreateLink (DesignLinks.LINK_TYPEKEY_Reference).GetLink ();
                link.SetTarget (m_path, reference.Parent.Name);
                link.AttachedFileName = reference.DisplayAttachName ?? reference.Name;
                tree.CreateLeaf (link, link.Handler, root).SetName (Path.GetFileName (m_path) + " (" + Path.GetFileName (link.AttachedFileName) + ")");
            }
            return tree;
        }

        public override bool Equals (object obj)
        {
            DesignFileBookmarks other = obj as DesignFileBookmarks;
            return null != other && string.Equals (Path.GetFullPath (m_path), Path.GetFullPath (other.m_path), System.StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode ()
        {
            return Path.GetFullPath (m_path).ToLowerInvariant ().GetHashCode ();
        }
    }
}
