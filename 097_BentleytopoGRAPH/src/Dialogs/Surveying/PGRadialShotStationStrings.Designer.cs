namespace Bentley.topoGRAPH.Dialogs.Surveying {
    using System;


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class PGRadialShotStationStrings {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal PGRadialShotStationStrings() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Dialogs.Surveying.PGRadialShotStationStrings", typeof(PGRadialShotStationStrings).Assembly);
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

        internal static string Coordinates_of_the_station {
            get {
                return ResourceManager.GetString("Coordinates_of_the_station", resourceCulture);
            }
        }

        internal static string Georrference_Properties {
            get {
                return ResourceManager.GetString("Georrference_Properties", resourceCulture);
            }
        }

        internal static string Station_Properties {
            get {
                return ResourceManager.GetString("Station_Properties", resourceCulture);
            }
        }
    }
}
