namespace SysaNix
{
	/// <summary>
    /// Valid values for Tag types
    /// </summary>
	public enum TagType
	{
		/// <summary>
		/// Kind of object held in a tag; Unknown is the default.
		/// </summary>
		Unknown,
		Graphic,
		Geometric,
		GraphDoc
	}
}
