// Stand-in for the host program: a list of file and folder monikers.
using System;
using System.Collections.Generic;

namespace Bentley.Internal.MicroStation
{
    public class MSBaseMonikerList : IDisposable
    {
        private readonly List<MSBaseMoniker> m_monikers = new List<MSBaseMoniker> ();

        public void Add (MSBaseMoniker moniker)
        {
            m_monikers.Add (moniker);
        }

        public int GetCount ()
        {
            return m_monikers.Count;
        }

        public MSBaseMoniker GetEntry (int index)
        {
            return m_monikers[index];
        }

        public void Dispose ()
        {
            m_monikers.Clear ();
        }
    }
}
