// Stand-in for the Janus controls: how a formatted cell is drawn.
namespace Janus.Windows.GridEX
{
    public enum Appearance
    {
        Default, Flat, FlatCovered, Raised, Sunken
    }
}
