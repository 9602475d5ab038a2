/*
 * Base for property-grid converters that offer a list of standard values for a property. Each
 * override hands its work to StandardUITypeEditor. Whether the list is exclusive comes from a
 * MustBeFromList entry in the standard-values instance found for the context, and string
 * conversion uses that editor's display strings and native values.
 */
using Bentley.ECObjects.UI;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Properties.APProperties;

namespace Bentley.Properties.APProperties
    {
    public abstract class StandardValuesTypeConverter : ECObjects.UI.ECCustomFormatTypeConverter
        {
        #region ECCustomFormatTypeConverter methods
        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
            {
            // Without a standard-values instance or a MustBeFromList entry, the list stays open
            // and free text is allowed.
            IECInstance instance = StandardUITypeEditor.GetStandardValuesInstance(context);
            if (null == instance)
                return false;

            IECPropertyValue mustBeFromList = instance["MustBeFromList"];
            if (null == mustBeFromList)
                return false;
            // A MustBeFromList entry that is present but null leaves the list open, so free text
            // is allowed.
            if (mustBeFromList.IsNull)
                return false;

            // A present, non-null entry is unboxed as bool, so it must hold a bool.
            return (bool)mustBeFromList.NativeValue;
            }

        public override string ConvertToString(IECPropertyValue propValue, ECEnumerablePropertyDescriptor propDescr, int coordinate, System.Globalization.CultureInfo culture, object value)
            {
            // The descriptor, coordinate and culture are ignored; StandardUITypeEditor alone maps
            // between values and strings.
            return StandardUITypeEditor.GetStandardDisplayString(propValue, value);
            }

        public override object ConvertFromString(IECPropertyValue propValue, ECEnumerablePropertyDescriptor propDescr, int coordinate, System.Globalization.CultureInfo culture, string value)
            {
            return StandardUITypeEditor.GetStandardNativeValue(propValue, value);
            }
        #endregion

        #region External Standard Values helper methods
        /// <summary>
        /// Static pass-through that attaches a standard-values list and its exclusivity flag to a
        /// property, with the display strings and values passed on as given.
        /// </summary>
        internal static void SetStandardValues(IECProperty prop, bool mustBeFromList, string[] displayStrings, object[] standardValues)
            {
            StandardUITypeEditor.SetStandardValues(prop, mustBeFromList, displayStrings, standardValues);
            }
        #endregion
        }
}
