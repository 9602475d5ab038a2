/*
 * Six axis-aligned views plus Free, read and set through the PointOfView properties.
 */
namespace CPEngineControl
{
    public enum CPPointOfView
    {
        Top,
        Bottom,
        Left,
        Right,
        Front,
        Back,
        Free,
    }
}
