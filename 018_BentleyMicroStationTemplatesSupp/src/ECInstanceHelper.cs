using System;
using Bentley.ECObjects.Instance;

namespace Bentley.MicroStation.Templates.Support
    {
    /// <summary>
    /// Reads plain values of a task or tool instance by access string, with a default for a missing or null value.
    /// </summary>
    public static class ECInstanceHelper
        {
        public static String GetInstanceStringValue(this IECInstance instance, String accessString, String defaultValue)
            {
            IECPropertyValue value = null == instance ? null : instance.GetPropertyValue(accessString);
            return null == value || value.IsNull ? defaultValue : value.StringValue;
            }

        public static bool GetInstanceBoolValue(this IECInstance instance, String accessString, bool defaultValue)
            {
            IECPropertyValue value = null == instance ? null : instance.GetPropertyValue(accessString);
            if (null == value || value.IsNull)
                return defaultValue;
            bool parsed;
            return Boolean.TryParse(value.StringValue, out parsed) ? parsed : 0 != value.IntValue;
            }

        /// <summary>
        /// The string member of a struct value (as held in a struct array), with the default for a missing or null one.
        /// </summary>
        public static String GetInstanceStringValue(this IECStructValue structValue, String accessString, String defaultValue)
            {
            IECPropertyValue value = null == structValue ? null : structValue[accessString];
            return null == value || value.IsNull ? defaultValue : value.StringValue;
            }

        public static int GetInstanceIntValue(this IECStructValue structValue, String accessString, int defaultValue)
            {
            IECPropertyValue value = null == structValue ? null : structValue[accessString];
            return null == value || value.IsNull ? defaultValue : value.IntValue;
            }

        public static int GetInstanceIntValue(this IECInstance instance, String accessString, int defaultValue)
            {
            IECPropertyValue value = null == instance ? null : instance.GetPropertyValue(accessString);
            return null == value || value.IsNull ? defaultValue : value.IntValue;
            }
        }
    }
