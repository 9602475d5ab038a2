namespace SysaNix
{
	/// <summary>
    /// Valid values for angular unit
    /// </summary>
	public enum AngularUnit
	{
		/// <summary>
        /// Angular values are measured in degree
        /// </summary>
        Degree,
        /// <summary>
        /// Angular values are measured em gradian (gon)
        /// </summary>
		Grade
	}
}
