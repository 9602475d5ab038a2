/*
 * Attribute kinds, operation ids and operation statuses. TgOperationId and TgOperationStatus put
 * None at 0, while AttributeType's zero value is ColorOnly.
 */
namespace Bentley.topoGRAPH.ObjectCreation {
    public enum AttributeType {
        ColorOnly = 0,
        Background = 1,
        Crosshatch = 2,
        Label = 3,
        Line = 4,
        Point = 5,
        Sheet = 6,
        Table = 7,
        GraphicScale = 8,
        Ramp = 9,
        Image = 10,
        Spline = 11,
    }
    public enum TgOperationId {
        None = 0,
        RampCreation = 1,
        TableCreation = 2,
        GraphicScaleCreation = 3,
        SheetCreation = 4,
    }
    /// <summary>
    /// Besides None there are exactly two statuses, SelectingRampHead then SelectingRampFoot.
    /// </summary>
    public enum TgOperationStatus {
        None = 0,
        SelectingRampHead = 1,
        SelectingRampFoot = 2,
    }
}
