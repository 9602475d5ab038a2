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
        /// <summary>True when the target is named by a full path; the path is handed back.</summary>
        bool IsTargetFullyQualified (ref string targetPath);
        int GetImageIndex (Bentley.UI.Controls.WinForms.NamedImageList imageList, Bentley.UI.Controls.WinForms.IImageHandler imageHandler);
        /// <summary>A name for the link under the given parent: its target's name.</summary>
        string BuildSuggestedName (ILinkTreeBranch parent, bool relative);
        ILinkTargetSpec GetTargetSpec ();
    }
}
