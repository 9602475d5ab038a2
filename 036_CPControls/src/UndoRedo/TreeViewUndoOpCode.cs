namespace CPControls.UndoRedo
{
    /// <summary>
    /// Defines a tree view undo operation.
    /// </summary>
    public enum TreeViewUndoOpCode : int
    {
        /// <summary>
        /// None has no handler and throws when replayed.
        /// </summary>
        None = 0,
        OpCodeNodeAdded = 1,
        OpCodeNodeDeleted = 2,
        OpCodeNodeModified = 3
    }
}
