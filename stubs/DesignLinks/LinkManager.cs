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
            else if (DesignLinks.LINK_TYPEKEY_URLLink == typeKey)
                link = new URLLink ();
            else if (DesignLinks.LINK_TYPEKEY_Folder == typeKey)
                link = new FolderLink ();
            else if (DesignLinks.LINK_TYPEKEY_Region == typeKey || "Drawing" == typeKey)
                link = new RegionLink ();
            else if (DesignLinks.LINK_TYPEKEY_WordRegion == typeKey || DesignLinks.LINK_TYPEKEY_WordHeading == typeKey)
                link = new WordRegionLink ();
            else if (DesignLinks.LINK_TYPEKEY_PDFRegion == typeKey)
                link = new PDFRegionLink ();
            else if (DesignLinks.LINK_TYPEKEY_ExcelSheet == typeKey)
                link = new ExcelSheetLink ();
            else if (DesignLinks.LINK_TYPEKEY_LinkLinkSet == typeKey)
                link = new LinkLinkSet ();
            else if (DesignLinks.LINK_TYPEKEY_Model == typeKey)
                link = new ModelLink ();
            else if (DesignLinks.LINK_TYPEKEY_Reference == typeKey)
                link = new ReferenceLink ();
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
                return Adapter.LinkTree.CopyOf (tree);
            return null != spec && null != m_projectTree && m_projectTree.GetTreeSpec ().Equals (spec) ? m_projectTree : null;
        }

        public int WriteLinkTree (ILinkTree tree)
        {
            if (null == tree)
                return -1;
            LinkTreeSpec spec = new LinkTreeSpec (tree.GetOwningFile (), tree.GetName ());
            bool added = !m_storedTrees.ContainsKey (spec);
            // What is stored is what the tree holds now: later edits need writing again.
            m_storedTrees[spec] = Adapter.LinkTree.CopyOf (tree);
            if (added)
                NotifyTreeChange (spec);
            else
                foreach (INodeChangeHandler handler in m_nodeChangeHandlers.ToArray ())
                    handler.OnNodeChange (spec, tree, Bentley.DesignExplorer.ActionType.Function, null);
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

        /// <summary>The active project's link tree; non-zero when there is none.</summary>
        public int ReadActiveProjectLinkTree (ref ILinkTree tree, bool validateTargets)
        {
            tree = GetProjectLinkTree ();
            return null == tree ? -1 : 0;
        }

        public ILinkTree GetProjectLinkTree ()
        {
            return m_projectTree;
        }

        public void SetProjectLinkTree (ILinkTree tree)
        {
            m_projectTree = tree;
        }

        private readonly System.Collections.Generic.List<INodeChangeHandler> m_nodeChangeHandlers = new System.Collections.Generic.List<INodeChangeHandler> ();
        private readonly System.Collections.Generic.List<IProjectChangeHandler> m_projectChangeHandlers = new System.Collections.Generic.List<IProjectChangeHandler> ();
        private readonly System.Collections.Generic.List<ITreeChangeHandler> m_treeChangeHandlers = new System.Collections.Generic.List<ITreeChangeHandler> ();
        private ILinkTreeSpec m_activeProject;
        private ILinkTreeSpec m_savedProject;
        private ProjectLocation m_savedLocation;
        private bool m_prefSaved;

        public void AddNodeChangeHandler (INodeChangeHandler handler)
        {
            m_nodeChangeHandlers.Add (handler);
        }

        public void RemoveNodeChangeHandler (INodeChangeHandler handler)
        {
            m_nodeChangeHandlers.Remove (handler);
        }

        public void AddProjectChangeHandler (IProjectChangeHandler handler)
        {
            m_projectChangeHandlers.Add (handler);
        }

        public void RemoveProjectChangeHandler (IProjectChangeHandler handler)
        {
            m_projectChangeHandlers.Remove (handler);
        }

        public void AddTreeChangeHandler (ITreeChangeHandler handler)
        {
            m_treeChangeHandlers.Add (handler);
        }

        public void RemoveTreeChangeHandler (ITreeChangeHandler handler)
        {
            m_treeChangeHandlers.Remove (handler);
        }

        private void NotifyTreeChange (ILinkTreeSpec spec)
        {
            foreach (ITreeChangeHandler handler in m_treeChangeHandlers.ToArray ())
                handler.OnTreeChange (spec);
        }

        public ILinkTreeSpec GetActiveProject ()
        {
            return m_activeProject;
        }

        /// <summary>The handlers are told only when the active project changes.</summary>
        public int SetActiveProject (ILinkTreeSpec spec)
        {
            if (null == spec ? null == m_activeProject : null != m_activeProject && 0 == spec.CompareTo (m_activeProject))
                return 0;
            m_activeProject = spec;
            m_projectTree = null == spec ? null : ReadLinkTree (spec, false);
            foreach (IProjectChangeHandler handler in m_projectChangeHandlers.ToArray ())
                handler.OnProjectChange (new ProjectChangeEvent (ProjectChangeType.Changed));
            return 0;
        }

        public int DeleteProjectTree (ILinkTreeSpec spec)
        {
            if (null == spec || !m_storedTrees.Remove (new LinkTreeSpec (spec.GetOwningFile (), spec.GetName ())))
                return (int)DesignLinks.Status.ERROR;
            if (null != m_activeProject && m_activeProject.Equals (spec))
                SetActiveProject (null);
            NotifyTreeChange (spec);
            return 0;
        }

        public System.Collections.ArrayList ListProjectTrees (string fileName)
        {
            System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string> ();
            foreach (ILinkTreeSpec spec in m_storedTrees.Keys)
                if (string.Equals (spec.GetOwningFile (), fileName ?? "", System.StringComparison.OrdinalIgnoreCase))
                    names.Add (spec.GetName ());
            names.Sort (System.StringComparer.Ordinal);
            System.Collections.ArrayList specs = new System.Collections.ArrayList ();
            foreach (string name in names)
                specs.Add (new LinkTreeSpec (fileName, name));
            return specs;
        }

        public System.Collections.ArrayList ListLibraryProjectTrees ()
        {
            System.Collections.ArrayList specs = new System.Collections.ArrayList ();
            string libraries = Bentley.Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar ("MS_DESIGNLINKS_LIBRARY");
            if (!string.IsNullOrEmpty (libraries))
                foreach (string file in libraries.Split (';'))
                    if (0 < file.Trim ().Length)
                        specs.AddRange (ListProjectTrees (file.Trim ()));
            return specs;
        }

        public ILinkTreeSpec FindLibraryProjectTree (string treeName)
        {
            foreach (ILinkTreeSpec spec in ListLibraryProjectTrees ())
                if (spec.GetName () == treeName)
                    return spec;
            return null;
        }

        public string FindUniqueName (string name, System.Collections.ArrayList names)
        {
            System.Collections.Generic.HashSet<string> taken = new System.Collections.Generic.HashSet<string> ();
            foreach (object entry in names)
                taken.Add (entry is ILinkTreeSpec ? ((ILinkTreeSpec)entry).GetName () : System.Convert.ToString (entry));
            string unique = name;
            for (int i = 1; taken.Contains (unique); i++)
                unique = name + " (" + i + ")";
            return unique;
        }

        public bool HasSameTarget (ILink first, ILink second)
        {
            if (null == first || null == second || first.GetTypeKey () != second.GetTypeKey ())
                return false;
            string firstPath = null, secondPath = null;
            first.IsTargetFullyQualified (ref firstPath);
            second.IsTargetFullyQualified (ref secondPath);
            if (first is IURLLink)
                return ((IURLLink)first).GetAddress () == ((IURLLink)second).GetAddress ();
            return null != firstPath && string.Equals (firstPath, secondPath, System.StringComparison.OrdinalIgnoreCase);
        }

        public void SetLeafPropertyString (ILinkTreeLeaf leaf, LeafPropertyID propertyID, string value)
        {
            LinkTreeNode node = leaf as LinkTreeNode;
            if (null != node)
                node.SetPropertyValue (propertyID.ToString (), value);
        }

        public int ReadActiveProjectUserPref (ref string userSuppliedContext, ref ProjectLocation location)
        {
            if (!m_prefSaved)
                return (int)DesignLinks.Status.ERROR;
            userSuppliedContext = null == m_savedProject ? null : m_savedProject.GetOwningFile ();
            location = m_savedLocation;
            return 0;
        }

        public void SaveActiveProjectUserPref (ILinkTreeSpec spec, ProjectLocation location)
        {
            m_savedProject = spec;
            m_savedLocation = location;
            m_prefSaved = true;
        }

        private readonly System.Collections.Generic.Dictionary<long, ILinkTree> m_elementTrees = new System.Collections.Generic.Dictionary<long, ILinkTree> ();

        public ILinkTree GetElementLinkTree (long elementId, bool create)
        {
            ILinkTree tree;
            if (m_elementTrees.TryGetValue (elementId, out tree) || !create)
                return tree;
            Adapter.LinkTree elementTree = new Adapter.LinkTree (LinkTreeKey.DesignFile, "Element " + elementId, "");
            ILinkTreeBranch folder = CreateLinkSet (DesignLinks.LINKSET_TYPEKEY_Folder);
            elementTree.SetRoot (elementTree.CreateBranch (folder.GetLinkSet (), folder.GetHandler (), null));
            m_elementTrees[elementId] = elementTree;
            return elementTree;
        }
    }
}
