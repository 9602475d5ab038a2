// Stand-in for the DWG library: the polyline data handed to a drawing context.
namespace Teigha.GraphicsInterface
{
    public sealed class Polyline
    {
    }
}
