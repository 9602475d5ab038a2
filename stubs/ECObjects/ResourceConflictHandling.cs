// Stand-in for the EC framework: what a retrieval does when the local copy of a file differs from the server's.
namespace Bentley.EC.Persistence.Operations
{
    public enum ResourceConflictHandling
    {
        Prompt = 0,
        KeepLocal = 1,
        Overwrite = 2,
    }
}
