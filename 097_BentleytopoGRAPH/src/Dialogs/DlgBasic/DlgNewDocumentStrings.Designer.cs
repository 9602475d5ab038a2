namespace Bentley.topoGRAPH.Dialogs.DlgBasic {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class DlgNewDocumentStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal DlgNewDocumentStrings() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Dialogs.DlgBasic.DlgNewDocumentStrings", typeof(DlgNewDocumentStrings).Assembly);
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

        public static string Apply {
            get {
                return ResourceManager.GetString("Apply", resourceCulture);
            }
        }

        public static string BothDiplacementMustBeInformed {
            get {
                return ResourceManager.GetString("BothDiplacementMustBeInformed", resourceCulture);
            }
        }

        public static string DisplacementIncorrect {
            get {
                return ResourceManager.GetString("DisplacementIncorrect", resourceCulture);
            }
        }

        public static string DisplacementNotInformed {
            get {
                return ResourceManager.GetString("DisplacementNotInformed", resourceCulture);
            }
        }

        public static string InvalidCharacters {
            get {
                return ResourceManager.GetString("InvalidCharacters", resourceCulture);
            }
        }

        public static string Left_displacement_must_be_greater_than_or_equal_to_0 {
            get {
                return ResourceManager.GetString("Left_displacement_must_be_greater_than_or_equal_to_0", resourceCulture);
            }
        }

        public static string Left_or_Right_displacement_must_be_greater_than_0 {
            get {
                return ResourceManager.GetString("Left_or_Right_displacement_must_be_greater_than_0", resourceCulture);
            }
        }

        public static string Properties {
            get {
                return ResourceManager.GetString("Properties", resourceCulture);
            }
        }

        public static string Right_displacement_must_be_greater_than_or_equal_to_0 {
            get {
                return ResourceManager.GetString("Right_displacement_must_be_greater_than_or_equal_to_0", resourceCulture);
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
    }
}
