namespace CPControls
{
    /// <summary>
    /// Explicit values, probably stored by serialization, so do not renumber.
    /// </summary>
    public enum ControlReportType : int
    {
        Text = 0,
        Picture = 1,
        Line = 2
    }
}
