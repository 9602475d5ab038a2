namespace CPGraphic.Document.Settings
{
    /// <summary>
    /// Leader type for the label
    /// </summary>
    public enum LeaderLineType
    {
        /// <summary>
        /// No leader line - Attached to a single origin
        /// </summary>
        Horizontal,
        /// <summary>
        /// Leader line + attachment line
        /// </summary>
        Vertical
    }
}
