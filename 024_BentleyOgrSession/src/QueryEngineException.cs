/*
 * Defines a serializable exception type that adds no members of its own, only the usual
 * constructors for a message, a wrapped inner exception, or serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace Bentley.OgrSession
    {
    [Serializable]
    public class QueryEngineException : Exception
        {
        public QueryEngineException ( string message )
            : base (message)
            {
            }
        /// <summary>
        /// Leaves the message to the base Exception's default text.
        /// </summary>
        public QueryEngineException ( )
            {

            }
        public QueryEngineException ( string message, Exception innerException )
            : base (message, innerException)
            {
            }

        /// <summary>
        /// Lets deserialization rebuild the message and other base state from the stored data.
        /// </summary>
        protected QueryEngineException ( System.Runtime.Serialization.SerializationInfo serializationInfo, StreamingContext streamingContext )
            : base (serializationInfo, streamingContext)
            {

            }

        }
    }
