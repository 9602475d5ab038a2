namespace Bentley.topoGRAPH.Dialogs.Coordinates {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class DlgUtmToTopographicStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal DlgUtmToTopographicStrings() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Dialogs.Coordinates.DlgUtmToTopographicStrings", typeof(DlgUtmToTopographicStrings).Assembly);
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
    }
}
