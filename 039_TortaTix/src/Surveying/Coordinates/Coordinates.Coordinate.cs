/*
 * A named topographical point whose X, Y and Z are exposed as nullable values, with
 * PositiveInfinity in the underlying CPPoint3D mapped to null and back. It also carries a meridian
 * convergence and an optional reference object, both hidden from property grids. It writes itself
 * to a binary stream after its base data.
 */
using SysaNix;
using TortaTix.Georeferencing;
using TortaTix.Point;
using TortaTix.General;
using System.ComponentModel;
using System.IO;
using System;

namespace TortaTix.Surveying.Coordinates
{
	public class CPCoordinate : CPGeomNameableObject
	{
		#region Properties
		[Browsable(false)]
		public CPPoint3D Point { get; set; }

		public double? X
		{
			get
			{
				// A stored PositiveInfinity reads as null. Any other value, NaN or
				// NegativeInfinity included, passes through unchanged.
				return Point.X != double.PositiveInfinity ? Point.X : null;
			}
			set
			{
				// Setting null stores PositiveInfinity, so reading X after X = null gives null
				// again.
				Point.X = value == null ? double.PositiveInfinity :(double)value;
			}
		}

		public double? Y
		{
			get
			{
				return Point.Y != double.PositiveInfinity ? Point.Y : null;
			}
			set
			{
				Point.Y = value == null ? double.PositiveInfinity :(double)value;
			}
		}

		public double? Z
		{
			get
			{
				return Point.Z != double.PositiveInfinity ? Point.Z : null;
			}
			set
			{
				Point.Z = value == null ? double.PositiveInfinity :(double)value;
			}
		}

		[Browsable(false)]
		public double MeridianConvergence { get; set; }

		[Browsable(false)]
		public CPObject Reference { get; set; }
		#endregion

		#region Constructors and Destructors
		public CPCoordinate()
			: base(GeometricType.TopographicalPoint, "")
		{
			Point = new CPPoint3D();
			Reference = null;
			MeridianConvergence = double.PositiveInfinity;
		}

		public CPCoordinate(string name, string description, CPPoint3D point)
			: base(GeometricType.TopographicalPoint,name, description)
		{
			// The given point is kept by reference, not copied, so later edits to it show through
			// this coordinate.
			Point = point;
			Reference = null;
			MeridianConvergence = double.PositiveInfinity;
		}

		public CPCoordinate(string name, string description, double x, double y, double z)
			: base(GeometricType.TopographicalPoint,name, description)
		{
			Point = new CPPoint3D(x, y, z);
			Reference = null;
			MeridianConvergence = double.PositiveInfinity;
		}

		public CPCoordinate(CPCoordinate point):base(point)
		{
			Point = new CPPoint3D(point.Point);
			// Point is deep-copied, but Reference is the same object as the source's.
			Reference = point.Reference;
			MeridianConvergence = point.MeridianConvergence;
		}
		#endregion

		#region Methods
		public override string ToString()
		{
			return Name + ", " + Description + Point.X + ", " + Point.Y + ", " + Point.Z;
		}
		#endregion

		#region Serialize Methods
		public override void SerializeIn(BinaryReader binStream)
		{
			base.SerializeIn(binStream);
			// Point and MeridianConvergence are read only when the Version set by the base read
			// equals 1; for any other value both keep what they already held.
			if (Version == 1)
			{
				// A new point replaces the current one, so anything holding the old Point doesn't
				// see the loaded values.
				Point = new CPPoint3D();
				Point.SerializeIn (binStream);
				MeridianConvergence = binStream.ReadDouble ();
			}
		}

		public override void SerializeOut(BinaryWriter binStream)
		{
			base.SerializeOut (binStream);
			Point.SerializeOut (binStream);
			binStream.Write (MeridianConvergence);
		}
		#endregion
	}
}
