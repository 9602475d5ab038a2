namespace SysaNix
{
	/// <summary>
    /// Valid values for Axis order notations
    /// </summary>
	public enum AxisNotation
	{
        /// <summary>
        /// North first, followed by East and Elevation 
        /// </summary>
        NEC, 
        /// <summary>
        /// X first followed by Y and Z, as in Cartesian coordinates
        /// </summary>
		XYZ
	}
}
