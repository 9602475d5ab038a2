// Stand-in for the EC data exchange engine: runs a definition's queries on the source and commits the instances
// found, a chunk at a time, to the target as new instances, then the relationships among them.
using System.Collections.Generic;
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Query;
using Bentley.ECObjects.Instance;
using Bentley.ECSystem.Repository;

namespace Bentley.ECExchange
{
    public class Engine
    {
        private readonly Definition m_definition;
        private RepositoryConnection m_source, m_target;
        private bool m_ownsConnections, m_initialized;
        private List<IECInstance> m_cursor;
        private int m_position, m_chunkSize;
        private uint m_committed;

        public Engine (Definition definition)
            : this (null, null, definition)
        {
        }

        public Engine (RepositoryConnection sourceConnection, RepositoryConnection targetConnection, Definition definition)
        {
            m_source = sourceConnection;
            m_target = targetConnection;
            m_definition = definition;
            SourcePersistenceService = PersistenceServiceFactory.GetService ();
            SourceRepositoryConnectionService = RepositoryConnectionServiceFactory.GetService ();
        }

        public event ExchangeProgressEventHandler ExchangeProgress;

        public PersistenceService SourcePersistenceService { get; set; }

        public RepositoryConnectionService SourceRepositoryConnectionService { get; set; }

        /// <summary>Opens the definition's source and target when the engine was given no connections.</summary>
        public void Initialize ()
        {
            if (null == m_source || null == m_target)
            {
                m_ownsConnections = true;
                m_source = SourceRepositoryConnectionService.Open (null, m_definition.Source.RepositoryIdentifier, m_definition.Source.ConnectionInfo, null);
                m_target = RepositoryConnectionServiceFactory.GetService ().Open (null, m_definition.Target.RepositoryIdentifier, m_definition.Target.ConnectionInfo, null);
            }
            m_initialized = true;
        }

        /// <summary>Runs the query on the source; true when it found instances to exchange.</summary>
        public bool OpenCursor (ECQuery query, int chunkSize)
        {
            if (!m_initialized)
                throw new System.InvalidOperationException ("The exchange engine is not initialized");
            Report ("Querying source");
            m_cursor = new List<IECInstance> (SourcePersistenceService.ExecuteQuery (m_source, query));
            m_position = 0;
            m_committed = 0;
            m_chunkSize = chunkSize < 1 ? 1 : chunkSize;
            return m_cursor.Count > 0;
        }

        /// <summary>Commits the next chunk to the target: a first pass commits the cursor's instances, a second the
        /// relationships among them (once every related instance is there); false after the last chunk of the second pass.</summary>
        public bool ExecuteCursor ()
        {
            if (null == m_cursor)
                return false;
            bool relationshipPass = m_position >= m_cursor.Count;
            int start = relationshipPass ? m_position - m_cursor.Count : m_position;
            int end = System.Math.Min (start + m_chunkSize, m_cursor.Count);
            ChangeSet changeSet = new ChangeSet ();
            for (int i = start; i < end; i++)
            {
                if (!relationshipPass)
                    changeSet.Add (m_cursor[i], ChangeSetElementState.New);
                else
                    foreach (IECRelationshipInstance relationship in m_cursor[i].GetRelationshipInstances ())
                        changeSet.Add (relationship, ChangeSetElementState.New);
            }
            if (changeSet.Count > 0)
                PersistenceServiceFactory.GetService ().CommitChangeSet (m_target, changeSet, m_definition.Name);
            if (!relationshipPass)
                m_committed += (uint)changeSet.Count;
            m_position += end - start;
            Report ("Committing data");
            return m_position < 2 * m_cursor.Count;
        }

        /// <summary>Closes the cursor; the number of instances it committed.</summary>
        public uint CloseCursor ()
        {
            m_cursor = null;
            return m_committed;
        }

        public void Uninitialize ()
        {
            if (m_ownsConnections)
            {
                SourceRepositoryConnectionService.Close (m_source, null);
                RepositoryConnectionServiceFactory.GetService ().Close (m_target, null);
                m_source = m_target = null;
                m_ownsConnections = false;
            }
            m_initialized = false;
        }

        private void Report (string operation)
        {
            if (null != ExchangeProgress)
                ExchangeProgress (this, new ExchangeProgressEventArgs (operation, (int)m_committed));
        }
    }
}
