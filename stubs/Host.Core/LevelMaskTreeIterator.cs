// Stand-in for the host program: walks the entries of one level-mask tree; Curr and Next give null past the end.
using System.Collections.Generic;

namespace Bentley.Internal.MicroStation
{
    public class LevelMaskTreeIterator
    {
        private readonly IList<LMTreeEntry> m_entries;
        private int m_index;

        public LevelMaskTreeIterator (IList<LMTreeEntry> entries)
        {
            m_entries = entries;
        }

        public LMTreeEntry Curr ()
        {
            return m_index < m_entries.Count ? m_entries[m_index] : null;
        }

        public LMTreeEntry Next ()
        {
            if (m_index < m_entries.Count)
                m_index++;
            return Curr ();
        }
    }
}
