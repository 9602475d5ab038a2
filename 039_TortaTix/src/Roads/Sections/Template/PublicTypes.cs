namespace TortaTix.Roads.Sections.Template
{
    /// <summary>
    /// Platform is the default element to follow.
    /// </summary>
    public enum ElementFollow
    {
        Platform,
        Pavement
    }

    /// <summary>
    /// Always is the zero value, so shoulders follow unless this is set otherwise.
    /// </summary>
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
        Average
    }

    /// <summary>
    /// Undefined is the default; CutAndFill is a separate member, not a flag combination of Cut and
    /// Fill.
    /// </summary>
    public enum ObjectUse
    {
        Undefined,
        Cut,
        Fill,
        CutAndFill
    }

    public enum PavementLayerType
    {
        Generic,
        Surface,
        Base,
        SubBase,
        SubGrade,
        Shoulder
    }

    public enum PlatformCamber
    {
        Straight,
        Crowned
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

    /// <summary>
    /// Formule is the default shoulder slope source; the member name is kept as spelled.
    /// </summary>
    public enum ShoulderSlope
    {
        Formule,
        Table,
        Platform
    }

    /// <summary>
    /// None is the default code. The platform and shoulder codes come as left, center and right
    /// groups, so code that depends on that grouping needs the order kept.
    /// </summary>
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
        TerrainPoint
    }

    /// <summary>
    /// Generic is the default template object kind.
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
