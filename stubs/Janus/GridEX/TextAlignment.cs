// Stand-in for the Janus controls: text alignment in grid cells and edit boxes.
namespace Janus.Windows.GridEX
{
    public enum TextAlignment
    {
        Empty, Near, Center, Far, Default
    }
}
