// Stand-in for the EC object framework: a schema operation the repository does not support.
namespace Bentley.EC.Persistence.Operations
{
    public class SchemaNotSupportedException : System.Exception
    {
        public SchemaNotSupportedException (string message) : base (message)
        {
        }
    }
}
