// Stand-in for the UI control library: the state a group panel changed to.
namespace Bentley.UI.Controls.WinForms.GroupPanel
{
    public class GroupDisplayStateChangedEventArgs : System.EventArgs
    {
        public GroupDisplayStateChangedEventArgs (GroupDisplayState newDisplayState)
        {
            NewDisplayState = newDisplayState;
        }

        public GroupDisplayState NewDisplayState { get; private set; }
    }
}
