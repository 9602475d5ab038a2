// Stand-in for the DWG library: an image of 32-bit BGRA pixels handed to a drawing context.
namespace Teigha.GraphicsInterface
{
    public sealed class ImageBGRA32
    {
    }
}
