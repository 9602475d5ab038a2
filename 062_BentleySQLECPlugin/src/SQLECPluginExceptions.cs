/*
 * Defines two serializable exception types for the SQL plugin. The first derives from
 * Bentley.Exceptions.ProgrammerException and builds invariant-culture messages from localized
 * templates about where-clause expressions that cannot be converted. The second derives directly
 * from System.Exception and offers only the standard constructors. Both keep the protected
 * serialization constructor that [Serializable] exceptions need.
 */
using System;

using System.Runtime.Serialization;
using System.Globalization;

namespace Bentley.SQLECPlugin
    {
    /// <summary>
    /// Thrown if a problem was encountered while converting the where clause into sql.
    /// </summary>
    [Serializable]
    public class UnsupportedWhereClauseExpressionException : Bentley.Exceptions.ProgrammerException
        {
        /// <summary>
        /// The value is formatted into the localized template with the invariant culture, so its
        /// ToString output becomes part of the message.
        /// </summary>
        public UnsupportedWhereClauseExpressionException(object value) :
            base(string.Format(CultureInfo.InvariantCulture, LocalizedStrings.ConvertingOfThisExpressionIsNotSupported0, value)) { }

        /// <summary>
        /// The description fills the template's second placeholder as the reason, after the
        /// offending value in the first.
        /// </summary>
        public UnsupportedWhereClauseExpressionException(object value, string description) : 
            base(string.Format(CultureInfo.InvariantCulture, LocalizedStrings.ConvertingOfThisExpressionIsNotSupported0Reason1, value, description)) { }

        public UnsupportedWhereClauseExpressionException(string message)
            : base(message)
            {
            }
        
        public UnsupportedWhereClauseExpressionException()
            : base()
            {
            }

        public UnsupportedWhereClauseExpressionException(string message, Exception innerException)
            : base(message, innerException)
            {
            }

        /// <summary>
        /// Lets the exception be rebuilt during deserialization; all state is handed unchanged to
        /// the base type.
        /// </summary>
        protected UnsupportedWhereClauseExpressionException(
            SerializationInfo serializationInfo,
            StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
            {
            }
        } // UnsupportedWhereClauseExpressionException




/// <summary>
/// SQLInstanceConverterException
/// </summary>
    [Serializable]
    public class SQLInstanceConverterException : System.Exception
        {
        public SQLInstanceConverterException(string message)
            : base(message)
        {
        }
        
        public SQLInstanceConverterException()
            : base()
        {
        }


        public SQLInstanceConverterException(string message, Exception innerException)
            : base(message, innerException)
        {
        }



        /// <summary>
        /// Serialization constructor matching the one above; it carries no extra fields.
        /// </summary>
        protected SQLInstanceConverterException(
            SerializationInfo serializationInfo,
            StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
        } // SQLInstanceConverterException
    }
