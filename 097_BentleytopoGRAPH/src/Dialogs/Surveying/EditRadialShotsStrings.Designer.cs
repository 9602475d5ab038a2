namespace Bentley.topoGRAPH.Dialogs.Surveying {
    using System;


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class EditRadialShotsStrings {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal EditRadialShotsStrings() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Dialogs.Surveying.EditRadialShotsStrings", typeof(EditRadialShotsStrings).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string Azimuth {
            get {
                return ResourceManager.GetString("Azimuth", resourceCulture);
            }
        }

        internal static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }

        internal static string Distance {
            get {
                return ResourceManager.GetString("Distance", resourceCulture);
            }
        }

        internal static string Easting {
            get {
                return ResourceManager.GetString("Easting", resourceCulture);
            }
        }

        internal static string Elevation {
            get {
                return ResourceManager.GetString("Elevation", resourceCulture);
            }
        }

        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }

        internal static string Northing {
            get {
                return ResourceManager.GetString("Northing", resourceCulture);
            }
        }

        internal static string OccupiedStation {
            get {
                return ResourceManager.GetString("OccupiedStation", resourceCulture);
            }
        }
    }
}
