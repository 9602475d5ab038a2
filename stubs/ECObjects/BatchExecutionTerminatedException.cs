// Stand-in for the EC object framework: a batch stopped before every item was done.
using System;

namespace Bentley.EC.Persistence.Operations
{
    public class BatchExecutionTerminatedException : Exception
    {
        public BatchExecutionTerminatedException (string message) : base (message)
        {
        }

        public BatchExecutionTerminatedException (string message, Exception innerException) : base (message, innerException)
        {
        }
    }
}
