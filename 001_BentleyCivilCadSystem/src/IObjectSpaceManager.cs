/*
 * Exposes the current object space and two events: one for changes to the object space, and one
 * raised when undo or redo finishes, carrying UndoRedoFinishedEventArgs.
 */
using System;
using Bentley.Civil.Objects;

namespace Bentley.Civil.CadSystem
    {
    ///----------------------------------------------------------------------------------
    ///<summary> Interface to manage Object Space </summary>
    ///----------------------------------------------------------------------------------
    public interface IObjectSpaceManager
        {
        IObjectSpace ObjectSpace
            {
            get;
            }

        // observer versions
        event ObjectSpaceChangeEventHandler ObjectSpaceChangeEvent;
        event EventHandler<UndoRedoFinishedEventArgs> UndoRedoFinished;
        }
    }
