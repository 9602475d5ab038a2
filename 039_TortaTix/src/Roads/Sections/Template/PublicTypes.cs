/*
 * Value sets that describe cross-section templates: element following, shoulder behaviour and
 * slope, intersection and use kinds, pavement layers, camber and turn, point codes and object
 * kinds. Members are numbered by position, so inserting one renumbers every later member.
 */
namespace TortaTix.Roads.Sections.Template
{
    public enum ElementFollow
    {
        Platform,
        Pavement
    }

    public enum FollowShoulder
    {
        Always,
        Higher,
        Never
    }

    public enum IntersectionType
    {
        Terrain,
        Geological,
        Average,
        kOneIntersection,
        kTwoIntersections,
        kMultipleIntersections,
        IntersectsInSlopeOrigin
    }

    /// <summary>
    /// Cut is 1, Fill 2 and CutAndFill 3, which equals Cut|Fill. OU_Independent is 5, which also
    /// has the Cut bit set, so a bitwise test for Cut is true for it. No [Flags] attribute is
    /// applied.
    /// </summary>
    public enum ObjectUse
    {
        Undefined,
        Cut,
        Fill,
        CutAndFill,
        OU_Role,
        OU_Independent
    }

    public enum PavementLayerType
    {
        Generic,
        Surface,
        Base,
        SubBase,
        SubGrade,
        Shoulder,
        None
    }

    /// <summary>
    /// None is 2, not 0, so an unassigned PlatformCamber reads as Straight. The same holds for
    /// PavementLayerType, whose None is last (6) and whose default is Generic.
    /// </summary>
    public enum PlatformCamber
    {
        Straight,
        Crowned,
        None,
        LeftCamber
    }

    public enum PlatformTurn
    {
        Axis,
        Left,
        Right,
        Internal,
        External,
        NoTurn
    }

    public enum ShoulderSlope
    {
        Formule,
        Table,
        Platform,
        Normal,
        Same,
        Inverse,
        FlatNormal,
        FlatDouble,
        Coplanar,
        Free,
        Adjusted
    }

    public enum TemplateCode
    {
        None,
        LeftBorderSingleLeftPlatform,
        CenterSingleLeftPlatform,
        RightBorderSingleLeftPlatform,
        LeftBorderRightPlatform,
        CenterRightPlatform,
        RightBorderRightPlatform,
        Median,
        LeftBorderSingleLeftShoulder,
        RightBorderSingleLeftShoulder,
        LeftBorderRightShoulder,
        RightBorderRightShoulder,
        EmbankmentOffset,
        EmbankmentStart,
        Bank,
        Point,
        Element,
        TerrainPoint,
        CHANGE_SUPER_ELEVATION,
        AXIS_OFFSET,
        CORRECTION_OFFSET,
        CURVE,
        COMPONENT_RIGHT,
        /// <summary>
        /// COMPONENT_LEFT is 23, so the codes appended below it start with leftIntersectionNormal
        /// at 24.
        /// </summary>
        COMPONENT_LEFT,
        // Point codes the servicing-note reports (097) look for; no template here produces them yet.
        leftIntersectionNormal,
        rightIntersectionNormal,
        leftPosition,
        rightPosition,
        leftVertical,
        RightVertical,
        leftHorizontal,
        RightHorizontal,
        leftCarriagewayCenterline,
        rightCarriagewayCenterline,
        leftDitch,
        rightDitch,
        Road_ShoulderSlope,
        LeftElbow,
        RightElbow,
        LeftSlopeRounding,
        RightSlopeRounding,
        LeftConcreteSlopeStart,
        RightConcreteSlopeStart,
        LeftSubGradeSlopeStart,
        RightSubGradeSlopeStart
    }

    /// <summary>
    /// Point and Element have different numbers here (5 and 3) than in TemplateCode (15 and 16), so
    /// neither enumeration converts to the other by value.
    /// </summary>
    public enum TemplateObject
    {
        Generic,
        Platform,
        Embankment,
        Element,
        Pavement,
        Point,
        Median,
        Shoulder,
        Template
    }
}
