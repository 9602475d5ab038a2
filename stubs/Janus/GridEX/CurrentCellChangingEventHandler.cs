// Stand-in for the Janus controls: the handler of the current cell changing.
namespace Janus.Windows.GridEX
{
    public delegate void CurrentCellChangingEventHandler (object sender, CurrentCellChangingEventArgs e);
}
