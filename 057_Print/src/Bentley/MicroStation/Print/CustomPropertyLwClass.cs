/*
 * Defines the lightweight EC class named CustomProperty, which holds two string properties, Name
 * and Value. Both properties share one string type, which PrintSetItemLwClass.CreateLwStringType
 * builds.
 */
using Bentley.ECObjects.Lightweight;

namespace Bentley.MicroStation.Print
{
    public sealed class CustomPropertyLwClass
    {
        /// <summary>
        /// Builds a new class object on each call and adds the properties in order, Name first and
        /// then Value. Each property takes its name as its third constructor argument as well.
        /// </summary>
        public static LightweightClass CreateCustomPropertyLwClass()
        {
            const string className = "CustomProperty";
            LightweightClass customLwClass = new LightweightClass(className, true);

            LightweightStringType stringType = PrintSetItemLwClass.CreateLwStringType();

            const string lwPropName = "Name";
            LightweightProperty lwProperty = new LightweightProperty(lwPropName, stringType, lwPropName);
            customLwClass.Add(lwProperty);

            const string lwPropValue = "Value";
            lwProperty = new LightweightProperty(lwPropValue, stringType, lwPropValue);
            customLwClass.Add(lwProperty);

            return customLwClass;
        }
    }
}
