/*
 * Two cursor enumerations: CursorOperation lists six operations at 0 to 5, and CursorType repeats
 * those six, in the same order, for five colour groups.
 */
namespace Bentley.topoGRAPH.CustomCursors {
    public enum CursorOperation {
        Default = 0,
        Snap = 1,
        Selection = 2,
        Copy = 3,
        MoveVertex = 4,
        MoveObject = 5,
    }
    /// <summary>
    /// Each value is group times 6 plus the operation index. For example, SelectionDarkGray is
    /// 3*6+2 = 20 and MoveObjectBlack is 4*6+5 = 29. The first group, 0 to 5, matches
    /// CursorOperation number for number.
    /// </summary>
    public enum CursorType {
        Default = 0,
        Snap = 1,
        Selection = 2,
        Copy = 3,
        MoveVertex = 4,
        MoveObject = 5,
        DefaultWhite = 6,
        SnapWhite = 7,
        SelectionWhite = 8,
        CopyWhite = 9,
        MoveVertexWhite = 10,
        MoveObjectWhite = 11,
        DefaultLightGray = 12,
        SnapLightGray = 13,
        SelectionLightGray = 14,
        CopyLightGray = 15,
        MoveVertexLightGray = 16,
        MoveObjectLightGray = 17,
        DefaultDarkGray = 18,
        SnapDarkGray = 19,
        SelectionDarkGray = 20,
        CopyDarkGray = 21,
        MoveVertexDarkGray = 22,
        MoveObjectDarkGray = 23,
        DefaultBlack = 24,
        SnapBlack = 25,
        SelectionBlack = 26,
        CopyBlack = 27,
        MoveVertexBlack = 28,
        MoveObjectBlack = 29,
    }
}
