/*
 * Tree-node adapter for text elements that uses NavElement's behaviour unchanged.
 */
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.DesignExplorer.ElementExplorer
	{
	public class NavText : NavElement
		{
		public NavText(Element elementIn) : base (elementIn)
		{}
		}
	} // Bentley.DesignExplorer.ElementExplorer
