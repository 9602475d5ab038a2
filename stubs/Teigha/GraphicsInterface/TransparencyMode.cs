// Stand-in for the DWG library: how an image's alpha channel is drawn.
namespace Teigha.GraphicsInterface
{
    public enum TransparencyMode
    {
        TransparencyDefault = -1,
        TransparencyOff = 0,
        Transparency1Bit = 1,
        Transparency8Bit = 2
    }
}
