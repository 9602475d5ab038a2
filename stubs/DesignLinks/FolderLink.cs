// Stand-in for the design-links framework: a link to a folder on disk; valid when the folder exists.
namespace Bentley.DesignLinks
{
    public class FolderLink : Link, IFolderLink
    {
        private string m_moniker;

        public string GetMonikerString ()
        {
            return m_moniker;
        }

        public void SetMonikerString (string moniker)
        {
            m_moniker = moniker;
        }

        public override string GetTypeKey ()
        {
            return DesignLinks.LINK_TYPEKEY_Folder;
        }

        public override string GetTargetPath ()
        {
            return m_moniker;
        }

        public override bool IsTargetValid ()
        {
            return !string.IsNullOrEmpty (m_moniker) && System.IO.Directory.Exists (m_moniker);
        }
    }
}
