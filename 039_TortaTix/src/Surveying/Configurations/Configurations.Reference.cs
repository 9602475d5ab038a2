/*
 * Describes a georeferencing frame: a datum, north/south and east/west hemispheres, and a central
 * meridian angle. A frame can be built with defaults (southern, west), deep-copied, or filled by
 * looking up a datum by name in a CPDatumCollection. The static checks test whether a meridian's
 * whole degrees fit the 3, 9, 15 ... pattern. Binary read and write keep one field order.
 */
using System;
using System.ComponentModel;
using System.IO;
using SysaNix;
using TortaTix.Surveying;
using TortaTix.General;
using TortaTix.Point;
using TortaTix.Surveying.GeoDatum;
using TortaTix.Georeferencing;

namespace TortaTix.Surveying.Configurations
{
	public class CPGeoReferenceFrame : CPNameable
	{
		public CPDatum Datum { get; set; }

		public Hemisphere NSHemisphere { get; set; }

		public EWHemisphere EWHemisphere { get; set; }

		public CPAngle CentralMeridian { get; set; }

		public CPGeoReferenceFrame()
			: base ()
		{
			Datum = new CPDatum();
			NSHemisphere = Hemisphere.Southern;
			EWHemisphere = EWHemisphere.West;
			CentralMeridian = new CPAngle();
			CentralMeridian.AcceptSign = true;
		}

		public CPGeoReferenceFrame(CPGeoReferenceFrame rfr)
			: base (rfr.Name,rfr.Description)
		{
			Datum = new CPDatum (rfr.Datum);
			NSHemisphere = rfr.NSHemisphere;
			EWHemisphere = rfr.EWHemisphere;
			CentralMeridian = new CPAngle(rfr.CentralMeridian);
		}

		/// <summary>
		/// If no datum in the collection matches datumName, Datum keeps a default datum.
		/// </summary>
		public CPGeoReferenceFrame(CPDatumCollection datums, string datumName, double centralMeridian, Hemisphere nsHemisphere, EWHemisphere ewHemisphere)
			: base ()
		{
			Datum = new CPDatum();
			// Linear search by exact, case-sensitive name; the first match is copied and any later
			// duplicates are ignored.
			for(int j=0;j<datums.Count;j++)
				if(datums[j].Name == datumName)
				{
					Datum = new CPDatum(datums[j]);
					break;
				}
			NSHemisphere = nsHemisphere;
			EWHemisphere = ewHemisphere;
			// The double is passed through CPAngle.GmsToRadian before the angle is built, so
			// callers supply it in the form that method expects.
			CentralMeridian = new CPAngle(CPAngle.GmsToRadian(centralMeridian));
		}

		public static bool ValidateCentralMeridian(CPAngle cm)
		{
			// Uses the absolute whole degrees, so the sign and fraction are dropped: -45.5 degrees
			// is checked as 45.
			return ValidateCentralMeridian(System.Math.Abs((int)cm.Degree));
		}

		public static bool ValidateCentralMeridian(int nDegrees)
		{
			// True when the degrees are 3 more than a multiple of 6: 45 gives 48 % 6 = 0, so true;
			// 44 gives 47 % 6 = 5, so false.
			return ((nDegrees+3) % 6) == 0;
		}

		public override void SerializeIn(BinaryReader binStream)
		{
			base.SerializeIn (binStream);
			Datum.SerializeIn(binStream);
			NSHemisphere = (Hemisphere)binStream.ReadInt32();
			EWHemisphere = (EWHemisphere)binStream.ReadInt32();
			CentralMeridian.SerializeIn(binStream);
		}
		
		public override void SerializeOut(BinaryWriter binStream)
		{
			base.SerializeOut (binStream);
			Datum.SerializeOut(binStream);
			binStream.Write((int)NSHemisphere);
			binStream.Write((int)EWHemisphere);
			CentralMeridian.SerializeOut(binStream);
		}
	}
}
