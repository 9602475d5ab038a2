// Stand-in for the Janus controls: a value that may be left unset.
namespace Janus.Windows.GridEX
{
    public enum TriState
    {
        Empty, True, False
    }
}
