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
        /// <summary>Collapsed and not pinned open: the state a group rests in.</summary>
        Normal = Collapsed,
        CollapsedResting = Collapsed,
        Default = Collapsed,
        /// <summary>Only the header shows.</summary>
        MinimizedState = Collapsed,
    }
}
