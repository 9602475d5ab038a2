namespace CPGraphic.Document.Settings.ServicingNotes
{
    /// <summary>
    /// Cell text alignment. None is minus one, so a zero default means Left, unlike
    /// GraphLabelHorizAlignment where zero is Center.
    /// </summary>
    public enum UDSNHorizAlign
    {
        /// <summary>
        /// Unknown
        /// </summary>
        None = -1,
        /// <summary>
        /// Left alignment
        /// </summary>
        Left,
        /// <summary>
        /// Center Alignment
        /// </summary>
        Center,
        /// <summary>
        /// Right Alignment
        /// </summary>
        Right
    }
}
