/*
 * Builds a date and time format ECClass whose choices come from an XML file named by a
 * configuration variable, and formats DateTime values with the chosen pattern.
 * AddFormatChoicesProperty loads the Format nodes, stores their pattern strings in the shared
 * static s_formats array and offers their positions as integer choices. GetFormattedString later
 * uses the stored choice as an index into that same array, then applies ConvertCase. Until
 * AddFormatChoicesProperty has run, directly or through GetFormatControllerClass, s_formats is
 * null and every value falls back to the general format.
 */
namespace Bentley.MicroStation.WinForms.ECPropertyPane
{
    using System;
    using Bentley.ECObjects;
    using Bentley.ECObjects.Schema;
    using Bentley.ECObjects.Instance;
    using Bentley.ECObjects.UI;
    using System.Xml;

    /// <summary>
    /// Provide specific formatting for DateTime data types
    /// </summary>
    public class DateTimeFormatProvider : BaseFormatProvider
    {
        private static IECClass s_dateTimeClass;
        /// <summary>
        /// Pattern strings indexed by choice number; the array is replaced each time
        /// AddFormatChoicesProperty runs.
        /// </summary>
        private static string[]s_formats;

        private DateTimeFormatProvider()
        {
        }

        public static IECProperty AddFormatChoicesProperty(IECClass dateTimeClass)
        {
            int index = 0;

            // The expanded value is used as a file path; when it is null the file is not read and
            // the property gets no choices.
            string pathname = Bentley.Internal.MicroStation.Interop.MdlConfigVar.GetExpandedConfigVar("MS_DATETIMEFORMATS");
            XmlDocument dateTimeFormats = new System.Xml.XmlDocument();

            XmlNodeList nodeList = null;

            if (null != pathname)
            {
                // Any load or query error is swallowed, which leaves nodeList null, so the arrays
                // below come out empty and building the class does not fail.
                try
                {
                    dateTimeFormats.Load(pathname);
                    nodeList = dateTimeFormats.SelectNodes("DateTimeFormats/SupportedFormats/Format");
                }
                catch(Exception)
                {
                }
            }

            int count = (null != nodeList) ? nodeList.Count : 0;

            // The three arrays are sized to the node count, so each Format node takes the slot
            // that matches its position.
            int[] intChoices = new int[count];
            s_formats = new string[count];

            string[] displayChoices = new string[count];

            // A fixed sample moment, used to render example text for custom entries.
            DateTime now = new DateTime(2005, 9, 7, 15, 8, 2); // For formats

            string name;

            if (null != nodeList)
            {
                foreach (XmlNode node in nodeList)
                {
                    intChoices[index] = index;
                    // A missing FormatString attribute gives an empty pattern, which
                    // DateTime.ToString treats as the general format.
                    s_formats[index] = GetAttribute(node, "FormatString");

                    name = GetAttribute(node, "Name");

                    // A name that is empty or starts with CUSTOM is replaced by the sample moment
                    // formatted with this entry's pattern, so the user sees an example instead of
                    // a label.
                    if ("" == name)
                        name = "CUSTOM";

                    if (name.StartsWith("CUSTOM"))
                        name = now.ToString(s_formats[index]);

                    displayChoices[index] = name;

                    index++;
                }
            }

            // The choice values run from 0 to count-1 and are the indexes into s_formats.
            return AddProperty(dateTimeClass, "DateTimeFormat", "Date Time Format", ECObjects.IntegerType, FormatterSortPriority.FileNameExtension, true, displayChoices, intChoices);
        }

        /// <summary>
        /// Get an ECClass that describes a DateTime Controller
        /// </summary>
        public static IECClass GetFormatControllerClass()
        {
            // We only need one copy for show and the controller class can be reused by different grids.
            if (null != s_dateTimeClass)
                return s_dateTimeClass;

            IECClass foc = new ECClass("DateTimeFormat");

            AddStandardProperties(foc);
            // Fills s_formats, so it must run before GetFormattedString can find any pattern.
            AddFormatChoicesProperty(foc);

            AddCaseProperty(foc);

            // Create a category
            IECInstance category = ECPropertyPane.CreateCategory("DateTimeFormatCategory", Localization.GetLocalizedString("Date Time Format"), Localization.GetLocalizedString("Date Time Format"), 500000, true);

            // And assign all our properties to it.
            foreach (IECProperty prop in foc)
            {
                ECPropertyPane.SetCategory(prop, category);
            }

            s_dateTimeClass = foc;
            return foc;
        }

        public static IECInstance CreateFormatControllerInstance()
        {
            IECClass foc = GetFormatControllerClass();
            IECInstance instance = foc.CreateInstance();

            IECPropertyValue propValue;

            // Set the default values
            propValue = instance["Name"];
            propValue.StringValue = Localization.GetLocalizedString("Default");

            propValue = instance["Description"];
            propValue.StringValue = Localization.GetLocalizedString("Default date time format name");

            propValue = instance["DateTimeFormat"];
            // Index 3 picks the fourth Format node in the file; with fewer nodes,
            // GetFormattedString falls back to the general format.
            propValue.IntValue = 3;

            propValue = instance["Case"];
            propValue.IntValue = 0;

            return instance;
        }

        /// <summary>
        /// Does the formatting of the date time value
        /// </summary>
        /// <param name="dateTime">The value to format</param>
        /// <param name="formatControl">Format Controller overrides</param>
        public static string GetFormattedString(DateTime dateTime, IECInstance formatControl)
        {
            // Without a format controller the value uses DateTime's default ToString, with no case
            // change.
            if (null == formatControl)
                return dateTime.ToString();

            // The choice index is used directly into s_formats; an index past the loaded
            // formats falls back to the general date time format.
            int format = (int)GetOptionalPropertyValue(formatControl, "DateTimeFormat", 0);

            string formatString = (null != s_formats && format >= 0 && format < s_formats.Length) ? s_formats[format] : null;

            // For the universal patterns u and U, the value is converted to UTC before formatting.
            if ("u" == formatString || "U" == formatString)
            {
                dateTime = dateTime.ToUniversalTime();
            }

            string value = dateTime.ToString(formatString);

            // The Case setting is applied last, to the fully formatted text.
            return ConvertCase(value, formatControl);
        }
    }
}
