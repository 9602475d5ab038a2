// Stand-in for the EC object framework: single-file repository operations (lock state, purge, undo, insert).
using System.IO;
using Bentley.EC.Persistence.FileSystemResource;
using Bentley.ECObjects.Instance;
using Bentley.ECSystem;
using Bentley.ECSystem.Repository;

namespace Bentley.EC.Persistence.Operations
{
    public static class FileOperationHelper
    {
        public static bool IsLocked (RepositoryConnection connection, ECTypedKey key, out LockDescriptor lockDescriptor)
        {
            lockDescriptor = SharePointProvider.GetLockDescriptor (connection, key.InstanceId);
            return LockState.Locked == lockDescriptor.CurrentState;
        }

        /// <summary>Deletes the working copy of the file.</summary>
        public static void PurgeLocal (RepositoryConnection connection, ECTypedKey key, string comments, bool purgeBackup, bool a, bool b, bool c)
        {
            string local = Path.Combine (WorkingDirectoryManager.Get (connection), key.InstanceId.Replace ('/', Path.DirectorySeparatorChar));
            if (File.Exists (local))
            {
                File.SetAttributes (local, FileAttributes.Normal);
                File.Delete (local);
            }
        }

        /// <summary>Releases the user's lock and deletes the working copy.</summary>
        public static void UndoRepositoryChangesAndReleaseLock (RepositoryConnection connection, ECTypedKey key, string comments, bool purgeBackup, bool a, bool b, bool c)
        {
            SharePointProvider.ReleaseLock (connection, key.InstanceId);
            PurgeLocal (connection, key, comments, purgeBackup, a, b, c);
        }

        /// <summary>Copies the file into the folder the parent key names; the new Document.</summary>
        public static IECInstance InsertFile (RepositoryConnection connection, ECTypedKey parentKey, string sourceFile, object a, object b)
        {
            string relativePath = (string.IsNullOrEmpty (parentKey.InstanceId) ? "" : parentKey.InstanceId + "/") + Path.GetFileName (sourceFile);
            File.Copy (sourceFile, SharePointProvider.GetRepositoryFile (connection, relativePath), true);
            return new SharePointProvider ().CreateDocument (connection, relativePath);
        }
    }
}
