// Stand-in for the EC object framework: the errors of property values: a read-only value set, a value of a type
// that cannot be converted.
using System;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.Instance
{
    public class ECObjectsException : Exception
    {
        public ECObjectsException (string message) : base (message)
        {
        }

        public class ReadOnly : ECObjectsException
        {
            public ReadOnly (IECPropertyValue propertyValue)
                : base ("The value " + (null == propertyValue ? "" : propertyValue.AccessString) + " is read-only")
            {
            }
        }

        public class UnsupportedOperation : ECObjectsException
        {
            public UnsupportedOperation (string operation) : base ("Unsupported operation: " + operation)
            {
            }
        }

        public class CantConvert : ECObjectsException
        {
            public CantConvert (string message) : base (message)
            {
            }

            public CantConvert (string fromType, string toType) : base ("Cannot convert " + fromType + " to " + toType)
            {
            }
        }

        public class ArgumentError : ECObjectsException
        {
            public ArgumentError (string messageKey, string argumentName) : base (messageKey + ": " + argumentName)
            {
            }
        }

        public class NullValue : ECObjectsException
        {
            public NullValue (string valueName) : base ("The value " + valueName + " is null")
            {
            }
        }

        public class ClassNotFound : ECObjectsException
        {
            public ClassNotFound (string className) : base ("Class " + className + " not found")
            {
            }

            public ClassNotFound (string className, string schemaName) : base ("Class " + className + " not found in schema " + schemaName)
            {
            }
        }

        public class PropertyNotFound : ECObjectsException
        {
            public PropertyNotFound (IECClass ecClass, string propertyName)
                : base ("Property " + propertyName + " not found in class " + (null == ecClass ? "" : ecClass.Name))
            {
            }
        }

        /// <summary>A value a property refuses.</summary>
        public class Validation : ECObjectsException
        {
            public Validation (string message) : base (message)
            {
            }
        }

        public class SchemaNotFound : ECObjectsException
        {
            public SchemaNotFound (string schemaName) : base ("Schema " + schemaName + " not found")
            {
            }
        }

        /// <summary>A value a primitive property cannot take: one not of (or convertible to) its .NET type.</summary>
        internal static void Check (IECProperty property, object value)
        {
            if (null == value || null == property)
                return;
            Type valueType = property.Type is LightweightPrimitiveType ? ((LightweightPrimitiveType)property.Type).NativeCLRType
                : property.Type is ECPrimitiveType ? ((ECPrimitiveType)property.Type).ValueType : null;
            if (null == valueType || valueType.IsInstanceOfType (value))
                return;
            if (value is IConvertible && typeof (IConvertible).IsAssignableFrom (valueType))
                return;
            throw new CantConvert (value.GetType ().Name, valueType.Name);
        }
    }
}
