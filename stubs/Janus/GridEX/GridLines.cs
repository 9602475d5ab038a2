// Stand-in for the Janus controls: which lines the grid draws between cells.
namespace Janus.Windows.GridEX
{
    public enum GridLines
    {
        None, Horizontal, Vertical, Both
    }
}
