// Stand-in for the Janus controls: the handler of a drop-down closing.
namespace Janus.Windows.GridEX
{
    public delegate void DropDownHideEventHandler (object sender, DropDownHideEventArgs e);
}
