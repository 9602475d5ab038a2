// Stand-in for the EC presentation framework: a content model over instances held in memory (the caller's live
// list: instances it adds show at the next reload), with the fields of a content group.
using System.Collections.Generic;
using Bentley.EC.Presentation.PresentationElements;
using Bentley.ECObjects.Instance;
using Bentley.ECSystem.Session;

namespace Bentley.EC.Presentation.Catalog
{
    public class InMemoryContentModelAdapter
    {
        private readonly ContentGroup m_contentGroup;
        private readonly ECSession m_session;
        private readonly int m_pageSize;
        private readonly IList<IECInstance> m_instances;

        /// <summary>pageSize -1 shows every instance.</summary>
        public InMemoryContentModelAdapter (ContentGroup contentGroup, ECSession session, int pageSize, IList<IECInstance> instances)
        {
            m_contentGroup = contentGroup;
            m_session = session;
            m_pageSize = pageSize;
            m_instances = instances;
        }

        public ContentGroup ContentGroup
        {
            get { return m_contentGroup; }
        }

        /// <summary>The instances of the model (the first page when it has a page size).</summary>
        public IList<IECInstance> Instances
        {
            get { return m_pageSize < 0 || m_pageSize >= m_instances.Count ? m_instances : new List<IECInstance> (m_instances).GetRange (0, m_pageSize); }
        }
    }
}
