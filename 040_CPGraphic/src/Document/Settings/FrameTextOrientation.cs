namespace CPGraphic.Document.Settings
{
    /// <summary>
    /// Describes the orientation of those labels which are part of the vertical frames
    /// </summary>
    public enum FrameTextOrientation
    {
        /// <summary>
        /// Horizontal is the default value zero.
        /// </summary>
        Horizontal,
        Vertical
    }
}
