/*
 * Crosshatch style parts numbered 0 to 3, from BorderLine to Background.
 */
namespace CPGraphic.Style
{
    public enum StyleCrosshatchOrder
    {
        BorderLine,
        CrosshatchLine,
        Crosshatch,
        Background
    }
}
