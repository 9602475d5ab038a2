namespace SysaNix
{
	/// <summary>
    /// Valid values for angle measuring system
    /// </summary>
	public enum AngularSystem
	{
		/// <summary>
        /// Angles are measured from north, clockwise
        /// </summary>
        Azimuth,
        /// <summary>
        /// Angles are measured from east, counter-clockwise
        /// </summary>
		Polar
	}
}
