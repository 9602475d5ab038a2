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
    }
}
