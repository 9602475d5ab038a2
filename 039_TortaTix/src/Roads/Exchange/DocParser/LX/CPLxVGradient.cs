/*
 * Straight vertical grade built from two points rather than read from XML, so it has no element
 * and its Parse does nothing; its length is the horizontal distance between the two points.
 */
using TortaTix.General;
using TortaTix.Point;

namespace TortaTix.Roads.Exchange.DocParser.LX
{
	class CPLxVGradient : CPLxVElement
	{
		#region public constructors

		public CPLxVGradient(CPLxVPointIntersection startPIV, CPLxVPointIntersection endPIV)
			: this(startPIV.StartPoint, endPIV.StartPoint)
		{
		}

		public CPLxVGradient(CPPoint2D startPoint, CPPoint2D endPoint)
			: base(null)
		{
			this.InitialPoint = new CPPoint2D(startPoint, GeometricType.Point2D);
			this.FinalPoint = new CPPoint2D(endPoint, GeometricType.Point2D);

			// For example, points at X 120 and X 300 give a length of 180.
			this.Length = this.FinalPoint.X - this.InitialPoint.X;
		}

		#endregion public constructors

		#region protected methods

		protected override void Parse()
		{
			return;
		}

		#endregion protected methods
	}
}
