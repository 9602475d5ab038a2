// Stand-in for the Janus controls: how the grid's cells are laid out.
namespace Janus.Windows.GridEX
{
    public enum CellLayoutMode
    {
        Default, UseColumnSets
    }
}
