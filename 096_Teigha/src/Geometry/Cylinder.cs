/*
 * Wraps the native cylinder surface; Create forwards the pointer and autoDelete to the Surface
 * base. IntersectWith and IsClosed without a tolerance pass Tolerance.Global to their
 * tolerance-taking overloads. GetHeightAt throws NotImplementedYet.
 */
namespace Teigha.Geometry
{
	using System;
	using Teigha.Runtime;

	/// <summary>
	/// Represents a cylinder.
	/// </summary>

	[Wrapper("OdGeCylinder")]

	public sealed partial class Cylinder : Surface
	{
		internal unsafe OdGeCylinder* GetImpObj()
		{
			return (OdGeCylinder*)UnmanagedObject.ToPointer();
		}

		private Cylinder(IntPtr unmanagedPointer, bool autoDelete)
			: base(unmanagedPointer, autoDelete)
		{
		}

		static public Cylinder Create(IntPtr unmanagedPointer, bool autoDelete)
		{
			return new Cylinder(unmanagedPointer, autoDelete);
		}

		public double GetHeightAt(double parameter)
		{
			throw new Teigha.Runtime.Exception(Teigha.Runtime.ErrorStatus.NotImplementedYet);
		}

		public Point3d[] IntersectWith(LinearEntity3d linearEntity)
		{
			Tolerance t = Tolerance.Global;
			return IntersectWith(linearEntity, t);
		}

		public bool IsClosed()
		{
			Tolerance t = Tolerance.Global;
			return IsClosed(t);
		}
	}
}
