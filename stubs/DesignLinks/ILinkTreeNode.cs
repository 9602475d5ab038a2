// Stand-in for the design-links framework: a node (folder or link) of a link tree.
namespace Bentley.DesignLinks
{
    public interface ILinkTreeNode : ILinkHandler
    {
        ILinkTree GetTree ();
        string GetName ();
        /// <summary>Renames the node; -2202 (and no change) when a sibling holds the name, else 0.</summary>
        int SetName (string name);
        ILinkHandler GetHandler ();
        /// <summary>The value of the node's named property; null when it has none.</summary>
        string GetPropertyValue (string name);
        /// <summary>The branch holding the node; null for a root or a detached node.</summary>
        ILinkTreeBranch GetParent ();
        /// <summary>A detached copy of the node (a branch copies without its children).</summary>
        ILinkTreeNode Copy (ILinkTreeSpec spec);
        /// <summary>The node's full path in its tree ("\\Folder\\Leaf"), as ILinkTree.FindNode reads it.</summary>
        string GetPathName ();
    }
}
