// Stand-in for the host program: a list of document monikers, opaque to managed code (only pointers to it are passed).
namespace Bentley.Internal.MicroStation
{
    public class MSDocumentMonikerList : System.IDisposable
    {
        private readonly System.Collections.Generic.List<MSDocumentMoniker> m_monikers = new System.Collections.Generic.List<MSDocumentMoniker> ();

        public void Add (MSDocumentMoniker moniker)
        {
            m_monikers.Add (moniker);
        }

        public MSDocumentMoniker GetEntry (int index)
        {
            return m_monikers[index];
        }

        public void Dispose ()
        {
            m_monikers.Clear ();
        }
    }
}
