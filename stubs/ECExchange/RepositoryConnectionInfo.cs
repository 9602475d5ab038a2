// Stand-in for the EC data exchange engine: a repository and the connection details to open it with.
using Bentley.ECSystem.Repository;

namespace Bentley.ECExchange
{
    public class RepositoryConnectionInfo
    {
        public RepositoryConnectionInfo (RepositoryIdentifier repositoryIdentifier, ConnectionInfo connectionInfo)
        {
            RepositoryIdentifier = repositoryIdentifier;
            ConnectionInfo = connectionInfo;
        }

        public RepositoryIdentifier RepositoryIdentifier { get; private set; }

        public ConnectionInfo ConnectionInfo { get; private set; }
    }
}
