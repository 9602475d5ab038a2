namespace SysaNix
{
	/// <summary>
    /// Valid values for point position
    /// </summary>
	public enum PointPosition
	{
		/// <summary>
		/// Side of a reference line a point lies on, or Aligned.
		/// </summary>
		Aligned,
		Left,
		Right
	}
}
