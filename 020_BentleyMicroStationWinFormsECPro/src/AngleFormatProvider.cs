/*
 * Describes the angle formatting options shown in the property pane as an ECClass, and creates
 * instances of it filled with starting values. GetFormatControllerClass builds the class on first
 * use from the shared helpers in BaseFormatProvider. It puts every property into one category and
 * caches the class in a static field. CreateFormatControllerInstance calls it and then gives each
 * property a starting value. The integer values held in an instance are the ones
 * CoordinateFormatter.AngleToString reads back under the same names.
 */
namespace Bentley.MicroStation.WinForms.ECPropertyPane
{
    using Bentley.ECObjects;
    using Bentley.ECObjects.Schema;
    using Bentley.ECObjects.Instance;
    using Bentley.ECObjects.UI;
    using Bentley.Internal.MicroStation.Interop;

    /// <summary>
    /// Provide specific formatting for Angle data types
    /// </summary>
    public class AngleFormatProvider : BaseFormatProvider
    {
        /// <summary>
        /// Cached class, returned by every later call of GetFormatControllerClass; it stays null
        /// until the first call has finished building the class.
        /// </summary>
        private static IECClass s_fileNameClass;

        /// <summary>
        /// Private, so the type is used only through its static members.
        /// </summary>
        private AngleFormatProvider()
        {
        }

        /// <summary>
        /// Get an ECClass that describes a Angle Controller
        /// </summary>
        public static IECClass GetFormatControllerClass()
        {
            // We only need one copy for show and the controller class can be reused by different grids.
            if (null != s_fileNameClass)
                return s_fileNameClass;

            // Properties are added in the order below, and each gets its display priority from the
            // FormatterSortPriority passed with it.
            IECClass foc = new ECClass("AngleFormat");

            AddStandardProperties(foc);

            // Angle Format Choices
            int[] formatIntChoices = new int[] { -1, 0, 1, 2, 3, 4 };
            // Each display string pairs by position with formatIntChoices, so "DD MM SS" stores 2
            // and "(Default)" stores -1; both arrays must keep the same length and order.
            string[] angleFormatChoices = new string[] { Localization.GetLocalizedString("(Default)"), Localization.GetLocalizedString(("DD.DDDD")), Localization.GetLocalizedString("DD MM SS"), Localization.GetLocalizedString("Gradians"), Localization.GetLocalizedString("Radians"), Localization.GetLocalizedString("DD MM") };
            // Passing true limits the stored value to the listed integers.
            AddProperty(foc, "Format", "Format", ECObjects.IntegerType, FormatterSortPriority.DistanceLabelFormat, true, angleFormatChoices, formatIntChoices);

            int[] modeIntChoices = new int[] { 0, 1, 2, 3 };
            string[] measureModeChoices = new string[] { Localization.GetLocalizedString("(Default)"), Localization.GetLocalizedString("Conventional"), Localization.GetLocalizedString("Azimuth"), Localization.GetLocalizedString("Bearing") };
            AddProperty(foc, "Mode", "Mode", ECObjects.IntegerType, FormatterSortPriority.AngleMode, true, measureModeChoices, modeIntChoices);

            // The value is the number of decimal places shown in the sample text, so 3 is shown as
            // "0.123"; -1 stands for the default.
            int[] accuracyIntChoices = new int[] { -1, 0, 1, 2, 3, 4, 5, 6 };
            string[] accuracyChoices = new string[]{Localization.GetLocalizedString("(Default)"), "0", "0.1", "0.12", "0.123", "0.1234", "0.12345", "0.123456"};
            AddProperty(foc, "Precision", "Accuracy", ECObjects.IntegerType, FormatterSortPriority.Precision, true, accuracyChoices, accuracyIntChoices);

            // With allowDefault false, these offer only True (1) and False (0), with no default
            // entry.
            AddBooleanProperty(foc, "LeadingZero", "Use Leading Zero", false, FormatterSortPriority.LeadingZero);
            AddBooleanProperty(foc, "TrailingZeros", "Use Trailing Zeros", false, FormatterSortPriority.TrailingZeros);
            AddBooleanProperty(foc, "AllowNegative", "Allow Negative", false, FormatterSortPriority.AllowNegative);

            // Adds the shared DecimalSeparator and Case choices, built the same way as in the
            // other providers.
            AddSeparatorProperties(foc);
            AddCaseProperty(foc);

            // Create a category
            IECInstance category = ECPropertyPane.CreateCategory("AngleFormatCategory", Localization.GetLocalizedString("Angle Format"), Localization.GetLocalizedString("Angle Format"), 500000, true);

            // And assign all our properties to it.
            foreach (IECProperty prop in foc)
            {
                // Every property, including the hidden Name and Description, lands in the same
                // Angle Format category.
                ECPropertyPane.SetCategory(prop, category);
            }

            // The class is stored only once it is complete, so a later call never receives a
            // half-built class.
            s_fileNameClass = foc;
            return foc;
        }

        /// <summary>
        /// Gets the cached class, creates an instance and sets every property; each name used below
        /// must have been added in GetFormatControllerClass.
        /// </summary>
        public static IECInstance CreateFormatControllerInstance()
        {
            IECClass foc = GetFormatControllerClass();
            IECInstance instance = foc.CreateInstance();

            IECPropertyValue propValue;

            // Set the default values
            propValue = instance["Name"];
            propValue.StringValue = Localization.GetLocalizedString("Default");

            propValue = instance["Description"];
            propValue.StringValue = Localization.GetLocalizedString("Default angle style");

            propValue = instance["Format"];
            // 0 selects the DD.DDDD entry, not the -1 (Default) entry.
            propValue.IntValue = 0;

            propValue = instance["Mode"];
            propValue.IntValue = 0;

            propValue = instance["Precision"];
            // -1 is the (Default) accuracy; AngleToString treats it as no override and passes -1
            // on to the engine.
            propValue.IntValue = -1;

            propValue = instance["LeadingZero"];
            // Booleans are stored as integers, 1 for True, matching the standard values set by
            // AddBooleanProperty.
            propValue.IntValue = 1;

            propValue = instance["TrailingZeros"];
            propValue.IntValue = 1;

            propValue = instance["AllowNegative"];
            propValue.IntValue = 1;

            propValue = instance["DecimalSeparator"];
            propValue.IntValue = 0;

            propValue = instance["Case"];
            propValue.IntValue = 0;

            return instance;
        }
    }
}
