using System;

namespace Bentley.Civil.MicroStation.Utils
{
    /// <summary>
    /// Stages are numbered from zero upwards, with NoAction as the default value zero.
    /// </summary>
    enum SymbologyStageType
    {
        NoAction = 0,
        ApplyTemplate = 1,
        AttachTemplate = 2,
        ApplyLevelSymbology = 3,
        ApplyComplexLevelSymbology = 4,
        ApplyPointDef = 5,
    }

    /// <summary>
    /// Each flag takes its own bit, so flags combine with bitwise OR; eight bits cover the values 1
    /// through 128.
    /// </summary>
    [Flags()]
    public enum PointDefinitionFlags
    {
        UseRotation = 1 << 0,
        UseScale = 1 << 1,
        UseIsAnnotation = 1 << 2,
        UseSlant = 1 << 3,
        UseTextHeight = 1 << 4,
        UseTextWidth = 1 << 5,
        UseJustification = 1 << 6,
        UseSharedCell = 1 << 7,
    }

    /// <summary>
    /// This type supports Geopak 2004.
    /// </summary>
    public enum PointDefinitionType
    {
        /// <summary>
        /// Members run from 0 to 10 without gaps, while DefaultPoint sits apart at the largest
        /// positive 16-bit value.
        /// </summary>
        Point = 0,
        Cell = 1,
        Text = 2,
        Triangle = 3,
        InvTriangle = 4,
        Circle = 5,
        Square = 6,
        PlusSign = 7,
        Cross = 8,
        DumbBell = 9,
        Target = 10,
        DefaultPoint = 0x7fff,
    }

    /// <summary>
    /// How a point is drawn: as a point, a cell, text or one of the marker shapes (PointDefinitionType).
    /// </summary>
    public class PointDefinition
    {
    }
}
