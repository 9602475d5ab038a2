/*
 * Vertical circular curve read from a CircCurve element. It reuses the parabola parsing for length
 * and PVI, and adds a radius that stays infinite until Parse reads the radius value.
 */
using System.Xml;

namespace TortaTix.Roads.Exchange.DocParser.LX
{
	class CPLxVCircular : CPLxVParabola
	{
		#region public properties

		public double Radius { get; protected set; }

		#endregion public properties

		#region public constructors

		public CPLxVCircular(XmlElement element)
			: base(element)
		{
			this.Radius = double.PositiveInfinity;
		}

		#endregion public constructors

		#region protected methods

		protected override void Parse()
		{
			base.Parse();
			this.Radius = GetDoubleValue(this.Element, "radius");
		}

		#endregion protected methods
	}
}
