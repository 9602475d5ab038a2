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
    }
}
