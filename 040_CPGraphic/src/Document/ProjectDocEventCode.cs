namespace CPGraphic.Document
{
    /// <summary>
    /// Event codes
    /// </summary>
    public enum ProjectDocEventCode
    {
        /// <summary>
        /// Indicates that the event was raised by the graphic document associated with this project document
        /// </summary>
        GraphDocEvent,
        /// <summary>
        /// Indicates that the event was raised by the project document itselft
        /// </summary>
        ProjectDocEvent
    }
}
