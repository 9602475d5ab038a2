namespace Bentley.topoGRAPH.Reporting.Reports {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class CPReportCreatorStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal CPReportCreatorStrings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Reporting.Reports.CPReportCreatorStrings", typeof(CPReportCreatorStrings).Assembly);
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
        ///   Looks up a localized string similar to Aligned.
        /// </summary>
        internal static string Aligned {
            get {
                return ResourceManager.GetString("Aligned", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Axis.
        /// </summary>
        internal static string Axis {
            get {
                return ResourceManager.GetString("Axis", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Azimuth.
        /// </summary>
        internal static string Azimuth {
            get {
                return ResourceManager.GetString("Azimuth", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Border.
        /// </summary>
        internal static string Border {
            get {
                return ResourceManager.GetString("Border", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Center.
        /// </summary>
        internal static string Center {
            get {
                return ResourceManager.GetString("Center", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to CentralAngle.
        /// </summary>
        internal static string CentralAngle {
            get {
                return ResourceManager.GetString("CentralAngle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Circular.
        /// </summary>
        internal static string Circular {
            get {
                return ResourceManager.GetString("Circular", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to CompParabola.
        /// </summary>
        internal static string CompParabola {
            get {
                return ResourceManager.GetString("CompParabola", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Constant.
        /// </summary>
        internal static string Constant {
            get {
                return ResourceManager.GetString("Constant", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to CutFillHeight.
        /// </summary>
        internal static string CutFillHeight {
            get {
                return ResourceManager.GetString("CutFillHeight", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to CutFillHeightString.
        /// </summary>
        internal static string CutFillHeightString {
            get {
                return ResourceManager.GetString("CutFillHeightString", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Deflection.
        /// </summary>
        internal static string Deflection {
            get {
                return ResourceManager.GetString("Deflection", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        internal static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Development.
        /// </summary>
        internal static string Development {
            get {
                return ResourceManager.GetString("Development", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Distance.
        /// </summary>
        internal static string Distance {
            get {
                return ResourceManager.GetString("Distance", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Elevation.
        /// </summary>
        internal static string Elevation {
            get {
                return ResourceManager.GetString("Elevation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to EndPoint.
        /// </summary>
        internal static string EndPoint {
            get {
                return ResourceManager.GetString("EndPoint", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Extension.
        /// </summary>
        internal static string Extension {
            get {
                return ResourceManager.GetString("Extension", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ExternalDistance.
        /// </summary>
        internal static string ExternalDistance {
            get {
                return ResourceManager.GetString("ExternalDistance", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to FirstLParabola.
        /// </summary>
        internal static string FirstLParabola {
            get {
                return ResourceManager.GetString("FirstLParabola", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Generic.
        /// </summary>
        internal static string Generic {
            get {
                return ResourceManager.GetString("Generic", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to GeologicalLevel.
        /// </summary>
        internal static string GeologicalLevel {
            get {
                return ResourceManager.GetString("GeologicalLevel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Grade.
        /// </summary>
        internal static string Grade {
            get {
                return ResourceManager.GetString("Grade", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Height.
        /// </summary>
        internal static string Height {
            get {
                return ResourceManager.GetString("Height", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to HorizontalCurve.
        /// </summary>
        internal static string HorizontalCurve {
            get {
                return ResourceManager.GetString("HorizontalCurve", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to IncomingSpiral.
        /// </summary>
        internal static string IncomingSpiral {
            get {
                return ResourceManager.GetString("IncomingSpiral", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to InsufficientMemory.
        /// </summary>
        internal static string InsufficientMemory {
            get {
                return ResourceManager.GetString("InsufficientMemory", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to IntermediateSpiral.
        /// </summary>
        internal static string IntermediateSpiral {
            get {
                return ResourceManager.GetString("IntermediateSpiral", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to KPercent.
        /// </summary>
        internal static string KPercent {
            get {
                return ResourceManager.GetString("KPercent", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Left.
        /// </summary>
        internal static string Left {
            get {
                return ResourceManager.GetString("Left", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to LeftElevation.
        /// </summary>
        internal static string LeftElevation {
            get {
                return ResourceManager.GetString("LeftElevation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to LeftRoad.
        /// </summary>
        internal static string LeftRoad {
            get {
                return ResourceManager.GetString("LeftRoad", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to LeftSide.
        /// </summary>
        internal static string LeftSide {
            get {
                return ResourceManager.GetString("LeftSide", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Length.
        /// </summary>
        internal static string Length {
            get {
                return ResourceManager.GetString("Length", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Measurement.
        /// </summary>
        internal static string Measurement {
            get {
                return ResourceManager.GetString("Measurement", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to NHP.
        /// </summary>
        internal static string NHP {
            get {
                return ResourceManager.GetString("NHP", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to NVP.
        /// </summary>
        internal static string NVP {
            get {
                return ResourceManager.GetString("NVP", resourceCulture);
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
        ///   Looks up a localized string similar to NaturalTerrain.
        /// </summary>
        internal static string NaturalTerrain {
            get {
                return ResourceManager.GetString("NaturalTerrain", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Northing.
        /// </summary>
        internal static string Northing {
            get {
                return ResourceManager.GetString("Northing", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to NotablePoints.
        /// </summary>
        internal static string NotablePoints {
            get {
                return ResourceManager.GetString("NotablePoints", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Offset.
        /// </summary>
        internal static string Offset {
            get {
                return ResourceManager.GetString("Offset", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to OutgoingSpiral.
        /// </summary>
        internal static string OutgoingSpiral {
            get {
                return ResourceManager.GetString("OutgoingSpiral", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Parable.
        /// </summary>
        internal static string Parable {
            get {
                return ResourceManager.GetString("Parable", resourceCulture);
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
        ///   Looks up a localized string similar to ProfileType.
        /// </summary>
        internal static string ProfileType {
            get {
                return ResourceManager.GetString("ProfileType", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Project.
        /// </summary>
        internal static string Project {
            get {
                return ResourceManager.GetString("Project", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ProjectElevation.
        /// </summary>
        internal static string ProjectElevation {
            get {
                return ResourceManager.GetString("ProjectElevation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ramp.
        /// </summary>
        internal static string Ramp {
            get {
                return ResourceManager.GetString("Ramp", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to RampPercent.
        /// </summary>
        internal static string RampPercent {
            get {
                return ResourceManager.GetString("RampPercent", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reg.
        /// </summary>
        internal static string Reg {
            get {
                return ResourceManager.GetString("Reg", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Right.
        /// </summary>
        internal static string Right {
            get {
                return ResourceManager.GetString("Right", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to RightElevation.
        /// </summary>
        internal static string RightElevation {
            get {
                return ResourceManager.GetString("RightElevation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to RightRoad.
        /// </summary>
        internal static string RightRoad {
            get {
                return ResourceManager.GetString("RightRoad", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to RightSide.
        /// </summary>
        internal static string RightSide {
            get {
                return ResourceManager.GetString("RightSide", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Road.
        /// </summary>
        internal static string Road {
            get {
                return ResourceManager.GetString("Road", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SecondLParabola.
        /// </summary>
        internal static string SecondLParabola {
            get {
                return ResourceManager.GetString("SecondLParabola", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SectionTemplate.
        /// </summary>
        internal static string SectionTemplate {
            get {
                return ResourceManager.GetString("SectionTemplate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Side.
        /// </summary>
        internal static string Side {
            get {
                return ResourceManager.GetString("Side", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SimpleCircular.
        /// </summary>
        internal static string SimpleCircular {
            get {
                return ResourceManager.GetString("SimpleCircular", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SimpleParabola.
        /// </summary>
        internal static string SimpleParabola {
            get {
                return ResourceManager.GetString("SimpleParabola", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Spiral.
        /// </summary>
        internal static string Spiral {
            get {
                return ResourceManager.GetString("Spiral", resourceCulture);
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
        ///   Looks up a localized string similar to SuperElevation.
        /// </summary>
        internal static string SuperElevation {
            get {
                return ResourceManager.GetString("SuperElevation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to SuperWidening.
        /// </summary>
        internal static string SuperWidening {
            get {
                return ResourceManager.GetString("SuperWidening", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Tangent.
        /// </summary>
        internal static string Tangent {
            get {
                return ResourceManager.GetString("Tangent", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Terrain.
        /// </summary>
        internal static string Terrain {
            get {
                return ResourceManager.GetString("Terrain", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to TerrainElevation.
        /// </summary>
        internal static string TerrainElevation {
            get {
                return ResourceManager.GetString("TerrainElevation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Vertex.
        /// </summary>
        internal static string Vertex {
            get {
                return ResourceManager.GetString("Vertex", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VerticalCurve.
        /// </summary>
        internal static string VerticalCurve {
            get {
                return ResourceManager.GetString("VerticalCurve", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VerticalL.
        /// </summary>
        internal static string VerticalL {
            get {
                return ResourceManager.GetString("VerticalL", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to VerticalRadius.
        /// </summary>
        internal static string VerticalRadius {
            get {
                return ResourceManager.GetString("VerticalRadius", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to X.
        /// </summary>
        internal static string X {
            get {
                return ResourceManager.GetString("X", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Y.
        /// </summary>
        internal static string Y {
            get {
                return ResourceManager.GetString("Y", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to abrLeft.
        /// </summary>
        internal static string abrLeft {
            get {
                return ResourceManager.GetString("abrLeft", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to abrRight.
        /// </summary>
        internal static string abrRight {
            get {
                return ResourceManager.GetString("abrRight", resourceCulture);
            }
        }
    }
}
