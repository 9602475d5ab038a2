// Stand-in for the UI control library: a control asks for its pop-up menu to be shown at a point on the screen.
namespace Bentley.UI.Controls.WinForms
{
    public class PopupMenuRequestedEventArgs : System.EventArgs
    {
        public PopupMenuRequestedEventArgs (System.Drawing.Point popupLocation)
        {
            PopupLocation = popupLocation;
        }

        /// <summary>Where the menu goes, in screen coordinates.</summary>
        public System.Drawing.Point PopupLocation { get; private set; }
    }
}
