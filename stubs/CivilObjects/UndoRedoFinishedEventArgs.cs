// Stand-in for the civil object library: raised when an undo or redo has finished.
using System;

namespace Bentley.Civil.Objects
{
    public class UndoRedoFinishedEventArgs : EventArgs
    {
    }
}
