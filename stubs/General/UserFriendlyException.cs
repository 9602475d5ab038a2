// Stand-in for the framework's general library: an exception whose message is meant for the user.
using System;
using System.Runtime.Serialization;

namespace Bentley.Exceptions
{
    [Serializable]
    public class UserFriendlyException : Exception
    {
        public UserFriendlyException () { }
        public UserFriendlyException (string message) : base (message) { }
        public UserFriendlyException (string message, params object[] args) : base (string.Format (System.Globalization.CultureInfo.CurrentCulture, message, args)) { }
        public UserFriendlyException (string message, Exception innerException) : base (message, innerException) { }
        protected UserFriendlyException (SerializationInfo info, StreamingContext context) : base (info, context) { }
    }
}
