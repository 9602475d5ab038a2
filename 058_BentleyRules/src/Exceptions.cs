using System;
using System.Runtime.Serialization;
using System.Globalization;
using Bentley.ECObjects.Instance;
using Bentley.Exceptions;


namespace Bentley.Rules
    {
    #region RuleExecutionExceptions

    /// <summary>
    /// Base-base class for exceptions raised by rule execution.
    /// </summary>
    [Serializable]
    public class UserRuleExecutionException : UserFriendlyException
        {
        /// <summary>
        /// Empty Constructor
        /// </summary>
        public UserRuleExecutionException() : base()
            {
            }
        /// <summary>
        /// Simple message constructor
        /// </summary>
        public UserRuleExecutionException(string message) : base(message)
            {
            }
        /// <summary>
        /// Format message constructor
        /// </summary>
        public UserRuleExecutionException(string message, params object[] args)
            : base(message, args)
            {
            }

        /// <summary>
        /// Inner Execution Constructor
        /// </summary>
        public UserRuleExecutionException(string message, Exception innerException)
            : base(message, innerException)
            {
            }

        /// <summary>
        /// Serialized constructor
        /// </summary>
        protected UserRuleExecutionException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
            {
            }
        }

    /// <summary>
    /// Base class for exceptions raised by rule execution.
    /// </summary>
    [Serializable]
    public class RuleExecutionFailureException : UserRuleExecutionException
        {
        /// <summary>
        /// Empty Constructor
        /// </summary>
        public RuleExecutionFailureException()
            : base()
            {
            }
        /// <summary>
        /// Simple message constructor
        /// </summary>
        public RuleExecutionFailureException(string message)
            : base(message)
            {
            }
        /// <summary>
        /// Inner Execution Constructor
        /// </summary>
        public RuleExecutionFailureException(string message, Exception innerException)
            : base(message, innerException)
            {

            }
        /// <summary>
        /// Serialized constructor
        /// </summary>
        protected RuleExecutionFailureException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
            {
            }
        }

    /// <summary>
    /// Exception raised when a related instance is not found.
    /// </summary>
    [Serializable]
    public class InstanceNotFoundException : RuleExecutionFailureException
        {
        /// <summary>
        /// Empty Constructor
        /// </summary>
        public InstanceNotFoundException()
            : base()
            {
            }
        /// <summary>
        /// Excepts with the ClassName of the null instance
        /// </summary>
        public InstanceNotFoundException(string className)
            : base(String.Format(CultureInfo.CurrentCulture, LocalizedStrings.InstanceNotFound_ExceptionMessage, className, ""))
            {
            }

        /// <summary>
        /// Excepts with the ClassName of the null instance
        /// </summary>
        public InstanceNotFoundException(string className, Exception innerException)
            :
            base(String.Format(CultureInfo.CurrentCulture, LocalizedStrings.InstanceNotFound_ExceptionMessage, className, ""), innerException)
            {
            }

        /// <summary>
        /// Excepts with the ClassName and InstanceId of the null instance
        /// </summary>
        public InstanceNotFoundException(string className, string instanceId)
            : base(String.Format(CultureInfo.CurrentCulture, LocalizedStrings.InstanceNotFound_ExceptionMessage, className, instanceId))
            {
            }

        /// <summary>
        /// Excepts with the ClassName and InstanceId of the null instance
        /// </summary>
        public InstanceNotFoundException(string schemaName, string className, string instanceId)
            : base(String.Format(CultureInfo.CurrentCulture, LocalizedStrings.InstanceNotFound_ExceptionMessage, schemaName + ":" + className, instanceId))
            {
            }

        /// <summary>
        /// Serialized constructor
        /// </summary>
        protected InstanceNotFoundException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
            {
            }
        }

    /// <summary>
    /// Exception raised when a ComparisonOperation fails
    /// </summary>
    [Serializable]
    public class ComparisonFailureException : RuleExecutionFailureException
        {
        /// <summary>
        /// Empty Constructor
        /// </summary>
        public ComparisonFailureException()
            : base()
            {
            }
        /// <summary>
        /// Excepts with message
        /// </summary>
        public ComparisonFailureException(string message)
            : base(message)
            {
            }

        /// <summary>
        /// Excepts with Name1 and Name2 properties being compared
        /// </summary>
        public ComparisonFailureException(string propertyNameA, string propertyNameB)
            :
            base(String.Format(CultureInfo.CurrentCulture, LocalizedStrings.PropertyValueComparisonFailed, propertyNameA, propertyNameB))
            {
            }

        /// <summary>
        /// Excepts with message and InnerException
        /// </summary>
        public ComparisonFailureException(string message, Exception innerException)
            :
            base(message, innerException)
            {
            }

        /// <summary>
        /// Excepts with Name1 and Name2 properties being compared and InnerException
        /// </summary>
        public ComparisonFailureException(string propertyNameA, string propertyNameB, Exception innerException)
            :
            base(String.Format(CultureInfo.CurrentCulture, LocalizedStrings.PropertyValueComparisonFailed, propertyNameA, propertyNameB), innerException)
            {
            }

        /// <summary>
        /// Serialized constructor
        /// </summary>
        protected ComparisonFailureException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
            {
            }
        }

    /// <summary>
    /// Exception raised when PropertyAccessString points to an invalid property
    /// </summary>
    [Serializable]
    public class PropertyAccessorException : RuleExecutionFailureException
        {
        /// <summary>
        /// Empty Constructor
        /// </summary>
        public PropertyAccessorException()
            : base()
            {
            }
        /// <summary>
        /// Excepts with the invalid property access string
        /// </summary>
        public PropertyAccessorException(string propertyAccessor)
            :
            base(String.Format(CultureInfo.CurrentCulture, LocalizedStrings.InvalidPropertyAccessString, propertyAccessor))
            {
            }

        /// <summary>
        /// Excepts with the invalid property access string
        /// </summary>
        public PropertyAccessorException(string propertyAccessor, Exception innerException)
            :
            base(String.Format(CultureInfo.CurrentCulture, LocalizedStrings.InvalidPropertyAccessString, propertyAccessor), innerException)
            {
            }

        /// <summary>
        /// Serialized constructor
        /// </summary>
        protected PropertyAccessorException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
            {
            }
        }

    /// <summary>
    /// Exception raised when ClassAccessString points to an invalid class
    /// </summary>
    [Serializable]
    public class ClassAccessorException : RuleExecutionFailureException
        {
        /// <summary>
        /// Empty Constructor
        /// </summary>
        public ClassAccessorException()
            : base()
            {
            }
        /// <summary>
        /// Excepts with the invalid class access string
        /// </summary>
        public ClassAccessorException(string classAccessor)
            :
            base(String.Format(CultureInfo.CurrentCulture, LocalizedStrings.InvalidClassAccessString, classAccessor))
            {
            }

        /// <summary>
        /// Excepts with the invalid class access string
        /// </summary>
        public ClassAccessorException(string classAccessor, Exception innerException)
            :
            base(String.Format(CultureInfo.CurrentCulture, LocalizedStrings.InvalidClassAccessString, classAccessor), innerException)
            {
            }

        /// <summary>
        /// Serialized constructor
        /// </summary>
        protected ClassAccessorException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
            {
            }
        }

    /// <summary>
    /// Exception raised when an action-type assignment fails for a general reason.
    /// </summary>
    [Serializable]
    public class AssignmentFailureException : RuleExecutionFailureException
        {
        /// <summary>
        /// Empty Constructor
        /// </summary>
        public AssignmentFailureException()
            : base()
            {
            }
        /// <summary>
        /// Simple Constructor
        /// </summary>
        /// <param name="message">Exception message</param>
        public AssignmentFailureException(string message)
            : base(message)
            {
            }
        /// <summary>
        /// Exception to be thrown
        /// </summary>
        /// <param name="message">Exception message</param>
        /// <param name="ex">Inner Exception</param>
        public AssignmentFailureException(string message, Exception ex)
            : base(message, ex)
            {
            }

        /// <summary>
        /// Incompatible target type Constructor
        /// </summary>
        /// <param name="targetProperty">target property</param>
        /// <param name="sourceProperty">incompatible source property</param>
        public AssignmentFailureException(IECPropertyValue targetProperty, IECPropertyValue sourceProperty)
            :
            base(String.Format(CultureInfo.CurrentCulture,
                LocalizedStrings.IncompatiblePropertyTypes,
                targetProperty.AccessString,
                sourceProperty.AccessString,
                targetProperty.Type.ToString(),
                sourceProperty.Type.ToString()))
            {
            }
        /// <summary>
        /// Incompatible target type Constructor
        /// </summary>
        /// <param name="targetProperty">target property</param>
        /// <param name="sourceProperty">incompatible source property</param>
        public AssignmentFailureException(IECPropertyValue targetProperty, IECPropertyValue sourceProperty, Exception innerException)
            :
            base(
            String.Format(CultureInfo.CurrentCulture,
            LocalizedStrings.IncompatiblePropertyTypes,
                targetProperty.AccessString,
                sourceProperty.AccessString,
                targetProperty.Type.ToString(),
                sourceProperty.Type.ToString()),
            innerException)
            {
            }

        /// <summary>
        /// Serialized constructor
        /// </summary>
        protected AssignmentFailureException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
            {
            }
        }

    #endregion

    #region InternalExceptions

    /// <summary>
    /// Exception raised when a Token is invalid
    /// </summary>
    [Serializable]
    public class InvalidTokenException : UserFriendlyException
        {
        /// <summary>
        /// Empty Constructor
        /// </summary>
        public InvalidTokenException()
            : base()
            {
            }

        /// <summary>
        /// Exception to be thrown
        /// </summary>
        /// <param name="message">Exception message</param>
        public InvalidTokenException(string message)
            : base(message)
            {
            }

        /// <summary>
        /// Exception to be thrown
        /// </summary>
        /// <param name="message">Exception message</param>
        /// <param name="ex">Inner Exception</param>
        public InvalidTokenException(string message, Exception ex)
            : base(message, ex)
            {
            }

        /// <summary>
        /// Invalid Token Exception Constructor
        /// </summary>
        /// <param name="position">position of invalid token</param>
        /// <param name="tokenValue">text of the invalid token</param>
        public InvalidTokenException(int position, string tokenValue)
            : base(String.Format(CultureInfo.CurrentCulture, LocalizedStrings.InvalidToken, position, tokenValue))
            {
            }
        /// <summary>
        /// Invalid Token Exception Constructor
        /// </summary>
        /// <param name="position">position of invalid token</param>
        /// <param name="tokenValue">text of the invalid token</param>
        public InvalidTokenException(int position, string tokenValue, Exception innerException)
            : base(String.Format(CultureInfo.CurrentCulture, LocalizedStrings.InvalidToken, position, tokenValue), innerException)
            {
            }

        /// <summary>
        /// Serialized constructor
        /// </summary>
        protected InvalidTokenException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
            {
            }
        }

    /// <summary>
    /// Exception raised when a Token is unexpected
    /// </summary>
    [Serializable]
    public class UnexpectedTokenException : UserFriendlyException
        {
        /// <summary>
        /// Empty Constructor
        /// </summary>
        public UnexpectedTokenException()
            : base()
            {
            }

        /// <summary>
        /// Exception to be thrown
        /// </summary>
        /// <param name="message">Exception message</param>
        public UnexpectedTokenException(string message)
            : base(message)
            {
            }

        /// <summary>
        /// Exception to be thrown
        /// </summary>
        /// <param name="message">Exception message</param>
        /// <param name="ex">Inner Exception</param>
        public UnexpectedTokenException(string message, Exception ex)
            : base(message, ex)
            {
            }

        /// <summary>
        /// UnexpectedTokenException Constructor for tokens that are otherwise valid, but following the last set of tokens which were processed.
        /// </summary>
        /// <param name="tokenValue">Token text</param>
        /// <param name="expressionValue">Complete expression text</param>
        public UnexpectedTokenException(string tokenValue, string expressionValue)
            : base(String.Format(CultureInfo.CurrentCulture, LocalizedStrings.UnExpectedToken, tokenValue, expressionValue))
            {
            }
        /// <summary>
        /// UnexpectedTokenException Constructor for tokens that are otherwise valid, but following the last set of tokens which were processed.
        /// </summary>
        /// <param name="tokenValue">Token text</param>
        /// <param name="expressionValue">Complete expression text</param>
        public UnexpectedTokenException(string tokenValue, string expressionValue, Exception innerException)
            : base(String.Format(CultureInfo.CurrentCulture, LocalizedStrings.UnExpectedToken, tokenValue, expressionValue), innerException)
            {
            }

        /// <summary>
        /// Serialized constructor
        /// </summary>
        protected UnexpectedTokenException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
            {
            }
        }

    #endregion
    }
