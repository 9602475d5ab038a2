// Stand-in for the EC data exchange engine: a target repository that the exchange may create.
using Bentley.ECSystem.Repository;

namespace Bentley.ECExchange
{
    public class CreatableRepositoryConnectionInfo : RepositoryConnectionInfo
    {
        public CreatableRepositoryConnectionInfo (RepositoryIdentifier repositoryIdentifier, ConnectionInfo connectionInfo, RepositoryCreationInfo creationInfo)
            : base (repositoryIdentifier, connectionInfo)
        {
            CreationInfo = creationInfo;
        }

        public RepositoryCreationInfo CreationInfo { get; private set; }
    }
}
