namespace Bentley.topoGRAPH.Dialogs.Coordinates {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class DlgImportCoordinatesStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal DlgImportCoordinatesStrings() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Dialogs.Coordinates.DlgImportCoordinatesStrings", typeof(DlgImportCoordinatesStrings).Assembly);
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

        public static string Bar {
            get {
                return ResourceManager.GetString("Bar", resourceCulture);
            }
        }

        public static string Colon {
            get {
                return ResourceManager.GetString("Colon", resourceCulture);
            }
        }

        public static string Comma {
            get {
                return ResourceManager.GetString("Comma", resourceCulture);
            }
        }

        public static string Hifen {
            get {
                return ResourceManager.GetString("Hifen", resourceCulture);
            }
        }

        public static string Import_Error {
            get {
                return ResourceManager.GetString("Import_Error", resourceCulture);
            }
        }

        public static string IncorrectFormat {
            get {
                return ResourceManager.GetString("IncorrectFormat", resourceCulture);
            }
        }

        public static string LatitudeWrongFormat {
            get {
                return ResourceManager.GetString("LatitudeWrongFormat", resourceCulture);
            }
        }

        public static string LongitudeWrongFormat {
            get {
                return ResourceManager.GetString("LongitudeWrongFormat", resourceCulture);
            }
        }

        public static string SemiColon {
            get {
                return ResourceManager.GetString("SemiColon", resourceCulture);
            }
        }

        public static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }

        public static string String10 {
            get {
                return ResourceManager.GetString("String10", resourceCulture);
            }
        }

        public static string String12 {
            get {
                return ResourceManager.GetString("String12", resourceCulture);
            }
        }

        public static string String13 {
            get {
                return ResourceManager.GetString("String13", resourceCulture);
            }
        }

        public static string String14 {
            get {
                return ResourceManager.GetString("String14", resourceCulture);
            }
        }

        public static string String15 {
            get {
                return ResourceManager.GetString("String15", resourceCulture);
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

        public static string String4 {
            get {
                return ResourceManager.GetString("String4", resourceCulture);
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

        public static string String7 {
            get {
                return ResourceManager.GetString("String7", resourceCulture);
            }
        }

        public static string String8 {
            get {
                return ResourceManager.GetString("String8", resourceCulture);
            }
        }

        public static string String9 {
            get {
                return ResourceManager.GetString("String9", resourceCulture);
            }
        }

        public static string Tab {
            get {
                return ResourceManager.GetString("Tab", resourceCulture);
            }
        }

        public static string TotalPoints {
            get {
                return ResourceManager.GetString("TotalPoints", resourceCulture);
            }
        }
    }
}
