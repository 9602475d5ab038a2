// Stand-in for the design-links framework: a tree of links kept in a design file.
namespace Bentley.DesignLinks
{
    public interface ILinkTree
    {
        /// <summary>The full name of the file the tree is stored in.</summary>
        string GetOwningFile ();
        string GetName ();
        ILinkTreeBranch GetRoot ();
        /// <summary>The node of the bookmark provider the tree was loaded from; null for a tree of its own.</summary>
        ILinkTreeNode GetBookmarkProviderNode ();
        LinkTreeKey GetTypeKey ();
        /// <summary>What the tree is found and read again by: its owning file and name.</summary>
        ILinkTreeSpec GetTreeSpec ();
        /// <summary>The node at the full path ("\Folder\Leaf", names below the root); null when there is none.</summary>
        ILinkTreeNode FindNode (string fullPath, bool ignoreCase);
        /// <summary>The leaf a clipboard moniker instance names by its full path; null when there is none.</summary>
        ILinkTreeLeaf FindLeaf (Bentley.ECObjects.Instance.ECInstance moniker);
        /// <summary>Renames the tree (and moves it to the file, when one is given).</summary>
        void SetProjectTreeSpec (string name, string fileName);
    }
}
