// Stand-in for the design-links framework: link tree nodes gathered to be put on the clipboard.
namespace Bentley.DesignLinks
{
    public interface ILinkTreeNodeArray
    {
        void Add (ILinkTreeNode node);
        /// <summary>The nodes as the text DesignLinks.ProcessClipboardData reads back.</summary>
        string GetClipboardData ();
    }
}
