namespace Bentley.topoGRAPH.Dialogs.Coordinates {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class EditCoordinatesStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal EditCoordinatesStrings() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Dialogs.Coordinates.EditCoordinatesStrings", typeof(EditCoordinatesStrings).Assembly);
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

        public static string Area {
            get {
                return ResourceManager.GetString("Area", resourceCulture);
            }
        }

        public static string Azimuth {
            get {
                return ResourceManager.GetString("Azimuth", resourceCulture);
            }
        }

        public static string Distance {
            get {
                return ResourceManager.GetString("Distance", resourceCulture);
            }
        }

        public static string NoRepeatedCoordinates {
            get {
                return ResourceManager.GetString("NoRepeatedCoordinates", resourceCulture);
            }
        }

        public static string NoRepeatedName {
            get {
                return ResourceManager.GetString("NoRepeatedName", resourceCulture);
            }
        }

        public static string Perimeter {
            get {
                return ResourceManager.GetString("Perimeter", resourceCulture);
            }
        }

        public static string Point {
            get {
                return ResourceManager.GetString("Point", resourceCulture);
            }
        }

        public static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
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

        public static string XCoord {
            get {
                return ResourceManager.GetString("XCoord", resourceCulture);
            }
        }

        public static string YCoord {
            get {
                return ResourceManager.GetString("YCoord", resourceCulture);
            }
        }
    }
}
