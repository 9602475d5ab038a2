/*
 * Sheet style parts numbered 0 to 3, from Sheet to Label.
 */
namespace CPGraphic.Style
{
    public enum StyleSheetOrder
    {
        Sheet,
        Line,
        MeshLine,
        Label
    }
}
