// Stand-in for the UI control library: a click on a group panel's header.
namespace Bentley.UI.Controls.WinForms.GroupPanel
{
    public class HeaderClickEventArgs : System.EventArgs
    {
        public HeaderClickEventArgs (System.Windows.Forms.MouseButtons button, bool wasDoubleClick)
        {
            Button = button;
            WasDoubleClick = wasDoubleClick;
        }

        public System.Windows.Forms.MouseButtons Button { get; private set; }
        public bool WasDoubleClick { get; private set; }
    }
}
