/*
 * Ramp style parts: MajorLine 0, MinorLine 1, Ramp 2.
 */
namespace CPGraphic.Style
{
    public enum StyleRampOrder
    {
        MajorLine,
        MinorLine,
        Ramp,
    }
}
