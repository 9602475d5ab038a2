// Stand-in for the Janus controls: the handler of a row's loading or formatting.
namespace Janus.Windows.GridEX
{
    public delegate void RowLoadEventHandler (object sender, RowLoadEventArgs e);
}
