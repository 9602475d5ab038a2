/*
 * Ramp-style parts: LineTemplate 0 and Ramp 1.
 */
namespace CPGraphic.Style
{
    public enum StyleRampStyleOrder
    {
        LineTemplate,
        Ramp,
    }
}
