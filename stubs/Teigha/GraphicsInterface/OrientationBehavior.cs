// Stand-in for the DWG library: how pushed geometry keeps its orientation.
namespace Teigha.GraphicsInterface
{
    public enum OrientationBehavior
    {
        FixedOrientation = 0,
        ScreenOrientation = 1,
        EyeOrientation = 2
    }
}
