/*
 * Single PVI point read from a PVI element into StartPoint. The parser pairs consecutive PVIs into
 * grades, and a PVI left unpaired builds no curve.
 */
using System.Xml;
using TortaTix.Point;

namespace TortaTix.Roads.Exchange.DocParser.LX
{
	class CPLxVPointIntersection : CPLxVElement
	{
		#region public properties

		public CPPoint2D StartPoint { get; protected set; }

		#endregion public properties

		#region public constructors

		public CPLxVPointIntersection(XmlElement element)
			: base(element)
		{
			this.StartPoint = new CPPoint2D();
		}

		#endregion public constructors

		#region protected methods

		protected override void Parse()
		{
			this.StartPoint = GetPoint2DValue(this.Element);
		}

		#endregion protected methods
	}
}
