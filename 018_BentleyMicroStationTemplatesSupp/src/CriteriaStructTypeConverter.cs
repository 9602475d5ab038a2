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
    /// Shows one entry of a template setting array (a criteria struct) as text: its members, each through the
    /// member converter, joined by ", "; reads the text back into the members.
    /// </summary>
    public class CriteriaStructTypeConverter : ECCustomFormatTypeConverter
    {
        private readonly ECCustomFormatTypeConverter m_memberConverter;
        private readonly string[] m_memberNames;

        public CriteriaStructTypeConverter() : this(null, "Value")
        {
        }

        protected CriteriaStructTypeConverter(ECCustomFormatTypeConverter memberConverter, params string[] memberNames)
        {
            m_memberConverter = memberConverter;
            m_memberNames = memberNames;
        }

        private IECPropertyValue GetMember(IECPropertyValue propVal, string memberName)
        {
            IECValueContainer container = propVal as IECValueContainer;
            return null == container ? null : container.GetPropertyValue(memberName);
        }

        public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, object value)
        {
            List<string> texts = new List<string>();
            foreach (string memberName in m_memberNames)
            {
                IECPropertyValue member = GetMember(propVal, memberName);
                if (null == member || member.IsNull)
                    continue;
                texts.Add(null == m_memberConverter ? Convert.ToString(member.NativeValue, culture) : m_memberConverter.ConvertToString(member, propertyDescriptor, coordinateIndex, culture, member.NativeValue));
            }
            return String.Join(", ", texts.ToArray());
        }

        /// <summary>Writes the members from the text; null, and nothing written, when a part is not a valid value.</summary>
        public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, string value)
        {
            string[] parts = 1 == m_memberNames.Length ? new string[] { value } : (value ?? "").Split(',');
            if (parts.Length != m_memberNames.Length)
                return null;
            object[] values = new object[parts.Length];
            for (int index = 0; index < parts.Length; index++)
            {
                IECPropertyValue member = GetMember(propVal, m_memberNames[index]);
                if (null == member)
                    return null;
                values[index] = null == m_memberConverter ? parts[index].Trim() : m_memberConverter.ConvertFromString(member, propertyDescriptor, coordinateIndex, culture, parts[index].Trim());
                if (null == values[index])
                    return null;
            }
            for (int index = 0; index < parts.Length; index++)
                GetMember(propVal, m_memberNames[index]).NativeValue = values[index];
            return propVal;
        }
    }
}
