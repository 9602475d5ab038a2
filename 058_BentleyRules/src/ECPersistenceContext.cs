using Bentley.EC.Persistence;
using Bentley.ECSystem.Session;
using Bentley.ECSystem.Repository;

namespace Bentley.Rules
	{
	/// <summary>
	/// Encapsulates and separates domain contexts. Contexts are containers for
    /// specifying the ECSession, RepositoryConnection, and schema context that
    /// will be used when interacting with ECObjects and ECObjects.Instance during 
    /// calls to the ECObjects/ECObjects.Instance library.
	/// </summary>
    /// <remarks>
		/// <para>The stock EC Persistence services use 'services', which are global, while
		/// this singleton implementation permits separate domains to more easily interact with ECObjects. In 
		/// general, you should set the RuleRepository context based on the
		/// repository that you're using, then push RuleRepostory over into the success and failure
		/// domains (RuleExecution).</para>
		/// <para>The local rule evaluator is an exception to this: it doesn't need to persist instances.</para>
    /// </remarks>
    public class ECPersistenceContext
		{
        /// <summary>
        /// This lock guards only the creation of the singleton.
        /// </summary>
        private static object s_lock = new object();

		#region Fields
		private static ECPersistenceContext s_persistenceContext;
        private ECPersistenceContextContainer m_baseContext;
        private ECPersistenceContextContainer m_ruleRepositoryContext;
        private ECPersistenceContextContainer m_ruleEditingContext;
        private ECPersistenceContextContainer m_ruleExecutionContext;
		#endregion

		#region Construction/Singleton
        /// <summary>
        /// The three domain contexts share one base context. Anything not set on a domain context
        /// falls back to the base context's value.
        /// </summary>
        private ECPersistenceContext()
            {
            m_baseContext = new ECPersistenceContextContainer (null);
            m_ruleRepositoryContext = new ECPersistenceContextContainer (m_baseContext);
            m_ruleEditingContext = new ECPersistenceContextContainer (m_baseContext);
            m_ruleExecutionContext = new ECPersistenceContextContainer (m_baseContext);
            }

		public static ECPersistenceContext Current
			{
			get
				{
                // Double-checked creation, so that only one instance is ever published.
                if (null == s_persistenceContext)
                    lock (s_lock)
                        {
                        if (null == s_persistenceContext)
                            s_persistenceContext = new ECPersistenceContext();
                        }

				return s_persistenceContext;
				}
			}
		#endregion

		#region Public Properties
		/// <summary>
		/// Setting a value here affects every domain context that has not overridden it.
		/// </summary>
		public ECPersistenceContextContainer Base
			{
			get { return m_baseContext; }
			}

		public ECPersistenceContextContainer RuleRepository
			{
			get { return m_ruleRepositoryContext; }
			}

		public ECPersistenceContextContainer RuleEditing
			{
			get { return m_ruleEditingContext; }
			}

		public ECPersistenceContextContainer RuleExecution
			{
			get { return m_ruleExecutionContext; }
			}
		#endregion
		}
	}
