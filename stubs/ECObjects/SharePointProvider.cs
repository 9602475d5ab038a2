// Stand-in for the EC framework's document-library provider (plug-in "Bentley.ECOM.SharePointProvider"): the
// repository is a local folder that the location names (a path or a file:// URL). Each file is a Document, each
// folder a Folder, keyed by its path relative to the folder. A check-out is a lock file under ".locks" naming its
// user; an update keeps the replaced file under ".versions" as "<name>.<n>"; a document's edited columns are kept
// under ".properties" as "<name>.xml".
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Bentley.EC.Persistence.FileSystemResource;
using Bentley.EC.Persistence.Operations;
using Bentley.EC.Persistence.Query;
using Bentley.EC.Presentation.Navigation;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECSystem;
using Bentley.ECSystem.Extensibility;
using Bentley.ECSystem.Operations;
using Bentley.ECSystem.Repository;

namespace Bentley.EC.Persistence
{
    [ECExtension]
    public class SharePointProvider : PersistenceProvider
    {
        private static ECSchema s_schema;

        public override string ECPluginId
        {
            get { return "Bentley.ECOM.SharePointProvider"; }
        }

        public override IList<IECSchema> GetSchemas (RepositoryConnection connection)
        {
            return new IECSchema[] { Schema, DynamicSchema };
        }

        private static ECSchema s_dynamicSchema;

        /// <summary>Bentley_SP_Dynamic 1.0: the lists' custom-column classes; a folder library has no custom columns.</summary>
        internal static ECSchema DynamicSchema
        {
            get
            {
                if (null == s_dynamicSchema)
                    s_dynamicSchema = new ECSchema ("Bentley_SP_Dynamic", 1, 0, "spd");
                return s_dynamicSchema;
            }
        }

        /// <summary>Bentley_SP 1.0: Document, Folder and TemplateFile (Name, FileRef, Title, FileSizeDisplay) and the
        /// library's other classes without properties.</summary>
        internal static ECSchema Schema
        {
            get
            {
                if (null == s_schema)
                {
                    ECSchema schema = new ECSchema ("Bentley_SP", 1, 0, "sp");
                    foreach (string name in new string[] { "Document", "Folder", "TemplateFile" })
                    {
                        ECClass ecClass = new ECClass (name);
                        foreach (string property in new string[] { "Name", "FileRef", "Title", "FileSizeDisplay" })
                            ecClass.Add (new ECProperty (property, Bentley.ECObjects.ECObjects.StringType));
                        schema.AddClass (ecClass);
                    }
                    foreach (string name in new string[] { "List", "View", "User", "TitleBlockField", "TitleBlockList" })
                        schema.AddClass (new ECClass (name));
                    s_schema = schema;
                }
                return s_schema;
            }
        }

        /// <summary>The local folder the connection's location names.</summary>
        internal static string GetRoot (RepositoryConnection connection)
        {
            string location = connection.RepositoryIdentifier.Location;
            Uri uri;
            return Uri.TryCreate (location, UriKind.Absolute, out uri) && uri.IsFile ? uri.LocalPath : location;
        }

        /// <summary>Refuses a location that is not an existing folder.</summary>
        public override void OpenConnection (RepositoryConnection connection)
        {
            if (!Directory.Exists (GetRoot (connection)))
                throw new DirectoryNotFoundException ("No document library at " + connection.RepositoryIdentifier.Location);
        }

        internal string GetMoniker (RepositoryConnection connection, string relativePath)
        {
            string location = connection.RepositoryIdentifier.Location.TrimEnd ('/');
            return string.IsNullOrEmpty (relativePath) ? location : location + "/" + relativePath;
        }

        /// <summary>The path relative to the repository of a moniker within it; null for one outside it.</summary>
        internal static string GetRelativePath (RepositoryConnection connection, string moniker)
        {
            string location = connection.RepositoryIdentifier.Location.TrimEnd ('/');
            if (null == moniker || !moniker.Replace ('\\', '/').StartsWith (location, StringComparison.OrdinalIgnoreCase))
                return null;
            return moniker.Replace ('\\', '/').Substring (location.Length).Trim ('/');
        }

        internal static string GetRepositoryFile (RepositoryConnection connection, string relativePath)
        {
            return Path.Combine (GetRoot (connection), relativePath.Replace ('/', Path.DirectorySeparatorChar));
        }

        internal NavNode GetNodeByMoniker (RepositoryConnection connection, string moniker)
        {
            string relativePath = GetRelativePath (connection, moniker);
            if (null == relativePath)
                return null;
            string path = GetRepositoryFile (connection, relativePath);
            bool isFile = File.Exists (path);
            if (!isFile && !Directory.Exists (path))
                return null;
            NavNode node = new NavNode (new ECTypedKey (Schema.GetClass (isFile ? "Document" : "Folder"), relativePath), Path.GetFileName (path.TrimEnd (Path.DirectorySeparatorChar)), isFile, !isFile);
            node.ExtendedData["moniker"] = GetMoniker (connection, relativePath);
            return node;
        }

        internal List<NavNode> GetChildren (RepositoryConnection connection, string relativePath)
        {
            List<NavNode> children = new List<NavNode> ();
            string folder = GetRepositoryFile (connection, relativePath ?? "");
            List<string> entries = new List<string> (Directory.GetDirectories (folder));
            entries.AddRange (Directory.GetFiles (folder));
            foreach (string entry in entries)
                if (!Path.GetFileName (entry).StartsWith ("."))
                    children.Add (GetNodeByMoniker (connection, GetMoniker (connection, (string.IsNullOrEmpty (relativePath) ? "" : relativePath + "/") + Path.GetFileName (entry))));
            return children;
        }

        private static string GetLockFile (RepositoryConnection connection, string relativePath)
        {
            return Path.Combine (Path.Combine (GetRoot (connection), ".locks"), relativePath.Replace ('/', '_') + ".lock");
        }

        internal static LockDescriptor GetLockDescriptor (RepositoryConnection connection, string relativePath)
        {
            string lockFile = GetLockFile (connection, relativePath);
            if (!File.Exists (lockFile))
                return new LockDescriptor (LockState.NotLocked, false, false, null);
            string owner = File.ReadAllText (lockFile).Trim ();
            return new LockDescriptor (LockState.Locked, owner == Environment.UserName, false, owner);
        }

        internal static void ReleaseLock (RepositoryConnection connection, string relativePath)
        {
            if (GetLockDescriptor (connection, relativePath).ActiveUserHoldsLock)
                File.Delete (GetLockFile (connection, relativePath));
        }

        /// <summary>A Document instance for the file, with its backing file, lock and moniker in its extended data.</summary>
        internal IECInstance CreateDocument (RepositoryConnection connection, string relativePath)
        {
            IECInstance document = Schema.GetClass ("Document").CreateInstance ();
            document.InstanceId = relativePath;
            document["Name"].StringValue = Path.GetFileName (relativePath);
            document["Title"].StringValue = Path.GetFileNameWithoutExtension (relativePath);
            document["FileRef"].StringValue = GetMoniker (connection, relativePath);
            document["FileSizeDisplay"].StringValue = new FileInfo (GetRepositoryFile (connection, relativePath)).Length.ToString ();
            if (File.Exists (GetPropertiesFile (connection, relativePath)))
                foreach (XElement column in XElement.Load (GetPropertiesFile (connection, relativePath)).Elements ())
                    document[column.Name.LocalName].StringValue = column.Value;
            FileBackedDescriptor.SetIn (document, new FileBackedDescriptor (relativePath));
            LockDescriptor.SetIn (document, GetLockDescriptor (connection, relativePath));
            LocationMonikerDescriptorAccessor.SetIn (document, new MonikerDescriptor (GetMoniker (connection, relativePath)));
            return document;
        }

        /// <summary>The documents the query's moniker and instance-id (IN) expressions name (those that exist); with none, every document.</summary>
        public override QueryResults ExecuteQuery (RepositoryConnection connection, ECQuery query, int pageSize, LoadModifiers loadModifiers, IExtendedParameters extendedParameters)
        {
            List<IECInstance> documents = new List<IECInstance> ();
            List<string> monikers = new List<string> ();
            for (int i = 0; i < query.WhereClause.Count; i++)
                if (query.WhereClause[i] is MonikerExpression)
                    monikers.AddRange (((MonikerExpression)query.WhereClause[i]).Monikers);
                else if (query.WhereClause[i] is ECInstanceIdExpression && RelationalOperator.IN == ((ECInstanceIdExpression)query.WhereClause[i]).Operator)
                    foreach (string instanceId in ((ECInstanceIdExpression)query.WhereClause[i]).InstanceIdSet)
                        monikers.Add (GetMoniker (connection, instanceId));
            if (0 == monikers.Count)
                foreach (string file in Directory.GetFiles (GetRoot (connection), "*", SearchOption.AllDirectories))
                    if (!file.Substring (GetRoot (connection).Length).Contains (Path.DirectorySeparatorChar + "."))
                        monikers.Add (GetMoniker (connection, file.Substring (GetRoot (connection).Length).Trim (Path.DirectorySeparatorChar).Replace (Path.DirectorySeparatorChar, '/')));
            foreach (string moniker in monikers)
            {
                string relativePath = GetRelativePath (connection, moniker);
                if (null != relativePath && File.Exists (GetRepositoryFile (connection, relativePath)))
                    documents.Add (CreateDocument (connection, relativePath));
            }
            return new QueryResults (connection, documents.Count, pageSize, new ForwardCursorDataSupplier<IECInstance> (documents), query);
        }

        public override void ExecuteOperations (RepositoryConnection connection, ECQuery query, string comments, IList<ECOperation> operationSequence, LoadModifiers loadModifiers, WriteModifiers writeModifiers, BatchExecutionController<IECInstance> batchExecutionController, IExtendedParameters extendedParameters)
        {
            ExecuteOperations (connection, new PageableContainer<IECInstance> (ExecuteQuery (connection, query, -1, loadModifiers, extendedParameters)), comments, operationSequence, loadModifiers, writeModifiers, batchExecutionController, extendedParameters);
        }

        /// <summary>Runs the operations in order on each instance; each outcome goes to the controller, or a failure is
        /// thrown when there is none.</summary>
        public override void ExecuteOperations (RepositoryConnection connection, PageableContainer<IECInstance> container, string comments, IList<ECOperation> operationSequence, LoadModifiers loadModifiers, WriteModifiers writeModifiers, BatchExecutionController<IECInstance> batchExecutionController, IExtendedParameters extendedParameters)
        {
            foreach (IECInstance instance in container)
            {
                Exception error = null;
                try
                {
                    foreach (ECOperation operation in operationSequence ?? new ECOperation[0])
                        Execute (connection, instance, operation);
                }
                catch (Exception ex)
                {
                    if (null == batchExecutionController)
                        throw;
                    error = ex;
                }
                if (null != batchExecutionController)
                    batchExecutionController.ReportResult (instance, error);
            }
        }

        private static string GetPropertiesFile (RepositoryConnection connection, string relativePath)
        {
            return Path.Combine (Path.Combine (GetRoot (connection), ".properties"), relativePath.Replace ('/', '_') + ".xml");
        }

        /// <summary>Keeps the changed documents' columns (all but those the file gives: Name, FileRef, FileSizeDisplay),
        /// then runs the post-commit operations on them.</summary>
        public override void CommitChangeSet (RepositoryConnection connection, ChangeSet changeSet, string comments, WriteModifiers writeModifiers, IList<ECOperation> preCommitSequence, IList<ECOperation> postCommitSequence, BatchExecutionController<IECInstance> batchExecutionController, IExtendedParameters extendedParameters)
        {
            List<IECInstance> documents = new List<IECInstance> ();
            foreach (IECInstance instance in changeSet)
                if (FileBackedDescriptor.IsContainedIn (instance.ExtendedData))
                {
                    documents.Add (instance);
                    XElement columns = new XElement ("Document");
                    foreach (IECPropertyValue value in instance)
                        if (!value.IsNull && Array.IndexOf (new string[] { "Name", "FileRef", "FileSizeDisplay" }, value.Property.Name) < 0)
                            columns.Add (new XElement (value.Property.Name, value.StringValue));
                    string propertiesFile = GetPropertiesFile (connection, FileBackedDescriptor.GetFrom (instance.ExtendedData).RelativePath);
                    Directory.CreateDirectory (Path.GetDirectoryName (propertiesFile));
                    columns.Save (propertiesFile);
                }
            ExecuteOperations (connection, new PageableContainer<IECInstance> (documents), comments, postCommitSequence, LoadModifiers.None, writeModifiers, batchExecutionController, extendedParameters);
        }

        private void Execute (RepositoryConnection connection, IECInstance document, ECOperation operation)
        {
            string relativePath = FileBackedDescriptor.GetFrom (document.ExtendedData).RelativePath;
            string repositoryFile = GetRepositoryFile (connection, relativePath);
            string workingFile = new FileResourceManager (connection).GetFileLocation (document);
            LockDescriptor lockDescriptor = GetLockDescriptor (connection, relativePath);
            if (operation is RetrieveBackingFileOperation)
            {
                if (!File.Exists (repositoryFile))
                    throw new ResourceNotExistException (relativePath);
                // A working copy that differs from the repository's file is kept, replaced, or (none chosen) refused.
                bool differs = File.Exists (workingFile) && !new FileResourceManager (connection).IsLocalFileSameAsRepository (document);
                ResourceConflictHandling handling = ((RetrieveBackingFileOperation)operation).ConflictHandling;
                if (differs && ResourceConflictHandling.Prompt == handling)
                    throw new FileRetrievalConflictException ("The local copy of " + relativePath + " differs from the library's");
                if (!differs || ResourceConflictHandling.Overwrite == handling)
                {
                    Directory.CreateDirectory (Path.GetDirectoryName (workingFile));
                    if (File.Exists (workingFile))
                        File.SetAttributes (workingFile, FileAttributes.Normal);
                    File.Copy (repositoryFile, workingFile, true);
                }
            }
            else if (operation is ObtainLockOperation)
            {
                if (LockState.Locked == lockDescriptor.CurrentState && !lockDescriptor.ActiveUserHoldsLock)
                    throw new InstanceAlreadyLockedException (relativePath + " is checked out to " + lockDescriptor.LockOwner);
                Directory.CreateDirectory (Path.GetDirectoryName (GetLockFile (connection, relativePath)));
                File.WriteAllText (GetLockFile (connection, relativePath), Environment.UserName);
            }
            else if (operation is UpdateOperation)
            {
                if (!lockDescriptor.ActiveUserHoldsLock)
                    throw new LockRequiredException (relativePath + " is not checked out to " + Environment.UserName);
                string versions = Path.Combine (GetRoot (connection), ".versions");
                Directory.CreateDirectory (versions);
                string kept = Path.Combine (versions, relativePath.Replace ('/', '_'));
                int version = 1;
                while (File.Exists (kept + "." + version))
                    version++;
                File.Copy (repositoryFile, kept + "." + version);
                File.Copy (workingFile, repositoryFile, true);
            }
            else if (operation is ManageLockOperation && ((ManageLockOperation)operation).ReleasesLock)
                ReleaseLock (connection, relativePath);
            LockDescriptor.SetIn (document, GetLockDescriptor (connection, relativePath));
        }
    }
}
