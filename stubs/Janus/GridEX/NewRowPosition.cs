// Stand-in for the Janus controls: where the grid's new-record row sits.
namespace Janus.Windows.GridEX
{
    public enum NewRowPosition
    {
        TopRow, BottomRow, AtBottom, AboveSelectedRow, AfterCurrentRow
    }
}
