namespace Bentley.topoGRAPH.Dialogs.COGOLocation {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class DlgLocateStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal DlgLocateStrings() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Dialogs.COGOLocation.DlgLocateStrings", typeof(DlgLocateStrings).Assembly);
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

        public static string AngleNotInformed {
            get {
                return ResourceManager.GetString("AngleNotInformed", resourceCulture);
            }
        }

        public static string AzimuthNotInformed {
            get {
                return ResourceManager.GetString("AzimuthNotInformed", resourceCulture);
            }
        }

        public static string DeltasNotInformed {
            get {
                return ResourceManager.GetString("DeltasNotInformed", resourceCulture);
            }
        }

        public static string NameNotInformed {
            get {
                return ResourceManager.GetString("NameNotInformed", resourceCulture);
            }
        }
    }
}
