// Stand-in for the design-links framework: creates links and link sets by type key.
namespace Bentley.DesignLinks
{
    public interface ILinkManager
    {
        /// <summary>A new link of the type, in the detached leaf that holds it.</summary>
        ILinkTreeLeaf CreateLink (string typeKey);
        /// <summary>A new link set of the type, in the detached branch that holds it.</summary>
        ILinkTreeBranch CreateLinkSet (string typeKey);
        /// <summary>Brings a remote document to this machine; false when it cannot.</summary>
        bool CopyOutDocument (ILink link);
        /// <summary>The link tree of the active project; null when none is open.</summary>
        ILinkTree GetProjectLinkTree ();
        int ReadActiveProjectLinkTree (ref ILinkTree tree, bool validateTargets);
        void SetProjectLinkTree (ILinkTree tree);
        /// <summary>The spec of the stored tree with the name in the file; null when there is none.</summary>
        ILinkTreeSpec FindProjectTree (string treeName, string fileName);
        /// <summary>The stored tree the spec names; null when there is none.</summary>
        ILinkTree ReadLinkTree (ILinkTreeSpec spec, bool validateTargets);
        /// <summary>Stores the tree under its spec; 0 on success.</summary>
        int WriteLinkTree (ILinkTree tree);
        /// <summary>The document the link targets, opened; null when the target is not a file here.</summary>
        Bentley.Internal.MicroStation.MSDocument TargetDocumentFromLink (ILink link, Bentley.Internal.MicroStation.MSDocumentOpenMode openMode);
        bool ValidateLinkTarget (ILink link, bool checkRemote, bool showProgress, ILinkValidation validation);
        /// <summary>The leaf's property as text; null when it has none.</summary>
        string GetLeafPropertyString (ILinkTreeLeaf leaf, LeafPropertyID propertyID);
        ILinkTreeNodeArray CreateLinkNodeArray ();
        /// <summary>Opens the link's target in the host; false when it cannot.</summary>
        bool FollowLink (ILink link, bool activate);
        void AddNodeChangeHandler (INodeChangeHandler handler);
        void RemoveNodeChangeHandler (INodeChangeHandler handler);
        void AddProjectChangeHandler (IProjectChangeHandler handler);
        void RemoveProjectChangeHandler (IProjectChangeHandler handler);
        void AddTreeChangeHandler (ITreeChangeHandler handler);
        void RemoveTreeChangeHandler (ITreeChangeHandler handler);
        /// <summary>The spec of the active project; null when none is active.</summary>
        ILinkTreeSpec GetActiveProject ();
        /// <summary>Makes the tree the active project and tells the project change handlers; 0 on success.</summary>
        int SetActiveProject (ILinkTreeSpec spec);
        /// <summary>Removes the stored tree; 0 on success, nonzero when there is none.</summary>
        int DeleteProjectTree (ILinkTreeSpec spec);
        /// <summary>The specs (ILinkTreeSpec) of the trees stored in the file, by name.</summary>
        System.Collections.ArrayList ListProjectTrees (string fileName);
        /// <summary>The specs of the trees stored in the library files (MS_DESIGNLINKS_LIBRARY, separated by ';').</summary>
        System.Collections.ArrayList ListLibraryProjectTrees ();
        ILinkTreeSpec FindLibraryProjectTree (string treeName);
        /// <summary>The name, or the name with " (n)" added, so that no name of the list (strings or specs) is it.</summary>
        string FindUniqueName (string name, System.Collections.ArrayList names);
        /// <summary>True when both links target the same file (and target name).</summary>
        bool HasSameTarget (ILink first, ILink second);
        /// <summary>Sets the leaf's property; null removes it.</summary>
        void SetLeafPropertyString (ILinkTreeLeaf leaf, LeafPropertyID propertyID, string value);
        /// <summary>The active project and tree source saved last; 0 when one was saved.</summary>
        int ReadActiveProjectUserPref (ref string userSuppliedContext, ref ProjectLocation location);
        void SaveActiveProjectUserPref (ILinkTreeSpec spec, ProjectLocation location);
        /// <summary>The link tree an element carries; with create, an empty one is made for an element without.</summary>
        ILinkTree GetElementLinkTree (long elementId, bool create);
    }
}
