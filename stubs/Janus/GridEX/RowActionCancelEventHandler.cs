// Stand-in for the Janus controls: the handler of a row's cancellable event.
namespace Janus.Windows.GridEX
{
    public delegate void RowActionCancelEventHandler (object sender, RowActionCancelEventArgs e);
}
