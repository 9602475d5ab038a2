// Stand-in for the Janus controls: the handler of a row's event.
namespace Janus.Windows.GridEX
{
    public delegate void RowActionEventHandler (object sender, RowActionEventArgs e);
}
