/*
 * Supplies the report module's user-facing strings from the embedded resources named
 * Bentley.DgnReport.LocalizableStrings, creating one shared ResourceManager on first use and
 * looking each string up by key in the culture set through Culture.
 */
namespace Bentley.DgnReport {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings.
    /// </summary>
    internal class LocalizableStrings {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Built on first access and reused afterwards, so every string property shares one
                // manager tied to this assembly's resources.
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.DgnReport.LocalizableStrings", typeof(LocalizableStrings).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Null by default, in which case GetString uses the current UI culture; setting it
        /// switches the language of every property below.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        /// Each property looks its string up again on every get, keyed by its own name; a missing
        /// key yields null.
        /// </summary>
        internal static string InvalidECReportTemplate {
            get { return ResourceManager.GetString("InvalidECReportTemplate", resourceCulture); }
        }

        internal static string InvalidECInstanceType {
            get { return ResourceManager.GetString("InvalidECInstanceType", resourceCulture); }
        }

        internal static string EditTemplate {
            get { return ResourceManager.GetString("EditTemplate", resourceCulture); }
        }

        internal static string CreateNewTemplate {
            get { return ResourceManager.GetString("CreateNewTemplate", resourceCulture); }
        }

        internal static string InsertIntoDrawing {
            get { return ResourceManager.GetString("InsertIntoDrawing", resourceCulture); }
        }

        internal static string DGNTemplates {
            get { return ResourceManager.GetString("DGNTemplates", resourceCulture); }
        }

        internal static string NoReportData {
            get { return ResourceManager.GetString("NoReportData", resourceCulture); }
        }

        internal static string NoReportDataCaption {
            get { return ResourceManager.GetString("NoReportDataCaption", resourceCulture); }
        }
    }
}
