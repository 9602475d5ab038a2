// Stand-in for the design-links framework: a link to a target (file, model, folder...).
namespace Bentley.DesignLinks
{
    public interface ILink
    {
        /// <summary>The node that holds the link: its own detached leaf until a tree takes it.</summary>
        ILinkTreeNode GetTreeNode ();
        void SetTreeNode (ILinkTreeNode node);
        string GetTypeKey ();
        bool IsTargetValid ();
    }
}
