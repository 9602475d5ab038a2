namespace CPControls
{
    /// <summary>
    /// Any is 0, so movement is not restricted by default.
    /// </summary>
    public enum ControlReportMoveDirection : int
    {
        Any = 0,

        ///<summary>
        /// Horizontal
        ///</summary>
        Horizontal,

        ///<summary>
        /// Vertical
        ///</summary>
        Vertical
    }
}
