// Stand-in for the Janus controls: what Enter does in a row.
namespace Janus.Windows.GridEX
{
    public enum EnterKeyBehavior
    {
        None, NextCell, NextRow, AddOnly, AddRowAndMoveToAddedRow, AddRowAndStayInNewRow, AddOnLastCell, MoveToNextCell, MoveToNewRecord
    }
}
