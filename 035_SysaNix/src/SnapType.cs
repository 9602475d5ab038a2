namespace SysaNix
{
	/// <summary>
    /// Valid values Snap Types
    /// </summary>
	public enum SnapType
	{
		/// <summary>
		/// Snap mode for picking geometry; None disables snapping altogether.
		/// </summary>
		None,
		Point,
		Vertex,
		Center,
		Middle,
		Perpendicular,
		RoadCenter
	}
}
