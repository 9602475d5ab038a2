/*
 * Horizontal or vertical drawing choice; Horizontal is 0 and the default.
 */
namespace CPGraphic.Document.Settings
{
    public enum PivDrawingType
    {
        Horizontal,
        Vertical
    }
}
