// Stand-in for the Janus controls: when edited values are written to the data source.
namespace Janus.Windows.GridEX
{
    public enum UpdateMode
    {
        RowUpdate, CellUpdate, Immediately, Cell, CurrentCell, DataSetAutoCommit, Default, ImmediateCellUpdate, WhenEdits
    }
}
