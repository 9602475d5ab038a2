using CPGraphic.Style;

namespace CPGraphic.GraphObject
{
    /// <summary>
    /// Sheet attribute orders of a CPGraphSheet; values are StyleSheetOrder positions.
    /// </summary>
    public enum SheetSheetAttributeType
    {
        Static = StyleSheetOrder.Sheet
    }

    /// <summary>
    /// Label attribute orders of a CPGraphSheet; values are StyleSheetOrder positions.
    /// </summary>
    public enum SheetLabelType
    {
        Static = StyleSheetOrder.Label
    }

    /// <summary>
    /// Line attribute orders of a CPGraphSheet (border and mesh); values are StyleSheetOrder positions.
    /// </summary>
    public enum SheetLineAttributeType
    {
        Border = StyleSheetOrder.Line,
        Mesh = StyleSheetOrder.MeshLine
    }
}
