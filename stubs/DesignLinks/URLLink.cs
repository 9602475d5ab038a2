// Stand-in for the design-links framework: a link to an internet address or a host keyin ("ustnkeyin:" address); valid when it has an address.
namespace Bentley.DesignLinks
{
    public class URLLink : Link, IURLLink
    {
        private string m_address;

        public bool SetAddress (string address)
        {
            if (string.IsNullOrEmpty (address))
                return false;
            m_address = address;
            return true;
        }

        public string GetAddress ()
        {
            return m_address;
        }

        public override string GetTypeKey ()
        {
            return DesignLinks.LINK_TYPEKEY_URLLink;
        }

        public override bool IsTargetValid ()
        {
            return !string.IsNullOrEmpty (m_address);
        }
    }
}
