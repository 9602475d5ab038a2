namespace CPGraphic.Document.Settings
{
    /// <summary>
    /// Describes the type of frame in the horizontal plane
    /// </summary>
    public enum FrameSuperElevationType
    {
        /// <summary>
        /// Frame that displays through elevations and superelevations
        /// </summary>
        Transversal,
        /// <summary>
        /// Frame that displays ID, elevations, and grades
        /// </summary>
        Longitudinal
    }
}
