using System;

namespace CPGraphic.Font
{
    /// <summary>
    /// Where a text sits on its insertion point: one vertical flag (Top, Middle, Bottom) combined with one
    /// horizontal flag (Left, Center, Right), as CPTextAlignmentConverter reads and writes them.
    /// </summary>
    [Flags]
    public enum TextAlignment
    {
        Top = 1,
        Middle = 2,
        Bottom = 4,
        Left = 8,
        Center = 16,
        Right = 32,
        TopLeft = Top | Left,
        TopCenter = Top | Center,
        TopRight = Top | Right,
        MiddleLeft = Middle | Left,
        MiddleCenter = Middle | Center,
        MiddleRight = Middle | Right,
        BottomLeft = Bottom | Left,
        BottomCenter = Bottom | Center,
        BottomRight = Bottom | Right
    }
}
