// Stand-in for the Janus controls: the handler of a cell's update.
namespace Janus.Windows.GridEX
{
    public delegate void UpdatingCellEventHandler (object sender, UpdatingCellEventArgs e);
}
