/*
 * Defines a library exception type derived from System.Exception, plus
 * UnableToCreateRemoteInstanceException, which Loader.Initialize throws when it gets no remote
 * handle. Both are serializable and have a protected serialization constructor, so they can cross
 * AppDomain boundaries.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Bentley.MicroStation.Hosting
    {
    [Serializable]
    public class Exception :
        System.Exception
        {
        protected Exception (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base (info, context)
            {
            }

        public Exception (string message, System.Exception inner)
            : base (message, inner)
            {
            }

        public Exception (string message)
            : base (message)
            {
            }

        public Exception()
            : base ()
            {
            }
        }

    [Serializable]
    public class UnableToCreateRemoteInstanceException :
        Exception
        {
        protected UnableToCreateRemoteInstanceException (System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base (info, context)
            {
            }

        /// <summary>
        /// Within this namespace, Exception resolves to the library's own type, so inner must be
        /// that type and not a plain System.Exception.
        /// </summary>
        public UnableToCreateRemoteInstanceException (string message, Exception inner)
            : base (message, inner)
            {
            }

        public UnableToCreateRemoteInstanceException (string message)
            : base (message)
            {
            }

        public UnableToCreateRemoteInstanceException()
            : base ()
            {
            }
        }
    }
