// Stand-in for the Janus controls: what a grid row holds.
namespace Janus.Windows.GridEX
{
    public enum RowType
    {
        Record, NewRecord, GroupHeader, TotalRow
    }
}
