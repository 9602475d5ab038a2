// Stand-in for the EC object framework: whether a repository connection is open.
namespace Bentley.ECSystem.Repository
{
    public enum RepositoryConnectionState
    {
        Closed,
        Open,
    }
}
