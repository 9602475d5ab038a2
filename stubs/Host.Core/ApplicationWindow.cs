// Stand-in for the host program: its application window, the form named "MsApplication" that dialogs place
// themselves by (Application.OpenForms["MsApplication"]) and that owns message boxes. The stand-in has no main window
// of its own, so it is made, without a frame, the first time a dialog needs it, and hidden at once: shown once, it counts
// among the open forms, its bounds still place the dialogs, and it covers nothing.
using System.Windows.Forms;

namespace Bentley.Internal.MicroStation
{
    public static class ApplicationWindow
    {
        private static Form s_window;

        public static Form Ensure ()
        {
            if (null == s_window || s_window.IsDisposed)
            {
                s_window = new Form ();
                s_window.Name = "MsApplication";
                s_window.Text = "MsApplication";
                s_window.FormBorderStyle = FormBorderStyle.None;
                s_window.ShowInTaskbar = false;
                s_window.StartPosition = FormStartPosition.Manual;
                s_window.SetBounds (0, 0, 800, 600);
                s_window.Show ();
                s_window.Hide ();
            }
            return s_window;
        }
    }
}
