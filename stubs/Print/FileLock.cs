// Stand-in for the print API: a lock on a file (the file held open for reading, others may not write it).
using System;
using System.IO;

namespace Bentley.Print
{
    public class FileLock
    {
        private FileStream m_stream;

        private FileLock (FileStream stream)
        {
            m_stream = stream;
        }

        /// <summary>True while the lock holds the file.</summary>
        public bool IsValid
        {
            get { return null != m_stream; }
        }

        /// <summary>Locks the file: the lock is invalid when the file is missing or another holder writes it.</summary>
        public static FileLock LockFile (FileSpec filespec)
        {
            try
            {
                return new FileLock (new FileStream (filespec.Hfs, FileMode.Open, FileAccess.Read, FileShare.Read));
            }
            catch (Exception)
            {
                return new FileLock (null);
            }
        }

        public static void UnlockFile (FileLock fileLock)
        {
            if (null == fileLock || null == fileLock.m_stream)
                return;
            fileLock.m_stream.Dispose ();
            fileLock.m_stream = null;
        }

        public static bool IsNullOrInvalid (FileLock fileLock)
        {
            return null == fileLock || !fileLock.IsValid;
        }
    }
}
