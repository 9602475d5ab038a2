/*
 * One enumeration of drawing tools numbered 0 to 25, with Unselected as the zero default.
 */
namespace Bentley.topoGRAPH.EngineViewer.ObjectCreation {
    public enum ToolSelected {
        Unselected = 0,
        OpenWindow = 1,
        /// <summary>
        /// CircleCR (4) and CircleCenterRadius (8) are separate values, so code that handles one
        /// does not cover the other.
        /// </summary>
        ArcCenterStartEnd = 2,
        ArcStartEndRadius = 3,
        CircleCR = 4,
        ArcTreePoints = 5,
        CircleTwoPoints = 6,
        CircleTreePoints = 7,
        CircleCenterRadius = 8,
        Ellipse = 9,
        Line = 10,
        Polyline = 11,
        Multiline = 12,
        Pixel = 13,
        Point = 14,
        Rectangle = 15,
        Spline = 16,
        Label = 17,
        Clothoid = 18,
        Table = 19,
        Sheet = 20,
        Crosshatch = 21,
        GraphScale = 22,
        Ramp = 23,
        Block = 24,
        PHI = 25,
    }
}
