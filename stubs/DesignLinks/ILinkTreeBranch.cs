// Stand-in for the design-links framework: a node holding children (a link set).
namespace Bentley.DesignLinks
{
    public interface ILinkTreeBranch : ILinkTreeNode
    {
        int GetChildCount ();
        ILinkTreeNode GetChild (int index);
        /// <summary>Inserts the child at the index (-1: at the end); a child already held moves there; 0 on success.</summary>
        int AddChild (ILinkTreeNode child, int index);
        /// <summary>The index of the child; -1 when the branch does not hold it.</summary>
        int FindChildIndex (ILinkTreeNode child);
        /// <summary>Removes the child at the index; 0 on success.</summary>
        int DropChild (int index);
        /// <summary>A detached copy of the branch with copies of all its children.</summary>
        ILinkTreeNode DeepCopy (ILinkTreeSpec spec);
        /// <summary>The name, or the name with " (n)" added, so that no child of the branch holds it.</summary>
        string GetUniqueChildName (string name);
    }
}
