// Stand-in for the UI control library: how a group panel shows its content.
namespace Bentley.UI.Controls.WinForms.GroupPanel
{
    public enum GroupDisplayState
    {
        /// <summary>Shown, with no header to collapse it.</summary>
        Fixed = 0,
        Expanded = 1,
        Collapsed = 2,
        /// <summary>The group's content is being worked on in the host (a tool runs); not shown as a state of its own.</summary>
        WorkingInMicroStation = 3,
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
