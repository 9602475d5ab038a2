// Stand-in for the EC object framework: the user may not change the item.
using System;

namespace Bentley.EC.Persistence.Operations
{
    public class InsufficientPrivilegesException : Exception
    {
        public InsufficientPrivilegesException (string message) : base (message)
        {
        }

        public InsufficientPrivilegesException (string message, Exception innerException) : base (message, innerException)
        {
        }
    }
}
