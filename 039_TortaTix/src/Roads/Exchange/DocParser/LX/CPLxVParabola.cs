/*
 * Vertical parabolic curve read from a ParaCurve element, which supplies only its length and PVI
 * point. The parser must set InitialPoint before calling CalculateParameters. That method places
 * the end one length further along and takes the start and end gradients as tangents of the angles
 * CPAngle gives from each end point to the PVI.
 */
using System;
using System.Xml;
using TortaTix.General;
using TortaTix.Point;

namespace TortaTix.Roads.Exchange.DocParser.LX
{
	class CPLxVParabola : CPLxVElement
	{
		#region public properties

		public double EndGradient { get; protected set; }

		public CPPoint2D PVI { get; protected set; }

		public double StartGradient { get; protected set; }

		#endregion public properties

		#region public constructors

		public CPLxVParabola(XmlElement element)
			: base(element)
		{
			this.PVI = new CPPoint2D();
		}

		#endregion public constructors

		#region public methods

		public void CalculateParameters()
		{
			// Only X is moved; for example, a start at X 100 with length 80 puts the end at X 180.
			FinalPoint.X = InitialPoint.X + this.Length;

			CPAngle a1 = new CPAngle(InitialPoint, PVI);
			CPAngle a2 = new CPAngle(FinalPoint, PVI);

			this.StartGradient = Math.Tan(a1.Radian);
			this.EndGradient = Math.Tan(a2.Radian);
		}

		#endregion public methods

		#region protected methods

		protected override void Parse()
		{
			this.Length = GetDoubleValue(this.Element, "length");
			this.PVI = GetPoint2DValue(this.Element);
		}

		#endregion protected methods
	}
}
