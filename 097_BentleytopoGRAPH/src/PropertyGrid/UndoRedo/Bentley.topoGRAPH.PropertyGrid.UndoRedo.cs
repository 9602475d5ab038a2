/*
 * Property-grid undo codes: None at 0 and OpCodePropertyModified at 1.
 */
namespace Bentley.topoGRAPH.PropertyGrid.UndoRedo {
    public enum PropertyGridUndoOpCode {
        None = 0,
        OpCodePropertyModified = 1,
    }
}
