/*
 * Undo kinds numbered 0 to 3, with None as the zero default.
 */
namespace Bentley.topoGRAPH.Dialogs.UndoRedo {
    public enum UndoType {
        None = 0,
        Basic = 1,
        Grid = 2,
        PropertyGrid = 3,
    }
}
