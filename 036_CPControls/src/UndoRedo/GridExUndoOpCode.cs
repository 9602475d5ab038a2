namespace CPControls.UndoRedo
{
    /// <summary>
    /// Defines the undo operation to perform.
    /// </summary>
    /// <remarks>If the operation involves more than one control, those controls should to be determined in the undo procedure by using 'TrackedObject' member</remarks>
    public enum GridExUndoOpCode : int
    {
        /// <summary>
        /// None is never replayed; the grid manager throws for it.
        /// </summary>
        None = 0,
        OpCodeRowAdded = 1,
        OpCodeRowDeleted = 2,
        OpCodeCellModified = 3
    }
}
