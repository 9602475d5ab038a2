// Stand-in for the Janus controls: the handler asked for a new row's object.
namespace Janus.Windows.GridEX
{
    public delegate void GetNewRowEventHandler (object sender, GetNewRowEventArgs e);
}
