namespace Bentley.topoGRAPH.Resources.Strings {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class GlobalStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal GlobalStrings() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Resources.Strings.GlobalStrings", typeof(GlobalStrings).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string AddNode_Type_not_defined {
            get {
                return ResourceManager.GetString("AddNode_Type_not_defined", resourceCulture);
            }
        }

        public static string Azimuth {
            get {
                return ResourceManager.GetString("Azimuth", resourceCulture);
            }
        }

        public static string BatchCreateSheetModelsToolSettingsTitle {
            get {
                return ResourceManager.GetString("BatchCreateSheetModelsToolSettingsTitle", resourceCulture);
            }
        }

        public static string Cartesian {
            get {
                return ResourceManager.GetString("Cartesian", resourceCulture);
            }
        }

        public static string Coordinates {
            get {
                return ResourceManager.GetString("Coordinates", resourceCulture);
            }
        }

        public static string DTM {
            get {
                return ResourceManager.GetString("DTM", resourceCulture);
            }
        }

        public static string DefaultTemplateDescription {
            get {
                return ResourceManager.GetString("DefaultTemplateDescription", resourceCulture);
            }
        }

        public static string Drawings {
            get {
                return ResourceManager.GetString("Drawings", resourceCulture);
            }
        }

        public static string Earthworks {
            get {
                return ResourceManager.GetString("Earthworks", resourceCulture);
            }
        }

        public static string East {
            get {
                return ResourceManager.GetString("East", resourceCulture);
            }
        }

        public static string Eastern {
            get {
                return ResourceManager.GetString("Eastern", resourceCulture);
            }
        }

        public static string Elevation {
            get {
                return ResourceManager.GetString("Elevation", resourceCulture);
            }
        }

        public static string Fieldbooks {
            get {
                return ResourceManager.GetString("Fieldbooks", resourceCulture);
            }
        }

        public static string Geodetic {
            get {
                return ResourceManager.GetString("Geodetic", resourceCulture);
            }
        }

        public static string Label {
            get {
                return ResourceManager.GetString("Label", resourceCulture);
            }
        }

        public static string LabelProperties {
            get {
                return ResourceManager.GetString("LabelProperties", resourceCulture);
            }
        }

        public static string Latitude {
            get {
                return ResourceManager.GetString("Latitude", resourceCulture);
            }
        }

        public static string Longitude {
            get {
                return ResourceManager.GetString("Longitude", resourceCulture);
            }
        }

        public static string North {
            get {
                return ResourceManager.GetString("North", resourceCulture);
            }
        }

        public static string Northern {
            get {
                return ResourceManager.GetString("Northern", resourceCulture);
            }
        }

        public static string OutOfMemoryExceptionMessage {
            get {
                return ResourceManager.GetString("OutOfMemoryExceptionMessage", resourceCulture);
            }
        }

        public static string OutOfMemoryExceptionMessageTitle {
            get {
                return ResourceManager.GetString("OutOfMemoryExceptionMessageTitle", resourceCulture);
            }
        }

        public static string RadialShots {
            get {
                return ResourceManager.GetString("RadialShots", resourceCulture);
            }
        }

        public static string RadialShotsToSectionsWarningMessage {
            get {
                return ResourceManager.GetString("RadialShotsToSectionsWarningMessage", resourceCulture);
            }
        }

        public static string ReportAddress {
            get {
                return ResourceManager.GetString("ReportAddress", resourceCulture);
            }
        }

        public static string ReportFooter {
            get {
                return ResourceManager.GetString("ReportFooter", resourceCulture);
            }
        }

        public static string Roads {
            get {
                return ResourceManager.GetString("Roads", resourceCulture);
            }
        }

        public static string Sections {
            get {
                return ResourceManager.GetString("Sections", resourceCulture);
            }
        }

        public static string Southern {
            get {
                return ResourceManager.GetString("Southern", resourceCulture);
            }
        }

        public static string Stakeouts {
            get {
                return ResourceManager.GetString("Stakeouts", resourceCulture);
            }
        }

        public static string String2 {
            get {
                return ResourceManager.GetString("String2", resourceCulture);
            }
        }

        public static string String3 {
            get {
                return ResourceManager.GetString("String3", resourceCulture);
            }
        }

        public static string String5 {
            get {
                return ResourceManager.GetString("String5", resourceCulture);
            }
        }

        public static string String6 {
            get {
                return ResourceManager.GetString("String6", resourceCulture);
            }
        }

        public static string Surveying {
            get {
                return ResourceManager.GetString("Surveying", resourceCulture);
            }
        }

        public static string Topographic {
            get {
                return ResourceManager.GetString("Topographic", resourceCulture);
            }
        }

        public static string Traverses {
            get {
                return ResourceManager.GetString("Traverses", resourceCulture);
            }
        }

        public static string UTM {
            get {
                return ResourceManager.GetString("UTM", resourceCulture);
            }
        }

        public static string VerticalAlignments {
            get {
                return ResourceManager.GetString("VerticalAlignments", resourceCulture);
            }
        }

        public static string Volumes {
            get {
                return ResourceManager.GetString("Volumes", resourceCulture);
            }
        }

        public static string Western {
            get {
                return ResourceManager.GetString("Western", resourceCulture);
            }
        }
    }
}
