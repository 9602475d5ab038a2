// Stand-in for the EC object framework: builds a lightweight property with its label, the data its type's delegates
// are called with, its priority, category and read-only flag.
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;

namespace Bentley.ECObjects.Lightweight
{
    public static class LightweightPropertyHelper
    {
        public static LightweightProperty CreateStringProperty (string name, string displayLabel, LightweightStringType type, object propertyData, int priority, IECInstance category, bool isReadOnly)
        {
            return CreateProperty (name, displayLabel, type, propertyData, priority, category, isReadOnly);
        }

        public static LightweightProperty CreateDateTimeProperty (string name, string displayLabel, LightweightDateTimeType type, object propertyData, int priority, IECInstance category, bool isReadOnly)
        {
            return CreateProperty (name, displayLabel, type, propertyData, priority, category, isReadOnly);
        }

        public static LightweightProperty CreateTrueFalseProperty (string name, string displayLabel, LightweightBooleanType type, object propertyData, int priority, IECInstance category, bool isReadOnly)
        {
            LightweightProperty property = CreateProperty (name, displayLabel, type, propertyData, priority, category, isReadOnly);
            property.Attributes["BooleanDisplay"] = "TrueFalse";
            return property;
        }

        /// <summary>A long property; with display strings it offers them as its standard values (as ints).</summary>
        public static LightweightProperty CreateInt64Property (string name, string displayLabel, LightweightInt64Type type, object propertyData, int priority, IECInstance category, int extendedType, bool isReadOnly, string[] displayStrings, int[] values)
        {
            LightweightProperty property = CreateProperty (name, displayLabel, type, propertyData, priority, category, isReadOnly);
            if (null != displayStrings && null != values)
                ECPropertyPane.SetStandardIntValues (property, true, displayStrings, values);
            return property;
        }

        /// <summary>An int property; with display strings it offers them as its standard values.</summary>
        public static LightweightProperty CreateIntProperty (string name, string displayLabel, LightweightInt32Type type, object propertyData, int priority, IECInstance category, ECPropertyPane.PropertyExtendedType extendedType, bool isReadOnly, string[] displayStrings, int[] values)
        {
            LightweightProperty property = CreateProperty (name, displayLabel, type, propertyData, priority, category, isReadOnly);
            if (ECPropertyPane.PropertyExtendedType.Default != extendedType)
                ECPropertyPane.SetExtendedType (property, extendedType);
            if (null != displayStrings && null != values)
                ECPropertyPane.SetStandardIntValues (property, true, displayStrings, values);
            return property;
        }

        /// <summary>A property of any lightweight type (a struct class included), its data handed to the type's delegates.</summary>
        public static LightweightProperty CreateProperty (string name, string displayLabel, IECLightweightType type, object propertyData, int priority, IECInstance category, bool isReadOnly)
        {
            LightweightProperty property = new LightweightProperty (name, type, propertyData);
            property.DisplayLabel = displayLabel;
            property.IsReadOnly = isReadOnly;
            ECPropertyPane.SetPriority (property, priority);
            if (null != category)
                ECPropertyPane.SetCategory (property, category);
            return property;
        }

        /// <summary>A boolean property shown with the given texts for true and false.</summary>
        public static LightweightProperty CreateBooleanProperty (string name, string displayLabel, LightweightBooleanType type, object propertyData, int priority, IECInstance category, bool isReadOnly, string trueString, string falseString)
        {
            LightweightProperty property = CreateProperty (name, displayLabel, type, propertyData, priority, category, isReadOnly);
            ECPropertyPane.SetBooleanDisplayStrings (property, trueString, falseString);
            return property;
        }

        public static LightweightProperty CreateDoubleProperty (string name, string displayLabel, LightweightDoubleType type, object propertyData, int priority, IECInstance category, bool isReadOnly)
        {
            return CreateProperty (name, displayLabel, type, propertyData, priority, category, isReadOnly);
        }

        /// <summary>A double property shown as a distance.</summary>
        public static LightweightProperty CreateDistanceProperty (string name, string displayLabel, LightweightDoubleType type, object propertyData, int priority, IECInstance category, bool isReadOnly)
        {
            LightweightProperty property = CreateProperty (name, displayLabel, type, propertyData, priority, category, isReadOnly);
            ECPropertyPane.SetExtendedType (property, ECPropertyPane.PropertyExtendedType.DistanceDouble);
            return property;
        }

        /// <summary>A double property shown as an angle.</summary>
        public static LightweightProperty CreateAngleProperty (string name, string displayLabel, LightweightDoubleType type, object propertyData, int priority, IECInstance category, bool isReadOnly)
        {
            LightweightProperty property = CreateProperty (name, displayLabel, type, propertyData, priority, category, isReadOnly);
            ECPropertyPane.SetExtendedType (property, ECPropertyPane.PropertyExtendedType.Angle);
            return property;
        }

        public static LightweightProperty CreateDPoint3dProperty (string name, string displayLabel, LightweightDPoint3dType type, object propertyData, int priority, IECInstance category, bool isReadOnly)
        {
            return CreateProperty (name, displayLabel, type, propertyData, priority, category, isReadOnly);
        }
    }
}
