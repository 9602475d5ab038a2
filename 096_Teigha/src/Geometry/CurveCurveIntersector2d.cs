/*
 * Declares a managed 2D curve-curve intersector over the native OdGeCurveCurveInt2d type, derived
 * from Entity2d. Every member shown throws Teigha.Runtime.Exception with
 * ErrorStatus.NotImplementedYet and the message "Unsupported class!". This includes the static
 * Create factory, GetImpObj, the query methods and the four Set overloads. As a result, no
 * instance comes out of Create, and every call on this type ends in that exception instead of a
 * result.
 */
namespace Teigha.Geometry
{
	using System;
	using Teigha.Runtime;

	/// <summary>
	/// Represents an object that intersects two-dimensional curves.
	/// </summary>

	[Wrapper("OdGeCurveCurveInt2d")]

	public sealed class CurveCurveIntersector2d : Entity2d
	{
		public void ChangeCurveOrder()
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		/// <summary>
		/// Unlike the other wrappers' Create, this one never wraps the pointer it is given; both
		/// arguments are ignored.
		/// </summary>
		static public CurveCurveIntersector2d Create(IntPtr unmanagedPointer, bool autoDelete)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		internal unsafe OdGeCurveCurveInt2d* GetImpObj()
		{
			// Because GetImpObj throws too, internal code cannot reach a native pointer through
			// this type.
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		public double[] GetIntersectionParameters(int intersection)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		public Point2d GetIntersectionPoint(int number)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		public double GetIntersectionPointTolerance(int intersection)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		public Interval[] GetIntersectionRanges()
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		public Interval[] GetOverlapRanges(int overlapNumber)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		public PointOnCurve2d GetPointOnCurve1(int intersection)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		public PointOnCurve2d GetPointOnCurve2(int intersection)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		public bool IsTangential(int intersection)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		public bool IsTransversal(int intersection)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		public void OrderWithRegardsTo1()
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		public void OrderWithRegardsTo2()
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		/// <summary>
		/// The shorter Set overloads throw the same way, so no combination of ranges or tolerance
		/// gets past this point.
		/// </summary>
		public void Set(Curve2d curve1, Curve2d curve2, Interval range1, Interval range2, Tolerance tolerance)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		public void Set(Curve2d curve1, Curve2d curve2, Interval range1, Interval range2)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		public void Set(Curve2d curve1, Curve2d curve2, Tolerance tolerance)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		public void Set(Curve2d curve1, Curve2d curve2)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}
	}
}
