// Stand-in for the Janus controls: whether a combo's text can be typed or only picked.
namespace Janus.Windows.EditControls
{
    public enum ComboStyle
    {
        Combo, DropDownList,
        // An editable combo, as Combo.
        Standard
    }
}
