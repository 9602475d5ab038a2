/*
 * Tells the undo handlers which way to apply an action: Undo is 0, Redo is 1.
 */
namespace CPControls.UndoRedo
{
    public enum ActionType : int
    {
        Undo = 0,
        Redo = 1
    }
}
