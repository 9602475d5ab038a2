using Bentley.ECSystem.Session;
using Bentley.ECSystem.Repository;
using Bentley.EC.Persistence;

namespace Bentley.Rules
    {
    /// <summary>
    /// Container for defining various parts of the EC context
    /// </summary>
    /// <remarks>
    /// Contains the session, connection and schema context that would be passed to <see cref="Bentley.EC.Persistence.PersistenceService"/> methods.
    /// This separation allows isolation of ECSession and RepositoryConnection objects.
    /// </remarks>
    /// <seealso cref="Bentley.EC.Persistence.PersistenceService"/>
    /// <seealso cref="Bentley.ECSystem.Session.ECSession"/>
    /// <seealso cref="Bentley.ECSystem.Repository.RepositoryConnection"/>
    public class ECPersistenceContextContainer
        {
        #region Private Data
        /// <summary>
        /// May be null for the root context. Lookups then end at this container.
        /// </summary>
        private ECPersistenceContextContainer m_baseContext;
        private ECSession m_session;
        private RepositoryConnection m_connection;
        private object m_schemaContext;
        #endregion
 
        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="ECPersistenceContextContainer"/> class.
        /// </summary>
        /// <param name="baseContext">The base context.</param>
        public ECPersistenceContextContainer (ECPersistenceContextContainer baseContext)
            {
            m_baseContext = baseContext;
            }
        #endregion
 
        #region Public Interface
        /// <summary>
		/// The connection to use when communicating with ECObjects or ECObjects.Instance types
		/// in the default context - that is, if you're not overriding the connection by setting 
		/// the connection in a specific subexpression context, this is the connection that you will use.
		/// </summary>
        public RepositoryConnection Connection
            {
            // An unset connection falls back to the base context's connection. A value set here
            // takes priority.
            get 
                {
                // Allow the value to be shared if it wasn't set on this container
                if (null == m_connection && null != m_baseContext)
                    return m_baseContext.Connection;

                return m_connection;
                }

            set 
                {
                // A new connection drops the cached schema context, so that the next read derives
                // it again from this connection.
                m_connection = value;
                m_schemaContext = null;
                }
            }

		/// <summary>
		/// The session to use when communicating with ECObjects or ECObjects.Instance types
		/// in the default context - that is, if you're not overriding the session by setting 
		/// the session in a specific subexpression context, this is the session that you will use.
		/// </summary>
        public ECSession Session
            {
            get 
                {
                // The connection's session, including one inherited from the base, wins over a
                // session set directly here. m_session is used only when no connection is
                // reachable.
                if (null != Connection)
                    return Connection.Session;
                else
                    return m_session;
                }

            set 
                { 
                m_session = value; 
                }
            }

        /// <summary>
        /// The schema container to use when communicating with the persistence layer in the default context. 
        /// This is acquired by <see cref="PersistenceService.GetSchemaContext"/>
        /// </summary>
        /// <value>The schema context.</value>
        /// <seealso cref="PersistenceService.GetSchemaContext"/>
        public object SchemaContext
            {
            get 
                { 
                // The schema context is derived from this container's own connection only. An
                // inherited connection is never used to derive it.
                if (null == m_schemaContext)
                    {
                    // Use the connection w/the persistence service to acquire a new schema context
                    if (null != m_connection)
                        m_schemaContext = PersistenceServiceFactory.GetService().GetSchemaContext(m_connection);
                    else if (null != m_baseContext)
                        {
                        // allow the value to be shared if it wasn't set on this container
                        return m_baseContext.SchemaContext;
                        }
                    }

                return m_schemaContext;
                }

            // An explicit value stays in use until Connection is set again, which clears it.
            set 
                { 
                m_schemaContext = value; 
                }
            }

        /// <summary>
        /// Gets the base context.
        /// </summary>
        /// <value>The base context.</value>
        public ECPersistenceContextContainer BaseContext
            {
            get { return m_baseContext; }
            }
        #endregion
        }
    }
