// Stand-in for the Janus controls: what the row headers show.
namespace Janus.Windows.GridEX
{
    public enum RowHeaderContent
    {
        Empty, RowIndex, RowPosition, SelectedIcons, CurrentPosition, SelectorAndMarker, Position, VisibleRecordNumber
    }
}
