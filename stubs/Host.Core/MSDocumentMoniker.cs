// Stand-in for the host program: a moniker of a document, the name it is stored under and the file it resolves to.
using System;

namespace Bentley.Internal.MicroStation
{
    public class MSDocumentMoniker : MSBaseMoniker, IDisposable
    {
        private readonly string m_moniker;
        private readonly string m_fullPath;
        private readonly bool m_isEmbedded;

        public MSDocumentMoniker (string moniker, string fullPath, bool isEmbedded) : base (moniker)
        {
            m_moniker = moniker;
            m_fullPath = fullPath;
            m_isEmbedded = isEmbedded;
        }

        public string FullPath
        {
            get { return m_fullPath; }
        }

        /// <summary>The name the moniker is stored under.</summary>
        public string GetMonikerString ()
        {
            return m_moniker;
        }

        /// <summary>The name the host's callers take as the document's path: the full path it resolves to.</summary>
        public string GetDisplayName ()
        {
            return string.IsNullOrEmpty (m_fullPath) ? m_moniker : m_fullPath;
        }

        /// <summary>The file the moniker names.</summary>
        public string GetFileName ()
        {
            return m_fullPath ?? m_moniker;
        }

        public bool IsEmbedded ()
        {
            return m_isEmbedded;
        }

        public void Dispose ()
        {
        }
    }
}
