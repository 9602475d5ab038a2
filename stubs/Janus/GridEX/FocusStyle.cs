// Stand-in for the Janus controls: how the focused cell is outlined.
namespace Janus.Windows.GridEX
{
    public enum FocusStyle
    {
        None, Solid, Dotted
    }
}
