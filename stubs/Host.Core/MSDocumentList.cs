// Stand-in for the host program: a list of documents handed to the document manager together.
using System;
using System.Collections.Generic;

namespace Bentley.Internal.MicroStation
{
    public class MSDocumentList : IDisposable
    {
        private readonly List<MSDocument> m_documents = new List<MSDocument> ();

        public void Add (MSDocument document)
        {
            m_documents.Add (document);
        }

        public int GetCount ()
        {
            return m_documents.Count;
        }

        public MSDocument GetEntry (int index)
        {
            return m_documents[index];
        }

        public void Dispose ()
        {
            m_documents.Clear ();
        }
    }
}
