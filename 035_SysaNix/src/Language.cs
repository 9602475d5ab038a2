namespace SysaNix
{
	/// <summary>
    /// Valid values for language setting
    /// </summary>
	public enum Language
	{
		/// <summary>
		/// User interface language; the order gives the stored integer values.
		/// </summary>
		English,
		Portugues,
		Espanol
	}
}
