// Stand-in for the EC object framework: an operation on a repository item failed.
using System;

namespace Bentley.EC.Persistence.Operations
{
    public class OperationFailedException : Exception
    {
        public OperationFailedException (string message) : base (message)
        {
        }

        public OperationFailedException (string message, Exception innerException) : base (message, innerException)
        {
        }
    }
}
