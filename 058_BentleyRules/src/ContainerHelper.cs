/*
 * Copies property values from one EC container into another of the same class, and reads string,
 * string-array, int and boolean values from a container by access string. The copy walks the
 * source properties and skips null ones. It assigns primitives directly and recurses into structs
 * and into struct items of arrays. The read helpers never throw on a missing container or
 * property: each falls back to an empty string, an empty list, zero or false.
 */
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.Rules
{
    internal static class ContainerHelper
    {
        internal static void CopyValuesBetweenContainers (IECNamedValueContainer target, IECNamedValueContainer source)
            {
            // The source is checked before the target, and both are checked before the classes are
            // compared. Each failure is routed through Exceptions.ThrowingPolicy.
            if (null == source)
                throw Exceptions.ThrowingPolicy.Apply (new System.ArgumentNullException ("source"));
            else if (null == target)
                throw Exceptions.ThrowingPolicy.Apply (new System.ArgumentNullException ("target"));
            else if (!ECClassHelper.AreEqual (target.ClassDefinition, source.ClassDefinition))
                throw Exceptions.ThrowingPolicy.Apply (new Exceptions.ProgrammerException ("Source (" + source.ClassDefinition.Name + ") and target(" + target.ClassDefinition.Name + ") must be of the same class"));

            foreach (IECPropertyValue propertyValue in source)
                {
                // Null source values are skipped, so the matching target property keeps whatever
                // it already held rather than being cleared.
                if (propertyValue.IsNull)
                    continue;

                // Despite its name, sourceContainer holds the target's property value with the
                // same name.
                IECPropertyValue sourceContainer = target[propertyValue.Property.Name];
                if (propertyValue.IsPrimitive)
                    sourceContainer.NativeValue = propertyValue.NativeValue;
                else if (propertyValue.IsArray)
                    {
                    IECArrayValue arrayValue = propertyValue as IECArrayValue;
                    IECArrayValue containerValue = sourceContainer as IECArrayValue;
                    // If the source value is not an IECArrayValue, nothing is copied for this
                    // property.
                    if (null != arrayValue)
                        {
                        //It is required that both the source and target have the same number of items.
                        for (int i = 0; i < arrayValue.Count; i++)
                            {
                            // Items are matched by position, so source item i is written into
                            // target item i.
                            IECPropertyValue arrayItem = arrayValue[i];
                            if (arrayItem.IsPrimitive)
                                containerValue[i].NativeValue = arrayItem.NativeValue;
                            else
                                CopyValuesBetweenContainers (containerValue[i] as IECStructValue, arrayItem as IECStructValue);
                            }
                        }
                    }
                else
                    //Struct so CopyValuesBetweenContainers
                    ContainerHelper.CopyValuesBetweenContainers (target[propertyValue.Property.Name] as IECNamedValueContainer, propertyValue as IECNamedValueContainer);
                }
            }

        internal static string GetStringPropertyValue (IECNamedValueContainer instance, string accessString)
            {
            if (null == instance)
                return ("");
            IECPropertyValue value = instance.FindPropertyValue (accessString);
            if ((null == value) || value.IsNull)
                return ("");

            string stringValue = null;
            // A value that cannot be read as a string also gives "", so callers cannot tell that
            // case from a missing property.
            if (value.TryGetStringValue(out stringValue))
                return (stringValue);

            return ("");
            }

        internal static System.Collections.Generic.List<string> GetStringArrayValue(IECNamedValueContainer instance, string accessString)
            {
            System.Collections.Generic.List<string> stringArrayValue = new System.Collections.Generic.List<string>();
            if (null == instance)
                return stringArrayValue;

            // If the property is absent or is not an array, the list stays empty.
            IECArrayValue value = instance.FindPropertyValue(accessString) as IECArrayValue;
            if ((null == value) || value.IsNull)
                return stringArrayValue;

            foreach (IECPropertyValue itemValue in value)
                {
                string stringValue = null;
                // Items that fail conversion are dropped, so the list can be shorter than the
                // array. For example, a three-item array with one unconvertible item gives two
                // strings.
                if (itemValue.TryGetStringValue(out stringValue))
                    stringArrayValue.Add(stringValue);
                }

            return (stringArrayValue);
            }

        internal static int GetIntPropertyValue (IECNamedValueContainer instance, string accessString)
            {
            if (null == instance)
                return 0;
            IECPropertyValue value = instance.FindPropertyValue (accessString);
            if ((null == value) || value.IsNull)
                return 0;

            int intValue = 0;
            // As with strings, a failed conversion returns zero, which looks the same as a stored
            // zero.
            if (value.TryGetIntValue(out intValue))
                return (intValue);

            return (0);
            }

        internal static bool GetBooleanPropertyValue(IECNamedValueContainer instance, string accessString)
            {
            if (null == instance)
                return false;
            IECPropertyValue value = instance.FindPropertyValue(accessString);
            if ((null == value) || value.IsNull)
                return false;

            object nativeValue = value.NativeValue;
            // Only a native bool true gives true; any other type, such as an int 1, gives false.
            if (nativeValue is bool && (bool)nativeValue)
                return true;

            return false;
            }
        }
    }
