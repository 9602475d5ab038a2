// Stand-in for the EC object framework: the persistence service; it hands each operation to the provider ([ECExtension]
// class in a loaded assembly or one beside this one) whose plug-in id the connection names.
using System;
using System.IO;
using System.Reflection;
using Bentley.EC.Persistence.Query;
using Bentley.ECSystem.Extensibility;
using Bentley.ECSystem.Repository;

namespace Bentley.EC.Persistence
{
    public class PersistenceService
    {
        public QueryResults ExecuteQuery (RepositoryConnection connection, ECQuery query)
        {
            return GetProvider (connection.RepositoryIdentifier.ECPluginId).ExecuteQuery (connection, query, 0, LoadModifiers.None, null);
        }

        public QueryResults ExecuteQuery (RepositoryConnection connection, ECQuery query, int pageSize)
        {
            return ExecuteQuery (connection, query, pageSize, LoadModifiers.None);
        }

        /// <summary>Results handed out in pages of pageSize (int.MaxValue: no paging).</summary>
        public QueryResults ExecuteQuery (RepositoryConnection connection, ECQuery query, int pageSize, LoadModifiers loadModifiers)
        {
            return GetProvider (connection.RepositoryIdentifier.ECPluginId).ExecuteQuery (connection, query, pageSize, loadModifiers, null);
        }

        /// <summary>The schemas the connection's repository holds (its provider's), to resolve classes read from XML.</summary>
        /// <summary>The full names of the schemas the connection holds.</summary>
        public string[] GetSchemaFullNames (RepositoryConnection connection)
        {
            return GetConnectionSchemas (connection).ConvertAll (s => s.FullName).ToArray ();
        }

        public object GetSchemaContext (RepositoryConnection connection)
        {
            return GetProvider (connection.RepositoryIdentifier.ECPluginId).GetSchemas (connection);
        }

        /// <summary>The schemas the connection's repository holds, and when asked the schemas they reference (each once).</summary>
        public System.Collections.Generic.List<Bentley.ECObjects.Schema.IECSchema> GetConnectionSchemas (RepositoryConnection connection, bool includeReferencedSchemas)
        {
            // By the provider's local schema names, as a provider that reads its schemas on demand answers only those.
            PersistenceProvider provider = GetProvider (connection.RepositoryIdentifier.ECPluginId);
            System.Collections.Generic.List<Bentley.ECObjects.Schema.IECSchema> schemas = new System.Collections.Generic.List<Bentley.ECObjects.Schema.IECSchema> ();
            foreach (string name in provider.GetLocalSchemaNames (connection) ?? new string[0])
                if (null != provider.GetSchema (connection, name))
                    schemas.Add (provider.GetSchema (connection, name));
            for (int i = 0; includeReferencedSchemas && i < schemas.Count; i++)
                foreach (Bentley.ECObjects.Schema.IECSchema referenced in schemas[i].GetReferencedSchemas () ?? new Bentley.ECObjects.Schema.IECSchema[0])
                    if (!schemas.Exists (s => s.FullName == referenced.FullName))
                        schemas.Add (referenced);
            return schemas;
        }

        public System.Collections.Generic.List<Bentley.ECObjects.Schema.IECSchema> GetConnectionSchemas (RepositoryConnection connection)
        {
            return GetConnectionSchemas (connection, false);
        }

        /// <summary>The policy of the connection's repository (its provider's).</summary>
        public PersistenceServicePolicy GetRepositoryConnectionPolicy (RepositoryConnection connection, System.Collections.Generic.ICollection<string> policyAssertions)
        {
            return GetProviderPolicy (connection, policyAssertions);
        }

        /// <summary>The plug-in id when the repository holds a schema of that name whose version matches (Latest,
        /// LatestCompatible: same major version, minor at least the one asked; others: the same version); else null.</summary>
        public string SupportsSchema (RepositoryConnection connection, string ecPluginId, string schemaName, int versionMajor, int versionMinor, Bentley.ECObjects.Schema.SchemaMatchType matchType)
        {
            foreach (Bentley.ECObjects.Schema.IECSchema schema in GetProvider (ecPluginId).GetSchemas (connection))
            {
                if (schema.Name != schemaName || schema.VersionMajor != versionMajor)
                    continue;
                bool latest = Bentley.ECObjects.Schema.SchemaMatchType.Latest == matchType || Bentley.ECObjects.Schema.SchemaMatchType.LatestCompatible == matchType;
                if (latest ? schema.VersionMinor >= versionMinor : schema.VersionMinor == versionMinor)
                    return ecPluginId;
            }
            return null;
        }

        /// <summary>Stores the schema in the repository; a provider that takes no schemas refuses.</summary>
        public void ImportSchema (RepositoryConnection connection, string ecPluginId, Bentley.ECObjects.Schema.IECSchema schema, IExtendedParameters extendedParameters)
        {
            GetProvider (ecPluginId).ImportSchema (connection, schema, extendedParameters);
        }

        /// <summary>The full names of the schemas the connection's repository holds.</summary>
        public string[] GetLocalSchemaNames (RepositoryConnection connection)
        {
            return GetProvider (connection.RepositoryIdentifier.ECPluginId).GetLocalSchemaNames (connection);
        }

        public Bentley.ECObjects.Schema.IECSchema GetSchema (RepositoryConnection connection, string schemaFullName)
        {
            return GetProvider (connection.RepositoryIdentifier.ECPluginId).GetSchema (connection, schemaFullName);
        }

        /// <summary>The policy of the connection's provider: those of the asked assertions it states.</summary>
        public PersistenceServicePolicy GetProviderPolicy (RepositoryConnection connection, System.Collections.Generic.ICollection<string> policyAssertions)
        {
            PersistenceServicePolicy policy = new PersistenceServicePolicy (ECPolicyEnforcement.Enforce);
            GetProvider (connection.RepositoryIdentifier.ECPluginId).GetProviderPolicy (policy, policyAssertions, null);
            return policy;
        }

        public void CommitChangeSet (RepositoryConnection connection, ChangeSet changeSet)
        {
            CommitChangeSet (connection, changeSet, null);
        }

        public void CommitChangeSet (RepositoryConnection connection, ChangeSet changeSet, string comments)
        {
            GetProvider (connection.RepositoryIdentifier.ECPluginId).CommitChangeSet (connection, changeSet, comments, WriteModifiers.None, null, null, null, null);
            RaiseInstanceChanged (connection, changeSet);
        }

        public void CommitChangeSet (RepositoryConnection connection, ChangeSet changeSet, string comments, WriteModifiers writeModifiers, System.Collections.Generic.IList<Bentley.ECSystem.Operations.ECOperation> preCommitSequence, System.Collections.Generic.IList<Bentley.ECSystem.Operations.ECOperation> postCommitSequence, Bentley.ECSystem.BatchExecutionController<Bentley.ECObjects.Instance.IECInstance> batchExecutionController)
        {
            GetProvider (connection.RepositoryIdentifier.ECPluginId).CommitChangeSet (connection, changeSet, comments, writeModifiers, preCommitSequence, postCommitSequence, batchExecutionController, null);
            RaiseInstanceChanged (connection, changeSet);
        }

        /// <summary>
        /// After a commit, as the host does: the instance-changed event (hook code 1) to the registered hooks, one
        /// record a changed instance of the set.
        /// </summary>
        private static void RaiseInstanceChanged (RepositoryConnection connection, ChangeSet changeSet)
        {
            InstanceChangedEventArgs arguments = new InstanceChangedEventArgs (connection);
            foreach (Bentley.ECObjects.Instance.IECInstance instance in changeSet)
                if (ChangeSetElementState.Unchanged != changeSet.GetState (instance))
                    arguments.InstanceChangeRecords.Add (new InstanceChangeRecord { ResourceChangeType = ChangeSetElementState.Expanded, InstanceChangeType = changeSet.GetState (instance), ClassOfInstance = instance.ClassDefinition, InstanceAfterChange = instance });
            int returncode = 0;
            if (arguments.InstanceChangeRecords.Count > 0)
                EventHookManager.RaiseEvent (InstanceChangedEvent.ApplicationKey, 1, new InstanceChangedEvent (arguments), ref returncode);
        }

        /// <summary>Runs the operations, in order, on each instance the query finds.</summary>
        public void ExecuteOperations (RepositoryConnection connection, ECQuery query, string comments, System.Collections.Generic.IList<Bentley.ECSystem.Operations.ECOperation> operationSequence, LoadModifiers loadModifiers, WriteModifiers writeModifiers, Bentley.ECSystem.BatchExecutionController<Bentley.ECObjects.Instance.IECInstance> batchExecutionController)
        {
            GetProvider (connection.RepositoryIdentifier.ECPluginId).ExecuteOperations (connection, query, comments, operationSequence, loadModifiers, writeModifiers, batchExecutionController, null);
        }

        /// <summary>Runs the operations, in order, on each instance of the container.</summary>
        public void ExecuteOperations (RepositoryConnection connection, Bentley.ECSystem.PageableContainer<Bentley.ECObjects.Instance.IECInstance> container, string comments, System.Collections.Generic.IList<Bentley.ECSystem.Operations.ECOperation> operationSequence, LoadModifiers loadModifiers, WriteModifiers writeModifiers, Bentley.ECSystem.BatchExecutionController<Bentley.ECObjects.Instance.IECInstance> batchExecutionController)
        {
            GetProvider (connection.RepositoryIdentifier.ECPluginId).ExecuteOperations (connection, container, comments, operationSequence, loadModifiers, writeModifiers, batchExecutionController, null);
        }

        /// <summary>The provider whose ECPluginId, or the id of whose GetECPluginIdentifier, is pluginId.</summary>
        internal static PersistenceProvider GetProvider (string pluginId)
        {
            PersistenceProvider provider = FindExtension<PersistenceProvider> (p => p.ECPluginId == pluginId || p.GetECPluginIdentifier (null).Id == pluginId);
            if (null == provider)
                throw new InvalidOperationException ("No provider for plug-in " + pluginId);
            return provider;
        }

        /// <summary>The first [ECExtension] class of type T that matches, in a loaded assembly or one beside this one; null when none does.</summary>
        internal static T FindExtension<T> (Predicate<T> match) where T : class
        {
            T extension = FindExtension (AppDomain.CurrentDomain.GetAssemblies (), match);
            if (null != extension)
                return extension;
            string folder = Path.GetDirectoryName (new Uri (typeof (PersistenceService).Assembly.EscapedCodeBase).LocalPath);
            foreach (string file in Directory.GetFiles (folder, "*.dll"))
            {
                Assembly assembly;
                try { assembly = Assembly.LoadFrom (file); }
                catch (Exception) { continue; }
                extension = FindExtension (new Assembly[] { assembly }, match);
                if (null != extension)
                    return extension;
            }
            return null;
        }

        internal static T FindExtension<T> (Assembly[] assemblies, Predicate<T> match) where T : class
        {
            foreach (Assembly assembly in assemblies)
            {
                Type[] types;
                try { types = assembly.GetTypes (); }
                catch (ReflectionTypeLoadException) { continue; }
                foreach (Type type in types)
                {
                    if (type.IsAbstract || !typeof (T).IsAssignableFrom (type) || !type.IsDefined (typeof (ECExtensionAttribute), false))
                        continue;
                    T extension = (T)Activator.CreateInstance (type);
                    if (match (extension))
                        return extension;
                }
            }
            return null;
        }
    }
}
