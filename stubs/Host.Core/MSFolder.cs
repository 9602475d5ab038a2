// Stand-in for the host program: a folder of the document manager; the stand-in's folders are plain local folders.
using System;

namespace Bentley.Internal.MicroStation
{
    public class MSFolder : IDisposable
    {
        private readonly string m_folderName;

        public MSFolder (string folderName)
        {
            m_folderName = folderName;
        }

        public string GetFolderName ()
        {
            return m_folderName;
        }

        public MSFolderMoniker GetMoniker ()
        {
            return new MSFolderMoniker (m_folderName);
        }

        /// <summary>Whether the folder is kept by a document management system; plain folders are not.</summary>
        public bool IsDMSDocument ()
        {
            return false;
        }

        public void Dispose ()
        {
        }
    }
}
