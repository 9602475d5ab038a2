// Stand-in for the host program: walks the levels of a model.
using System;

namespace Bentley.Internal.MicroStation
{
    public class LevelEnumerator : IDisposable
    {
        private readonly ModelReference m_model;
        private int m_index = -1;

        public LevelEnumerator (ModelReference model, bool includeLibraryLevels, bool useFilter)
        {
            m_model = model;
        }

        public LevelEnumerator (ModelReference model, bool includeLibraryLevels)
            : this (model, includeLibraryLevels, false)
        {
        }

        public bool MoveNext ()
        {
            return null != m_model && ++m_index < m_model.Levels.Count;
        }

        public Level Current
        {
            get { return m_model.Levels[m_index]; }
        }

        public void Dispose ()
        {
        }
    }
}
