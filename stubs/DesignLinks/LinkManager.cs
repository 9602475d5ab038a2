// Stand-in for the design-links framework: the link manager. Files and models are local files here; a link whose
// file is missing cannot be copied out (there is no document server).
namespace Bentley.DesignLinks
{
    public class LinkManager : ILinkManager
    {
        private ILinkTree m_projectTree;

        public ILinkHandler CreateLink (string typeKey)
        {
            Link link;
            if (DesignLinks.LINK_TYPEKEY_File == typeKey)
                link = new FileLink ();
            else if (DesignLinks.LINK_TYPEKEY_Model == typeKey)
                link = new ModelLink ();
            else
                throw new System.ArgumentException ("unknown link type " + typeKey);
            return link.Handler;
        }

        public ILinkHandler CreateLinkSet (string typeKey)
        {
            if (DesignLinks.LINKSET_TYPEKEY_Folder != typeKey)
                throw new System.ArgumentException ("unknown link set type " + typeKey);
            return new FolderLinkSet ().Handler;
        }

        public bool CopyOutDocument (ILink link)
        {
            return link.IsTargetValid ();
        }

        public ILinkTree GetProjectLinkTree ()
        {
            return m_projectTree;
        }

        public void SetProjectLinkTree (ILinkTree tree)
        {
            m_projectTree = tree;
        }
    }
}
