namespace CPControls
{
    /// <summary>
    /// Defines text alignment in a Report Header/Footer
    /// </summary>
    public enum ControlReportAlignment : int
    {
        /// <summary>
        /// Values are implicit 0, 1, 2, so reordering would change stored values.
        /// </summary>
        Left,
        Center,
        Right
    }
}
