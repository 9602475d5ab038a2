namespace Bentley.topoGRAPH.Dialogs.Coordinates {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class DlgRotateStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal DlgRotateStrings() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Dialogs.Coordinates.DlgRotateStrings", typeof(DlgRotateStrings).Assembly);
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

        public static string Invalid_X_coordinate {
            get {
                return ResourceManager.GetString("Invalid_X_coordinate", resourceCulture);
            }
        }

        public static string Invalid_Y_coordinate {
            get {
                return ResourceManager.GetString("Invalid_Y_coordinate", resourceCulture);
            }
        }

        public static string Invalid_east_coordinate {
            get {
                return ResourceManager.GetString("Invalid_east_coordinate", resourceCulture);
            }
        }

        public static string Invalid_north_coordinate {
            get {
                return ResourceManager.GetString("Invalid_north_coordinate", resourceCulture);
            }
        }

        public static string Invalid_rotation_angle {
            get {
                return ResourceManager.GetString("Invalid_rotation_angle", resourceCulture);
            }
        }
    }
}
