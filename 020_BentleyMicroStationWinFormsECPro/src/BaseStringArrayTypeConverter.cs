using System;
using System.Collections.Generic;
using System.Globalization;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;

namespace Bentley.MicroStation.WinForms.ECPropertyPane
{
    /// <summary>
    /// This class provides the ECCustomFormatTypeConverter class to be used to convert arrays of strings.
    /// </summary>
    /// <remarks>
    /// Apps using this class will need to add references for the following assemblies:
    /// Bentley.ECObjects.2.0
    /// Bentley.MicroStation.WinForms.ECPropertyPane
    /// Bentley.UI.Controls.WinForms
    /// System
    /// System.Windows.Forms
    /// </remarks>
    public abstract class BaseStringArrayTypeConverter : ECCustomFormatTypeConverter
    {
        /// <summary>
        /// Derived classes that support truncation must implement this class
        /// to return a collection of "external" strings to the "internal" string.
        /// "External" strings are looked up in a resource manager and may not
        /// be the same as the "internal" strings which are the same as the underlying
        /// string.
        /// <code>
        /// private string GetExternalString(string internalString)
        /// {
        ///     ResourceManager resources = new ResourceManager(this.GetType());
        ///
        ///     switch (internalString)
        ///     {
        ///         case "None":
        ///             return resources.GetString("None_DisplayValue", CultureInfo.CurrentCulture);
        ///         case "Hyphen":
        ///             return resources.GetString("Hyphen_DisplayValue", CultureInfo.CurrentCulture);
        ///         case "Period":
        ///             return resources.GetString("Period_DisplayValue", CultureInfo.CurrentCulture);
        ///         default:
        ///             return internalString;
        ///     }
        /// }
        /// </code>
        /// </summary>
        /// <returns>Returns list of externalized strings and their values</returns>
        protected abstract List<StandardStringPairMember> GetStandardValueMemberArray();

        /// <summary>
        /// The list is rebuilt on every call, once per displayed value, through the subclass.
        /// </summary>
        private string GetExternalString(string internalString)
        {
            List<StandardStringPairMember> valueMembers = GetStandardValueMemberArray();

            foreach (StandardStringPairMember keyValuePair in valueMembers)
            {
                // This is an ordinal, case-sensitive match. The first pair with a matching value
                // wins.
                if (string.Compare(keyValuePair.ValueString, internalString) == 0)
                {
                    return keyValuePair.DisplayString;
                }
            }
            return internalString;
        }

        /// <summary>
        /// Converts the property value to a string representation based on the implementation of the derived class.
        /// </summary>
        /// <param name="propVal">The IECPropertyValue that is being converted</param>
        /// <param name="propertyDescriptor">ECEnumerablePropertyDescriptor describing the property being edited</param>
        /// <param name="unusedIndex">Index for multi-valued properties (not used).</param>
        /// <param name="culture">Culture information</param>
        /// <param name="value">The value to convert from</param>
        /// <returns>Returns the string representation of the property contained in the IECPropertyValue</returns>
        public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int unusedIndex, CultureInfo culture, object value)
        {

            // The value argument is ignored; the text always comes from propVal. A null or
            // null-valued property shows as empty.
            if (propVal != null && !propVal.IsNull)
            {
                string externalString = this.GetExternalString(propVal.StringValue);
                return externalString;
            }
            return string.Empty;
        }

        /// <summary>
        /// This method indicates to the property grid whether ConvertFromString is supported 
        /// by this converter. Not all converters support implementation of ConvertFromString because 
        /// it can be convoluted and difficult to support.
        /// </summary>
        /// <returns>Returns false because this class does not support conversion from a string</returns>
        public override bool CanConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int unusedIndex)
        {
            return false;
        }

        /// <summary>
        /// This method returns null because conversion from a string is not supported
        /// </summary>
        /// <param name="propVal">The IECPropertyValue that is being converted</param>
        /// <param name="propertyDescriptor">ECEnumerablePropertyDescriptor describing the property being edited</param>
        /// <param name="unusedIndex">Index for multi-valued properties (unused).</param>
        /// <param name="culture">Culture information</param>
        /// <param name="externalString">External/display "string" to convert from</param>
        /// <returns>Returns null explicitly</returns>
        public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int unusedIndex, CultureInfo culture, string externalString)
        {
            return null;
        }
        /// <summary>
        /// Base class constructor
        /// </summary>
		public BaseStringArrayTypeConverter()
		{
            // Nothing currently needed
		}
    }
}
