/*
 * Holds curve-boundary data and wraps the native curve boundary type for managed callers.
 * CurveBoundaryData is a value carrying parallel 3D and 2D curve arrays, an element count and two
 * orientation flags. CurveBoundary's write-only Contour property unpacks those fields and hands
 * them to Set. Position3d, and the DegeneratePosition and DegenerateCurve getters, throw
 * Teigha.Runtime.Exception with NotImplementedYet on every use.
 */
namespace Teigha.Geometry
{
	using System;
	using Teigha.Runtime;

	/// <summary>
	/// Fields are internal, so only this assembly fills them. A default value holds null arrays, a
	/// zero count and false flags.
	/// </summary>
	public struct CurveBoundaryData
	{
		internal Curve2d[] curve2ds;
		internal Entity3d[] curve3ds;
		internal int numElements;
		internal bool orientation2d;
		internal bool orientation3d;

		public override bool Equals(object obj)
		{
			// Any other type, null included, yields false rather than an exception.
			if (obj is CurveBoundaryData)
			{
				CurveBoundaryData cbd = (CurveBoundaryData)obj;
				return IsEqualTo(cbd);
			}
			return false;
		}

		/// <summary>
		/// Returns the stored array itself, not a copy, so writes by the caller change this value's
		/// data.
		/// </summary>
		public Curve2d[] GetCurve2ds()
		{
			return this.curve2ds;
		}

		public Entity3d[] GetCurve3ds()
		{
			return this.curve3ds;
		}

		public bool IsEqualTo(CurveBoundaryData a)
		{
			// C# == on arrays compares references, so two values built from separate arrays
			// holding equal curves compare unequal. numElements takes no part in the result.
			return (((this.orientation3d == a.orientation3d) && (this.orientation2d == a.orientation2d)) && (this.curve3ds == a.curve3ds)) && (this.curve2ds == a.curve2ds);
		}

		public static bool operator ==(CurveBoundaryData a, CurveBoundaryData b)
		{
			return a.IsEqualTo(b);
		}

		public static bool operator !=(CurveBoundaryData a, CurveBoundaryData b)
		{
			return !a.IsEqualTo(b);
		}

		public bool Orientation2d
		{
			get
			{
				return this.orientation2d;
			}
		}

		public bool Orientation3d
		{
			get
			{
				return this.orientation3d;
			}
		}
	}

	[Wrapper("OdGePosition3d")]
	public class Position3d
	{
		public Position3d(double x, double y, double z)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		private Position3d(IntPtr unmanagedPointer, bool autoDelete)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		public Position3d(Point3d point)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		public Position3d()
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		static public Position3d Create(IntPtr unmanagedPointer, bool autoDelete)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		internal unsafe OdGePosition3d* GetImpObj()
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		public void Set(double x, double y, double z)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

		public void Set(Point3d point)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported class!");
		}

	}

	/// <summary>
	/// Represents a curve boundary in space.
	/// </summary>

	[Wrapper("OdGeCurveBoundary")]
	public sealed partial class CurveBoundary : Teigha.Runtime.DisposableWrapper, System.ICloneable
	{
		internal unsafe OdGeCurveBoundary* GetImpObj()
		{
			// Reinterprets the wrapper's stored pointer as the native boundary type; no check is
			// made that it points to one.
			return (OdGeCurveBoundary*)UnmanagedObject.ToPointer();
		}

		protected CurveBoundary(IntPtr unmanagedPointer, bool autoDelete)
			: base(unmanagedPointer, autoDelete)
		{
		}

		/// <summary>
		/// Wraps an existing native pointer; autoDelete is handed on unchanged to
		/// DisposableWrapper.
		/// </summary>
		static internal CurveBoundary Create(IntPtr unmanagedPointer, bool autoDelete)
		{
			return new CurveBoundary(unmanagedPointer, autoDelete);
		}

		public Position3d DegeneratePosition
		{
			get
			{
				throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported method!");
			}
		}

		public Curve2d DegenerateCurve
		{
			get
			{
				throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet, "Unsupported method!");
			}
		}

		public CurveBoundaryData Contour
		{
			// The property has no getter, so the contour can be set here but not read back through
			// it.
			set
			{
				// The orientations are passed in the same order as the curve arrays: 3D first, then
				// 2D.
				bool orienation3d = value.orientation3d;
				bool orientation2d = value.orientation2d;
				Set(value.numElements, value.curve3ds, value.curve2ds, orienation3d, orientation2d);
			}
		}

	}
}
