namespace SysaNix
{
    /// <summary>
    /// Valid values for angular identification
    /// </summary>
	public enum AngularId
	{
		/// <summary>
        /// Variable dimension angle
        /// </summary>
        Variable,
        /// <summary>
        /// Fixed dimension angle
        /// </summary>
		Fixed
	}
}
