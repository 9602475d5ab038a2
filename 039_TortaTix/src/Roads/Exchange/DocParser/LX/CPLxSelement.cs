/*
 * Abstract base for section elements read from LandXML; its static Parse accepts any element and
 * returns null in every case.
 */
using System.Xml;

namespace TortaTix.Roads.Exchange.DocParser.LX
{
	abstract class CPLxSElement : CPLxElement
	{
		#region protected constructors

		protected CPLxSElement(XmlElement element)
			: base(element)
		{
		}

		#endregion protected constructors

		#region public methods

		public static CPLxHElement Parse(XmlElement element)
		{
			return null;
		}

		#endregion public methods
	}
}
