// Stand-in for the EC object framework: the repository connection is closed.
using System;

namespace Bentley.EC.Persistence.Operations
{
    public class ClosedRepositoryException : Exception
    {
        public ClosedRepositoryException (string message) : base (message)
        {
        }

        public ClosedRepositoryException (string message, Exception innerException) : base (message, innerException)
        {
        }
    }
}
