// Stand-in for the design-links framework: what a link to a local file or folder keeps: its moniker; valid when the file
// exists (a folder link: when the folder exists). The links into files are file descriptors.
namespace Bentley.DesignLinks
{
    public abstract class TargetFileLink : Link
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

        public string GetPath ()
        {
            return m_moniker;
        }

        public Bentley.Internal.MicroStation.MSDocumentMoniker CreateMonikerObject ()
        {
            return new Bentley.Internal.MicroStation.MSDocumentMoniker (m_moniker, m_moniker, false);
        }

        public override string GetTargetPath ()
        {
            return m_moniker;
        }

        public override bool IsTargetValid ()
        {
            return !string.IsNullOrEmpty (m_moniker) && System.IO.File.Exists (m_moniker);
        }
    }
}
