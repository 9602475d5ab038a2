/*
 * Numeric codes; ERROR is cast to int as an output message level.
 */
namespace Bentley.TabBasedModels
{
    public enum Constants 
	{
		#region generic
		ERROR = 1,
		#endregion
	}
}
