// Stand-in for the design-links framework: a node (folder or link) of a link tree.
namespace Bentley.DesignLinks
{
    public interface ILinkTreeNode
    {
        ILinkTree GetTree ();
        string GetName ();
        void SetName (string name);
        ILinkHandler GetHandler ();
        /// <summary>The value of the node's named property; null when it has none.</summary>
        string GetPropertyValue (string name);
    }
}
