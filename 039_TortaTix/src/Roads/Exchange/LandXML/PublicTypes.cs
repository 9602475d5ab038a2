/*
 * Maps LandXML vocabulary to C#. It holds unit and type enumerations for angular, linear, area,
 * flow, pressure, temperature, velocity and volume values, spiral kinds and object states, plus a
 * table of element-name strings. Every enumeration here begins with Undefined at 0, so a field
 * that was never assigned reads as Undefined rather than as a real unit. Member values are
 * implicit, so each equals its position. Inserting or reordering members changes the number of
 * every later member, which matters wherever the numbers are stored, compared or cast between
 * enumerations.
 */
namespace TortaTix.Roads.Exchange.LandXML
{
    /// <summary>
    /// Radians is 1 and Decimal_DD_MM_SS is 4. CPLxLatLongAngularType lists the same five names in
    /// the same order, so an integer cast between the two maps each member to its namesake;
    /// reordering only one of them breaks that.
    /// </summary>
    public enum CPLxAngularType
    {
        Undefined,
        Radians,
        Grads,
        Decimal_Degrees,
        /// <summary>
        /// Enum.ToString and Enum.Parse use the identifier exactly as written, underscores
        /// included, so this member's text is "Decimal_DD_MM_SS".
        /// </summary>
        Decimal_DD_MM_SS
    }

    /// <summary>
    /// Arc is 1 and Chord is 2. A cast from int is not range-checked: (CPLxCurveType)7 compiles and
    /// runs but matches no member, so a switch over this type needs a default branch to catch such
    /// values.
    /// </summary>
    public enum CPLxCurveType
    {
        Undefined,
        Arc,
        Chord
    }

    /// <summary>
    /// These numbers differ from the metric linear enumerations. Meter is 1 here but 3 in
    /// CPLxMetLinear, CPLxMetHeight, CPLxMetDiameter and CPLxMetWidth, so converting between them
    /// by integer cast turns Meter into Millimeter.
    /// </summary>
    public enum CPLxElevationType
    {
        Undefined,
        Meter,
        Kilometer,
        /// <summary>
        /// Feet (3) and Miles (4) appear only in this enumeration among the unit types here; the
        /// other linear-style enumerations are metric throughout.
        /// </summary>
        Feet,
        Miles
    }

    /// <summary>
    /// Mirrors CPLxAngularType member for member, with the same values 0 to 4, so both lists must
    /// stay in the same order if either changes.
    /// </summary>
    public enum CPLxLatLongAngularType
    {
        Undefined,
        Radians,
        Grads,
        Decimal_Degrees,
        Decimal_DD_MM_SS
    }

    /// <summary>
    /// The numbers do not follow unit size: Hectare is 1, SquareMeter 2, SquareMillimeter 3 and
    /// SquareCentimeter 4. Comparing two values with &lt; or &gt; therefore says nothing about
    /// which unit is larger.
    /// </summary>
    public enum CPLxMetArea
    {
        Undefined,
        Hectare,
        SquareMeter,
        SquareMillimeter,
        SquareCentimeter
    }

    /// <summary>
    /// Millimeter is 1, Centimeter 2, Meter 3 and Kilometer 4, rising with size. CPLxMetHeight,
    /// CPLxMetLinear and CPLxMetWidth use this exact list, so their values convert to one another
    /// by integer cast.
    /// </summary>
    public enum CPLxMetDiameter
    {
        Undefined,
        Millimeter,
        Centimeter,
        Meter,
        Kilometer
    }

    /// <summary>
    /// CubicMeterSecond is 1, LiterPerSecond 2 and LiterPerMinute 3, ordered from the largest rate
    /// to the smallest.
    /// </summary>
    public enum CPLxMetFlow
    {
        Undefined,
        CubicMeterSecond,
        LiterPerSecond,
        LiterPerMinute
    }

    /// <summary>
    /// Same member list and values as CPLxMetDiameter, so a height unit carries the same number as
    /// the diameter or width unit of the same name.
    /// </summary>
    public enum CPLxMetHeight
    {
        Undefined,
        Millimeter,
        Centimeter,
        Meter,
        Kilometer
    }

    /// <summary>
    /// Shares values with CPLxMetDiameter, CPLxMetHeight and CPLxMetWidth, but not with
    /// CPLxElevationType, where 3 means Feet rather than Meter.
    /// </summary>
    public enum CPLxMetLinear
    {
        Undefined,
        Millimeter,
        Centimeter,
        Meter,
        Kilometer
    }

    /// <summary>
    /// HPA is 1 and MilliBars 2. MmHG (3) and MillimeterHG (4) are distinct members with distinct
    /// numbers, so a test or switch case for one does not match the other.
    /// </summary>
    public enum CPLxMetPressure
    {
        Undefined,
        HPA,
        MilliBars,
        MmHG,
        MillimeterHG
    }

    /// <summary>
    /// Celsius is 1 and Kelvin 2. The enumeration only records which scale a value uses and holds
    /// no offset between the scales.
    /// </summary>
    public enum CPLxMetTemperature
    {
        Undefined,
        Celsius,
        Kelvin
    }

    /// <summary>
    /// MetersPerSecond is 1 and KilometersPerHour 2. The two units differ by a factor of 3.6, which
    /// does not appear in this enumeration.
    /// </summary>
    public enum CPLxMetVelocity
    {
        Undefined,
        MetersPerSecond,
        KilometersPerHour
    }

    /// <summary>
    /// CubicMeter is 1, Liter 2 and HectareMeter 3. A hectare-meter is 10,000 cubic meters, so
    /// these are not in size order: the largest unit is last and the smallest is in the middle.
    /// </summary>
    public enum CPLxMetVolume
    {
        Undefined,
        CubicMeter,
        Liter,
        HectareMeter
    }

    /// <summary>
    /// Fourth copy of the Millimeter-to-Kilometer list, with values 1 to 4, to be kept in step with
    /// CPLxMetDiameter, CPLxMetHeight and CPLxMetLinear.
    /// </summary>
    public enum CPLxMetWidth
    {
        Undefined,
        Millimeter,
        Centimeter,
        Meter,
        Kilometer
    }

    /// <summary>
    /// Seventeen members, numbered 0 to 16. Each Rev member sits apart from its base form and at no
    /// fixed distance: Biquadratic 1 pairs with RevBiquadratic 7, Bloss 2 with RevBloss 8, Cosine 4
    /// with RevCosine 9 and Sinusoid 6 with RevSinusoid 10. A base form therefore cannot be turned
    /// into its reverse by adding a constant.
    /// </summary>
    public enum CPLxSpiralType
    {
        Undefined,
        Biquadratic,
        Bloss,
        Clothoid,
        Cosine,
        Cubic,
        Sinusoid,
        RevBiquadratic,
        RevBloss,
        RevCosine,
        RevSinusoid,
        /// <summary>
        /// Clothoid, Cubic and every member from SineHalfWave (11) through WeinerBogen (16) have no
        /// Rev counterpart in this list.
        /// </summary>
        SineHalfWave,
        BiquadraticParabola,
        CubicParabola,
        JapaneseCubic,
        Radioid,
        WeinerBogen
    }

    /// <summary>
    /// Abandoned is 1, Destroyed 2, Existing 3 and Proposed 4, in alphabetical order, so numeric
    /// comparisons do not express an earlier or later state.
    /// </summary>
    public enum CPLxStateType
    {
        Undefined,
        Abandoned,
        Destroyed,
        Existing,
        Proposed
    }

    /// <summary>
    /// Each constant's value is exactly its own identifier, so nameof(CPLxTagNames.X) and
    /// CPLxTagNames.X give the same text. XML element names are case-sensitive, so these strings
    /// must keep their exact capitalization for comparisons against element names to match.
    /// </summary>
    public static class CPLxTagNames
    {
        public const string AdministrativeArea = "AdministrativeArea";
        public const string AdministrativeDate = "AdministrativeDate";
        public const string AdverseSE = "AdverseSE";
        public const string Alignment = "Alignment";
        public const string Alignments = "Alignments";
        public const string AlignmentToolKitTemplates = "AlignmentToolKitTemplates";
        public const string AlignPI = "AlignPI";
        public const string AlignPIs = "AlignPIs";
        public const string Amendment = "Amendment";
        public const string AmendmentItem = "AmendmentItem";
        public const string Annotation = "Annotation";
        public const string Application = "Application";
        public const string Author = "Author";
        public const string Backsight = "Backsight";
        public const string BacksightPoint = "BacksightPoint";
        /// <summary>
        /// BeginRunoffSta and RunoffSta say Runoff, while StartofRunoutSta and EndofRunoutSta say
        /// Runout with a lowercase "of". The strings keep each spelling as written, and a
        /// comparison using any other casing fails.
        /// </summary>
        public const string BeginRunoffSta = "BeginRunoffSta";
        public const string BeginRunoutSta = "BeginRunoutSta";
        public const string BikeFacilities = "BikeFacilities";
        public const string Boundaries = "Boundaries";
        public const string Boundary = "Boundary";
        public const string Breakline = "Breakline";
        public const string Breaklines = "Breaklines";
        public const string BridgeElement = "BridgeElement";
        public const string Cant = "Cant";
        public const string CantStation = "CantStation";
        public const string Center = "Center";
        public const string CgPoint = "CgPoint";
        public const string CgPoints = "CgPoints";
        public const string Chain = "Chain";
        public const string Channel = "Channel";
        public const string CircCurve = "CircCurve";
        public const string CircPipe = "CircPipe";
        public const string CircStruct = "CircStruct";
        public const string Classification = "Classification";
        public const string ClimbLane = "ClimbLane";
        public const string ComplexName = "ComplexName";
        public const string Connection = "Connection";
        public const string ConnSpiral = "ConnSpiral";
        public const string Contour = "Contour";
        public const string Contours = "Contours";
        public const string ControlChecks = "ControlChecks";
        public const string CoordGeom = "CoordGeom";
        public const string CoordinateSystem = "CoordinateSystem";
        public const string Corner = "Corner";
        public const string Corrections = "Corrections";
        public const string CrashData = "CrashData";
        public const string CrashHistory = "CrashHistory";
        public const string CrossSect = "CrossSect";
        public const string CrossSectPnt = "CrossSectPnt";
        public const string CrossSects = "CrossSects";
        public const string CrossSectSurf = "CrossSectSurf";
        public const string Curb = "Curb";
        public const string Curve = "Curve";
        /// <summary>
        /// Curve1 and Curve2 are separate element names, and each matches only its exact string;
        /// neither matches "Curve".
        /// </summary>
        public const string Curve1 = "Curve1";
        public const string Curve2 = "Curve2";
        public const string DailyTrafficVolume = "DailyTrafficVolume";
        public const string DataPoints = "DataPoints";
        public const string DecisionSightDistance = "DecisionSightDistance";
        public const string Definition = "Definition";
        public const string DesignCrossSectSurf = "DesignCrossSectSurf";
        public const string DesignHour = "DesignHour";
        public const string DesignSpeed = "DesignSpeed";
        public const string DesignSpeed85th = "DesignSpeed85th";
        public const string Ditch = "Ditch";
        public const string DocFileRef = "DocFileRef";
        public const string DrivewayDensity = "DrivewayDensity";
        public const string EggPipe = "EggPipe";
        public const string ElliPipe = "ElliPipe";
        public const string End = "End";
        public const string EndofRunoutSta = "EndofRunoutSta";
        public const string Equipment = "Equipment";
        public const string Exclusions = "Exclusions";
        public const string F = "F";
        public const string Faces = "Faces";
        public const string Feature = "Feature";
        public const string FeatureDictionary = "FeatureDictionary";
        public const string FieldNote = "FieldNote";
        public const string FullSuperelev = "FullSuperelev";
        public const string FullSuperSta = "FullSuperSta";
        public const string GPSAntennaDetails = "GPSAntennaDetails";
        public const string GPSPosition = "GPSPosition";
        public const string GPSQCInfoLevel1 = "GPSQCInfoLevel1";
        public const string GPSQCInfoLevel2 = "GPSQCInfoLevel2";
        public const string GPSReceiverDetails = "GPSReceiverDetails";
        public const string GPSSetup = "GPSSetup";
        public const string GPSVector = "GPSVector";
        public const string GradeModel = "GradeModel";
        public const string GradeSurface = "GradeSurface";
        public const string HazardRating = "HazardRating";
        /// <summary>
        /// Imperial and Metric are element-name strings, separate from the unit enumerations above;
        /// those enumerations hold no string form of these names.
        /// </summary>
        public const string Imperial = "Imperial";
        public const string InletStruct = "InletStruct";
        public const string InSpiral = "InSpiral";
        public const string InstrumentDetails = "InstrumentDetails";
        public const string InstrumentPoint = "InstrumentPoint";
        public const string InstrumentSetup = "InstrumentSetup";
        public const string Intersection = "Intersection";
        public const string Intersections = "Intersections";
        public const string Invert = "Invert";
        public const string IrregularLine = "IrregularLine";
        /// <summary>
        /// LandXML is the name of the root element in a LandXML document.
        /// </summary>
        public const string LandXML = "LandXML";
        public const string Lanes = "Lanes";
        public const string LaserDetails = "LaserDetails";
        public const string LaserSetup = "LaserSetup";
        public const string Line = "Line";
        public const string Location = "Location";
        public const string LocationAddress = "LocationAddress";
        public const string MapPoint = "MapPoint";
        public const string Metric = "Metric";
        public const string Monument = "Monument";
        public const string Monuments = "Monuments";
        public const string NoPassingZone = "NoPassingZone";
        public const string ObservationGroup = "ObservationGroup";
        public const string ObstructionOffset = "ObstructionOffset";
        public const string OffsetLane = "OffsetLane";
        public const string OffsetVals = "OffsetVals";
        public const string Outlet = "Outlet";
        public const string OutletStruct = "OutletStruct";
        public const string OutSpiral = "OutSpiral";
        public const string P = "P";
        public const string ParaCurve = "ParaCurve";
        public const string Parcel = "Parcel";
        public const string Parcels = "Parcels";
        public const string PassingLane = "PassingLane";
        public const string PeakHour = "PeakHour";
        public const string Personnel = "Personnel";
        public const string PI = "PI";
        public const string Pipe = "Pipe";
        public const string PipeFlow = "PipeFlow";
        public const string PipeNetwork = "PipeNetwork";
        public const string PipeNetworks = "PipeNetworks";
        public const string Pipes = "Pipes";
        public const string PlanFeature = "PlanFeature";
        public const string PlanFeatures = "PlanFeatures";
        public const string PntList2D = "PntList2D";
        public const string PntList3D = "PntList3D";
        public const string Pnts = "Pnts";
        public const string PointFile = "PointFile";
        public const string PointFiles = "PointFiles";
        public const string PointResults = "PointResults";
        public const string PostedSpeed = "PostedSpeed";
        public const string ProfAlign = "ProfAlign";
        public const string Profile = "Profile";
        public const string ProfSurf = "ProfSurf";
        public const string Project = "Project";
        public const string Property = "Property";
        public const string PurposeOfSurvey = "PurposeOfSurvey";
        public const string PVI = "PVI";
        public const string RawObservation = "RawObservation";
        public const string RectPipe = "RectPipe";
        public const string RectStruct = "RectStruct";
        public const string RedHorizontalPosition = "RedHorizontalPosition";
        public const string ReducedArcObservation = "ReducedArcObservation";
        public const string ReducedObservation = "ReducedObservation";
        public const string RedVerticalObservation = "RedVerticalObservation";
        public const string RetWall = "RetWall";
        public const string RetWallPnt = "RetWallPnt";
        public const string RoadName = "RoadName";
        public const string Roadside = "Roadside";
        public const string RoadSign = "RoadSign";
        public const string Roadway = "Roadway";
        public const string Roadways = "Roadways";
        public const string RunoffSta = "RunoffSta";
        public const string SourceData = "SourceData";
        public const string Speeds = "Speeds";
        public const string SpeedStation = "SpeedStation";
        public const string Spiral = "Spiral";
        public const string StaEquation = "StaEquation";
        public const string Start = "Start";
        public const string StartofRunoutSta = "StartofRunoutSta";
        public const string Station = "Station";
        public const string Struct = "Struct";
        public const string StructFlow = "StructFlow";
        public const string Structs = "Structs";
        public const string Superelevation = "Superelevation";
        public const string Surface = "Surface";
        public const string Surfaces = "Surfaces";
        public const string SurfVolume = "SurfVolume";
        public const string SurfVolumes = "SurfVolumes";
        public const string Survey = "Survey";
        public const string SurveyHeader = "SurveyHeader";
        public const string SurveyMonument = "SurveyMonument";
        public const string SurveyorCertificate = "SurveyorCertificate";
        public const string TargetPoint = "TargetPoint";
        public const string TargetSetup = "TargetSetup";
        public const string ThruLane = "ThruLane";
        public const string Timing = "Timing";
        public const string Title = "Title";
        public const string TrafficControl = "TrafficControl";
        public const string TrafficVolume = "TrafficVolume";
        public const string TurnLane = "TurnLane";
        public const string TurnRestriction = "TurnRestriction";
        public const string TurnSpeed = "TurnSpeed";
        public const string TwoWayLeftTurnLane = "TwoWayLeftTurnLane";
        public const string Units = "Units";
        public const string UnsymParaCurve = "UnsymParaCurve";
        public const string Volume = "Volume";
        public const string VolumeGeom = "VolumeGeom";
        public const string Watershed = "Watershed";
        public const string Watersheds = "Watersheds";
        public const string WideningLane = "WideningLane";
        public const string Zone = "Zone";
        public const string ZoneCrossSectStructure = "ZoneCrossSectStructure";
        public const string ZoneCutFill = "ZoneCutFill";
        public const string ZoneHinge = "ZoneHinge";
        public const string ZoneMaterial = "ZoneMaterial";
        public const string Zones = "Zones";
        public const string ZoneSlope = "ZoneSlope";
        public const string ZoneWidth = "ZoneWidth";
    }
}
