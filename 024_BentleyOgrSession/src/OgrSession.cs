using System;
using System.Collections.Generic;
using Bentley.ECSystem;
using Bentley.ECSystem.Repository;
using Bentley.OgrECMapping;
using Bentley.OgrCommon;
using Bentley.EC.Persistence.Operation;
using Bentley.EC.Persistence.Query;
using Bentley.EC.Persistence;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using System.IO;
using Bentley.Exceptions;
using Bentley.Collections;

namespace Bentley.OgrSession
    {
    /// <summary>    
    /// This class represents a session returned to a user. The session
    /// stores and verifies the connection info. The session is registered
    /// to allow caching of repositories and use the same repository 
    /// across different operations.
    /// 
    /// This is an example of how the IRepository.Connect and IRepository.Disconnect
    /// functions can be used/implemented.
    /// </summary>
    public class OgrSession : IDisposable
        {
        Guid m_id = Guid.NewGuid();       // Unique identifier of the session.
        RepositoryConnection m_connection;      // Pointer to connection info.
        private OgrECMapping.OgrECMapping m_ogrECMapping ;             // Pointer to the Ogr data source.
        private bool m_fetchAllInstancesUponConstructionOfQueryEngines;


        /// <summary>
        /// Gets or sets whether to fetch all instances from the
        /// cursor when a new QueryEngine is created or to iterate
        /// through the cursor progressively as the query engine
        /// MoveNext() method is called
        /// </summary>
        public bool FetchAllInstancesUponConstructionOfQueryEngines
            {
            get { return m_fetchAllInstancesUponConstructionOfQueryEngines; }
            set { m_fetchAllInstancesUponConstructionOfQueryEngines = value; }
            }

        /// <summary>
        /// These settings are stored on the mapping, not on the session, so reading or setting them
        /// needs an opened data source.
        /// </summary>
        public Dictionary<string, Dictionary<string, UInt32>> SymbologySettings
            {
            get { return m_ogrECMapping.SymbologySettings; }
            set { m_ogrECMapping.SymbologySettings = value; }
            }

        public Dictionary<string, string> ElevationPropertyNames
            {
            get { return m_ogrECMapping.ElevationPropertyNames; }
            set { m_ogrECMapping.ElevationPropertyNames = value; }
            }
        
        public Dictionary<string,string> SymbolizationTemplateNames
            {
            get { return m_ogrECMapping.SymbolizationTemplateNames; }
            set { m_ogrECMapping.SymbolizationTemplateNames = value; }
            }


        /// <summary>
        /// Constructor for the session.  This is stored in the registry
        /// for lookup during other ECSS function calls with the same ID
        /// as the connection info.  In this implementation the user provided
        /// implementation is cached directly with the session in the registry.
        /// Other implementations may simply look up the user provided information
        /// with the information stored in the connection info.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="extendedParameters"></param>
        public OgrSession (RepositoryConnection connection, IExtendedParameters extendedParameters)
            {
            m_connection = connection;

            ConnectionInfo connectInfo = connection.ConnectionInfo;

            bool open_readonly = false;
            FileInfo fileInfo = new FileInfo(connection.RepositoryIdentifier.Location);
            // Any extension other than .shp (compared case-insensitively) opens the file
            // read-only, so only shapefiles can be written through this session.
            if (string.Compare(fileInfo.Extension, ".SHP", true) != 0)
                open_readonly = true;

            //Create a new OgrECMapping instance for the session.

            string connString = connection.RepositoryIdentifier.Location;

            OgrECMapping.OgrECMapping ogrECMapping = new Bentley.OgrECMapping.OgrECMapping();

            bool dataSourceOpened = ogrECMapping.OpenDataSource(connString, open_readonly);

            // If the data source fails to open, m_ogrECMapping stays null; the symbology and
            // elevation properties and query engines then fail on first use, while Dispose
            // tolerates the null.
            if (dataSourceOpened)
                m_ogrECMapping = ogrECMapping;
            }


        /// <summary>
        /// Standard dispose operator to destroy session elements and allow garbage
        /// collection to release the unmanaged portion.
        /// </summary>
        public virtual void Dispose ()
            {
            if(m_ogrECMapping != null)
                m_ogrECMapping.DestroyDataSource();
            }

        /// <summary>
        /// Access to the unique id for the session.
        /// </summary>
        public Guid ID
            {
            get { return m_id; }
            }

        /// <summary>
        /// Access the connection info associated with this session.
        /// </summary>
        public RepositoryConnection Connection
            {
            get { return m_connection; }
            }

        public OgrECMapping.OgrECMapping OgrECMapping
            {
            get { return m_ogrECMapping; }
            }
        }


    /// <summary>
    /// Used to register and retrieve sessions.  This is a global lookup mechanism
    /// and is implemented based on the ConnectionInfo.
    /// </summary>
    public abstract class SessionRegistry : IEnumerable<OgrSession>
        {
        private const string sessionGuidContextKey = "Bentley.OgrECPlugin.SessionGuid";

        /// map of connections to newly opened connections
        protected Dictionary<RepositoryConnection, RepositoryConnection> m_openConnections;

        public Dictionary<RepositoryConnection, RepositoryConnection> GetOpenConnections ()
            {
            return m_openConnections;
            }

        /// <summary>
        /// Register a new look-up for this session.
        /// </summary>
        /// <param name="session"></param>
        public void Register (OgrSession session)
            {
            if (session == null)
                {
                throw new ArgumentNullException ("session");
                }
            RepositoryConnection connection = session.Connection;

            // A connection counts as registered only if its stored ID maps to a live session, so a
            // connection whose session was unregistered can be registered again.
            if (this.IsRegistered(connection))
                {
                string message = LocalizedStrings.ConnectionIsAlreadyOpened;

                throw ThrowingPolicy.Apply (new Exception (message));
                }

            m_openConnections.Add (connection, connection);
            // The session ID is written into the connection's extended data, and lookups go
            // through that ID rather than the connection object, so the connection must carry this
            // key for GetSession to find the session.
            connection.ExtendedDataValueSetter[sessionGuidContextKey] = session.ID;
            m_list.Add (session.ID, session);
            }


        /// <summary>
        /// Unregister an existing session from the lookup table.
        /// </summary>
        /// <param name="session"></param>
        public void Unregister (OgrSession session)
            {
            if (session.Connection == null || !IsRegistered(session.Connection))
            {
            throw new Exception (LocalizedStrings.OgrSessionIsNotRegistered);
            }

            // The ID stays in the connection's extended data after removal; IsClosed relies on
            // that leftover key to tell a closed connection from one never opened.
            m_list.Remove (session.ID);

            RepositoryConnection openedConnection = null;

           m_openConnections.TryGetValue (session.Connection, out openedConnection);

            if (openedConnection != null)
                {
                m_openConnections.Remove (openedConnection);
                }
            }

        /// <summary>
        /// Locate a session from a connectioninfo.  The connection goes in, the session
        /// comes out.
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public OgrSession GetSession (RepositoryConnection connection)
            {
            if (!this.SupportsConnection (connection))
                return null;
            Guid sessionGuid = GetSessionGuid(connection);
            // An empty ID means the connection never carried the key; a known key whose session
            // was removed also yields null.
            return sessionGuid == Guid.Empty || !m_list.ContainsKey(sessionGuid) ? null : m_list [GetSessionGuid(connection)];
            }

        private bool SupportsConnection (RepositoryConnection connection)
            {
            // Connections belonging to any other plugin are never looked up, even if they carry a
            // session key.
            return connection == null ? false : connection.RepositoryIdentifier.ECPluginID == "Bentley.OgrECPlugin";
            }

        /// <summary>
        /// Determine if a connection is registered in this registry.
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public bool IsRegistered (RepositoryConnection connection)
            {
            return GetSession (connection) != null;
            }

        /// <summary>
        /// Determine if a connection has been closed and refuse requests.
        /// </summary>
        /// <param name="connection"></param>
        /// <returns></returns>
        public bool IsClosed (RepositoryConnection connection)
            {
            // True only for a connection that once held a session here and no longer does; a
            // connection that never registered is not closed.
            return (!this.IsRegistered (connection) 
                && connection.ExtendedData.ContainsKey (sessionGuidContextKey));
            }

        /// <summary>
        /// Access the total number of registered sessions.
        /// </summary>
        public int SessionCount
            {
            get { return m_list.Count; }
            }

        public IEnumerator<OgrSession> GetEnumerator ()
            {
            return this.m_list.Values.GetEnumerator ();
            }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator ()
            {
            return this.GetEnumerator();
            }

        private static Guid GetSessionGuid (RepositoryConnection connection)
            {
            // The stored value is cast to Guid, so anything else put under this key throws when
            // the session is looked up.
            return (connection.ExtendedData.ContainsKey (sessionGuidContextKey)
                    ? (Guid)connection.ExtendedData[sessionGuidContextKey]
                    : Guid.Empty);
            }

        internal OgrSession this [RepositoryConnection connection]
            {
            get { return GetSession (connection); }
            }

        /// The session list itself, indexed by the session ID.  The session
        /// ID of a connection is stored in the connection's extended data.
        Dictionary<Guid, OgrSession> m_list = new Dictionary<Guid, OgrSession> ();
        }

    /// <summary>
    /// Implemnentation of the ECSS QueryEngine interface. Handles query results specific functionality.
    /// </summary>
    public class QueryEngine : IPageableContainerDataSupplier<IECInstance>
        {
        private OgrSession m_ogrSession = null;
        private ECQuery m_ecQuery;
        private IOgrInstanceCursor m_instanceCursor = null;
        private bool m_fetchedAllInstancesAtConstruction;
        private List<IECInstance> m_rootInstances = new List<IECInstance>();
        IECInstance m_currentRootInstance;
        private int m_retrievedInstancesCount;

        public QueryEngine (ECQuery query, OgrSession ogrSession, bool fetchAllInstancesAtConstruction)
            {
            if (query == null)
                {
                throw new ArgumentNullException("query", LocalizedStrings.QueryEngineExpectsSomeECQueryToProcess);
                }
            if (ogrSession == null)
                {
                throw new ArgumentNullException ("ogrSession", LocalizedStrings.QueryEngineNeedsAnInstanceOfOgrSession);
                }
            // keep a copy of the ecQuery for use in iterating instances laters
            m_ecQuery = query;
            // establish the session 
            m_ogrSession = ogrSession;                 // Session holds mapping objects.

            // identify the type of query and create the native query/cursor based on it.
            Bentley.OgrECMapping.OgrECMapping mapping = m_ogrSession.OgrECMapping;

            m_instanceCursor = GetAppropriateInstanceCursorForQuery(mapping, m_ecQuery);

            // Reading up front honours MaxResults, where -1 means no limit; with MaxResults 3 the
            // loop stops after the third instance even if the cursor has more.
            if (fetchAllInstancesAtConstruction)
                {                  
                IECInstance rootIecInstance;

                while ((rootIecInstance = m_instanceCursor.Read()) != null)
                    {
                    m_rootInstances.Add(rootIecInstance);

                    // take max. requested results into consideration 
                    if ((m_rootInstances.Count >= m_ecQuery.MaxResults) && (m_ecQuery.MaxResults != -1))
                        {
                        break;
                        }
                    }
                // The flag is set only inside this branch, so when not prefetching it keeps its
                // default false and MoveNext reads from the cursor.
                m_fetchedAllInstancesAtConstruction = fetchAllInstancesAtConstruction;
            }
            }


        private IOgrInstanceCursor GetAppropriateInstanceCursorForQuery (OgrECMapping.OgrECMapping mapping, ECQuery ecQuery)
            {
            WhereCriteria whereCriteria = ecQuery.WhereClause;

            // The order of checks matters: any query with search classes and no criteria is a
            // select-all, and a single key expression is handled before the instance-id case,
            // which also needs exactly one search class.
            if (ecQuery.SearchClasses.Count > 0 && whereCriteria.Count == 0)
                {
                // select *
                IOgrInstanceCursor cursor = mapping.GetInstanceCursorForAllInstancesOfSearchClasses(ecQuery);

                return cursor;
                }
            else if (whereCriteria.Count == 1 && whereCriteria[0] is ECKeyExpression)
                {
                ECKeyExpression keyExpression = whereCriteria[0] as ECKeyExpression;
                
                // The key expression's right side is expected to be a list of ECKey; anything else
                // reaches the mapping as null.
                IList<ECKey> ogrKeysList = keyExpression.RightSide as IList<ECKey>;

                IOgrInstanceCursor cursor = mapping.RetrieveObjectsInECKeyList (ogrKeysList, ecQuery);

                return cursor;
                }
            else if (ecQuery.SearchClasses.Count == 1 && whereCriteria.Count == 1 && whereCriteria[0] is ECInstanceIdExpression)
                {
                ECInstanceIdExpression expression = whereCriteria[0] as ECInstanceIdExpression;
                // Instance ids are turned into keys in the single search class of the query, so
                // each id is paired with that class and the mapping's schema.
                string[] ecInstanceIds = expression.RightSide as string[];
                IList<ECKey> keys = GetECKeyListFromECInstanceIds (mapping, ecQuery, ecInstanceIds);
                IOgrInstanceCursor cursor = mapping.RetrieveObjectsInECKeyList (keys, ecQuery);
                return cursor; 
                }
            else
                {
                // Any other shape of query, such as several criteria or other expression types, is
                // rejected rather than partly served.
                string message = LocalizedStrings.StructureOfQueryNotSupported;
                throw (ThrowingPolicy.Apply(new NotSupportedException (message)));
                }
            }

        IList<ECKey> GetECKeyListFromECInstanceIds (OgrECMapping.OgrECMapping mapping, ECQuery ecQuery, string[] ecInstanceIds)
            {
            IList<ECKey> keys = new List<ECKey>();
            IECSchema schema = mapping.Schema;
            IECClass ecClass = ecQuery.SearchClasses[0].Class;

            foreach (string instanceId in ecInstanceIds)
                {
                ECKey key = new ECKey (schema.Name, ecClass.Name, instanceId);
                keys.Add (key);
                }
            return keys;
            }

        /// <summary>
        /// Number of instances available
        /// </summary>
        public int Count
            {
            // This is the count reported by the cursor and is not capped by MaxResults, so it can
            // exceed the number of items MoveNext yields.
            get { return m_instanceCursor.ResultCount; }
            }

        /// <summary>
        /// Returns the current instance on which the Query Engine has iterated
        /// </summary>
        public IECInstance Current
            {
            get
                {
                return m_currentRootInstance;
                }
            }

        /// <summary>
        /// Only the position is reset; when reading live from the cursor, already-read instances
        /// are not read again, so a reset enumeration continues from the cursor's current position.
        /// </summary>
        public void Reset ()
            {
            m_retrievedInstancesCount = 0;
            }

        public bool MoveNext ()
            {
            do
                {
                // Stops at whichever comes first, the cursor's result count or MaxResults unless
                // it is -1. The counter grows for null reads too, so skipped nulls use up the
                // limit.
                if (m_retrievedInstancesCount >= m_instanceCursor.ResultCount || (m_retrievedInstancesCount >= m_ecQuery.MaxResults) && (m_ecQuery.MaxResults != -1))
                    {
                    m_currentRootInstance = null;
                    return false;
                    }

                // With prefetching, the index walks the stored list; if MaxResults cut the list
                // short, the MaxResults test above stops the walk before running past its end.
                if (m_fetchedAllInstancesAtConstruction)
                    m_currentRootInstance = m_rootInstances[m_retrievedInstancesCount];
                else
                    m_currentRootInstance = m_instanceCursor.Read();

                m_retrievedInstancesCount++;
                } while (m_currentRootInstance == null);

            return true;
            }

        /// <summary>
        /// The engine is its own enumerator, so every enumeration shares one position and it can be
        /// walked only once unless Reset is called.
        /// </summary>
        public IEnumerator<IECInstance> GetEnumerator ()
            {
            return this;
            }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator ()
            {
            return this;
            }

        object System.Collections.IEnumerator.Current
            {
            get { return this.Current; }
            }

        public IEnumerable<IECInstance> Items
            {
            get { return this; }
            }

        /// <summary>
        /// Closing the cursor here ends the native query; the session and its data source remain
        /// open and are released by the session's own Dispose.
        /// </summary>
        public void Dispose()
            {
            if (m_instanceCursor != null)
                m_instanceCursor.Close();

            // free up some memory
            if (m_rootInstances != null)
                m_rootInstances.Clear();
            }
        }
    }
