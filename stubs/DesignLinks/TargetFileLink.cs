// Stand-in for the design-links framework: what a link into a local file keeps: the file's moniker; valid when the file exists.
namespace Bentley.DesignLinks
{
    public abstract class TargetFileLink : Link, IFileDescriptor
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
