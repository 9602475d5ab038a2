/*
 * Left or right view side; Left is 0 and the default.
 */
namespace CPGraphic.Document.Structure
{
    public enum GraphViewSide
    {
        Left,
        Right
    }
}
