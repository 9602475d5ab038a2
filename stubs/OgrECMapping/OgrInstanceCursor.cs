// Stand-in for the OGR-to-EC mapping library: a cursor over chosen features of the data source, each read as an
// EC instance when it is reached.
using System.Collections.Generic;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.OgrECMapping
{
    internal class OgrInstanceCursor : IOgrInstanceCursor
    {
        private readonly OgrECMapping m_mapping;
        private readonly IECClass m_class;
        private readonly List<int> m_fids;
        private int m_next;

        internal OgrInstanceCursor (OgrECMapping mapping, IECClass ecClass, List<int> fids)
        {
            m_mapping = mapping;
            m_class = ecClass;
            m_fids = fids;
        }

        public IECInstance Read ()
        {
            if (m_next >= m_fids.Count)
                return null;
            return m_mapping.CreateInstance (m_class, m_fids[m_next++]);
        }

        public int ResultCount
        {
            get { return m_fids.Count; }
        }

        public void Close ()
        {
            m_next = m_fids.Count;
        }
    }
}
