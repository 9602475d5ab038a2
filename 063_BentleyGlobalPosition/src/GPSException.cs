/*
 * Exception type for GPS errors that carries only a message string.
 */
using System;

namespace Bentley.GlobalPosition
{
    public class GPSException : ApplicationException
    {
        public GPSException(string message)
            : base(message)
        {
        }
    }
}
