namespace Bentley.topoGRAPH.EngineViewer.ObjectCreation.Dialogs {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ObjectCreationDialogsStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ObjectCreationDialogsStrings() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.EngineViewer.ObjectCreation.Dialogs.ObjectCreationDialogsStrings", typeof(ObjectCreationDialogsStrings).Assembly);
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

        public static string AlignCenter {
            get {
                return ResourceManager.GetString("AlignCenter", resourceCulture);
            }
        }

        public static string AlignLeft {
            get {
                return ResourceManager.GetString("AlignLeft", resourceCulture);
            }
        }

        public static string AlignRight {
            get {
                return ResourceManager.GetString("AlignRight", resourceCulture);
            }
        }

        public static string AngleType {
            get {
                return ResourceManager.GetString("AngleType", resourceCulture);
            }
        }

        public static string ColumnCaption {
            get {
                return ResourceManager.GetString("ColumnCaption", resourceCulture);
            }
        }

        public static string DataWillBeLost {
            get {
                return ResourceManager.GetString("DataWillBeLost", resourceCulture);
            }
        }

        public static string DegreeUnit {
            get {
                return ResourceManager.GetString("DegreeUnit", resourceCulture);
            }
        }

        public static string ExistingDataWillBeLost {
            get {
                return ResourceManager.GetString("ExistingDataWillBeLost", resourceCulture);
            }
        }

        public static string GradianUnit {
            get {
                return ResourceManager.GetString("GradianUnit", resourceCulture);
            }
        }

        public static string InvalidAngleFormat {
            get {
                return ResourceManager.GetString("InvalidAngleFormat", resourceCulture);
            }
        }

        public static string InvalidFileFormat {
            get {
                return ResourceManager.GetString("InvalidFileFormat", resourceCulture);
            }
        }

        public static string MSFileFilter_CSV {
            get {
                return ResourceManager.GetString("MSFileFilter_CSV", resourceCulture);
            }
        }

        public static string NumberType {
            get {
                return ResourceManager.GetString("NumberType", resourceCulture);
            }
        }

        public static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }

        public static string String9 {
            get {
                return ResourceManager.GetString("String9", resourceCulture);
            }
        }

        public static string TextType {
            get {
                return ResourceManager.GetString("TextType", resourceCulture);
            }
        }
    }
}
