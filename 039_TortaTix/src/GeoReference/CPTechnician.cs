/*
 * Holds a technician's profession, CREA, ART and address on top of the name and description from
 * CPNameable. It can be deep-copied and written to or read from a binary stream in one fixed field
 * order.
 */
using SysaNix;
using TortaTix;
using TortaTix.Point;
using TortaTix.Georeferencing;
using System.IO;

namespace TortaTix.GeoReference
{
	public class CPTechnician : CPNameable
	{
		#region Properties
		public string Profession { get; set; }

		public string CREA { get; set; }

		public string ART { get; set; }

		public CPAddress Address { get; set; }
		#endregion
		#region Constructors
		public CPTechnician()
			:base()
		{
			Profession = CREA = ART = "";
			Address = new CPAddress();
		}

		public CPTechnician(CPTechnician tech)
			:base(tech.Name,tech.Description)
		{
			Profession = tech.Profession;
			CREA = tech.CREA;
			ART = tech.ART;
			// The address goes into a new CPAddress, so the copy and the source never share it.
			Address = new CPAddress(tech.Address);
		}
		#endregion
		#region Methods
		/// <summary>
		/// Reads the base fields, then the three strings, then the address, mirroring SerializeOut;
		/// changing the order on one side only shifts every later field.
		/// </summary>
		public override void SerializeIn(BinaryReader binStream)
		{
			base.SerializeIn (binStream);
			Profession = binStream.ReadString ();
			CREA = binStream.ReadString ();
			ART = binStream.ReadString ();
			Address.SerializeIn(binStream);
		}

		public override void SerializeOut(BinaryWriter binStream)
		{
			base.SerializeOut (binStream);
			binStream.Write(Profession);
			binStream.Write(CREA);
			binStream.Write(ART);
			Address.SerializeOut(binStream);
		}
		#endregion
	}
}
