// Stand-in for the Janus controls: a column being resized by the user.
using System.ComponentModel;

namespace Janus.Windows.GridEX
{
    public class SizingColumnEventArgs : CancelEventArgs
    {
        public GridEXColumn Column { get; private set; }

        public int NewWidth { get; set; }

        public SizingColumnEventArgs (GridEXColumn column, int newWidth)
        {
            Column = column;
            NewWidth = newWidth;
        }
    }
}
