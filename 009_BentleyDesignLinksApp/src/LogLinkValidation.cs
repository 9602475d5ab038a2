using System.Collections.Generic;

using Bentley.DesignLinks;

namespace Bentley.DesignLinksApp
{
    /// <summary>
    /// Collects what a validation pass over link tree nodes met: every link processed and the ones found invalid.
    /// </summary>
    public class LogLinkValidation : ILinkValidation
    {
        private readonly List<ILink> m_processed = new List<ILink>();
        private readonly List<ILink> m_invalid = new List<ILink>();

        public IList<ILink> ProcessedLinks { get { return m_processed; } }

        public IList<ILink> InvalidLinks { get { return m_invalid; } }

        public void OnInvalidLink(ILink link)
        {
            if (!m_invalid.Contains(link))
                m_invalid.Add(link);
        }

        public void Processed(ILink link)
        {
            m_processed.Add(link);
        }
    }
}
