// Stand-in for the EC object framework: an open connection to a repository.
namespace Bentley.ECSystem.Repository
{
    public class RepositoryConnection
    {
        public RepositoryConnection (RepositoryIdentifier repositoryIdentifier)
        {
            RepositoryIdentifier = repositoryIdentifier;
        }

        public RepositoryIdentifier RepositoryIdentifier { get; private set; }
    }
}
