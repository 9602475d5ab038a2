using System;
using TortaTix.General;

namespace TortaTix.BasicObjects
{
    public enum SheetLabelPosition {Left, Right, Top, Bottom};  // Enum para a posição da legenda da folha
    
    /// <summary>
    /// Explicit values tie each format to a fixed integer for storage.
    /// </summary>
    public enum PaperSheetFormat {
        A0 = 0, A1 = 1, A2 = 2, A3 = 3, A4 = 4, User = 5
    }
    
    public enum SheetMeshType { Lines, Cross, Border, None };
    
    /// <summary>
    /// Eight compass octants, clockwise from north.
    /// </summary>
    public enum SheetQuadrant { N, NE, E, SE, S, SW, W, NW };
}
