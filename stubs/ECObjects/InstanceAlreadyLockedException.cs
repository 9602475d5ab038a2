// Stand-in for the EC object framework: the file is locked by another user.
using System;

namespace Bentley.EC.Persistence.Operations
{
    public class InstanceAlreadyLockedException : Exception
    {
        public InstanceAlreadyLockedException (string message) : base (message)
        {
        }

        public InstanceAlreadyLockedException (string message, Exception innerException) : base (message, innerException)
        {
        }
    }
}
