namespace Bentley.topoGRAPH.EngineViewer.ObjectCreation {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ObjectCreationStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ObjectCreationStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.EngineViewer.ObjectCreation.ObjectCreationStrings", typeof(ObjectCreationStrings).Assembly);
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }

        internal static string String3 {
            get {
                return ResourceManager.GetString("String3", resourceCulture);
            }
        }

        internal static string String28 {
            get {
                return ResourceManager.GetString("String28", resourceCulture);
            }
        }

        internal static string String29 {
            get {
                return ResourceManager.GetString("String29", resourceCulture);
            }
        }

        internal static string String30 {
            get {
                return ResourceManager.GetString("String30", resourceCulture);
            }
        }

        internal static string String32 {
            get {
                return ResourceManager.GetString("String32", resourceCulture);
            }
        }

        internal static string TITLE_INPUT_POINT_POINT {
            get {
                return ResourceManager.GetString("TITLE_INPUT_POINT_POINT", resourceCulture);
            }
        }

        internal static string PointName {
            get {
                return ResourceManager.GetString("PointName", resourceCulture);
            }
        }

        internal static string PointDescription {
            get {
                return ResourceManager.GetString("PointDescription", resourceCulture);
            }
        }
    }
}
