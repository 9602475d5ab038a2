/*
 * A sealed class whose only member is an empty public constructor, so creating one stores no
 * state.
 */
namespace Syrofen.PrintPreparation
{
	public sealed class PrintPrepApi
	{
		/*---------------------------------------------------------------------
		type: constructor
		desc: Initializes class
		---------------------------------------------------------------------*/
		public PrintPrepApi ()
		{
		}
	}
}
