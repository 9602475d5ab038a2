/*
 * Enumeration of None, RadialShotsDescription and FieldbookName, where None is the zero default.
 */
namespace SysaNix
{
	public enum CreateLevelOptions
	{
		None,
		RadialShotsDescription,
		FieldbookName
	}
}
