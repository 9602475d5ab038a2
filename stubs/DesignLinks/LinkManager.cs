// Stand-in for the design-links framework: the link manager. Files and models are local files here; a link whose
// file is missing cannot be copied out (there is no document server).
namespace Bentley.DesignLinks
{
    public class LinkManager : ILinkManager
    {
        private ILinkTree m_projectTree;

        private readonly System.Collections.Generic.Dictionary<ILinkTreeSpec, ILinkTree> m_storedTrees = new System.Collections.Generic.Dictionary<ILinkTreeSpec, ILinkTree> ();

        public ILinkTreeLeaf CreateLink (string typeKey)
        {
            Link link;
            if (DesignLinks.LINK_TYPEKEY_File == typeKey)
                link = new FileLink ();
            else if (DesignLinks.LINK_TYPEKEY_Model == typeKey)
                link = new ModelLink ();
            else if (DesignLinks.LINK_TYPEKEY_ConfigurationVariable == typeKey)
                link = new ConfigurationVariableLink ();
            else
                throw new System.ArgumentException ("unknown link type " + typeKey);
            return (ILinkTreeLeaf)link.GetTreeNode ();
        }

        public ILinkTreeBranch CreateLinkSet (string typeKey)
        {
            if (DesignLinks.LINKSET_TYPEKEY_Folder != typeKey && DesignLinks.LINKSET_TYPEKEY_LinkFolder != typeKey)
                throw new System.ArgumentException ("unknown link set type " + typeKey);
            return (ILinkTreeBranch)new FolderLinkSet ().GetTreeNode ();
        }

        public ILinkTreeSpec FindProjectTree (string treeName, string fileName)
        {
            LinkTreeSpec spec = new LinkTreeSpec (fileName, treeName);
            if (m_storedTrees.ContainsKey (spec))
                return spec;
            return null != m_projectTree && spec.Equals (m_projectTree.GetTreeSpec ()) ? spec : null;
        }

        public ILinkTree ReadLinkTree (ILinkTreeSpec spec, bool validateTargets)
        {
            ILinkTree tree;
            if (null != spec && m_storedTrees.TryGetValue (new LinkTreeSpec (spec.GetOwningFile (), spec.GetName ()), out tree))
                return tree;
            return null != spec && null != m_projectTree && m_projectTree.GetTreeSpec ().Equals (spec) ? m_projectTree : null;
        }

        public int WriteLinkTree (ILinkTree tree)
        {
            if (null == tree)
                return -1;
            m_storedTrees[new LinkTreeSpec (tree.GetOwningFile (), tree.GetName ())] = tree;
            return 0;
        }

        public Bentley.Internal.MicroStation.MSDocument TargetDocumentFromLink (ILink link, Bentley.Internal.MicroStation.MSDocumentOpenMode openMode)
        {
            string path = null;
            if (null == link || !link.IsTargetFullyQualified (ref path) || !System.IO.File.Exists (path))
                return null;
            return new Bentley.Internal.MicroStation.MSDocument (path);
        }

        public bool ValidateLinkTarget (ILink link, bool checkRemote, bool showProgress, ILinkValidation validation)
        {
            if (null == link)
                return false;
            bool valid = link.IsTargetValid ();
            if (!valid && null != validation)
                validation.OnInvalidLink (link);
            return valid;
        }

        public string GetLeafPropertyString (ILinkTreeLeaf leaf, LeafPropertyID propertyID)
        {
            return null == leaf ? null : leaf.GetPropertyValue (propertyID.ToString ());
        }

        public ILinkTreeNodeArray CreateLinkNodeArray ()
        {
            return new LinkTreeNodeArray ();
        }

        public bool FollowLink (ILink link, bool activate)
        {
            string path = null;
            if (null == link || !link.IsTargetFullyQualified (ref path) || !System.IO.File.Exists (path))
                return false;
            return Bentley.Internal.MicroStation.HostSession.ProcessKeyin ("rd=" + path);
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
