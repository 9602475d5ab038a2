/*
 * Models the fixed ends of a traverse: a start point and its reference, and a finish point and its
 * reference. Each is a CPTraverseStartFinishPoint pairing a 3D point with an azimuth. The outer
 * class's azimuth and point properties only forward to those four objects, so setting
 * StartToRefAzimuth changes StartRef.Azimuth and the reverse. Both classes copy deeply and
 * serialize their parts in a fixed order that SerializeIn must mirror. The point class also
 * reports whether a point or a reference holds enough data to use.
 */
using SysaNix;
using TortaTix.Point;
using TortaTix.Georeferencing;
using TortaTix.General;
using System.IO;
using System.Resources;
using System.ComponentModel;
using TortaTix.Surveying.GeoDatum;

namespace TortaTix.Surveying.Configurations
{
	// =============================================
	//
	// CPTraverseStartFinish
	//
	// =============================================

	public class CPTraverseStartFinish : CPNameable
	{
		#region Properties

		// -------------------------------
		//
		// Start
		//
		// -------------------------------
		public CPTraverseStartFinishPoint Start { get; set; }

		// -------------------------------
		//
		// Start Reference
		//
		// -------------------------------
		public CPTraverseStartFinishPoint StartRef { get; set; }

		// -------------------------------
		//
		// Start To Reference Azimuth
		//
		// -------------------------------
		public CPAzimuth StartToRefAzimuth
		{
			// Has no storage of its own; it reads and writes StartRef.Azimuth, so replacing
			// StartRef also changes what this returns.
			get{ return StartRef.Azimuth; }
			set{ StartRef.Azimuth = value; }
		}

		// -------------------------------
		//
		// Finish
		//
		// -------------------------------
		public CPTraverseStartFinishPoint Finish { get; set; }

		// -------------------------------
		//
		// Finish Reference
		//
		// -------------------------------
		public CPTraverseStartFinishPoint FinishRef { get; set; }

		// -------------------------------
		//
		// Finish To Reference Azimuth
		//
		// -------------------------------
		public CPAzimuth FinishToRefAzimuth
		{
			get{ return FinishRef.Azimuth; }
			set{ FinishRef.Azimuth = value; }
		}

		// -------------------------------
		//
		// Start Point
		//
		// -------------------------------
		public CPPoint3D StartPoint
		{
			// Forwards to Start.Point; the setter stores the given object, not a copy.
			get{ return Start.Point; }
			set{ Start.Point = value; }
		}

		// -------------------------------
		//
		// Finish Point
		//
		// -------------------------------
		public CPPoint3D FinishPoint
		{
			get{ return Finish.Point; }
			set{ Finish.Point = value; }
		}

		// -------------------------------
		//
		// Start Reference Point
		//
		// -------------------------------
		[Browsable(false)]
		public CPPoint3D StartReferencePoint
		{
			// Hidden from property grids by Browsable(false); it forwards to StartRef.Point.
			get{ return StartRef.Point; }
			set{ StartRef.Point = value; }
		}

		// -------------------------------
		//
		// Finish Reference Point
		//
		// -------------------------------
		[Browsable(false)]
		public CPPoint3D FinishReferencePoint
		{
			get{ return FinishRef.Point; }
			set{ FinishRef.Point = value; }
		}

		#endregion

		#region Constructors and Destructors

		// -------------------------------
		//
		// Default Constructor
		//
		// -------------------------------
		public CPTraverseStartFinish (string name = "no name", string descript = "no description")
			: base (name, descript)
		{
			// Each part gets placeholder text, but that constructor then clears Name, so all four
			// start with an empty name.
			Start          = new CPTraverseStartFinishPoint("no name","no description");
			StartRef       = new CPTraverseStartFinishPoint("no name","no description");
			Finish         = new CPTraverseStartFinishPoint("no name","no description");
			FinishRef      = new CPTraverseStartFinishPoint("no name","no description");
			// These assignments go through to StartRef and FinishRef, replacing the azimuths those
			// objects have just created with new default ones.
			StartToRefAzimuth  = new CPAzimuth();
			FinishToRefAzimuth = new CPAzimuth();
		}

		// -------------------------------
		//
		// Copy Constructor
		//
		// -------------------------------
		public CPTraverseStartFinish (CPTraverseStartFinish trvSF) : base (trvSF.Name, trvSF.Description)
		{
			// Every part goes through its copy constructor, so the new object shares no point or
			// azimuth with trvSF.
			Start          = new CPTraverseStartFinishPoint(trvSF.Start);
			StartRef       = new CPTraverseStartFinishPoint(trvSF.StartRef);
			Finish         = new CPTraverseStartFinishPoint(trvSF.Finish);
			FinishRef      = new CPTraverseStartFinishPoint(trvSF.FinishRef);
			// Through the forwarding property, this replaces the azimuth copied with StartRef by
			// another copy of the same source azimuth.
			StartToRefAzimuth  = new CPAzimuth(trvSF.StartToRefAzimuth);
			FinishToRefAzimuth = new CPAzimuth(trvSF.FinishToRefAzimuth);
		}
		#endregion

		/// <summary>
		/// Reads in exactly the order SerializeOut writes. The last two calls land in
		/// StartRef.Azimuth and FinishRef.Azimuth through the forwarding properties.
		/// </summary>
		public override void SerializeIn(BinaryReader binStream)
		{
			base.SerializeIn(binStream);
			Start.SerializeIn(binStream);
			StartRef.SerializeIn(binStream);
			Finish.SerializeIn(binStream);
			FinishRef.SerializeIn(binStream);
			StartToRefAzimuth.SerializeIn(binStream);
			FinishToRefAzimuth.SerializeIn(binStream);
		}

		public override void SerializeOut(BinaryWriter binStream)
		{
			base.SerializeOut (binStream);
			Start.SerializeOut(binStream);
			StartRef.SerializeOut(binStream);
			Finish.SerializeOut(binStream);
			FinishRef.SerializeOut(binStream);
			StartToRefAzimuth.SerializeOut(binStream);
			FinishToRefAzimuth.SerializeOut(binStream);
		}
	}

	// =============================================
	//
	// CPTraverseStartFinishPoint
	//
	// =============================================

	public class CPTraverseStartFinishPoint : CPNameable
	{
		#region Properties
		// -------------------------------
		//
		// Point
		//
		// -------------------------------
		public CPPoint3D Point { get; set; }

		// -------------------------------
		//
		// Azimuth
		//
		// -------------------------------
		public CPAzimuth Azimuth { get; set; }

		#endregion

		#region Constructors and Destructors

		// -------------------------------
		//
		// Default Constructor
		//
		// -------------------------------
		public CPTraverseStartFinishPoint (string name = "no name", string descript = "no description")
			: base (name, descript)
		{
			// Clears whatever name reached the base constructor, so only the description argument
			// is kept.
			Name  = "";
			Point = new CPPoint3D();
			Azimuth= new CPAzimuth();
		}

		// -------------------------------
		//
		// Constructor 2
		//
		// -------------------------------
		public CPTraverseStartFinishPoint (string name, CPPoint3D point, CPAzimuth azim)
			: base ()
		{
			// point and azim are stored as passed, so the caller and this object share them;
			// Description comes from the default base constructor.
			Name = name;
			Point = point;
			Azimuth = azim;
		}

		// -------------------------------
		//
		// Constructor 3
		//
		// -------------------------------
		public CPTraverseStartFinishPoint (string name, CPPoint3D point)
			: base ()
		{
			Name = name;
			Point = point;
			Azimuth= new CPAzimuth();
		}

		// -------------------------------
		//
		// Copy Constructor
		//
		// -------------------------------
		public CPTraverseStartFinishPoint (CPTraverseStartFinishPoint point)
			:base (point.Name, point.Description)
		{
			// Deep copy: new point and azimuth objects are built from the source's.
			Point = new CPPoint3D (point.Point);
			Azimuth = new CPAzimuth(point.Azimuth);
		}

		#endregion

		#region Methods
		/// <summary>
		/// Only X and Y are compared with the PositiveInfinity marker; Z plays no part, so a point
		/// with unknown elevation still counts as valid.
		/// </summary>
		public bool PointIsValid()
		{
			return (Point.X != double.PositiveInfinity) && (Point.Y != double.PositiveInfinity);
		}

		public bool ReferenceIsValid()
		{
			// A reference counts as usable with planar coordinates or, failing those, a valid
			// azimuth; X = PositiveInfinity with a valid azimuth still gives true.
			return ((Point.X != double.PositiveInfinity) && (Point.Y != double.PositiveInfinity)) ||
				(Azimuth.IsValid());
		}
		#endregion

		#region Serialize Methods
		public override void SerializeIn(BinaryReader binStream)
		{
			base.SerializeIn (binStream);
			// Name is read after the base data, matching the Write(Name) that SerializeOut places
			// at the same point, so the two must change together.
			Name = binStream.ReadString ();
			Point.SerializeIn(binStream);
			Azimuth.SerializeIn(binStream);
		}

		public override void SerializeOut(BinaryWriter binStream)
		{
			base.SerializeOut (binStream);
			binStream.Write(Name);
			Point.SerializeOut(binStream);
			Azimuth.SerializeOut(binStream);
		}
		#endregion
	}
}
