namespace SysaNix
{
	/// <summary>
    /// Valid values for area notation units
    /// </summary>
	public enum AreaNotation
	{
		/// <summary>
        /// Area displayed in square meters
        /// </summary>
        SquareMeters,
        /// <summary>
        /// Area displayed in square kilometers
        /// </summary>
		SquareKms,
        /// <summary>
        /// Area displayed in acres
        /// </summary>
		Acres
	}
}
