/*
 * Names the stages of an object's change: about to be destroyed, destroyed, created, modified.
 */
namespace Bentley.Civil
{
	public enum ModificationType
	{
		BeforeDestroyed,
		Destroyed,
		Created,
		Modified,
	}
}
