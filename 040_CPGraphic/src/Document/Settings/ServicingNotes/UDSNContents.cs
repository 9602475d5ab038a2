namespace CPGraphic.Document.Settings.ServicingNotes
{
    /// <summary>
    /// Describes the possible types of service notes cell content.
    /// </summary>
    public enum UDSNContents
    {
        /// <summary>
        /// Unknown/invalid content
        /// </summary>
        None = -1,
        /// <summary>
        /// Point content
        /// </summary>
        Point,
        /// <summary>
        /// Stake Name content
        /// </summary>
        StakeName,
        /// <summary>
        /// Empty column content
        /// </summary>
        EmptyCol,
        /// <summary>
        /// Fixed text content
        /// </summary>
        FixedText,
        /// <summary>
        /// Stake Description content
        /// </summary>
        StakeDesc
    }
}
