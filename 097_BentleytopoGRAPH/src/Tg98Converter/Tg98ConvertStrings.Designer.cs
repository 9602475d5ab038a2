namespace Bentley.topoGRAPH.Tg98Converter {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Tg98ConvertStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Tg98ConvertStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Tg98Converter.Tg98ConvertStrings", typeof(Tg98ConvertStrings).Assembly);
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
        
        internal static string Coordinate_file_filter {
            get {
                return ResourceManager.GetString("Coordinate_file_filter", resourceCulture);
            }
        }
        
        internal static string Darwing_file_filter {
            get {
                return ResourceManager.GetString("Darwing_file_filter", resourceCulture);
            }
        }
        
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        internal static string Error_reading_0_file {
            get {
                return ResourceManager.GetString("Error_reading_0_file", resourceCulture);
            }
        }
        
        internal static string FileDoesNotExist {
            get {
                return ResourceManager.GetString("FileDoesNotExist", resourceCulture);
            }
        }
        
        internal static string FileNull {
            get {
                return ResourceManager.GetString("FileNull", resourceCulture);
            }
        }
        
        internal static string File_type_error {
            get {
                return ResourceManager.GetString("File_type_error", resourceCulture);
            }
        }
        
        internal static string NoFieldbok {
            get {
                return ResourceManager.GetString("NoFieldbok", resourceCulture);
            }
        }
        
        internal static string NoHAlign {
            get {
                return ResourceManager.GetString("NoHAlign", resourceCulture);
            }
        }
        
        internal static string Nothing_to_convert {
            get {
                return ResourceManager.GetString("Nothing_to_convert", resourceCulture);
            }
        }
        
        internal static string OldDatumSufix {
            get {
                return ResourceManager.GetString("OldDatumSufix", resourceCulture);
            }
        }
        
        internal static string Profile {
            get {
                return ResourceManager.GetString("Profile", resourceCulture);
            }
        }
        
        internal static string Sections {
            get {
                return ResourceManager.GetString("Sections", resourceCulture);
            }
        }
        
        internal static string Success {
            get {
                return ResourceManager.GetString("Success", resourceCulture);
            }
        }
        
        internal static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
    }
}
