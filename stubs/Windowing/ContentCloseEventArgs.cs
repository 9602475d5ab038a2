// Stand-in for the host's docking windows: a panel about to close; DoNotClose keeps it open.
using System;

namespace Bentley.Windowing
{
    public class ContentCloseEventArgs : EventArgs
    {
        public ContentCloseEventArgs (bool userAction)
        {
            UserAction = userAction;
        }

        public ContentCloseAction CloseAction { get; set; }

        /// <summary>True when the user closes the panel, false when code does.</summary>
        public bool UserAction { get; private set; }
    }

    public delegate void ContentCloseEventHandler (object sender, ContentCloseEventArgs e);
}
