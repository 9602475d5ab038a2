// Stand-in for the design-links framework: a link to a link set stored in a file; valid when that file holds it.
namespace Bentley.DesignLinks
{
    public class LinkLinkSet : Link, ILinkLinkSet
    {
        private string m_fileName;

        public string LinkSetName { get; set; }
        public string LinkSetPath { get; set; }

        public void SetPath (string fileName)
        {
            m_fileName = fileName;
        }

        public string GetPath ()
        {
            return m_fileName;
        }

        public override string GetTypeKey ()
        {
            return DesignLinks.LINK_TYPEKEY_LinkLinkSet;
        }

        public override string GetTargetPath ()
        {
            return m_fileName;
        }

        public override bool IsTargetValid ()
        {
            return null != DesignLinks.GetManager ().FindProjectTree (LinkSetName, m_fileName);
        }
    }
}
