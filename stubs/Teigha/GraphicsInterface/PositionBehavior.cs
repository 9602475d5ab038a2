// Stand-in for the DWG library: how pushed geometry keeps its position.
namespace Teigha.GraphicsInterface
{
    public enum PositionBehavior
    {
        WorldPosition = 0,
        ScreenPosition = 1,
        ScreenLocalOriginPosition = 2
    }
}
