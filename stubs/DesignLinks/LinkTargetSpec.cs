// Stand-in for the design-links framework: the description of a link's target.
namespace Bentley.DesignLinks
{
    public class LinkTargetSpec : ILinkTargetSpec
    {
        private readonly string m_name;
        private readonly string m_type;
        private readonly string m_location;

        public LinkTargetSpec (string name, string type, string location)
        {
            m_name = name;
            m_type = type;
            m_location = location;
        }

        public string GetNameString ()
        {
            return m_name;
        }

        public string GetTypeString ()
        {
            return m_type;
        }

        public string GetLocationString ()
        {
            return m_location;
        }
    }
}
