// Stand-in for the design-links framework: a link to a folder on disk; valid when the folder exists.
namespace Bentley.DesignLinks
{
    public class FolderLink : TargetFileLink, IFolderLink
    {
        public override string GetTypeKey ()
        {
            return DesignLinks.LINK_TYPEKEY_Folder;
        }

        public override bool IsTargetValid ()
        {
            return !string.IsNullOrEmpty (GetMonikerString ()) && System.IO.Directory.Exists (GetMonikerString ());
        }
    }
}
