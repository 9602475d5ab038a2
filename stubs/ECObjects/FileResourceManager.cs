// Stand-in for the EC object framework: the working copies of a repository's files.
using System.IO;
using Bentley.ECObjects.Instance;
using Bentley.ECSystem.Repository;

namespace Bentley.EC.Persistence.FileSystemResource
{
    public class FileResourceManager
    {
        private readonly RepositoryConnection m_connection;

        public FileResourceManager (RepositoryConnection connection)
        {
            m_connection = connection;
        }

        public string WorkingDirectory
        {
            get { return WorkingDirectoryManager.Get (m_connection); }
        }

        /// <summary>Where the instance's backing file is (or goes) in the working folder.</summary>
        public string GetFileLocation (IECInstance instance)
        {
            return Path.Combine (WorkingDirectory, FileBackedDescriptor.GetFrom (instance.ExtendedData).RelativePath.Replace ('/', Path.DirectorySeparatorChar));
        }

        private string GetRepositoryFile (IECInstance instance)
        {
            return SharePointProvider.GetRepositoryFile (m_connection, FileBackedDescriptor.GetFrom (instance.ExtendedData).RelativePath);
        }

        /// <summary>Whether the repository's file is newer than the working copy (FileNotFoundException when it is gone).</summary>
        public bool HasRepositoryFileChanged (IECInstance instance)
        {
            FileInfo repository = new FileInfo (GetRepositoryFile (instance));
            if (!repository.Exists)
                throw new FileNotFoundException (repository.FullName);
            FileInfo local = new FileInfo (GetFileLocation (instance));
            return !local.Exists || repository.LastWriteTimeUtc > local.LastWriteTimeUtc;
        }

        public bool IsLocalFileSameAsRepository (IECInstance instance)
        {
            string local = GetFileLocation (instance);
            string repository = GetRepositoryFile (instance);
            if (!File.Exists (local) || !File.Exists (repository))
                return false;
            byte[] a = File.ReadAllBytes (local), b = File.ReadAllBytes (repository);
            return System.Linq.Enumerable.SequenceEqual (a, b);
        }

        /// <summary>Whether the file lies in a repository's working folder.</summary>
        public static bool IsManagedFile (string path)
        {
            WorkingDirectoryManager.WorkingDirectoryDescriptor descriptor;
            return WorkingDirectoryManager.TryGetDescriptorFromPath (path, out descriptor);
        }
    }
}
