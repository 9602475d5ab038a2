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
    }
}
