namespace CPControls
{
    /// <summary>
    /// Defines the report section to be drawn
    /// </summary>
    public enum ControlReportSection : int
    {
        /// <summary>
        /// Explicit values keep the stored section stable.
        /// </summary>
        Header = 0,
        Footer = 1
    }
}
