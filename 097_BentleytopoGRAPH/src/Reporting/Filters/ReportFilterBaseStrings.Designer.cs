namespace Bentley.topoGRAPH.Reporting.Filters {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ReportFilterBaseStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ReportFilterBaseStrings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Reporting.Filters.ReportFilterBaseStrings", typeof(ReportFilterBaseStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to From_option_invalid.
        /// </summary>
        internal static string From_option_invalid {
            get {
                return ResourceManager.GetString("From_option_invalid", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid_range.
        /// </summary>
        internal static string Invalid_range {
            get {
                return ResourceManager.GetString("Invalid_range", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No_station_selected.
        /// </summary>
        internal static string No_station_selected {
            get {
                return ResourceManager.GetString("No_station_selected", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Piv.
        /// </summary>
        internal static string Piv {
            get {
                return ResourceManager.GetString("Piv", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Point.
        /// </summary>
        internal static string Point {
            get {
                return ResourceManager.GetString("Point", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Progressive.
        /// </summary>
        internal static string Progressive {
            get {
                return ResourceManager.GetString("Progressive", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Registry.
        /// </summary>
        internal static string Registry {
            get {
                return ResourceManager.GetString("Registry", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Stake.
        /// </summary>
        internal static string Stake {
            get {
                return ResourceManager.GetString("Stake", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Station.
        /// </summary>
        internal static string Station {
            get {
                return ResourceManager.GetString("Station", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to To_option_invalid.
        /// </summary>
        internal static string To_option_invalid {
            get {
                return ResourceManager.GetString("To_option_invalid", resourceCulture);
            }
        }
    }
}
