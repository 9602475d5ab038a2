// Stand-in for the design-links framework: a filter on link type keys.
using System.Collections.Generic;

namespace Bentley.DesignLinks
{
    public class LinkTypeFilter
    {
        private readonly List<string> m_types = new List<string> ();

        public LinkTypeFilter (string linkType)
        {
            m_types.Add (linkType);
        }

        public bool TestLinkType (string linkType)
        {
            return m_types.Contains (linkType);
        }
    }
}
