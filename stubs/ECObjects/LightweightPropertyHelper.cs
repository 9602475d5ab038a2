// Stand-in for the EC object framework: builds a lightweight property with its label, the data its type's delegates
// are called with, its priority, category and read-only flag.
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;

namespace Bentley.ECObjects.Lightweight
{
    public static class LightweightPropertyHelper
    {
        private static IECProperty Create (string name, string displayLabel, IECLightweightType type, object propertyData, int priority, IECInstance category, bool isReadOnly)
        {
            LightweightProperty property = new LightweightProperty (name, type, propertyData);
            property.DisplayLabel = displayLabel;
            property.IsReadOnly = isReadOnly;
            ECPropertyPane.SetPriority (property, priority);
            if (null != category)
                ECPropertyPane.SetCategory (property, category);
            return property;
        }

        public static IECProperty CreateStringProperty (string name, string displayLabel, LightweightStringType type, object propertyData, int priority, IECInstance category, bool isReadOnly)
        {
            return Create (name, displayLabel, type, propertyData, priority, category, isReadOnly);
        }

        public static IECProperty CreateDateTimeProperty (string name, string displayLabel, LightweightDateTimeType type, object propertyData, int priority, IECInstance category, bool isReadOnly)
        {
            return Create (name, displayLabel, type, propertyData, priority, category, isReadOnly);
        }

        public static IECProperty CreateTrueFalseProperty (string name, string displayLabel, LightweightBooleanType type, object propertyData, int priority, IECInstance category, bool isReadOnly)
        {
            IECProperty property = Create (name, displayLabel, type, propertyData, priority, category, isReadOnly);
            property.Attributes["BooleanDisplay"] = "TrueFalse";
            return property;
        }

        /// <summary>An int property; with display strings it offers them as its standard values.</summary>
        public static IECProperty CreateIntProperty (string name, string displayLabel, LightweightInt32Type type, object propertyData, int priority, IECInstance category, ECPropertyPane.PropertyExtendedType extendedType, bool isReadOnly, string[] displayStrings, int[] values)
        {
            IECProperty property = Create (name, displayLabel, type, propertyData, priority, category, isReadOnly);
            if (ECPropertyPane.PropertyExtendedType.Default != extendedType)
                ECPropertyPane.SetExtendedType (property, extendedType);
            if (null != displayStrings && null != values)
                ECPropertyPane.SetStandardIntValues (property, true, displayStrings, values);
            return property;
        }
    }
}
