/*
 * Image style parts: FrameLine 0, RayLine 1, Image 2.
 */
namespace CPGraphic.Style
{
    public enum StyleImageOrder
    {
        FrameLine,
        RayLine,
        Image,
    }
}
