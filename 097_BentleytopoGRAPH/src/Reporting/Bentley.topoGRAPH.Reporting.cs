/*
 * Report kinds, header-group styles and render modes. CPReportType runs from 0 to 33 with
 * Undefined as the zero default. HeaderGroupType puts None at 2, so its unset value is TextOnly
 * rather than None.
 */
namespace Bentley.topoGRAPH.Reporting {
    public enum CPReportType {
        Undefined = 0,
        FieldBook = 1,
        Traverses = 2,
        RadialShots = 3,
        Coordinates = 4,
        HorizontalAlignment = 5,
        PIH = 6,
        PIHCurves = 7,
        HorizontalElements = 8,
        Staking = 9,
        PIV = 10,
        VerticalCurves = 11,
        PIVCurves = 12,
        VerticalAlignment = 13,
        Grade = 14,
        StakeGrade = 15,
        StakeGradeSE = 16,
        StakeGradeSEW = 17,
        StakeGradeW = 18,
        Section = 19,
        FinishedPlatformSN = 20,
        SingleCWOffsetsSN = 21,
        LeftCWOffSetsSN = 22,
        RightCWOffSetsSN = 23,
        SingleCWEarthworkSN = 24,
        LeftCWEarthworkSN = 25,
        RightCWEarthworkSN = 26,
        UserDefinedSN = 27,
        Curves = 28,
        ContextFieldBook = 29,
        ContextRadialShots = 30,
        Volume = 31,
        AzimuthDistance = 32,
        Area = 33,
    }
    public enum HeaderGroupType {
        TextOnly = 0,
        TextAndLine = 1,
        None = 2,
    }
    /// <summary>
    /// Table is 0, so an unset RenderMode is Table.
    /// </summary>
    public enum RenderMode {
        Table = 0,
        Matrix = 1,
    }
}
