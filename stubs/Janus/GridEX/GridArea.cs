// Stand-in for the Janus controls: the part of the grid under a point.
namespace Janus.Windows.GridEX
{
    public enum GridArea
    {
        None, Cell, ColumnHeader, RowHeader, NewRow, Other
    }
}
