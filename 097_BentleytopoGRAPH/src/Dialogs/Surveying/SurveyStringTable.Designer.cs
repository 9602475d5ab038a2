namespace Bentley.topoGRAPH.Dialogs.Surveying {
    using System;


    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class SurveyStringTable {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal SurveyStringTable() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Dialogs.Surveying.SurveyStringTable", typeof(SurveyStringTable).Assembly);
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

        internal static string AbntParametersImcomplete {
            get {
                return ResourceManager.GetString("AbntParametersImcomplete", resourceCulture);
            }
        }

        internal static string AddingTraverse {
            get {
                return ResourceManager.GetString("AddingTraverse", resourceCulture);
            }
        }

        internal static string Adjusted {
            get {
                return ResourceManager.GetString("Adjusted", resourceCulture);
            }
        }

        internal static string AdjustmentMethod {
            get {
                return ResourceManager.GetString("AdjustmentMethod", resourceCulture);
            }
        }

        internal static string AltAdjustNotPerformed {
            get {
                return ResourceManager.GetString("AltAdjustNotPerformed", resourceCulture);
            }
        }

        internal static string AltimetricNotRead {
            get {
                return ResourceManager.GetString("AltimetricNotRead", resourceCulture);
            }
        }

        internal static string Altimetrical {
            get {
                return ResourceManager.GetString("Altimetrical", resourceCulture);
            }
        }

        internal static string AltimetricalInsideOfTolerance {
            get {
                return ResourceManager.GetString("AltimetricalInsideOfTolerance", resourceCulture);
            }
        }

        internal static string AltimetricalOutOfTolerance {
            get {
                return ResourceManager.GetString("AltimetricalOutOfTolerance", resourceCulture);
            }
        }

        internal static string AltimetricalToleranceNotInformed {
            get {
                return ResourceManager.GetString("AltimetricalToleranceNotInformed", resourceCulture);
            }
        }

        internal static string AngleInsideOfTolerance {
            get {
                return ResourceManager.GetString("AngleInsideOfTolerance", resourceCulture);
            }
        }

        internal static string AngleNotFound {
            get {
                return ResourceManager.GetString("AngleNotFound", resourceCulture);
            }
        }

        internal static string AngleOutOfTolerance {
            get {
                return ResourceManager.GetString("AngleOutOfTolerance", resourceCulture);
            }
        }

        internal static string Angular {
            get {
                return ResourceManager.GetString("Angular", resourceCulture);
            }
        }

        internal static string AngularToleranceNotInformed {
            get {
                return ResourceManager.GetString("AngularToleranceNotInformed", resourceCulture);
            }
        }

        internal static string Area {
            get {
                return ResourceManager.GetString("Area", resourceCulture);
            }
        }

        internal static string Azimuth {
            get {
                return ResourceManager.GetString("Azimuth", resourceCulture);
            }
        }

        internal static string BacksightElevationNotFound {
            get {
                return ResourceManager.GetString("BacksightElevationNotFound", resourceCulture);
            }
        }

        internal static string CannotContinue {
            get {
                return ResourceManager.GetString("CannotContinue", resourceCulture);
            }
        }

        internal static string CentralMeridian {
            get {
                return ResourceManager.GetString("CentralMeridian", resourceCulture);
            }
        }

        internal static string CentralMeridianNotInformed {
            get {
                return ResourceManager.GetString("CentralMeridianNotInformed", resourceCulture);
            }
        }

        internal static string CoordinateDataNotSelected {
            get {
                return ResourceManager.GetString("CoordinateDataNotSelected", resourceCulture);
            }
        }

        internal static string CoordinateSystemsIncompatible {
            get {
                return ResourceManager.GetString("CoordinateSystemsIncompatible", resourceCulture);
            }
        }

        internal static string Coordinates {
            get {
                return ResourceManager.GetString("Coordinates", resourceCulture);
            }
        }

        internal static string Datum {
            get {
                return ResourceManager.GetString("Datum", resourceCulture);
            }
        }

        internal static string DatumFlatnessInvalid {
            get {
                return ResourceManager.GetString("DatumFlatnessInvalid", resourceCulture);
            }
        }

        internal static string DatumNameInvalid {
            get {
                return ResourceManager.GetString("DatumNameInvalid", resourceCulture);
            }
        }

        internal static string DatumNotInformed {
            get {
                return ResourceManager.GetString("DatumNotInformed", resourceCulture);
            }
        }

        internal static string DatumSemiMajorAxisInvalid {
            get {
                return ResourceManager.GetString("DatumSemiMajorAxisInvalid", resourceCulture);
            }
        }

        internal static string Degrees {
            get {
                return ResourceManager.GetString("Degrees", resourceCulture);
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

        internal static string Distributelinear {
            get {
                return ResourceManager.GetString("Distributelinear", resourceCulture);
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

        internal static string English {
            get {
                return ResourceManager.GetString("English", resourceCulture);
            }
        }

        internal static string EquipmentNameInvalid {
            get {
                return ResourceManager.GetString("EquipmentNameInvalid", resourceCulture);
            }
        }

        internal static string EquipmentSerialNumberInvalid {
            get {
                return ResourceManager.GetString("EquipmentSerialNumberInvalid", resourceCulture);
            }
        }

        internal static string EquipmentWithoutStandardError {
            get {
                return ResourceManager.GetString("EquipmentWithoutStandardError", resourceCulture);
            }
        }

        internal static string ErDMax {
            get {
                return ResourceManager.GetString("ErDMax", resourceCulture);
            }
        }

        internal static string Errors {
            get {
                return ResourceManager.GetString("Errors", resourceCulture);
            }
        }

        internal static string FailedChiSquared1 {
            get {
                return ResourceManager.GetString("FailedChiSquared1", resourceCulture);
            }
        }

        internal static string FailedChiSquared2 {
            get {
                return ResourceManager.GetString("FailedChiSquared2", resourceCulture);
            }
        }

        internal static string FinishReference {
            get {
                return ResourceManager.GetString("FinishReference", resourceCulture);
            }
        }

        internal static string FinishStation {
            get {
                return ResourceManager.GetString("FinishStation", resourceCulture);
            }
        }

        internal static string Georreference {
            get {
                return ResourceManager.GetString("Georreference", resourceCulture);
            }
        }

        internal static string Grades {
            get {
                return ResourceManager.GetString("Grades", resourceCulture);
            }
        }

        internal static string Hemisphere {
            get {
                return ResourceManager.GetString("Hemisphere", resourceCulture);
            }
        }

        internal static string InsufficientMemory {
            get {
                return ResourceManager.GetString("InsufficientMemory", resourceCulture);
            }
        }

        internal static string InvisibleColumns {
            get {
                return ResourceManager.GetString("InvisibleColumns", resourceCulture);
            }
        }

        internal static string LeastSquareAlert1 {
            get {
                return ResourceManager.GetString("LeastSquareAlert1", resourceCulture);
            }
        }

        internal static string LeastSquareAlert2 {
            get {
                return ResourceManager.GetString("LeastSquareAlert2", resourceCulture);
            }
        }

        internal static string LeastSquareAlert3 {
            get {
                return ResourceManager.GetString("LeastSquareAlert3", resourceCulture);
            }
        }

        internal static string Linear {
            get {
                return ResourceManager.GetString("Linear", resourceCulture);
            }
        }

        internal static string LinearErrorInsideOfTolerance {
            get {
                return ResourceManager.GetString("LinearErrorInsideOfTolerance", resourceCulture);
            }
        }

        internal static string LinearErrorOutOfTolerance {
            get {
                return ResourceManager.GetString("LinearErrorOutOfTolerance", resourceCulture);
            }
        }

        internal static string LinearRelativeToleranceNotInformed {
            get {
                return ResourceManager.GetString("LinearRelativeToleranceNotInformed", resourceCulture);
            }
        }

        internal static string LongErrorOut {
            get {
                return ResourceManager.GetString("LongErrorOut", resourceCulture);
            }
        }

        internal static string LongTransErrorIn {
            get {
                return ResourceManager.GetString("LongTransErrorIn", resourceCulture);
            }
        }

        internal static string LongTransErrorOut {
            get {
                return ResourceManager.GetString("LongTransErrorOut", resourceCulture);
            }
        }

        internal static string Longitudinal {
            get {
                return ResourceManager.GetString("Longitudinal", resourceCulture);
            }
        }

        internal static string Metric {
            get {
                return ResourceManager.GetString("Metric", resourceCulture);
            }
        }

        internal static string MultipleDatumFound {
            get {
                return ResourceManager.GetString("MultipleDatumFound", resourceCulture);
            }
        }

        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }

        internal static string NoRadialShotsCalculated {
            get {
                return ResourceManager.GetString("NoRadialShotsCalculated", resourceCulture);
            }
        }

        internal static string NoStationSettingsForTraverse {
            get {
                return ResourceManager.GetString("NoStationSettingsForTraverse", resourceCulture);
            }
        }

        internal static string NoTraverseNorCoordinate {
            get {
                return ResourceManager.GetString("NoTraverseNorCoordinate", resourceCulture);
            }
        }

        internal static string Northern {
            get {
                return ResourceManager.GetString("Northern", resourceCulture);
            }
        }

        internal static string Northing {
            get {
                return ResourceManager.GetString("Northing", resourceCulture);
            }
        }

        internal static string NotDeleteDefaultEquip {
            get {
                return ResourceManager.GetString("NotDeleteDefaultEquip", resourceCulture);
            }
        }

        internal static string Observed {
            get {
                return ResourceManager.GetString("Observed", resourceCulture);
            }
        }

        internal static string Out {
            get {
                return ResourceManager.GetString("Out", resourceCulture);
            }
        }

        internal static string PassedChiSquared {
            get {
                return ResourceManager.GetString("PassedChiSquared", resourceCulture);
            }
        }

        internal static string PerformAdjustment {
            get {
                return ResourceManager.GetString("PerformAdjustment", resourceCulture);
            }
        }

        internal static string Perimeter {
            get {
                return ResourceManager.GetString("Perimeter", resourceCulture);
            }
        }

        internal static string PointsInDifferentZoneFound {
            get {
                return ResourceManager.GetString("PointsInDifferentZoneFound", resourceCulture);
            }
        }

        internal static string RadialForTheseStationsNotCalculated {
            get {
                return ResourceManager.GetString("RadialForTheseStationsNotCalculated", resourceCulture);
            }
        }

        internal static string RadialForThisStationNotCalculated {
            get {
                return ResourceManager.GetString("RadialForThisStationNotCalculated", resourceCulture);
            }
        }

        internal static string RadialShotBacksightNotFound {
            get {
                return ResourceManager.GetString("RadialShotBacksightNotFound", resourceCulture);
            }
        }

        internal static string RadialShotBacksightStationNotFound {
            get {
                return ResourceManager.GetString("RadialShotBacksightStationNotFound", resourceCulture);
            }
        }

        internal static string RadialShots {
            get {
                return ResourceManager.GetString("RadialShots", resourceCulture);
            }
        }

        internal static string RadialShotsErrorsAndWarning {
            get {
                return ResourceManager.GetString("RadialShotsErrorsAndWarning", resourceCulture);
            }
        }

        internal static string RelativeLinear {
            get {
                return ResourceManager.GetString("RelativeLinear", resourceCulture);
            }
        }

        internal static string SavingTraverse {
            get {
                return ResourceManager.GetString("SavingTraverse", resourceCulture);
            }
        }

        internal static string SessionNumber {
            get {
                return ResourceManager.GetString("SessionNumber", resourceCulture);
            }
        }

        internal static string Southern {
            get {
                return ResourceManager.GetString("Southern", resourceCulture);
            }
        }

        internal static string StandarErrorValueNotInformed {
            get {
                return ResourceManager.GetString("StandarErrorValueNotInformed", resourceCulture);
            }
        }

        internal static string StartReference {
            get {
                return ResourceManager.GetString("StartReference", resourceCulture);
            }
        }

        internal static string StartStation {
            get {
                return ResourceManager.GetString("StartStation", resourceCulture);
            }
        }

        internal static string Station {
            get {
                return ResourceManager.GetString("Station", resourceCulture);
            }
        }

        internal static string StationElevationNotFound {
            get {
                return ResourceManager.GetString("StationElevationNotFound", resourceCulture);
            }
        }

        internal static string StationName {
            get {
                return ResourceManager.GetString("StationName", resourceCulture);
            }
        }

        internal static string StationNumber {
            get {
                return ResourceManager.GetString("StationNumber", resourceCulture);
            }
        }

        internal static string StationWithoutElevationFound {
            get {
                return ResourceManager.GetString("StationWithoutElevationFound", resourceCulture);
            }
        }

        internal static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }

        internal static string String2 {
            get {
                return ResourceManager.GetString("String2", resourceCulture);
            }
        }

        internal static string String3 {
            get {
                return ResourceManager.GetString("String3", resourceCulture);
            }
        }

        internal static string String5 {
            get {
                return ResourceManager.GetString("String5", resourceCulture);
            }
        }

        internal static string String6 {
            get {
                return ResourceManager.GetString("String6", resourceCulture);
            }
        }

        internal static string String7 {
            get {
                return ResourceManager.GetString("String7", resourceCulture);
            }
        }

        internal static string TelescopeHeightInvalid {
            get {
                return ResourceManager.GetString("TelescopeHeightInvalid", resourceCulture);
            }
        }

        internal static string TerminationCriteriaNotInformed {
            get {
                return ResourceManager.GetString("TerminationCriteriaNotInformed", resourceCulture);
            }
        }

        internal static string TextForAbscissa {
            get {
                return ResourceManager.GetString("TextForAbscissa", resourceCulture);
            }
        }

        internal static string TextForOrdinate {
            get {
                return ResourceManager.GetString("TextForOrdinate", resourceCulture);
            }
        }

        internal static string Tolerances {
            get {
                return ResourceManager.GetString("Tolerances", resourceCulture);
            }
        }

        internal static string TooFewStations {
            get {
                return ResourceManager.GetString("TooFewStations", resourceCulture);
            }
        }

        internal static string TransErrorOut {
            get {
                return ResourceManager.GetString("TransErrorOut", resourceCulture);
            }
        }

        internal static string Transversal {
            get {
                return ResourceManager.GetString("Transversal", resourceCulture);
            }
        }

        internal static string Traverse {
            get {
                return ResourceManager.GetString("Traverse", resourceCulture);
            }
        }

        internal static string TraverseAlreadyExists {
            get {
                return ResourceManager.GetString("TraverseAlreadyExists", resourceCulture);
            }
        }

        internal static string TraverseClasseNotInformed {
            get {
                return ResourceManager.GetString("TraverseClasseNotInformed", resourceCulture);
            }
        }

        internal static string TraverseFinishNotInformed {
            get {
                return ResourceManager.GetString("TraverseFinishNotInformed", resourceCulture);
            }
        }

        internal static string TraverseFinishReferenceNotInformed {
            get {
                return ResourceManager.GetString("TraverseFinishReferenceNotInformed", resourceCulture);
            }
        }

        internal static string TraverseStartNotInformed {
            get {
                return ResourceManager.GetString("TraverseStartNotInformed", resourceCulture);
            }
        }

        internal static string TraverseStartReferenceNotInformed {
            get {
                return ResourceManager.GetString("TraverseStartReferenceNotInformed", resourceCulture);
            }
        }

        internal static string TraverseTypeNotInformed {
            get {
                return ResourceManager.GetString("TraverseTypeNotInformed", resourceCulture);
            }
        }

        internal static string Type1 {
            get {
                return ResourceManager.GetString("Type1", resourceCulture);
            }
        }

        internal static string Type2 {
            get {
                return ResourceManager.GetString("Type2", resourceCulture);
            }
        }

        internal static string Type3 {
            get {
                return ResourceManager.GetString("Type3", resourceCulture);
            }
        }

        internal static string XAxis {
            get {
                return ResourceManager.GetString("XAxis", resourceCulture);
            }
        }

        internal static string XEqual {
            get {
                return ResourceManager.GetString("XEqual", resourceCulture);
            }
        }

        internal static string YAxis {
            get {
                return ResourceManager.GetString("YAxis", resourceCulture);
            }
        }

        internal static string YEqual {
            get {
                return ResourceManager.GetString("YEqual", resourceCulture);
            }
        }

        internal static string coordSystemTopographical {
            get {
                return ResourceManager.GetString("coordSystemTopographical", resourceCulture);
            }
        }

        internal static string coordSystemUTM {
            get {
                return ResourceManager.GetString("coordSystemUTM", resourceCulture);
            }
        }

        internal static string eAzimuth {
            get {
                return ResourceManager.GetString("eAzimuth", resourceCulture);
            }
        }

        internal static string eV {
            get {
                return ResourceManager.GetString("eV", resourceCulture);
            }
        }

        internal static string englishAreaUnit {
            get {
                return ResourceManager.GetString("englishAreaUnit", resourceCulture);
            }
        }

        internal static string englishLinearUnit {
            get {
                return ResourceManager.GetString("englishLinearUnit", resourceCulture);
            }
        }

        internal static string hemisphereEastern {
            get {
                return ResourceManager.GetString("hemisphereEastern", resourceCulture);
            }
        }

        internal static string hemisphereNorthern {
            get {
                return ResourceManager.GetString("hemisphereNorthern", resourceCulture);
            }
        }

        internal static string hemisphereSouthern {
            get {
                return ResourceManager.GetString("hemisphereSouthern", resourceCulture);
            }
        }

        internal static string hemisphereWestern {
            get {
                return ResourceManager.GetString("hemisphereWestern", resourceCulture);
            }
        }

        internal static string metricAreaUnit {
            get {
                return ResourceManager.GetString("metricAreaUnit", resourceCulture);
            }
        }

        internal static string metricLinearUnit {
            get {
                return ResourceManager.GetString("metricLinearUnit", resourceCulture);
            }
        }

        internal static string newFieldbookCreation {
            get {
                return ResourceManager.GetString("newFieldbookCreation", resourceCulture);
            }
        }

        internal static string radialShotNameInvalid {
            get {
                return ResourceManager.GetString("radialShotNameInvalid", resourceCulture);
            }
        }

        internal static string radialShotsAlreadyExists {
            get {
                return ResourceManager.GetString("radialShotsAlreadyExists", resourceCulture);
            }
        }
    }
}
