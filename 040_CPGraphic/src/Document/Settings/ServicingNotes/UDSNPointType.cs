namespace CPGraphic.Document.Settings.ServicingNotes
{
    /// <summary>
    /// Point type for a servicing note. None is minus one, so a zero default means Project rather
    /// than unknown.
    /// </summary>
    public enum UDSNPointType
    {
        /// <summary>
        /// Unknown point type
        /// </summary>
        None = -1,
        /// <summary>
        /// Project point (a grade, a plan or a PI)
        /// </summary>
        Project,
        /// <summary>
        /// Terrain point
        /// </summary>
        Terrain,
        /// <summary>
        /// Base line point
        /// </summary>
        BaseLine
    }
}
