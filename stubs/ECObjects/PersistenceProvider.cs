// Stand-in for the EC object framework: the base of a plug-in's provider, which answers queries for its repositories.
using Bentley.EC.Persistence.Query;
using Bentley.ECSystem.Repository;

namespace Bentley.EC.Persistence
{
    public abstract class PersistenceProvider
    {
        /// <summary>The plug-in id of the repositories this provider serves: its class name unless it says otherwise.</summary>
        public virtual string ECPluginId
        {
            get { return GetType ().Name; }
        }

        /// <summary>The schemas of the connection's repository; none unless the provider says otherwise.</summary>
        public virtual System.Collections.Generic.IList<Bentley.ECObjects.Schema.IECSchema> GetSchemas (RepositoryConnection connection)
        {
            return new Bentley.ECObjects.Schema.IECSchema[0];
        }

        /// <summary>Called when RepositoryConnectionService opens a connection to one of this provider's repositories; throws when it cannot be opened.</summary>
        public virtual void OpenConnection (RepositoryConnection connection)
        {
        }

        /// <summary>Called when RepositoryConnectionService closes the connection.</summary>
        public virtual void CloseConnection (RepositoryConnection connection)
        {
        }

        public abstract QueryResults ExecuteQuery (RepositoryConnection connection, ECQuery query, int pageSize, LoadModifiers loadModifiers, IExtendedParameters extendedParameters);

        /// <summary>The plug-in this provider is: by default its ECPluginId, shown under the same name.</summary>
        public virtual Bentley.ECSystem.Extensibility.ECPluginIdentifier GetECPluginIdentifier (Bentley.ECSystem.Session.ECSession session)
        {
            return new Bentley.ECSystem.Extensibility.ECPluginIdentifier (ECPluginId, ECPluginId);
        }

        /// <summary>The full names of GetSchemas.</summary>
        public virtual string[] GetLocalSchemaNames (RepositoryConnection connection)
        {
            return System.Linq.Enumerable.ToArray (System.Linq.Enumerable.Select (GetSchemas (connection), s => s.FullName));
        }

        /// <summary>The schema of GetSchemas with that full name; null when there is none.</summary>
        public virtual Bentley.ECObjects.Schema.IECSchema GetSchema (RepositoryConnection connection, string schemaFullName)
        {
            return System.Linq.Enumerable.FirstOrDefault (GetSchemas (connection), s => s.FullName == schemaFullName);
        }

        /// <summary>Adds to policy the assertions (by name) the provider states; none unless it says otherwise.</summary>
        public virtual void GetProviderPolicy (PersistenceServicePolicy policy, System.Collections.Generic.ICollection<string> policyAssertions, IExtendedParameters extendedParameters)
        {
        }

        /// <summary>Stores the schema in the repository; a provider that takes no schemas refuses (SchemaNotSupportedException).</summary>
        public virtual void ImportSchema (RepositoryConnection connection, Bentley.ECObjects.Schema.IECSchema schema, IExtendedParameters extendedParameters)
        {
            throw new Bentley.EC.Persistence.Operations.SchemaNotSupportedException (GetType ().Name + " takes no schemas");
        }

        /// <summary>Writes the changes; a provider that writes nothing refuses (NotSupportedException).</summary>
        public virtual void CommitChangeSet (RepositoryConnection connection, ChangeSet changeSet, string comments, WriteModifiers writeModifiers, System.Collections.Generic.IList<Bentley.ECSystem.Operations.ECOperation> preCommitSequence, System.Collections.Generic.IList<Bentley.ECSystem.Operations.ECOperation> postCommitSequence, Bentley.ECSystem.BatchExecutionController<Bentley.ECObjects.Instance.IECInstance> batchExecutionController, IExtendedParameters extendedParameters)
        {
            throw new System.NotSupportedException (GetType ().Name + " writes nothing");
        }

        public virtual void ExecuteOperations (RepositoryConnection connection, Bentley.ECSystem.PageableContainer<Bentley.ECObjects.Instance.IECInstance> container, string comments, System.Collections.Generic.IList<Bentley.ECSystem.Operations.ECOperation> operationSequence, LoadModifiers loadModifiers, WriteModifiers writeModifiers, Bentley.ECSystem.BatchExecutionController<Bentley.ECObjects.Instance.IECInstance> batchExecutionController, IExtendedParameters extendedParameters)
        {
            throw new System.NotSupportedException (GetType ().Name + " runs no operations");
        }

        public virtual void ExecuteOperations (RepositoryConnection connection, ECQuery query, string comments, System.Collections.Generic.IList<Bentley.ECSystem.Operations.ECOperation> operationSequence, LoadModifiers loadModifiers, WriteModifiers writeModifiers, Bentley.ECSystem.BatchExecutionController<Bentley.ECObjects.Instance.IECInstance> batchExecutionController, IExtendedParameters extendedParameters)
        {
            throw new System.NotSupportedException (GetType ().Name + " runs no operations");
        }
    }
}
