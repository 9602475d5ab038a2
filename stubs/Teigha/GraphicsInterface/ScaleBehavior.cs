// Stand-in for the DWG library: how pushed geometry keeps its scale.
namespace Teigha.GraphicsInterface
{
    public enum ScaleBehavior
    {
        WorldScale = 0,
        ScreenScale = 1,
        ViewHintScale = 2
    }
}
