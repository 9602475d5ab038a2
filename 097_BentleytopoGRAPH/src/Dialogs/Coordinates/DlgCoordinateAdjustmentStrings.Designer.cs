namespace Bentley.topoGRAPH.Dialogs.Coordinates {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class DlgCoordinateAdjustmentStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal DlgCoordinateAdjustmentStrings() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Dialogs.Coordinates.DlgCoordinateAdjustmentStrings", typeof(DlgCoordinateAdjustmentStrings).Assembly);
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

        public static string AltimetricalErrorMessageBox {
            get {
                return ResourceManager.GetString("AltimetricalErrorMessageBox", resourceCulture);
            }
        }

        public static string AltimetricalErrorMessageBoxTitle {
            get {
                return ResourceManager.GetString("AltimetricalErrorMessageBoxTitle", resourceCulture);
            }
        }

        public static string BlankCoordinateItemMessage {
            get {
                return ResourceManager.GetString("BlankCoordinateItemMessage", resourceCulture);
            }
        }

        public static string BlankCoordinateItemMessageTitle {
            get {
                return ResourceManager.GetString("BlankCoordinateItemMessageTitle", resourceCulture);
            }
        }

        public static string InvalidCoordinate {
            get {
                return ResourceManager.GetString("InvalidCoordinate", resourceCulture);
            }
        }

        public static string LinearErrorMessageBox {
            get {
                return ResourceManager.GetString("LinearErrorMessageBox", resourceCulture);
            }
        }

        public static string LinearErrorMessageBoxTitle {
            get {
                return ResourceManager.GetString("LinearErrorMessageBoxTitle", resourceCulture);
            }
        }

        public static string NameMustBeNumber {
            get {
                return ResourceManager.GetString("NameMustBeNumber", resourceCulture);
            }
        }

        public static string NoNeedForCoordinateAdjustment {
            get {
                return ResourceManager.GetString("NoNeedForCoordinateAdjustment", resourceCulture);
            }
        }

        public static string StartAndEndCoordinatesAreIdentical {
            get {
                return ResourceManager.GetString("StartAndEndCoordinatesAreIdentical", resourceCulture);
            }
        }

        public static string StartAndEndCoordinatesMustHaveSameName {
            get {
                return ResourceManager.GetString("StartAndEndCoordinatesMustHaveSameName", resourceCulture);
            }
        }
    }
}
