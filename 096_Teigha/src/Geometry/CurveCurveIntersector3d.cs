/*
 * Declares a managed 3D curve-curve intersector over the native OdGeCurveCurveInt3d type, derived
 * from Entity3d. Beside the members of the 2D counterpart, it has overlap queries, and its Set
 * overloads take a plane normal. Every member shown throws Teigha.Runtime.Exception with
 * ErrorStatus.NotImplementedYet and the message "Unsupported class!", the static Create factory
 * included. As a result, no instance comes out of Create, and each call ends in that exception
 * rather than a result.
 */
namespace Teigha.Geometry
{
	using System;
	using Teigha.Runtime;

	[Wrapper("OdGeCurveCurveInt3d")]

	public sealed class CurveCurveIntersector3d : Entity3d
	{
		public void ChangeCurveOrder()
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		/// <summary>
		/// The pointer and autoDelete arguments are ignored; nothing is wrapped before the
		/// exception is raised.
		/// </summary>
		static public CurveCurveIntersector3d Create(IntPtr unmanagedPointer, bool autoDelete)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		public double[] GetIntersectionParameters(int intersection)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		public Point3d GetIntersectionPoint(int intersection)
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

		public Interval[] GetOverlapRanges(int overlap)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		public PointOnCurve3d GetPointOnCurve1(int intersection)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		public PointOnCurve3d GetPointOnCurve2(int intersection)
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
		/// OverlapCount and OverlapDirection throw like the rest, so overlap data cannot be read
		/// through this type.
		/// </summary>
		public int OverlapCount()
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		public bool OverlapDirection()
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		/// <summary>
		/// Every Set overload throws, whether or not ranges or a tolerance are given alongside the
		/// plane normal.
		/// </summary>
		public void Set(Curve3d curve1, Curve3d curve2, Interval range1, Interval range2, Vector3d planeNormal, Tolerance tolerance)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		public void Set(Curve3d curve1, Curve3d curve2, Interval range1, Interval range2, Vector3d planeNormal)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		public void Set(Curve3d curve1, Curve3d curve2, Vector3d planeNormal, Tolerance tolerance)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		public void Set(Curve3d curve1, Curve3d curve2, Vector3d planeNormal)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}
	}
}
