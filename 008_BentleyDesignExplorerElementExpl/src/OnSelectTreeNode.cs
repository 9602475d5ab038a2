/*
 * Defines a callback type that takes one ILinkTreeNode and returns nothing.
 */
namespace Bentley.DesignExplorer.ElementExplorer
{
    using Bentley.DesignLinks;

    public delegate void OnSelectTreeNode (ILinkTreeNode linkTreeNodeIn);
}
