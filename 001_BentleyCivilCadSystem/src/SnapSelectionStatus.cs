namespace Bentley.Civil.CadSystem 
{
    /// <summary>
    /// Status of a particular snap selection.
    /// </summary>
    public enum SnapSelectionStatus
    {
        /// <summary>
        /// Accept the snap descriptor
        /// </summary>
        Accept,
        /// <summary>
        /// Reject the snap descriptor.  No graphic is drawn to screen.
        /// </summary>
        Reject,
        /// <summary>
        /// The snap descriptor should perform a graphic modification first.
        /// </summary>
        Modify
    };

}
