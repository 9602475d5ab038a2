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
    }
}
