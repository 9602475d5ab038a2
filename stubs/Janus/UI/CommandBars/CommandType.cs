// Stand-in for the Janus command bars: what a command is (a button, a check box, a separator, ...).
namespace Janus.Windows.UI.CommandBars
{
    public enum CommandType
    {
        Command, ToggleButton, Separator, ControlContainer, ContainerCommand, TextBoxCommand, ComboBoxCommand, MdiList, ToolbarList,
        // Shown as its text only (a label).
        Custom,
        // A command hosting a control (combo box, check box) in a command bar.
        Control,
        // A button with a drop-down of its child commands.
        SplitDropDown
    }
}
