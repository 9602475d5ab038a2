// Stand-in for the UI control library: how a group panel shows its content.
namespace Bentley.UI.Controls.WinForms.GroupPanel
{
    public enum GroupDisplayState
    {
        /// <summary>Shown, with no header to collapse it.</summary>
        Fixed = 0,
        Expanded = 1,
        Collapsed = 2,
        OPENED = Expanded,
        CLOSED = Collapsed,
        InTitleBar = Collapsed,
        Open = Expanded,
    }
}
