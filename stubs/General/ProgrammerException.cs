// Stand-in for the framework's general library: the exception raised for misuse of an API.
using System;
using System.Runtime.Serialization;

namespace Bentley.Exceptions
{
    [Serializable]
    public class ProgrammerException : Exception
    {
        public ProgrammerException () { }
        public ProgrammerException (string message) : base (message) { }
        public ProgrammerException (string message, Exception innerException) : base (message, innerException) { }
        public ProgrammerException (string message, params object[] args) : base (string.Format (System.Globalization.CultureInfo.CurrentCulture, message, args)) { }
        protected ProgrammerException (SerializationInfo info, StreamingContext context) : base (info, context) { }
    }
}
