/*
 * Line style has a single part, Line, with value 0.
 */
namespace CPGraphic.Style
{
    public enum StyleLineOrder
    {
        Line
    }
}
