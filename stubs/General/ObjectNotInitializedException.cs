// Stand-in for the framework's general library: the exception raised when an object is used before it is initialized.
using System;

namespace Bentley.Exceptions
{
    [Serializable]
    public class ObjectNotInitializedException : ProgrammerException
    {
        public ObjectNotInitializedException (Type objectType)
            : base ("The object of type {0} is used before it is initialized.", objectType == null ? "?" : objectType.FullName)
        {
        }
    }
}
