// Stand-in for the design-links framework: the handler of one link.
namespace Bentley.DesignLinks
{
    public class LinkHandler : ILinkHandler
    {
        private readonly ILink m_link;

        public LinkHandler (ILink link)
        {
            m_link = link;
        }

        public ILink GetLink ()
        {
            return m_link;
        }

        public ILinkSet GetLinkSet ()
        {
            return m_link as ILinkSet;
        }

        public ILinkHandler GetHandler ()
        {
            return this;
        }
    }
}
