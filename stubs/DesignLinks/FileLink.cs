// Stand-in for the design-links framework: a link to a local file; valid when the file exists.
namespace Bentley.DesignLinks
{
    public class FileLink : Link, IFileLink, IFileDescriptor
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
            return DesignLinks.LINK_TYPEKEY_File;
        }

        public override string GetTargetPath ()
        {
            return m_moniker;
        }

        public override bool IsTargetValid ()
        {
            return !string.IsNullOrEmpty (m_moniker) && System.IO.File.Exists (m_moniker);
        }

        public string GetPath ()
        {
            return m_moniker;
        }

        public Bentley.Internal.MicroStation.MSDocumentMoniker CreateMonikerObject ()
        {
            return new Bentley.Internal.MicroStation.MSDocumentMoniker (m_moniker, m_moniker, false);
        }
    }
}
