// Stand-in for the EC object framework: the user cancelled a file transfer.
using System;

namespace Bentley.EC.Persistence.Operations
{
    public class FileTransferCancelException : Exception
    {
        public FileTransferCancelException (string message) : base (message)
        {
        }
    }
}
