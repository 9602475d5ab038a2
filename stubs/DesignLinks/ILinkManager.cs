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
    }
}
