// Stand-in for the framework's general library: the exception raised for a fault in the environment (files, data).
using System;
using System.Runtime.Serialization;

namespace Bentley.Exceptions
{
    [Serializable]
    public class EnvironmentalException : Exception
    {
        public EnvironmentalException () { }
        public EnvironmentalException (string message) : base (message) { }
        public EnvironmentalException (string message, Exception innerException) : base (message, innerException) { }
        protected EnvironmentalException (SerializationInfo info, StreamingContext context) : base (info, context) { }
    }
}
