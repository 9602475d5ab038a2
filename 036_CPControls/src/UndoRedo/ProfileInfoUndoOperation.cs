namespace CPControls.UndoRedo
{
    /// <summary>
    /// Enumerated type for Profile Info
    /// </summary>
    public enum ProfileInfoUndoOperation : int
    {
        /// <summary>
        /// Undefined is -1, so the real operations start at 0.
        /// </summary>
        Undefined = -1,

        ///<summary>
        /// Info Item Added
        ///</summary>
        ProfileInfoAdded,

        ///<summary>
        /// Info Item Removed
        ///</summary>
        ProfileInfoDeleted,

        ///<summary>
        /// Info Item Modified
        ///</summary>
        ProfileInfoModified
    }
}
