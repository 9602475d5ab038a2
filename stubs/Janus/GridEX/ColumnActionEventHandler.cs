// Stand-in for the Janus controls: the handler of a column's event.
namespace Janus.Windows.GridEX
{
    public delegate void ColumnActionEventHandler (object sender, ColumnActionEventArgs e);
}
