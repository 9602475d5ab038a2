// Stand-in for the Janus controls: the line style between cells.
namespace Janus.Windows.GridEX
{
    public enum GridLineStyle
    {
        Solid, Dotted
    }
}
