// Stand-in for the Janus controls: the handler of a column's resizing.
namespace Janus.Windows.GridEX
{
    public delegate void SizingColumnEventHandler (object sender, SizingColumnEventArgs e);
}
