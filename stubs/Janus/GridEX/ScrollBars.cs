// Stand-in for the Janus controls: which scroll bars the grid shows.
namespace Janus.Windows.GridEX
{
    public enum ScrollBars
    {
        None, Horizontal, Vertical, Both, Automatic
    }
}
