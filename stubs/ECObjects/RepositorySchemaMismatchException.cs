// Stand-in for the EC object framework: a repository holds a schema of the same name that does not match.
namespace Bentley.EC.Persistence
{
    public class RepositorySchemaMismatchException : System.Exception
    {
        public RepositorySchemaMismatchException (string message) : base (message)
        {
        }
    }
}
