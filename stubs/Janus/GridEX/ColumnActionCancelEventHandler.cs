// Stand-in for the Janus controls: the handler of a column's cancellable event.
namespace Janus.Windows.GridEX
{
    public delegate void ColumnActionCancelEventHandler (object sender, ColumnActionCancelEventArgs e);
}
