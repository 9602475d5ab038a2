// Stand-in for the design-links framework: what every link keeps: its handler and the node that holds it.
namespace Bentley.DesignLinks
{
    public abstract class Link : ILink
    {
        private ILinkTreeNode m_treeNode;
        public ILinkHandler Handler { get; private set; }

        protected Link ()
        {
            Handler = new LinkHandler (this);
            ILinkSet linkSet = this as ILinkSet;
            m_treeNode = null == linkSet ? new LinkTreeLeaf (null, this, Handler, null) : new LinkTreeBranch (null, linkSet, Handler, null);
        }

        /// <summary>A copy of the link with its own handler; the caller gives it its node.</summary>
        internal Link CloneLink ()
        {
            Link copy = (Link)MemberwiseClone ();
            copy.Handler = new LinkHandler (copy);
            return copy;
        }

        public ILinkTreeNode GetTreeNode ()
        {
            return m_treeNode;
        }

        public void SetTreeNode (ILinkTreeNode node)
        {
            m_treeNode = node;
        }

        public abstract string GetTypeKey ();
        public abstract bool IsTargetValid ();

        /// <summary>The path of the link's target; null for a link without one (a folder).</summary>
        public virtual string GetTargetPath ()
        {
            return null;
        }

        public bool IsTargetFullyQualified (ref string targetPath)
        {
            targetPath = GetTargetPath ();
            return !string.IsNullOrEmpty (targetPath) && System.IO.Path.IsPathRooted (targetPath);
        }

        /// <summary>The image named by the link's type key, added through the handler the first time.</summary>
        public int GetImageIndex (Bentley.UI.Controls.WinForms.NamedImageList imageList, Bentley.UI.Controls.WinForms.IImageHandler imageHandler)
        {
            return Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer.Get ().GetImageIndexFromName (imageList, imageHandler, GetTypeKey ());
        }

        public string BuildSuggestedName (ILinkTreeBranch parent, bool relative)
        {
            string path = GetTargetPath ();
            return string.IsNullOrEmpty (path) ? GetTypeKey () : System.IO.Path.GetFileName (path);
        }

        public ILinkTargetSpec GetTargetSpec ()
        {
            string path = GetTargetPath ();
            string name = null == m_treeNode || null == m_treeNode.GetName () ? BuildSuggestedName (null, false) : m_treeNode.GetName ();
            return new LinkTargetSpec (name, GetTypeKey (), null == path ? "" : System.IO.Path.GetDirectoryName (path));
        }
    }
}
