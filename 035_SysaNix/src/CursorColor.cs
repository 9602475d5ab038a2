namespace SysaNix
{
	/// <summary>
    /// Valid values for cursor color
    /// </summary>
	public enum CursorColor
	{
        /// <summary>
        /// Default leaves the cursor colour to the application instead of fixing one.
        /// </summary>
        Default,
		White,
		LightGray,
		DarkGray,
		Black     
	}
}
