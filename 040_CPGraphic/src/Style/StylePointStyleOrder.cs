/*
 * Point-style parts: three labels numbered 0 to 2, then Point 3.
 */
namespace CPGraphic.Style
{
    public enum StylePointStyleOrder
    {
        LabelName,
        LabelDescription,
        LabelElevation,
        Point
    }
}
