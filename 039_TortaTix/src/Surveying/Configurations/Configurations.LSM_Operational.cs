/*
 * Holds named settings: horizontal and vertical angle SD values, distance SD in Mm and Ppm parts,
 * a UseEquipmentSD flag, a minimum reading count, a minimum correction and an iteration cap. It is
 * copied field by field and written to and read from a binary stream in one fixed order.
 */
using System.IO;
using SysaNix;

namespace TortaTix.Surveying.Configurations
{
	public class CPParametersLSM : CPNameable
	{
		public double HorizontalAngleSD { get; set; }

		public double VerticalAngleSD { get; set; }

		public double DistanceSDMm { get; set; }

		public double DistanceSDPpm { get; set; }

		public bool UseEquipmentSD { get; set; }

		public int MinimumReadingForSD { get; set; }

		public double MinimumCorrection { get; set; }

		public int MaximumIteration { get; set; }

		public CPParametersLSM(string name="no name", string descript="no description")
			:base (name, descript)
		{
			// Only the iteration cap gets a default here. The SD values, MinimumReadingForSD and
			// MinimumCorrection start at 0 and UseEquipmentSD at false, unlike the
			// PositiveInfinity defaults of the other parameter classes.
			MaximumIteration = 999999;
		}

		public CPParametersLSM(CPParametersLSM lsm)
			:base (lsm.Name,lsm.Description)
		{
			HorizontalAngleSD = lsm.HorizontalAngleSD;
			VerticalAngleSD = lsm.VerticalAngleSD;
			DistanceSDMm = lsm.DistanceSDMm;
			DistanceSDPpm = lsm.DistanceSDPpm;
			UseEquipmentSD = lsm.UseEquipmentSD;
			MinimumReadingForSD = lsm.MinimumReadingForSD;
			MinimumCorrection = lsm.MinimumCorrection;
			MaximumIteration = lsm.MaximumIteration;
		}

		/// <summary>
		/// Each field is read with the reader call that matches its type, in the order SerializeOut
		/// writes it. A bool takes one byte and an int four, so changing a type on either side
		/// misaligns everything after it.
		/// </summary>
		public override void SerializeIn(BinaryReader binStream)
		{
			base.SerializeIn (binStream);
			HorizontalAngleSD = binStream.ReadDouble ();
			VerticalAngleSD = binStream.ReadDouble ();
			VerticalAngleSD = binStream.ReadDouble ();
			DistanceSDMm = binStream.ReadDouble ();
			DistanceSDPpm = binStream.ReadDouble ();
			UseEquipmentSD = binStream.ReadBoolean();
			MinimumReadingForSD = binStream.ReadInt32 ();
			MinimumCorrection = binStream.ReadDouble ();
			MaximumIteration = binStream.ReadInt32();
		}

		public override void SerializeOut(BinaryWriter binStream)
		{
			base.SerializeOut (binStream);
			binStream.Write(HorizontalAngleSD);
			binStream.Write(VerticalAngleSD);
			binStream.Write(VerticalAngleSD);
			binStream.Write(DistanceSDMm);
			binStream.Write(DistanceSDPpm);
			binStream.Write(UseEquipmentSD);
			binStream.Write(MinimumReadingForSD);
			binStream.Write(MinimumCorrection);
			binStream.Write(MaximumIteration);
		}
	}
}
