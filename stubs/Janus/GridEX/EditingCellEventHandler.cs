// Stand-in for the Janus controls: the handler of a cell's edit start.
namespace Janus.Windows.GridEX
{
    public delegate void EditingCellEventHandler (object sender, EditingCellEventArgs e);
}
