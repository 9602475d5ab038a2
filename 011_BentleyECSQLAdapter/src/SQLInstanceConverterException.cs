using System;
using Bentley.EC.SchemaMapping;
using System.Runtime.Serialization;

namespace Bentley.EC.SQLAdapter
    { 
    /// <summary>
    /// Special exception for reporting exceptions 
    /// that occur while SQLInstance is converted into ECInstance or vice versa
    /// </summary>
    [Serializable]
    public class SQLInstanceConverterException : Bentley.Exceptions.ProgrammerException
        {
        public SQLInstanceConverterException(string message) : base(message) { }

        public SQLInstanceConverterException() : base() { }
        
        public SQLInstanceConverterException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Needed so the exception can be rebuilt after serialization, for example when crossing an
        /// application domain.
        /// </summary>
        protected SQLInstanceConverterException ( SerializationInfo serializationInfo, StreamingContext streamingContext) : base (serializationInfo, streamingContext) { }
        }
        
    

    }
