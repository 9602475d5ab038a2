using System;
using System.Runtime.Serialization;

namespace Bentley.EC.SQLAdapter
{
    /// <summary>
    /// Thrown from SQLPersistenceProvider or any of its sub objects when
    /// there is an error affecting its own objects.
    /// </summary>
    [Serializable]
    public class SQLPersistenceProviderException : Exceptions.ProgrammerException
    {
        public SQLPersistenceProviderException(String message) : base(message){}
        public SQLPersistenceProviderException() { }
        public SQLPersistenceProviderException(string message, Exception innerException) : base(message, innerException) { }        
        protected SQLPersistenceProviderException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
    }

    /// <summary>
    /// Thrown from SQLPersistenceProvider.ExecCommand when the number of rows affected is not what the caller expected.
    /// </summary>
    [Serializable]
    public class UnexpectedNumberOfRowsAffectedException : SQLPersistenceProviderException
    {
        ///<summary>
        ///</summary>
        ///<param name="message"></param>
        ///<param name="numberOfRowsAffected"></param>
        public UnexpectedNumberOfRowsAffectedException(String message, int numberOfRowsAffected) : base(message)
        {
            // Kept so the caller can compare the actual row count with the count it expected.
            NumberOfRowsAffected = numberOfRowsAffected;
        }

        ///<summary>
        ///</summary>
        ///<param name="message"></param>
        public UnexpectedNumberOfRowsAffectedException(String message) : base(message)
        {
        }

        ///<summary>
        ///</summary>
        public UnexpectedNumberOfRowsAffectedException()
        {
        }

        ///<summary>
        ///</summary>
        ///<param name="message"></param>
        ///<param name="innerException"></param>
        public UnexpectedNumberOfRowsAffectedException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected UnexpectedNumberOfRowsAffectedException(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext)
        {
            // Must use the same key as GetObjectData, otherwise the count is lost when the
            // exception is deserialized.
            NumberOfRowsAffected = serializationInfo.GetInt32("numberOfRowsAffected");
        }

        [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The count is written before the base data. Each constructor that does not take a
            // count leaves it at 0.
            info.AddValue("numberOfRowsAffected", NumberOfRowsAffected);
            base.GetObjectData(info, context);
        }

        ///<summary>
        ///</summary>
        public int NumberOfRowsAffected { get; set; }
    }
}
