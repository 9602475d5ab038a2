/*
 * Exception type that only carries a message, passed unchanged to the base exception.
 */
using System;

namespace Bentley.WmsClient
{
    public class InvalidWmsFileException : System.Exception
    {
        public InvalidWmsFileException(String msg)
            : base(msg)
        {
        }
    }
}
