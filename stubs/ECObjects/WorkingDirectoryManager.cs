// Stand-in for the EC object framework: the local working folder of each repository: under the user's local
// application data, "ECWorkingDirectories/<location made a file name>".
using System;
using System.IO;
using Bentley.ECSystem.Repository;

namespace Bentley.EC.Persistence.FileSystemResource
{
    public static class WorkingDirectoryManager
    {
        public class WorkingDirectoryDescriptor
        {
            public WorkingDirectoryDescriptor (string path)
            {
                Path = path;
            }

            public string Path { get; private set; }
        }

        internal static string Root
        {
            get { return Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "ECWorkingDirectories"); }
        }

        public static string Get (RepositoryConnection connection)
        {
            string name = connection.RepositoryIdentifier.Location;
            foreach (char c in Path.GetInvalidFileNameChars ())
                name = name.Replace (c, '_');
            return Path.Combine (Root, name.Replace (':', '_'));
        }

        /// <summary>The working folder holding the path; false for a path in none.</summary>
        public static bool TryGetDescriptorFromPath (string path, out WorkingDirectoryDescriptor descriptor)
        {
            descriptor = null;
            string full = null == path ? "" : Path.GetFullPath (path);
            string root = Root + Path.DirectorySeparatorChar;
            if (!full.StartsWith (root))
                return false;
            string rest = full.Substring (root.Length);
            int separator = rest.IndexOf (Path.DirectorySeparatorChar);
            descriptor = new WorkingDirectoryDescriptor (Path.Combine (Root, separator < 0 ? rest : rest.Substring (0, separator)));
            return true;
        }
    }
}
