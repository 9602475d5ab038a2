// Stand-in for the Janus controls: the border drawn around combos.
namespace Janus.Windows.UI
{
    public enum BorderStyle
    {
        None, Flat, Sunken, Raised, FixedSingle, FlatThin, RoundedThin, Solid
    }
}
