// Stand-in for the EC object framework: opens and closes repository connections; the provider and the connection
// provider ([ECExtension]) whose plug-in id the repository names are told of each, and may refuse to open it.
using System.Collections.Generic;
using Bentley.EC.Persistence;
using Bentley.ECSystem.Session;

namespace Bentley.ECSystem.Repository
{
    public class RepositoryConnectionService
    {
        private readonly List<RepositoryConnection> m_open = new List<RepositoryConnection> ();

        public RepositoryConnection Open (ECSession session, RepositoryIdentifier repositoryIdentifier, ConnectionInfo connectionInfo, IExtendedParameters extendedParameters)
        {
            RepositoryConnection connection = new RepositoryConnection (repositoryIdentifier);
            connection.Session = session;
            connection.ConnectionInfo = connectionInfo ?? new ConnectionInfo ();
            connection.ExtendedParameters = extendedParameters;
            PersistenceService.GetProvider (repositoryIdentifier.ECPluginId).OpenConnection (connection);
            RepositoryConnectionProvider connectionProvider = PersistenceService.FindExtension<RepositoryConnectionProvider> (p => p.ECPluginId == repositoryIdentifier.ECPluginId);
            if (null != connectionProvider)
                connectionProvider.Open (connection, extendedParameters);
            lock (m_open)
                m_open.Add (connection);
            return connection;
        }

        public RepositoryConnection Open (ECSession session, string ecPluginId, string location, ConnectionInfo connectionInfo, IExtendedParameters extendedParameters)
        {
            return Open (session, new RepositoryIdentifier (ecPluginId, location), connectionInfo, extendedParameters);
        }

        /// <summary>Open while the connection is among those opened here and not closed.</summary>
        public RepositoryConnectionState GetState (RepositoryConnection connection, IExtendedParameters extendedParameters)
        {
            lock (m_open)
                return m_open.Contains (connection) ? RepositoryConnectionState.Open : RepositoryConnectionState.Closed;
        }

        /// <summary>The identifier of the loaded plug-in of that id; null when none is loaded.</summary>
        public Bentley.ECSystem.Extensibility.ECPluginIdentifier GetECPluginIdentifier (ECSession session, string ecPluginId)
        {
            foreach (Bentley.ECSystem.Extensibility.ECPluginIdentifier identifier in GetECPluginIdentifierCollection (session))
                if (identifier.Id == ecPluginId)
                    return identifier;
            return null;
        }

        public ICollection<RepositoryConnection> GetOpenConnections (ECSession session, IExtendedParameters extendedParameters)
        {
            return GetOpenConnections (session);
        }

        /// <summary>The connections open in the session, in the order they were opened.</summary>
        internal List<RepositoryConnection> GetOpenConnections (ECSession session)
        {
            lock (m_open)
                return m_open.FindAll (c => c.Session == session);
        }

        public void Close (RepositoryConnection connection)
        {
            Close (connection, null);
        }

        /// <summary>The identifiers of the plug-ins whose providers ([ECExtension]) are loaded.</summary>
        public ICollection<Bentley.ECSystem.Extensibility.ECPluginIdentifier> GetECPluginIdentifierCollection (ECSession session)
        {
            List<Bentley.ECSystem.Extensibility.ECPluginIdentifier> identifiers = new List<Bentley.ECSystem.Extensibility.ECPluginIdentifier> ();
            PersistenceService.FindExtension<PersistenceProvider> (System.AppDomain.CurrentDomain.GetAssemblies (), p => { if (!identifiers.Exists (i => i.Id == p.GetECPluginIdentifier (session).Id)) identifiers.Add (p.GetECPluginIdentifier (session)); return false; });
            return identifiers;
        }

        /// <summary>Closes an open connection; one not open (or already closed) is left alone.</summary>
        public void Close (RepositoryConnection connection, IExtendedParameters extendedParameters)
        {
            lock (m_open)
                if (!m_open.Remove (connection))
                    return;
            PersistenceService.GetProvider (connection.RepositoryIdentifier.ECPluginId).CloseConnection (connection);
            RepositoryConnectionProvider connectionProvider = PersistenceService.FindExtension<RepositoryConnectionProvider> (p => p.ECPluginId == connection.RepositoryIdentifier.ECPluginId);
            if (null != connectionProvider)
                connectionProvider.Close (connection, extendedParameters);
        }
    }
}
