// Stand-in for the UI control library: a group panel's display state is about to change; a handler may cancel it.
namespace Bentley.UI.Controls.WinForms.GroupPanel
{
    public class GroupDisplayStateChangingEventArgs : System.ComponentModel.CancelEventArgs
    {
        public GroupDisplayStateChangingEventArgs (GroupDisplayState newDisplayState, GroupDisplayStateChangeReason reason)
        {
            NewDisplayState = newDisplayState;
            Reason = reason;
        }

        public GroupDisplayState NewDisplayState { get; private set; }
        public GroupDisplayStateChangeReason Reason { get; private set; }
    }
}
