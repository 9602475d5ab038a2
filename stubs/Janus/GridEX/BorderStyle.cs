// Stand-in for the Janus controls: the border drawn around grids and edit boxes.
namespace Janus.Windows.GridEX
{
    public enum BorderStyle
    {
        None, Flat, Sunken, Raised, Solid, Etched, FixedSingle, RoundedThin, Single, FlatBoldBorder, FlatBorder
    }
}
