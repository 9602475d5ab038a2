// Stand-in for the UI control library: the state a group panel changed to.
namespace Bentley.UI.Controls.WinForms.GroupPanel
{
    public class GroupDisplayStateChangedEventArgs : System.EventArgs
    {
        public GroupDisplayStateChangedEventArgs (GroupDisplayState newDisplayState)
        {
            NewDisplayState = newDisplayState;
        }

        public GroupDisplayStateChangedEventArgs (GroupDisplayState newDisplayState, GroupDisplayStateChangeReason reason)
        {
            NewDisplayState = newDisplayState;
            Reason = reason;
        }

        public GroupDisplayStateChangeReason Reason { get; private set; }

        public GroupDisplayState NewDisplayState { get; private set; }
    }
}
