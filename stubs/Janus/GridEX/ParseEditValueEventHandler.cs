// Stand-in for the Janus controls: the handler reading an edited value.
namespace Janus.Windows.GridEX
{
    public delegate void ParseEditValueEventHandler (object sender, ParseEditValueEventArgs e);
}
