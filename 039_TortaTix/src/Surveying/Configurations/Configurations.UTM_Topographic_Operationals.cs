/*
 * Holds a UTM reference point, a topographic reference point, a reference elevation and a rotation
 * angle. The constructors copy the coordinates and angle into new objects. The binary read and
 * write handle the base part and then these four fields, in one fixed order.
 */
using System.IO;
using TortaTix;
using SysaNix;
using TortaTix.Point;
using TortaTix.General;
using TortaTix.Surveying;
using TortaTix.Surveying.Coordinates;

namespace TortaTix.Surveying.Configurations
{
	public class CPParametersUTMxTopographic : CPNameable
	{
		public CPCoordinate UtmReferencePoint { get; set; }

		public CPCoordinate TopographicReferencePoint { get; set; }

		public double ElevationReference { get; set; }

		public CPAngle Rotation { get; set; }

		public CPParametersUTMxTopographic()
			:base ()
		{
			UtmReferencePoint = new CPCoordinate();
			TopographicReferencePoint = new CPCoordinate();
			// PositiveInfinity marks an unset elevation, as in the other configuration classes.
			ElevationReference = double.PositiveInfinity;
			Rotation = new CPAngle();
		}

		public CPParametersUTMxTopographic(CPCoordinate utm, CPCoordinate topog, double elevation, CPAngle rot)
			:base ()
		{
			UtmReferencePoint = new CPCoordinate(utm);
			TopographicReferencePoint = new CPCoordinate(topog);
			ElevationReference = elevation;
			Rotation = new CPAngle(rot);
		}

		/// <summary>
		/// Copies these four values into new objects, while the base part comes from the default
		/// base constructor rather than from param.
		/// </summary>
		public CPParametersUTMxTopographic(CPParametersUTMxTopographic param)
			:base ()
		{
			UtmReferencePoint = new CPCoordinate(param.UtmReferencePoint);
			TopographicReferencePoint = new CPCoordinate(param.TopographicReferencePoint);
			ElevationReference = param.ElevationReference;
			Rotation = new CPAngle(param.Rotation);
		}


		public override void SerializeIn(BinaryReader binStream)
		{
			base.SerializeIn (binStream);
			UtmReferencePoint.SerializeIn(binStream);
			TopographicReferencePoint.SerializeIn(binStream);
			ElevationReference = binStream.ReadDouble ();
			Rotation.SerializeIn(binStream);
		}

		public override void SerializeOut(BinaryWriter binStream)
		{
			base.SerializeOut (binStream);
			UtmReferencePoint.SerializeOut(binStream);
			TopographicReferencePoint.SerializeOut(binStream);
			binStream.Write(ElevationReference);
			Rotation.SerializeOut(binStream);
		}
	}
}
