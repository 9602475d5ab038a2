// Stand-in for the Janus controls: how a grid cell is edited.
namespace Janus.Windows.GridEX
{
    public enum EditType
    {
        NoEdit, TextBox, Combo, DropDownList, CheckBox, CalendarCombo, Custom, Default, MultiColumnCombo
    }
}
