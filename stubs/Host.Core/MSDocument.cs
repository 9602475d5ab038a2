// Stand-in for the host program: a document chosen or created through the host's file dialogs.
using System;

namespace Bentley.Internal.MicroStation
{
    public class MSDocument : IDisposable
    {
        private readonly string m_fileName;

        public MSDocument (string fileName)
        {
            m_fileName = fileName;
        }

        public string GetFileName ()
        {
            return m_fileName;
        }

        /// <summary>The moniker of a file document: its path is its moniker string.</summary>
        public MSDocumentMoniker GetMoniker ()
        {
            return new MSDocumentMoniker (m_fileName, m_fileName, false);
        }

        /// <summary>Tells the document manager the file has been written; 0: taken.</summary>
        public int OnNewFileCreated ()
        {
            return 0;
        }

        /// <summary>Makes the file available locally; documents of the stand-in are plain local files already: 0.</summary>
        public int FetchByOptions (MSDocumentFetchOptions options)
        {
            return 0;
        }

        /// <summary>Whether the document is kept by a document management system; plain files are not.</summary>
        public bool IsDMSDocument ()
        {
            return false;
        }

        /// <summary>Makes the file available locally; plain files are local already: 0.</summary>
        public int Fetch (MSDocumentFetchMode mode)
        {
            return 0;
        }

        /// <summary>Deletes the local file.</summary>
        public void Delete (MSDocumentDeleteOptions options)
        {
            if (System.IO.File.Exists (m_fileName))
                System.IO.File.Delete (m_fileName);
        }

        public void Dispose ()
        {
        }

        /// <summary>A local file: writable unless it is read-only on disk.</summary>
        public MSDocumentAccess GetCurrentUserAccess ()
        {
            return System.IO.File.Exists (m_fileName) && System.IO.FileAttributes.ReadOnly == (System.IO.File.GetAttributes (m_fileName) & System.IO.FileAttributes.ReadOnly) ? MSDocumentAccess.ReadOnly : MSDocumentAccess.Write;
        }

        public bool IsReadOnly ()
        {
            return MSDocumentAccess.ReadOnly == GetAvailableAccess ();
        }

        public MSDocumentAccess GetAvailableAccess ()
        {
            return GetCurrentUserAccess ();
        }

        /// <summary>A local file has no server copy to fall behind.</summary>
        public bool NeedsRefresh ()
        {
            return false;
        }

        public bool HasLocalChanges ()
        {
            return false;
        }

        /// <summary>A local file is its own server copy: nothing to send; 0.</summary>
        public int Put (MSDocumentPutMode mode)
        {
            return 0;
        }

        public int Put (MSDocumentPutMode mode, string comment)
        {
            return 0;
        }

        public int PutByOptions (MSDocumentPutOptions options)
        {
            return 0;
        }
    }
}
