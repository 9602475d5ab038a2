namespace SysaNix
{
	/// <summary>
    /// Valid values for axis identification
    /// </summary>
	public enum AxisId
	{
		/// <summary>
        /// X axis
        /// </summary>
        xAxis,
        /// <summary>
        /// Y axis
        /// </summary>
		yAxis,
        /// <summary>
        /// Z axis
        /// </summary>
		zAxis
	}
}
