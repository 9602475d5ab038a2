// Stand-in for the Janus controls: the style of a column's drop-down.
namespace Janus.Windows.GridEX
{
    public enum ComboStyle
    {
        Combo, DropDownList
    }
}
