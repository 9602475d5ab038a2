// Stand-in for the Janus command bars: the drop-down arrow of a command with children.
namespace Janus.Windows.UI.CommandBars
{
    public enum DropDownButtonStyle
    {
        Default, DropDownButton, SplitButton,
        Split,
        Button,
        Normal
    }
}
