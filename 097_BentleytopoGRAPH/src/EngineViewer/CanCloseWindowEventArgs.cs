/*
 * Carries a window-close request's Cancel flag, which handlers may set, and a UserAction flag;
 * both start false.
 */
namespace Bentley.topoGRAPH.EngineViewer
{
    public class CanCloseWindowEventArgs
    {
        public bool Cancel { get; set; }
        public bool UserAction { get; set; }

        public CanCloseWindowEventArgs()
        {
            this.Cancel = false;
            this.UserAction = false;
        }
    }
}
