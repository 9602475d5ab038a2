// Stand-in for the Janus controls: the handler of a custom edit's end.
namespace Janus.Windows.GridEX
{
    public delegate void EndCustomEditEventHandler (object sender, EndCustomEditEventArgs e);
}
