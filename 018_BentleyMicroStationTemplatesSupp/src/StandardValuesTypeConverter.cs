using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.MicroStation.WinForms.ECPropertyPane;

namespace Bentley.MicroStation.Templates.Support
{
    /// <summary>
    /// Shows an integer setting by the localized name of its value; text is taken by name or by number.
    /// </summary>
    public abstract class StandardValuesTypeConverter : ECCustomFormatTypeConverter
    {
        private readonly string[] m_keys;

        /// <param name="keys">The string keys of the values 0, 1, 2...</param>
        protected StandardValuesTypeConverter(params string[] keys)
        {
            m_keys = keys;
        }

        /// <summary>The values with their localized names.</summary>
        public List<ECStandardValueMember> GetStandardValues()
        {
            List<ECStandardValueMember> members = new List<ECStandardValueMember>();
            for (int value = 0; value < m_keys.Length; value++)
                members.Add(new ECStandardValueMember(TemplateExtensionManager.GetLocalizedString(m_keys[value]), value));
            return members;
        }

        public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, object value)
        {
            if (null == value)
                return String.Empty;
            int number = Convert.ToInt32(value, CultureInfo.InvariantCulture);
            ECStandardValueMember member = GetStandardValues().Find(m => m.Value == number);
            return null == member ? number.ToString(culture) : member.DisplayString;
        }

        public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, string value)
        {
            string text = (value ?? "").Trim();
            ECStandardValueMember member = GetStandardValues().Find(m => String.Equals(m.DisplayString, text, StringComparison.CurrentCultureIgnoreCase));
            int number;
            if (null != member)
                return member.Value;
            if (Int32.TryParse(text, NumberStyles.Integer, culture, out number) && number >= 0 && number < m_keys.Length)
                return number;
            return null;
        }
    }
}
