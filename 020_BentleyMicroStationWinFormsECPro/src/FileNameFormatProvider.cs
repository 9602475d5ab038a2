/*
 * Describes file name display options as an ECClass and formats file name strings with them.
 * GetFormatControllerClass builds and caches a class with Path, Root and Extension switches plus
 * the shared Case choice. CreateFormatControllerInstance gives a default that hides the directory.
 * GetFormattedString splits a path into directory, name and extension, rebuilds it from the parts
 * that are switched on, and then applies the case conversion.
 */
namespace Bentley.MicroStation.WinForms.ECPropertyPane
{
    using System.Text;
    using Bentley.ECObjects.Schema;
    using Bentley.ECObjects.Instance;
    using Bentley.ECObjects.UI;
    using System.IO;


    /// <summary>
    /// Provide specific formatting for FileName data types
    /// </summary>
    public class FileNameFormatProvider : BaseFormatProvider
    {
        /// <summary>
        /// Cached class, null until the first build completes.
        /// </summary>
        private static IECClass s_fileNameClass;

        private FileNameFormatProvider()
        {
        }

         /// <summary>
        /// Get an ECClass that describes a FileName Controller
        /// </summary>
        public static IECClass GetFormatControllerClass()
        {
            // We only need one copy for show and the controller class can be reused by different grids.
            if (null != s_fileNameClass)
                return s_fileNameClass;

            IECClass foc = new ECClass("FileNameFormat");

            AddStandardProperties(foc);
            // Each switch offers only True (1) and False (0).
            AddBooleanProperty(foc, "Path", "Path", false, FormatterSortPriority.FileNamePath);
            AddBooleanProperty(foc, "Root", "Root", false, FormatterSortPriority.FileNameRoot);
            AddBooleanProperty(foc, "Extension", "Extension", false, FormatterSortPriority.FileNameExtension);
            AddCaseProperty(foc);

            // Create a category
            IECInstance category = ECPropertyPane.CreateCategory("FileNameFormatCategory", Localization.GetLocalizedString("File Name Format"), Localization.GetLocalizedString("File Name Format"), 500000, true);

            // And assign all our properties to it.
            foreach (IECProperty prop in foc)
            {
                ECPropertyPane.SetCategory(prop, category);
            }

            s_fileNameClass = foc;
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
            propValue.StringValue = Localization.GetLocalizedString("Default file name");

            propValue = instance["Path"];
            // Path 0 with Root and Extension 1 shows only the file name, for example plan.dgn from
            // C:\work\plan.dgn.
            propValue.IntValue = 0;

            propValue = instance["Root"];
            propValue.IntValue = 1;

            propValue = instance["Extension"];
            propValue.IntValue = 1;

            propValue = instance["Case"];
            propValue.IntValue = 0;

            return instance;
        }

        /// <summary>
        /// Does the formatting of the file name string
        /// </summary>
        /// <param name="originalValue">The unformatted string</param>
        /// <param name="formatControl">Format Controller overrides</param>
        public static string GetFormattedString(string originalValue, IECInstance formatControl)
        {
            // Without a controller the string is returned with no case change either.
            if (null == formatControl)
                return originalValue;


            // Missing properties default to the same values as the default instance: the path
            // hidden, the root and extension shown.
            bool path = (0 != (int) GetOptionalPropertyValue(formatControl, "Path", 0));
            bool root = (0 != (int) GetOptionalPropertyValue(formatControl, "Root", 1));
            bool extension = (0 != (int) GetOptionalPropertyValue(formatControl, "Extension", 1));

            // When all three parts are on, the string is left exactly as given.
            if (! (path && root && extension))
            {
                // Each part is taken from the same input: for C:\work\plan.dgn these are C:\work,
                // plan and .dgn.
                string pathName = Path.GetDirectoryName(originalValue);
                string rootName = Path.GetFileNameWithoutExtension(originalValue);
                string extensionName = Path.GetExtension(originalValue);

                StringBuilder sb = new StringBuilder();

                if (path)
                {
                    sb.Append(pathName);
                    // A separator is added after the directory, so path and root without extension
                    // give C:\work\plan, and path alone gives a result ending in the separator.
                    sb.Append(Path.DirectorySeparatorChar);
                }

                if (root)
                    sb.Append(rootName);

                if (extension)
                    sb.Append(extensionName);

                originalValue = sb.ToString();
            }

            // Case conversion runs on the rebuilt string, so Upper with the default switches turns
            // C:\work\plan.dgn into PLAN.DGN.
            return ConvertCase(originalValue, formatControl); ;
        }
    }
}
