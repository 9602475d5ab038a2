// Stand-in for the design-links framework: creates links and link sets by type key.
namespace Bentley.DesignLinks
{
    public interface ILinkManager
    {
        ILinkHandler CreateLink (string typeKey);
        ILinkHandler CreateLinkSet (string typeKey);
        /// <summary>Brings a remote document to this machine; false when it cannot.</summary>
        bool CopyOutDocument (ILink link);
        /// <summary>The link tree of the active project; null when none is open.</summary>
        ILinkTree GetProjectLinkTree ();
        void SetProjectLinkTree (ILinkTree tree);
    }
}
