namespace CPControls.UndoRedo
{
    /// <summary>
    /// Defines a survey session undo operation.
    /// </summary>
    public enum SurveySessionUndoOpCode : int
    {
        /// <summary>
        /// None falls to the default branch and throws when replayed.
        /// </summary>
        None = 0,
        OpCodeStationAdded = 1,
        OpCodeStationDeleted = 2,
        OpCodeStationModified = 3
    }
}
