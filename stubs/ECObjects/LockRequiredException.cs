// Stand-in for the EC object framework: an operation needed a lock the user does not hold.
using System;

namespace Bentley.EC.Persistence.Operations
{
    public class LockRequiredException : Exception
    {
        public LockRequiredException (string message) : base (message)
        {
        }
    }
}
