// Stand-in for the EC object framework: the value-container and property-value calls that the framework's
// instances, struct values and array values all answer (kept as extensions so every implementer has them).
using System.Collections.Generic;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.Instance
{
    public static class ECValueContainerExtensions
    {
        /// <summary>Sets the value at the access string from text; throws when the container has no such value.</summary>
        public static void SetAsString (this IECValueContainer container, string accessString, string value)
        {
            IECPropertyValue propertyValue = container[accessString];
            if (null == propertyValue)
                throw new ECObjectsException.PropertyNotFound ((container as IECNamedValueContainer)?.ClassDefinition, accessString);
            propertyValue.StringValue = value;
        }

        /// <summary>The value at the access string; null when there is none.</summary>
        public static IECPropertyValue FindPropertyValue (this IECValueContainer container, string accessString)
        {
            return container.GetPropertyValue (accessString);
        }

        /// <summary>The value at the access string; the flags (related, struct and array search) change nothing in memory.</summary>
        public static IECPropertyValue FindPropertyValue (this IECValueContainer container, string accessString, bool includeRelated, bool structsRecursively, bool arraysRecursively)
        {
            return container.GetPropertyValue (accessString);
        }

        /// <summary>Sets the value to null (an array is emptied).</summary>
        public static void RemoveValue (this IECNamedValueContainer container, IECPropertyValue value)
        {
            value.SetToNull ();
        }

        /// <summary>The top-level values of an instance or struct value.</summary>
        public static IEnumerator<IECPropertyValue> GetEnumerator (this IECNamedValueContainer container)
        {
            IEnumerable<IECPropertyValue> instance = container as IECInstance;
            if (null != instance)
                return instance.GetEnumerator ();
            ECPropertyValue structValue = container as ECPropertyValue;
            return null == structValue ? new List<IECPropertyValue> ().GetEnumerator () : new List<IECPropertyValue> (structValue.Members).GetEnumerator ();
        }

        /// <summary>The members of an array or struct value; the flag (recurse into structs) changes nothing here.</summary>
        public static System.Collections.IEnumerator GetEnumerator (this IECValueContainer container, bool recursive)
        {
            IEnumerable<IECPropertyValue> values = container as IEnumerable<IECPropertyValue>;
            ECPropertyValue value = container as ECPropertyValue;
            if (null != value && !value.IsArray)
                values = value.Members;
            return (null == values ? new List<IECPropertyValue> () : values).GetEnumerator ();
        }

        /// <summary>Removes an array member; the later members move down one place.</summary>
        public static void RemoveAt (this IECArrayValue array, int index)
        {
            ((ECPropertyValue)array).RemoveArrayElement (index);
        }

        /// <summary>Drops every handler of the instance's value-changed and array-count-changed events.</summary>
        public static void ClearInstanceChangedEvents (this IECInstance instance)
        {
            (instance as ECInstance)?.ClearInstanceChangedEvents ();
        }

        public static void SetToNull (this IECPropertyValue value)
        {
            ECPropertyValue propertyValue = value as ECPropertyValue;
            if (null != propertyValue)
                propertyValue.Clear ();
            else
                value.NativeValue = null;
        }

        /// <summary>Appends a member to the array and returns it.</summary>
        public static IECPropertyValue Add (this IECArrayValue array)
        {
            return ((ECPropertyValue)array).AddArrayElement ();
        }

        public static void Clear (this IECArrayValue array)
        {
            ((ECPropertyValue)array).Clear ();
        }

        public static bool TryGetNativeValue (this IECPropertyValue value, out object nativeValue)
        {
            nativeValue = null == value || value.IsNull ? null : value.NativeValue;
            return null != nativeValue;
        }

        public static bool TryGetStringValue (this IECPropertyValue value, out string stringValue)
        {
            stringValue = null == value || value.IsNull ? null : value.StringValue;
            return null != stringValue;
        }

        public static bool TryGetIntValue (this IECPropertyValue value, out int intValue)
        {
            intValue = 0;
            if (null == value || value.IsNull)
                return false;
            try
            {
                intValue = value.IntValue;
                return true;
            }
            catch (System.FormatException)
            {
                return false;
            }
        }

        public static bool TryGetDoubleValue (this IECPropertyValue value, out double doubleValue)
        {
            doubleValue = 0.0;
            if (null == value || value.IsNull)
                return false;
            try
            {
                doubleValue = value.DoubleValue;
                return true;
            }
            catch (System.Exception e) when (e is System.FormatException || e is System.InvalidCastException)
            {
                return false;
            }
        }
    }
}
