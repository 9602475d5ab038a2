// Stand-in for the EC object framework: an open connection to a repository.
namespace Bentley.ECSystem.Repository
{
    public class RepositoryConnection
    {
        public RepositoryConnection (RepositoryIdentifier repositoryIdentifier)
        {
            RepositoryIdentifier = repositoryIdentifier;
        }

        // A connection whose repository is named later (subclasses of the host's working connections).
        protected RepositoryConnection ()
        {
        }

        public RepositoryIdentifier RepositoryIdentifier { get; private set; }

        private string m_displayLabel;

        /// <summary>The name the connection shows: its repository's label, else its location (the file).</summary>
        public string DisplayLabel
        {
            get
            {
                if (null != m_displayLabel || null == RepositoryIdentifier)
                    return m_displayLabel ?? string.Empty;
                return RepositoryIdentifier.Label ?? RepositoryIdentifier.Location ?? string.Empty;
            }
            set { m_displayLabel = value; }
        }

        /// <summary>The options the connection was opened with (RepositoryConnectionService.Open).</summary>
        public ConnectionInfo ConnectionInfo { get; internal set; }

        /// <summary>The session the connection was opened in.</summary>
        public Bentley.ECSystem.Session.ECSession Session { get; internal set; }

        /// <summary>The extended parameters the connection was opened with; null when none were given.</summary>
        public Bentley.EC.Persistence.IExtendedParameters ExtendedParameters { get; internal set; }

        private Bentley.Collections.OptimizedDictionary<object> m_extendedData;

        /// <summary>Values a provider keeps on the connection, by name.</summary>
        public Bentley.Collections.IReadAndRemoveNamedValues<object> ExtendedData
        {
            get { return Bentley.Collections.OptimizedDictionary<object>.GetToReadAndRemoveNamedValues (m_extendedData); }
        }

        public Bentley.Collections.IAddAndSetNamedValues<object> ExtendedDataValueSetter
        {
            get { return Bentley.Collections.OptimizedDictionary<object>.GetToAddAndSetNamedValues (ref m_extendedData); }
        }
    }
}
