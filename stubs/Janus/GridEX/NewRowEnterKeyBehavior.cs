// Stand-in for the Janus controls: what Enter does in the new row.
namespace Janus.Windows.GridEX
{
    public enum NewRowEnterKeyBehavior
    {
        AddOnly, AddRowAndMoveToAddedRow, AddRowAndStayInNewRow, AddOnLastCell, NextRow, MoveToNextCell, MoveToNewRecord
    }
}
