/*
 * Pattern line element kinds, Line through Symbol, numbered 0 to 3.
 */
namespace CPGraphic.Pattern
{
    public enum PatternLineObjectType
    {
        Line,
        Space,
        Point,
        Symbol
    }
}
