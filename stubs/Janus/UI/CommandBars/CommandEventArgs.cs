// Stand-in for the Janus command bars: the command that was clicked.
using System;

namespace Janus.Windows.UI.CommandBars
{
    public class CommandEventArgs : EventArgs
    {
        public CommandEventArgs(UICommand command)
        {
            this.Command = command;
        }

        public UICommand Command { get; private set; }
    }
}
