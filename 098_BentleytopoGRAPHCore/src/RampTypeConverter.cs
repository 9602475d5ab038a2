using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using System.Runtime.InteropServices;

namespace Bentley.topoGRAPH.Core
    {
    /// <summary>
    /// Perform automatic availiable value look up for the BREAK TYPE properties to rampType custom attribute
    /// </summary>
    internal class RampTypeConverter : ECCustomFormatTypeConverter
        {
        /// <summary>
        /// Filled by GetStandardValues and read by ConvertFromString, so a value is only accepted
        /// after the standard values have been requested at least once.
        /// </summary>
        ArrayList m_al;

        /// <summary>
        /// Returns the available ramp types as the standard values of the property.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
            // Rebuilt on every call, so the accepted values always match what determineRampTypes
            // returns at that moment.
            m_al = new ArrayList();

            string[] ins = determineRampTypes();

            for (int i = 0; i < ins.Length; i++)
                {
                m_al.Add(ins[i]);
                }

            return new StandardValuesCollection(m_al);
            }

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
            return true;
            }

        public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, string value)
            {
            // Before GetStandardValues has run there is nothing to check against, so any input is
            // rejected rather than accepted unchecked.
            if ((null == m_al) || (0 == m_al.Count))
                {
                throw new Bentley.ECObjects.Instance.ECObjectsException.Validation("No ramp types.");
                }

            // Matching is exact and case-sensitive; the string must equal one of the listed ramp
            // types.
            if (m_al.Contains(value))
                {
                return value;
                }

            throw new Bentley.ECObjects.Instance.ECObjectsException.Validation("Invalid property.");
            }

        /// <summary>
        /// Makes sure generated string is converted to string and not debug string
        /// </summary>
        public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, object @object)
            {
            // A null value stays null instead of becoming an empty string.
            return @object != null ? @object.ToString() : null;
            }

        private string[] determineRampTypes()
            {
            // The order here is the order shown in the drop-down list.
            string[] rampTypes = new string[2] {
                "Pé",
                "Crista"
                };

            return rampTypes;
            }
        }
    }
