// Stand-in for the design-links framework: a folder link set; always valid.
namespace Bentley.DesignLinks
{
    public class FolderLinkSet : Link, ILinkSet
    {
        public override string GetTypeKey ()
        {
            return DesignLinks.LINKSET_TYPEKEY_Folder;
        }

        public override bool IsTargetValid ()
        {
            return true;
        }

        public int GetInvalidChildCount (int depth, bool checkTargets, bool stopAtFirst, bool recurse, ILinkValidation validation)
        {
            return CountInvalid (GetTreeNode () as ILinkTreeBranch, recurse, stopAtFirst);
        }

        private static int CountInvalid (ILinkTreeBranch branch, bool recurse, bool stopAtFirst)
        {
            int count = 0;
            for (int i = 0; null != branch && i < branch.GetChildCount (); i++)
            {
                ILinkTreeNode child = branch.GetChild (i);
                ILinkTreeBranch subBranch = child as ILinkTreeBranch;
                if (null != subBranch)
                {
                    if (recurse)
                        count += CountInvalid (subBranch, true, stopAtFirst);
                }
                else if (null != child.GetLink () && !child.GetLink ().IsTargetValid ())
                    count++;
                if (stopAtFirst && 0 < count)
                    break;
            }
            return count;
        }
    }
}
