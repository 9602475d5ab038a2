namespace Bentley.topoGRAPH.Reporting {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DlgReportingDefinitionStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal DlgReportingDefinitionStrings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Reporting.DlgReportingDefinitionStrings", typeof(DlgReportingDefinitionStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ReportSettingsFileFormat.
        /// </summary>
        internal static string ReportSettingsFileFormat {
            get {
                return ResourceManager.GetString("ReportSettingsFileFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to DateString.
        /// </summary>
        internal static string DateString {
            get {
                return ResourceManager.GetString("DateString", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to HourString.
        /// </summary>
        internal static string HourString {
            get {
                return ResourceManager.GetString("HourString", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Image.
        /// </summary>
        internal static string Image {
            get {
                return ResourceManager.GetString("Image", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to JobString.
        /// </summary>
        internal static string JobString {
            get {
                return ResourceManager.GetString("JobString", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Line.
        /// </summary>
        internal static string Line {
            get {
                return ResourceManager.GetString("Line", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to PageString.
        /// </summary>
        internal static string PageString {
            get {
                return ResourceManager.GetString("PageString", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ProjectString.
        /// </summary>
        internal static string ProjectString {
            get {
                return ResourceManager.GetString("ProjectString", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ReportString.
        /// </summary>
        internal static string ReportString {
            get {
                return ResourceManager.GetString("ReportString", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VariableCompanyName.
        /// </summary>
        internal static string VariableCompanyName {
            get {
                return ResourceManager.GetString("VariableCompanyName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VariableDate.
        /// </summary>
        internal static string VariableDate {
            get {
                return ResourceManager.GetString("VariableDate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VariableDateHour.
        /// </summary>
        internal static string VariableDateHour {
            get {
                return ResourceManager.GetString("VariableDateHour", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VariableHour.
        /// </summary>
        internal static string VariableHour {
            get {
                return ResourceManager.GetString("VariableHour", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VariableJobSite.
        /// </summary>
        internal static string VariableJobSite {
            get {
                return ResourceManager.GetString("VariableJobSite", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VariablePageNumber.
        /// </summary>
        internal static string VariablePageNumber {
            get {
                return ResourceManager.GetString("VariablePageNumber", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VariablePageNumberOf.
        /// </summary>
        internal static string VariablePageNumberOf {
            get {
                return ResourceManager.GetString("VariablePageNumberOf", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VariableProjectName.
        /// </summary>
        internal static string VariableProjectName {
            get {
                return ResourceManager.GetString("VariableProjectName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VariableReportName.
        /// </summary>
        internal static string VariableReportName {
            get {
                return ResourceManager.GetString("VariableReportName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VariableUserText.
        /// </summary>
        internal static string VariableUserText {
            get {
                return ResourceManager.GetString("VariableUserText", resourceCulture);
            }
        }
    }
}
