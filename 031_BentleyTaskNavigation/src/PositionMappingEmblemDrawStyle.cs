namespace Bentley.TaskNavigation
    {
    /// <summary>
    /// Specify how the PositionMapping Emblem will be drawn.
    /// </summary>
    public enum PositionMappingEmblemDrawStyle
        {
        /// <summary>
        /// Draw the Emblem beside the text.
        /// </summary>
        BesideText,

        /// <summary>
        /// Draw the Emblem as an overlay onto the Icon.
        /// </summary>
        OverlayIcon,

        /// <summary>
        /// Don't draw the emblem at all.
        /// </summary>
        None
        }
    }
