// Stand-in for the EC object framework: a double property read and written through the caller's delegates.
namespace Bentley.ECObjects.Lightweight
{
    public class LightweightDoubleType : LightweightValueType<double>
    {
        public LightweightDoubleType (ValueDelegate getter, SetDelegate setter) : base ("double", getter, setter)
        {
        }

        /// <summary>
        /// A double type for the given range: a value set is held within minimum and maximum, then handed to the setter;
        /// without delegates each instance (its instance data) keeps its own value, defaultValue until set.
        /// </summary>
        public static LightweightDoubleType Create (System.Type clrType, string displayLabel, string description, double defaultValue, double minimum, double increment, double maximum, ValueDelegate getter, SetDelegate setter)
        {
            if (null == getter)
            {
                System.Collections.Generic.Dictionary<object, double> values = new System.Collections.Generic.Dictionary<object, double> ();
                getter = (instanceData, propertyData, arrayIndex, propVal) => values.TryGetValue (instanceData ?? propertyData, out double value) ? value : defaultValue;
                setter = (instanceData, propertyData, arrayIndex, propVal, value) => values[instanceData ?? propertyData] = value;
            }
            return new LightweightDoubleType (getter, null == setter ? null : ((instanceData, propertyData, arrayIndex, propVal, value) => setter(instanceData, propertyData, arrayIndex, propVal, System.Math.Max(minimum, System.Math.Min(maximum, value)))));
        }
    }
}
