// Stand-in for the Janus ribbon: the event data of a ribbon command (the shell's key-in handlers
// take it; key-ins pass none).
using System;

namespace Janus.Windows.Ribbon
{
    public class CommandEventArgs : EventArgs
    {
    }
}
