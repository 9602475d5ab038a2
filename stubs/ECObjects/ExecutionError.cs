// Stand-in for the EC object framework: why one item of a batch failed.
using System;

namespace Bentley.EC.Persistence.Operations
{
    public class ExecutionError
    {
        public ExecutionError (Exception innerException)
        {
            InnerException = innerException;
        }

        public Exception InnerException { get; private set; }
    }
}
