namespace Bentley.Rules.UI
    {
    /// <summary>
    /// Enumeration used for determining if parameters have been
    /// added as the rule statements have been changed in the 
    /// rule editor UI.
    /// </summary>
    public enum ChangeStatus : int
        {
        /// <summary>
        /// Element is new
        /// </summary>
        New,
        /// <summary>
        /// Element was deleted
        /// </summary>
        Deleted,
        /// <summary>
        /// Element was changed
        /// </summary>
        Changed,
        /// <summary>
        /// Element remained the same
        /// </summary>
        Unchanged
    }
}
