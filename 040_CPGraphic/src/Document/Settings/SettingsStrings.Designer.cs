namespace CPGraphic.Document.Settings {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class SettingsStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("CPGraphic.Document.Settings.SettingsStrings", typeof(SettingsStrings).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string AllTogether {
            get {
                return ResourceManager.GetString("AllTogether", resourceCulture);
            }
        }

        internal static string CompanyName {
            get {
                return ResourceManager.GetString("CompanyName", resourceCulture);
            }
        }

        internal static string DateString {
            get {
                return ResourceManager.GetString("DateString", resourceCulture);
            }
        }

        internal static string FrameProperties {
            get {
                return ResourceManager.GetString("FrameProperties", resourceCulture);
            }
        }

        internal static string Horizontal {
            get {
                return ResourceManager.GetString("Horizontal", resourceCulture);
            }
        }

        internal static string JobString {
            get {
                return ResourceManager.GetString("JobString", resourceCulture);
            }
        }

        internal static string LevelFieldBookName {
            get {
                return ResourceManager.GetString("LevelFieldBookName", resourceCulture);
            }
        }

        internal static string LevelNone {
            get {
                return ResourceManager.GetString("LevelNone", resourceCulture);
            }
        }

        internal static string LevelRadialShotsDescription {
            get {
                return ResourceManager.GetString("LevelRadialShotsDescription", resourceCulture);
            }
        }

        internal static string Longitudinal {
            get {
                return ResourceManager.GetString("Longitudinal", resourceCulture);
            }
        }

        internal static string OnePerLayer {
            get {
                return ResourceManager.GetString("OnePerLayer", resourceCulture);
            }
        }

        internal static string PageString {
            get {
                return ResourceManager.GetString("PageString", resourceCulture);
            }
        }

        internal static string ProjectString {
            get {
                return ResourceManager.GetString("ProjectString", resourceCulture);
            }
        }

        internal static string ReportString {
            get {
                return ResourceManager.GetString("ReportString", resourceCulture);
            }
        }

        internal static string SheetDivision {
            get {
                return ResourceManager.GetString("SheetDivision", resourceCulture);
            }
        }

        internal static string Trannversal {
            get {
                return ResourceManager.GetString("Trannversal", resourceCulture);
            }
        }

        internal static string VariableDate {
            get {
                return ResourceManager.GetString("VariableDate", resourceCulture);
            }
        }

        internal static string VariableJobSite {
            get {
                return ResourceManager.GetString("VariableJobSite", resourceCulture);
            }
        }

        internal static string VariablePageNumber {
            get {
                return ResourceManager.GetString("VariablePageNumber", resourceCulture);
            }
        }

        internal static string VariableProjectName {
            get {
                return ResourceManager.GetString("VariableProjectName", resourceCulture);
            }
        }

        internal static string VariableReportName {
            get {
                return ResourceManager.GetString("VariableReportName", resourceCulture);
            }
        }

        internal static string Vertical {
            get {
                return ResourceManager.GetString("Vertical", resourceCulture);
            }
        }

        internal static string promptAngle {
            get {
                return ResourceManager.GetString("promptAngle", resourceCulture);
            }
        }

        internal static string promptArea {
            get {
                return ResourceManager.GetString("promptArea", resourceCulture);
            }
        }

        internal static string promptAz {
            get {
                return ResourceManager.GetString("promptAz", resourceCulture);
            }
        }

        internal static string promptDist {
            get {
                return ResourceManager.GetString("promptDist", resourceCulture);
            }
        }

        internal static string promptPerimeter {
            get {
                return ResourceManager.GetString("promptPerimeter", resourceCulture);
            }
        }

        internal static string promptRadius {
            get {
                return ResourceManager.GetString("promptRadius", resourceCulture);
            }
        }
    }
}
