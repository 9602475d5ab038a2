// Stand-in for the EC object framework: the repository item does not exist.
using System;

namespace Bentley.EC.Persistence.Operations
{
    public class ResourceNotExistException : Exception
    {
        public ResourceNotExistException (string message) : base (message)
        {
        }

        public ResourceNotExistException (string message, Exception innerException) : base (message, innerException)
        {
        }
    }
}
