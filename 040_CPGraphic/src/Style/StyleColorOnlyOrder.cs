/*
 * Color-only style has a single part, Color, with value 0.
 */
namespace CPGraphic.Style
{
    public enum StyleColorOnlyOrder
    {
        Color
    }
}
