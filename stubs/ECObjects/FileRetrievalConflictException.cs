// Stand-in for the EC object framework: the working copy of a file differs from the repository's and was not overwritten.
using System;

namespace Bentley.EC.Persistence.Operations
{
    public class FileRetrievalConflictException : Exception
    {
        public FileRetrievalConflictException (string message) : base (message)
        {
        }

        public FileRetrievalConflictException (string message, Exception innerException) : base (message, innerException)
        {
        }
    }
}
