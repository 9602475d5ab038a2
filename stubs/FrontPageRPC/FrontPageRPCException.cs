// Stand-in for the FrontPage RPC client library: an error the server answered, or the web error under it.
using System;

namespace Bentley.FrontPageRPC
{
    public class FrontPageRPCException : Exception
    {
        public FrontPageRPCException (string message, int status, Exception inner)
            : base (message, inner)
        {
            Status = status;
        }

        public int Status { get; private set; }
    }
}
